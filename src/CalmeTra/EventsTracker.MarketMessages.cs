using System;
using System.Collections.Generic;
using WeifenLuo.WinFormsUI.Docking;
using System.Windows.Forms;
using ColorPickerUi;

namespace CalmeTra
{
    public partial class EventsTracker : DockContent
    {

        #region " Grid Data "

        public void dttblini()
        {
            try
            {
                DataGridViewTextBoxColumn ScripCode = new DataGridViewTextBoxColumn();
                ScripCode.HeaderText = "Symbol";
                DataGridViewTextBoxColumn fo_symbol = new DataGridViewTextBoxColumn();
                fo_symbol.HeaderText = "Future";
                DataGridViewTextBoxColumn Date_Time = new DataGridViewTextBoxColumn();
                Date_Time.HeaderText = "Date/Time";
                DataGridViewTextBoxColumn Rate = new DataGridViewTextBoxColumn();
                Rate.HeaderText = "Rate";
                DataGridViewTextBoxColumn Volume = new DataGridViewTextBoxColumn();
                Volume.HeaderText = "Volume";
                DataGridViewTextBoxColumn   
                AveragePrice = new DataGridViewTextBoxColumn();
                AveragePrice.HeaderText = "Average";
                DataGridViewTextBoxColumn Buyer = new DataGridViewTextBoxColumn();
                Buyer.HeaderText = "Buyer";
                DataGridViewTextBoxColumn Seller = new DataGridViewTextBoxColumn();
                Seller.HeaderText = "Seller";

                grid.Columns.AddRange(new DataGridViewColumn[] {
                       ScripCode,fo_symbol,Date_Time,
                       Rate,
                       Volume,AveragePrice,Buyer,Seller });
                grid.Columns[7].Width = 500;
            }
            catch
            {

            }
        }
        #endregion

