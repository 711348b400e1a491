/*
 * Turns incoming signal records into history-grid rows and optional alerts, and runs the form's
 * section toggles and its per-tick timer work. ProcessSignal resolves exchange and scrip indexes,
 * derives percentages against the signal rate, builds a 17-cell row, adds it on the grid's thread
 * and then records the exchange and code in pendingLevels. Each Toggle handler applies a layout
 * from its flag, flips the flag and calls SaveSettings. OnTimerTick updates the indicator, alert
 * and blink counters and then calls ScrollTicker. Most methods catch exceptions and pass them to
 * ErrorLogger.LogError instead of rethrowing.
 */
#pragma warning disable 1591

namespace CalmeTra
{
    using System;
    using System.Drawing;
    using System.Media;
    using System.Windows.Forms;
    using ColorPickerUi;

    public partial class LanmeNixSignalTracker : Form
    {
        #region Methods

        /// <summary>
        /// Filter only chooses the Direction text, and values other than 63, 64 and 65 leave it
        /// empty. An exception before the grid insertion, for example from an index lookup, is
        /// logged and no row is added.
        /// </summary>
        private void ProcessSignal(LanmeNixSignalRecord token, byte Filter)
        {
            try
            {
                DateTime dtSignalTime;
                int mIndex = -1;
                int SymIndex = -1;
                string SymbolNo;
                char Exch;
                float SRate, LTP, PeakValue, SLossVal;
                string Direction;
                Exch = Convert.ToChar(token.Exch);
                // mIndex selects the TradeSymbols entry and SymIndex the scrip record inside it;
                // both are needed to read PriceChange for the spread calculation.
                mIndex = ErrorLogger.GetExchangeIndex(Exch, token.Code);
                SymIndex = TradeSymbols[mIndex].FindScripIndex(token.Code);
                SymbolNo = Convert.ToString(TradeSymbols[mIndex].GetScripName(token.Code));
                // This is computed before the current pair is added at the end of the method, so
                // it reflects earlier signals only.
                alreadySignalled = pendingLevels.Contains(new Tuple<char, int>(Exch, token.Code));
                // SignalTime is a count of seconds after baseTime, so a value of 90 gives baseTime
                // plus one minute thirty.
                dtSignalTime = baseTime.AddSeconds(token.SignalTime);
                SRate = token.SignalRate;
                // LTP holds a percentage from the scrip's PriceChange against SRate, not a raw
                // price; all three helpers also receive token.Action.
                LTP = CalculateSpreadPercent(TradeSymbols[mIndex].ScripRecords[SymIndex].PriceChange, SRate, token.Action);
                PeakValue = CalculateGainPercent(token.PeakPrice, SRate, token.Action);
                SLossVal = CalculateLossPercent(token.StopLoss, SRate, token.Action);

                Direction = "";
                if (Filter == 63)
                {
                    Direction = EmbeddedStringTable.ReadString(2183);
                }
                if (Filter == 64)
                {
                    Direction = EmbeddedStringTable.ReadString(2194);
                }
                if (Filter == 65)
                {
                    Direction = EmbeddedStringTable.ReadString(2203);
                }

                string dirval = BuildSignalText(0, 0, 0, ActionName(token.Action), false);

                // Cell order must match the column order of historyGrid, because Rows.Add fills
                // cells from this array position by position.
                string[] fillstr = new string[17];

                fillstr[0] = ActionName(token.Action) + "TmsTrd";
                fillstr[1] = SymbolNo;
                fillstr[2] = "_0.##";
                fillstr[3] = token.StopLoss.ToString("_0.##");
                fillstr[4] = token.SignalRate.ToString("_0.##");
                fillstr[5] = token.PeakPrice.ToString("_0.##");
                // Columns 6, 7 and 13 show magnitudes only, while columns 8 and 9 keep the sign of
                // the ratios built from SLossVal.
                fillstr[6] = Math.Abs(PeakValue).ToString("_0.##");
                fillstr[7] = Math.Abs(LTP).ToString("_0.##");
                fillstr[8] = SafeDivide(LTP, SLossVal).ToString("_0.##");
                fillstr[9] = SafeRatio(PeakValue, SLossVal).ToString("_0.##");
                fillstr[10] = dirval;
                fillstr[11] = "";
                fillstr[12] = dtSignalTime.ToString();
                fillstr[13] = Math.Abs(SLossVal).ToString("_0.##");
                fillstr[14] = Exch.ToString();
                fillstr[15] = token.Code.ToString();
                fillstr[16] = Direction;

                // Invoke runs Rows.Add on the thread that owns the grid and waits for it, so this
                // method can be called from a non-UI thread.
                historyGrid.Invoke(new Action(() => historyGrid.Rows.Add(fillstr)));
                // The pair is added after the row so that a later call for the same exchange and
                // code finds it when setting alreadySignalled.
                pendingLevels.Add(new Tuple<char, int>(Exch, token.Code));
                if (NotifyCheckBox.Checked)
                {
                    string actionText = ActionName(token.Action);
                    string statusText = new string(token.Status);
                    string symbolText = Convert.ToString(TradeSymbols[mIndex].GetScripName(token.Code));
                    // When the trimmed Status differs from the stored string, a suffix is appended
                    // to the action text.
                    if (statusText.Trim() != EmbeddedStringTable.ReadString(14476))
                    {
                        actionText += EmbeddedStringTable.ReadString(56777);
                    }
                    notificationText = Direction + " " + symbolText + " " + actionText;
                    // ShowPendingAlert takes no arguments, so the text must be stored in these
                    // fields before the Invoke.
                    lastNotification = notificationText;
                    taskbarNotifier.Invoke(new MethodInvoker(ShowPendingAlert));
                }
                if (SoundCheckBox.Checked) SystemSounds.Exclamation.Play();
                historyGrid.ClearSelection();
            }
           
            catch (Exception Ex) 
            {
                ErrorLogger.LogError(Ex); 
            }
        }

