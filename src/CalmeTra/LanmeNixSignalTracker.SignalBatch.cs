/*
 * Handles incoming batches of broadcast records for the signal tracker form and routes each batch
 * by its route code. Trade signals go to one of three grids, note records go to a taskbar popup,
 * and wrapped records are fed back through the same method one at a time. Every batch that
 * finishes without an exception appends its readable messages and its comma-separated signal lines
 * to two text files named by today's date, then clears both buffers. The remaining handlers switch
 * which stacked panel fills the layout: each saves the layout before enlarging a panel and
 * restores it afterwards, and persists its flag through SaveSettings. Others reset the panel flags
 * and counters or clear the positional grid.
 */
using System;
using System.IO;
using System.Windows.Forms;
using ColorPickerUi;

namespace CalmeTra
{
    public partial class LanmeNixSignalTracker : Form
    {
        /// <summary>
        /// log.Tier is the number of records read from signalArray, so the array must hold at least
        /// that many entries. Any exception goes to ErrorLogger. When that happens the file writes
        /// at the end are skipped, and the buffered lines stay in the lists until the next batch
        /// flushes them.
        /// </summary>
        private void ProcessSignalBatch(OrderRecord log, CompositeRecord[] signalArray) {
            try
            {
                // Header message for the batch; for example, Tier 3 and Route 64 end the message
                // with "3 - 64".
                pendingMessages.Add(EmbeddedStringTable.ReadString(56416) + log.Tier + " - " + log.Route);
                // A route outside 63, 64, 65, 67 and 68 matches no case, so only the header
                // message is logged and the files are written.
                switch (log.Route)
                {
                    case 63:
                    case 64:
                    case 65:
                        {
                            for (int i = 0; i < log.Tier; i++)
                            {
                                // SignalTime is a count of seconds added to baseTime. Exch is a
                                // character code, which is why it is cast to Char here and below.
                                pendingMessages.Add(EmbeddedStringTable.ReadString(56484) + log.Route + " : " + baseTime.AddSeconds(signalArray[i].TradeSignal.SignalTime) + " - " + signalArray[i].TradeSignal.Action + " : " + signalArray[i].TradeSignal.Code.ToString() + " - " + new string(signalArray[i].TradeSignal.Status).Trim() + "-" + (Char)(signalArray[i].TradeSignal.Exch));
                                // The exchange index selects the TradeSymbols entry, and
                                // FindScripIndex then locates the scrip whose PriceChange fills
                                // the third CSV column.
                                int exch = ErrorLogger.GetExchangeIndex((Char)(signalArray[i].TradeSignal.Exch), signalArray[i].TradeSignal.Code);
                                string exch_String = ((Char)(signalArray[i].TradeSignal.Exch)).ToString();
                                string code_String = signalArray[i].TradeSignal.Code.ToString();
                                string lastrate_String = Convert.ToString(TradeSymbols[exch].ScripRecords[TradeSymbols[exch].FindScripIndex(signalArray[i].TradeSignal.Code)].PriceChange);
                                string side_String = signalArray[i].TradeSignal.Action.ToString();
                                string peakprice_String = signalArray[i].TradeSignal.PeakPrice.ToString();
                                string entryStopLoss_String = signalArray[i].TradeSignal.EntryStopLoss.ToString();
                                string lanmenixConfidence_String = signalArray[i].TradeSignal.SignalRate.ToString();
                                string signalTime_String = baseTime.AddSeconds(signalArray[i].TradeSignal.SignalTime).ToString();
                                string signalStatus_String = new string(signalArray[i].TradeSignal.Status).Trim();
                                string movingStopLoss_String = signalArray[i].TradeSignal.StopLoss.ToString();
                                string reserved1_String = signalArray[i].TradeSignal.Reserved1.ToString();
                                string reserved2_String = signalArray[i].TradeSignal.Reserved2.ToString();
                                // Column order: exchange, code, last rate, side, confidence, time,
                                // peak price, entry stop loss, status, moving stop loss,
                                // reserved1, reserved2. The two separators around the status field
                                // come from the string table rather than literal commas.
                                dailyLogLines.Add(exch_String + "," + code_String + "," + lastrate_String + "," + side_String + "," + lanmenixConfidence_String + "," + signalTime_String + "," + peakprice_String + "," + entryStopLoss_String + EmbeddedStringTable.ReadString(31582) + signalStatus_String + EmbeddedStringTable.ReadString(31582) + movingStopLoss_String + "," + reserved1_String + "," + reserved2_String);

                                // orderIds remembers every code already sent. A code is passed to
                                // SendScripCodeToIQSIfSelective only the first time it appears,
                                // and repeats in later batches are not sent again.
                                if (! orderIds.Contains(signalArray[i].TradeSignal.Code)) {
                                    orderIds.Add(signalArray[i].TradeSignal.Code);
                                    broadCastConverter.SendScripCodeToIQSIfSelective(Convert.ToChar(signalArray[i].TradeSignal.Exch), signalArray[i].TradeSignal.Code, true);
                                }
                                // The route selects the handler and the grid: 64 uses
                                // ProcessSignal with dgvSecondary, 63 uses ApplySignal with
                                // dgv_Positional, and 65 uses ProcessSignal2 with dgvArchive.
                                // After each signal the rows are recounted and the labels
                                // refreshed, so the totals follow every single row.
                                if (log.Route == 64) {
                                    ProcessSignal(signalArray[i].TradeSignal);
                                    // CountSignalRows yields two counts into form fields, and
                                    // ComputeRatios derives three values from them. The first two
                                    // are shown with a " points" suffix and the third is shown as
                                    // a plain number.
                                    CountSignalRows(dgvSecondary, out maxOrders, out pageSize);
                                    ComputeRatios(maxOrders, pageSize, out targetPrice, out lastPrice, out selectedIndex);
                                    balanceLabel.Text = targetPrice.ToString() + " points";
                                    clockLabel.Text = lastPrice.ToString() + " points";
                                    derivativeTotalLabel.Text = selectedIndex.ToString();
                                }
                                else {
                                    if (log.Route == 63)
                                    {
                                        ApplySignal(signalArray[i].TradeSignal);
                                        CountSignalRows(dgv_Positional, out lotSize, out retryLimit);
                                        ComputeRatios(lotSize, retryLimit, out entryPrice, out trailPrice, out refreshSeconds);
                                        exposureLabel.Text = entryPrice.ToString() + " points";
                                        marginLabel.Text = trailPrice.ToString() + " points";
                                        headerLabel.Text = refreshSeconds.ToString();
                                    }
                                    else if (log.Route == 65)
                                    {
                                        ProcessSignal2(signalArray[i].TradeSignal);
                                        CountSignalRows(dgvArchive, out orderCount, out rowLimit);
                                        ComputeRatios(orderCount, rowLimit, out stopPrice, out averagePrice, out lastSignalIndex);
                                        indexCountLabel.Text = stopPrice.ToString() + " points";
                                        indexValueLabel.Text = averagePrice.ToString() + " points";
                                        indexTotalLabel.Text = lastSignalIndex.ToString();
                                    }
                                }
                                // Counted once for every trade signal on routes 63, 64 and 65.
                                skipCount++;
                            }
                            break;
                        }
                    case 67: {
                            for (int i = 0; i < log.Tier; i++)
                            {
                                // Route 67 records use the Extended part. Its Notes characters
                                // become the message text, which is logged with the current time.
                                ShowInfo(signalArray[i].Extended);
                                notificationText = new string(signalArray[i].Extended.Notes);
                                pendingMessages.Add(DateTime.Now + " : " + notificationText);
                                if (NotifyCheckBox.Checked)
                                {
                                    // The text is handed over through lastNotification because
                                    // ShowPendingAlert takes no arguments. Invoke runs it on the
                                    // notifier's thread and waits for it, so each note in the
                                    // batch is shown before the next one overwrites the field.
                                    lastNotification = notificationText;
                                    taskbarNotifier.Invoke(new MethodInvoker(ShowPendingAlert));
                                }
                            }
                            break;
                        }
                    case 68: {
                            for (int i = 0; i < log.Tier; i++)
                            {
                                // Route 68 unwraps each record: its TradeSignal.Reserved1 becomes
                                // the route of a one-record batch. The recursive call flushes both
                                // buffers itself, including this message.
                                pendingMessages.Add(EmbeddedStringTable.ReadString(56648));
                                OrderRecord subLog = default(OrderRecord);
                                subLog.Route = signalArray[i].TradeSignal.Reserved1;
                                subLog.Tier = 1;
                                // For example, Depth 2 and Tier 3 give each sub-batch a Quantity
                                // of 6.
                                subLog.Quantity = log.Depth * log.Tier;
                                CompositeRecord[] subSignals = new CompositeRecord[1];
                                subSignals[0].TradeSignal = signalArray[i].TradeSignal;
                                ProcessSignalBatch(subLog, subSignals);
                            }
                            break;
                        }
                }

                // Both files sit under LayoutDirectory\DesktopFiles with the date written as
                // dd-MM-yyyy, so each day gets a new file. AppendAllLines creates a missing file.
                // The list is cleared only after a successful write, so no line is written twice.
                File.AppendAllLines(BroadCastConverterObj.LayoutDirectory + @"\DesktopFiles\FullSignalsFileAtomic" + DateTime.Today.ToString("dd-MM-yyyy") + "LogsFile" + ".txt", pendingMessages);
                pendingMessages.Clear();

                // The file name suffix for the CSV lines comes from the string table.
                File.AppendAllLines(BroadCastConverterObj.LayoutDirectory + @"\DesktopFiles\GivenSignalsAtomic" + DateTime.Today.ToString("dd-MM-yyyy") + EmbeddedStringTable.ReadString(32164), dailyLogLines);
                dailyLogLines.Clear();
                // Only visible rows of historyGrid are counted, so rows hidden by filtering are
                // left out.
                stockTotalLabel.Text = historyGrid.Rows.GetRowCount(DataGridViewElementStates.Visible).ToString();
               
                ScrollGridsToFirstVisibleRow();
            }
            catch (Exception ex)
            {
                ErrorLogger.LogError(ex);
            }
        }
        /// <summary>
        /// Shows the note only when lastNotification is not empty, then empties it so the same text
        /// is not shown a second time.
        /// </summary>
        internal void ShowPendingAlert()
        {
            if (lastNotification.Length > 0)
            {
                taskbarNotifier.Show("", lastNotification, 10, 900000, 10, "");
                lastNotification = "";
            }
        }