        void ProcessMarketMessage(OrderRecord arg_Order, CompositeRecord[] arg_Records)
        {
            try
            {
                int intFeedIx;
                int intSctyIx;
                string strScripName;
                char chCategory;
                string strTradeSource = "";

                if (arg_Order.Route == 66)
                {
                    if(startButton.Enabled == false)
                        return;

                    if (!(optionCheckBox12.Checked || optionCheckBox11.Checked || optionCheckBox10.Checked || optionCheckBox08.Checked
            || optionCheckBox07.Checked || optionCheckBox04.Checked || optionCheckBox03.Checked || alertCheckBox08.Checked
            || detailCheckBox02.Checked || detailCheckBox01.Checked || openCheckBox.Checked || optionCheckBox13.Checked || optionCheckBox09.Checked))
                        return;

                    chCategory = Convert.ToChar(arg_Records[0].Extended.Code);
                    intFeedIx = ErrorLogger.GetExchangeIndex(chCategory, arg_Records[0].Extended.Index);
                    strScripName = Convert.ToString(exchangeBooks[intFeedIx].GetScripName(arg_Records[0].Extended.Index));
                    intSctyIx = exchangeBooks[intFeedIx].FindScripIndex(arg_Records[0].Extended.Index);
                    strTradeSource = new string(arg_Records[0].Extended.Notes, 0, (int)arg_Records[0].Extended.Mode).TrimEnd();

                    if (!(
                        optionCheckBox08.Checked && strTradeSource.Contains(EmbeddedStringTable.ReadString(50529)) ||
                        optionCheckBox07.Checked && strTradeSource.Contains(EmbeddedStringTable.ReadString(50568)) ||
                        openCheckBox.Checked && strTradeSource.Contains(EmbeddedStringTable.ReadString(50605)) ||
                        optionCheckBox13.Checked && strTradeSource.Contains(EmbeddedStringTable.ReadString(50618)) ||
                        optionCheckBox10.Checked && strTradeSource.Contains(EmbeddedStringTable.ReadString(50263)) ||
                        optionCheckBox09.Checked && strTradeSource.Contains(EmbeddedStringTable.ReadString(50282)) ||
                        optionCheckBox04.Checked && strTradeSource.Contains(EmbeddedStringTable.ReadString(50635)) ||
                        optionCheckBox03.Checked && strTradeSource.Contains(EmbeddedStringTable.ReadString(50670)) ||
                        optionCheckBox12.Checked && strTradeSource.Contains(EmbeddedStringTable.ReadString(50705)) ||
                        optionCheckBox11.Checked && strTradeSource.Contains(EmbeddedStringTable.ReadString(50732)) ||
                        alertCheckBox08.Checked && strTradeSource.Contains(EmbeddedStringTable.ReadString(50763)) ||
                        detailCheckBox02.Checked && strTradeSource.Contains(EmbeddedStringTable.ReadString(50822)) ||
                        detailCheckBox01.Checked && strTradeSource.Contains(EmbeddedStringTable.ReadString(50873))
                        ))
                        return;

                    try
                    {
                        //this is for giving focus to the form
                        if (focusCheckBox.Checked == true)
                            this.Focus();

                        var txtlist = new string[] {
                            chCategory.ToString(),
                            arg_Records[0].Extended.Index.ToString(),
                            baseTime.AddSeconds(arg_Records[0].Extended.Timestamp).ToString("dd MMM HH:mm:ss"),
                            strScripName,
                            exchangeBooks[intFeedIx].ScripRecords[intSctyIx].PriceChange.ToString(EmbeddedStringTable.ReadString(50922)),
                            exchangeBooks[intFeedIx].ScripRecords[intSctyIx].BidOffer.Counter.ToString(),
                            exchangeBooks[intFeedIx].ScripRecords[intSctyIx].LowPrice.ToString(EmbeddedStringTable.ReadString(9258)),
                            new string(arg_Records[0].Extended.Notes, 0, (int)arg_Records[0].Extended.Mode).TrimEnd()
                   };

                        if (grid.Rows.Count >= 15000)
                        {
                            grid.RowCount = 10000;
                        }

                        grid.Invoke((Action)(() =>
                            {
                                grid.Rows.Insert(0, txtlist);
                            }));

                        if (strTradeSource.Contains(EmbeddedStringTable.ReadString(50529)) || strTradeSource.Contains(EmbeddedStringTable.ReadString(50605)) ||
                            strTradeSource.Contains(EmbeddedStringTable.ReadString(50635)) || strTradeSource.Contains(EmbeddedStringTable.ReadString(50705)) ||
                            strTradeSource.Contains(EmbeddedStringTable.ReadString(50763)) || strTradeSource.Contains(EmbeddedStringTable.ReadString(50822)) ||
                            strTradeSource.Contains(EmbeddedStringTable.ReadString(50282)))
                        {
                            grid[0, 0].Style.ForeColor = gainColor;
                            grid[1, 0].Style.ForeColor = gainColor;
                            grid[2, 0].Style.ForeColor = gainColor;
                            grid[3, 0].Style.ForeColor = gainColor;
                            grid[4, 0].Style.ForeColor = gainColor;
                            grid[5, 0].Style.ForeColor = gainColor;
                            grid[6, 0].Style.ForeColor = gainColor;
                            grid[7, 0].Style.ForeColor = gainColor;
                        }

                        if (strTradeSource.Contains(EmbeddedStringTable.ReadString(50568)) || strTradeSource.Contains(EmbeddedStringTable.ReadString(50618)) ||
                            strTradeSource.Contains(EmbeddedStringTable.ReadString(50670)) || strTradeSource.Contains(EmbeddedStringTable.ReadString(50618)) ||
                            strTradeSource.Contains(EmbeddedStringTable.ReadString(50263)) || strTradeSource.Contains(EmbeddedStringTable.ReadString(50873)))
                        {
                            grid[0, 0].Style.ForeColor = downColor;
                            grid[1, 0].Style.ForeColor = downColor;
                            grid[2, 0].Style.ForeColor = downColor;
                            grid[3, 0].Style.ForeColor = downColor;
                            grid[4, 0].Style.ForeColor = downColor;
                            grid[5, 0].Style.ForeColor = downColor;
                            grid[6, 0].Style.ForeColor = downColor;
                            grid[7, 0].Style.ForeColor = downColor;
                        }

                    }
                    catch { }
                }
            }
            catch (Exception exp)
            {
                ErrorLogger.LogError(exp);
            }
        }
        private void HandleFormClosed(object sender, FormClosedEventArgs e)
        {
            broadCastConverter.EventTrackers.Remove(this);
            if (broadCastConverter.BarCount == 0)
            {
                if (subscription.Visible)
                    subscription.Focus();
                subscription.Show(this.DockPanel);
            }
        }
        private void HandleSortCompare(object sender, DataGridViewSortCompareEventArgs e)
        {
            grid.ClearSelection();

            if (e.Column.Index == 4 || e.Column.Index == 5 || e.Column.Index == 6 || e.Column.Index == 1)
            {
                if (float.Parse(e.CellValue1.ToString()) > float.Parse(e.CellValue2.ToString()))
                {
                    e.SortResult = 1;
                }
                else if (float.Parse(e.CellValue1.ToString()) < float.Parse(e.CellValue2.ToString()))
                {
                    e.SortResult = -1;
                }
                else
                {
                    e.SortResult = 0;
                }
                e.Handled = true;
            }
            if (e.Column.Index == 2) //sorting of column Date & Time
            {
                if (e.CellValue1.ToString() == "" || e.CellValue2.ToString() == "")
                    return;
                string[] formats = { IQConstants.strDateTFormat, "dd MMM HH:mm:ss" };
                DateTime time1 = DateTime.ParseExact(e.CellValue1.ToString(), formats, null, System.Globalization.DateTimeStyles.None);
                DateTime time2 = DateTime.ParseExact(e.CellValue2.ToString(), formats, null, System.Globalization.DateTimeStyles.None);
                if (time1 > time2)
                {
                    e.SortResult = 1;
                }
                else if (time1 < time2)
                {
                    e.SortResult = -1;
                }
                else
                {
                    e.SortResult = 0;
                }
                e.Handled = true;
            }
        }

