/*
 * Simulates long and short trades bar by bar over a range of chart bars and writes the results
 * into seven per-bar output arrays and a growing array of trade records. ComputeTradeSeries holds
 * all position state in locals that carry from one bar to the next, and reads its rules from
 * Series[chartIndex].Variant243H. On each bar it checks for breakouts and skip rules, then runs
 * the whole long side, then the whole short side, so a long close can be followed by a short entry
 * on the same bar. Each close posts profit through BookExit, labels the trade through
 * SetTradeCaption and widens its recorded range through TrackTradeRange. While a trade still
 * carries the open caption, RefreshOpenTrade moves the end of the trade record forward each bar.
 */
using System;
using System.Drawing.Imaging;
using System.Linq;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using ICSharpCode.SharpZipLib.Zip;
using ColorPickerUi;

namespace CalmeTra
{
    public partial class FrmChartNew : Form
    {
        #region ======Draw PAR=======
        /// <summary>
        /// prices[0] is the reference and entry price series, and prices[1] is the price used for
        /// signal-driven exits; highs and lows decide stop, target, trail and break-even hits.
        /// stopLines[0] is the long stop line and stopLines[1] the short one. A null signal, filter
        /// or exit array switches that input off, but stopLines itself must be non-null. firstLine
        /// is the first of seven consecutive indicator styles that receive the output. Results go
        /// into those styles' Widths arrays and into the barSeries field.
        /// </summary>
        void ComputeTradeSeries(int chartIndex, int firstLine, float[][] longSignals, float[][] longFilters, float[][] longExits,
                                    float[][] shortSignals, float[][] shortFilters, float[][] shortExits, float[][] stopLines,
                                    float[][] prices, float[] highs, float[] lows)
        {
            // Each column stays -1 unless its array is present. A column is read only when its
            // matching no... flag is false, so the -1 is never used as an index.
            int longSignalCol = -1, longFilterCol = -1, longExitCol = -1, shortSignalCol = -1, shortFilterCol = -1, shortExitCol = -1;

            // longSignal and shortSignal are not per-bar: once set they stay true until a close or
            // reversal clears them, and the position-held blocks rely on this to run on every bar
            // of a trade. inLong/inShort gate re-entry, and longOpen/shortOpen mark which side
            // currently holds a position for the reversal and deferral checks. Flags such as
            // trailActive and breakEvenHit are armed on one bar and used on the next.
            bool longSignal = false, inLong = false, longExitHit = false, breakEvenHit = false, stopHit = false, stopLineHit = false,
                trailActive = false, trailStarted = false, longJustEntered = false, shortJustEntered = false, targetHit = false,
                maxBarsHit = false, shortSignal = false, inShort = false, shortExitHit = false, shortStopLineHit = false,
                longBreakoutEntry = false, shortBreakoutEntry = false, pendingShortReverse = false, pendingLongReverse = false,
                repeatBar = false, deferredLong = false, deferredShort = false, longOpen = false, shortOpen = false,
                longSignalInShort = false, shortSignalInLong = false;

            // trade indexes the newest record in barSeries and is -1 until the first entry.
            // exitBar keeps the bar of the last exit between bars, which the IsAuction same-bar
            // check reads. lossStreak changes only at entries, and barsInTrade counts held bars
            // for the Retries limit.
            int lastLongSignal = -1, lastShortSignal = -1, trade = -1, entryBar = -1, exitBar = -1,
                quantity = 0, lossStreak = 0, barsInTrade = 0;

            // equity is the banked result of closed trades and starts at 0. Only BookExit changes
            // it, and only in currency mode. trailTrigger and slippage are always assigned before
            // they are read.
            float stopPrice = 0, breakEvenPrice = 0, targetPrice = 0, trailTrigger, capital = 0, entryPrice = 0, equity = 0,
                slippage, commission = 0, trailDistance = 0, trailBase = 0, stopLineLevel = 0;

            // Trade records start empty on every run. Each entry grows the array by one element,
            // and the helper methods below index it through trade.
            barSeries = new LongRecord[0];

            // Records a tag for the kind of the most recent close, taken from EmbeddedStringTable
            // at each close. The IsAuction checks compare it with specific tags to defer a new
            // signal.
            string StrMode = "";

            #region Signal arrays: non-zero values are set to 1

            // drSet supplies one column selector per signal array. NormalizeSignalColumn either
            // keeps the selector or turns it into column 0 after converting that column to 0/1
            // values.
            var drSet = Series[chartIndex].Header108;

            bool noLongSignals = longSignals == null;
            // Normalizing here changes the caller's array in place when the selector is above 1.
            if (!noLongSignals) longSignalCol = NormalizeSignalColumn(longSignals, drSet.FirstIndex);

            bool noLongFilters = longFilters == null;
            if (!noLongFilters) longFilterCol = NormalizeSignalColumn(longFilters, drSet.SecondIndex);

            bool noLongExits = longExits == null;
            if (!noLongExits) longExitCol = NormalizeSignalColumn(longExits, drSet.ThirdIndex);

            // Stop lines are not normalized. Their raw values are price levels, and a zero on a
            // bar makes the loop skip that bar.
            bool noLongStops = stopLines[0] == null;

            bool noShortSignals = shortSignals == null;
            if (!noShortSignals) shortSignalCol = NormalizeSignalColumn(shortSignals, drSet.FourthIndex);

            bool noShortFilters = shortFilters == null;
            if (!noShortFilters) shortFilterCol = NormalizeSignalColumn(shortFilters, drSet.FifthComboIndex);

            bool noShortExits = shortExits == null;
            if (!noShortExits) shortExitCol = NormalizeSignalColumn(shortExits, drSet.AlignSelector);

            bool noShortStops = stopLines[1] == null;

            #endregion

            // The seven outputs occupy consecutive style indexes. For example, firstLine 10 gives
            // exit 10, entry 11, stop 12, target 13, equity 14, size 15 and trail 16.
            int exitLine = firstLine, entryLine = firstLine + 1, stopLine = firstLine + 2, targetLine = firstLine + 3,
                equityLine = firstLine + 4, sizeLine = firstLine + 5, trailLine = firstLine + 6;

            // Each run replaces the arrays with new zero-filled ones as long as the bar count, so
            // results from earlier runs are dropped. A zero left in a slot means nothing was
            // written for that bar.
            for (int line = firstLine; line <= trailLine; line++)
                Indicators[chartIndex].Styles[line].Widths = new float[prices[0].Length];

            // Local aliases to the arrays just stored in the styles, so writes below go straight
            // into the indicator output.
            float[] exitValues = Indicators[chartIndex].Styles[exitLine].Widths;
            float[] entryValues = Indicators[chartIndex].Styles[entryLine].Widths;
            float[] stopValues = Indicators[chartIndex].Styles[stopLine].Widths;
            float[] targetValues = Indicators[chartIndex].Styles[targetLine].Widths;
            float[] equityValues = Indicators[chartIndex].Styles[equityLine].Widths;
            float[] sizeValues = Indicators[chartIndex].Styles[sizeLine].Widths;
            float[] trailValues = Indicators[chartIndex].Styles[trailLine].Widths;

            // set holds every strategy parameter read in the loop: sizing, stops, targets,
            // slippage, time windows and the on/off switches compared with 1.
            var set = Series[chartIndex].Variant243H;
            // In percent mode each equity value is a per-trade percentage of capital, not a
            // running currency balance, and equity itself is never updated.
            bool showPercent = set.IsBlock == 1;
            // In percent mode this is subtracted from every percentage result. In currency mode a
            // separate commission amount is derived from it at each entry.
            float commissionPercent = set.Tolerance;

            // The simulated range is derived from FNextRHSBarTick. For example, with
            // FNextRHSBarTick 20, Reference -25 and FillCount -79, start is -4 and becomes 1, end
            // is |20+79+1| = 100, and bars 1 to 99 are processed. If start or end is past the bar
            // count the method returns right away, leaving the zeroed arrays and an empty trade
            // list.
            int start = FNextRHSBarTick + set.Reference + 1;
            int end = Math.Abs(FNextRHSBarTick - set.FillCount + 1);
            if (start < 0) start = 1;
            if (start > prices[0].Length) return;
            if (end > prices[0].Length) return;

            // Any exception thrown inside the loop is logged by the catch below and ends the run.
            // Values and records written up to that point remain.
            try
            {
                // The loop counter can be stepped back by one at the bottom (repeatBar), so a bar
                // may be processed twice.
                for (int bar = start; bar < end; bar++)
                {
                    // A bar where a present stop line is zero is skipped completely. No equity
                    // value is written and no state changes, so such bars break the equity line.
                    if (!noLongStops && stopLines[0][bar] == 0) continue;
                    if (!noShortStops && stopLines[1][bar] == 0) continue;

                    #region Breakout of the last signal bar

                    // With IsIceberg on, price crossing above the level at the last long signal
                    // bar counts as a breakout. The margin is absolute when Qualifier is 1,
                    // otherwise a percentage. For example, with level 50, Weight 2 and Qualifier 0
                    // the trigger is 51, and a price of 51.5 fires.
                    if (set.IsIceberg == 1 && !longExitHit && lastLongSignal >= 0)
                    {
                        // A level of zero also fires the breakout, on the long side only.
                        float level = prices[0][lastLongSignal];
                        float trigger = set.Qualifier == 1 ? level + set.Weight : level + set.Weight * level / 100f;
                        if (prices[0][bar] > trigger || level == 0)
                        {
                            // The reference moves to the breakout bar, so the next breakout must
                            // clear the margin over this new level. An entry is flagged only when
                            // neither side holds a position.
                            lastLongSignal = bar;
                            if (!longOpen && !shortOpen)
                            {
                                longSignal = true;
                                longBreakoutEntry = true;
                            }
                        }
                    }

                    // Mirror of the long breakout: price must fall below the level minus the
                    // margin. There is no zero-level shortcut here.
                    if (set.IsIceberg == 1 && !shortExitHit && lastShortSignal >= 0)
                    {
                        float level = prices[0][lastShortSignal];
                        float trigger = set.Qualifier == 1 ? level - set.Weight : level - set.Weight * level / 100f;
                        if (prices[0][bar] < trigger)
                        {
                            lastShortSignal = bar;
                            if (!longOpen && !shortOpen)
                            {
                                shortSignal = true;
                                shortBreakoutEntry = true;
                            }
                        }
                    }

                    #endregion

                    // With IsPostOnly on, Saturday bars are skipped. For D, W, Q, M, H and Y
                    // periods the bar Id is read as an OLE Automation date; otherwise it is read
                    // as seconds after BaseDate.
                    if (set.IsPostOnly == 1)
                    {
                        DateTime barDate;
                        if (FChartPeriod == 'D' || FChartPeriod == 'W' || FChartPeriod == 'Q' || FChartPeriod == 'M' || FChartPeriod == 'H' || FChartPeriod == 'Y')
                            barDate = DateTime.FromOADate(Bars[bar].Id);
                        else
                            barDate = BaseDate.AddSeconds(Bars[bar].Id);
                        if (barDate.DayOfWeek == DayOfWeek.Saturday) continue;
                    }

                    // With IsFok on, every bar is skipped once lossStreak equals Priority.
                    // lossStreak changes only inside the entry code, which this skip bypasses, so
                    // the rest of the range is never simulated and any open position is never
                    // booked.
                    if (set.IsFok == 1 && lossStreak == set.Priority) continue;

                    #region Long side

                    // The entire long side, including its stop, target and exit handling, runs
                    // only when long signals are supplied. Without them an open long is never
                    // managed.
                    if (!noLongSignals)
                    {
                        // Only an exact 1 counts. Columns that NormalizeSignalColumn did not
                        // convert must already hold 1 for a signal.
                        if (longSignals[longSignalCol][bar] == 1)
                        {
                            longSignal = true;
                            lastLongSignal = bar;
                        }
                        // These two flags record whether an opposing signal arrived while a
                        // position was open. The reverse-pending logic below depends on them.
                        if (longOpen && longSignal) shortSignalInLong = false;
                        if (shortOpen && longSignal) longSignalInShort = true;

                        // With IsAuction on, a long signal on the same bar as the last exit is not
                        // acted on. It is cleared and parked as a pending reverse, and the
                        // deferred side is switched to long.
                        if (exitBar > -1 && set.IsAuction == 1 && longSignal && exitBar == bar)
                        {
                            longSignal = false;
                            pendingLongReverse = true;
                            deferredLong = true;
                            deferredShort = false;
                        }
                        // The same deferral applies while a short is open, or when the last close
                        // carried the tag read from entry 9562.
                        if (longSignal && set.IsAuction == 1 && (shortOpen || StrMode == EmbeddedStringTable.ReadString(9562)))
                        {
                            longSignal = false;
                            pendingLongReverse = true;
                            deferredLong = true;
                            deferredShort = false;
                        }
                        // A parked long survives only if a long signal actually arrived while a
                        // short was open. Otherwise the parking is cancelled.
                        if (!longSignalInShort) pendingLongReverse = false;
                        // With IsReduce on, a parked long fires again as soon as no short is open.
                        if (!shortOpen && set.IsReduce == 1 && pendingLongReverse)
                        {
                            longSignal = true;
                            pendingLongReverse = false;
                        }

                        // A long signal closes an open short position
                        if (longSignal && shortOpen)
                        {
                            // Reversal: a live long signal closes the open short at prices[1] of
                            // this bar. Profit is quantity × (entry − exit); for example, 100 ×
                            // (50 − 48) = 200. The flags cleared here leave inLong false, so the
                            // long entry below can open on this same bar.
                            exitBar = bar;
                            exitValues[exitBar] = prices[1][exitBar];
                            BookExit(quantity * (entryPrice - prices[1][exitBar]), capital, commission, showPercent, commissionPercent, equityValues, bar, ref equity);
                            // Height and Rate record the closing bar's Id and Heading as the end
                            // point of the trade record.
                            barSeries[trade].Height = Bars[bar].Id;
                            barSeries[trade].Rate = Bars[bar].Heading;
                            SetTradeCaption(trade, captionUp);
                            barSeries[trade].Revision = bar;
                            barSeries[trade].Right = trailValues[bar];
                            // If no trail value has been written for this bar yet, the previous
                            // bar's value is used so the record does not end at zero.
                            if (barSeries[trade].Right == 0) barSeries[trade].Right = trailValues[bar - 1];
                            TrackTradeRange(trade, bar);
                            targetPrice = 0; stopLineLevel = 0; shortOpen = false;
                            StrMode = EmbeddedStringTable.ReadString(9562);
                            shortSignal = false; inShort = false; targetHit = false; trailStarted = false; trailActive = false;
                            stopHit = false; breakEvenHit = false; maxBarsHit = false; barsInTrade = 0;
                            lastShortSignal = -1; trailDistance = 0;
                        }

                        // Entry
                        if (longBreakoutEntry || (longSignal && !inLong && (noLongFilters || longFilters[longFilterCol][bar] == 1)))
                        {
                            // An entry happens on a breakout, or when a live long signal finds no
                            // long open and the filter is absent or 1 on this bar.
                            longBreakoutEntry = false;
                            longJustEntered = true;
                            // With Flag1 at 0, an entry is refused when the bar's low is already
                            // under the long stop line. Equity shows the balance minus commission,
                            // the signal is dropped, and continue also skips the short side for
                            // this bar.
                            if (!noLongStops && set.Flag1 == 0 && lows[bar] < stopLines[0][bar])
                            {
                                equityValues[bar] = equity - commission;
                                longSignal = false;
                                continue;
                            }
                            // With IsOpening on and period '7', a signal at or before the
                            // Timestamp time of day is ignored while flat, and equity carries over
                            // from the previous bar. Times are compared as time of day after
                            // adding seconds to BaseDate.
                            if (set.IsOpening == 1 && FChartPeriod == '7' && !(shortOpen || longOpen)
                                && BaseDate.AddSeconds(Bars[bar].Id).TimeOfDay <= BaseDate.AddSeconds(set.Timestamp).TimeOfDay)
                            {
                                equityValues[bar] = equityValues[bar - 1];
                                longSignal = false;
                                continue;
                            }
                            // With IsClosing on, the same refusal applies at or after the OrderId
                            // time of day.
                            if (set.IsClosing == 1 && FChartPeriod == '7' && !(shortOpen || longOpen)
                                && BaseDate.AddSeconds(Bars[bar].Id).TimeOfDay >= BaseDate.AddSeconds(set.OrderId).TimeOfDay)
                            {
                                equityValues[bar] = equityValues[bar - 1];
                                longSignal = false;
                                continue;
                            }

                            inLong = true;
                            longOpen = true;
                            // The fill happens Latency bars after the signal bar. All entry-side
                            // values below are written at entryBar, while the trade record still
                            // uses the signal bar.
                            entryBar = bar + set.Latency;
                            // With Route 1 the fill is prices[0] plus Open percent slippage,
                            // capped at the entry bar's Longitude (the value TrackTradeRange
                            // treats as the bar high). For example, 100 with Open 0.5 gives 100.5,
                            // cut to 100.3 if Longitude is 100.3. Otherwise the fill is the bar's
                            // Heading.
                            if (set.Route == 1)
                            {
                                entryPrice = prices[0][entryBar];
                                slippage = entryPrice * set.Open / 100f;
                                entryPrice += slippage;
                                if (entryPrice > Bars[entryBar].Longitude) entryPrice = Bars[entryBar].Longitude;
                            }
                            else entryPrice = Bars[entryBar].Heading;

                            // With Lane 0, distances are absolute price units; otherwise they are
                            // percentages of the entry price. For example, at entry 200 with Lane
                            // 1, StopPrice 5, Price 1 and Limit 10, the stop is 200 − 10 + 2 = 192
                            // and the target is 220. A zero Limit leaves targetPrice at 0, because
                            // every close resets it.
                            if (set.Lane == 0)
                            {
                                if (set.StopPrice != 0) stopPrice = entryPrice - set.StopPrice + set.Price;
                                if (set.Limit != 0) targetPrice = entryPrice + set.Limit;
                            }
                            else
                            {
                                if (set.StopPrice != 0) stopPrice = entryPrice - set.StopPrice * entryPrice / 100f + set.Price * entryPrice / 100f;
                                if (set.Limit != 0) targetPrice = entryPrice + set.Limit * entryPrice / 100f;
                            }

                            // Capital is the fixed Bid amount, plus banked equity when IsGtc is 1,
                            // which compounds results. Commission is Tolerance percent of that
                            // capital and is charged once per trade through the equity values and
                            // BookExit.
                            capital = set.Bid;
                            if (set.IsGtc == 1) capital += equity;
                            barWidth = set.Bid;
                            commission = capital * set.Tolerance / 100f;

                            // With IsHidden on, size is a risk amount divided by the stop
                            // distance. For example, High 1000 with StopPrice 5 gives 200 units.
                            // IsMarket uses the fixed Quantity. Otherwise capital / entry is
                            // truncated, so 10000 / 101 gives 99.
                            if (set.IsHidden == 1)
                            {
                                if (set.Lane == 0) quantity = Convert.ToInt32(Math.Truncate((double)(set.High / set.StopPrice)));
                                else quantity = Convert.ToInt32(Math.Truncate((double)(set.High / (set.StopPrice * entryPrice / 100f))));
                                // A lot size other than 1 rounds down to a whole multiple. For
                                // example, 203 units with BidQty 10 becomes 200.
                                if (set.BidQty != 1) quantity -= quantity % set.BidQty;
                            }
                            else if (set.IsMarket == 1) quantity = set.Quantity;
                            else
                            {
                                quantity = Convert.ToInt32(Math.Truncate((double)(capital / entryPrice)));
                                if (set.BidQty != 1) quantity -= quantity % set.BidQty;
                            }

                            // On the fill bar, equity shows the balance with the commission
                            // already taken off.
                            entryValues[entryBar] = entryPrice;
                            stopValues[entryBar] = stopPrice;
                            targetValues[entryBar] = targetPrice;
                            sizeValues[entryBar] = quantity;
                            equityValues[entryBar] = equity - commission;
                            // lossStreak counts back-to-back entries made while banked equity is
                            // negative. In percent mode equity stays 0, so the streak never grows.
                            if (equity < 0) lossStreak++; else lossStreak = 0;

                            // Each entry appends one record. Sequence is 1-based and Kind is 0 for
                            // long, 1 for short.
                            trade++;
                            Array.Resize(ref barSeries, trade + 1);
                            barSeries[trade].Sequence = trade + 1;
                            barSeries[trade].Kind = 0;
                            barSeries[trade].Ticks = quantity;
                            barSeries[trade].Scale = entryPrice;
                            // Left and Top start as the signal bar's high and low. TrackTradeRange
                            // widens them as the trade runs.
                            barSeries[trade].Width = Bars[bar].Id;
                            barSeries[trade].Left = Bars[bar].Longitude;
                            barSeries[trade].Top = Bars[bar].Latitude;

                            // When both a fixed stop and a stop line exist, the displayed stop is
                            // the higher of the two, the tighter one for a long. For example, a
                            // stop of 96 against a line of 97 shows 97.
                            if (!noLongStops && set.StopPrice != 0)
                            {
                                float shown = stopPrice > stopLines[0][entryBar] ? stopPrice : stopLines[0][entryBar];
                                trailValues[entryBar] = shown;
                                barSeries[trade].Bottom = shown;
                                barSeries[trade].Right = shown;
                            }
                            else if (noLongStops)
                            {
                                trailValues[entryBar] = stopPrice;
                                barSeries[trade].Bottom = stopPrice;
                                barSeries[trade].Right = stopPrice;
                            }
                            else
                            {
                                trailValues[entryBar] = stopLines[0][entryBar];
                                barSeries[trade].Bottom = stopLines[0][entryBar];
                                barSeries[trade].Right = stopLines[0][entryBar];
                            }
                            // With Flag1 on, the fixed stop overrides the choice above. It is
                            // written at the signal bar, not at entryBar.
                            if (set.Flag1 == 1)
                            {
                                trailValues[bar] = stopPrice;
                                barSeries[trade].Bottom = stopPrice;
                                barSeries[trade].Right = stopPrice;
                            }
                            barSeries[trade].Height = Bars[bar].Id;
                            barSeries[trade].Rate = Bars[bar].Heading;
                            // The captionDate label marks the trade as open. RefreshOpenTrade
                            // keeps updating only records that still carry it.
                            SetTradeCaption(trade, captionDate);
                            barSeries[trade].Version = bar;
                            shortSignal = false;
                            inShort = false;
                            // Ending the bar here means no exit check runs on the entry bar, and
                            // the short side is skipped for this bar.
                            continue;
                        }

                        // Position held
                        if (longSignal && inLong)
                        {
                            // This block runs on every bar after entry, because longSignal stays
                            // set. A trail armed on the previous bar is applied first: the stop
                            // jumps to trailBase + trailDistance × Close. For example, 96 + 4 ×
                            // 0.5 gives 98. trailStarted then unlocks the gated stop-line and
                            // break-even checks.
                            if (trailActive)
                            {
                                stopPrice = trailBase + trailDistance * set.Close;
                                trailStarted = true;
                                trailActive = false;
                            }
                            // A break-even reached on the previous bar moves the stop AverageTrade
                            // below the recorded high, but never below the previous bar's stop.
                            // For example, a high of 105 with AverageTrade 2 gives 103.
                            if (set.AverageTrade != 0 && breakEvenHit)
                            {
                                if (set.Lane == 0) stopPrice = breakEvenPrice - set.AverageTrade;
                                else stopPrice = breakEvenPrice - set.AverageTrade * breakEvenPrice / 100f;
                                if (stopPrice < stopValues[bar - 1]) stopPrice = stopValues[bar - 1];
                                breakEvenHit = false;
                            }
                            // Target, stop, stop line and exit signal can all fire on the same
                            // bar. The target block runs first and clears every other exit flag,
                            // so the target wins.
                            if (set.Limit != 0 && highs[bar] >= targetPrice)
                            {
                                exitBar = bar;
                                targetHit = true;
                            }
                            // A zero low is ignored, so a bar with no low value cannot trigger the
                            // stop.
                            if (set.StopPrice != 0 && lows[bar] <= stopPrice && lows[bar] != 0)
                            {
                                exitBar = bar;
                                stopHit = true;
                            }

                            // When IsStop and Flag1 are both 1, the stop line is only watched
                            // after trailing has started. Otherwise it is always watched.
                            bool useStopLine = set.IsStop == 1 && set.Flag1 == 1 ? trailStarted : true;
                            if (useStopLine && !noLongStops)
                            {
                                if (stopLineLevel == 0)
                                    stopLineLevel = stopLines[0][bar] < stopLines[0][bar - 1] ? stopLines[0][bar - 1] : stopLines[0][bar];
                                else if (stopLineLevel < stopLines[0][bar])
                                    stopLineLevel = stopLines[0][bar];
                                if (lows[bar] <= stopLineLevel && lows[bar] != 0)
                                {
                                    exitBar = bar;
                                    stopLineHit = true;
                                }
                            }
                            // An exit signal schedules the exit Version bars ahead. exitBar then
                            // indexes the exit price arrays, while booking happens on the current
                            // bar.
                            if (!noLongExits && longExits[longExitCol][bar] == 1)
                            {
                                exitBar = bar + set.Version;
                                longExitHit = true;
                            }

                            if (!noLongStops && set.StopPrice != 0)
                            {
                                float maxDistance = set.Lane == 0 ? set.StopPrice : set.StopPrice * prices[0][entryBar] / 100f;
                                if (set.Flag1 == 0) trailDistance = Math.Min(Math.Abs(prices[0][entryBar] - stopLines[0][entryBar]), maxDistance);
                                else trailDistance = maxDistance;
                            }
                            else if (noLongStops)
                                trailDistance = set.Lane == 0 ? set.StopPrice : set.StopPrice * prices[0][entryBar] / 100f;
                            else
                                trailDistance = prices[0][entryBar] - stopLines[0][entryBar];

                            // Trailing arms when the high passes entry + distance × OfferRate,
                            // rounded to two decimals. For example, 100 + 3 × 2 gives 106. It
                            // takes effect on the next bar, starting from the initial stop or
                            // stop-line level chosen here as trailBase.
                            if (set.IsStop == 1)
                            {
                                trailTrigger = prices[0][entryBar] + trailDistance * set.OfferRate;
                                trailTrigger = (float)Math.Round((double)trailTrigger, 2);
                                if (highs[bar] > trailTrigger)
                                {
                                    trailActive = true;
                                    if (!noLongStops && set.StopPrice != 0)
                                    {
                                        if (set.Flag1 == 0) trailBase = Math.Max(stopValues[entryBar], stopLines[0][entryBar]);
                                        else trailBase = stopValues[entryBar];
                                    }
                                    else if (noLongStops) trailBase = stopValues[entryBar];
                                    else trailBase = stopLines[0][entryBar];
                                }
                            }

                            // When IsStop and Venue are both 1, break-even waits for trailing to
                            // start. The level is entry plus BidRate, rounded to two decimals.
                            // Once a high reaches it, the level becomes that high and breakEvenHit
                            // is consumed on the next bar.
                            bool useBreakEven = set.IsStop == 1 && set.Venue == 1 ? trailStarted : true;
                            if (useBreakEven && set.BidRate != 0)
                            {
                                if (set.Lane == 0) breakEvenPrice = prices[0][entryBar] + set.BidRate;
                                else breakEvenPrice = prices[0][entryBar] + set.BidRate * prices[0][entryBar] / 100f;
                                breakEvenPrice = (float)Math.Round((double)breakEvenPrice, 2);
                                if (highs[bar] >= breakEvenPrice)
                                {
                                    breakEvenPrice = highs[bar];
                                    breakEvenHit = true;
                                }
                            }
                            // On a fresh trade where trailing and break-even arm on the same bar,
                            // break-even is dropped so the trail move wins. longJustEntered stays
                            // true until this happens.
                            if (longJustEntered && trailActive && breakEvenHit)
                            {
                                trailActive = true;
                                breakEvenHit = false;
                                longJustEntered = false;
                            }

                            // Open profit is marked at the bar's low, the least favorable point
                            // for a long. The stop then drifts up by Price each bar but never
                            // falls below the previous bar's stop.
                            float profit = quantity * (lows[bar] - entryPrice);
                            stopPrice += set.Price;
                            if (stopPrice < stopValues[bar - 1]) stopPrice = stopValues[bar - 1];
                            stopValues[bar] = stopPrice;
                            targetValues[bar] = targetPrice;
                            sizeValues[bar] = quantity;
                            // In currency mode the open result is profit + banked equity −
                            // commission. For example, 100 units at entry 100 with low 98, equity
                            // 1000 and commission 10 gives −200 + 1000 − 10 = 790.
                            if (showPercent) equityValues[bar] = profit / capital * 100f - commissionPercent;
                            else equityValues[bar] = profit + equity - commission;

                            // A Retries of 0 or 1 closes the trade on its first held bar.
                            barsInTrade++;
                            if (barsInTrade >= set.Retries) maxBarsHit = true;

                            // The trail line shows the higher of the fixed stop and the stop-line
                            // level when both exist.
                            if (!noLongStops && set.StopPrice != 0) trailValues[bar] = stopPrice > stopLineLevel ? stopPrice : stopLineLevel;
                            else if (noLongStops) trailValues[bar] = stopPrice;
                            else trailValues[bar] = stopLineLevel;

                            // With Channel on and period '7', holding past the ExecId time of day
                            // forces an exit. It goes through the exit-signal path, including the
                            // Version delay.
                            if (set.Channel == 1 && FChartPeriod == '7'
                                && BaseDate.AddSeconds(Bars[bar].Id).TimeOfDay >= BaseDate.AddSeconds(set.ExecId).TimeOfDay)
                            {
                                exitBar = bar + set.Version;
                                longExitHit = true;
                            }
                        }

                        // Open-trade records are updated only up to LastVisibleRecord.
                        if (bar <= LastVisibleRecord) RefreshOpenTrade(trade, bar, trailValues);

                        // Profit target reached
                        if (targetHit)
                        {
                            // Long target exits use Pool: 2 books at the exit bar's Heading,
                            // anything else at targetPrice. For example, 100 units from 100 to a
                            // target of 110 books 1000. Long stop exits below use Bucket instead.
                            if (set.Pool == 2)
                            {
                                exitValues[exitBar] = Bars[exitBar].Heading;
                                BookExit(quantity * (Bars[exitBar].Heading - entryPrice), capital, commission, showPercent, commissionPercent, equityValues, bar, ref equity);
                                barSeries[trade].Height = Bars[bar].Id;
                                barSeries[trade].Rate = Bars[exitBar].Heading;
                                barSeries[trade].Right = trailValues[bar];
                            }
                            else
                            {
                                exitValues[exitBar] = targetPrice;
                                BookExit(quantity * (targetPrice - entryPrice), capital, commission, showPercent, commissionPercent, equityValues, bar, ref equity);
                                barSeries[trade].Height = Bars[bar].Id;
                                barSeries[trade].Rate = targetPrice;
                            }
                            SetTradeCaption(trade, captionOpen);
                            barSeries[trade].Revision = bar;
                            barSeries[trade].Right = trailValues[bar];
                            // Every close resets the long trade state and both signal flags, so a
                            // new trade needs a fresh signal.
                            targetPrice = 0; stopLineLevel = 0;
                            longSignal = false; inLong = false; targetHit = false; trailStarted = false; trailActive = false;
                            stopHit = false; stopLineHit = false; longExitHit = false; breakEvenHit = false;
                            shortSignal = false; inShort = false; maxBarsHit = false; barsInTrade = 0; longOpen = false;
                            StrMode = EmbeddedStringTable.ReadString(9583);
                            trailDistance = 0;
                            // Which remembered signal bar is cleared depends on whether a short
                            // was deferred. This decides which side can still break out later.
                            if (deferredShort) lastLongSignal = -1; else lastShortSignal = -1;
                            deferredShort = false;
                        }

                        // Stop reached
                        if (stopHit)
                        {
                            // Stop exit: Bucket 2 books at the exit bar's Heading; otherwise it
                            // books at the current stop.
                            if (set.Bucket == 2)
                            {
                                exitValues[exitBar] = Bars[exitBar].Heading;
                                BookExit(quantity * (Bars[exitBar].Heading - entryPrice), capital, commission, showPercent, commissionPercent, equityValues, bar, ref equity);
                                barSeries[trade].Height = Bars[bar].Id;
                                barSeries[trade].Rate = Bars[exitBar].Heading;
                            }
                            else
                            {
                                exitValues[exitBar] = stopPrice;
                                BookExit(quantity * (stopPrice - entryPrice), capital, commission, showPercent, commissionPercent, equityValues, bar, ref equity);
                                barSeries[trade].Height = Bars[bar].Id;
                                barSeries[trade].Rate = stopPrice;
                            }
                            barSeries[trade].Revision = bar;
                            barSeries[trade].Right = trailValues[bar];
                            // If break-even was reached on the exit bar, the record ends at the
                            // bar high and gets the break-even caption instead of the plain stop
                            // caption.
                            if (breakEvenHit)
                            {
                                barSeries[trade].Height = Bars[bar].Id;
                                barSeries[trade].Rate = highs[bar];
                                SetTradeCaption(trade, captionHigh);
                            }
                            else SetTradeCaption(trade, captionLow);
                            barSeries[trade].Revision = bar;
                            barSeries[trade].Right = trailValues[bar];
                            targetPrice = 0; stopLineLevel = 0;
                            targetHit = false; longSignal = false; inLong = false; stopHit = false; stopLineHit = false;
                            longExitHit = false; trailStarted = false; trailActive = false; breakEvenHit = false;
                            shortSignal = false; inShort = false; maxBarsHit = false; barsInTrade = 0; longOpen = false;
                            StrMode = EmbeddedStringTable.ReadString(9604);
                            trailDistance = 0;
                            if (deferredShort) lastLongSignal = -1; else lastShortSignal = -1;
                            deferredShort = false;
                        }

                        // Stop line reached
                        if (stopLineHit)
                        {
                            // Stop-line exit: Bucket 2 books at Heading; otherwise it books at the
                            // long stop line.
                            if (set.Bucket == 2)
                            {
                                exitValues[exitBar] = Bars[exitBar].Heading;
                                BookExit(quantity * (Bars[exitBar].Heading - entryPrice), capital, commission, showPercent, commissionPercent, equityValues, bar, ref equity);
                                barSeries[trade].Height = Bars[bar].Id;
                                barSeries[trade].Rate = Bars[exitBar].Heading;
                            }
                            else
                            {
                                exitValues[exitBar] = stopLines[0][exitBar];
                                BookExit(quantity * (stopLines[0][bar] - entryPrice), capital, commission, showPercent, commissionPercent, equityValues, bar, ref equity);
                                barSeries[trade].Height = Bars[bar].Id;
                                barSeries[trade].Rate = stopLines[0][exitBar];
                            }
                            SetTradeCaption(trade, captionClose);
                            barSeries[trade].Revision = bar;
                            barSeries[trade].Right = trailValues[bar];
                            targetPrice = 0; stopLineLevel = 0;
                            targetHit = false; stopHit = false; longSignal = false; inLong = false; stopLineHit = false;
                            longExitHit = false; trailStarted = false; trailActive = false; breakEvenHit = false;
                            shortSignal = false; inShort = false; maxBarsHit = false; barsInTrade = 0; longOpen = false;
                            StrMode = EmbeddedStringTable.ReadString(9613);
                            trailDistance = 0;
                            if (deferredShort) lastLongSignal = -1; else lastShortSignal = -1;
                            deferredShort = false;
                        }

                        // Exit signal
                        if (longExitHit)
                        {
                            // Exit-signal close at prices[1] of exitBar minus Open percent
                            // slippage, floored at the bar's Latitude (the low). For example, 110
                            // with Open 0.5 gives 109.45, raised to 109.6 if that is the low.
                            // exitValues keeps the price before slippage.
                            exitValues[exitBar] = prices[1][exitBar];
                            slippage = prices[1][exitBar] * set.Open / 100f;
                            float exitPrice = prices[1][exitBar] - slippage;
                            if (exitPrice < Bars[exitBar].Latitude) exitPrice = Bars[exitBar].Latitude;
                            BookExit(quantity * (exitPrice - entryPrice), capital, commission, showPercent, commissionPercent, equityValues, bar, ref equity);
                            barSeries[trade].Height = Bars[bar].Id;
                            barSeries[trade].Rate = Bars[bar].Heading;
                            SetTradeCaption(trade, captionDown);
                            barSeries[trade].Revision = bar;
                            barSeries[trade].Right = trailValues[bar];
                            targetPrice = 0; stopLineLevel = 0;
                            targetHit = false; stopHit = false; longSignal = false; inLong = false; longExitHit = false;
                            stopLineHit = false; trailStarted = false; trailActive = false; breakEvenHit = false;
                            shortSignal = false; inShort = false; maxBarsHit = false; barsInTrade = 0; longOpen = false;
                            StrMode = EmbeddedStringTable.ReadString(9632);
                            trailDistance = 0;
                            if (deferredShort) lastLongSignal = -1; else lastShortSignal = -1;
                            deferredShort = false;
                        }

                        // Maximum bars in trade reached
                        if (maxBarsHit)
                        {
                            // The max-bars close always happens on the current bar, with the same
                            // slippage and floor as the exit signal.
                            exitBar = bar;
                            exitValues[exitBar] = prices[1][exitBar];
                            slippage = prices[1][exitBar] * set.Open / 100f;
                            float exitPrice = prices[1][exitBar] - slippage;
                            if (exitPrice < Bars[exitBar].Latitude) exitPrice = Bars[exitBar].Latitude;
                            BookExit(quantity * (exitPrice - entryPrice), capital, commission, showPercent, commissionPercent, equityValues, bar, ref equity);
                            barSeries[trade].Height = Bars[bar].Id;
                            barSeries[trade].Rate = Bars[bar].Heading;
                            SetTradeCaption(trade, captionTime);
                            barSeries[trade].Revision = bar;
                            barSeries[trade].Right = trailValues[bar];
                            targetPrice = 0; stopLineLevel = 0;
                            targetHit = false; stopHit = false; longSignal = false; inLong = false; longExitHit = false;
                            stopLineHit = false; trailStarted = false; trailActive = false; breakEvenHit = false;
                            shortSignal = false; inShort = false; maxBarsHit = false; barsInTrade = 0; longOpen = false;
                            StrMode = EmbeddedStringTable.ReadString(9668);
                            trailDistance = 0;
                            lastShortSignal = -1;
                        }

                        // The newest record's high/low range is widened on every bar once any
                        // trade exists.
                        if (trade > -1) TrackTradeRange(trade, bar);
                    }

                    #endregion

                    #region Short side

                    // The short side mirrors the long side with directions reversed. It runs after
                    // the long side on the same bar, so it sees any long close or entry already
                    // made.
                    if (!noShortSignals)
                    {
                        if (shortSignals[shortSignalCol][bar] == 1)
                        {
                            shortSignal = true;
                            lastShortSignal = bar;
                        }
                        // These are the short counterparts of the opposing-signal flags set on the
                        // long side.
                        if (longOpen && shortSignal) shortSignalInLong = true;
                        if (shortOpen && shortSignal) longSignalInShort = false;

                        // With IsAuction on, a short signal on the last exit bar, or while a long
                        // is open, or after the close tagged 9632, is parked as a pending short
                        // reverse.
                        if (exitBar > -1 && set.IsAuction == 1 && shortSignal && exitBar == bar)
                        {
                            shortSignal = false;
                            pendingShortReverse = true;
                            deferredShort = true;
                            deferredLong = false;
                        }
                        if (shortSignal && set.IsAuction == 1 && (longOpen || StrMode == EmbeddedStringTable.ReadString(9632)))
                        {
                            shortSignal = false;
                            pendingShortReverse = true;
                            deferredShort = true;
                            deferredLong = false;
                        }
                        // A parked short survives only if a short signal arrived while a long was
                        // open. With IsReduce on it fires again once no long is open.
                        if (!shortSignalInLong) pendingShortReverse = false;
                        if (!longOpen && set.IsReduce == 1 && pendingShortReverse)
                        {
                            shortSignal = true;
                            pendingShortReverse = false;
                        }

                        // A short signal closes an open long position
                        if (shortSignal && longOpen)
                        {
                            // A live short signal closes the open long at prices[1], booking
                            // quantity × (exit − entry). Because there is no continue here, a
                            // short can open on this same bar.
                            exitBar = bar;
                            exitValues[exitBar] = prices[1][exitBar];
                            BookExit(quantity * (prices[1][exitBar] - entryPrice), capital, commission, showPercent, commissionPercent, equityValues, bar, ref equity);
                            barSeries[trade].Height = Bars[bar].Id;
                            barSeries[trade].Rate = Bars[bar].Heading;
                            SetTradeCaption(trade, captionDown);
                            barSeries[trade].Revision = bar;
                            barSeries[trade].Right = trailValues[bar];
                            if (barSeries[trade].Right == 0) barSeries[trade].Right = trailValues[bar - 1];
                            TrackTradeRange(trade, bar);
                            targetPrice = 0; stopLineLevel = 0; longOpen = false;
                            longSignal = false; inLong = false;
                            StrMode = EmbeddedStringTable.ReadString(9632);
                            targetHit = false; trailStarted = false; trailActive = false; stopHit = false; breakEvenHit = false;
                            trailDistance = 0; maxBarsHit = false;
                            lastLongSignal = -1;
                        }

                        // Entry
                        if (shortBreakoutEntry || (shortSignal && !inShort && (noShortFilters || shortFilters[shortFilterCol][bar] == 1)))
                        {
                            // Entry condition mirrors the long side: a breakout, or a live short
                            // signal with no short open and the short filter absent or 1 on this
                            // bar.
                            shortBreakoutEntry = false;
                            shortJustEntered = true;
                            // With Flag1 at 0, a short is refused when the bar's high is already
                            // above the short stop line.
                            if (!noShortStops && set.Flag1 == 0 && highs[bar] > stopLines[1][bar])
                            {
                                equityValues[bar] = equity - commission;
                                shortSignal = false;
                                continue;
                            }
                            // The same time-of-day windows as on the long side block short entries
                            // while flat.
                            if (set.IsOpening == 1 && FChartPeriod == '7' && !(shortOpen || longOpen)
                                && BaseDate.AddSeconds(Bars[bar].Id).TimeOfDay <= BaseDate.AddSeconds(set.Timestamp).TimeOfDay)
                            {
                                equityValues[bar] = equityValues[bar - 1];
                                shortSignal = false;
                                continue;
                            }
                            if (set.IsClosing == 1 && FChartPeriod == '7' && !(shortOpen || longOpen)
                                && BaseDate.AddSeconds(Bars[bar].Id).TimeOfDay >= BaseDate.AddSeconds(set.OrderId).TimeOfDay)
                            {
                                equityValues[bar] = equityValues[bar - 1];
                                shortSignal = false;
                                continue;
                            }

                            inShort = true;
                            shortOpen = true;
                            entryBar = bar + set.Latency;
                            // With Route 1, slippage lowers the short fill, which is floored at
                            // the entry bar's Latitude. Otherwise the fill is the bar's Heading.
                            if (set.Route == 1)
                            {
                                entryPrice = prices[0][entryBar];
                                slippage = entryPrice * set.Open / 100f;
                                entryPrice -= slippage;
                                if (entryPrice < Bars[entryBar].Latitude) entryPrice = Bars[entryBar].Latitude;
                            }
                            else entryPrice = Bars[entryBar].Heading;

                            // The short stop sits above entry and the target below. For example,
                            // entry 200 with Lane 0, StopPrice 5, Price 1 and Limit 10 gives a
                            // stop of 206 and a target of 190.
                            if (set.Lane == 0)
                            {
                                if (set.StopPrice != 0) stopPrice = entryPrice + set.StopPrice + set.Price;
                                if (set.Limit != 0) targetPrice = entryPrice - set.Limit;
                            }
                            else
                            {
                                if (set.StopPrice != 0) stopPrice = entryPrice + set.StopPrice * entryPrice / 100f + set.Price * entryPrice / 100f;
                                if (set.Limit != 0) targetPrice = entryPrice - set.Limit * entryPrice / 100f;
                            }

                            // Short capital comes from Offer, plus banked equity under IsGtc.
                            // Commission uses the same Tolerance percentage.
                            capital = set.Offer;
                            if (set.IsGtc == 1) capital += equity;
                            commission = capital * set.Tolerance / 100f;

                            // Risk-based short sizing divides set.Low by the stop distance, then
                            // rounds to the lot size as on the long side.
                            if (set.IsHidden == 1)
                            {
                                if (set.Lane == 0) quantity = Convert.ToInt32(Math.Truncate((double)(set.Low / set.StopPrice)));
                                else quantity = Convert.ToInt32(Math.Truncate((double)(set.Low / (set.StopPrice * entryPrice / 100f))));
                                if (set.BidQty != 1) quantity -= quantity % set.BidQty;
                            }
                            else if (set.IsMarket == 1) quantity = set.Quantity;
                            else
                            {
                                quantity = Convert.ToInt32(Math.Truncate((double)(capital / entryPrice)));
                                if (set.BidQty != 1) quantity -= quantity % set.BidQty;
                            }

                            entryValues[entryBar] = entryPrice;
                            // Unlike the long side, stop and target are written for the fill bar
                            // only when they are configured.
                            if (set.StopPrice != 0) stopValues[entryBar] = stopPrice;
                            if (set.Limit != 0) targetValues[entryBar] = targetPrice;
                            sizeValues[entryBar] = quantity;
                            equityValues[entryBar] = equity - commission;
                            if (equity < 0) lossStreak++; else lossStreak = 0;

                            trade++;
                            Array.Resize(ref barSeries, trade + 1);
                            barSeries[trade].Sequence = trade + 1;
                            barSeries[trade].Kind = 1;
                            barSeries[trade].Ticks = quantity;
                            barSeries[trade].Scale = entryPrice;
                            barSeries[trade].Width = Bars[bar].Id;
                            barSeries[trade].Left = Bars[bar].Longitude;
                            barSeries[trade].Top = Bars[bar].Latitude;

                            // With both a fixed stop and a stop line, the displayed stop is the
                            // lower of the two, the tighter one for a short. These values go to
                            // the signal bar, not entryBar.
                            if (!noShortStops && set.StopPrice != 0)
                            {
                                float shown = stopPrice < stopLines[1][entryBar] ? stopPrice : stopLines[1][entryBar];
                                trailValues[bar] = shown;
                                barSeries[trade].Bottom = shown;
                                barSeries[trade].Right = shown;
                            }
                            else if (noShortStops)
                            {
                                trailValues[bar] = stopPrice;
                                barSeries[trade].Bottom = stopPrice;
                                barSeries[trade].Right = stopPrice;
                            }
                            else
                            {
                                trailValues[bar] = stopLines[1][entryBar];
                                barSeries[trade].Bottom = stopLines[1][entryBar];
                                barSeries[trade].Right = stopLines[1][entryBar];
                            }
                            if (set.Flag1 == 1)
                            {
                                trailValues[bar] = stopPrice;
                                barSeries[trade].Bottom = stopPrice;
                                barSeries[trade].Right = stopPrice;
                            }
                            barSeries[trade].Height = Bars[bar].Id;
                            barSeries[trade].Rate = Bars[bar].Heading;
                            SetTradeCaption(trade, captionDate);
                            barSeries[trade].Version = bar;
                            // Opening a short clears the long flags. Ending the bar here means no
                            // short exit check runs on the entry bar.
                            longSignal = false;
                            inLong = false;
                            longOpen = false;
                            continue;
                        }

                        // Position held
                        if (shortSignal && inShort)
                        {
                            // Short trailing moves the stop down to trailBase − trailDistance ×
                            // Close once armed on the previous bar.
                            if (trailActive)
                            {
                                stopPrice = trailBase - trailDistance * set.Close;
                                trailStarted = true;
                                trailActive = false;
                            }
                            // A short break-even puts the stop AverageTrade above the recorded
                            // low, but never above the previous bar's stop.
                            if (set.AverageTrade != 0 && breakEvenHit)
                            {
                                if (set.Lane == 0) stopPrice = breakEvenPrice + set.AverageTrade;
                                else stopPrice = breakEvenPrice + set.AverageTrade * breakEvenPrice / 100f;
                                if (stopPrice > stopValues[bar - 1]) stopPrice = stopValues[bar - 1];
                                breakEvenHit = false;
                            }
                            // As on the long side, a target hit wins over other exits on the same
                            // bar because its block runs first and clears them. The stop check
                            // here has no guard for a zero high.
                            if (set.Limit != 0 && lows[bar] <= targetPrice)
                            {
                                exitBar = bar;
                                targetHit = true;
                            }
                            if (set.StopPrice != 0 && highs[bar] >= stopPrice)
                            {
                                exitBar = bar;
                                stopHit = true;
                            }

                            // The short stop-line level only ratchets down: it starts at the lower
                            // of this bar's and the previous bar's line and never rises.
                            bool useStopLine = set.IsStop == 1 && set.Flag1 == 1 ? trailStarted : true;
                            if (useStopLine && !noShortStops)
                            {
                                if (stopLineLevel == 0)
                                    stopLineLevel = stopLines[1][bar] > stopLines[1][bar - 1] ? stopLines[1][bar - 1] : stopLines[1][bar];
                                else if (stopLineLevel > stopLines[1][bar])
                                    stopLineLevel = stopLines[1][bar];
                                if (highs[bar] >= stopLineLevel)
                                {
                                    exitBar = bar;
                                    shortStopLineHit = true;
                                }
                            }
                            if (!noShortExits && shortExits[shortExitCol][bar] == 1)
                            {
                                exitBar = bar + set.Version;
                                shortExitHit = true;
                            }

                            // The short trail distance uses the short stop line, measured from
                            // entry to line.
                            if (!noShortStops && set.StopPrice != 0)
                            {
                                float maxDistance = set.Lane == 0 ? set.StopPrice : set.StopPrice * prices[0][entryBar] / 100f;
                                if (set.Flag1 == 0) trailDistance = Math.Min(Math.Abs(prices[0][entryBar] - stopLines[1][entryBar]), maxDistance);
                                else trailDistance = maxDistance;
                            }
                            else if (noShortStops)
                                trailDistance = set.Lane == 0 ? set.StopPrice : set.StopPrice * prices[0][entryBar] / 100f;
                            else
                                trailDistance = stopLines[1][entryBar] - prices[0][entryBar];

                            // Short trailing arms when the low falls below entry − distance ×
                            // OfferRate, rounded to two decimals. It starts from the lower of the
                            // initial stop and the stop line.
                            if (set.IsStop == 1)
                            {
                                trailTrigger = prices[0][entryBar] - trailDistance * set.OfferRate;
                                trailTrigger = (float)Math.Round((double)trailTrigger, 2);
                                if (lows[bar] < trailTrigger)
                                {
                                    trailActive = true;
                                    if (!noShortStops && set.StopPrice != 0)
                                    {
                                        if (set.Flag1 == 0) trailBase = Math.Min(stopValues[entryBar], stopLines[1][entryBar]);
                                        else trailBase = stopValues[entryBar];
                                    }
                                    else if (noShortStops) trailBase = stopValues[entryBar];
                                    else trailBase = stopLines[1][entryBar];
                                }
                            }

                            // A short break-even triggers when the low reaches entry − BidRate.
                            // The level then becomes that low.
                            bool useBreakEven = set.IsStop == 1 && set.Venue == 1 ? trailStarted : true;
                            if (useBreakEven && set.BidRate != 0)
                            {
                                if (set.Lane == 0) breakEvenPrice = prices[0][entryBar] - set.BidRate;
                                else breakEvenPrice = prices[0][entryBar] - set.BidRate * prices[0][entryBar] / 100f;
                                breakEvenPrice = (float)Math.Round((double)breakEvenPrice, 2);
                                if (lows[bar] <= breakEvenPrice)
                                {
                                    breakEvenPrice = lows[bar];
                                    breakEvenHit = true;
                                }
                            }
                            if (shortJustEntered && trailActive && breakEvenHit)
                            {
                                trailActive = true;
                                breakEvenHit = false;
                                shortJustEntered = false;
                            }

                            // Open profit on a short is marked at the bar's high. The stop drifts
                            // down by Price each bar but never above the previous bar's stop.
                            float profit = quantity * (entryPrice - highs[bar]);
                            stopPrice -= set.Price;
                            if (stopPrice > stopValues[bar - 1]) stopPrice = stopValues[bar - 1];
                            stopValues[bar] = stopPrice;
                            targetValues[bar] = targetPrice;
                            // Short positions show negative size, so the size line tells the two
                            // sides apart.
                            sizeValues[bar] = -quantity;
                            if (showPercent) equityValues[bar] = profit / capital * 100f - commissionPercent;
                            else equityValues[bar] = profit + equity - commission;

                            barsInTrade++;
                            if (barsInTrade >= set.Retries) maxBarsHit = true;

                            // The trail shows the lower of the stop and the stop-line level. A
                            // level still at 0 is ignored so the line does not drop to zero.
                            if (!noShortStops && set.StopPrice != 0)
                            {
                                trailValues[bar] = stopPrice < stopLineLevel ? stopPrice : stopLineLevel;
                                if (stopLineLevel == 0) trailValues[bar] = stopPrice;
                            }
                            else if (noShortStops) trailValues[bar] = stopPrice;
                            else trailValues[bar] = stopLineLevel;

                            if (set.Channel == 1 && FChartPeriod == '7'
                                && BaseDate.AddSeconds(Bars[bar].Id).TimeOfDay >= BaseDate.AddSeconds(set.ExecId).TimeOfDay)
                            {
                                exitBar = bar + set.Version;
                                shortExitHit = true;
                            }
                        }

                        // As on the long side, the open short record is updated only up to
                        // LastVisibleRecord.
                        if (bar <= LastVisibleRecord) RefreshOpenTrade(trade, bar, trailValues);

                        // Profit target reached
                        if (targetHit)
                        {
                            // Short target exits use Bucket, and short stop exits use Pool, the
                            // reverse of the long side's choice. With 2, the exit books at the
                            // bar's Heading.
                            if (set.Bucket == 2)
                            {
                                exitValues[exitBar] = Bars[exitBar].Heading;
                                BookExit(quantity * (entryPrice - Bars[exitBar].Heading), capital, commission, showPercent, commissionPercent, equityValues, bar, ref equity);
                                barSeries[trade].Height = Bars[bar].Id;
                                barSeries[trade].Rate = Bars[exitBar].Heading;
                            }
                            else
                            {
                                exitValues[exitBar] = targetPrice;
                                BookExit(quantity * (entryPrice - targetPrice), capital, commission, showPercent, commissionPercent, equityValues, bar, ref equity);
                                barSeries[trade].Height = Bars[bar].Id;
                                barSeries[trade].Rate = targetPrice;
                            }
                            SetTradeCaption(trade, captionOpen);
                            barSeries[trade].Revision = bar;
                            barSeries[trade].Right = trailValues[bar];
                            targetPrice = 0; stopLineLevel = 0;
                            shortSignal = false; inShort = false; targetHit = false; trailStarted = false; trailActive = false;
                            stopHit = false; shortStopLineHit = false; shortExitHit = false; breakEvenHit = false;
                            longSignal = false; inLong = false; maxBarsHit = false; shortOpen = false;
                            StrMode = EmbeddedStringTable.ReadString(9583);
                            trailDistance = 0;
                            if (deferredLong) lastShortSignal = -1; else lastLongSignal = -1;
                            deferredLong = false;
                            // When a short closes with IsReduce on and a parked long waiting,
                            // repeatBar makes this bar run again. The long side then sees no short
                            // open and fires the parked long.
                            if (!shortOpen && set.IsReduce == 1 && pendingLongReverse) repeatBar = true;
                        }

                        // Stop reached
                        if (stopHit)
                        {
                            // Short stop exit books entry − price, so a stop above entry gives a
                            // loss.
                            if (set.Pool == 2)
                            {
                                exitValues[exitBar] = Bars[exitBar].Heading;
                                BookExit(quantity * (entryPrice - Bars[exitBar].Heading), capital, commission, showPercent, commissionPercent, equityValues, bar, ref equity);
                                barSeries[trade].Height = Bars[bar].Id;
                                barSeries[trade].Rate = Bars[exitBar].Heading;
                            }
                            else
                            {
                                exitValues[exitBar] = stopPrice;
                                BookExit(quantity * (entryPrice - stopPrice), capital, commission, showPercent, commissionPercent, equityValues, bar, ref equity);
                                barSeries[trade].Height = Bars[bar].Id;
                                barSeries[trade].Rate = stopPrice;
                            }
                            // If break-even was reached on the exit bar, the record ends at the
                            // bar low with the break-even caption.
                            if (breakEvenHit)
                            {
                                barSeries[trade].Height = Bars[bar].Id;
                                barSeries[trade].Rate = lows[bar];
                                SetTradeCaption(trade, captionHigh);
                            }
                            else SetTradeCaption(trade, captionLow);
                            barSeries[trade].Revision = bar;
                            barSeries[trade].Right = trailValues[bar];
                            targetPrice = 0; stopLineLevel = 0;
                            targetHit = false; stopHit = false; shortSignal = false; inShort = false; shortStopLineHit = false;
                            shortExitHit = false; trailStarted = false; trailActive = false; breakEvenHit = false;
                            longSignal = false; inLong = false; maxBarsHit = false; shortOpen = false;
                            StrMode = EmbeddedStringTable.ReadString(9604);
                            trailDistance = 0;
                            if (deferredLong) lastShortSignal = -1; else lastLongSignal = -1;
                            deferredLong = false;
                            if (!shortOpen && set.IsReduce == 1 && pendingLongReverse) repeatBar = true;
                        }

                        // Stop line reached
                        if (shortStopLineHit)
                        {
                            // A short stop-line exit books at the short stop line of exitBar and
                            // gets its own caption.
                            if (set.Pool == 2)
                            {
                                exitValues[exitBar] = Bars[exitBar].Heading;
                                BookExit(quantity * (entryPrice - Bars[exitBar].Heading), capital, commission, showPercent, commissionPercent, equityValues, bar, ref equity);
                                barSeries[trade].Height = Bars[bar].Id;
                                barSeries[trade].Rate = Bars[exitBar].Heading;
                            }
                            else
                            {
                                exitValues[exitBar] = stopLines[1][exitBar];
                                BookExit(quantity * (entryPrice - stopLines[1][exitBar]), capital, commission, showPercent, commissionPercent, equityValues, bar, ref equity);
                                barSeries[trade].Height = Bars[bar].Id;
                                barSeries[trade].Rate = stopLines[1][exitBar];
                            }
                            SetTradeCaption(trade, captionVolume);
                            barSeries[trade].Revision = bar;
                            barSeries[trade].Right = trailValues[bar];
                            targetPrice = 0; stopLineLevel = 0;
                            targetHit = false; stopHit = false; shortSignal = false; inShort = false; shortStopLineHit = false;
                            shortExitHit = false; trailStarted = false; trailActive = false; breakEvenHit = false;
                            longSignal = false; inLong = false; maxBarsHit = false; shortOpen = false;
                            StrMode = EmbeddedStringTable.ReadString(9685);
                            trailDistance = 0;
                            if (deferredLong) lastShortSignal = -1; else lastLongSignal = -1;
                            deferredLong = false;
                            if (!shortOpen && set.IsReduce == 1 && pendingLongReverse) repeatBar = true;
                        }

                        // Exit signal
                        if (shortExitHit)
                        {
                            // A short exit signal buys back at prices[1] plus slippage, capped at
                            // the bar's Longitude (the high).
                            exitValues[exitBar] = prices[1][exitBar];
                            slippage = prices[1][exitBar] * set.Open / 100f;
                            float exitPrice = prices[1][exitBar] + slippage;
                            if (exitPrice > Bars[exitBar].Longitude) exitPrice = Bars[exitBar].Longitude;
                            BookExit(quantity * (entryPrice - exitPrice), capital, commission, showPercent, commissionPercent, equityValues, bar, ref equity);
                            barSeries[trade].Height = Bars[bar].Id;
                            barSeries[trade].Rate = Bars[bar].Heading;
                            SetTradeCaption(trade, captionUp);
                            barSeries[trade].Revision = bar;
                            barSeries[trade].Right = trailValues[bar];
                            targetPrice = 0; stopLineLevel = 0;
                            targetHit = false; stopHit = false; shortSignal = false; inShort = false; shortExitHit = false;
                            shortStopLineHit = false; trailStarted = false; trailActive = false; breakEvenHit = false;
                            longSignal = false; inLong = false; maxBarsHit = false; shortOpen = false;
                            StrMode = EmbeddedStringTable.ReadString(9562);
                            trailDistance = 0;
                            if (deferredLong) lastShortSignal = -1; else lastLongSignal = -1;
                            deferredLong = false;
                        }

                        // Maximum bars in trade reached
                        if (maxBarsHit)
                        {
                            // The short max-bars close happens on the current bar, with the same
                            // slippage and cap as the exit signal.
                            exitBar = bar;
                            exitValues[exitBar] = prices[1][exitBar];
                            slippage = prices[1][exitBar] * set.Open / 100f;
                            float exitPrice = prices[1][exitBar] + slippage;
                            if (exitPrice > Bars[exitBar].Longitude) exitPrice = Bars[exitBar].Longitude;
                            BookExit(quantity * (entryPrice - exitPrice), capital, commission, showPercent, commissionPercent, equityValues, bar, ref equity);
                            barSeries[trade].Height = Bars[bar].Id;
                            barSeries[trade].Rate = Bars[bar].Heading;
                            SetTradeCaption(trade, captionTime);
                            barSeries[trade].Revision = bar;
                            barSeries[trade].Right = trailValues[bar];
                            targetPrice = 0; stopLineLevel = 0;
                            targetHit = false; stopHit = false; shortSignal = false; inShort = false; shortExitHit = false;
                            shortStopLineHit = false; trailStarted = false; trailActive = false; breakEvenHit = false;
                            longSignal = false; inLong = false; maxBarsHit = false; shortOpen = false;
                            StrMode = EmbeddedStringTable.ReadString(9668);
                            trailDistance = 0;
                            lastLongSignal = -1;
                        }

                        // The newest record's range keeps widening on the short side too, so a bar
                        // can widen it twice.
                        if (trade > -1) TrackTradeRange(trade, bar);
                    }

                    #endregion

                    // Bars with no live signal on either side, which includes every flat bar, show
                    // 0 in percent mode or the banked balance in currency mode.
                    if (!longSignal && !shortSignal)
                    {
                        if (showPercent) equityValues[bar] = 0;
                        else equityValues[bar] = equity;
                    }

                    // Stepping back by one here means the loop increment lands on the same bar
                    // again. The flag is cleared first, so one trigger causes exactly one repeat.
                    if (repeatBar)
                    {
                        bar--;
                        repeatBar = false;
                    }
                }
            }
            catch (Exception ex)
            {
                // The error is logged and the run ends. Output arrays and barSeries keep whatever
                // was written before the failure.
                ErrorLogger.LogError(ex);
            }
        }

