/*
 * Applies one incoming signal record to the archive grid and mirrors exits into the history grid.
 * Each record is first checked against positionHistory, so an entry or exit that was already
 * applied is ignored. An exit record closes the first open archive row, in grid order, that has
 * the same code and action and an earlier entry time. It fills in the exit figures, copies them to
 * the matching historyGrid row, drops the symbol from activeSignals and logs the round trip in
 * positionHistory. An entry record either refreshes the stop loss of a row already tracked for
 * that symbol or inserts a new row, registers the symbol and raises the optional popup and sound.
 */
using ColorPickerUi;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
// ReSharper disable UnusedMember.Local
// ReSharper disable InconsistentNaming
// ReSharper disable LocalizableElement

namespace CalmeTra
{
    public partial class LanmeNixSignalTracker : Form
    {
        /// <summary>
        /// Entry and exit records share this method, and the trimmed record status decides which
        /// path runs. An exit record never reaches the code after the first branch: it returns once
        /// a row is closed or once no row matched. Any exception, such as a null cell value or an
        /// unknown exchange index, is caught at the end and logged, so a failed record leaves the
        /// grids partly updated.
        /// </summary>
        private void ProcessSignal2(LanmeNixSignalRecord record)
        {
            try
            {
                DateTime rowTime;
                int      target  = -1;
                int      cmpTime = -1;

                char exch_sp    = Convert.ToChar(record.Exch);
                // The exchange index picks the TradeSymbols table used for the scrip index, the
                // name and the live prices below, so every later lookup depends on this value.
                int  tgServerNR = ErrorLogger.GetExchangeIndex(exch_sp, record.Code);

                int    codethTG = TradeSymbols[tgServerNR].FindScripIndex(record.Code);
                string stkcode  = Convert.ToString(TradeSymbols[tgServerNR].GetScripName(record.Code));

                // Signal times are seconds from baseTime, so a SignalTime of 3600 becomes baseTime
                // plus one hour. This value is compared against grid timestamps and
                // positionHistory entries.
                DateTime signalDate = baseTime.AddSeconds((double)record.SignalTime);

                // This is read before any change in this call. It decides whether an entry record
                // updates an existing row or inserts a new one.
                isKnownSymbol =
                    activeSignals.Contains(new Tuple<char, int>(exch_sp, record.Code));

                string originalStatus = new string(record.Status).Trim();
                bool   referToF       = false;

                // Only entries tagged 'I' with the same action, exchange and code are considered.
                // They are the round trips this method records once an exit closes a row.
                foreach (Tuple<char, char, char, int, DateTime, DateTime> okk in from sig in positionHistory
                         let condA = sig.Item1 == 'I'
                         let condB = sig.Item2 == record.Action
                         let condC = sig.Item3 == record.Exch
                         let condD = sig.Item4 == record.Code
                         let acondAll = (condA && condB && condC && condD)
                         where acondAll
                         select sig)
                {
                    // An entry record counts as a repeat when its time equals a stored entry time
                    // (Item5). An exit record counts as a repeat when its time equals a stored
                    // exit time (Item6). Either case ends the call without touching the grids.
                    if (activeStatuses.Contains(originalStatus))
                    {
                        if (okk.Item5 == signalDate) referToF = true;
                    }
                    else
                    {
                        if (okk.Item6 == signalDate) referToF = true;
                    }

                    if (referToF) return;
                }

                // This is the exit path. It scans archive rows whose status column 10 still holds
                // an active status.
                if (!activeStatuses.Contains(originalStatus))
                {
                    DateTime time_1 = new DateTime(1980, 1, 1, 0, 0, 0);
                    DateTime time_2 = new DateTime(1980, 1, 1, 0, 0, 0);
                    string   act    = ActionName(record.Action);
                    int      res    = 0;

                    // Unlike signalDate, this time is built from the fixed reference moment above
                    // and not from baseTime. The comparison below therefore uses that scale
                    // against the parsed column 11 text.
                    time_1 = time_2.AddSeconds((double)record.SignalTime);

                    for (int i = 0; i < dgvArchive.Rows.Count; ++i)
                    {
                        if (!activeStatuses.Contains(dgvArchive[10, i].Value.ToString()))
                            continue;
                        // If parsing fails, time_2 is the default DateTime, so res comes out
                        // positive and only the code and action checks decide the match.
                        DateTime.TryParse(dgvArchive[11, i].Value.ToString(), out time_2);
                        res = DateTime.Compare(time_1, time_2);

                        // originalStatus is reused here as the closing status text. It is built
                        // with zero prices and the false flag and is later written to column 10.
                        originalStatus = BuildSignalText(0f, 0f, 0f, act, false);
                        int cd_ = Convert.ToInt32(dgvArchive[15, i].Value);

                        // res > 0 means the exit signal is later than the row's entry time. A row
                        // opened at the same moment or later is never closed by this record.
                        if (cd_ == record.Code && res > 0)
                        {
                            if (act == dgvArchive[0, i].Value.ToString())
                            {
                                dgvArchive.Rows[i].DefaultCellStyle.ForeColor = Color.White;
                                dgvArchive.Rows[i].Cells[10].Value = originalStatus;

                                // Column 12 holds the exit time and column 4 the exit rate. Column
                                // 2 still holds the entry rate, which feeds the spread calculation
                                // next.
                                dgvArchive.Rows[i].Cells[12].Value =
                                    baseTime.AddSeconds((double)record.SignalTime).ToString();
                                dgvArchive.Rows[i].Cells[4].Value = record.SignalRate;

                                var earnRate = CalculateSpreadPercent(record.SignalRate,
                                                                      Convert.ToSingle(
                                                                          dgvArchive.Rows[i].Cells[2].Value), record.Action);

                                // The spread percent is divided by column 13, which holds the loss
                                // percent stored at entry. SafeDivide is used in place of a plain
                                // division.
                                var diffRateRate = SafeDivide(earnRate,
                                                              Convert.ToSingle(
                                                                  dgvArchive.Rows[i].Cells[13]
                                                                            .Value));

                                dgvArchive.Rows[i].Cells[7].Value = earnRate;
                                dgvArchive.Rows[i].Cells[8].Value = diffRateRate;
                                dgvArchive.Rows[i].Cells[0].Value =
                                    ActionName(record.Action) + EmbeddedStringTable.ReadString(56766);
                                // Column 1 takes the back colour of column 2, which the entry path
                                // never styles, and white text.
                                dgvArchive.Rows[i].Cells[1].Style.BackColor =
                                    dgvArchive.Rows[i].Cells[2].Style.BackColor;
                                dgvArchive.Rows[i].Cells[1].Style.ForeColor = Color.White;

                                if (autoTradeCheck.Checked)
                                {
                                    // With auto trading checked, closed rows are hidden rather
                                    // than removed, so row indexes elsewhere stay valid.
                                    dgvArchive.Rows[i].Visible = false;
                                }

                                DateTime time_3 = new DateTime();

                                // ProcessSignal runs only after the archive row has its exit
                                // values. The history sync below still reads those values from row
                                // i.
                                ProcessSignal(record, 65);

                                for (int j = 0; j < historyGrid.Rows.Count; ++j)
                                {
                                    // Rows whose column 12 does not parse as a date are skipped
                                    // and never matched.
                                    bool parsedD = DateTime.TryParse(historyGrid[12, j].Value.ToString(), out time_3);

                                    if (!parsedD) continue;

                                    // A history row matches when its status equals the status just
                                    // written to archive row i, its column 12 time converts back
                                    // to this record's SignalTime, column 16 holds table string
                                    // 2203, and its code matches. Every matching row receives the
                                    // copies.
                                    if (historyGrid[10, j].Value.ToString().Trim() == dgvArchive[10, i].Value.ToString().Trim()
                                        &&
                                        record.SignalTime == SecondsSinceSessionStart(time_3)
                                        &&
                                        historyGrid[16, j].Value.ToString().Trim() == EmbeddedStringTable.ReadString(2203) &&
                                        Convert.ToInt32(historyGrid[15, j].Value) == record.Code)
                                    {
                                        historyGrid.Rows[j].Cells[11].Value =
                                            dgvArchive.Rows[i].Cells[11].Value;
                                        historyGrid.Rows[j].Cells[2].Value =
                                            dgvArchive.Rows[i].Cells[2].Value.ToString();
                                        historyGrid.Rows[j].Cells[3].Value =
                                            dgvArchive.Rows[i].Cells[3].Value;
                                        historyGrid.Rows[j].Cells[4].Value =
                                            dgvArchive.Rows[i].Cells[4].Value;
                                        historyGrid.Rows[j].Cells[5].Value =
                                            dgvArchive.Rows[i].Cells[5].Value;
                                        historyGrid.Rows[j].Cells[6].Value =
                                            dgvArchive.Rows[i].Cells[6].Value;
                                        historyGrid.Rows[j].Cells[7].Value =
                                            earnRate;
                                        historyGrid.Rows[j].Cells[8].Value =
                                            diffRateRate;
                                        historyGrid.Rows[j].Cells[9].Value = dgvArchive.Rows[i].Cells[9].Value;
                                        historyGrid.Rows[j].Cells[13].Value =
                                            dgvArchive.Rows[i].Cells[13].Value;
                                        // The symbol leaves activeSignals only when a history row
                                        // matched. If none matched, isKnownSymbol stays true for
                                        // later entries on this symbol.
                                        activeSignals.Remove(new Tuple<char, int>(exch_sp, record.Code));
                                    }
                                }

                                // The closed round trip is stored with its entry and exit times
                                // from columns 11 and 12. A repeat of this exit, or of its entry,
                                // is then dropped by the check at the top.
                                positionHistory.Add(new
                                        Tuple<char, char, char, int, DateTime, DateTime>('I',
                                                                                         Convert.ToChar(record.Action),
                                                                                         Convert.ToChar(record.Exch), record.Code,
                                                                                         Convert
                                                                                            .ToDateTime(dgvArchive.Rows[i]
                                                                                                                  .Cells[11]
                                                                                                                  .Value),
                                                                                         Convert
                                                                                            .ToDateTime(dgvArchive.Rows[i]
                                                                                                                  .Cells[12]
                                                                                                                  .Value)
                                        ));
                                // Only the first qualifying row is closed per exit record.
                                return;
                            }
                        }
                    }

                    // An exit record that matched no open row is ignored.
                    return;
                }

                // The current price is PriceChange, falling back to LastPrice when that is exactly
                // 0.
                float priceAC1 =
                    TradeSymbols[tgServerNR]
                        .ScripRecords[codethTG]
                        .PriceChange;

                if (priceAC1 == 0)
                    priceAC1 = TradeSymbols[tgServerNR]
                                 .ScripRecords[codethTG]
                                 .LastPrice;

                float signalPrice = record.SignalRate;

                // All three percentages are measured from the signal rate and depend on the
                // action. earnRate2 then relates the current spread to the stop-loss distance, and
                // targetPrice2 relates the peak gain to it.
                float entryPrice = CalculateSpreadPercent(priceAC1, signalPrice, record.Action);
                float peaKPrice = CalculateGainPercent(record.PeakPrice, signalPrice,
                                                       record.Action);
                float slPrice = CalculateLossPercent(record.EntryStopLoss, signalPrice,
                                                     record.Action);

                float earnRate2    = SafeDivide(entryPrice, slPrice);
                float targetPrice2 = SafeRatio(peaKPrice, slPrice);

                #region 更新觸價信號

                // Updates a symbol that is already tracked. The row must match the exchange in
                // column 14, the code in column 15 and an entry time in column 11 equal to
                // signalDate. A tracked symbol without such a row is ignored.
                if (isKnownSymbol)
                {
                    for (int i = 0; i < dgvArchive.Rows.Count; ++i)
                    {
                        var parsed_rowTime = DateTime.TryParse(dgvArchive[11, i].Value.ToString(), out rowTime);

                        if (!parsed_rowTime) continue;

                        cmpTime = DateTime.Compare(signalDate, rowTime);

                        bool condE = Convert.ToChar(dgvArchive[14, i].Value) == exch_sp,
                             condF = Convert.ToInt32(dgvArchive[15, i].Value) == record.Code,
                             condG = cmpTime == 0,

                             finalcondAll = (condE && condF && condG);

                        if (!finalcondAll) continue;

                        target = i;
                        break;
                    }

                    if (target < 0) return;

                    float stoplossInGrid = Convert.ToSingle(dgvArchive[3, target].Value);
                    float stoplossInSql  = record.StopLoss;

                    // Only the stop loss and the status text change, and only while the row is
                    // still open. A closed row keeps its final values.
                    if (stoplossInGrid != stoplossInSql)
                    {
                        if (activeStatuses.Contains(dgvArchive[10, target].Value.ToString()))
                        {
                            dgvArchive[3, target].Value  = record.StopLoss;
                            dgvArchive[10, target].Value = BuildSignalText(record.SignalRate, record.EntryStopLoss, record.StopLoss, ActionName(record.Action), true);
                        }
                    }
                }

                #endregion

                else
                {
                    // RowUpdateContext carries the form and the row values, so InsertRow can add
                    // the row through dgvArchive.Invoke on the grid's thread.
                    RowUpdateContext rowUpdate = new RowUpdateContext();
                    rowUpdate.form = this;

                    string emp = "";
                    string cur = "";
                    float f = 0;

                    // 表示此信號已進場 故帶入訊號實際進場點
                    if (activeStatuses.Contains(originalStatus.Trim()))
                    {
                        // Column 11 gets the entry time and column 2 the signal rate as the fill
                        // price.
                        emp = baseTime.AddSeconds((double)record.SignalTime).ToString();
                        cur = "";
                        f   = record.SignalRate;
                    }
                    else
                    {
                        emp = "";
                        cur = baseTime.AddSeconds((double)record.SignalTime).ToString();
                        f   = 0;
                    }

                    string msg;
                    if (activeStatuses.Contains(new string(record.Status).Trim()))
                        msg = BuildSignalText(record.SignalRate, record.EntryStopLoss, record.StopLoss, ActionName(record.Action),
                                              true);
                    else
                        msg = BuildSignalText(0.0f, 0.0f, 0.0f, ActionName(record.Action), false);

                    string bas = ActionName(record.Action);
                    string sta = stkcode;
                    float  sls = record.StopLoss;
                    float  pkr = record.PeakPrice;
                    float  pak = peaKPrice;
                    float  phr = entryPrice;
                    float  etr = earnRate2;
                    float  sto = slPrice;
                    string chr = exch_sp.ToString();
                    int    cod = record.Code;

                    #region 增修資料

                    // Array positions map to columns 0 to 15. These are action, name, entry rate,
                    // stop loss, current price, peak price, peak percent, spread percent, spread
                    // to loss ratio, peak to loss ratio, status text, entry time, exit time, loss
                    // percent, exchange and code. The exit path and the update path above rely on
                    // this layout.
                    rowUpdate.rowValues = new object[]
                    {
                        bas,
                        sta,
                        f,
                        sls,
                        priceAC1,
                        pkr,
                        pak,
                        phr,
                        etr,
                        targetPrice2,
                        msg,
                        emp,
                        cur,
                        sto,
                        chr,
                        cod
                    };

                    // The lines below style row 0, so they rely on the inserted row landing at
                    // index 0.
                    dgvArchive.Invoke(new Action(rowUpdate.InsertRow));

                    #endregion

                    if (!activeStatuses.Contains(msg))
                    {
                        if (autoTradeCheck.Checked)
                        {
                            dgvArchive.Rows[0].Visible = false;
                        }
                    }

                    // The symbol is registered only after its row exists, so the next record for
                    // it takes the update path.
                    activeSignals.Add(new Tuple<char, int>(exch_sp, record.Code));

                    if (NotifyCheckBox.Checked)
                    {
                        string title      = EmbeddedStringTable.ReadString(2203);
                        string actionText = ActionName(record.Action);
                        string statusText = new string(record.Status);
                        string scripName  = Convert.ToString(TradeSymbols[tgServerNR].GetScripName(record.Code));

                        // The action text gets an extra suffix whenever the raw status differs
                        // from table string 14476.
                        if (statusText.Trim() != EmbeddedStringTable.ReadString(14476))
                        {
                            actionText += EmbeddedStringTable.ReadString(56777);
                        }

                        // The text is kept in notificationText and lastNotification, and
                        // ShowPendingAlert is run through taskbarNotifier.Invoke on the notifier's
                        // thread.
                        notificationText = title + EmbeddedStringTable.ReadString(239) + scripName +
                                           EmbeddedStringTable.ReadString(239) + actionText;
                        lastNotification = notificationText;
                        taskbarNotifier.Invoke(new MethodInvoker(ShowPendingAlert));
                    }

                    if (SoundCheckBox.Checked)
                        System.Media.SystemSounds.Exclamation.Play();

                    string originalStatusCmp = new string(record.Status).Trim();

                    // Open rows are coloured by action. A value of bas equal to table string 15295
                    // uses activeColor, any other uses downColor, and column 1 gets black text on
                    // that colour.
                    if (activeStatuses.Contains(originalStatusCmp))
                    {
                        if (bas == EmbeddedStringTable.ReadString(15295))
                        {
                            dgvArchive.Rows[0].DefaultCellStyle.ForeColor = activeColor;

                            dgvArchive[1, 0].Style.ForeColor = Color.Black;
                            dgvArchive[1, 0].Style.BackColor = activeColor;
                        }
                        else
                        {
                            dgvArchive.Rows[0].DefaultCellStyle.ForeColor = downColor;

                            dgvArchive[1, 0].Style.ForeColor = Color.Black;
                            dgvArchive[1, 0].Style.BackColor = downColor;
                        }
                    }
                    else
                    {
                        // For a non-active status, column 0 is replaced by one of two table
                        // strings, chosen by the action name.
                        if (bas == EmbeddedStringTable.ReadString(15295))
                            dgvArchive[0, 0].Value = EmbeddedStringTable.ReadString(56788);
                        if (bas == EmbeddedStringTable.ReadString(15302))
                            dgvArchive[0, 0].Value = EmbeddedStringTable.ReadString(56805);

                        for (int j = 0; j < dgvArchive.Columns.Count; ++j)
                            dgvArchive.Rows[0].DefaultCellStyle.ForeColor = Color.White;
                    }
                }

                // Runs after every branch that did not return early, leaving no archive row
                // highlighted.
                dgvArchive.ClearSelection();
            }
            catch (Exception exc)
            {
                // Errors are only logged; the record is not retried.
                ErrorLogger.LogError(exc);
            }
        }
    }
}