        #region User Events
        private void HandleCellClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                int RowIndexLocal;
                char chrExhLocal;
                int lngTokenLocal;
                string strSymbolLocal;

                RowIndexLocal = e.RowIndex;
                char.TryParse(grid[0, RowIndexLocal].Value.ToString(), out chrExhLocal);
                lngTokenLocal = Convert.ToInt32(grid[1, RowIndexLocal].Value);
                strSymbolLocal = grid[3, RowIndexLocal].Value.ToString();
                broadCastConverter.SendScripCodeToIQSIfSelective(chrExhLocal, lngTokenLocal, true);
                broadCastConverter.ShowChartFor(chrExhLocal, lngTokenLocal, strSymbolLocal, 'I', -2);
            }
            catch (Exception exp)
            {
                ErrorLogger.LogError(exp);
            }
        }

        private void ValidateFirstPrice(object sender, EventArgs e)
        {
            if (!IsNumeric(highLimitTextBox.Text))
            {
                MessageBox.Show(EmbeddedStringTable.ReadString(17197), EmbeddedStringTable.ReadString(2443), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                highLimitTextBox.Clear();
            }
        }

        private void ValidateSecondPrice(object sender, EventArgs e)
        {
            if (!IsNumeric(alertValueTextBox.Text))
            {
                MessageBox.Show(EmbeddedStringTable.ReadString(17197), EmbeddedStringTable.ReadString(2443), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                alertValueTextBox.Clear();
            }
        }

        private void OnGroupCheckedChanged(object sender, EventArgs e)
        {
            if (titleCheckBox.Checked == false) { filterTextBox.Text = ""; }
            else
                if (!groupMode)
                {
                    charOffsets.Clear();
                    groupSelectForm.ShowDialog(this);
                    LoadGroupScrips((char)frmGroupSelect.FType, frmGroupSelect.FGrCode, false);
                }
        }

        private void OnBrowseFileClick(object sender, EventArgs e)
        {
            if (sortCheckBox05.Checked)
            {
                openFileDialog = new OpenFileDialog();
                openFileDialog.InitialDirectory = BroadCastConverterObj.ReportDirectory;
                openFileDialog.Filter = EmbeddedStringTable.ReadString(50303);
                openFileDialog.Title = EmbeddedStringTable.ReadString(50445);
                if (openFileDialog.ShowDialog() == DialogResult.OK)
                    LoadScripFile(openFileDialog.SafeFileNames[0]);
            }
        }

        private void OnSelectAllChanged(object sender, EventArgs e)
        {
            bool blnState = sortCheckBox03.Checked;
            CheckBox[] boxes = new CheckBox[] {
                CheckBoxAtHighOfDay, CheckBoxAtLowOfDay, optionCheckBox12, optionCheckBox11, optionCheckBox06, optionCheckBox05,
                optionCheckBox10, optionCheckBox09, optionCheckBox08, optionCheckBox07, optionCheckBox04, optionCheckBox03,
                alertCheckBox04, alertCheckBox01, alertCheckBox03, alertCheckBox02, alertCheckBox07, alertCheckBox05,
                alertCheckBox06, alertCheckBox08, detailCheckBox02, detailCheckBox01, openCheckBox, optionCheckBox13,
                optionCheckBox02, optionCheckBox01, sortCheckBox02, sortCheckBox01 };

            foreach (CheckBox box in boxes)
            {
                box.Checked = blnState;
            }
        }

        private static bool IsNumeric(string str)
        {
            float val;
            return float.TryParse(str, out val);
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

    }
}
