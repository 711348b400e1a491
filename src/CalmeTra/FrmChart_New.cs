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
        void ComputeTradeSeries(int chartIndex, int firstLine, float[][] longSignals, float[][] longFilters, float[][] longExits,
                                    float[][] shortSignals, float[][] shortFilters, float[][] shortExits, float[][] stopLines,
                                    float[][] prices, float[] highs, float[] lows)
        {
            int longSignalCol = -1, longFilterCol = -1, longExitCol = -1, shortSignalCol = -1, shortFilterCol = -1, shortExitCol = -1;

            bool longSignal = false, inLong = false, longExitHit = false, breakEvenHit = false, stopHit = false, stopLineHit = false,
                trailActive = false, trailStarted = false, longJustEntered = false, shortJustEntered = false, targetHit = false,
                maxBarsHit = false, shortSignal = false, inShort = false, shortExitHit = false, shortStopLineHit = false,
                longBreakoutEntry = false, shortBreakoutEntry = false, pendingShortReverse = false, pendingLongReverse = false,
                repeatBar = false, deferredLong = false, deferredShort = false, longOpen = false, shortOpen = false,
                longSignalInShort = false, shortSignalInLong = false;

            int lastLongSignal = -1, lastShortSignal = -1, trade = -1, entryBar = -1, exitBar = -1,
                quantity = 0, lossStreak = 0, barsInTrade = 0;

            float stopPrice = 0, breakEvenPrice = 0, targetPrice = 0, trailTrigger, capital = 0, entryPrice = 0, equity = 0,
                slippage, commission = 0, trailDistance = 0, trailBase = 0, stopLineLevel = 0;

            barSeries = new LongRecord[0];

            string StrMode = "";

            #region Signal arrays: non-zero values are set to 1

            var drSet = Series[chartIndex].AdditionalDRSet;

            bool noLongSignals = longSignals == null;
            if (!noLongSignals) longSignalCol = NormalizeSignalColumn(longSignals, drSet.DR);

            bool noLongFilters = longFilters == null;
            if (!noLongFilters) longFilterCol = NormalizeSignalColumn(longFilters, drSet.UpMoveStop);

            bool noLongExits = longExits == null;
            if (!noLongExits) longExitCol = NormalizeSignalColumn(longExits, drSet.DnMoveStop);

            bool noLongStops = stopLines[0] == null;

            bool noShortSignals = shortSignals == null;
            if (!noShortSignals) shortSignalCol = NormalizeSignalColumn(shortSignals, drSet.UpNRG);

            bool noShortFilters = shortFilters == null;
            if (!noShortFilters) shortFilterCol = NormalizeSignalColumn(shortFilters, drSet.DnNRG);

            bool noShortExits = shortExits == null;
            if (!noShortExits) shortExitCol = NormalizeSignalColumn(shortExits, drSet.DnExit);

            bool noShortStops = stopLines[1] == null;

            #endregion

            int exitLine = firstLine, entryLine = firstLine + 1, stopLine = firstLine + 2, targetLine = firstLine + 3,
                equityLine = firstLine + 4, sizeLine = firstLine + 5, trailLine = firstLine + 6;

            for (int line = firstLine; line <= trailLine; line++)
                Indicators[chartIndex].Lines[line].Values = new float[prices[0].Length];

            float[] exitValues = Indicators[chartIndex].Lines[exitLine].Values;
            float[] entryValues = Indicators[chartIndex].Lines[entryLine].Values;
            float[] stopValues = Indicators[chartIndex].Lines[stopLine].Values;
            float[] targetValues = Indicators[chartIndex].Lines[targetLine].Values;
            float[] equityValues = Indicators[chartIndex].Lines[equityLine].Values;
            float[] sizeValues = Indicators[chartIndex].Lines[sizeLine].Values;
            float[] trailValues = Indicators[chartIndex].Lines[trailLine].Values;

            var set = Series[chartIndex].TradeSet;
            bool showPercent = set.ShowPercent == 1;
            float commissionPercent = set.CommissionPercent;

            int start = FNextRHSBarTick + set.StartOffset + 1;
            int end = Math.Abs(FNextRHSBarTick - set.EndOffset + 1);
            if (start < 0) start = 1;
            if (start > prices[0].Length) return;
            if (end > prices[0].Length) return;

            try
            {
                for (int bar = start; bar < end; bar++)
                {
                    if (!noLongStops && stopLines[0][bar] == 0) continue;
                    if (!noShortStops && stopLines[1][bar] == 0) continue;

                    #region Breakout of the last signal bar

                    if (set.UseBreakout == 1 && !longExitHit && lastLongSignal >= 0)
                    {
                        float level = prices[0][lastLongSignal];
                        float trigger = set.BreakoutInPoints == 1 ? level + set.BreakoutAmount : level + set.BreakoutAmount * level / 100f;
                        if (prices[0][bar] > trigger || level == 0)
                        {
                            lastLongSignal = bar;
                            if (!longOpen && !shortOpen)
                            {
                                longSignal = true;
                                longBreakoutEntry = true;
                            }
                        }
                    }

                    if (set.UseBreakout == 1 && !shortExitHit && lastShortSignal >= 0)
                    {
                        float level = prices[0][lastShortSignal];
                        float trigger = set.BreakoutInPoints == 1 ? level - set.BreakoutAmount : level - set.BreakoutAmount * level / 100f;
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

                    if (set.SkipSaturday == 1)
                    {
                        DateTime barDate;
                        if (FChartPeriod == 'D' || FChartPeriod == 'W' || FChartPeriod == 'Q' || FChartPeriod == 'M' || FChartPeriod == 'H' || FChartPeriod == 'Y')
                            barDate = DateTime.FromOADate(Bars[bar].BarTimes);
                        else
                            barDate = BaseDate.AddSeconds(Bars[bar].BarTimes);
                        if (barDate.DayOfWeek == DayOfWeek.Saturday) continue;
                    }

                    if (set.LimitLosses == 1 && lossStreak == set.MaxLosses) continue;

                    #region Long side

                    if (!noLongSignals)
                    {
                        if (longSignals[longSignalCol][bar] == 1)
                        {
                            longSignal = true;
                            lastLongSignal = bar;
                        }
                        if (longOpen && longSignal) shortSignalInLong = false;
                        if (shortOpen && longSignal) longSignalInShort = true;

                        if (exitBar > -1 && set.ReverseOnSignal == 1 && longSignal && exitBar == bar)
                        {
                            longSignal = false;
                            pendingLongReverse = true;
                            deferredLong = true;
                            deferredShort = false;
                        }
                        if (longSignal && set.ReverseOnSignal == 1 && (shortOpen || StrMode == EmbeddedStringTable.ReadString(9562)))
                        {
                            longSignal = false;
                            pendingLongReverse = true;
                            deferredLong = true;
                            deferredShort = false;
                        }
                        if (!longSignalInShort) pendingLongReverse = false;
                        if (!shortOpen && set.ReenterAfterReverse == 1 && pendingLongReverse)
                        {
                            longSignal = true;
                            pendingLongReverse = false;
                        }

                        // A long signal closes an open short position
                        if (longSignal && shortOpen)
                        {
                            exitBar = bar;
                            exitValues[exitBar] = prices[1][exitBar];
                            BookExit(quantity * (entryPrice - prices[1][exitBar]), capital, commission, showPercent, commissionPercent, equityValues, bar, ref equity);
                            barSeries[trade].Height = Bars[bar].BarTimes;
                            barSeries[trade].Rate = Bars[bar].closePrices;
                            SetTradeCaption(trade, captionUp);
                            barSeries[trade].Revision = bar;
                            barSeries[trade].Right = trailValues[bar];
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
                            longBreakoutEntry = false;
                            longJustEntered = true;
                            if (!noLongStops && set.StopMode == 0 && lows[bar] < stopLines[0][bar])
                            {
                                equityValues[bar] = equity - commission;
                                longSignal = false;
                                continue;
                            }
                            if (set.UseStartTime == 1 && FChartPeriod == '7' && !(shortOpen || longOpen)
                                && BaseDate.AddSeconds(Bars[bar].BarTimes).TimeOfDay <= BaseDate.AddSeconds(set.StartTime).TimeOfDay)
                            {
                                equityValues[bar] = equityValues[bar - 1];
                                longSignal = false;
                                continue;
                            }
                            if (set.UseEndTime == 1 && FChartPeriod == '7' && !(shortOpen || longOpen)
                                && BaseDate.AddSeconds(Bars[bar].BarTimes).TimeOfDay >= BaseDate.AddSeconds(set.EndTime).TimeOfDay)
                            {
                                equityValues[bar] = equityValues[bar - 1];
                                longSignal = false;
                                continue;
                            }

                            inLong = true;
                            longOpen = true;
                            entryBar = bar + set.EntryDelay;
                            if (set.UseSignalPrice == 1)
                            {
                                entryPrice = prices[0][entryBar];
                                slippage = entryPrice * set.SlippagePercent / 100f;
                                entryPrice += slippage;
                                if (entryPrice > Bars[entryBar].highPrices) entryPrice = Bars[entryBar].highPrices;
                            }
                            else entryPrice = Bars[entryBar].closePrices;

                            if (set.StopUnit == 0)
                            {
                                if (set.StopLoss != 0) stopPrice = entryPrice - set.StopLoss + set.StopOffset;
                                if (set.ProfitTarget != 0) targetPrice = entryPrice + set.ProfitTarget;
                            }
                            else
                            {
                                if (set.StopLoss != 0) stopPrice = entryPrice - set.StopLoss * entryPrice / 100f + set.StopOffset * entryPrice / 100f;
                                if (set.ProfitTarget != 0) targetPrice = entryPrice + set.ProfitTarget * entryPrice / 100f;
                            }

                            capital = set.LongCapital;
                            if (set.Compound == 1) capital += equity;
                            barWidth = set.LongCapital;
                            commission = capital * set.CommissionPercent / 100f;

                            if (set.RiskSizing == 1)
                            {
                                if (set.StopUnit == 0) quantity = Convert.ToInt32(Math.Truncate((double)(set.LongRisk / set.StopLoss)));
                                else quantity = Convert.ToInt32(Math.Truncate((double)(set.LongRisk / (set.StopLoss * entryPrice / 100f))));
                                if (set.LotSize != 1) quantity -= quantity % set.LotSize;
                            }
                            else if (set.FixedQuantity == 1) quantity = set.Quantity;
                            else
                            {
                                quantity = Convert.ToInt32(Math.Truncate((double)(capital / entryPrice)));
                                if (set.LotSize != 1) quantity -= quantity % set.LotSize;
                            }

                            entryValues[entryBar] = entryPrice;
                            stopValues[entryBar] = stopPrice;
                            targetValues[entryBar] = targetPrice;
                            sizeValues[entryBar] = quantity;
                            equityValues[entryBar] = equity - commission;
                            if (equity < 0) lossStreak++; else lossStreak = 0;

                            trade++;
                            Array.Resize(ref barSeries, trade + 1);
                            barSeries[trade].Sequence = trade + 1;
                            barSeries[trade].Kind = 0;
                            barSeries[trade].Ticks = quantity;
                            barSeries[trade].Scale = entryPrice;
                            barSeries[trade].Width = Bars[bar].BarTimes;
                            barSeries[trade].Left = Bars[bar].highPrices;
                            barSeries[trade].Top = Bars[bar].lowPrices;

                            if (!noLongStops && set.StopLoss != 0)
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
                            if (set.StopMode == 1)
                            {
                                trailValues[bar] = stopPrice;
                                barSeries[trade].Bottom = stopPrice;
                                barSeries[trade].Right = stopPrice;
                            }
                            barSeries[trade].Height = Bars[bar].BarTimes;
                            barSeries[trade].Rate = Bars[bar].closePrices;
                            SetTradeCaption(trade, captionDate);
                            barSeries[trade].Version = bar;
                            shortSignal = false;
                            inShort = false;
                            continue;
                        }

                        // Position held
                        if (longSignal && inLong)
                        {
                            if (trailActive)
                            {
                                stopPrice = trailBase + trailDistance * set.TrailFactor;
                                trailStarted = true;
                                trailActive = false;
                            }
                            if (set.TrailStep != 0 && breakEvenHit)
                            {
                                if (set.StopUnit == 0) stopPrice = breakEvenPrice - set.TrailStep;
                                else stopPrice = breakEvenPrice - set.TrailStep * breakEvenPrice / 100f;
                                if (stopPrice < stopValues[bar - 1]) stopPrice = stopValues[bar - 1];
                                breakEvenHit = false;
                            }
                            if (set.ProfitTarget != 0 && highs[bar] >= targetPrice)
                            {
                                exitBar = bar;
                                targetHit = true;
                            }
                            if (set.StopLoss != 0 && lows[bar] <= stopPrice && lows[bar] != 0)
                            {
                                exitBar = bar;
                                stopHit = true;
                            }

                            bool useStopLine = set.UseTrail == 1 && set.StopMode == 1 ? trailStarted : true;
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
                            if (!noLongExits && longExits[longExitCol][bar] == 1)
                            {
                                exitBar = bar + set.ExitDelay;
                                longExitHit = true;
                            }

                            if (!noLongStops && set.StopLoss != 0)
                            {
                                float maxDistance = set.StopUnit == 0 ? set.StopLoss : set.StopLoss * prices[0][entryBar] / 100f;
                                if (set.StopMode == 0) trailDistance = Math.Min(Math.Abs(prices[0][entryBar] - stopLines[0][entryBar]), maxDistance);
                                else trailDistance = maxDistance;
                            }
                            else if (noLongStops)
                                trailDistance = set.StopUnit == 0 ? set.StopLoss : set.StopLoss * prices[0][entryBar] / 100f;
                            else
                                trailDistance = prices[0][entryBar] - stopLines[0][entryBar];

                            if (set.UseTrail == 1)
                            {
                                trailTrigger = prices[0][entryBar] + trailDistance * set.TrailActivation;
                                trailTrigger = (float)Math.Round((double)trailTrigger, 2);
                                if (highs[bar] > trailTrigger)
                                {
                                    trailActive = true;
                                    if (!noLongStops && set.StopLoss != 0)
                                    {
                                        if (set.StopMode == 0) trailBase = Math.Max(stopValues[entryBar], stopLines[0][entryBar]);
                                        else trailBase = stopValues[entryBar];
                                    }
                                    else if (noLongStops) trailBase = stopValues[entryBar];
                                    else trailBase = stopLines[0][entryBar];
                                }
                            }

                            bool useBreakEven = set.UseTrail == 1 && set.TrailAfterBreakEven == 1 ? trailStarted : true;
                            if (useBreakEven && set.BreakEvenTrigger != 0)
                            {
                                if (set.StopUnit == 0) breakEvenPrice = prices[0][entryBar] + set.BreakEvenTrigger;
                                else breakEvenPrice = prices[0][entryBar] + set.BreakEvenTrigger * prices[0][entryBar] / 100f;
                                breakEvenPrice = (float)Math.Round((double)breakEvenPrice, 2);
                                if (highs[bar] >= breakEvenPrice)
                                {
                                    breakEvenPrice = highs[bar];
                                    breakEvenHit = true;
                                }
                            }
                            if (longJustEntered && trailActive && breakEvenHit)
                            {
                                trailActive = true;
                                breakEvenHit = false;
                                longJustEntered = false;
                            }

                            float profit = quantity * (lows[bar] - entryPrice);
                            stopPrice += set.StopOffset;
                            if (stopPrice < stopValues[bar - 1]) stopPrice = stopValues[bar - 1];
                            stopValues[bar] = stopPrice;
                            targetValues[bar] = targetPrice;
                            sizeValues[bar] = quantity;
                            if (showPercent) equityValues[bar] = profit / capital * 100f - commissionPercent;
                            else equityValues[bar] = profit + equity - commission;

                            barsInTrade++;
                            if (barsInTrade >= set.MaxBars) maxBarsHit = true;

                            if (!noLongStops && set.StopLoss != 0) trailValues[bar] = stopPrice > stopLineLevel ? stopPrice : stopLineLevel;
                            else if (noLongStops) trailValues[bar] = stopPrice;
                            else trailValues[bar] = stopLineLevel;

                            if (set.UseExitTime == 1 && FChartPeriod == '7'
                                && BaseDate.AddSeconds(Bars[bar].BarTimes).TimeOfDay >= BaseDate.AddSeconds(set.ExitTime).TimeOfDay)
                            {
                                exitBar = bar + set.ExitDelay;
                                longExitHit = true;
                            }
                        }

                        if (bar <= LastVisibleRecord) RefreshOpenTrade(trade, bar, trailValues);

                        // Profit target reached
                        if (targetHit)
                        {
                            if (set.TargetFill == 2)
                            {
                                exitValues[exitBar] = Bars[exitBar].closePrices;
                                BookExit(quantity * (Bars[exitBar].closePrices - entryPrice), capital, commission, showPercent, commissionPercent, equityValues, bar, ref equity);
                                barSeries[trade].Height = Bars[bar].BarTimes;
                                barSeries[trade].Rate = Bars[exitBar].closePrices;
                                barSeries[trade].Right = trailValues[bar];
                            }
                            else
                            {
                                exitValues[exitBar] = targetPrice;
                                BookExit(quantity * (targetPrice - entryPrice), capital, commission, showPercent, commissionPercent, equityValues, bar, ref equity);
                                barSeries[trade].Height = Bars[bar].BarTimes;
                                barSeries[trade].Rate = targetPrice;
                            }
                            SetTradeCaption(trade, captionOpen);
                            barSeries[trade].Revision = bar;
                            barSeries[trade].Right = trailValues[bar];
                            targetPrice = 0; stopLineLevel = 0;
                            longSignal = false; inLong = false; targetHit = false; trailStarted = false; trailActive = false;
                            stopHit = false; stopLineHit = false; longExitHit = false; breakEvenHit = false;
                            shortSignal = false; inShort = false; maxBarsHit = false; barsInTrade = 0; longOpen = false;
                            StrMode = EmbeddedStringTable.ReadString(9583);
                            trailDistance = 0;
                            if (deferredShort) lastLongSignal = -1; else lastShortSignal = -1;
                            deferredShort = false;
                        }

                        // Stop reached
                        if (stopHit)
                        {
                            if (set.StopFill == 2)
                            {
                                exitValues[exitBar] = Bars[exitBar].closePrices;
                                BookExit(quantity * (Bars[exitBar].closePrices - entryPrice), capital, commission, showPercent, commissionPercent, equityValues, bar, ref equity);
                                barSeries[trade].Height = Bars[bar].BarTimes;
                                barSeries[trade].Rate = Bars[exitBar].closePrices;
                            }
                            else
                            {
                                exitValues[exitBar] = stopPrice;
                                BookExit(quantity * (stopPrice - entryPrice), capital, commission, showPercent, commissionPercent, equityValues, bar, ref equity);
                                barSeries[trade].Height = Bars[bar].BarTimes;
                                barSeries[trade].Rate = stopPrice;
                            }
                            barSeries[trade].Revision = bar;
                            barSeries[trade].Right = trailValues[bar];
                            if (breakEvenHit)
                            {
                                barSeries[trade].Height = Bars[bar].BarTimes;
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
                            if (set.StopFill == 2)
                            {
                                exitValues[exitBar] = Bars[exitBar].closePrices;
                                BookExit(quantity * (Bars[exitBar].closePrices - entryPrice), capital, commission, showPercent, commissionPercent, equityValues, bar, ref equity);
                                barSeries[trade].Height = Bars[bar].BarTimes;
                                barSeries[trade].Rate = Bars[exitBar].closePrices;
                            }
                            else
                            {
                                exitValues[exitBar] = stopLines[0][exitBar];
                                BookExit(quantity * (stopLines[0][bar] - entryPrice), capital, commission, showPercent, commissionPercent, equityValues, bar, ref equity);
                                barSeries[trade].Height = Bars[bar].BarTimes;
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
                            exitValues[exitBar] = prices[1][exitBar];
                            slippage = prices[1][exitBar] * set.SlippagePercent / 100f;
                            prices[1][exitBar] += slippage;
                            if (prices[1][exitBar] > Bars[exitBar].highPrices) prices[1][exitBar] = Bars[exitBar].highPrices;
                            BookExit(quantity * (prices[1][exitBar] - entryPrice), capital, commission, showPercent, commissionPercent, equityValues, bar, ref equity);
                            barSeries[trade].Height = Bars[bar].BarTimes;
                            barSeries[trade].Rate = Bars[bar].closePrices;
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
                            exitValues[exitBar] = prices[1][exitBar];
                            slippage = prices[1][exitBar] * set.SlippagePercent / 100f;
                            prices[1][exitBar] += slippage;
                            if (prices[1][exitBar] > Bars[exitBar].highPrices) prices[1][exitBar] = Bars[exitBar].highPrices;
                            BookExit(quantity * (prices[1][exitBar] - entryPrice), capital, commission, showPercent, commissionPercent, equityValues, bar, ref equity);
                            barSeries[trade].Height = Bars[bar].BarTimes;
                            barSeries[trade].Rate = Bars[bar].closePrices;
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

                        if (trade > -1) TrackTradeRange(trade, bar);
                    }

                    #endregion

                    #region Short side

                    if (!noShortSignals)
                    {
                        if (shortSignals[shortSignalCol][bar] == 1)
                        {
                            shortSignal = true;
                            lastShortSignal = bar;
                        }
                        if (longOpen && shortSignal) shortSignalInLong = true;
                        if (shortOpen && shortSignal) longSignalInShort = false;

                        if (exitBar > -1 && set.ReverseOnSignal == 1 && shortSignal && exitBar == bar)
                        {
                            shortSignal = false;
                            pendingShortReverse = true;
                            deferredShort = true;
                            deferredLong = false;
                        }
                        if (shortSignal && set.ReverseOnSignal == 1 && (longOpen || StrMode == EmbeddedStringTable.ReadString(9632)))
                        {
                            shortSignal = false;
                            pendingShortReverse = true;
                            deferredShort = true;
                            deferredLong = false;
                        }
                        if (!shortSignalInLong) pendingShortReverse = false;
                        if (!longOpen && set.ReenterAfterReverse == 1 && pendingShortReverse)
                        {
                            shortSignal = true;
                            pendingShortReverse = false;
                        }

                        // A short signal closes an open long position
                        if (shortSignal && longOpen)
                        {
                            exitBar = bar;
                            exitValues[exitBar] = prices[1][exitBar];
                            BookExit(quantity * (prices[1][exitBar] - entryPrice), capital, commission, showPercent, commissionPercent, equityValues, bar, ref equity);
                            barSeries[trade].Height = Bars[bar].BarTimes;
                            barSeries[trade].Rate = Bars[bar].closePrices;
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
                            shortBreakoutEntry = false;
                            shortJustEntered = true;
                            if (!noShortStops && set.StopMode == 0 && lows[bar] > stopLines[1][bar])
                            {
                                equityValues[bar] = equity - commission;
                                shortSignal = false;
                                continue;
                            }
                            if (set.UseStartTime == 1 && FChartPeriod == '7' && !(shortOpen || longOpen)
                                && BaseDate.AddSeconds(Bars[bar].BarTimes).TimeOfDay <= BaseDate.AddSeconds(set.StartTime).TimeOfDay)
                            {
                                equityValues[bar] = equityValues[bar - 1];
                                shortSignal = false;
                                continue;
                            }
                            if (set.UseEndTime == 1 && FChartPeriod == '7' && !(shortOpen || longOpen)
                                && BaseDate.AddSeconds(Bars[bar].BarTimes).TimeOfDay >= BaseDate.AddSeconds(set.EndTime).TimeOfDay)
                            {
                                equityValues[bar] = equityValues[bar - 1];
                                shortSignal = false;
                                continue;
                            }

                            inShort = true;
                            shortOpen = true;
                            entryBar = bar + set.EntryDelay;
                            if (set.UseSignalPrice == 1)
                            {
                                entryPrice = prices[0][entryBar];
                                slippage = entryPrice * set.SlippagePercent / 100f;
                                entryPrice -= slippage;
                                if (entryPrice < Bars[entryBar].lowPrices) entryPrice = Bars[entryBar].lowPrices;
                            }
                            else entryPrice = Bars[entryBar].closePrices;

                            if (set.StopUnit == 0)
                            {
                                if (set.StopLoss != 0) stopPrice = entryPrice + set.StopLoss + set.StopOffset;
                                if (set.ProfitTarget != 0) targetPrice = entryPrice - set.ProfitTarget;
                            }
                            else
                            {
                                if (set.StopLoss != 0) stopPrice = entryPrice + set.StopLoss * entryPrice / 100f + set.StopOffset * entryPrice / 100f;
                                if (set.ProfitTarget != 0) targetPrice = entryPrice - set.ProfitTarget * entryPrice / 100f;
                            }

                            capital = set.ShortCapital;
                            if (set.Compound == 1) capital += equity;
                            commission = capital * set.CommissionPercent / 100f;

                            if (set.RiskSizing == 1)
                            {
                                if (set.StopUnit == 0) quantity = Convert.ToInt32(Math.Truncate((double)(set.ShortRisk / set.StopLoss)));
                                else quantity = Convert.ToInt32(Math.Truncate((double)(set.ShortRisk / (set.StopLoss * entryPrice / 100f))));
                                if (set.LotSize != 1) quantity -= quantity % set.LotSize;
                            }
                            else if (set.FixedQuantity == 1) quantity = set.Quantity;
                            else
                            {
                                quantity = Convert.ToInt32(Math.Truncate((double)(capital / entryPrice)));
                                if (set.LotSize != 1) quantity -= quantity % set.LotSize;
                            }

                            entryValues[entryBar] = entryPrice;
                            if (set.StopLoss != 0) stopValues[entryBar] = stopPrice;
                            if (set.ProfitTarget != 0) targetValues[entryBar] = targetPrice;
                            sizeValues[entryBar] = quantity;
                            equityValues[entryBar] = equity - commission;
                            if (equity < 0) lossStreak++; else lossStreak = 0;

                            trade++;
                            Array.Resize(ref barSeries, trade + 1);
                            barSeries[trade].Sequence = trade + 1;
                            barSeries[trade].Kind = 1;
                            barSeries[trade].Ticks = quantity;
                            barSeries[trade].Scale = entryPrice;
                            barSeries[trade].Width = Bars[bar].BarTimes;
                            barSeries[trade].Left = Bars[bar].highPrices;
                            barSeries[trade].Top = Bars[bar].lowPrices;

                            if (!noShortStops && set.StopLoss != 0)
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
                            if (set.StopMode == 1)
                            {
                                trailValues[bar] = stopPrice;
                                barSeries[trade].Bottom = stopPrice;
                                barSeries[trade].Right = stopPrice;
                            }
                            barSeries[trade].Height = Bars[bar].BarTimes;
                            barSeries[trade].Rate = Bars[bar].closePrices;
                            SetTradeCaption(trade, captionDate);
                            barSeries[trade].Version = bar;
                            longSignal = false;
                            inLong = false;
                            longOpen = false;
                            continue;
                        }

                        // Position held
                        if (shortSignal && inShort)
                        {
                            if (trailActive)
                            {
                                stopPrice = trailBase - trailDistance * set.TrailFactor;
                                trailStarted = true;
                                trailActive = false;
                            }
                            if (set.TrailStep != 0 && breakEvenHit)
                            {
                                if (set.StopUnit == 0) stopPrice = breakEvenPrice + set.TrailStep;
                                else stopPrice = breakEvenPrice + set.TrailStep * breakEvenPrice / 100f;
                                if (stopPrice > stopValues[bar - 1]) stopPrice = stopValues[bar - 1];
                                breakEvenHit = false;
                            }
                            if (set.ProfitTarget != 0 && lows[bar] <= targetPrice)
                            {
                                exitBar = bar;
                                targetHit = true;
                            }
                            if (set.StopLoss != 0 && highs[bar] >= stopPrice)
                            {
                                exitBar = bar;
                                stopHit = true;
                            }

                            bool useStopLine = set.UseTrail == 1 && set.StopMode == 1 ? trailStarted : true;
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
                                exitBar = bar + set.ExitDelay;
                                shortExitHit = true;
                            }

                            if (!noShortStops && set.StopLoss != 0)
                            {
                                float maxDistance = set.StopUnit == 0 ? set.StopLoss : set.StopLoss * prices[0][entryBar] / 100f;
                                if (set.StopMode == 0) trailDistance = Math.Min(Math.Abs(prices[0][entryBar] - stopLines[1][entryBar]), maxDistance);
                                else trailDistance = maxDistance;
                            }
                            else if (noShortStops)
                                trailDistance = set.StopUnit == 0 ? set.StopLoss : set.StopLoss * prices[0][entryBar] / 100f;
                            else
                                trailDistance = prices[0][entryBar] - stopLines[1][entryBar];

                            if (set.UseTrail == 1)
                            {
                                trailTrigger = prices[0][entryBar] - trailDistance * set.TrailActivation;
                                trailTrigger = (float)Math.Round((double)trailTrigger, 2);
                                if (lows[bar] < trailTrigger)
                                {
                                    trailActive = true;
                                    if (!noShortStops && set.StopLoss != 0)
                                    {
                                        if (set.StopMode == 0) trailBase = Math.Min(stopValues[entryBar], stopLines[1][entryBar]);
                                        else trailBase = stopValues[entryBar];
                                    }
                                    else if (noShortStops) trailBase = stopValues[entryBar];
                                    else trailBase = stopLines[1][entryBar];
                                }
                            }

                            bool useBreakEven = set.UseTrail == 1 && set.TrailAfterBreakEven == 1 ? trailStarted : true;
                            if (useBreakEven && set.BreakEvenTrigger != 0)
                            {
                                if (set.StopUnit == 0) breakEvenPrice = prices[0][entryBar] - set.BreakEvenTrigger;
                                else breakEvenPrice = prices[0][entryBar] - set.BreakEvenTrigger * prices[0][entryBar] / 100f;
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

                            float profit = quantity * (entryPrice - highs[bar]);
                            stopPrice += set.StopOffset;
                            if (stopPrice > stopValues[bar - 1]) stopPrice = stopValues[bar - 1];
                            stopValues[bar] = stopPrice;
                            targetValues[bar] = targetPrice;
                            sizeValues[bar] = -quantity;
                            if (showPercent) equityValues[bar] = profit / capital * 100f - commissionPercent;
                            else equityValues[bar] = profit + equity - commission;

                            barsInTrade++;
                            if (barsInTrade >= set.MaxBars) maxBarsHit = true;

                            if (!noShortStops && set.StopLoss != 0)
                            {
                                trailValues[bar] = stopPrice < stopLineLevel ? stopPrice : stopLineLevel;
                                if (stopLineLevel == 0) trailValues[bar] = stopPrice;
                            }
                            else if (noShortStops) trailValues[bar] = stopPrice;
                            else trailValues[bar] = stopLineLevel;

                            if (set.UseExitTime == 1 && FChartPeriod == '7'
                                && BaseDate.AddSeconds(Bars[bar].BarTimes).TimeOfDay >= BaseDate.AddSeconds(set.ExitTime).TimeOfDay)
                            {
                                exitBar = bar + set.ExitDelay;
                                shortExitHit = true;
                            }
                        }

                        if (bar <= LastVisibleRecord) RefreshOpenTrade(trade, bar, trailValues);

                        // Profit target reached
                        if (targetHit)
                        {
                            if (set.StopFill == 2)
                            {
                                exitValues[exitBar] = Bars[exitBar].closePrices;
                                BookExit(quantity * (entryPrice - Bars[exitBar].closePrices), capital, commission, showPercent, commissionPercent, equityValues, bar, ref equity);
                                barSeries[trade].Height = Bars[bar].BarTimes;
                                barSeries[trade].Rate = Bars[exitBar].closePrices;
                            }
                            else
                            {
                                exitValues[exitBar] = targetPrice;
                                BookExit(quantity * (entryPrice - targetPrice), capital, commission, showPercent, commissionPercent, equityValues, bar, ref equity);
                                barSeries[trade].Height = Bars[bar].BarTimes;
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
                            if (!shortOpen && set.ReenterAfterReverse == 1 && pendingLongReverse) repeatBar = true;
                        }

                        // Stop reached
                        if (stopHit)
                        {
                            if (set.TargetFill == 2)
                            {
                                exitValues[exitBar] = Bars[exitBar].closePrices;
                                BookExit(quantity * (entryPrice - Bars[exitBar].closePrices), capital, commission, showPercent, commissionPercent, equityValues, bar, ref equity);
                                barSeries[trade].Height = Bars[bar].BarTimes;
                                barSeries[trade].Rate = Bars[exitBar].closePrices;
                            }
                            else
                            {
                                exitValues[exitBar] = stopPrice;
                                BookExit(quantity * (entryPrice - stopPrice), capital, commission, showPercent, commissionPercent, equityValues, bar, ref equity);
                                barSeries[trade].Height = Bars[bar].BarTimes;
                                barSeries[trade].Rate = stopPrice;
                            }
                            if (breakEvenHit)
                            {
                                barSeries[trade].Height = Bars[bar].BarTimes;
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
                            if (!shortOpen && set.ReenterAfterReverse == 1 && pendingLongReverse) repeatBar = true;
                        }

                        // Stop line reached
                        if (shortStopLineHit)
                        {
                            if (set.TargetFill == 2)
                            {
                                exitValues[exitBar] = Bars[exitBar].closePrices;
                                BookExit(quantity * (entryPrice - Bars[exitBar].closePrices), capital, commission, showPercent, commissionPercent, equityValues, bar, ref equity);
                                barSeries[trade].Height = Bars[bar].BarTimes;
                                barSeries[trade].Rate = Bars[exitBar].closePrices;
                            }
                            else
                            {
                                exitValues[exitBar] = stopLines[1][exitBar];
                                BookExit(quantity * (entryPrice - stopLines[1][exitBar]), capital, commission, showPercent, commissionPercent, equityValues, bar, ref equity);
                                barSeries[trade].Height = Bars[bar].BarTimes;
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
                            if (!shortOpen && set.ReenterAfterReverse == 1 && pendingLongReverse) repeatBar = true;
                        }

                        // Exit signal
                        if (shortExitHit)
                        {
                            exitValues[exitBar] = prices[1][exitBar];
                            slippage = prices[1][exitBar] * set.SlippagePercent / 100f;
                            prices[1][exitBar] -= slippage;
                            if (prices[1][exitBar] < Bars[exitBar].lowPrices) prices[1][exitBar] = Bars[exitBar].lowPrices;
                            BookExit(quantity * (entryPrice - prices[1][exitBar]), capital, commission, showPercent, commissionPercent, equityValues, bar, ref equity);
                            barSeries[trade].Height = Bars[bar].BarTimes;
                            barSeries[trade].Rate = Bars[bar].closePrices;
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
                            exitValues[exitBar] = prices[1][exitBar];
                            slippage = prices[1][exitBar] * set.SlippagePercent / 100f;
                            prices[1][exitBar] -= slippage;
                            if (prices[1][exitBar] < Bars[exitBar].lowPrices) prices[1][exitBar] = Bars[exitBar].lowPrices;
                            BookExit(quantity * (entryPrice - prices[1][exitBar]), capital, commission, showPercent, commissionPercent, equityValues, bar, ref equity);
                            barSeries[trade].Height = Bars[bar].BarTimes;
                            barSeries[trade].Rate = Bars[bar].closePrices;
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

                        if (trade > -1) TrackTradeRange(trade, bar);
                    }

                    #endregion

                    if (!longSignal && !shortSignal)
                    {
                        if (showPercent) equityValues[bar] = 0;
                        else equityValues[bar] = equity;
                    }

                    if (repeatBar)
                    {
                        bar--;
                        repeatBar = false;
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorLogger.LogError(ex);
            }
        }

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

        void SetTradeCaption(int trade, string caption)
        {
            barSeries[trade].Label = caption.ToCharArray();
            barSeries[trade].Status = (byte)caption.Length;
        }

        void TrackTradeRange(int trade, int bar)
        {
            float barHigh = Bars[bar].highPrices;
            float barLow = Bars[bar].lowPrices;
            if (barSeries[trade].Left < barHigh) barSeries[trade].Left = Bars[bar].highPrices;
            if (barSeries[trade].Top > barLow) barSeries[trade].Top = Bars[bar].lowPrices;
        }

        void RefreshOpenTrade(int trade, int bar, float[] trailValues)
        {
            if (trade == -1) return;
            if (new string(barSeries[trade].Label, 0, barSeries[trade].Status) != captionDate) return;
            barSeries[trade].Height = Bars[bar].BarTimes;
            barSeries[trade].Rate = Bars[bar].closePrices;
            barSeries[trade].Right = trailValues[bar];
            barSeries[trade].Revision = bar;
            if (Bars[bar].BarTimes == 0) barSeries[trade].Height = Bars[bar - 1].BarTimes;
            if (Bars[bar].closePrices == 0) barSeries[trade].Rate = Bars[bar - 1].closePrices;
        }
        #endregion
    }
}
