/*
 * Applies one incoming signal record to the positional grid and keeps the history grid and two
 * in-memory collections in step with it. A record whose status is in activeStatuses either inserts
 * a new top row or, when its exchange and code are already in activeSignalKeys, updates that row's
 * stop loss. Any other status closes the matching open row. positionHistory holds one tuple per
 * closed position and is checked first, so a replayed entry or exit is ignored. activeSignalKeys
 * gains a key when a row opens and loses it when a closing signal matches a history-grid row;
 * exceptions are logged, not rethrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ColorPickerUi;

namespace CalmeTra
{
    public partial class LanmeNixSignalTracker : Form
    {
        /// <summary>
        /// The closing path always returns before the selection is cleared, so ClearSelection runs
        /// only after a row is inserted or a stop loss is updated, and not when the update path
        /// finds no row.
        /// </summary>
        private void ApplySignal(LanmeNixSignalRecord rec)
        {
            try
            {
                DateTime dts1;
                int idxRow = -1, idxCust, idxTGClient;
                string scripName;
                // The exchange char and code locate the symbol record used later for the
                // entry-price fallback; SignalTime counts seconds after baseTime, so a SignalTime
                // of 3600 gives baseTime plus one hour.
                char ch = Convert.ToChar(rec.Exch);
                idxCust = ErrorLogger.GetExchangeIndex(ch, rec.Code);
                idxTGClient = TradeSymbols[idxCust].FindScripIndex(rec.Code);
                scripName = Convert.ToString(TradeSymbols[idxCust].GetScripName(rec.Code));
                dts1 = baseTime.AddSeconds(rec.SignalTime);

                // isDirty is a field, not a local, and only matters on the active-status path,
                // where it chooses a stop-loss update of the existing row over inserting a second
                // row for the same exchange and code.
                isDirty = activeSignalKeys.Contains(new Tuple<char, int>(ch, rec.Code)) ? true : false;
                string ts2 = new string(rec.Status).Trim();
                #region Already handled signals
                bool isFound1 = false;
                // Tuple layout is tag 'P', action, exchange, code, entry time, exit time; an
                // active-status record is a repeat when its time equals a stored entry time, any
                // other status when it equals a stored exit time.
                foreach (var t in positionHistory)
                {
                    if (t.Item1 == 'P' && t.Item2 == rec.Action && t.Item3 == rec.Exch && t.Item4 == rec.Code)
                    {
                        if (activeStatuses.Contains(ts2) ? t.Item5 == dts1 : t.Item6 == dts1) isFound1 = true;
                        if (isFound1) return;
                    }
                }
                #endregion

                if (!activeStatuses.Contains(ts2))
                {
                    DateTime dt = new DateTime(1980, 1, 1, 0, 0, 0), dtr = new DateTime(1980, 1, 1, 0, 0, 0);
                    string ac = ActionName(rec.Action);
                    int iqj = 0;
                    ts2 = BuildSignalText(0, 0, 0, ac, false);
                    // dt is built from the fixed 1980 origin rather than baseTime, and it is
                    // compared with the entry time parsed from column 11.
                    dt = dtr.AddSeconds(rec.SignalTime);
                    int cid = 0;
                    // The scan acts on the first open row with the same code and action text whose
                    // entry time is earlier than the signal time, then returns.
                    for (int i = 0; i < dgv_Positional.Rows.Count; i++)
                    {
                        cid = Convert.ToInt32(dgv_Positional[15, i].Value);
                        #region Match by reentry 
                        if (activeStatuses.Contains(dgv_Positional[10, i].Value.ToString()))
                        {
                            // When column 11 does not parse, TryParse leaves dtr at
                            // DateTime.MinValue, so the time test passes for that row.
                            DateTime.TryParse(dgv_Positional[11, i].Value.ToString(), out dtr);
                            iqj = DateTime.Compare(dt, dtr);
                            if (cid == rec.Code && iqj > 0 && ac == dgv_Positional[0, i].Value.ToString())
                            {
                                dgv_Positional.Rows[i].DefaultCellStyle.ForeColor = System.Drawing.Color.White;
                                dgv_Positional.Rows[i].Cells[10].Value = ts2;
                                dgv_Positional.Rows[i].Cells[12].Value = baseTime.AddSeconds(rec.SignalTime).ToString();

                                dgv_Positional.Rows[i].Cells[4].Value = rec.SignalRate;
                                // The exit rate is compared with the entry price in column 2, and
                                // the result is divided by column 13, the stop-loss percentage
                                // stored when the row was opened.
                                float PnLPoints = CalculateSpreadPercent(rec.SignalRate, Convert.ToSingle(dgv_Positional.Rows[i].Cells[2].Value), rec.Action);
                                float pnlPrcent = SafeDivide(PnLPoints, Convert.ToSingle(dgv_Positional.Rows[i].Cells[13].Value));
                                dgv_Positional.Rows[i].Cells[7].Value = PnLPoints;
                                dgv_Positional.Rows[i].Cells[8].Value = pnlPrcent;
                                dgv_Positional.Rows[i].Cells[0].Value = ActionName(rec.Action) + EmbeddedStringTable.ReadString(56766);
                                dgv_Positional.Rows[i].Cells[1].Style.BackColor = dgv_Positional.Rows[i].Cells[2].Style.BackColor;
                                dgv_Positional.Rows[i].Cells[1].Style.ForeColor = System.Drawing.Color.White;
                                // With auto trade checked, closed rows stay in the grid but are
                                // hidden.
                                if (autoTradeCheck.Checked)
                                {
                                    dgv_Positional.Rows[i].Visible = false;
                                }
                                DateTime dts = new DateTime();
                                ProcessSignal(rec, 63);
                                #region Details cross check
                                // update the matching entries in the history grid
                                for (int iq = 0; iq < historyGrid.Rows.Count; iq++)
                                {
                                    // History rows are skipped when their column 12 does not parse
                                    // as a date. A row matches when its status text equals the
                                    // text just written to the positional row, its time in session
                                    // seconds equals SignalTime, column 16 holds the fixed table
                                    // string, and the code is the same.
                                    bool iql = DateTime.TryParse(historyGrid[12, iq].Value.ToString(), out dts);
                                    if (iql == false) continue;
                                    if (historyGrid[10, iq].Value.ToString().Trim() == dgv_Positional[10, i].Value.ToString().Trim() &&
                                        rec.SignalTime == SecondsSinceSessionStart(dts) &&
                                        historyGrid[16, iq].Value.ToString().Trim() == EmbeddedStringTable.ReadString(2183) &&
                                        Convert.ToInt32(historyGrid[15, iq].Value) == rec.Code)
                                    {
                                        historyGrid.Rows[iq].Cells[11].Value = dgv_Positional.Rows[i].Cells[11].Value;
                                        historyGrid.Rows[iq].Cells[2].Value = dgv_Positional.Rows[i].Cells[2].Value;
                                        historyGrid.Rows[iq].Cells[3].Value = dgv_Positional.Rows[i].Cells[3].Value;
                                        historyGrid.Rows[iq].Cells[4].Value = rec.SignalRate;
                                        historyGrid.Rows[iq].Cells[5].Value = dgv_Positional.Rows[i].Cells[5].Value;
                                        historyGrid.Rows[iq].Cells[6].Value = dgv_Positional.Rows[i].Cells[6].Value;
                                        historyGrid.Rows[iq].Cells[7].Value = PnLPoints;
                                        historyGrid.Rows[iq].Cells[8].Value = pnlPrcent;
                                        historyGrid.Rows[iq].Cells[9].Value = dgv_Positional.Rows[i].Cells[9].Value;
                                        historyGrid.Rows[iq].Cells[13].Value = dgv_Positional.Rows[i].Cells[13].Value;
                                        // Dropping the key means the next active record for this
                                        // exchange and code inserts a fresh row instead of
                                        // updating this closed one.
                                        activeSignalKeys.Remove(new Tuple<char, int>(ch, rec.Code));
                                    }
                                }

                                // remember the closed position
                                positionHistory.Add(new Tuple<char, char, char, int, DateTime, DateTime>('P', Convert.ToChar(rec.Action), Convert.ToChar(rec.Exch), rec.Code, Convert.ToDateTime(dgv_Positional.Rows[i].Cells[11].Value), Convert.ToDateTime(dgv_Positional.Rows[i].Cells[12].Value)));
                                #endregion details cross check
                                return;
                            }
                        }
                        #endregion 
                    }
                    // No open row matched, so the closing record is dropped without touching
                    // either grid.
                    return;
                }
                else
                {
                    float fs, PnLPoints, peakPnt, hstrPnt, pnlPrcent, tgPnt;
                    // The reference price is the scrip's PriceChange, or LastPrice when
                    // PriceChange is exactly zero.
                    float entryPrc = TradeSymbols[idxCust].ScripRecords[idxTGClient].PriceChange;
                    if (entryPrc == 0f) entryPrc = TradeSymbols[idxCust].ScripRecords[idxTGClient].LastPrice;
                    fs = rec.SignalRate;
                    // All three percentages are taken against the signal rate fs; pnlPrcent and
                    // tgPnt are then scaled by the stop-loss distance hstrPnt through the safe
                    // division helpers.
                    PnLPoints = CalculateSpreadPercent(entryPrc, fs, rec.Action);
                    peakPnt = CalculateGainPercent(rec.PeakPrice, fs, rec.Action);
                    hstrPnt = CalculateLossPercent(rec.EntryStopLoss, fs, rec.Action);
                    pnlPrcent = SafeDivide(PnLPoints, hstrPnt);
                    tgPnt = SafeRatio(peakPnt, hstrPnt);
                    // The existing row is found by exchange char in column 14, code in column 15
                    // and an entry time in column 11 equal to dts1; rows whose time does not parse
                    // are skipped.
                    if (isDirty)
                    {
                        for (int i = 0; i < dgv_Positional.Rows.Count; i++)
                        {
                            DateTime dt;
                            if (!DateTime.TryParse(dgv_Positional[11, i].Value.ToString(), out dt)) continue;
                            int iqj = DateTime.Compare(dts1, dt);
                            if (Convert.ToChar(dgv_Positional[14, i].Value) == ch && Convert.ToInt32(dgv_Positional[15, i].Value) == rec.Code && iqj == 0)
                            {
                                idxRow = i;
                                break;
                            }
                        }
                        if (idxRow < 0) return;
                        // fs and hstrPnt are reused here to hold the old and new stop loss; column
                        // 3 and the status text are rewritten only while the row still shows an
                        // active status.
                        fs = Convert.ToSingle(dgv_Positional[3, idxRow].Value);
                        hstrPnt = rec.StopLoss;
                        if (fs != hstrPnt && activeStatuses.Contains(dgv_Positional[10, idxRow].Value.ToString()))
                        {
                            dgv_Positional[3, idxRow].Value = rec.StopLoss;
                            dgv_Positional[10, idxRow].Value = BuildSignalText(rec.SignalRate, rec.EntryStopLoss, rec.StopLoss, ActionName(rec.Action), true);
                        }
                    }
                    else
                    {
                        string entryTime = String.Empty, exitTime = String.Empty;
                        float signalRate = 0f;
                        // On this path ts2 is still the trimmed record status, which already
                        // passed the activeStatuses test, so entryTime and signalRate are filled
                        // and exitTime stays empty.
                        if (activeStatuses.Contains(ts2.Trim()))
                        {
                            entryTime = baseTime.AddSeconds(rec.SignalTime).ToString();
                            signalRate = rec.SignalRate;
                        }
                        else
                        {
                            exitTime = baseTime.AddSeconds(rec.SignalTime).ToString();
                        }
                        ts2 = activeStatuses.Contains(new string(rec.Status).Trim()) ? BuildSignalText(rec.SignalRate, rec.EntryStopLoss, rec.StopLoss, ActionName(rec.Action), true) : BuildSignalText(0, 0, 0, ActionName(rec.Action), false);
                        string ac = ActionName(rec.Action);
                        float stopLoss = rec.StopLoss;
                        float peakPrice = rec.PeakPrice;
                        // The order of these sixteen values fixes the column indices used
                        // throughout: action, name, entry rate, stop loss, reference price, peak,
                        // peak percent, PnL, PnL ratio, target ratio, status text, entry time,
                        // exit time, stop-loss percent, exchange char and code.
                        object[] rowValues = new object[] { ac, scripName, signalRate, stopLoss, entryPrc, peakPrice, peakPnt, PnLPoints, pnlPrcent, tgPnt, ts2, entryTime, exitTime, hstrPnt, ch, rec.Code };
                        // Invoke runs the insert on the grid's UI thread, and the new row lands at
                        // index 0, which the following lines address as Rows[0].
                        dgv_Positional.Invoke((MethodInvoker)delegate
                        {
                            dgv_Positional.Rows.Insert(0, rowValues);
                        });
                        // ts2 now holds the built display text, so the row is hidden only when
                        // that text is not itself in activeStatuses and auto trade is checked.
                        if (!activeStatuses.Contains(ts2))
                        {
                            if (autoTradeCheck.Checked)
                            {
                                dgv_Positional.Rows[0].Visible = false;
                            }
                        }

                        // Registering the key sends the next active record for this exchange and
                        // code down the stop-loss update path.
                        activeSignalKeys.Add(new Tuple<char, int>(ch, rec.Code));

                        if (NotifyCheckBox.Checked)
                        {
                            string actionText = ActionName(rec.Action);
                            string status = new string(rec.Status);
                            string symbolName = Convert.ToString(TradeSymbols[idxCust].GetScripName(rec.Code));
                            // The message is a table prefix, the symbol name and the action,
                            // joined by table string 239; the action gains a suffix when the
                            // status differs from table entry 14476, and the text is kept in
                            // lastNotification before ShowPendingAlert runs on the notifier's
                            // thread.
                            if (status.Trim() != EmbeddedStringTable.ReadString(14476)) actionText += EmbeddedStringTable.ReadString(56777);
                            notificationText = EmbeddedStringTable.ReadString(2183) + EmbeddedStringTable.ReadString(239) + symbolName + EmbeddedStringTable.ReadString(239) + actionText;
                            lastNotification = notificationText;
                            taskbarNotifier.Invoke(new MethodInvoker(ShowPendingAlert));
                        }
                        if (SoundCheckBox.Checked) System.Media.SystemSounds.Exclamation.Play();

                        string ts1 = new string(rec.Status).Trim();
                        // Open rows are coloured by action: the action equal to table string 15295
                        // uses activeColor and every other action uses downColor, with column 1
                        // showing black text on that colour.
                        if (activeStatuses.Contains(ts1))
                        {
                            for (int i = 0; i < dgv_Positional.Columns.Count; i++)
                            {
                                if (ac == EmbeddedStringTable.ReadString(15295))
                                {
                                    dgv_Positional.Rows[0].DefaultCellStyle.ForeColor = activeColor;
                                    dgv_Positional[1, 0].Style.ForeColor = System.Drawing.Color.Black;
                                    dgv_Positional[1, 0].Style.BackColor = activeColor;
                                }
                                else
                                {
                                    dgv_Positional.Rows[0].DefaultCellStyle.ForeColor = downColor;
                                    dgv_Positional[1, 0].Style.ForeColor = System.Drawing.Color.Black;
                                    dgv_Positional[1, 0].Style.BackColor = downColor;
                                }
                            }
                        }
                        else
                        {
                            if (ac == EmbeddedStringTable.ReadString(15295)) dgv_Positional[0, 0].Value = EmbeddedStringTable.ReadString(56788);
                            if (ac == EmbeddedStringTable.ReadString(15302)) dgv_Positional[0, 0].Value = EmbeddedStringTable.ReadString(56805);
                            for (int i = 0; i < dgv_Positional.Columns.Count; i++)
                            {
                                dgv_Positional.Rows[0].DefaultCellStyle.ForeColor = System.Drawing.Color.White;
                            }
                        }
                    }
                }
                // Clearing the selection keeps the newly inserted or updated row from appearing
                // highlighted.
                dgv_Positional.ClearSelection();
            }
            catch (Exception ex)
            {
                // Any failure, including a missing cell value or an index lookup out of range, is
                // logged and the signal is abandoned part-way, leaving earlier grid edits in
                // place.
                ErrorLogger.LogError(ex);
            }
        }
    }
}
