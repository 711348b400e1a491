/*
 * These are event handlers and helpers on a partial form. Each refresh handler empties one grid,
 * its key collection and its summary labels, and ResetAll does this for every grid at once.
 * SavePanelLayout and RestorePanelLayout snapshot and reapply panel heights and visibility through
 * shared fields, so a save must come before a restore. PlaceOrder builds a delimited message from
 * a signal record and sends it as BUY or SELL. Exceptions are passed to StringLookup.ErrorLogger
 * instead of being thrown.
 */
using StringLookup = ColorPickerUi;
using nsoftware.IPWorks;
using System;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;

namespace CalmeTra
{
    public partial class LanmeNixSignalTracker : Form
    {
        private void RefreshDerivatives(object sender, EventArgs e)
        {
            try
            {
                dgvSecondary.Rows.Clear();
                activeKeys.Clear();
                // Walking backwards keeps RemoveAt from shifting entries that are not yet visited.
                // Going forward over [D, D], i=0 would remove the first entry, i=1 would then be
                // past the end, and the second D would remain.
                for (int i = positionHistory.Count - 1; i >= 0; i--)
                {
                    // Only entries tagged 'D' are removed. Other tags such as 'I' are left for
                    // their own refresh handler.
                    if (positionHistory[i].Item1 == 'D')
                    {
                        positionHistory.RemoveAt(i);
                    }
                }
                derivativeTotalLabel.Text = "0";
                balanceLabel.Text = "0.00";
                clockLabel.Text = "0.00";

            }
            catch (Exception E)
            {
                StringLookup.ErrorLogger.LogError(E);
            }
        }

        private void RefreshIndexes(object sender, EventArgs e)
        {

            try
            {
                dgvArchive.Rows.Clear();
                activeSignals.Clear();
                for (int i = positionHistory.Count - 1; i >= 0; i--)
                {
                    // Same backward sweep as for derivatives, but it drops only 'I'-tagged
                    // entries.
                    if (positionHistory[i].Item1 == 'I')
                    {
                        positionHistory.RemoveAt(i);
                    }
                }
                indexTotalLabel.Text = "0";
                indexCountLabel.Text = "0.00";
                indexValueLabel.Text = "0.00";
            }
            catch (Exception E)
            {
                StringLookup.ErrorLogger.LogError(E);
            }
        }

        private void RefreshStocks(object sender, EventArgs e)
        {
            try
            {
                // Unlike the other two refresh handlers, this one leaves positionHistory
                // untouched.
                historyGrid.Rows.Clear();
                pendingLevels.Clear();
                stockTotalLabel.Text = "0";

            }
            catch (Exception E)
            {
                StringLookup.ErrorLogger.LogError(E);
            }
        }

        private void ClearMessage(object sender, EventArgs e)
        {
            InfoLabel.Text = "";
        }


        private void ResetAll(object sender, EventArgs e)
        {
            try
            {
                dgv_Positional.Rows.Clear();
                dgvSecondary.Rows.Clear();
                dgvArchive.Rows.Clear();
                historyGrid.Rows.Clear();
                activeSignalKeys.Clear();
                activeKeys.Clear();
                activeSignals.Clear();
                pendingLevels.Clear();
                // positionHistory is cleared outright here rather than filtered by tag, because
                // every grid is being reset.
                positionHistory.Clear();
                headerLabel.Text = "0";
                derivativeTotalLabel.Text = "0";
                indexTotalLabel.Text = "0";
                stockTotalLabel.Text = "0";
                exposureLabel.Text = "0.00";
                balanceLabel.Text = "0.00";
                indexCountLabel.Text = "0.00";
                marginLabel.Text = "0.00";
                clockLabel.Text = "0.00";
                indexValueLabel.Text = "0.00";

            }
            catch (Exception E)
            {
                StringLookup.ErrorLogger.LogError(E);
            }
        }

        internal void SavePanelLayout()
        {
            try
            {
                // Each panel's height and visibility go into the fields that RestorePanelLayout
                // reads back. Calling restore before any save applies whatever those fields
                // already hold.
                errorCount = DetailPanel.Height;
                savedUpperHeight = HistoryPanel.Height;
                hitCount = ChartPanel.Height;
                pendingCount = LogPanel.Height;
                isOrderPending = DetailPanel.Visible;
                isSquaredOff = HistoryPanel.Visible;
                isReconnecting = ChartPanel.Visible;
                isClosing = LogPanel.Visible;
            }
            catch (Exception E)
            {
                StringLookup.ErrorLogger.LogError(E);
            }
        }