        /// <summary>
        /// Trims the fixed char arrays into strings, maps three comment values to replacement text
        /// and one to empty, then writes comment, notes, a separator and the formatted time to
        /// InfoLabel. The checks run in sequence, so a replacement equal to a later key would be
        /// replaced again.
        /// </summary>
        private void ShowInfo(ExtendedBlock token)
        {
            string notes = new string(token.Notes).Trim();
            string comment = new string(token.Comment).Trim();
            string time;
            if (comment == EmbeddedStringTable.ReadString(30433)) comment = EmbeddedStringTable.ReadString(56824);
            if (comment == EmbeddedStringTable.ReadString(30419)) comment = EmbeddedStringTable.ReadString(56845);
            if (comment == EmbeddedStringTable.ReadString(30426)) comment = EmbeddedStringTable.ReadString(56870);
            if (comment == EmbeddedStringTable.ReadString(14867)) comment = "";
            // Timestamp is seconds after baseTime, as with SignalTime in ProcessSignal.
            DateTime stamp = baseTime.AddSeconds(token.Timestamp);
            time = stamp.ToString(EmbeddedStringTable.ReadString(56883));
            InfoLabel.Text = comment + notes + EmbeddedStringTable.ReadString(17067) + time;
        }

        /// <summary>
        /// The match is case-sensitive: 'B' and 'S' get their own names, and any other character,
        /// including 'b', gets the third string.
        /// </summary>
        private string ActionName(char action)
        {
            string name;
            if (action == 'B')
            {
                name = EmbeddedStringTable.ReadString(15295);
            }
            else if (action == 'S')
            {
                name = EmbeddedStringTable.ReadString(15302);
            }
            else
            {
                name = EmbeddedStringTable.ReadString(56928);
            }
            return name;
        }

        #endregion

