/*
 * Computes Ichimoku-style midpoint lines and a directional movement / ADX indicator for the chart.
 * Each result is a per-bar float array stored in Indicators[indicatorIndex].Styles[...].Widths.
 * The midpoint methods build a per-bar series from Bars, pass it to ComputeRollingMax and then
 * ComputeRollingMinimum, and read the results back from the style Widths arrays before averaging
 * them. ComputeSpanAverage averages whatever Styles[0] and Styles[1] already hold, so those lines
 * must be filled before it runs. The ADX routine keeps all of its work in local arrays and
 * replaces Styles[0] to Styles[2] only at the end.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using ColorPickerUi;

namespace CalmeTra
{
    public partial class FrmChartNew : Form
    {


        #region Private Datafiles

        #endregion
        #region private DataFile
        #endregion
        #region Private Chartdata
        #endregion

        // Senkou Span B: midpoint of the 52-period high and low
        private void ComputeSenkouSpanB(int indicatorIndex, int styleIndex)
        {
            float[] fastK = new float[Bars.Length];
            float[] slowK = new float[Bars.Length];

            // Each bar's Longitude is collected with LINQ and given to ComputeRollingMax with a
            // 52-bar window, targeting the style slot at Indicators[indicatorIndex].Count.
            fastK = Bars.AsEnumerable()
                .Select(bar => bar.Longitude)
                .ToArray();
            ComputeRollingMax(indicatorIndex, Indicators[indicatorIndex].Count, 52, fastK);

            // Only when Styles[styleIndex] holds an array is there anything to read back;
            // otherwise the method ends without writing.
            if (Indicators[indicatorIndex].Styles[styleIndex].Widths != null)
            {
                fastK = Indicators[indicatorIndex].Styles[styleIndex].Widths;

                slowK = Bars.AsEnumerable()
                    .Select(bar => bar.Latitude)
                    .ToArray();
                // Same pattern for the lower side: Latitude of each bar goes through a 52-bar
                // rolling minimum.
                ComputeRollingMinimum(indicatorIndex, Indicators[indicatorIndex].Count, 52, slowK);

                // If the output slot has no array, returning here avoids indexing into null in the
                // loop below.
                if (Indicators[indicatorIndex].Styles[Indicators[indicatorIndex].Count].Widths == null) return;
                slowK = Indicators[indicatorIndex].Styles[styleIndex].Widths;

                // A zero in either input counts as "no value", and that index keeps its prior
                // content; for example, 10 and 6 give 8, while 10 and 0 write nothing.
                for (int i = 0; i < slowK.Length; i++)
                    if (fastK[i] != 0f && slowK[i] != 0f)
                        Indicators[indicatorIndex]
                            .Styles[Indicators[indicatorIndex].Count]
                            .Widths[i] = (fastK[i] + slowK[i]) / 2f;
            }
        }

        // Average of the first two lines of the indicator
        private void ComputeSpanAverage(int indicatorIndex, int styleIndex)
        {
            // Starts from a fresh zero-filled array, so every index the loop skips reads as zero.
            Indicators[indicatorIndex].Styles[styleIndex].Widths = new float[Bars.Length];

            // Index 51 is the first bar with a full 52-bar window (indices 0 to 51). The loop
            // stops before LastVisibleRecord, so Styles[0] and Styles[1] must be at least that
            // long.
            for (int i = 51; i < LastVisibleRecord; i++)
            {
                // Both lines must be nonzero, so 12 and 8 give 10, and a missing value on either
                // side leaves the slot untouched.
                if (Indicators[indicatorIndex].Styles[0].Widths[i] != 0f &&
                    Indicators[indicatorIndex].Styles[1].Widths[i] != 0f)
                    Indicators[indicatorIndex]
                        .Styles[Indicators[indicatorIndex].Count]
                        .Widths[i] = (Indicators[indicatorIndex]
                            .Styles[0].Widths[i] +
                            Indicators[indicatorIndex]
                            .Styles[1].Widths[i]) / 2f;
            }
        }

        // Kijun-sen: midpoint of the 26-period high and low
        private void ComputeKijunSen(int indicatorIndex, int styleIndex)
        {
            float[] fastK = new float[Bars.Length];
            float[] slowK = new float[Bars.Length];

            fastK = Bars.AsEnumerable()
                .Select(bar => bar.Longitude)
                .ToArray();
            // Same steps as the 52-bar version, but with a 26-bar window.
            ComputeRollingMax(indicatorIndex, Indicators[indicatorIndex].Count, 26, fastK);

            if (Indicators[indicatorIndex].Styles[styleIndex].Widths != null)
            {
                fastK = Indicators[indicatorIndex].Styles[styleIndex].Widths;

                slowK = Bars.AsEnumerable()
                    .Select(bar => bar.Latitude)
                    .ToArray();
                ComputeRollingMinimum(indicatorIndex, Indicators[indicatorIndex].Count, 26, slowK);

                if (Indicators[indicatorIndex].Styles[Indicators[indicatorIndex].Count].Widths == null) return;
                slowK = Indicators[indicatorIndex].Styles[styleIndex].Widths;

                // Unlike the 52-bar version, every index is averaged with no zero test. Leading
                // bars where both inputs are 0 therefore get 0, and fastK must be at least as long
                // as slowK.
                for (int i = 0; i < slowK.Length; i++)
                    Indicators[indicatorIndex]
                        .Styles[Indicators[indicatorIndex].Count]
                        .Widths[i] = (fastK[i] + slowK[i]) / 2f;
            }
        }

        // Tenkan-sen: midpoint of the 9-period high and low
        private void ComputeTenkanSen(int indicatorIndex, int styleIndex)
        {
            float[] fastK = new float[Bars.Length];
            float[] slowK = new float[Bars.Length];

            fastK = Bars.AsEnumerable()
                .Select(bar => bar.Longitude)
                .ToArray();
            // A 9-bar window; here every read and write uses the slot at
            // Indicators[indicatorIndex].Count.
            ComputeRollingMax(indicatorIndex, Indicators[indicatorIndex].Count, 9, fastK);

            if (Indicators[indicatorIndex].Styles[Indicators[indicatorIndex].Count].Widths != null)
            {
                // fastK keeps the array reference present after the max pass, taken before the
                // minimum pass runs.
                fastK = Indicators[indicatorIndex].Styles[Indicators[indicatorIndex].Count].Widths;

                slowK = Bars.AsEnumerable()
                    .Select(bar => bar.Latitude)
                    .ToArray();
                ComputeRollingMinimum(indicatorIndex, Indicators[indicatorIndex].Count, 9, slowK);

                if (Indicators[indicatorIndex].Styles[Indicators[indicatorIndex].Count].Widths == null) return;
                slowK = Indicators[indicatorIndex].Styles[Indicators[indicatorIndex].Count].Widths;

                for (int i = 0; i < slowK.Length; i++)
                    Indicators[indicatorIndex]
                        .Styles[Indicators[indicatorIndex].Count]
                        .Widths[i] = (fastK[i] + slowK[i]) / 2f;
            }
        }
        // Directional movement index and average directional index
        private void ComputeAverageDirectionalIndex(int indicatorIndex, int styleIndex, float[] firstBuffer, float[] secondBuffer, float[] thirdBuffer)
        {
            // Initialize DMI components
            float[] plusDM = new float[Bars.Length];
            float[] minusDM = new float[Bars.Length];

            // Sum tracking for average computation
            float[] smoothedTR = new float[Bars.Length];
            float[] smoothedPlusDM = new float[Bars.Length];
            float[] smoothedMinusDM = new float[Bars.Length];

            float[] plusDI = new float[Bars.Length];
            float[] minusDI = new float[Bars.Length];
            float[] sumDI = new float[Bars.Length];
            float[] absDiffDI = new float[Bars.Length];
            float[] diffOverSumDI = new float[Bars.Length];
            float[] adx = new float[Bars.Length];

            // remainingPeriods starts at Period and is not changed until the ADX loop, where it
            // counts down the bars summed into the seed value.
            int remainingPeriods = Series[indicatorIndex].Variant243F.Period;
            float trueHigh = 0f;
            float trueLow = 0f;
            int eligibility = FNextRHSBarTick + 1;

            // The DMI pass runs only when Period does not exceed FNextRHSBarTick + 1.
            if (Series[indicatorIndex].Variant243F.Period <= eligibility)
            {
                if (IDayBarSize == 0 && FChartPeriod == 'I') return;

                Indicators[indicatorIndex].Styles[styleIndex].Widths = new float[Bars.Length];
                Indicators[indicatorIndex].Styles[styleIndex + 2].Widths = new float[Bars.Length];

                // Starts at 1 because each step compares against the previous bar; the last index
                // processed is FNextRHSBarTick.
                for (int idx = 1; idx < FNextRHSBarTick + 1; idx++)
                {
                    // true high/low extract
                    trueHigh = Bars[idx].Latitude;
                    trueLow = Bars[idx].Longitude;

                    // +DM and -DM
                    plusDM[idx] = trueLow - Bars[idx - 1].Longitude;
                    minusDM[idx] = Bars[idx - 1].Latitude - trueHigh;

                    if (plusDM[idx] < 0f) plusDM[idx] = 0f;
                    if (minusDM[idx] < 0f) minusDM[idx] = 0f;

                    // Determine DM direction
                    if (minusDM[idx] == plusDM[idx])
                    {
                        minusDM[idx] = 0f;
                        plusDM[idx] = 0f;
                    }
                    else if (plusDM[idx] < minusDM[idx])
                        plusDM[idx] = 0f;
                    else if (minusDM[idx] < plusDM[idx])
                        minusDM[idx] = 0f;

                    // True Range
                    float tr1 = trueLow - trueHigh;
                    float tr2 = System.Math.Abs(trueLow - Bars[idx - 1].Heading);
                    float tr3 = System.Math.Abs(trueHigh - Bars[idx - 1].Heading);
                    float trueRange = System.Math.Max(tr1, tr2);
                    trueRange = System.Math.Max(trueRange, tr3);

                    // Smoothed averages
                    if (idx < remainingPeriods)
                    {
                        // Accumulate sums during initial period
                        smoothedTR[idx] = 0f;
                        smoothedPlusDM[idx] = 0f;
                        smoothedMinusDM[idx] = 0f;
                        smoothedTR[remainingPeriods] = smoothedTR[remainingPeriods] + plusDM[idx];
                        smoothedPlusDM[remainingPeriods] = smoothedPlusDM[remainingPeriods] + minusDM[idx];
                        smoothedMinusDM[remainingPeriods] = smoothedMinusDM[remainingPeriods] + trueRange;
                    }
                    else if (idx == remainingPeriods)
                    {
                        smoothedTR[remainingPeriods] = smoothedTR[remainingPeriods] + plusDM[idx];
                        smoothedPlusDM[remainingPeriods] = smoothedPlusDM[remainingPeriods] + minusDM[idx];
                        smoothedMinusDM[remainingPeriods] = smoothedMinusDM[remainingPeriods] + trueRange;
                    }
                    else
                    {
                        // Wilder step: previous minus previous/Period plus the new term. With
                        // Period 14, previous 140 and new 5, this gives 140 − 10 + 5 = 135.
                        smoothedTR[idx] = smoothedTR[idx - 1] - smoothedTR[idx - 1] / Series[indicatorIndex].Variant243F.Period + plusDM[idx];
                        smoothedPlusDM[idx] = smoothedPlusDM[idx - 1] - smoothedPlusDM[idx - 1] / Series[indicatorIndex].Variant243F.Period + minusDM[idx];
                        smoothedMinusDM[idx] = smoothedMinusDM[idx - 1] - smoothedMinusDM[idx - 1] / Series[indicatorIndex].Variant243F.Period + trueRange;
                    }

                    // DI values
                    plusDI[idx] = smoothedTR[idx] / smoothedMinusDM[idx] * 100f;
                    minusDI[idx] = smoothedPlusDM[idx] / smoothedMinusDM[idx] * 100f;

                    // DX computation
                    sumDI[idx] = System.Math.Abs(plusDI[idx] + minusDI[idx]);
                    absDiffDI[idx] = System.Math.Abs(plusDI[idx] - minusDI[idx]);
                    // DX is |a − b| / |a + b| × 100; for example, 30 and 10 give 20 / 40 × 100 =
                    // 50.
                    diffOverSumDI[idx] = absDiffDI[idx] / sumDI[idx] * 100f;
                }

                // Smoothed ADX
                for (int idx = 0; idx < diffOverSumDI.Length; idx++)
                {
                    if (idx < Series[indicatorIndex].Variant243F.Period)
                    {
                        adx[idx] = 0f;
                    }
                    else if (remainingPeriods > 0)
                    {
                        // This stops the pass when index Period × 2 would fall outside the array.
                        if (Series[indicatorIndex].Variant243F.Period * 2 >= adx.Length) break;
                        adx[Series[indicatorIndex].Variant243F.Period * 2] =
                            adx[Series[indicatorIndex].Variant243F.Period * 2] + diffOverSumDI[idx];

                        remainingPeriods--;
                        if (remainingPeriods == 0)
                            adx[Series[indicatorIndex].Variant243F.Period * 2 - 1] =
                                adx[Series[indicatorIndex].Variant243F.Period * 2] / Series[indicatorIndex].Variant243F.Period;
                    }
                    else
                    {
                        // Past FNextRHSBarTick the DX values are 0, so the line decays by a factor
                        // of (Period − 1) / Period per bar.
                        adx[idx] = (adx[idx - 1] * (Series[indicatorIndex].Variant243F.Period - 1) + diffOverSumDI[idx]) / Series[indicatorIndex].Variant243F.Period;
                    }
                }

                // Final assignment
                Indicators[indicatorIndex].Styles[0].Widths = plusDI;
                Indicators[indicatorIndex].Styles[1].Widths = minusDI;
                Indicators[indicatorIndex].Styles[2].Widths = adx;
            }
        }
    }
}