        internal void RestorePanelLayout()
        {
            try
            {
                DetailPanel.Height = errorCount;
                HistoryPanel.Height = savedUpperHeight;
                ChartPanel.Height = hitCount;
                LogPanel.Height = pendingCount;
                DetailPanel.Visible = isOrderPending;
                // Each splitter follows its panel's visibility. LogPanel has no splitter to
                // toggle.
                DetailSplitter.Visible = isOrderPending;
                HistoryPanel.Visible = isSquaredOff;
                HistorySplitter.Visible = isSquaredOff;
                ChartPanel.Visible = isReconnecting;
                ChartSplitter.Visible = isReconnecting;
                LogPanel.Visible = isClosing;
            }
            catch (Exception E)
            {
                StringLookup.ErrorLogger.LogError(E);
            }
        }
        #region ToggleViews

        internal void ExpandAllPanels()
        {
            // send flag values to boolean variables
            DetailPanel.Visible = true;
            DetailSplitter.Visible = true;
            // Every panel is given a fixed height of 70 and its flag is set to true. ShowAllPanels
            // does the same except for the heights.
            DetailPanel.Height = 70;
            detailCollapsed = true;
            HistoryPanel.Visible = true;
            HistorySplitter.Visible = true;
            HistoryPanel.Height = 70;
            historyCollapsed = true;
            ChartPanel.Visible = true;
            ChartSplitter.Visible = true;
            ChartPanel.Height = 70;
            chartCollapsed = true;
            LogPanel.Visible = true;
            LogPanel.Height = 70;
            fourthSectionOpen = true;
        }

        internal void ShowAllPanels()
        {
            // send flag values to boolean variables
            DetailPanel.Visible = true;
            DetailSplitter.Visible = true;
            detailCollapsed = true;
            HistoryPanel.Visible = true;
            HistorySplitter.Visible = true;
            historyCollapsed = true;
            ChartPanel.Visible = true;
            ChartSplitter.Visible = true;
            chartCollapsed = true;
            LogPanel.Visible = true;
            fourthSectionOpen = true;
        }
        #endregion
        public void PlaceOrder(LanmeNixSignalRecord TradeSignalRec)
        {
            char exch;
            int code;
            float fQty = 0;
            string strStatus;
            try
            {
                exch = Convert.ToChar(TradeSignalRec.Exch);
                code = Convert.ToInt32(TradeSignalRec.Code);
                // SignalRate goes through Convert.ToInt32, so the price carries no fractional part
                // even though it is stored in a float.
                float signalprice = Convert.ToInt32(TradeSignalRec.SignalRate);
                // Status is read as a char array, and only the first StatusLength characters
                // become the string.
                strStatus = new string(TradeSignalRec.Status, 0, (int)TradeSignalRec.StatusLength);
                if (chk_ShwQuantity.Checked)
                {
                    // These checks run in order, so if more than one option is checked, the later
                    // one overwrites fQty.
                    if (rdQtyonRisk.Checked == true)
                    {
                        fQty = Convert.ToInt32(numQtyonRisk.Value);
                    }
                    if (rdQtyonInvest.Checked == true)
                    {
                        fQty = Convert.ToInt32(numQtyonInvest.Value);
                        // Integer division drops the remainder: 10000 invested at price 245 gives
                        // 40. A price of 0 throws here, the catch logs it and no message is sent.
                        calculatedQuantity = (int)fQty / (int)signalprice;
                    }
                    if (rd_CurrentMonth.Checked == true)
                    {
                        fQty = Convert.ToInt32(numCurrentMonth.Value);
                    }
                }
                // Outside the invest case the quantity is fQty itself. It stays 0 when
                // chk_ShwQuantity is unchecked.
                if (!(chk_ShwQuantity.Checked && rdQtyonInvest.Checked)) calculatedQuantity = (int)fQty;
                // The message has seven fields joined by GlobalDelimiter: exchange, code, 0,
                // price, 0, quantity, 0. For example, N, 500, 0, 245, 0, 40, 0.
                string strmsg1 = exch.ToString() + Utilities.GlobalDelimiter + code + Utilities.GlobalDelimiter + "0" + Utilities.GlobalDelimiter + signalprice + Utilities.GlobalDelimiter + "0" + Utilities.GlobalDelimiter + calculatedQuantity + Utilities.GlobalDelimiter + "0";
                // A non-blank status reverses the direction. B with a blank status is sent as BUY,
                // S with a non-blank status is sent as BUY, and B with a non-blank status falls
                // through to SELL. Any other action with a blank status sends nothing.
                if ((TradeSignalRec.Action == 'B' && strStatus.Trim() == "") || ((strStatus.Trim() != "") && (TradeSignalRec.Action == 'S')))
                {
                    broadCastConverter.MsgOut(TNewMsgTypeOut.BUY, strmsg1);
                }
                else if (TradeSignalRec.Action == 'S' || ((strStatus.Trim() != "") && (TradeSignalRec.Action == 'B')))
                {
                    broadCastConverter.MsgOut(TNewMsgTypeOut.SELL, strmsg1);
                }
            }
            catch (Exception E)
            {
                StringLookup.ErrorLogger.LogError(E);
            }
        }
    }
}
