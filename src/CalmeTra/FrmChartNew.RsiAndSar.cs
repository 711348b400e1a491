/*
 * Fills per-bar indicator series in Indicators[x].Styles[y].Widths from Bars and from price arrays
 * passed in by the caller. Bars, FNextRHSBarTick, LastVisibleRecord and the Series settings are
 * shared state that set the ranges and periods. RSI, MFI and CCI call CalculateSMA and read its
 * output back from the same Widths array, so Widths serves as both scratch space and final result.
 * The two SAR methods read values already in Widths as per-bar offsets before overwriting them.
 * CalculateAlignedSar ends by calling ShiftSeries to move the finished series.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
namespace CalmeTra
{
    public partial class FrmChartNew : Form
    {
        /// <summary>
        /// Builds a running tick-weighted average of (Longitude + Latitude + 2 × Heading) / 4 that
        /// restarts whenever IsDifferentDay reports a new day bucket.
        /// </summary>
        private void CalculateVwap(int i, int j)
        {
            int num4;
            try
            {
                float[] numArray;
                long num = 0L;
                double num2 = 0.0;
                numArray = new float[this.Bars.Length];
                float[] numArray2 = new float[this.Bars.Length];

                ref var simpInd = ref this.Indicators[i].Styles[j];
                simpInd.Widths = new float[this.Bars.Length];
                // Bars are processed only up to the smaller of FNextRHSBarTick + 1 and
                // LastVisibleRecord; entries past that bound stay 0 in the freshly allocated
                // arrays.
                int num3 = Math.Min(this.FNextRHSBarTick + 1, this.LastVisibleRecord);

                for (num4 = 0; num4 < num3; num4++)
                {
                    // Storing price times ticks lets the running sum divided by the running tick
                    // count give the weighted average. For example, prices 10 and 12 with ticks 1
                    // and 3 give (10 + 36) / 4 = 11.5.
                    numArray[num4] = (((this.Bars[num4].Longitude + this.Bars[num4].Latitude) + this.Bars[num4].Heading) + this.Bars[num4].Heading) / 4f * ((float)this.Bars[num4].Ticks);
                }

                // Bar 0 seeds both accumulators, and its unweighted price equals num2 / num for a
                // single bar.
                simpInd.Widths[0] = (((this.Bars[0].Longitude + this.Bars[0].Latitude) + this.Bars[0].Heading) + this.Bars[0].Heading) / 4f;
                num = this.Bars[0].Ticks;
                num2 = numArray[0];

                for (num4 = 1; num4 < num3; num4++)
                {
                    if ((num4 + 1) == num3)
                    {
                        continue;
                    }

                    // On a new day both accumulators restart from the current bar alone, so that
                    // bar's value is its own price. If the tick total is zero, float division
                    // yields NaN or infinity rather than throwing.
                    if (this.IsDifferentDay(this.Bars[num4 - 1].Id, this.Bars[num4].Id))
                    {
                        //averaging will be only for intraday, 24 hour will be different
                        num = this.Bars[num4].Ticks;
                        num2 = numArray[num4];
                        simpInd.Widths[num4] = ((float)num2) / ((float)num);
                    }
                    else
                    {
                        num += this.Bars[num4].Ticks;
                        num2 += numArray[num4];
                        simpInd.Widths[num4] = ((float)num2) / ((float)num);
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Integer division by 86400 puts each value in a bucket, and different buckets count as
        /// different days. For example, 86399 and 86400 fall in buckets 0 and 1. Division truncates
        /// toward zero, so -1 and 1 both fall in bucket 0.
        /// </summary>
        private bool IsDifferentDay(int WorkingOri1, int WorkingOri2)
        {
            bool flag = false;

            int day1 = WorkingOri1 / 86400;
            int day2 = WorkingOri2 / 86400;

            if (day2 != day1)
            {
                flag = true;
            }

            return flag;
        }

        /// <summary>
        /// Computes the same four-term average as CalculateVwap, without weighting or day resets,
        /// over the same bar range.
        /// </summary>
        private void CalculateTypicalPrice(int p, int j)
        {
            int UpperBound;

            Indicators[p].Styles[j].Widths = new float[Bars.Length];
            UpperBound = Math.Min(FNextRHSBarTick + 1, LastVisibleRecord);

            for (int i = 0; i < UpperBound; i++)
                Indicators[p].Styles[j].Widths[i] = (Bars[i].Longitude + Bars[i].Latitude + Bars[i].Heading + Bars[i].Heading) / 4f;
        }

        /// <summary>
        /// Takes the typical price (high + low + close) / 3 and multiplies it by
        /// calcPriceAppreciation. Each product goes into an up array or a down array. CalculateSMA
        /// averages each array over Variant243G.Length, and the ratio of the two averages is mapped
        /// to a 0–100 value.
        /// </summary>
        private void CalculateRsi(int r, int b, float[] calcHigh, float[] calcLow, float[] calcClose, float[] calcPriceAppreciation)
        {
            float[] calcTypicalHLC = new float[FNextRHSBarTick + 1];
            float[] prosVolTypicalHCL = new float[FNextRHSBarTick + 1];
            float[] negVolTypicalHCL = new float[FNextRHSBarTick + 1];

            for (int i = 0; i <= FNextRHSBarTick; i++)
            {
                calcTypicalHLC[i] = (calcHigh[i] + calcLow[i] + calcClose[i]) / 3f;
            }

            for (int i = 0; i <= FNextRHSBarTick; i++)
            {
                // Bar 0 has no predecessor, so it stays zero in both arrays. A bar equal to its
                // predecessor counts as down.
                if (i == 0)
                    continue;
                if (calcTypicalHLC[i] > calcTypicalHLC[i - 1])
                    prosVolTypicalHCL[i] = calcTypicalHLC[i] * calcPriceAppreciation[i];
                else
                    negVolTypicalHCL[i] = calcTypicalHLC[i] * calcPriceAppreciation[i];
            }

            // CalculateSMA writes its result into Styles[b].Widths, so Widths is read back right
            // after each call to capture that call's output.
            CalculateSMA(r, b, this.Series[r].Variant243G.Length, 0, prosVolTypicalHCL);
            float[] firstIndicatorResult = this.Indicators[r].Styles[b].Widths;

            CalculateSMA(r, b, this.Series[r].Variant243G.Length, 0, negVolTypicalHCL);
            float[] secondIndicatorResult = this.Indicators[r].Styles[b].Widths;

            for (int i = 0; i <= FNextRHSBarTick; i++)
            {
                // For example, averages 3 and 1 give a ratio of 3 and 100 - 100 / 4 = 75. A zero
                // down average gives infinity and so 100, while two zero averages give NaN.
                calcTypicalHLC[i] = firstIndicatorResult[i] / secondIndicatorResult[i];
                this.Indicators[r].Styles[b].Widths[i] = 100f - (100f / (1f + calcTypicalHLC[i]));
            }
        }

        /// <summary>
        /// Uses the same up/down split and 0–100 mapping as CalculateRsi, but weights the typical
        /// price by calcVolume.
        /// </summary>
        private void CalculateMfi(int r, int b, float[] calcHigh, float[] calcLow, float[] calcClose, long[] calcVolume)
        {
            float[] calcTypicalHLC = new float[FNextRHSBarTick + 1];
            float[] posMoneyFlow = new float[FNextRHSBarTick + 1];
            float[] negMoneyFlow = new float[FNextRHSBarTick + 1];

            for (int i = 0; i <= FNextRHSBarTick; i++)
            {
                calcTypicalHLC[i] = (calcHigh[i] + calcLow[i] + calcClose[i]) / 3f;
            }

            for (int i = 1; i <= FNextRHSBarTick; i++)
            {
                if (calcTypicalHLC[i] > calcTypicalHLC[i - 1])
                    posMoneyFlow[i] = calcTypicalHLC[i] * calcVolume[i];
                else
                    negMoneyFlow[i] = calcTypicalHLC[i] * calcVolume[i];
            }

            CalculateSMA(r, b, this.Series[r].Variant243G.Length, 0, posMoneyFlow);
            float[] positiveAverage = this.Indicators[r].Styles[b].Widths;

            CalculateSMA(r, b, this.Series[r].Variant243G.Length, 0, negMoneyFlow);
            float[] negativeAverage = this.Indicators[r].Styles[b].Widths;

            for (int i = 0; i <= FNextRHSBarTick; i++)
            {
                calcTypicalHLC[i] = positiveAverage[i] / negativeAverage[i];
                this.Indicators[r].Styles[b].Widths[i] = 100f - (100f / (1f + calcTypicalHLC[i]));
                // A result of exactly 0 only comes from a zero ratio (100 - 100 / 1), meaning the
                // positive average was zero. Such bars are set to NaN.
                if (this.Indicators[r].Styles[b].Widths[i] == 0f)
                    this.Indicators[r].Styles[b].Widths[i] = float.NaN;
            }
        }

        private void CalculateCci(int p, int b, float[] calcHigh, float[] calcLow, float[] calcClose)
        {
            // Dividing 0.015 by Period here lets deviationSum, a sum over Period bars, act as the
            // mean deviation in the final denominator.
            float deviationFactor = 0.015f / Series[p].Variant243G.Period;

            // If there are too few bars for one full window, the method returns and Widths keeps
            // whatever it held.
            if (FNextRHSBarTick < Series[p].Variant243G.Period)
                return;

            int upperBound = FNextRHSBarTick + 1;
            float[] typicalPrices = new float[Bars.Length];

            for (int i = 0; i < upperBound; i++)
            {
                typicalPrices[i] = (calcHigh[i] + calcLow[i] + calcClose[i]) / 3f;
            }

            CalculateSMA(p, b, Series[p].Variant243G.Period, 0, typicalPrices);

            float[] averages = new float[Bars.Length];
            // The averages are copied out because the loop below overwrites the Widths array that
            // CalculateSMA filled.
            Array.Copy(Indicators[p].Styles[b].Widths, averages, averages.Length);

            // Starting at Period - 1 keeps i - k at 0 or above inside the window.
            for (int i = Series[p].Variant243G.Period - 1; i < upperBound; i++)
            {
                float deviationSum = 0f;

                for (int k = 0; k < Series[p].Variant243G.Period; k++)
                {
                    deviationSum += Math.Abs(typicalPrices[i - k] - averages[i]);
                }

                // For example, with Period 20, typical price 105, average 100 and deviationSum
                // 100, the denominator is 100 × 0.00075 = 0.075, giving 5 / 0.075 ≈ 66.7.
                Indicators[p].Styles[b].Widths[i] = (typicalPrices[i] - averages[i]) / (deviationSum * deviationFactor);
            }
        }

        /// <summary>
        /// Runs a trailing stop that flips between a rising lower level (TradePosition 1) and a
        /// falling upper level (-1). It starts at index Variant243H.Count - 2, which must not be
        /// negative.
        /// </summary>
        private void CalculateParabolicSar(int p, int j, float prdDevMult)
        {
            float[] _TemporaryValues = new float[Indicators[p].Styles[j].Widths.Length];
            float DiffSum = 0f;
            float limStdDev = 0f;
            int TradePosition = 0;
            // Existing Widths values serve as per-bar offsets scaled by prdDevMult. The copy keeps
            // them readable after Widths[i] is overwritten; NaN offsets count as 0.
            Array.Copy(Indicators[p].Styles[j].Widths, _TemporaryValues, _TemporaryValues.Length);

            for (int i = Series[p].Variant243H.Count - 2; i < _TemporaryValues.Length; i++)
            {
                // The starting bar writes 0, begins in state 1 and seeds the upper level from
                // Longitude and the lower level from Latitude.
                if (i == Series[p].Variant243H.Count - 2)
                {
                    Indicators[p].Styles[j].Widths[i] = 0f;
                    TradePosition = 1;
                    DiffSum = Bars[i].Longitude;
                    limStdDev = Bars[i].Latitude;
                    continue;
                }

                if (TradePosition == 1)
                {
                    if (Bars[i].Heading > limStdDev)
                    {
                        if (float.IsNaN(_TemporaryValues[i]))
                            _TemporaryValues[i] = 0;
                        // In state 1 the lower level only rises. For example, a midpoint of 10, an
                        // offset of 2 and prdDevMult 1.5 propose 7, which replaces the level only
                        // if the level is below 7.
                        limStdDev = Math.Max(limStdDev, (Bars[i].Longitude + Bars[i].Latitude) / 2f - _TemporaryValues[i] * prdDevMult);
                        Indicators[p].Styles[j].Widths[i] = limStdDev;
                    }
                    else
                    {
                        if (float.IsNaN(_TemporaryValues[i]))
                            _TemporaryValues[i] = 0;
                        // When Heading falls to or below the lower level, a new upper level is set
                        // above the midpoint and the state flips to -1.
                        DiffSum = (Bars[i].Longitude + Bars[i].Latitude) / 2f + _TemporaryValues[i] * prdDevMult;
                        Indicators[p].Styles[j].Widths[i] = DiffSum;
                        TradePosition = -1;
                    }
                }
                else
                {
                    if (Bars[i].Heading < DiffSum)
                    {
                        if (float.IsNaN(_TemporaryValues[i]))
                            _TemporaryValues[i] = 0;
                        // This mirrors state 1: the upper level only falls while Heading stays
                        // below it.
                        DiffSum = Math.Min(DiffSum, ((Bars[i].Longitude + Bars[i].Latitude) / 2f) + _TemporaryValues[i] * prdDevMult);
                        Indicators[p].Styles[j].Widths[i] = DiffSum;
                    }
                    else
                    {
                        if (float.IsNaN(_TemporaryValues[i]))
                            _TemporaryValues[i] = 0;
                        limStdDev = (Bars[i].Longitude + Bars[i].Latitude) / 2f - _TemporaryValues[i] * prdDevMult;
                        Indicators[p].Styles[j].Widths[i] = limStdDev;
                        TradePosition = 1;
                    }
                }
            }
        }

        private void CalculateAlignedSar(int p, int j, float prdDevMult, int originalIndex, float[] calcHigh, float[] calcLow, float[] calcClose)
        {
            float[] _TemporaryValues = new float[Indicators[p].Styles[j].Widths.Length];
            float DiffSum = 0f, limStdDev = 0f;
            int TradePosition = 0;
            // This makes _TemporaryValues the same array as Widths, so every write to
            // _TemporaryValues also changes the output.
            _TemporaryValues = Indicators[p].Styles[j].Widths;

            try
            {
                List<float> myList = _TemporaryValues.ToList();
                // Records the first zero before zeros are replaced with NaN. FindIndex returns -1
                // when there is none.
                int cutoffIndex = myList.FindIndex(delegate(float n)
                {
                    return (n == 0);
                });

                for (int i = 0; i < _TemporaryValues.Length; i++)
                {
                    // Zero entries become NaN and are skipped, and the stop state carries over
                    // them unchanged.
                    if (_TemporaryValues[i] == 0d)
                    {
                        _TemporaryValues[i] = float.NaN;
                        continue;
                    }

                    // A nonzero index 0 starts in state 1 with both levels set to calcHigh[0].
                    if (i < 1)
                    {
                        TradePosition = 1;
                        DiffSum = calcHigh[i];
                        limStdDev = calcHigh[i];
                        continue;
                    }

                    if (TradePosition == 1)
                    {
                        if (calcClose[i] > limStdDev)
                        {
                            if (float.IsNaN(_TemporaryValues[i]))
                                _TemporaryValues[i] = 0;
                            // The offset at i is read before Widths[i] is overwritten, because
                            // both names refer to one array. Outputs are stored as absolute
                            // values.
                            limStdDev = Math.Max(limStdDev, (calcHigh[i] + calcLow[i]) / 2f - _TemporaryValues[i] * prdDevMult);
                            Indicators[p].Styles[j].Widths[i] = Math.Abs(limStdDev);
                        }
                        else
                        {
                            if (float.IsNaN(_TemporaryValues[i]))
                                _TemporaryValues[i] = 0;
                            DiffSum = (calcHigh[i] + calcLow[i]) / 2f + _TemporaryValues[i] * prdDevMult;
                            Indicators[p].Styles[j].Widths[i] = Math.Abs(DiffSum);
                            TradePosition = -1;
                        }
                    }
                    else
                    {
                        if (calcClose[i] < DiffSum)
                        {
                            if (float.IsNaN(_TemporaryValues[i]))
                                _TemporaryValues[i] = 0;
                            DiffSum = Math.Min(DiffSum, (calcHigh[i] + calcLow[i]) / 2f + _TemporaryValues[i] * prdDevMult);
                            Indicators[p].Styles[j].Widths[i] = Math.Abs(DiffSum);
                        }
                        else
                        {
                            if (float.IsNaN(_TemporaryValues[i]))
                                _TemporaryValues[i] = 0;
                            limStdDev = (calcHigh[i] + calcLow[i]) / 2f - _TemporaryValues[i] * prdDevMult;
                            Indicators[p].Styles[j].Widths[i] = Math.Abs(limStdDev);
                            TradePosition = 1;
                        }
                    }
                }

                // The first original zero and the entry after it are forced to NaN after the loop
                // has run.
                if (cutoffIndex >= 0)
                {
                    Indicators[p].Styles[j].Widths[cutoffIndex] = float.NaN;
                    Indicators[p].Styles[j].Widths[cutoffIndex + 1] = float.NaN;
                }

                ShiftSeries(p, j, originalIndex);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// A negative originalIndex moves values left and a positive one moves them right. The
        /// vacated positions keep their old values. For example, with length 5 and -2, elements 2–4
        /// move to 0–2 while positions 3 and 4 stay unchanged. Array.Copy handles the overlap
        /// within the same array.
        /// </summary>
        private void ShiftSeries(int p, int j, int originalIndex)
        {
            if (originalIndex < 0)
                Array.Copy(Indicators[p].Styles[j].Widths, Math.Abs(originalIndex), Indicators[p].Styles[j].Widths, 0, Indicators[p].Styles[j].Widths.Length + originalIndex);
            else
                Array.Copy(Indicators[p].Styles[j].Widths, 0, Indicators[p].Styles[j].Widths, originalIndex, Indicators[p].Styles[j].Widths.Length - originalIndex);

        }

        /// <summary>
        /// Writes Bars[i].Heading for i from startIndex to LastVisibleRecord - 1 into Widths
        /// starting at position 0. The remaining entries stay 0.
        /// </summary>
        private void CopyClosesFrom(int p, int b, int startIndex)
        {
            int tempPosition = 0;
            Indicators[p].Styles[b].Widths = new float[Bars.Length];
            for (int i = startIndex; i < LastVisibleRecord; i++)
            {
                Indicators[p].Styles[b].Widths[tempPosition] = Bars[i].Heading;
               tempPosition++;
            }
        }

    }
}