        private void RiskCheckChanged(object sender, EventArgs e)
        {
            try
            {
                if (RiskCheckBox.Checked)
                {
                    RiskGroup.Enabled = true;
                }
                else
                {
                    RiskGroup.Enabled = false;
                }
            }
            catch (Exception Ex) 
            {
                ErrorLogger.LogError(Ex); 
            }
        }

        /// <summary>
        /// Checking also selects rdQtyonRisk, and unchecking clears that radio button as well as
        /// disabling the group.
        /// </summary>
        private void QuantityCheckChanged(object sender, EventArgs e)
        {
            try
            {
                if (chk_ShwQuantity.Checked)
                {
                    QuantityGroup.Enabled = true;
                    rdQtyonRisk.Checked = true;
                }
                else
                {
                    QuantityGroup.Enabled = false;
                    rdQtyonRisk.Checked = false;
                }
            }
            catch (Exception Ex) 
            {
                ErrorLogger.LogError(Ex); 
            }
        }

        /// <summary>
        /// The body is empty, so attaching this to an event has no effect.
        /// </summary>
        private void OnNoOpClick(object sender, EventArgs e)
        {
            try
            {
            }
            catch (Exception ex)
            {
                ErrorLogger.LogError(ex);
            }
        }

        /// <summary>
        /// The branch acts on the flag before it flips: true hides the panel and splitter with
        /// height 0, then the flag becomes false, so the next click shows them at height 120.
        /// SaveSettings runs after the flip and so sees the new value.
        /// </summary>
        private void ToggleDetail(object sender, EventArgs e)
        {
            try
            {
                if (detailCollapsed)
                {
                    DetailPanel.Visible = false;
                    DetailToggle.Image = Resources2.arrow_down_0000;
                    DetailSplitter.Visible = false;
                    DetailPanel.Height = 0;
                }
                else
                {
                    DetailPanel.Visible = true;
                    DetailToggle.Image = Resources2.arrow_up_0001;
                    DetailSplitter.Visible = true;
                    DetailPanel.Height = 120;
                }
                detailCollapsed = !detailCollapsed;
                SaveSettings();
            }
            catch (Exception Ex)
            {
                ErrorLogger.LogError(Ex);
            }
        }

        /// <summary>
        /// Same flag-before-flip pattern as ToggleDetail, applied to the history panel and its
        /// splitter.
        /// </summary>
        private void ToggleHistory(object sender, EventArgs e)
        {
            try
            {
                if (historyCollapsed)
                {
                    HistoryPanel.Visible = false;
                    HistoryToggle.Image = Resources2.arrow_down_0000;
                    HistoryPanel.Height = 0;
                    HistorySplitter.Visible = false;
                }
                else
                {
                    HistoryPanel.Visible = true;
                    HistoryToggle.Image = Resources2.arrow_up_0001;
                    HistorySplitter.Visible = true;
                    HistoryPanel.Height = 120;
                }
                historyCollapsed = !historyCollapsed;
                SaveSettings();
            }
            catch (Exception Ex) 
            {
                ErrorLogger.LogError(Ex);
            }
        }

        /// <summary>
        /// Same flag-before-flip pattern as ToggleDetail, applied to the chart panel and its
        /// splitter.
        /// </summary>
        private void ToggleChart(object sender, EventArgs e)
        {
            try
            {
                if (chartCollapsed)
                {
                    ChartPanel.Visible = false;
                    ChartToggle.Image = Resources2.arrow_down_0000;
                    ChartSplitter.Visible = false;
                    ChartPanel.Height = 0;
                }
                else
                {
                    ChartPanel.Visible = true;
                    ChartToggle.Image = Resources2.arrow_up_0001;
                    ChartSplitter.Visible = true;
                    ChartPanel.Height = 120;
                }
                chartCollapsed = !chartCollapsed;
                SaveSettings();
            }
            catch (Exception Ex)
            {
                ErrorLogger.LogError(Ex);
            }
        }

