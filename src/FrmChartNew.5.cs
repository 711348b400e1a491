using System;
using System.Windows.Forms;
using ColorPickerUi;
using WeifenLuo.WinFormsUI.Docking;

namespace CalmeTra
{
    public partial class FrmChartNew : Form
    {
        private void BuildChartSeries(int seriesIndex, int lineIndex, float[][] upSignals, float[][] downSignals, float[][] entryPrices, float[] highs, float[] lows)
        {
            bool inLong = false;
            bool inShort = false;
            bool trailArmed = false;
            float longTarget = 0;
            float shortTarget = 0;
            float shortStop = 0;
            float longStop = 0;
            float trailLevel = 0;
            float activationLevel = 0;
            float capital;
            float exitPrice = 0;
            int tradeIndex = -1;
            float barHigh =0 , barLow = 0;
            int signalBar = -1;
            int exitBar = 0;
            int start, end;
            int lossCount = 0;
            float[] upSignal = null;
            float[] downSignal = null;
            bool trailPending = false;
            barSeries = new LongRecord[0];
            Indicators[seriesIndex].Lines[lineIndex].Values = new float[entryPrices[0].Length];
            Indicators[seriesIndex].Lines[lineIndex + 1].Values = new float[entryPrices[0].Length];
            Indicators[seriesIndex].Lines[lineIndex + 2].Values = new float[entryPrices[0].Length];
            Indicators[seriesIndex].Lines[lineIndex + 3].Values = new float[entryPrices[0].Length];
            Indicators[seriesIndex].Lines[lineIndex + 4].Values = new float[entryPrices[0].Length];
            Indicators[seriesIndex].Lines[lineIndex + 5].Values = new float[entryPrices[0].Length];
            int longSize, shortSize, bar;
            if (Series[seriesIndex].Signals.UpSource == 0)
                upSignal = upSignals[0];
            else
                if (Series[seriesIndex].Signals.UpSource == 1)
                    upSignal = upSignals[1];

            if (Series[seriesIndex].Signals.DownSource == 0)
                downSignal = downSignals[0];
            else
                if (Series[seriesIndex].Signals.DownSource == 1)
                    downSignal = downSignals[1];

            longSize = 0;
            shortSize = 0;
            start = FNextRHSBarTick + Series[seriesIndex].Settings.StartOffset + 1;
            end = FNextRHSBarTick - Series[seriesIndex].Settings.EndOffset + 1;
            
            if (start < 0)
                start = 1;
            if (end < 0)
                return;
            
            if (start > entryPrices[0].Length)
                return;
            if (end > entryPrices[0].Length)
                return;

            if (Series[seriesIndex].Settings.UseTrailActivation == 1)
            {
                trailPending = true;
            }

            for (bar = start; bar < end; bar++)
            {
                if (inLong)
                {
                    if (bar - exitBar == Series[seriesIndex].Settings.HoldBars)
                    {
                        Indicators[seriesIndex].Lines[lineIndex].Values[bar] = exitPrice;
                        Indicators[seriesIndex].Lines[lineIndex + 2].Values[bar] = 0;
                        trailLevel = 0;
                        longStop = 0;
                        longTarget = 0;
                        lossCount++;
                        trailArmed = false;
                    }
                    else if (bar - signalBar == Series[seriesIndex].Settings.EntryDelay)
                    {
                        longTarget = entryPrices[1][bar] + Series[seriesIndex].Settings.TakeProfit;
                        trailLevel = entryPrices[1][bar] + Series[seriesIndex].Settings.TrailStart;
                        longStop = entryPrices[1][bar] - Series[seriesIndex].Settings.StopLoss;
                        Indicators[seriesIndex].Lines[lineIndex + 1].Values[bar] = entryPrices[1][bar];
                        Indicators[seriesIndex].Lines[lineIndex + 2].Values[bar] = longStop;
                        Indicators[seriesIndex].Lines[lineIndex + 3].Values[bar] = longTarget;

                        capital = Series[seriesIndex].Settings.LongCapital;
                        if(Series[seriesIndex].Settings.Reinvest == 1)
                        {
                            capital += Indicators[seriesIndex].Lines[lineIndex + 4].Values[bar];
                        }
                        longSize = Convert.ToInt32(Math.Truncate(capital / Indicators[seriesIndex].Lines[lineIndex + 1].Values[bar]));
                        longSize -= longSize % 5;
                        Indicators[seriesIndex].Lines[lineIndex + 5].Values[bar] = longSize;

                        activationLevel = entryPrices[1][bar] + (entryPrices[1][bar] - shortStop) * Series[seriesIndex].Settings.ActivationRatio;
                        trailArmed = false;
                        if (Series[seriesIndex].Settings.UseTrailActivation == 1)
                        {
                            trailPending = true;
                        }
                        continue;
                    }

                    if (trailArmed && Series[seriesIndex].Settings.TrailMode == 1 && !trailPending || trailArmed && Series[seriesIndex].Settings.TrailMode == 0)
                    {
                        Indicators[seriesIndex].Lines[lineIndex + 2].Values[bar] = highs[bar - 1] - Series[seriesIndex].Settings.TrailStep;
                        trailLevel = highs[bar - 1];
                        longStop = Indicators[seriesIndex].Lines[lineIndex + 2].Values[bar];
                        trailArmed = false;
                    }

                    if (highs[bar] >= trailLevel && Series[seriesIndex].Settings.ExitMode == 0 && Series[seriesIndex].Settings.TrailMode == 1 && !trailPending || highs[bar] >= trailLevel && Series[seriesIndex].Settings.ExitMode == 0 && Series[seriesIndex].Settings.TrailMode == 0)
                    {
                        trailArmed = true;
                    }

                    if (trailPending && Bars[bar].Close > activationLevel)
                    {
                        trailPending = false;
                        longStop += (Indicators[seriesIndex].Lines[lineIndex + 1].Values[signalBar] - longStop) * Series[seriesIndex].Settings.TrailFactor;
                    }

                    if (longStop != 0)
                    {
                        Indicators[seriesIndex].Lines[lineIndex + 2].Values[bar] = longStop;
                        Indicators[seriesIndex].Lines[lineIndex + 3].Values[bar] = longTarget;
                        Indicators[seriesIndex].Lines[lineIndex + 5].Values[bar] = longSize;
                        Indicators[seriesIndex].Lines[lineIndex + 4].Values[bar] = Indicators[seriesIndex].Lines[lineIndex + 4].Values[exitBar] + longSize * (lows[bar] - entryPrices[0][signalBar]);

                        if (trailArmed)
                        {
                            barSeries[tradeIndex].Height = Bars[bar].Time;
                            barSeries[tradeIndex].Rate = Bars[bar].Close;
                            barSeries[tradeIndex].Label = captionHigh.ToCharArray();
                            barSeries[tradeIndex].Status = (byte)captionHigh.Length;
                        }
                        else
                        {
                            barSeries[tradeIndex].Height = Bars[bar].Time;
                            barSeries[tradeIndex].Rate = Bars[bar].Close;
                            barSeries[tradeIndex].Label = captionLow.ToCharArray();
                            barSeries[tradeIndex].Status = (byte)captionLow.Length;
                        }
                    }

                    if (highs[bar] >= longTarget && Series[seriesIndex].Settings.ExitMode == 0)
                    {
                        if (lows[bar] > longTarget)
                            longTarget = Bars[bar].Open;

                        Indicators[seriesIndex].Lines[lineIndex + 4].Values[bar] = Indicators[seriesIndex].Lines[lineIndex + 4].Values[exitBar] + longSize * (longTarget - entryPrices[0][signalBar]);

                        inLong = false;
                        exitBar = bar;
                        exitPrice = longTarget;
                        
                        barSeries[tradeIndex].Height = Bars[bar].Time;
                        barSeries[tradeIndex].Rate = Bars[bar].Close;
                        barSeries[tradeIndex].Label = captionOpen.ToCharArray();
                        barSeries[tradeIndex].Status = (byte)captionOpen.Length;

                        if (Series[seriesIndex].Settings.HoldBars == 0)
                        {
                            Indicators[seriesIndex].Lines[lineIndex].Values[bar] = longTarget;
                            Indicators[seriesIndex].Lines[lineIndex + 2].Values[bar] = 0;
                            trailLevel = 0;
                            longStop = 0;
                            longTarget = 0;
                            trailArmed = false;
                            lossCount = 0;
                        }

                        if (Series[seriesIndex].Settings.UseTrailActivation == 1)
                        {
                            trailPending = true;
                        }
                    }
                    else
                    {
                        if (lows[bar] <= longStop || Series[seriesIndex].Settings.UseFixedStop == 1 && lows[bar] <= Series[seriesIndex].Settings.LongFixedStop && Series[seriesIndex].Settings.ExitMode == 0)
                        {
                            Indicators[seriesIndex].Lines[lineIndex + 4].Values[bar] = Indicators[seriesIndex].Lines[lineIndex + 4].Values[exitBar] + longSize * (longStop - entryPrices[0][signalBar]);

                            inLong = false;
                            longTarget = lows[bar];
                            exitBar = bar;
                            exitPrice = longStop;
                            
                            barSeries[tradeIndex].Height = Bars[bar].Time;
                            barSeries[tradeIndex].Rate = Bars[bar].Close;
                            barSeries[tradeIndex].Label = captionLow.ToCharArray();
                            barSeries[tradeIndex].Status = (byte)captionLow.Length;

                            if (Series[seriesIndex].Settings.HoldBars == 0)
                            {
                                Indicators[seriesIndex].Lines[lineIndex].Values[bar] = longStop;
                                Indicators[seriesIndex].Lines[lineIndex + 2].Values[bar] = 0;
                                trailLevel = 0;
                                longStop = 0;
                                longTarget = 0;
                                trailArmed = false;
                                lossCount++;
                            }

                            if (Series[seriesIndex].Settings.UseTrailActivation == 1)
                            {
                                trailPending = true;
                            }
                        }
                        else
                        {
                            if (downSignal[bar] == 1 && Series[seriesIndex].Settings.IgnoreOppositeSignal != 1)
                            {
                                Indicators[seriesIndex].Lines[lineIndex + 4].Values[bar] = Indicators[seriesIndex].Lines[lineIndex + 4].Values[exitBar] + longSize * (entryPrices[1][bar] - entryPrices[0][signalBar]);
                                inLong = false;
                                exitBar = bar;
                                exitPrice = Bars[bar].Close;

                                barSeries[tradeIndex].Height = Bars[bar].Time;
                                barSeries[tradeIndex].Rate = Bars[bar].Close;
                                barSeries[tradeIndex].Label = captionDown.ToCharArray();
                                barSeries[tradeIndex].Status = (byte)captionDown.Length;

                                if (Series[seriesIndex].Settings.HoldBars == 0)
                                {
                                    Indicators[seriesIndex].Lines[lineIndex].Values[bar] = Bars[bar].Close;
                                    Indicators[seriesIndex].Lines[lineIndex + 2].Values[bar] = 0;
                                    trailLevel = 0;
                                    longStop = 0;
                                    longTarget = 0;
                                    trailArmed = false;
                                    lossCount = 0;
                                }

                                if (Series[seriesIndex].Settings.UseTrailActivation == 1)
                                {
                                    trailPending = true;
                                }
                            }
                        }
                    }

                    barHigh = Bars[bar].High;
                    barLow = Bars[bar].Low;

                    if (barSeries[tradeIndex].Left < barHigh)
                    {
                        barSeries[tradeIndex].Left = Bars[bar].High;
                    }

                    if (barSeries[tradeIndex].Top > barLow)
                    {
                        barSeries[tradeIndex].Top = Bars[bar].Low;
                    }
                }
                else
                {
                    if (inShort)
                    {
                        if (bar - exitBar < Series[seriesIndex].Settings.HoldBars)
                            continue;

                        if (bar - exitBar == Series[seriesIndex].Settings.HoldBars)
                        {
                            Indicators[seriesIndex].Lines[lineIndex + 4].Values[bar] = Indicators[seriesIndex].Lines[lineIndex + 4].Values[exitBar] + shortSize * (entryPrices[1][signalBar] - exitPrice);
                            Indicators[seriesIndex].Lines[lineIndex + 1].Values[bar] = exitPrice;
                            Indicators[seriesIndex].Lines[lineIndex + 2].Values[bar] = 0;
                            exitBar = 0;
                            trailLevel = 0;
                            shortStop = 0;
                            shortTarget = 0;
                            lossCount = 0;
                        }

                        if (bar - signalBar < Series[seriesIndex].Settings.EntryDelay)
                            continue;

                        if (bar - signalBar == Series[seriesIndex].Settings.EntryDelay)
                        {
                            shortTarget = entryPrices[0][bar] - Series[seriesIndex].Settings.TakeProfit;
                            trailLevel = entryPrices[0][bar] - Series[seriesIndex].Settings.TrailStart;
                            shortStop = entryPrices[0][bar] + Series[seriesIndex].Settings.StopLoss;

                            Indicators[seriesIndex].Lines[lineIndex].Values[bar] = entryPrices[0][bar];
                            Indicators[seriesIndex].Lines[lineIndex + 2].Values[bar] = shortStop;
                            Indicators[seriesIndex].Lines[lineIndex + 3].Values[bar] = shortTarget;

                            capital = Series[seriesIndex].Settings.ShortCapital;
                            activationLevel = entryPrices[0][bar] - (shortStop - entryPrices[0][bar]) * Series[seriesIndex].Settings.ActivationRatio;

                            if (Series[seriesIndex].Settings.Reinvest == 1)
                            {
                                capital += Indicators[seriesIndex].Lines[lineIndex + 4].Values[bar];
                            }

                            shortSize = Convert.ToInt32(Math.Truncate(capital / Indicators[seriesIndex].Lines[lineIndex].Values[bar]));
                            shortSize -= shortSize % 5;
                            Indicators[seriesIndex].Lines[lineIndex + 5].Values[bar] = -shortSize;
                            trailArmed = false;
                            if (Series[seriesIndex].Settings.UseTrailActivation == 1)
                            {
                                trailPending = true;
                            }
                            continue;
                        }

                        if (trailArmed && Series[seriesIndex].Settings.TrailMode == 1 && !trailPending || trailArmed && Series[seriesIndex].Settings.TrailMode == 0)
                        {
                            Indicators[seriesIndex].Lines[lineIndex + 2].Values[bar] = lows[bar - 1] + Series[seriesIndex].Settings.TrailStep;
                            trailLevel = lows[bar - 1];
                            shortStop = Indicators[seriesIndex].Lines[lineIndex + 2].Values[bar];
                            trailArmed = false;
                        }

                        if (lows[bar] <= trailLevel && Series[seriesIndex].Settings.ExitMode == 0 && Series[seriesIndex].Settings.TrailMode == 1 && !trailPending || lows[bar] <= trailLevel && Series[seriesIndex].Settings.ExitMode == 0 && Series[seriesIndex].Settings.TrailMode == 0)
                        {
                            trailArmed = true;
                        }

                        if (trailPending && Bars[bar].Close < activationLevel)
                        {
                            trailPending = false;
                            shortStop -= (shortStop - Indicators[seriesIndex].Lines[lineIndex].Values[signalBar]) * Series[seriesIndex].Settings.TrailFactor;
                        }

                        if (shortStop != 0)
                        {
                            Indicators[seriesIndex].Lines[lineIndex + 2].Values[bar] = shortStop;
                            Indicators[seriesIndex].Lines[lineIndex + 3].Values[bar] = shortTarget;
                            Indicators[seriesIndex].Lines[lineIndex + 5].Values[bar] = -shortSize;
                            Indicators[seriesIndex].Lines[lineIndex + 4].Values[bar] = Indicators[seriesIndex].Lines[lineIndex + 4].Values[exitBar] + shortSize * (entryPrices[1][signalBar] - highs[bar]);

                            if (trailArmed)
                            {
                                barSeries[tradeIndex].Height = Bars[bar].Time;
                                barSeries[tradeIndex].Rate = Bars[bar].Close;
                                barSeries[tradeIndex].Label = captionHigh.ToCharArray();
                                barSeries[tradeIndex].Status = (byte)captionHigh.Length;
                            }
                            else
                            {
                                barSeries[tradeIndex].Height = Bars[bar].Time;
                                barSeries[tradeIndex].Rate = Bars[bar].Close;
                                barSeries[tradeIndex].Label = captionLow.ToCharArray();
                                barSeries[tradeIndex].Status = (byte)captionLow.Length;
                            }
                        }

                        if (lows[bar] <= shortTarget && Series[seriesIndex].Settings.ExitMode == 0)
                        {
                            if (highs[bar] < shortTarget)
                                shortTarget = Bars[bar].Open;

                            Indicators[seriesIndex].Lines[lineIndex + 4].Values[bar] = Indicators[seriesIndex].Lines[lineIndex + 4].Values[exitBar] + shortSize * (entryPrices[1][signalBar] - shortTarget);

                            exitPrice = shortTarget;
                            inShort = false;
                            exitBar = bar;
                            trailArmed = false;
                            
                            barSeries[tradeIndex].Height = Bars[bar].Time;
                            barSeries[tradeIndex].Rate = Bars[bar].Close;
                            barSeries[tradeIndex].Label = captionOpen.ToCharArray();
                            barSeries[tradeIndex].Status = (byte)captionOpen.Length;

                            if (Series[seriesIndex].Settings.HoldBars == 0)
                            {
                                Indicators[seriesIndex].Lines[lineIndex + 1].Values[bar] = shortTarget;
                                Indicators[seriesIndex].Lines[lineIndex + 2].Values[bar] = 0;
                                trailLevel = 0;
                                shortStop = 0;
                                shortTarget = 0;
                                lossCount = 0;
                            }

                            if (Series[seriesIndex].Settings.UseTrailActivation == 1)
                            {
                                trailPending = true;
                            }
                        }
                        else
                        {
                            if (highs[bar] >= shortStop || Series[seriesIndex].Settings.UseFixedStop == 1 && highs[bar] >= Series[seriesIndex].Settings.ShortFixedStop && Series[seriesIndex].Settings.ExitMode == 0)
                            {
                                Indicators[seriesIndex].Lines[lineIndex + 4].Values[bar] = Indicators[seriesIndex].Lines[lineIndex + 4].Values[exitBar] + shortSize * (entryPrices[1][signalBar] - shortStop);
                                inShort = false;
                                exitBar = bar;
                                trailArmed = false;
                                exitPrice = shortStop;
                                
                                barSeries[tradeIndex].Height = Bars[bar].Time;
                                barSeries[tradeIndex].Rate = Bars[bar].Close;
                                barSeries[tradeIndex].Label = captionLow.ToCharArray();
                                barSeries[tradeIndex].Status = (byte)captionLow.Length;

                                if (Series[seriesIndex].Settings.HoldBars == 0)
                                {
                                    Indicators[seriesIndex].Lines[lineIndex + 1].Values[bar] = shortStop;
                                    Indicators[seriesIndex].Lines[lineIndex + 2].Values[bar] = 0;
                                    lossCount++;
                                    trailLevel = 0;
                                    shortStop = 0;
                                    shortTarget = 0;
                                }
                                if (Series[seriesIndex].Settings.UseTrailActivation == 1)
                                {
                                    trailPending = true;
                                }
                            }
                            else
                            {
                                if (upSignal[bar] == 1 && Series[seriesIndex].Settings.IgnoreOppositeSignal != 1)
                                {
                                    Indicators[seriesIndex].Lines[lineIndex + 4].Values[bar] = Indicators[seriesIndex].Lines[lineIndex + 4].Values[exitBar] + shortSize * (entryPrices[1][signalBar] - entryPrices[0][bar]);
                                    inShort = false;
                                    shortTarget = highs[bar];
                                    exitBar = bar;
                                    trailArmed = false;
                                    exitPrice = Bars[bar].Close;
                                    
                                    barSeries[tradeIndex].Height = Bars[bar].Time;
                                    barSeries[tradeIndex].Rate = Bars[bar].Close;
                                    barSeries[tradeIndex].Label = captionUp.ToCharArray();
                                    barSeries[tradeIndex].Status = (byte)captionUp.Length;

                                    if (Series[seriesIndex].Settings.HoldBars == 0)
                                    {
                                        Indicators[seriesIndex].Lines[lineIndex + 1].Values[bar] = Bars[bar].Close;
                                        Indicators[seriesIndex].Lines[lineIndex + 2].Values[bar] = 0;
                                        trailLevel = 0;
                                        shortStop = 0;
                                        shortTarget = 0;
                                        lossCount = 0;
                                    }

                                    if (Series[seriesIndex].Settings.UseTrailActivation == 1)
                                    {
                                        trailPending = true;
                                    }
                                }
                            }
                        }

                        barHigh = Bars[bar].High ;
                        barLow = Bars[bar].Low;

                        if (barSeries[tradeIndex].Left < barHigh)
                        {
                            barSeries[tradeIndex].Left = Bars[bar].High;
                        }

                        if (barSeries[tradeIndex].Top > barLow)
                        {
                            barSeries[tradeIndex].Top = Bars[bar].Low;
                        }
                    }
                    else
                    {
                        Indicators[seriesIndex].Lines[lineIndex + 4].Values[bar] = Indicators[seriesIndex].Lines[lineIndex + 4].Values[bar - 1];
                    }
                }

                if (Series[seriesIndex].Settings.StopAfterLosses == 1 && lossCount == Series[seriesIndex].Settings.MaxLosses)
                {
                    break;
                }

                if (!inLong && upSignal[bar] == 1 && !inShort)
                {
                    inLong = true;
                    inShort = false;
                    signalBar = bar;

                    if (Series[seriesIndex].Settings.EntryDelay == 0)
                    {
                        longTarget = entryPrices[1][bar] + Series[seriesIndex].Settings.TakeProfit;
                        trailLevel = entryPrices[1][bar] + Series[seriesIndex].Settings.TrailStart;
                        longStop = entryPrices[1][bar] - Series[seriesIndex].Settings.StopLoss;
                        
                        Indicators[seriesIndex].Lines[lineIndex + 1].Values[bar] = entryPrices[1][bar];
                        Indicators[seriesIndex].Lines[lineIndex + 2].Values[bar] = longStop;
                        Indicators[seriesIndex].Lines[lineIndex + 3].Values[bar] = longTarget;

                        capital = Series[seriesIndex].Settings.LongCapital;

                        barWidth = Series[seriesIndex].Settings.LongCapital;

                        if (Series[seriesIndex].Settings.Reinvest == 1)
                        {
                            capital += Indicators[seriesIndex].Lines[lineIndex + 4].Values[bar];
                        }
                        longSize = Convert.ToInt32(Math.Truncate(capital / Indicators[seriesIndex].Lines[lineIndex + 1].Values[bar]));
                        longSize -= longSize % 5;
                        tradeIndex++;

                        Array.Resize(ref barSeries, tradeIndex + 1);

                        barSeries[tradeIndex].Sequence = tradeIndex + 1;
                        barSeries[tradeIndex].Kind = 0;
                        barSeries[tradeIndex].Ticks = longSize;
                        barSeries[tradeIndex].Scale = Bars[bar].Close;
                        barSeries[tradeIndex].Width = Bars[bar].Time;
                        barSeries[tradeIndex].Left = Bars[bar].High;
                        barSeries[tradeIndex].Top = Bars[bar].Low;

                        Indicators[seriesIndex].Lines[lineIndex + 5].Values[bar] = longSize;
                        activationLevel = entryPrices[1][bar] + (entryPrices[1][bar] - shortStop) * Series[seriesIndex].Settings.ActivationRatio;
                        trailArmed = false;
                        if (Series[seriesIndex].Settings.UseTrailActivation == 1)
                        {
                            trailPending = true;
                        }
                    }
                }

                if (downSignal[bar] == 1 && !inShort && !inLong)
                {
                    inShort = true;
                    inLong = false;
                    signalBar = bar;

                    if (Series[seriesIndex].Settings.EntryDelay == 0)
                    {
                        shortTarget = entryPrices[0][bar] - Series[seriesIndex].Settings.TakeProfit;
                        trailLevel = entryPrices[0][bar] - Series[seriesIndex].Settings.TrailStart;
                        shortStop = entryPrices[0][bar] + Series[seriesIndex].Settings.StopLoss;

                        Indicators[seriesIndex].Lines[lineIndex].Values[bar] = entryPrices[0][bar];
                        Indicators[seriesIndex].Lines[lineIndex + 2].Values[bar] = shortStop;
                        Indicators[seriesIndex].Lines[lineIndex + 3].Values[bar] = shortTarget;

                        capital = Series[seriesIndex].Settings.ShortCapital;
                        activationLevel = entryPrices[0][bar] - (shortStop - entryPrices[0][bar]) * Series[seriesIndex].Settings.ActivationRatio;

                        if (Series[seriesIndex].Settings.Reinvest == 1)
                        {
                            capital += Indicators[seriesIndex].Lines[lineIndex + 4].Values[bar];
                        }

                        shortSize = Convert.ToInt32(Math.Truncate(capital / Indicators[seriesIndex].Lines[lineIndex].Values[bar]));
                        shortSize -= shortSize % 5;
                        tradeIndex++;

                        Array.Resize(ref barSeries, tradeIndex + 1);

                        barSeries[tradeIndex].Sequence = tradeIndex + 1;
                        barSeries[tradeIndex].Kind = 1;
                        barSeries[tradeIndex].Ticks = shortSize;
                        barSeries[tradeIndex].Scale = Bars[bar].Close;
                        barSeries[tradeIndex].Width = Bars[bar].Time;
                        barSeries[tradeIndex].Left = Bars[bar].High;
                        barSeries[tradeIndex].Top = Bars[bar].Low;

                        Indicators[seriesIndex].Lines[lineIndex + 5].Values[bar] = -shortSize;
                        trailArmed = false;
                        if (Series[seriesIndex].Settings.UseTrailActivation == 1)
                        {
                            trailPending = true;
                        }
                    }
                }
            }

            if (inLong)
            {
                Indicators[seriesIndex].Lines[lineIndex].Values[end - 1] = lows[end - 1];
                Indicators[seriesIndex].Lines[lineIndex + 2].Values[end - 1] = shortStop;
                Indicators[seriesIndex].Lines[lineIndex + 3].Values[end - 1] = longTarget;
                Indicators[seriesIndex].Lines[lineIndex + 5].Values[end - 1] = longSize;
                Indicators[seriesIndex].Lines[lineIndex + 4].Values[end - 1] = Indicators[seriesIndex].Lines[lineIndex + 4].Values[exitBar] + longSize * (lows[end - 1] - entryPrices[0][signalBar]);
            }
            else
            {
                if (inShort)
                {
                    Indicators[seriesIndex].Lines[lineIndex + 1].Values[end - 1] = highs[end - 1];
                    Indicators[seriesIndex].Lines[lineIndex + 2].Values[end - 1] = shortStop;
                    Indicators[seriesIndex].Lines[lineIndex + 3].Values[end - 1] = shortTarget;
                    Indicators[seriesIndex].Lines[lineIndex + 5].Values[end - 1] = -shortSize;
                    Indicators[seriesIndex].Lines[lineIndex + 4].Values[end - 1] = Indicators[seriesIndex].Lines[lineIndex + 4].Values[exitBar] +  shortSize * (entryPrices[1][signalBar] - highs[end - 1]);
                }
            }
        }
    }
}
