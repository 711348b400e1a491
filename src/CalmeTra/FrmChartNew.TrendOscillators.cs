/*
 * Computes trend and oscillator series for the chart and writes each result into the Widths array
 * of one of the indicator's Styles, bar by bar up to FNextRHSBarTick. Settings come from
 * Series[AIndex].Variant243A or Variant243G, and prices come from Bars or from arrays the caller
 * passes in. Several methods build on helpers such as CalculateMovingAverage, CalculateEMA and
 * CalculateMomentumOscillator, which write into the same Widths array. For that reason each
 * intermediate result is copied out before the next helper call overwrites it.
 */
using System;
using System.Windows.Forms;
using System.Linq;

namespace CalmeTra
{
    public partial class FrmChartNew : Form
    {
        /// <summary>
        /// Writes the absolute percent gap between a SignalPeriod average and a FastPeriod average
        /// of AArray into Styles[ARegressionType].Widths.
        /// </summary>
        private void FillPercentDeviation(int AIndex, int ARegressionType, float[] AArray)
        {
            int ind1, ind2;
            float[] maxarray1;
            float[] maxarray2;
            // Nothing is drawn until both averages have enough bars, so it returns when the longer
            // period runs past the last bar.
            var lastLetBar = Math.Max(Series[AIndex].Variant243A.FastPeriod, Series[AIndex].Variant243A.SignalPeriod);
            
            if (lastLetBar > FNextRHSBarTick) return;
                
            maxarray1 = new float[AArray.Length];
            maxarray2 = new float[AArray.Length];

            // Both averages land in the same Widths array, so each is copied to its own buffer
            // straight after it is computed.
            CalculateMovingAverage(AIndex, ARegressionType, Series[AIndex].Variant243A.SignalPeriod, 
                Series[AIndex].Variant243A.MaType, 0, AArray);
            Array.Copy(Indicators[AIndex].Styles[ARegressionType].Widths, maxarray1, maxarray1.Length);

            CalculateMovingAverage(AIndex, ARegressionType, Series[AIndex].Variant243A.FastPeriod, 
                Series[AIndex].Variant243A.MaType, 0, AArray);
            Array.Copy(Indicators[AIndex].Styles[ARegressionType].Widths, maxarray2, maxarray2.Length);

            var maxList1 = maxarray1.ToList();
            // The first non-zero entry marks where each average begins to hold values.
            ind1 = maxList1.FindIndex(e => e != 0f);

            var maxList2 = maxarray2.ToList();
            ind2 = maxList2.FindIndex(e => e != 0f);

            // The loop starts where both averages are defined, so the later of the two starting
            // indexes is used.
            var minInd = Math.Max(ind1, ind2);

            var length = FNextRHSBarTick + 1;
            for (var i = minInd; i < length; i++)
            {
                // For example, a signal average of 102 and a fast average of 100 give 100 * |2 /
                // 100| = 2.
                Indicators[AIndex].Styles[ARegressionType].Widths[i] = 100 *
                                                                         Math.Abs((maxarray1[i] -
                                                                          maxarray2[i])/
                                                                         maxarray2[i]);
            }
        }
        /// <summary>
        /// Fills two series: Styles[ARegressionType] is based on how many bars ago the highest
        /// Latitude occurred within Period bars, and the next style uses the lowest Longitude.
        /// </summary>
        private void CalculateAroon(int AIndex, int ARegressionType, float[] AArray, float[] ALowArray)
        {
            int temp1 = -1, temp2 = -1;
            
            if (FNextRHSBarTick < Series[AIndex].Variant243G.Period) return;
            
            Indicators[AIndex].Styles[ARegressionType].Widths = new float[AArray.Length];
            Indicators[AIndex].Styles[ARegressionType+1].Widths = new float[AArray.Length];
            var NextHRSBarTick = FNextRHSBarTick + 1;
            var BarCount = Series[AIndex].Variant243G.Period - 1;

            for (var i = BarCount; i < NextHRSBarTick; i++)
            {
                float max1 = 0;
                float max2 = 0;

                // The scan walks back from bar i and uses strict comparisons, so on a tie the most
                // recent bar wins.
                for (var j = 0; j < Series[AIndex].Variant243G.Period; j++)
                {
                    if (max1 < Bars[i - j].Latitude)
                    {
                        max1 = Bars[i - j].Latitude;
                        temp1 = i - j;
                    }
                    // A max2 of zero counts as "not set yet", so the first Longitude in the window
                    // always becomes the starting minimum.
                    if (max2 > Bars[i - j].Longitude || max2 == 0)
                    {
                        max2 = Bars[i - j].Longitude;
                        temp2 = i - j;
                    }
                }

                // If Period is 14 and the high was 3 bars ago, the value is 100 * (14 - 3) / 14 ≈
                // 78.6. A high on the current bar gives 100.
                Indicators[AIndex].Styles[ARegressionType].Widths[i] =
                     100f*(Series[AIndex].Variant243G.Period - (i - temp1)) /
                    Series[AIndex].Variant243G.Period;

                Indicators[AIndex].Styles[ARegressionType + 1].Widths[i] =
                    100f*(Series[AIndex].Variant243G.Period - (i - temp2)) /
                    Series[AIndex].Variant243G.Period;

                // When no bar in the window beats zero, temp1 or temp2 keeps an older index. A
                // result at or below zero is then shown as 100.
                if (Indicators[AIndex].Styles[ARegressionType].Widths[i] <= 0)
                    Indicators[AIndex].Styles[ARegressionType].Widths[i] = 100;

                if (Indicators[AIndex].Styles[ARegressionType + 1].Widths[i] <= 0)
                    Indicators[AIndex].Styles[ARegressionType + 1].Widths[i] = 100;
            }
        }
        /// <summary>
        /// Builds a smoothed average of AVariance whose smoothing weight grows with the size of a
        /// 9-bar momentum oscillator of the same data. The result is then moved by AShift.
        /// </summary>
        private void CalculateAdaptiveAverage(int AIndex, int ARegressionType, int APeriod, int AShift, float[] AVariance)
        {
            float[] temparray;
            float factor;
            
            temparray = new float[Bars.Length];
            // With APeriod 9 the factor is 2 / 10 = 0.2.
            factor = (float)(Convert.ToDecimal(2) / (decimal)(APeriod + 1));
            
            if (FNextRHSBarTick < 9) return;

            CalculateMomentumOscillator(AIndex, ARegressionType, AVariance, 9);
            // The oscillator is copied because the loop below overwrites that same Widths array
            // with the average.
            Array.Copy(Indicators[AIndex].Styles[ARegressionType].Widths, temparray, Bars.Length);
            var length = FNextRHSBarTick + 1;

            // Each value is V * f * |m| / 100 + previous * (1 - f * |m| / 100), where m is the
            // oscillator. An oscillator of 0 leaves the previous value unchanged, and ±100 applies
            // the full factor.
            for (var i = 0; i < length; i++)
            {
                // The oscillator is NaN at bar 0 and on flat windows, so the average restarts from
                // the raw value there.
                if (float.IsNaN(temparray[i]))
                {
                    Indicators[AIndex].Styles[ARegressionType].Widths[i] = AVariance[i];
                }
                else
                    Indicators[AIndex].Styles[ARegressionType].Widths[i] = (AVariance[i] * factor *
                                                                              (Math.Abs(temparray[i]) / 100f) +
                                                                              Indicators[AIndex].
                                                                                  Styles[ARegressionType].
                                                                                  Widths[i - 1] *
                                                                              (1 -
                                                                               factor *
                                                                               (Math.Abs(temparray[i]) / 100f)));
            }
            ShiftSeries(AIndex, ARegressionType, AShift);
        }
        /// <summary>
        /// Computes (up - down) / (up + down) * 100 over APeriod bar-to-bar changes of AArray,
        /// giving a value from -100 to 100.
        /// </summary>
        private void CalculateMomentumOscillator(int AIndex, int ARegressionType, float[] AArray, int APeriod)
        {
            float upSum, downSum;

            if (FNextRHSBarTick < APeriod) return;

            Indicators[AIndex].Styles[ARegressionType].Widths = new float[Bars.Length];
            var length = FNextRHSBarTick + 1;

            for (var i = 0; i < length; i++)
            {
                upSum = 0;
                downSum = 0;

                // The first window sums only APeriod - 1 changes and stores its result at APeriod
                // - 1. Indexes 1 to APeriod - 2 stay zero.
                if (i == 0)
                {
                    Indicators[AIndex].Styles[ARegressionType].Widths[i] = float.NaN;
                    for (var j = 1; j < APeriod; j++)
                    {
                        if (AArray[j] > AArray[j - 1])
                            upSum += AArray[j] - AArray[j - 1];
                        else if (AArray[j] < AArray[j - 1])
                            downSum += Math.Abs(AArray[j] - AArray[j - 1]);
                    }
                    // Setting i here moves the loop on to the first full window after this pass.
                    i = APeriod - 1;
                }
                else
                {
                    for (var j = i - APeriod + 1; j <= i; j++)
                    {
                        if (AArray[j] > AArray[j - 1])
                            upSum += AArray[j] - AArray[j - 1];
                        else if (AArray[j] < AArray[j - 1])
                            downSum += Math.Abs(AArray[j] - AArray[j - 1]);
                    }
                }

                // For example, up 6 and down 2 give 4 / 8 * 100 = 50. A window with no changes
                // gives 0 / 0, which is NaN.
                Indicators[AIndex].Styles[ARegressionType].Widths[i] = (upSum - downSum) / (upSum + downSum) * 100f;
            }
        }
        /// <summary>
        /// Averages the difference AArrays[1] minus AArrays[0] using FastPeriod and MaType. Entries
        /// after FNextRHSBarTick stay zero.
        /// </summary>
        private void CalculateSpread(int AIndex, int ARegressionType, float[][] AArrays)
        {
            var spread = new float[Bars.Length];
            var length = FNextRHSBarTick + 1;

            for (var i = 0; i < length; i++)
                spread[i] = AArrays[1][i] - AArrays[0][i];

            CalculateMovingAverage(AIndex, ARegressionType, Series[AIndex].Variant243A.FastPeriod,
                Series[AIndex].Variant243A.MaType, 0, spread);
        }
        /// <summary>
        /// Builds bands: style 0 is a Period moving average, and styles 1 and 2 sit Period times
        /// the ATR series above and below it.
        /// </summary>
        private void CalculateMacd(int AIndex, float[] AArray, float[] AHighArray, float[] ALowArray)
        {
            CalculateMovingAverage(AIndex, 0, Series[AIndex].Variant243G.Period,
                Series[AIndex].Variant243G.AverageType, 0, AArray);
            CalculateAtrSeries(AIndex, 1, Series[AIndex].Variant243G.Length, AHighArray, ALowArray, AArray);

            if (Indicators[AIndex].Styles[1].Widths == null) return;

            // The ATR values replace the caller's AArray contents, which the band loop then reads.
            Array.Copy(Indicators[AIndex].Styles[1].Widths, AArray, AArray.Length);
            var length = FNextRHSBarTick + 1;
            Indicators[AIndex].Styles[2].Widths = new float[AArray.Length];

            for (var i = 0; i < length; i++)
            {
                // For example, a middle of 100, an ATR of 2 and a Period of 20 give an upper band
                // of 140 and a lower band of 60.
                Indicators[AIndex].Styles[1].Widths[i] = Indicators[AIndex].Styles[0].Widths[i] +
                                                           Series[AIndex].Variant243G.Period * AArray[i];
                Indicators[AIndex].Styles[2].Widths[i] = Indicators[AIndex].Styles[0].Widths[i] -
                                                           Series[AIndex].Variant243G.Period * AArray[i];

                // Both bands are hidden where the lower band goes negative or where the upper band
                // or middle line is zero.
                if (Indicators[AIndex].Styles[2].Widths[i] < 0 ||
                    Indicators[AIndex].Styles[1].Widths[i] == 0 ||
                    Indicators[AIndex].Styles[0].Widths[i] == 0)
                {
                    Indicators[AIndex].Styles[2].Widths[i] = float.NaN;
                    Indicators[AIndex].Styles[1].Widths[i] = float.NaN;
                }
            }
        }
        /// <summary>
        /// Applies three FastPeriod EMAs in turn, then writes the percent change of the
        /// triple-smoothed line from bar to bar.
        /// </summary>
        private void CalculateTrix(int AIndex, float[] FIndArray)
        {
            if (FNextRHSBarTick < Series[AIndex].Variant243A.FastPeriod) return;

            // Each pass copies its output back into FIndArray, so the next EMA smooths the
            // previous one. The caller's array ends up holding the triple-smoothed values.
            CalculateEMA(AIndex, 0, Series[AIndex].Variant243A.FastPeriod, 0, FIndArray);
            Array.Copy(Indicators[AIndex].Styles[0].Widths, FIndArray, FIndArray.Length);
            CalculateEMA(AIndex, 0, Series[AIndex].Variant243A.FastPeriod, 0, FIndArray);
            Array.Copy(Indicators[AIndex].Styles[0].Widths, FIndArray, FIndArray.Length);
            CalculateEMA(AIndex, 0, Series[AIndex].Variant243A.FastPeriod, 0, FIndArray);
            Array.Copy(Indicators[AIndex].Styles[0].Widths, FIndArray, FIndArray.Length);
            // For example, a move from 100 to 101 gives 1. Bars past LastVisibleRecord are not
            // changed here.
            var rightPad = Math.Min(FNextRHSBarTick, LastVisibleRecord);
            
            for (var i = 1; i <= rightPad; i++)
                Indicators[AIndex].Styles[0].Widths[i] = (float)((FIndArray[i] - FIndArray[i - 1]) / FIndArray[i - 1] * 100);
            // Bar 0 has no previous bar, so it is set to 0.
            Indicators[AIndex].Styles[0].Widths[0] = 0;
        }
        /// <summary>
        /// Writes a running volume-weighted average of (Latitude + Longitude + Heading) / 3,
        /// weighted by Ticks, into Styles[ALevel1] from bar 0.
        /// </summary>
        private void CalculateVwap2(int AIndex, int ALevel1)
        {
            long volume = 0;
            double rsum = 0;
            var maxarray = new float[Bars.Length];
            Indicators[AIndex].Styles[ALevel1].Widths = new float[Bars.Length];

            // The count stops at LastVisibleRecord even when more bars are loaded.
            var count = Math.Min(FNextRHSBarTick + 1, LastVisibleRecord);
            for (var i = 0; i < count; i++)
            {
                maxarray[i] = ((Bars[i].Latitude + Bars[i].Longitude + Bars[i].Heading) / 3.0f) * Bars[i].Ticks;
            }
            
            // Bar 0 is seeded with its own typical price, so a zero Ticks value there does not
            // cause a division.
            Indicators[AIndex].Styles[ALevel1].Widths[0] = (Bars[0].Latitude + Bars[0].Longitude + Bars[0].Heading) / 3;

            volume = Bars[0].Ticks;
            rsum = maxarray[0];
            
            // For example, bar 0 at 10 with 100 ticks and bar 1 at 12 with 300 ticks give (1000 +
            // 3600) / 400 = 11.5.
            for (var i = 1; i < count; i++)
            {
                volume = volume + Bars[i].Ticks;
                rsum = rsum + maxarray[i];
                Indicators[AIndex].Styles[ALevel1].Widths[i] = (float)rsum / volume;
            }
        }
    } 
}