        /// <summary>
        /// isPaused holds the state of this toggle. The first press enlarges DetailPanel to
        /// layoutOffset and hides the other two panels, and it disables all the toggles and
        /// splitters so the layout cannot change while enlarged. The second press restores the
        /// layout. The flag is flipped and persisted only after the branch runs.
        /// </summary>
        private void ToggleFirstPanel(object sender, EventArgs e)
        {
            if (!isPaused)
            {
                // SavePanelLayout has to run before the heights change, so that RestorePanelLayout
                // later gets back the sizes from before the panel was enlarged.
                SavePanelLayout();
                DetailPanel.Visible = true;
                DetailPanel.Height = layoutOffset;
                HistoryPanel.Visible = false;
                HistoryPanel.Height = 0;
                ChartPanel.Visible = false;
                ChartPanel.Height = 0;

                DetailToggle.Enabled = false;
                HistoryToggle.Enabled = false;
                ChartToggle.Enabled = false;
                DetailSplitter.Visible = false;
                HistorySplitter.Visible = false;
                ChartSplitter.Visible = false;
            }
            else
            {
                RestorePanelLayout();
                DetailToggle.Enabled = true;
                HistoryToggle.Enabled = true;
                ChartToggle.Enabled = true;
                DetailSplitter.Visible = true;
                HistorySplitter.Visible = true;
                ChartSplitter.Visible = true;
            }
            isPaused = !isPaused;
            SaveSettings();
        }
        /// <summary>
        /// Works like ToggleFirstPanel, but uses isTrading as its state and enlarges HistoryPanel.
        /// </summary>
        private void ToggleSecondPanel(object sender, EventArgs e)
        {
            if (!isTrading)
            {
                SavePanelLayout();
                HistoryPanel.Visible = true;
                HistoryPanel.Height = layoutOffset;
                DetailPanel.Visible = false;
                DetailPanel.Height = 0;
                ChartPanel.Visible = false;
                ChartPanel.Height = 0;

                DetailToggle.Enabled = false;
                HistoryToggle.Enabled = false;
                ChartToggle.Enabled = false;
                DetailSplitter.Visible = false;
                HistorySplitter.Visible = false;
                ChartSplitter.Visible = false;
            }
            else
            {
                RestorePanelLayout();
                DetailToggle.Enabled = true;
                HistoryToggle.Enabled = true;
                ChartToggle.Enabled = true;
                DetailSplitter.Visible = true;
                HistorySplitter.Visible = true;
                ChartSplitter.Visible = true;
            }
            isTrading = !isTrading;
            SaveSettings();
        }
        /// <summary>
        /// Works like ToggleFirstPanel, but uses isSoundEnabled as its state and enlarges
        /// ChartPanel.
        /// </summary>
        private void ToggleThirdPanel(object sender, EventArgs e)
        {
            if (!isSoundEnabled)
            {
                SavePanelLayout();
                ChartPanel.Visible = true;
                ChartPanel.Height = layoutOffset;
                DetailPanel.Visible = false;
                DetailPanel.Height = 0;
                HistoryPanel.Visible = false;
                HistoryPanel.Height = 0;

                DetailToggle.Enabled = false;
                HistoryToggle.Enabled = false;
                ChartToggle.Enabled = false;
                DetailSplitter.Visible = false;
                HistorySplitter.Visible = false;
                ChartSplitter.Visible = false;
            }
            else
            {
                RestorePanelLayout();
                DetailToggle.Enabled = true;
                HistoryToggle.Enabled = true;
                ChartToggle.Enabled = true;
                DetailSplitter.Visible = true;
                HistorySplitter.Visible = true;
                ChartSplitter.Visible = true;
            }
            isSoundEnabled = !isSoundEnabled;
            SaveSettings();
        }
        /// <summary>
        /// Uses isAlertShown as its state, enlarges LogPanel and hides the other three panels.
        /// Unlike the other three toggles, it leaves the splitters alone and does not disable
        /// LogToggle.
        /// </summary>
        private void ToggleFourthPanel(object sender, EventArgs e)
        {
            if (!isAlertShown)
            {
                SavePanelLayout();
                LogPanel.Visible = true;
                LogPanel.Height = layoutOffset;
                DetailPanel.Visible = false;
                DetailPanel.Height = 0;
                HistoryPanel.Visible = false;
                HistoryPanel.Height = 0;
                ChartPanel.Visible = false;
                ChartPanel.Height = 0;

                DetailToggle.Enabled = false;
                HistoryToggle.Enabled = false;
                ChartToggle.Enabled = false;
            }
            else
            {
                RestorePanelLayout();
                DetailToggle.Enabled = true;
                HistoryToggle.Enabled = true;
                ChartToggle.Enabled = true;
            }
            isAlertShown = !isAlertShown;
            SaveSettings();
        }
        /// <summary>
        /// Turns the toggles back on, resets all five arrow images, clears the four enlarge flags,
        /// sets the collapse flags and zeroes the counters, then persists the result. Panel heights
        /// and visibility are left as they are.
        /// </summary>
        private void ResetPanelState(object sender, EventArgs e)
        {
            DetailToggle.Enabled = true;
            HistoryToggle.Enabled = true;
            ChartToggle.Enabled = true;
            DetailToggle.Image = Resources2.arrow_up_0001;
            HistoryToggle.Image = Resources2.arrow_up_0001;
            ChartToggle.Image = Resources2.arrow_up_0001;
            LogToggle.Image = Resources2.arrow_up_0001;
            btnFourthSectionFour.Image = Resources2.arrow_up_0001;
            isPaused = false;
            isTrading = false;
            isSoundEnabled = false;
            isAlertShown = false;

            historyCollapsed = true;
            detailCollapsed = true;
            fourthSectionOpen = true;
            chartCollapsed = true;
            isOrderPending = false;
            isSquaredOff = false;
            isReconnecting = false;
            isClosing = false;

            savedUpperHeight = 0;
            errorCount = 0;
            pendingCount = 0;
            hitCount = 0;
            SaveSettings();
        }
        private void ClearPositionalRows(object sender, EventArgs e)
        {
            try
            {
                // Clears the positional grid together with its key set, so that route 63 signals
                // arriving later are not matched against removed rows.
                dgv_Positional.Rows.Clear();
                activeSignalKeys.Clear();
                // The loop runs backwards so that RemoveAt does not shift entries that have not
                // been checked yet; only entries whose Item1 is 'P' are removed.
                for (int i = positionHistory.Count - 1; i >= 0; i--)
                {
                    if (positionHistory[i].Item1 == 'P')
                    {
                        positionHistory.RemoveAt(i);
                    }
                }
                headerLabel.Text = "0";
                // The counter label goes back to 0, while these two labels keep only their unit
                // text.
                exposureLabel.Text = "points";
                marginLabel.Text = "points";
            }
            catch (Exception ex)
            {
                ErrorLogger.LogError(ex);
            }
        }
    }
}
