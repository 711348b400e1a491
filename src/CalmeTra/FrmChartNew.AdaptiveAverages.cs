/*
 * Technical indicator series for the chart form. Each method writes its output into the Widths
 * array of an indicator style, and reads price values and bar Heading and Ticks values. Most limit
 * their work to FNextRHSBarTick + 1 bars, and the gain and loss averages also stop at
 * LastVisibleRecord. Parameters come from the series' Variant243C or Variant243D settings.
 * CalculateEnvelopes builds on CalculateMovingAverage and then shifts both bands with LagSeries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Windows;
using ColorPickerUi;
namespace CalmeTra
{
    public partial class FrmChartNew : Form
    {
        #region Indicator Calculations

        /// <summary>
        /// Smoothed average of price rises. Each rise is measured across period - 1 bars, so with
        /// period 3, day 5 uses PriceVals[5] - PriceVals[3]. Falls and flat moves count as zero.
        /// </summary>
        void ComputeAverageGains(int trendIndex, int TrendOutputPort, float[] PriceVals)
        {

            // The period is raised to at least 1, so the indexing from period - 1 below never goes
            // negative.
            if (Series[trendIndex].Variant243C.Period < 1) Series[trendIndex].Variant243C.Period = 1;

            float price;
            float[] increase;
            int period = Series[trendIndex].Variant243C.Period;

            // Create bufer to store trend values
            increase = new float[Bars.Length];
            // The output is a fresh zeroed array, so bars at or past Max stay 0.
            Indicators[trendIndex].Styles[TrendOutputPort].Widths = new float[Bars.Length];

            int Max = Math.Min(FNextRHSBarTick + 1, LastVisibleRecord);
            //First calculate increments
            for (int day = period - 1; day < Max; day++)
            {
                price = PriceVals[day] - PriceVals[day - period + 1];
                if (price > 0) { increase[day] = price; }
            }
            
            //Find total 
            float total = 0;
            // Only increase entries from period - 1 onward are ever filled, so for a period above
            // 1 this sum is increase[period - 1] alone.
            for (int i = 1; i < period; i++)
            {
                total = total + increase[i];
            }

            // Bars before the first full window are NaN, so nothing is plotted for them.
            for (int x = 0; x < period; x++) Indicators[trendIndex].Styles[TrendOutputPort].Widths[x] = float.NaN;
            Indicators[trendIndex].Styles[TrendOutputPort].Widths[period - 1] = total / period;


            //Now compute trends for the rest

            int i2 = period - 1;

            for (int n = period; n < Max ; n++)
            {
                // Each value keeps (period - 1)/period of the previous one and adds the new rise
                // over period. With period 3, a previous 1.5 and a rise of 3, the result is (1.5*2
                // + 3)/3 = 2.
                Indicators[trendIndex].Styles[TrendOutputPort].Widths[n] = (Indicators[trendIndex].Styles[TrendOutputPort].Widths[n - 1] * (i2) + increase[n]) / period;
            }
        }

        /// <summary>
        /// Mirror of ComputeAverageGains with the difference reversed, so only falls, counted as
        /// positive amounts, feed the same seed and smoothing steps.
        /// </summary>
        void ComputeAverageLosses(int trendIndex, int TrendOutputPort, float[] PriceVals)
        {

            if (Series[trendIndex].Variant243C.Period < 1) Series[trendIndex].Variant243C.Period = 1;

            float price;
            float[] increase;
            int period = Series[trendIndex].Variant243C.Period;

            // Create bufer to store trend values
            increase = new float[Bars.Length];

            Indicators[trendIndex].Styles[TrendOutputPort].Widths = new float[Bars.Length];


            int Max = Math.Min(FNextRHSBarTick + 1, LastVisibleRecord);
            //First calculate increments
            for (int day = period - 1; day < Max; day++)
            {
                // The older price minus the newer one is positive only when the price dropped over
                // the window.
                price = PriceVals[day - period + 1] - PriceVals[day];
                if (price > 0) { increase[day] = price; }
            }

            //Find total 
            float total = 0;
            for (int i = 1; i < period; i++)
            {
                total = total + increase[i];
            }

            for (int x = 0; x < period; x++) Indicators[trendIndex].Styles[TrendOutputPort].Widths[x] = float.NaN;
            Indicators[trendIndex].Styles[TrendOutputPort].Widths[period - 1] = total / period;


            //Now compute trends for the rest

            int i2 = period - 1;

            for (int n = period; n < Max; n++)
            {
                Indicators[trendIndex].Styles[TrendOutputPort].Widths[n] = (Indicators[trendIndex].Styles[TrendOutputPort].Widths[n - 1] * (i2) + increase[n]) / period;

            }
        }

        /// <summary>
        /// Adaptive moving average. The smoothing factor moves between a fast and a slow constant
        /// according to how directly the bar Heading values moved over the last Minimum bars.
        /// </summary>
        void ApplyAdaptiveMovingAverage(int trendIndex, int TrendOutputPort, float[] PriceVals)
        {
            try
            {
                // With fewer bars than the Minimum window there is nothing to compute, and the
                // output array is left untouched.
                if (FNextRHSBarTick < Series[trendIndex].Variant243D.Minimum) return; //not enough bars

                int alpsize = Series[trendIndex].Variant243D.Offset + 1;
                // Fast constant 2/(Offset+1) and slow constant 2/(Sequence+1). For example, Offset
                // 1 gives 1, and Sequence 29 gives about 0.0667.
                float OmegaF = (float)(Convert.ToDecimal(2) / (alpsize));
                float LambdaF = (float)(Convert.ToDecimal(2) / (Series[trendIndex].Variant243D.Sequence + 1));
                Indicators[trendIndex].Styles[TrendOutputPort].Widths = new float[PriceVals.Length];
                int alreadyCalc = Series[trendIndex].Variant243D.Minimum;

                List<float> list = PriceVals.ToList();

                // Index of the first positive price. Leading zero prices are skipped, so the
                // window starts after them.
                int offset = list.FindIndex(x => x > 0.0);
                alreadyCalc = offset + alreadyCalc;

                int start2 = alreadyCalc;

                // The average is seeded with the raw price of the bar just before the first
                // computed bar.
                Indicators[trendIndex].Styles[TrendOutputPort].Widths[start2 - 1] = PriceVals[start2 - 1]; 
                float numerator;
                float Oc;
                float alph;
                for (int c = start2; c < Bars.Length; c++)
                {
                    // A zero price is replaced by NaN in the caller's array, so later readers of
                    // PriceVals see NaN as well.
                    if (PriceVals[c] == 0) PriceVals[c] = float.NaN;
 
                    numerator = 0.0F;
                    alph = 0.0F;
                    // Net change of Heading across alreadyCalc bars, compared below with the sum
                    // of Minimum one-bar absolute changes.
                    Oc = Math.Abs(Bars[c].Heading - Bars[c - alreadyCalc].Heading);
                    for (int p = alreadyCalc - 1; p >= offset; p--)
                    {
                        numerator = numerator + Math.Abs(Bars[c-p].Heading - Bars[c-p-1].Heading);
                    }
                    if (numerator > 0)
                        alph = (float)Math.Round((Oc / numerator), 2);
                    
                    // The factor is the ratio blended between the slow and fast constants and then
                    // squared. With ratio 0.5, fast 1 and slow 0.0667, this gives 0.533 squared,
                    // about 0.284.
                    var val = Convert.ToSingle(Math.Pow(alph * (OmegaF - LambdaF) + LambdaF, 2));

                    Indicators[trendIndex].Styles[TrendOutputPort].Widths[c] = Indicators[trendIndex].Styles[TrendOutputPort].Widths[c - 1]
                        + val * (PriceVals[c] - Indicators[trendIndex].Styles[TrendOutputPort].Widths[c - 1])
                        ;
                    // A result of exactly zero is shown as NaN, so it is not drawn.
                    if (Indicators[trendIndex].Styles[TrendOutputPort].Widths[c] == 0) Indicators[trendIndex].Styles[TrendOutputPort].Widths[c] = float.NaN;
                }
                
                return;
            }
            catch (Exception ex)
            {
                // Any exception is logged and swallowed, leaving whatever part of Widths was
                // already written.
                ErrorLogger.LogError(ex);
            }
        }

        /// <summary>
        /// On-balance volume. Ticks are added when Heading rises, subtracted when it falls, and
        /// every running total is rounded to an integer.
        /// </summary>
        void CalculateOnBalanceVolume(int trendIndex, int TrendOutputPort)
        {
                int Max = FNextRHSBarTick + 1;
                int tmpInt = 0;
                Indicators[trendIndex].Styles[TrendOutputPort].Widths = new float[Bars.Length];
                // The running total starts at the first bar's Ticks.
                Indicators[trendIndex].Styles[TrendOutputPort].Widths[0] = Bars[0].Ticks;
                for (int i = 1; i < Max; i++)
                {
                    if (Bars[i].Heading > Bars[i - 1].Heading)
                    {
                        Indicators[trendIndex].Styles[TrendOutputPort].Widths[i] = Convert.ToInt32(Indicators[trendIndex].Styles[TrendOutputPort].Widths[i - 1] + Bars[i].Ticks);
                        tmpInt = 1;
                        continue;
                    }

                    if (Bars[i].Heading < Bars[i - 1].Heading)
                    {
                        Indicators[trendIndex].Styles[TrendOutputPort].Widths[i] = Convert.ToInt32(Indicators[trendIndex].Styles[TrendOutputPort].Widths[i - 1] - Bars[i].Ticks);

                        tmpInt = 1;
                        continue;
                    }
                    // On a flat bar the direction of the bar before decides. For example, Heading
                    // 10, 11, 11 with Ticks 5, 3, 4 gives 5, 8, 12.
                    if (Bars[i].Heading == Bars[i - 1].Heading)
                    {
                        if (i > 1 && Bars[i - 1].Heading > Bars[i - 2].Heading)
                        {
                            Indicators[trendIndex].Styles[TrendOutputPort].Widths[i] = Convert.ToInt32(Indicators[trendIndex].Styles[TrendOutputPort].Widths[i - 1] + Bars[i].Ticks);
                            tmpInt = 1;
                            continue;
                        }

                        if (i > 1 && Bars[i - 1].Heading < Bars[i - 2].Heading)
                        {
                            Indicators[trendIndex].Styles[TrendOutputPort].Widths[i] = Convert.ToInt32(Indicators[trendIndex].Styles[TrendOutputPort].Widths[i - 1] - Bars[i].Ticks);
                            tmpInt = 1;
                            continue;
                        }

                        // The total is carried unchanged for a flat bar after a flat bar, or at
                        // the second bar.
                        Indicators[trendIndex].Styles[TrendOutputPort].Widths[i] = Indicators[trendIndex].Styles[TrendOutputPort].Widths[i - 1];
                        continue;
                    }

                    // This is reached only when all three comparisons are false, as with a NaN
                    // Heading. tmpInt is 0 until the first rise or fall, then stays 1, so Ticks
                    // are added only after that.
                    Indicators[trendIndex].Styles[TrendOutputPort].Widths[i] = Convert.ToInt32(Indicators[trendIndex].Styles[TrendOutputPort].Widths[i - 1] + tmpInt * Bars[i].Ticks);

                }
            }

        /// <summary>
        /// Percentage envelope. It writes an upper band on TrendOutputPort and a lower band on the
        /// next port, both shifted right by Sequence bars.
        /// </summary>
        void CalculateEnvelopes(int trendIndex, int TrendOutputPort, float[] PriceVals)
        {
            float[] basis;
            int Max = FNextRHSBarTick + 1;

            if (FNextRHSBarTick < Series[trendIndex].Variant243D.Offset) return; //not enough bars
            // A percentage above 100 returns early, which prevents the lower band from going below
            // zero for a positive basis.
            if (Series[trendIndex].Variant243D.Minimum > 100) return;

            CalculateMovingAverage(trendIndex, TrendOutputPort, Series[trendIndex].Variant243D.Offset, Series[trendIndex].Variant243D.Scale, 0, PriceVals);

            basis = new float[PriceVals.Length];
            Indicators[trendIndex].Styles[TrendOutputPort + 1].Widths = new float[PriceVals.Length];
            // The values CalculateMovingAverage leaves on this port are copied out first, because
            // the loop below overwrites that array with the upper band.
            Array.Copy(Indicators[trendIndex].Styles[TrendOutputPort].Widths, basis, basis.Length);

            // Upper band on this port, lower band on the next one
            for (int i = 0; i < Max; i++)
            {
                // With a basis of 200 and Minimum 5, the upper band is 210 and the lower band is
                // 190.
                Indicators[trendIndex].Styles[TrendOutputPort].Widths[i] = basis[i] + basis[i] * Series[trendIndex].Variant243D.Minimum / 100f;
                Indicators[trendIndex].Styles[TrendOutputPort + 1].Widths[i] = basis[i] - basis[i] * Series[trendIndex].Variant243D.Minimum / 100f;
            }

            Indicators[trendIndex].Styles[TrendOutputPort].Widths = LagSeries(Indicators[trendIndex].Styles[TrendOutputPort].Widths, Series[trendIndex].Variant243D.Sequence, Max);
            Indicators[trendIndex].Styles[TrendOutputPort + 1].Widths = LagSeries(Indicators[trendIndex].Styles[TrendOutputPort + 1].Widths, Series[trendIndex].Variant243D.Sequence, Max);
        }

        /// <summary>
        /// Returns a copy of source shifted right by lag, so shifted[i] = source[i - lag]. With lag
        /// 2, shifted[5] = source[3].
        /// </summary>
        float[] LagSeries(float[] source, int lag, int count)
        {
            float[] shifted = new float[source.Length];
            int start = 0;
            // For a positive lag, the first lag entries, and every entry from count onward, are
            // left as 0.
            if (lag > 0) start = lag;

            for (int i = start; i < count; i++)
            {
                shifted[i] = source[i - lag];
            }
            return shifted;
        }
        #endregion
    }
}
