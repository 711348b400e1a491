/*
 * Builds fixed binary records from the client's user ID, optionally adds a ShortHeaderRecord body,
 * serializes them with ErrorLogger.ToBytes and sends them over the data feed's iqsConnection only
 * while it reports connected, coloring a button active or down to show which branch ran. A click
 * on column 0 of an order grid turns that row into a semicolon-joined string passed to
 * broadCastConverter.MsgOut as BUY or SELL. Zero-guarded percent and ratio helpers, a sort
 * comparer for numeric and date columns, a defaults reset and long/short counting share the form's
 * fields, notably flashing, calculatedQuantity, baseTime and dailyLogLines.
 */
using ColorPickerUi;
using nsoftware.IPWorks;
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace CalmeTra
{
    public partial class LanmeNixSignalTracker : Form
    {
        private void OnSendSignalClick(object sender, EventArgs e)
        {
            // Once a successful send below sets flashing, later clicks only show the message box
            // and send nothing until flashing is cleared.
            if (flashing)
            {
                DialogResult dialog = MessageBox.Show("Reset weekly P/L to " + alertDelaySeconds + " from the change");
                return;
            }
            try
            {
                if (broadCastConverter.DataFeed.IsIqsConnected)
                {
                    CodeRecord Packet = new CodeRecord();
                    Packet.Side = 0;
                    // Pads one space out to 20, so Comment is a 20-character array of spaces.
                    Packet.Comment = " ".PadRight(20).ToCharArray();
                    Packet.Enabled = broadCastConverter.ClientInfo.FEUserIDLength;
                    Packet.Symbol = broadCastConverter.ClientInfo.FEUserID;
                    Packet.Rank = 0;
                    // Rank 0 with Priority 68: this record is sent alone, with no body appended.
                    Packet.Priority = 68;

                    broadCastConverter.DataFeed.iqsConnection.Send(ErrorLogger.ToBytes(Packet));
                    // Set only after Send returns; if Send throws, the catch logs it, flashing
                    // stays false and the next click tries again.
                    flashing = true;
                    ActionButton.ForeColor = activeColor;
                    dailyLogLines.Add("[Signal] Weekly P/L RESET " + DateTime.Now);
                    // Appends to one file per day, named yyyyMMdd.txt under the Log folder. Lines
                    // already buffered in dailyLogLines are flushed along with the new entry, and
                    // clearing afterwards keeps each line from being written twice.
                    File.AppendAllLines(BroadCastConverterObj.LayoutDirectory + @"Log\" + DateTime.Today.ToString("yyyyMMdd") + @".txt", dailyLogLines);
                    dailyLogLines.Clear();
                }
                else
                    ActionButton.ForeColor = downColor;
                return;
            }
            catch (Exception ex) { ErrorLogger.LogError(ex); }
        }

        private void OnSendHeartbeatClick(object sender, EventArgs e)
        {
            try
            {
                if (broadCastConverter.DataFeed.IsIqsConnected)
                {
                    CodeRecord Packet = new CodeRecord();
                    Packet.Side = 0;
                    Packet.Comment = " ".PadRight(20).ToCharArray();
                    Packet.Enabled = broadCastConverter.ClientInfo.FEUserIDLength;
                    Packet.Symbol = broadCastConverter.ClientInfo.FEUserID;
                    // Rank holds the marshalled size of ShortHeaderRecord, the same value
                    // SendOrderMessage uses when it appends that body.
                    Packet.Rank = (ushort)Marshal.SizeOf(typeof(ShortHeaderRecord));
                    Packet.Priority = 69;
                    HeaderButton.ForeColor = activeColor;
                }
                else
                    HeaderButton.ForeColor = downColor;
                return;
            }
            catch (Exception ex) { ErrorLogger.LogError(ex); }
        }

        /// <summary>
        /// Sends a Priority 69 header whose Rank is the body's marshalled size, then the
        /// ShortHeaderRecord body. Both are packed into one byte array, header first, and sent in a
        /// single Send call.
        /// </summary>
        private void SendOrderMessage(char PositionCode, int PositionQty, byte Subscribe)
        {
            try
            {
                List<byte> databytes = new List<byte>();

                if (broadCastConverter.DataFeed.IsIqsConnected)
                {
                    CodeRecord Packet = new CodeRecord();
                    Packet.Side = 0;
                    Packet.Comment = " ".PadRight(20).ToCharArray();
                    Packet.Enabled = broadCastConverter.ClientInfo.FEUserIDLength;
                    Packet.Symbol = broadCastConverter.ClientInfo.FEUserID;
                    Packet.Rank = (ushort)Marshal.SizeOf(typeof(ShortHeaderRecord));
                    Packet.Priority = 69;

                    ShortHeaderRecord db_Body = new ShortHeaderRecord();
                    db_Body.Exchange = PositionCode;
                    db_Body.ScripCode = PositionQty;
                    db_Body.Series = Subscribe;

                    databytes.AddRange(ErrorLogger.ToBytes(Packet));
                    databytes.AddRange(ErrorLogger.ToBytes(db_Body));

                    broadCastConverter.DataFeed.iqsConnection.Send(databytes.ToArray());
                    HeaderButton.ForeColor = activeColor;
                }
                else 
                    HeaderButton.ForeColor = downColor;
                return;
            }
            catch (Exception ex) { ErrorLogger.LogError(ex); }
        }

        /// <summary>
        /// Percent move measured against To. For 'B' it is (From - To) / To * 100, and any other
        /// character flips the sign. Example: From 105, To 100 gives 5 for 'B' and -5 otherwise.
        /// </summary>
        internal float CalculateSpreadPercent(float From, float To, char LongShort)
        {
            float cal_value;

            // A zero operand returns 0 instead of dividing by zero. This also returns 0 when From
            // is 0, where the formula would give -100 or 100.
            if (From == 0f || To == 0f) return 0f;

            if (LongShort == 'B')
            {
                cal_value = ((From - To) / To) * 100;
            }
            else
            {
                cal_value = ((To - From) / To) * 100;
            }
            return cal_value;
        }

        /// <summary>
        /// Uses the same formula and zero guard as CalculateSpreadPercent.
        /// </summary>
        internal float CalculateGainPercent(float From, float To, char LongShort)
        {
            float cal_value;

            if (From == 0f || To == 0f) return 0f;

            cal_value = 0;
            if (LongShort == 'B')
            {
                cal_value = ((From - To) / To) * 100;
            }
            else
            {
                cal_value = ((To - From) / To) * 100;
            }
            return cal_value;
        }

        /// <summary>
        /// The sign is the reverse of CalculateGainPercent. From 105, To 100 gives -5 for 'B' and 5
        /// for other sides.
        /// </summary>
        internal float CalculateLossPercent(float From, float To, char LongShort)
        {
            float cal_value;

            if (From == 0f || To == 0f) return 0f;

            if (LongShort == 'B')
            {
                cal_value = ((To - From) / To) * 100;
            }
            else
            {
                cal_value = ((From - To) / To) * 100;
            }
            return cal_value;
        }

        /// <summary>
        /// Returns 0 if either value is zero, otherwise the plain quotient, e.g. 50 / 200 = 0.25.
        /// SafeRatio below behaves the same.
        /// </summary>
        internal float SafeDivide(float price, float lastprice)
        {
            if (price == 0f || lastprice == 0f) return 0f;

            float cal_value = price / lastprice;
            return cal_value;
        }
        internal float SafeRatio(float price, float lastprice)
        {
            if (price == 0f || lastprice == 0f) return 0f;

            float cal_value = price / lastprice;
            return cal_value;
        }

        private void OnGridSortCompare(object sender, DataGridViewSortCompareEventArgs e)
        {
            // Column 0 is left to the grid's default comparison.
            if (e.Column.Index == 0) return;

            // && binds tighter than ||, so this matches columns 2 through 9, plus column 13,
            // compared as doubles.
            if (e.Column.Index >= 2 && e.Column.Index <= 9 || e.Column.Index == 13)
            {
                if (double.Parse(e.CellValue1.ToString()) > double.Parse(e.CellValue2.ToString()))
                {
                    e.SortResult = 1;
                }
                else if (double.Parse(e.CellValue1.ToString()) < double.Parse(e.CellValue2.ToString()))
                {
                    e.SortResult = -1;
                }
                else
                {
                    e.SortResult = 0;
                }
                e.Handled = true;
            }
            if (e.Column.Index == 11 || e.Column.Index == 12)
            {
                // If either date cell is empty, Handled stays false and the grid falls back to its
                // default comparison for this pair.
                if (e.CellValue1.ToString() == "" || e.CellValue2.ToString() == "")
                    return;

                if (DateTime.Parse(e.CellValue1.ToString()) > DateTime.Parse(e.CellValue2.ToString()))
                {
                    e.SortResult = 1;
                }
                else if (DateTime.Parse(e.CellValue1.ToString()) < DateTime.Parse(e.CellValue2.ToString()))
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

        /// <summary>
        /// Whole seconds since baseTime. The cast truncates toward zero, so 90.9 s gives 90, and
        /// times before baseTime give negative values.
        /// </summary>
        internal int SecondsSinceSessionStart(DateTime tick_time)
        {
            return (int)(tick_time - baseTime).TotalSeconds;
        }

        private void OnOrderGridCellClick(object sender, DataGridViewCellEventArgs e)
        {
            // Acts only on data rows (header clicks have RowIndex -1) and only on column 0, which
            // holds the side text.
            if (e.RowIndex < 0) return;
            if (e.ColumnIndex != 0) return;

            int CalType = -1, ALine = -1;
            string Signal, Pt;
            float FToPrice;

            DataGridView dgv = ((DataGridView)sender);
            int col = e.ColumnIndex;
            int row = e.RowIndex;

            string From_ = dgv[col, row].Value.ToString().Trim();
            Signal = dgv[14, row].Value.ToString();
            ALine = Convert.ToInt32(dgv[15, row].Value);
            Pt = dgv[1, row].Value.ToString();

            // The row's cells are read first, but nothing is computed or sent unless RiskCheckBox
            // is checked.
            if (!RiskCheckBox.Checked) return;
            // Rows marked "Sent" in column 10 take their base price from column 2, and all other
            // rows take it from column 4.
            if (dgv[10, row].Value.ToString().Trim() == "Sent")
                FToPrice = Convert.ToSingle(dgv[2, row].Value);
            else
                FToPrice = Convert.ToSingle(dgv[4, row].Value);

            float calpt;

            if (this.chk_LimitRate.Checked)
            {
                float rate = Convert.ToSingle(num_LimitRate.Value);

                // Raises the base price by rate percent. Example: 200 at rate 0.1 gives 200.2.
                calpt = FToPrice + ((rate) * (FToPrice) / 100);
            }
            else
            {
                // Without a limit rate, column 2 is used directly, whatever FToPrice was chosen
                // above.
                calpt = Convert.ToSingle(dgv[2, row].Value);
            }
            int calqty = -1;
            int qty = -1;
            if (this.chk_ShwQuantity.Checked)
            {
                CalType = 1;
                if (rdQtyonRisk.Checked)
                {
                    calqty = 0;
                    qty = Convert.ToInt32(numQtyonRisk.Value);
                }
                if (rdQtyonInvest.Checked)
                {
                    calqty = 1;
                    qty = Convert.ToInt32(numQtyonInvest.Value);
                    // Integer division by the truncated price: 10000 / (int)200.2 = 10000 / 200 =
                    // 50. A price below 1 truncates to 0 and makes this division throw. The result
                    // stays in the calculatedQuantity field, so later clicks in other modes reuse
                    // the last value.
                    calculatedQuantity = qty / (int)calpt;
                }
                if (rd_CurrentMonth.Checked)
                {
                    calqty = 2;
                    qty = Convert.ToInt32(numCurrentMonth.Value);
                }
            }
            else
            {
                CalType = 0;
                calqty = -1;
            }
            // Field order is Signal;ALine;Pt;calpt;CalType;calculatedQuantity;qty. With quantity
            // display off, CalType is 0 and qty stays -1, and calpt is formatted with the current
            // culture.
            string FromTo = Signal + ";" + ALine + ";" + Pt + ";" + calpt + ";" + CalType + ";" + calculatedQuantity + ";" + qty;

            // Market and limit buys both go out as BUY, and only when long signals are enabled.
            // Side text other than these four values sends nothing.
            if ((From_ == "BUY") || (From_ == "BUY_LIMIT"))
            {
                if (chk_Long_Sig.Checked)
                {
                    broadCastConverter.MsgOut(TNewMsgTypeOut.BUY, FromTo);
                }
            }
            if ((From_ == "SELL") || (From_ == "SELL_LIMIT"))
            {
                if (chk_Short_Sig.Checked)
                {
                    broadCastConverter.MsgOut(TNewMsgTypeOut.SELL, FromTo);
                }
            }
        }

        internal string BuildSignalText(float R1_S1, float R3_S3, float Price, string LongShort, bool ClickSignalTodo)
        {
            string SignalText = "";
            // In click mode, a price equal to R3_S3 keeps the prefix set here. Any other price is
            // classed against R1_S1: BUY at or above it gives "ML_BL", below it "M_BL"; SELL at or
            // below it gives "BL_KL", above it "ML_KL". Example: BUY with R1_S1 100 and Price 105
            // gives "ML_BL".
            if (ClickSignalTodo)
            {
                if (LongShort == "BUY") SignalText = "VN_";
                if (LongShort == "SELL") SignalText = "KV_";

                if (Price != R3_S3)
                {
                    if (LongShort == "BUY")
                    {
                        if (Price >= R1_S1) SignalText = "ML_BL"; else SignalText = "M_BL";
                    }
                    if (LongShort == "SELL")
                    {
                        if (Price <= R1_S1) SignalText = "BL_KL"; else SignalText = "ML_KL";
                    }
                }
            }
            else
            {
                // Outside click mode the side is returned unchanged. Any LongShort other than BUY
                // or SELL yields an empty string in both modes.
                if (LongShort == "BUY") SignalText = "BUY";
                if (LongShort == "SELL") SignalText = "SELL";
            }
            return SignalText;
        }

        /// <summary>
        /// Left empty. When it is attached to a grid's DataError event, the grid's default error
        /// dialog is not shown.
        /// </summary>
        private void OnGridDataError(object sender, DataGridViewDataErrorEventArgs e)
        {
        }

        private void OnShortCheckChanged(object sender, EventArgs e)
        {
            // grpShortOptions is enabled exactly when chk_Lomg_Short is checked.
            if (chk_Lomg_Short.Checked)
            {
                grpShortOptions.Enabled = true;
            }
            else
            {
                grpShortOptions.Enabled = false;
            }
        }

        public void BuySellButtonClick()
        {
        }

        private void OnAboutClick(object sender, EventArgs e)
        {
            DialogResult result = MessageBox.Show("Search condition\r\n\r\nSearch apply from condition that Change Type(Long, Short, User Config)\r\nFrom condition that mask applied. if not, it not applied at True.", "Tips", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        private void ResetDefaults()
        {
            // Setting Checked and Value raises those controls' change events, so any handlers
            // wired to them, such as OnShortCheckChanged, run during the reset.
            this.autoTradeCheck.Checked = true;
            this.NotifyCheckBox.Checked = true;
            this.SoundCheckBox.Checked = false;
            this.RiskCheckBox.Checked = true;
            this.rdModeOne.Checked = true;
            chk_Long_Sig.Checked = false;
            chk_Short_Sig.Checked = false;
            chk_Lomg_Short.Checked = false;

            this.marketOrderRadio.Checked = true;

            this.investAmountUpDown.Value = 0;
            this.numStopLoss.Value = 0;

            this.chk_ShwQuantity.Checked = false;
            this.rdQtyonRisk.Checked = true;
            this.numQtyonRisk.Value = 0;
            this.numQtyonInvest.Value = 0;
            this.numCurrentMonth.Value = 0;

            this.chk_LimitRate.Checked = false;
            // The default limit rate of 0.1 adds 0.1 percent to the price in OnOrderGridCellClick.
            this.num_LimitRate.Value = (decimal)0.1;
            #region pnl_Days
            // Restores each panel to visible at a fixed height before ShowAllPanels runs.
            DetailPanel.Visible = true;
            DetailPanel.Height = 131;

            HistoryPanel.Visible = true;
            HistoryPanel.Height = 131;

            ChartPanel.Visible = true;
            ChartPanel.Height = 131;

            LogPanel.Visible = true;
            LogPanel.Height = 126;
            #endregion pnl_Days
            ShowAllPanels();
        }

        private void CountSignalRows(DataGridView dgvTV_TGSSignal_All, out int int_Long, out int int_Short)
        {
            int_Long = 0;
            int_Short = 0;
            int vCount = 0;
            for (vCount = 0; vCount < dgvTV_TGSSignal_All.RowCount; vCount++)
            {
                // Rows with a null first cell, such as the grid's new-row placeholder, are
                // skipped.
                if (dgvTV_TGSSignal_All[0, vCount].Value == null) continue;

                // Only exact trimmed "BUY" and "SELL" are counted, so BUY_LIMIT and SELL_LIMIT
                // rows are not.
                if (dgvTV_TGSSignal_All[0, vCount].Value.ToString().Trim() == "BUY")
                    int_Long = int_Long + 1;
                if (dgvTV_TGSSignal_All[0, vCount].Value.ToString().Trim() == "SELL")
                    int_Short = int_Short + 1;
            }
        }
        /// <summary>
        /// positionSIGNAL position.
        /// It return with n percent
        /// 신호 포지션수를 계산해서, n 퍼스트를 반환한다.
        /// </summary>
        private void ComputeRatios(int int_Long, int int_Short, out double iLongPer, out double iShortPer, out int ALL)
        {
            // int_Long * 100 is computed as an int before conversion. Math.Round rounds midpoints
            // to even: 1 long and 2 short give 33 and 67, while 1 long and 7 short give 12.5 → 12
            // and 87.5 → 88.
            ALL = int_Long + int_Short;
            iLongPer = Math.Round(Convert.ToDouble(int_Long * 100) / (ALL));
            // With no signals, ALL is 0 and 0/0 is NaN, so each NaN percentage is reset to 0.
            if (iLongPer.ToString() == "NaN") iLongPer = 0;

            iShortPer = Math.Round(Convert.ToDouble(int_Short * 100) / (ALL));
            if (iShortPer.ToString() == "NaN") iShortPer = 0;
        }
    }
}
