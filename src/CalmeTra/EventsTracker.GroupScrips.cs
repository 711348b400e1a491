/*
 * Fills and feeds the docked events grid from the per-exchange scrip books in exchangeBooks.
 * Selecting a group sets alertLevel, groupCode and groupName. The group's members then come either
 * from dataFeed or from the groups in exchangeBooks; matched members go into charOffsets as
 * (exchange char, scrip index) pairs, and their codes are sent to broadCastConverter for
 * subscription. Scrip lists also pass through CSV files: an export cuts a source file down to
 * three columns without duplicate lines, and a load reads exchange and code pairs back in for
 * subscription. Checkbox handlers push halted or call-auction scrips onto the top of the grid or
 * toggle input boxes, and a validator clears a non-numeric low limit.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using nsoftware.IPWorks;
using WeifenLuo.WinFormsUI.Docking;
using System.IO;
using System.Text.RegularExpressions;
using System.Linq;
using ColorPickerUi;

namespace CalmeTra
{
    public partial class EventsTracker : DockContent
    {
        /// <summary>
        /// Builds one eight-column row from scrip k of book j and inserts it at the top, so the
        /// newest quote is row 0. IsBuy picks gainColor or downColor for every cell of that row,
        /// and strBuySell fills the last column. Any exception, such as j or k out of range, is
        /// logged and no row is added.
        /// </summary>
        private void AddQuoteRow(bool IsBuy, string strBuySell, int j, int k)
        {
            try
            {
                string strBSTag, strBSId, strBSTime, strBSQty, strBSPrice, strBSBestBy, strBSNo, ExchText;

                string[] RowData;

                // When focusCheckBox is ticked, each incoming quote pulls focus to this window
                // before the row is added.
                if (focusCheckBox.Checked == true)
                {
                    Focus();
                }

                strBSTag = exchangeBooks[j].ExchangeChar.ToString();
                strBSId = exchangeBooks[j].ScripRecords[k].ScripCode.ToString();
                // The time column is baseTime shifted by BuyCount seconds, e.g. a BuyCount of 3600
                // shows one hour after baseTime.
                strBSTime = baseTime.AddSeconds(exchangeBooks[j].ScripRecords[k].BuyCount).ToString(IQConstants.strDateTFormat);
                // Only the first Series characters of ExpiryText are used; a Series larger than
                // the array makes the string constructor throw, and the catch below logs it.
                strBSQty = new string(exchangeBooks[j].ScripRecords[k].ExpiryText, 0, (int)exchangeBooks[j].ScripRecords[k].Series);
                strBSPrice = exchangeBooks[j].ScripRecords[k].PriceChange.ToString();
                strBSBestBy = exchangeBooks[j].ScripRecords[k].OpenInterest.ToString();
                strBSNo = exchangeBooks[j].ScripRecords[k].Turnover.ToString(IQConstants.strNumberFormat);

                ExchText = strBuySell;

                RowData = new string[8] { strBSTag, strBSId, strBSTime, strBSQty, strBSPrice, strBSBestBy, strBSNo, ExchText };

                // Caps the grid: once it reaches 15000 rows, setting RowCount to 10000 drops rows
                // from the bottom, which are the oldest because new rows go in at index 0.
                if (grid.Rows.Count >= 15000)
                {
                    grid.RowCount = 10000;
                }

                grid.Rows.Insert(0, RowData);

                // Index 0 is the row just inserted, so only the new quote is coloured.
                if (IsBuy == true)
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
                else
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
            catch (Exception ex)
            {
                ErrorLogger.LogError(ex);
            }
        }
        #region ALL RELATED TO REPORT DATA
        /// <summary>
        /// Keeps a running weighted typical price in tag. G is the mean of RollValue, YawValue and
        /// LastRate, and DividendYield becomes Accrued over Counter, while Vega keeps the previous
        /// result. Example: a first call with 10, 8, 9 and Counter 100 gives G 9, Accrued 900 and
        /// result 9; a later call with G 12, OpenInterest 50 and Counter 150 gives Accrued 1500 and
        /// result 10.
        /// </summary>
        private float UpdateTypicalPrice(ref LegacyCompleteRecord tag)
        {
            tag.Vega = tag.DividendYield;

            float G = (tag.BidOffer.RollValue + tag.BidOffer.YawValue + tag.BidOffer.LastRate) / (3);
            // A zero DividendYield starts the sum afresh from the whole Counter; otherwise only G
            // times OpenInterest is added to Accrued.
            if (tag.DividendYield == 0)
                tag.Accrued = G * tag.BidOffer.Counter;
            else
                tag.Accrued = (tag.Accrued) + G * tag.OpenInterest;

            tag.DividendYield = tag.Accrued / tag.BidOffer.Counter;

            return (float)tag.DividendYield;
        }
        #endregion

        /// <summary>
        /// Subscribes a group through dataFeed. After FilterMembersByGroup fills MemberResults,
        /// each member found in its exchange book is sent to broadCastConverter, and members with
        /// no index there are skipped. With no results nothing changes, not even the group fields.
        /// </summary>
        private void SubscribeGroup(char Exch, string ScripCode, bool IsFeed)
        {

            dataFeed.FilterMembersByGroup(Exch, ScripCode);

            int j;

            if (dataFeed.MemberResults.Length > 0)
            {

                // The group name is copied into filterTextBox only when IsFeed is false.
                if (IsFeed == false)
                    filterTextBox.Text = frmGroupSelect.FGrName;

                // alertLevel holds the exchange character's code; LoadGroupScrips tests it to
                // choose how members are looked up.
                alertLevel = Convert.ToByte(Exch);
                groupCode = ScripCode;
                groupName = frmGroupSelect.FGrName;


                for (j = 0; j < dataFeed.MemberResults.Length; j++)
                {

                    int Ind = ErrorLogger.GetExchangeIndex(dataFeed.MemberResults[j].Exch, dataFeed.MemberResults[j].Code);

                    int k1 = exchangeBooks[Ind].FindScripIndex(dataFeed.MemberResults[j].Code);

                    if (k1 >= 0)
                    {
                        broadCastConverter.SendScripCodeToIQSIfSelective(dataFeed.MemberResults[j].Exch, dataFeed.MemberResults[j].Code, true);
                    }
                }
            }
        }

        /// <summary>
        /// Collects the scrips of the selected group into charOffsets and subscribes them. An
        /// exchange code of 85 asks broadCastConverter for members by frmGroupSelect's type and
        /// group code. Any other code searches exchangeBooks for the first group that matches by
        /// name or id. charOffsets is only added to here, never cleared.
        /// </summary>
        private void LoadGroupScrips(char Exch, string ScripCode, bool IsFeed)
        {
            int j, k, i;
            bool IsDone = false;

            TMemberRecord[] GrpMemRetVal;

            if (IsFeed == false)
                filterTextBox.Text = frmGroupSelect.FGrName;

            alertLevel = Convert.ToByte(Exch);
            groupCode = ScripCode;
            groupName = frmGroupSelect.FGrName;

            if (alertLevel == 85)
            {
                GrpMemRetVal = broadCastConverter.GrpMemShortlistMemberOnTypeCode((char)frmGroupSelect.FType, frmGroupSelect.FGrCode);
                for (j = 0; j < GrpMemRetVal.Length; j++)
                {
                    int Ind = ErrorLogger.GetExchangeIndex(GrpMemRetVal[j].Exch, GrpMemRetVal[j].Code);

                    int k1 = exchangeBooks[Ind].FindScripIndex(GrpMemRetVal[j].Code);

                    charOffsets.Add(new Tuple<char, int>(Convert.ToChar(GrpMemRetVal[j].Exch), k1));
                    broadCastConverter.SendScripCodeToIQSIfSelective(Convert.ToChar(GrpMemRetVal[j].Exch), Convert.ToInt32(GrpMemRetVal[j].Code), true);
                }
            }
            else
            {

                for (i = 0; i < exchangeBooks.Length; i++)
                {
                    if (exchangeBooks[i].ScripGroups != null && exchangeBooks[i].ScripGroups.Length > 0)
                    {
                        for (j = 0; j < exchangeBooks[i].ScripGroups.Length; j++)
                        {
                            // A group is skipped only when both its Label and its Id differ, so a
                            // match on either one is enough.
                            if (exchangeBooks[i].ScripGroups[j].Label != frmGroupSelect.FGrName && Convert.ToString(exchangeBooks[i].ScripGroups[j].Id) != groupCode)
                                continue;

                            k = exchangeBooks[i].ScripGroups[j].Total;

                            // A matching group with no Codes shows the no-records message and ends
                            // the whole search.
                            if (exchangeBooks[i].ScripGroups[j].Codes == null)
                            {
                                // Show Message of No Data Found For Selected Group
                                System.Windows.Forms.MessageBox.Show(Constants.strNoRecordsMsg, Constants.strMsgCaption, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                                return;
                            }

                            for (int l = 0; l < exchangeBooks[i].ScripGroups[j].Codes.Length; l++)
                            {
                                int k1 = exchangeBooks[i].ScripGroups[j].Codes[l];

                                // Negative entries in Codes are passed over and never used to
                                // index ScripRecords.
                                if (k1 < 0)
                                    continue;

                                charOffsets.Add(new Tuple<char, int>(Convert.ToChar(exchangeBooks[i].ExchangeChar), k1));
                                broadCastConverter.SendScripCodeToIQSIfSelective(exchangeBooks[i].ScripRecords[k1].Exchange, exchangeBooks[i].ScripRecords[k1].ScripCode, true);

                            }
                            // Only the first matching group is loaded: the break leaves the group
                            // loop, and the check below leaves the method.
                            IsDone = true;
                            break;
                        }
                        if (IsDone)
                            return;
                    }
                }
            }

        }
        /// <summary>
        /// Asks for a target file in the report directory, creating the directory if needed. Each
        /// source line is written out as its columns 0, 1 and 3, with duplicate lines dropped.
        /// Cancelling the dialog writes nothing.
        /// </summary>
        private void ExportGroupFile()
        {
            string FP = BroadCastConverterObj.ReportDirectory;

            if (!Directory.Exists(FP))
            {
                DirectoryInfo dir = Directory.CreateDirectory(FP);
            }

            saveDialog.InitialDirectory = FP;
            saveDialog.Filter = "csv files (*.csv)|*.csv";
            saveDialog.Title = "Save Shortlisted AWS Data Files";
            DialogResult saverslt = saveDialog.ShowDialog();

            if (saverslt.Equals(DialogResult.OK))
            {

                string[] SlAWSScripData = File.ReadAllLines(EmbeddedStringTable.ReadString(48874));

                string[] ScripLine = new string[20];

                List<string> lstSlData = new List<string>();

                // The loop stops one short, so the source file's last line is never copied; a line
                // with fewer than four fields throws, and nothing here catches it.
                for (int i = 0; i < (SlAWSScripData.Length - 1); i++)
                {
                    ScripLine = SlAWSScripData[i].Split(',');

                    string StrData = ScripLine[0] + "," + ScripLine[1] + "," + ScripLine[3];

                    lstSlData.Add(StrData);
                }
                lstSlData = lstSlData.Select(Identity).Distinct().ToList();

                File.WriteAllLines(saveDialog.FileName, lstSlData);
                DialogResult SListAWSSavedsg = System.Windows.Forms.MessageBox.Show(Constants.strSListAWSSavedsg, EmbeddedStringTable.ReadString(25389), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
            }
        }
        /// <summary>
        /// Subscribes the scrips listed in a saved file. The file's name is the part of FileName
        /// before the first dot plus Constants.OtherSettings, taken from the report directory; e.g.
        /// 'tech.csv' becomes 'tech' with that suffix. On each line, field 0 is an exchange
        /// character and field 1 a numeric code.
        /// </summary>
        private void LoadScripFile(String FileName)
        {
            string p1 = FileName;
            string[] split = p1.Split(new Char[] { '.' });
            try
            {
                string[] SlAWSScripData = File.ReadAllLines(BroadCastConverterObj.ReportDirectory + split[0] + Constants.OtherSettings);

                string[] ScripLine = new string[5];
                int i;
                // As in ExportGroupFile, the last line is not read. A bad field makes Convert
                // throw, and the catch logs it; lines before it stay subscribed and nameBox is
                // left unchanged.
                for (i = 0; i < (SlAWSScripData.Length - 1); i++)
                {
                    ScripLine = SlAWSScripData[i].Split(',');

                    broadCastConverter.SendScripCodeToIQSIfSelective(Convert.ToChar(ScripLine[0]), Convert.ToInt32(ScripLine[1]), true);
                }
                // nameBox shows the base name only after all lines were sent.
                nameBox.Text = split[0];
            }
            catch (Exception ex)
            {
                ErrorLogger.LogError(ex);
            }
        }

        /// <summary>
        /// When openCheckBox is ticked, pushes one row onto the top of the grid for each halted
        /// scrip in every book. Unticking does nothing, and no rows are removed.
        /// </summary>
        private void OnOpenCheckChanged(Object sender, EventArgs e)
        {
            int j = 0;
            if (openCheckBox.Checked == true)
            {
                for (int i = 0; i < exchangeBooks.Length; i++)
                {
                    for (int p = 0; p < exchangeBooks[i].ScripRecords.Length; p++)
                    {
                        if (!exchangeBooks[i].ScripRecords[p].IsHalted)
                            continue;

                        if (grid[0, 0].Value != "")
                            grid.Rows.Insert(0, 1);
                        // Every write below targets row 0, the row on top.
                        j = 0;
                        grid[0, j].Value = exchangeBooks[i].ExchangeChar;
                        grid[1, j].Value = exchangeBooks[i].ScripRecords[p].ScripCode;
                        // Unlike AddQuoteRow, the time is Minute seconds after baseTime.
                        grid[2, j].Value = baseTime.AddSeconds(exchangeBooks[i].ScripRecords[p].Minute).ToString(IQConstants.strDateTFormat);
                        grid[3, j].Value = new string(exchangeBooks[i].ScripRecords[p].ExpiryText, 0, (int)exchangeBooks[i].ScripRecords[p].Series);
                        grid[4, j].Value = exchangeBooks[i].ScripRecords[p].PriceChange;
                        grid[5, j].Value = exchangeBooks[i].ScripRecords[p].OpenInterest;
                        // Column 6 gets an 'RD ' prefix with Intrinsic, shown in gainColor; column
                        // 7 is left unset.
                        grid[6, j].Value = "RD " + exchangeBooks[i].ScripRecords[p].Intrinsic;
                        grid[6, j].Style.ForeColor = gainColor;

                    }
                }
            }
        }

        /// <summary>
        /// Works like OnOpenCheckChanged but is driven by optionCheckBox13 and lists call-auction
        /// scrips, with an 'AB ' prefix on TimeValue in downColor.
        /// </summary>
        private void OnPendingCheckChanged(Object sender, EventArgs e)
        {
            int j = 0;
            if (optionCheckBox13.Checked == true)
            {
                for (int i = 0; i < exchangeBooks.Length; i++)
                {
                    for (int p = 0; p < exchangeBooks[i].ScripRecords.Length; p++)
                    {
                        if (!exchangeBooks[i].ScripRecords[p].IsCallAuction)

                            continue;
                        if (grid[0, 0].Value != "")
                            grid.Rows.Insert(0, 1);
                        j = 0;
                        grid[0, j].Value = exchangeBooks[i].ExchangeChar;
                        grid[1, j].Value = exchangeBooks[i].ScripRecords[p].ScripCode;
                        grid[2, j].Value = baseTime.AddSeconds(exchangeBooks[i].ScripRecords[p].Minute).ToString(IQConstants.strDateTFormat);
                        grid[3, j].Value = new string(exchangeBooks[i].ScripRecords[p].ExpiryText, 0, (int)exchangeBooks[i].ScripRecords[p].Series);
                        grid[4, j].Value = exchangeBooks[i].ScripRecords[p].PriceChange;
                        grid[5, j].Value = exchangeBooks[i].ScripRecords[p].OpenInterest;
                        grid[6, j].Value = "AB " + exchangeBooks[i].ScripRecords[p].TimeValue;
                        grid[6, j].Style.ForeColor = downColor;

                    }
                }
            }
        }
        /// <summary>
        /// Ticking limitCheckBox disables both limit boxes, and unticking enables them.
        /// </summary>
        private void OnRangeCheckChanged(Object sender, EventArgs e)
        {

            if (limitCheckBox.Checked == true)
            {
                lowLimitTextBox.Enabled = false;
                highLimitTextBox.Enabled = false;
            }
            else if (limitCheckBox.Checked == false)
            {
                lowLimitTextBox.Enabled = true;
                highLimitTextBox.Enabled = true;
            }

        }
        /// <summary>
        /// Unticking resets alertValueTextBox to IQConstants.strNumberFormat before disabling it.
        /// </summary>
        private void OnCustomTextCheckChanged(Object sender, EventArgs e)
        {
            if (alertEnableCheckBox.Checked == true)
            {
                alertValueTextBox.Enabled = true;

            }
            else if (alertEnableCheckBox.Checked == false)
            {
                alertValueTextBox.Text = IQConstants.strNumberFormat;
                alertValueTextBox.Enabled = false;
            }

        }
        /// <summary>
        /// A low limit that IsNumeric rejects brings up a message and clears the box;
        /// highLimitTextBox is not checked here.
        /// </summary>
        private void OnRangeEndValidating(Object sender, EventArgs e)
        {
            if (IsNumeric(lowLimitTextBox.Text) == false)
            {
                DialogResult alpnumsg = System.Windows.Forms.MessageBox.Show(Constants.strAWSRepAlphanumsg, Constants.strMsgCaption, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                lowLimitTextBox.Clear();
            }
        }

    }
}