        /// <summary>
        /// A selector of 0 or 1 is returned unchanged and the data is left raw. Any larger selector
        /// is replaced by 0, and column 0 is rewritten in place so every non-zero value becomes 1.
        /// For example, selector 3 with column 0 holding {0, 2.5, −1} turns it into {0, 1, 1} and
        /// returns 0.
        /// </summary>
        static int NormalizeSignalColumn(float[][] values, int column)
        {
            if (column > 1)
            {
                column = 0;
                for (int ii = 0; ii < values[column].Length; ii++)
                    if (values[column][ii] != 0) values[column][ii] = 1;
            }
            return column;
        }

        /// <summary>
        /// Posts a closed trade's result to the equity line for the booking bar. Percent mode
        /// writes profit / capital × 100 − commissionPercent and leaves equity untouched. Currency
        /// mode banks the result: profit 500, equity 1000 and commission 10 write 1490 and leave
        /// equity at 1490.
        /// </summary>
        static void BookExit(float profit, float capital, float commission, bool showPercent, float commissionPercent,
                             float[] equityValues, int bar, ref float equity)
        {
            float profitPercent = profit / capital * 100f;
            if (showPercent)
                equityValues[bar] = profitPercent - commissionPercent;
            else
            {
                equityValues[bar] = profit + equity - commission;
                equity = profit + equity - commission;
            }
        }