        /// <summary>
        /// Same pattern as the other toggles, but only the panel and its image change, because the
        /// log section has no splitter.
        /// </summary>
        private void ToggleLog(object sender, EventArgs e)
        {
            try
            {
                if (fourthSectionOpen)
                {
                    LogPanel.Visible = false;
                    LogToggle.Image = Resources2.arrow_down_0000;
                    LogPanel.Height = 0;
                }
                else
                {
                    LogPanel.Visible = true;
                    LogToggle.Image = Resources2.arrow_up_0001;
                    LogPanel.Height = 120;
                }
                fourthSectionOpen = !fourthSectionOpen;
                SaveSettings();
            }
            catch (Exception Ex) 
            {
                ErrorLogger.LogError(Ex);
            }
        }

        /// <summary>
        /// Works in two phases chosen by isDisconnected. The growing phase appends
        /// separators[cancelCount] on each call until every entry is added; the shrinking phase
        /// then drops the first character on each call until the text is empty and resets the
        /// counter. With three one-character entries, three calls build the text and three more
        /// clear it.
        /// </summary>
        internal void ScrollTicker()
        {
            try
            {
                if (isDisconnected == true)
                {
                    cancelCount--;
                    string str = TickerLabel.Text.Substring(1);
                    TickerLabel.Text = str;
                    if (TickerLabel.Text == "")
                    {
                        isDisconnected = false;
                        cancelCount = 0;
                    }
                }
                else
                {
                    TickerLabel.Text += separators[cancelCount];
                    cancelCount++;
                    if (cancelCount == separators.Count)
                    {
                        isDisconnected = true;
                    }
                }
            }
            catch (Exception Ex)
            {
                ErrorLogger.LogError(Ex);
            }
        }

        /// <summary>
        /// Each call advances several tick-based counters, so the durations below are counted in
        /// timer ticks, not seconds.
        /// </summary>
        private void OnTimerTick(object sender, EventArgs e)
        {
            try
            {
                if (highlightEnabled)
                {
                    if (broadCastConverter.DataFeed.IsIqsConnected)
                    {
                        IndicatorLabel.BackColor = activeColor;
                    }
                    else
                    {
                        IndicatorLabel.BackColor = downColor;
                    }
                } 
                // alertCounter only advances while AlertLabel is visible, so the label hides after
                // ten visible ticks and the counter restarts at zero.
                if (AlertLabel.Visible == true)
                {
                    alertCounter++;
                } 
                if (alertCounter == 10)
                {
                    AlertLabel.Visible = false;
                    alertCounter = 0;
                }
                if (flashing == true)
                {
                    // displayDurationSeconds counts down to below 1, then alertDelaySeconds drops
                    // by one and the display count resets to 10. Starting from 10 and 15, each
                    // cycle lasts 11 ticks, and the fifteenth cycle ends flashing and restores the
                    // delay to 15.
                    if (displayDurationSeconds < 1)
                    {
                        if (alertDelaySeconds > 1)
                        {
                            alertDelaySeconds--;
                        }
                        else
                        {
                            flashing = false;
                            alertDelaySeconds = 15;
                        }
                        displayDurationSeconds = 10;
                    }
                    else
                    {
                        displayDurationSeconds--;
                    }
                }
                // Starting from 0, the counter climbs to 12, and the next tick resets it and
                // restores both button colors, so the reset happens every thirteenth tick.
                if (blinkCounter != 0 && blinkCounter > 11)
                {
                    blinkCounter = 0;
                    HeaderButton.ForeColor = Constants.SELECTED_ITEM_COLOR;
                    ActionButton.ForeColor = Constants.SELECTED_ITEM_COLOR;
                }
                else
                {
                    blinkCounter++;
                }
                // The ticker advances by one step per timer tick, after the other counters have
                // been updated.
                ScrollTicker();

            }
            catch (Exception Ex) 
            {
                ErrorLogger.LogError(Ex);
            }
        }
    }
}

#pragma warning restore 1591
