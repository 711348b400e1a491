/*
 * Simulates long and short trades bar by bar over a window of the chart's bars. Results go into
 * six consecutive indicator style arrays and a per-trade record list. BuildChartSeries picks an up
 * and a down signal array from the series header, opens a long on an up signal or a short on a
 * down signal while flat, and sets stop and target at fixed offsets from the entry value. On later
 * bars it may trail the stop, shift it toward entry once, or exit on target, stop, a fixed level
 * or the opposite signal. Position flags, signal and exit bars, and stop, target and trail levels
 * carry from bar to bar, so each bar manages the open position before it considers a new entry.
 * barSeries is rebuilt from empty on each call and grows by one record per opened trade.
 */
using System;
using System.Windows.Forms;
using ColorPickerUi;
using WeifenLuo.WinFormsUI.Docking;

namespace CalmeTra
{
    public partial class FrmChartNew : Form
    {
        /// <summary>
        /// seriesIndex selects the entry in Series and Indicators. The six styles lineIndex through
        /// lineIndex + 5 receive, per bar: short entries and long exits (slot 0), long entries and
        /// short exits (slot 1), stop (2), target (3), running profit (4) and signed position size
        /// (5). entryPrices[1] supplies long entry values and entryPrices[0] short ones. highs and
        /// lows use the same bar index and are also read at bar - 1.
        /// </summary>
        private void BuildChartSeries(int seriesIndex, int lineIndex, float[][] upSignals, float[][] downSignals, float[][] entryPrices, float[] highs, float[] lows)
        {
            // inLong and inShort are never both true, because both entry checks below require both
            // to be false.
            bool inLong = false;
            bool inShort = false;
            // trailArmed is set when price reaches trailLevel and is consumed on the next managed
            // bar, which moves the stop next to the previous bar's extreme.
            bool trailArmed = false;
            float longTarget = 0;
            float shortTarget = 0;
            float shortStop = 0;
            float longStop = 0;
            // trailLevel is the price a long's high or a short's low must reach to arm the trail;
            // it starts at entry plus or minus BidRate.
            float trailLevel = 0;
            // activationLevel is the price the bar's Heading must pass before the one-time stop
            // shift toward entry runs; it lies OfferRate stop-distances beyond entry.
            float activationLevel = 0;
            float capital;
            float exitPrice = 0;
            // Index of the current record in barSeries; -1 means no trade has opened yet. It is
            // incremented before each Array.Resize, so the array length stays tradeIndex + 1.
            int tradeIndex = -1;
            float barHigh =0 , barLow = 0;
            // Bar of the entry signal. Latency counts bars from it, and profit marks read entry
            // values at this index.
            int signalBar = -1;
            // Slot 4 at exitBar is the base every open-position profit builds on. Slot 4 at index
            // 0 is never written here because bars start at 1, so the first trade builds on 0.
            int exitBar = 0;
            int start, end;
            // Rises in the stop-exit paths and at a long's deferred-exit bar. Target exits, signal
            // exits and a short's deferred-exit bar reset it to 0. It is compared with Priority
            // after each bar.
            int lossCount = 0;
            float[] upSignal = null;
            float[] downSignal = null;
            // True while the one-time stop shift toward entry is still due for the current
            // position; it is only set when IsStop is 1.
            bool trailPending = false;
            // Starts the trade list empty so records from a previous run don't mix with this one.
            barSeries = new LongRecord[0];
            // Fresh zeroed arrays sized to the bar count, so any bar the loop skips or never
            // reaches stays 0 in all six slots. Styles must hold an entry at lineIndex + 5.
            Indicators[seriesIndex].Styles[lineIndex].Widths = new float[entryPrices[0].Length];
            Indicators[seriesIndex].Styles[lineIndex + 1].Widths = new float[entryPrices[0].Length];
            Indicators[seriesIndex].Styles[lineIndex + 2].Widths = new float[entryPrices[0].Length];
            Indicators[seriesIndex].Styles[lineIndex + 3].Widths = new float[entryPrices[0].Length];
            Indicators[seriesIndex].Styles[lineIndex + 4].Widths = new float[entryPrices[0].Length];
            Indicators[seriesIndex].Styles[lineIndex + 5].Widths = new float[entryPrices[0].Length];
            int longSize, shortSize, bar;
            // Header108.FirstIndex chooses which of the two up-signal arrays opens longs and
            // closes shorts; only the values 0 and 1 pick one.
            if (Series[seriesIndex].Header108.FirstIndex == 0)
                upSignal = upSignals[0];
            else
                if (Series[seriesIndex].Header108.FirstIndex == 1)
                    upSignal = upSignals[1];

            // SecondIndex does the same for the down-signal array that opens shorts and closes
            // longs.
            if (Series[seriesIndex].Header108.SecondIndex == 0)
                downSignal = downSignals[0];
            else
                if (Series[seriesIndex].Header108.SecondIndex == 1)
                    downSignal = downSignals[1];

            longSize = 0;
            shortSize = 0;
            // The window comes from FNextRHSBarTick shifted by Reference and FillCount. With
            // FNextRHSBarTick 200, Reference -100 and FillCount 0, start is 101 and end is 201, so
            // bars 101 to 200 are simulated.
            start = FNextRHSBarTick + Series[seriesIndex].Variant243H.Reference + 1;
            end = FNextRHSBarTick - Series[seriesIndex].Variant243H.FillCount + 1;
            
            // start is kept at 1 or more because the loop reads highs, lows and slot 4 at bar - 1.
            if (start < 1)
                start = 1;
            // A negative end returns with all six slots zeroed and no trades.
            if (end < 0)
                return;
            
            // A window reaching past the bar arrays is rejected whole, not clipped. end equal to
            // the length is allowed because the loop stops at end - 1.
            if (start > entryPrices[0].Length)
                return;
            if (end > entryPrices[0].Length)
                return;

            // With IsStop 1 the first position starts with its stop shift pending; every entry and
            // exit below sets it the same way.
            if (Series[seriesIndex].Variant243H.IsStop == 1)
            {
                trailPending = true;
            }

            // Each bar first manages an open long or short, or carries profit forward while flat.
            // It then checks the loss limit and only then looks for a new entry, so a position
            // closed on this bar can be replaced on the same bar.
            for (bar = start; bar < end; bar++)
            {
                if (inLong)
                {
                    // When exactly Retries bars have passed since the last exit, that exit is
                    // drawn in slot 0, the long's stop, target and trail levels are cleared, and
                    // lossCount goes up by one. With Retries 0 the exit paths below do the drawing
                    // at the exit bar itself.
                    if (bar - exitBar == Series[seriesIndex].Variant243H.Retries)
                    {
                        Indicators[seriesIndex].Styles[lineIndex].Widths[bar] = exitPrice;
                        Indicators[seriesIndex].Styles[lineIndex + 2].Widths[bar] = 0;
                        trailLevel = 0;
                        longStop = 0;
                        longTarget = 0;
                        lossCount++;
                        trailArmed = false;
                    }
                    else if (bar - signalBar == Series[seriesIndex].Variant243H.Latency)
                    {
                        // Target, trail trigger and stop sit at fixed offsets from entry: entry
                        // 50, Limit 3, BidRate 1 and StopPrice 2 give target 53, trail trigger 51
                        // and stop 48.
                        longTarget = entryPrices[1][bar] + Series[seriesIndex].Variant243H.Limit;
                        trailLevel = entryPrices[1][bar] + Series[seriesIndex].Variant243H.BidRate;
                        longStop = entryPrices[1][bar] - Series[seriesIndex].Variant243H.StopPrice;
                        Indicators[seriesIndex].Styles[lineIndex + 1].Widths[bar] = entryPrices[1][bar];
                        Indicators[seriesIndex].Styles[lineIndex + 2].Widths[bar] = longStop;
                        Indicators[seriesIndex].Styles[lineIndex + 3].Widths[bar] = longTarget;

                        // Capital is Bid, plus slot 4 at this bar when IsGtc is 1, so the position
                        // size follows the running profit.
                        capital = Series[seriesIndex].Variant243H.Bid;
                        if(Series[seriesIndex].Variant243H.IsGtc == 1)
                        {
                            capital += Indicators[seriesIndex].Styles[lineIndex + 4].Widths[bar];
                        }
                        // Size is capital divided by the entry value, truncated. For example,
                        // capital 10000 at entry 37.5 gives 266.67, then 266, and the next line
                        // makes it 265. A zero entry value makes the quotient infinite, and
                        // Convert.ToInt32 throws OverflowException.
                        longSize = Convert.ToInt32(Math.Truncate(capital / Indicators[seriesIndex].Styles[lineIndex + 1].Widths[bar]));
                        // Rounds toward zero to a multiple of 5. Because % keeps the dividend's
                        // sign, a negative size such as -7 becomes -5.
                        longSize -= longSize % 5;
                        // Opening a trade appends one record; Array.Resize keeps the existing
                        // records and adds a default one at tradeIndex.
                        tradeIndex++;
                        Array.Resize(ref barSeries, tradeIndex + 1);
                        // Sequence is 1-based and Kind is 0 for a long, 1 for a short. Scale,
                        // Width, Left and Top take the entry bar's Heading, Id, Longitude and
                        // Latitude.
                        barSeries[tradeIndex].Sequence = tradeIndex + 1;
                        barSeries[tradeIndex].Kind = 0;
                        barSeries[tradeIndex].Ticks = longSize;
                        barSeries[tradeIndex].Scale = Bars[bar].Heading;
                        barSeries[tradeIndex].Width = Bars[bar].Id;
                        barSeries[tradeIndex].Left = Bars[bar].Longitude;
                        barSeries[tradeIndex].Top = Bars[bar].Latitude;
                        Indicators[seriesIndex].Styles[lineIndex + 5].Widths[bar] = longSize;

                        // The shift trigger lies OfferRate stop-distances above entry: entry 50,
                        // stop 48 and OfferRate 1.5 give 53.
                        activationLevel = entryPrices[1][bar] + (entryPrices[1][bar] - longStop) * Series[seriesIndex].Variant243H.OfferRate;
                        trailArmed = false;
                        if (Series[seriesIndex].Variant243H.IsStop == 1)
                        {
                            trailPending = true;
                        }
                        continue;
                    }

                    // Bars between the signal and a delayed entry are skipped entirely. No slot is
                    // written, and neither the loss limit nor new signals are checked on them.
                    if (bar - signalBar < Series[seriesIndex].Variant243H.Latency)
                        continue;

                    // Because && binds tighter than ||, this runs when trailArmed is set and
                    // either Flag1 is 0, or Flag1 is 1 and the stop shift has already happened.
                    // Any other Flag1 value never trails.
                    if (trailArmed && Series[seriesIndex].Variant243H.Flag1 == 1 && !trailPending || trailArmed && Series[seriesIndex].Variant243H.Flag1 == 0)
                    {
                        // The stop moves to the previous bar's high minus AverageTrade, and
                        // trailLevel rises to that high, so arming again needs a new high.
                        // Example: trigger 51 and bar k's high 51.5 arm the trail; on bar k + 1
                        // with AverageTrade 0.8, the stop becomes 50.7 and trailLevel 51.5.
                        Indicators[seriesIndex].Styles[lineIndex + 2].Widths[bar] = highs[bar - 1] - Series[seriesIndex].Variant243H.AverageTrade;
                        trailLevel = highs[bar - 1];
                        longStop = Indicators[seriesIndex].Styles[lineIndex + 2].Widths[bar];
                        trailArmed = false;
                    }

                    // Arming is checked after the move above, so a high reaching trailLevel on
                    // this bar moves the stop only on the next bar. Flag2 must be 0, and Flag1
                    // gates it as above.
                    if (highs[bar] >= trailLevel && Series[seriesIndex].Variant243H.Flag2 == 0 && Series[seriesIndex].Variant243H.Flag1 == 1 && !trailPending || highs[bar] >= trailLevel && Series[seriesIndex].Variant243H.Flag2 == 0 && Series[seriesIndex].Variant243H.Flag1 == 0)
                    {
                        trailArmed = true;
                    }

                    // Once Heading passes activationLevel, the stop moves a Close fraction of the
                    // way toward slot 1 at signalBar, once per position. Stop 48, slot value 50
                    // and Close 0.5 give 49.
                    if (trailPending && Bars[bar].Heading > activationLevel)
                    {
                        trailPending = false;
                        longStop += (Indicators[seriesIndex].Styles[lineIndex + 1].Widths[signalBar] - longStop) * Series[seriesIndex].Variant243H.Close;
                    }

                    // A nonzero stop means the long's levels are live, so stop, target and size
                    // are drawn on this bar.
                    if (longStop != 0)
                    {
                        Indicators[seriesIndex].Styles[lineIndex + 2].Widths[bar] = longStop;
                        Indicators[seriesIndex].Styles[lineIndex + 3].Widths[bar] = longTarget;
                        Indicators[seriesIndex].Styles[lineIndex + 5].Widths[bar] = longSize;
                        // Open profit is marked at the bar's low against entryPrices[0] at
                        // signalBar, on top of slot 4 at the last exit. Base 500, size 100, low 49
                        // and signal value 50 give 400.
                        Indicators[seriesIndex].Styles[lineIndex + 4].Widths[bar] = Indicators[seriesIndex].Styles[lineIndex + 4].Widths[exitBar] + longSize * (lows[bar] - entryPrices[0][signalBar]);

                        // While the trade runs, the record's exit fields follow the current bar:
                        // captionHigh while the trail is armed, captionLow otherwise. Status is
                        // the caption length cast to byte, so lengths above 255 wrap.
                        if (trailArmed)
                        {
                            barSeries[tradeIndex].Height = Bars[bar].Id;
                            barSeries[tradeIndex].Rate = Bars[bar].Heading;
                            barSeries[tradeIndex].Label = captionHigh.ToCharArray();
                            barSeries[tradeIndex].Status = (byte)captionHigh.Length;
                        }
                        else
                        {
                            barSeries[tradeIndex].Height = Bars[bar].Id;
                            barSeries[tradeIndex].Rate = Bars[bar].Heading;
                            barSeries[tradeIndex].Label = captionLow.ToCharArray();
                            barSeries[tradeIndex].Status = (byte)captionLow.Length;
                        }
                    }

                    // Target exits are checked before stops, so a bar touching both closes at the
                    // target. A Flag2 other than 0 turns target exits off.
                    if (highs[bar] >= longTarget && Series[seriesIndex].Variant243H.Flag2 == 0)
                    {
                        // When the whole bar lies above the target, the fill is taken at the bar's
                        // Altitude instead.
                        if (lows[bar] > longTarget)
                            longTarget = Bars[bar].Altitude;

                        // Realized profit: base 500, size 100, target 53 and entry 50 make slot 4
                        // 800.
                        Indicators[seriesIndex].Styles[lineIndex + 4].Widths[bar] = Indicators[seriesIndex].Styles[lineIndex + 4].Widths[exitBar] + longSize * (longTarget - entryPrices[0][signalBar]);

                        inLong = false;
                        exitBar = bar;
                        exitPrice = longTarget;
                        
                        barSeries[tradeIndex].Height = Bars[bar].Id;
                        barSeries[tradeIndex].Rate = Bars[bar].Heading;
                        barSeries[tradeIndex].Label = captionOpen.ToCharArray();
                        barSeries[tradeIndex].Status = (byte)captionOpen.Length;

                        // With Retries 0 the exit is drawn and the levels are cleared right away;
                        // otherwise the Retries branch at the top of the long path does it.
                        if (Series[seriesIndex].Variant243H.Retries == 0)
                        {
                            Indicators[seriesIndex].Styles[lineIndex].Widths[bar] = longTarget;
                            Indicators[seriesIndex].Styles[lineIndex + 2].Widths[bar] = 0;
                            trailLevel = 0;
                            longStop = 0;
                            longTarget = 0;
                            trailArmed = false;
                            lossCount = 0;
                        }

                        if (Series[seriesIndex].Variant243H.IsStop == 1)
                        {
                            trailPending = true;
                        }
                    }
                    else
                    {
                        // && binds first, so the long stops out when the low reaches longStop, or,
                        // with IsDay 1 and Flag2 0, when the low reaches Variant243H.High. Either
                        // way the fill is booked at longStop.
                        if (lows[bar] <= longStop || Series[seriesIndex].Variant243H.IsDay == 1 && lows[bar] <= Series[seriesIndex].Variant243H.High && Series[seriesIndex].Variant243H.Flag2 == 0)
                        {
                            Indicators[seriesIndex].Styles[lineIndex + 4].Widths[bar] = Indicators[seriesIndex].Styles[lineIndex + 4].Widths[exitBar] + longSize * (longStop - entryPrices[0][signalBar]);

                            inLong = false;
                            longTarget = lows[bar];
                            exitBar = bar;
                            exitPrice = longStop;
                            
                            barSeries[tradeIndex].Height = Bars[bar].Id;
                            barSeries[tradeIndex].Rate = Bars[bar].Heading;
                            barSeries[tradeIndex].Label = captionLow.ToCharArray();
                            barSeries[tradeIndex].Status = (byte)captionLow.Length;

                            if (Series[seriesIndex].Variant243H.Retries == 0)
                            {
                                Indicators[seriesIndex].Styles[lineIndex].Widths[bar] = longStop;
                                Indicators[seriesIndex].Styles[lineIndex + 2].Widths[bar] = 0;
                                trailLevel = 0;
                                longStop = 0;
                                longTarget = 0;
                                trailArmed = false;
                                lossCount++;
                            }

                            if (Series[seriesIndex].Variant243H.IsStop == 1)
                            {
                                trailPending = true;
                            }
                        }
                        else
                        {
                            // Unless IsIoc is 1, a down signal closes the long at this bar's
                            // entryPrices[1] value; the down-signal check below can then open a
                            // short on the same bar.
                            if (downSignal[bar] == 1 && Series[seriesIndex].Variant243H.IsIoc != 1)
                            {
                                Indicators[seriesIndex].Styles[lineIndex + 4].Widths[bar] = Indicators[seriesIndex].Styles[lineIndex + 4].Widths[exitBar] + longSize * (entryPrices[1][bar] - entryPrices[0][signalBar]);
                                inLong = false;
                                exitBar = bar;
                                exitPrice = Bars[bar].Heading;

                                barSeries[tradeIndex].Height = Bars[bar].Id;
                                barSeries[tradeIndex].Rate = Bars[bar].Heading;
                                barSeries[tradeIndex].Label = captionDown.ToCharArray();
                                barSeries[tradeIndex].Status = (byte)captionDown.Length;

                                if (Series[seriesIndex].Variant243H.Retries == 0)
                                {
                                    Indicators[seriesIndex].Styles[lineIndex].Widths[bar] = Bars[bar].Heading;
                                    Indicators[seriesIndex].Styles[lineIndex + 2].Widths[bar] = 0;
                                    trailLevel = 0;
                                    longStop = 0;
                                    longTarget = 0;
                                    trailArmed = false;
                                    lossCount = 0;
                                }

                                if (Series[seriesIndex].Variant243H.IsStop == 1)
                                {
                                    trailPending = true;
                                }
                            }
                        }
                    }

                    // Left and Top widen to the highest Longitude and lowest Latitude seen on the
                    // bars where the trade was managed.
                    barHigh = Bars[bar].Longitude;
                    barLow = Bars[bar].Latitude;

                    if (barSeries[tradeIndex].Left < barHigh)
                    {
                        barSeries[tradeIndex].Left = Bars[bar].Longitude;
                    }

                    if (barSeries[tradeIndex].Top > barLow)
                    {
                        barSeries[tradeIndex].Top = Bars[bar].Latitude;
                    }
                }
                else
                {
                    if (inShort)
                    {
                        // Within Retries bars of the last exit, the short path skips the bar
                        // entirely. At exactly Retries bars, it books profit at exitPrice, draws
                        // that exit in slot 1 and clears the short's levels.
                        if (bar - exitBar < Series[seriesIndex].Variant243H.Retries)
                            continue;

                        if (bar - exitBar == Series[seriesIndex].Variant243H.Retries)
                        {
                            Indicators[seriesIndex].Styles[lineIndex + 4].Widths[bar] = Indicators[seriesIndex].Styles[lineIndex + 4].Widths[exitBar] + shortSize * (entryPrices[1][signalBar] - exitPrice);
                            Indicators[seriesIndex].Styles[lineIndex + 1].Widths[bar] = exitPrice;
                            Indicators[seriesIndex].Styles[lineIndex + 2].Widths[bar] = 0;
                            exitBar = 0;
                            trailLevel = 0;
                            shortStop = 0;
                            shortTarget = 0;
                            lossCount = 0;
                        }

                        // As on the long side, bars before a delayed entry are skipped. At Latency
                        // bars the short is placed from entryPrices[0], with target and trail
                        // trigger below the entry and the stop above it.
                        if (bar - signalBar < Series[seriesIndex].Variant243H.Latency)
                            continue;

                        if (bar - signalBar == Series[seriesIndex].Variant243H.Latency)
                        {
                            // Entry 80, Limit 3, BidRate 1 and StopPrice 2 give target 77, trail
                            // trigger 79 and stop 82.
                            shortTarget = entryPrices[0][bar] - Series[seriesIndex].Variant243H.Limit;
                            trailLevel = entryPrices[0][bar] - Series[seriesIndex].Variant243H.BidRate;
                            shortStop = entryPrices[0][bar] + Series[seriesIndex].Variant243H.StopPrice;

                            Indicators[seriesIndex].Styles[lineIndex].Widths[bar] = entryPrices[0][bar];
                            Indicators[seriesIndex].Styles[lineIndex + 2].Widths[bar] = shortStop;
                            Indicators[seriesIndex].Styles[lineIndex + 3].Widths[bar] = shortTarget;

                            capital = Series[seriesIndex].Variant243H.Offer;
                            // The shift trigger lies OfferRate stop-distances below entry: entry
                            // 80, stop 82 and OfferRate 1.5 give 77.
                            activationLevel = entryPrices[0][bar] - (shortStop - entryPrices[0][bar]) * Series[seriesIndex].Variant243H.OfferRate;

                            if (Series[seriesIndex].Variant243H.IsGtc == 1)
                            {
                                capital += Indicators[seriesIndex].Styles[lineIndex + 4].Widths[bar];
                            }

                            // Short size is Offer, plus slot 4 when IsGtc is 1, divided by the
                            // short entry in slot 0 and rounded the same way. Slot 5 stores it
                            // negated, so the sign gives the side.
                            shortSize = Convert.ToInt32(Math.Truncate(capital / Indicators[seriesIndex].Styles[lineIndex].Widths[bar]));
                            shortSize -= shortSize % 5;
                            tradeIndex++;
                            Array.Resize(ref barSeries, tradeIndex + 1);
                            barSeries[tradeIndex].Sequence = tradeIndex + 1;
                            barSeries[tradeIndex].Kind = 1;
                            barSeries[tradeIndex].Ticks = shortSize;
                            barSeries[tradeIndex].Scale = Bars[bar].Heading;
                            barSeries[tradeIndex].Width = Bars[bar].Id;
                            barSeries[tradeIndex].Left = Bars[bar].Longitude;
                            barSeries[tradeIndex].Top = Bars[bar].Latitude;
                            Indicators[seriesIndex].Styles[lineIndex + 5].Widths[bar] = -shortSize;
                            trailArmed = false;
                            if (Series[seriesIndex].Variant243H.IsStop == 1)
                            {
                                trailPending = true;
                            }
                            continue;
                        }

                        // Mirrors the long trail: the stop moves to the previous bar's low plus
                        // AverageTrade, and trailLevel drops to that low.
                        if (trailArmed && Series[seriesIndex].Variant243H.Flag1 == 1 && !trailPending || trailArmed && Series[seriesIndex].Variant243H.Flag1 == 0)
                        {
                            Indicators[seriesIndex].Styles[lineIndex + 2].Widths[bar] = lows[bar - 1] + Series[seriesIndex].Variant243H.AverageTrade;
                            trailLevel = lows[bar - 1];
                            shortStop = Indicators[seriesIndex].Styles[lineIndex + 2].Widths[bar];
                            trailArmed = false;
                        }

                        if (lows[bar] <= trailLevel && Series[seriesIndex].Variant243H.Flag2 == 0 && Series[seriesIndex].Variant243H.Flag1 == 1 && !trailPending || lows[bar] <= trailLevel && Series[seriesIndex].Variant243H.Flag2 == 0 && Series[seriesIndex].Variant243H.Flag1 == 0)
                        {
                            trailArmed = true;
                        }

                        // The short's one-time shift lowers the stop by a Close fraction of its
                        // distance above slot 0 at signalBar.
                        if (trailPending && Bars[bar].Heading < activationLevel)
                        {
                            trailPending = false;
                            shortStop -= (shortStop - Indicators[seriesIndex].Styles[lineIndex].Widths[signalBar]) * Series[seriesIndex].Variant243H.Close;
                        }

                        if (shortStop != 0)
                        {
                            Indicators[seriesIndex].Styles[lineIndex + 2].Widths[bar] = shortStop;
                            Indicators[seriesIndex].Styles[lineIndex + 3].Widths[bar] = shortTarget;
                            Indicators[seriesIndex].Styles[lineIndex + 5].Widths[bar] = -shortSize;
                            // The open short is marked at the bar's high against entryPrices[1] at
                            // signalBar: base 500, size 100, signal value 80 and high 81 give 400.
                            Indicators[seriesIndex].Styles[lineIndex + 4].Widths[bar] = Indicators[seriesIndex].Styles[lineIndex + 4].Widths[exitBar] + shortSize * (entryPrices[1][signalBar] - highs[bar]);

                            if (trailArmed)
                            {
                                barSeries[tradeIndex].Height = Bars[bar].Id;
                                barSeries[tradeIndex].Rate = Bars[bar].Heading;
                                barSeries[tradeIndex].Label = captionHigh.ToCharArray();
                                barSeries[tradeIndex].Status = (byte)captionHigh.Length;
                            }
                            else
                            {
                                barSeries[tradeIndex].Height = Bars[bar].Id;
                                barSeries[tradeIndex].Rate = Bars[bar].Heading;
                                barSeries[tradeIndex].Label = captionLow.ToCharArray();
                                barSeries[tradeIndex].Status = (byte)captionLow.Length;
                            }
                        }

                        // The target is checked before the stop here too; a bar lying wholly below
                        // the target fills at its Altitude.
                        if (lows[bar] <= shortTarget && Series[seriesIndex].Variant243H.Flag2 == 0)
                        {
                            if (highs[bar] < shortTarget)
                                shortTarget = Bars[bar].Altitude;

                            Indicators[seriesIndex].Styles[lineIndex + 4].Widths[bar] = Indicators[seriesIndex].Styles[lineIndex + 4].Widths[exitBar] + shortSize * (entryPrices[1][signalBar] - shortTarget);

                            exitPrice = shortTarget;
                            inShort = false;
                            exitBar = bar;
                            trailArmed = false;
                            
                            barSeries[tradeIndex].Height = Bars[bar].Id;
                            barSeries[tradeIndex].Rate = Bars[bar].Heading;
                            barSeries[tradeIndex].Label = captionOpen.ToCharArray();
                            barSeries[tradeIndex].Status = (byte)captionOpen.Length;

                            if (Series[seriesIndex].Variant243H.Retries == 0)
                            {
                                Indicators[seriesIndex].Styles[lineIndex + 1].Widths[bar] = shortTarget;
                                Indicators[seriesIndex].Styles[lineIndex + 2].Widths[bar] = 0;
                                trailLevel = 0;
                                shortStop = 0;
                                shortTarget = 0;
                                lossCount = 0;
                            }

                            if (Series[seriesIndex].Variant243H.IsStop == 1)
                            {
                                trailPending = true;
                            }
                        }
                        else
                        {
                            // The short stops out when the high reaches shortStop, or, with IsDay
                            // 1 and Flag2 0, when it reaches Variant243H.Low; the fill is booked
                            // at shortStop.
                            if (highs[bar] >= shortStop || Series[seriesIndex].Variant243H.IsDay == 1 && highs[bar] >= Series[seriesIndex].Variant243H.Low && Series[seriesIndex].Variant243H.Flag2 == 0)
                            {
                                Indicators[seriesIndex].Styles[lineIndex + 4].Widths[bar] = Indicators[seriesIndex].Styles[lineIndex + 4].Widths[exitBar] + shortSize * (entryPrices[1][signalBar] - shortStop);
                                inShort = false;
                                exitBar = bar;
                                trailArmed = false;
                                exitPrice = shortStop;
                                
                                barSeries[tradeIndex].Height = Bars[bar].Id;
                                barSeries[tradeIndex].Rate = Bars[bar].Heading;
                                barSeries[tradeIndex].Label = captionLow.ToCharArray();
                                barSeries[tradeIndex].Status = (byte)captionLow.Length;

                                if (Series[seriesIndex].Variant243H.Retries == 0)
                                {
                                    Indicators[seriesIndex].Styles[lineIndex + 1].Widths[bar] = shortStop;
                                    Indicators[seriesIndex].Styles[lineIndex + 2].Widths[bar] = 0;
                                    lossCount++;
                                    trailLevel = 0;
                                    shortStop = 0;
                                    shortTarget = 0;
                                }
                                if (Series[seriesIndex].Variant243H.IsStop == 1)
                                {
                                    trailPending = true;
                                }
                            }
                            else
                            {
                                // Unless IsIoc is 1, an up signal closes the short at this bar's
                                // entryPrices[0] value; the up-signal check below may then open a
                                // long on the same bar.
                                if (upSignal[bar] == 1 && Series[seriesIndex].Variant243H.IsIoc != 1)
                                {
                                    Indicators[seriesIndex].Styles[lineIndex + 4].Widths[bar] = Indicators[seriesIndex].Styles[lineIndex + 4].Widths[exitBar] + shortSize * (entryPrices[1][signalBar] - entryPrices[0][bar]);
                                    inShort = false;
                                    shortTarget = highs[bar];
                                    exitBar = bar;
                                    trailArmed = false;
                                    exitPrice = Bars[bar].Heading;
                                    
                                    barSeries[tradeIndex].Height = Bars[bar].Id;
                                    barSeries[tradeIndex].Rate = Bars[bar].Heading;
                                    barSeries[tradeIndex].Label = captionUp.ToCharArray();
                                    barSeries[tradeIndex].Status = (byte)captionUp.Length;

                                    if (Series[seriesIndex].Variant243H.Retries == 0)
                                    {
                                        Indicators[seriesIndex].Styles[lineIndex + 1].Widths[bar] = Bars[bar].Heading;
                                        Indicators[seriesIndex].Styles[lineIndex + 2].Widths[bar] = 0;
                                        trailLevel = 0;
                                        shortStop = 0;
                                        shortTarget = 0;
                                        lossCount = 0;
                                    }

                                    if (Series[seriesIndex].Variant243H.IsStop == 1)
                                    {
                                        trailPending = true;
                                    }
                                }
                            }
                        }

                        barHigh = Bars[bar].Longitude ;
                        barLow = Bars[bar].Latitude;

                        if (barSeries[tradeIndex].Left < barHigh)
                        {
                            barSeries[tradeIndex].Left = Bars[bar].Longitude;
                        }

                        if (barSeries[tradeIndex].Top > barLow)
                        {
                            barSeries[tradeIndex].Top = Bars[bar].Latitude;
                        }
                    }
                    else
                    {
                        // While flat, profit carries forward from the previous bar, so slot 4
                        // stays a continuous curve.
                        Indicators[seriesIndex].Styles[lineIndex + 4].Widths[bar] = Indicators[seriesIndex].Styles[lineIndex + 4].Widths[bar - 1];
                    }
                }

                // With IsFok 1, the run ends once lossCount equals Priority, and the loop writes
                // nothing for later bars. Priority 0 ends it on the first bar that reaches this
                // check, before any entry.
                if (Series[seriesIndex].Variant243H.IsFok == 1 && lossCount == Series[seriesIndex].Variant243H.Priority)
                {
                    break;
                }

                // A new long needs no open position. The long check comes first, so on a bar with
                // both signals the long wins and the short check sees inLong.
                if (!inLong && upSignal[bar] == 1 && !inShort)
                {
                    inLong = true;
                    inShort = false;
                    signalBar = bar;

                    // With Latency 0 the long is placed on the signal bar itself. Otherwise only
                    // the flag and signalBar are set here, and the levels come Latency bars later.
                    if (Series[seriesIndex].Variant243H.Latency == 0)
                    {
                        longTarget = entryPrices[1][bar] + Series[seriesIndex].Variant243H.Limit;
                        trailLevel = entryPrices[1][bar] + Series[seriesIndex].Variant243H.BidRate;
                        longStop = entryPrices[1][bar] - Series[seriesIndex].Variant243H.StopPrice;
                        
                        Indicators[seriesIndex].Styles[lineIndex + 1].Widths[bar] = entryPrices[1][bar];
                        Indicators[seriesIndex].Styles[lineIndex + 2].Widths[bar] = longStop;
                        Indicators[seriesIndex].Styles[lineIndex + 3].Widths[bar] = longTarget;

                        capital = Series[seriesIndex].Variant243H.Bid;

                        barWidth = Series[seriesIndex].Variant243H.Bid;

                        if (Series[seriesIndex].Variant243H.IsGtc == 1)
                        {
                            capital += Indicators[seriesIndex].Styles[lineIndex + 4].Widths[bar];
                        }
                        longSize = Convert.ToInt32(Math.Truncate(capital / Indicators[seriesIndex].Styles[lineIndex + 1].Widths[bar]));
                        longSize -= longSize % 5;
                        tradeIndex++;

                        Array.Resize(ref barSeries, tradeIndex + 1);

                        barSeries[tradeIndex].Sequence = tradeIndex + 1;
                        barSeries[tradeIndex].Kind = 0;
                        barSeries[tradeIndex].Ticks = longSize;
                        barSeries[tradeIndex].Scale = Bars[bar].Heading;
                        barSeries[tradeIndex].Width = Bars[bar].Id;
                        barSeries[tradeIndex].Left = Bars[bar].Longitude;
                        barSeries[tradeIndex].Top = Bars[bar].Latitude;

                        Indicators[seriesIndex].Styles[lineIndex + 5].Widths[bar] = longSize;
                        activationLevel = entryPrices[1][bar] + (entryPrices[1][bar] - longStop) * Series[seriesIndex].Variant243H.OfferRate;
                        trailArmed = false;
                        if (Series[seriesIndex].Variant243H.IsStop == 1)
                        {
                            trailPending = true;
                        }
                    }
                }

                // A down signal opens a short only while flat, which includes being flat after an
                // exit earlier on this bar.
                if (downSignal[bar] == 1 && !inShort && !inLong)
                {
                    inShort = true;
                    inLong = false;
                    signalBar = bar;

                    // The same placement as the delayed short branch, done on the signal bar when
                    // Latency is 0.
                    if (Series[seriesIndex].Variant243H.Latency == 0)
                    {
                        shortTarget = entryPrices[0][bar] - Series[seriesIndex].Variant243H.Limit;
                        trailLevel = entryPrices[0][bar] - Series[seriesIndex].Variant243H.BidRate;
                        shortStop = entryPrices[0][bar] + Series[seriesIndex].Variant243H.StopPrice;

                        Indicators[seriesIndex].Styles[lineIndex].Widths[bar] = entryPrices[0][bar];
                        Indicators[seriesIndex].Styles[lineIndex + 2].Widths[bar] = shortStop;
                        Indicators[seriesIndex].Styles[lineIndex + 3].Widths[bar] = shortTarget;

                        capital = Series[seriesIndex].Variant243H.Offer;
                        activationLevel = entryPrices[0][bar] - (shortStop - entryPrices[0][bar]) * Series[seriesIndex].Variant243H.OfferRate;

                        if (Series[seriesIndex].Variant243H.IsGtc == 1)
                        {
                            capital += Indicators[seriesIndex].Styles[lineIndex + 4].Widths[bar];
                        }

                        shortSize = Convert.ToInt32(Math.Truncate(capital / Indicators[seriesIndex].Styles[lineIndex].Widths[bar]));
                        shortSize -= shortSize % 5;
                        tradeIndex++;

                        Array.Resize(ref barSeries, tradeIndex + 1);

                        barSeries[tradeIndex].Sequence = tradeIndex + 1;
                        barSeries[tradeIndex].Kind = 1;
                        barSeries[tradeIndex].Ticks = shortSize;
                        barSeries[tradeIndex].Scale = Bars[bar].Heading;
                        barSeries[tradeIndex].Width = Bars[bar].Id;
                        barSeries[tradeIndex].Left = Bars[bar].Longitude;
                        barSeries[tradeIndex].Top = Bars[bar].Latitude;

                        Indicators[seriesIndex].Styles[lineIndex + 5].Widths[bar] = -shortSize;
                        trailArmed = false;
                        if (Series[seriesIndex].Variant243H.IsStop == 1)
                        {
                            trailPending = true;
                        }
                    }
                }
            }

            // A position still open after the loop is drawn on bar end - 1, with profit marked at
            // that bar's low for a long. end - 1 is used even when the loss limit ended the loop
            // earlier.
            if (inLong)
            {
                Indicators[seriesIndex].Styles[lineIndex].Widths[end - 1] = lows[end - 1];
                Indicators[seriesIndex].Styles[lineIndex + 2].Widths[end - 1] = shortStop;
                Indicators[seriesIndex].Styles[lineIndex + 3].Widths[end - 1] = longTarget;
                Indicators[seriesIndex].Styles[lineIndex + 5].Widths[end - 1] = longSize;
                Indicators[seriesIndex].Styles[lineIndex + 4].Widths[end - 1] = Indicators[seriesIndex].Styles[lineIndex + 4].Widths[exitBar] + longSize * (lows[end - 1] - entryPrices[0][signalBar]);
            }
            else
            {
                // An open short is drawn the same way, with slot 1 and profit taken from the last
                // bar's high.
                if (inShort)
                {
                    Indicators[seriesIndex].Styles[lineIndex + 1].Widths[end - 1] = highs[end - 1];
                    Indicators[seriesIndex].Styles[lineIndex + 2].Widths[end - 1] = shortStop;
                    Indicators[seriesIndex].Styles[lineIndex + 3].Widths[end - 1] = shortTarget;
                    Indicators[seriesIndex].Styles[lineIndex + 5].Widths[end - 1] = -shortSize;
                    Indicators[seriesIndex].Styles[lineIndex + 4].Widths[end - 1] = Indicators[seriesIndex].Styles[lineIndex + 4].Widths[exitBar] +  shortSize * (entryPrices[1][signalBar] - highs[end - 1]);
                }
            }
        }
    }
}