        /// <summary>
        /// Stores the caption as a char array and its length as a byte. RefreshOpenTrade rebuilds
        /// the string from both to test whether a trade is still open.
        /// </summary>
        void SetTradeCaption(int trade, string caption)
        {
            barSeries[trade].Label = caption.ToCharArray();
            barSeries[trade].Status = (byte)caption.Length;
        }

        /// <summary>
        /// Widens the trade's recorded extremes. Left takes the highest bar Longitude seen and Top
        /// the lowest Latitude, which start at the entry bar's values.
        /// </summary>
        void TrackTradeRange(int trade, int bar)
        {
            float barHigh = Bars[bar].Longitude;
            float barLow = Bars[bar].Latitude;
            if (barSeries[trade].Left < barHigh) barSeries[trade].Left = Bars[bar].Longitude;
            if (barSeries[trade].Top > barLow) barSeries[trade].Top = Bars[bar].Latitude;
        }

        /// <summary>
        /// Extends an open trade's record to the current bar. It does nothing before the first
        /// trade, or once a close has replaced the open caption with another one.
        /// </summary>
        void RefreshOpenTrade(int trade, int bar, float[] trailValues)
        {
            if (trade == -1) return;
            if (new string(barSeries[trade].Label, 0, barSeries[trade].Status) != captionDate) return;
            barSeries[trade].Height = Bars[bar].Id;
            barSeries[trade].Rate = Bars[bar].Heading;
            barSeries[trade].Right = trailValues[bar];
            barSeries[trade].Revision = bar;
            // A zero Id or Heading on this bar falls back to the previous bar's value, so the
            // record end point is not set to zero.
            if (Bars[bar].Id == 0) barSeries[trade].Height = Bars[bar - 1].Id;
            if (Bars[bar].Heading == 0) barSeries[trade].Rate = Bars[bar - 1].Heading;
        }
        #endregion
    }
}
