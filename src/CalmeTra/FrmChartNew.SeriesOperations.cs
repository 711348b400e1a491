/*
 * Builds derived per-bar series, such as sums, ratios, rolling minimums, running totals,
 * regression bands and a strength index, from price arrays on the chart form. Most methods
 * allocate a fresh float array in Indicators[chartNumber].Styles[chartSeriesNumber].Widths and
 * fill it up to bar FNextRHSBarTick, some also capped at LastVisibleRecord; later slots stay zero.
 * Tuning values come from the Series[chartNumber] variant fields. The regression writes three
 * adjacent slots. The strength index runs two move averages through one slot and copies each
 * result out before the next call replaces Widths.
 */
using System;
using System.Windows.Forms;
using ColorPickerUi;

namespace CalmeTra
{
    public partial class FrmChartNew : Form
    {
        private void FilterByPercentChange(int chartNumber, int chartSeriesNumber, float[] result)
        {
            // The loop bound is the last filled bar plus one. The array has result.Length slots,
            // so result must be at least that long.
            int num = FNextRHSBarTick + 1;
            // Spread is the percent threshold. It is also compared against the bar count, and when
            // there are fewer bars than that value nothing is written and Widths keeps its
            // previous array.
            if (FNextRHSBarTick >= Series[chartNumber].Variant243E.Spread)
            {
                Indicators[chartNumber].Styles[chartSeriesNumber].Widths = new float[result.Length];
                Indicators[chartNumber].Styles[chartSeriesNumber].Widths[0] = result[0];
                for (int index = 1; index < num; ++index)
                {
                    // A bar is kept only if it moved at least Spread percent from the last kept
                    // value, measured against the new value; otherwise the last kept value carries
                    // forward. With Spread 5 and 100 last kept: 103 gives about 2.9% and stays
                    // 100; 106 gives about 5.7% and becomes 106.
                    if ((double)Math.Abs((result[index] - Indicators[chartNumber].Styles[chartSeriesNumber].Widths[index - 1]) * 100f / result[index]) >= Series[chartNumber].Variant243E.Spread)
                        Indicators[chartNumber].Styles[chartSeriesNumber].Widths[index] = result[index];
                    else
                        Indicators[chartNumber].Styles[chartSeriesNumber].Widths[index] = Indicators[chartNumber].Styles[chartSeriesNumber].Widths[index - 1];
                }
            }
        }

        private void AddSeries(int chartNumber, int chartSeriesNumber, float[] volume, float[] close)
        {
            // The output is sized to Bars.Length, while volume and close are read only up to
            // FNextRHSBarTick.
            int num = FNextRHSBarTick + 1;
            Indicators[chartNumber].Styles[chartSeriesNumber].Widths = new float[Bars.Length];
            for (int index = 0; index < num; ++index)
                Indicators[chartNumber].Styles[chartSeriesNumber].Widths[index] = volume[index] + close[index];
        }

        private void ComputeRollingMinimum(int chartNumber, int chartSeriesNumber, int periods, float[] close)
        {
            // Too few bars for one full window leaves Widths untouched.
            if (FNextRHSBarTick < periods)
                return;
            float num2;
            try
            {
                int index1 = periods - 1;
                int offset;
                // When SecondValue is 0, each minimum is written one bar to the right of its
                // window's last bar. The extra periods slots in the array leave room for that
                // shift.
                if (Series[chartNumber].Variant243B.SecondValue == 0)
                    offset = 1;
                else
                    offset = 0;
                Indicators[chartNumber].Styles[chartSeriesNumber].Widths = new float[close.Length + periods];
                // This runs to Bars.Length rather than FNextRHSBarTick, so close must hold at
                // least Bars.Length values. An index error is caught and logged below.
                while (index1 < Bars.Length)
                {
                    num2 = 0.0f;
                    for (int index2 = index1 - periods + 1; index2 <= index1; ++index2)
                    {
                        // Zero doubles as "no value yet", so a zero close is replaced by the next
                        // close in the window. Example: periods 3 and closes 5, 3, 4 give a
                        // minimum of 3.
                        if ((double)close[index2] < (double)num2 || (double)num2 == 0.0)
                            num2 = close[index2];
                    }
                    Indicators[chartNumber].Styles[chartSeriesNumber].Widths[index1 + offset] = num2;
                    ++index1;
                }
            }
            catch (Exception ex)
            {
                ErrorLogger.LogError(ex);
            }
        }

        private void MultiplySeries(int chartNumber, int chartSeriesNumber, float[] close1, float[] close2)
        {
            // The fill is capped by both the last bar and the last visible record.
            int num = Math.Min(FNextRHSBarTick + 1, LastVisibleRecord);
            Indicators[chartNumber].Styles[chartSeriesNumber].Widths = new float[close1.Length];
            for (int index = 0; index < num; ++index)
                Indicators[chartNumber].Styles[chartSeriesNumber].Widths[index] = close1[index] * close2[index];
        }

        private void DivideSeries(int chartNumber, int chartSeriesNumber, float[] close1, float[] close2)
        {
            int num = FNextRHSBarTick + 1;
            Indicators[chartNumber].Styles[chartSeriesNumber].Widths = new float[Bars.Length];
            // Float division by a zero close2 yields infinity or NaN rather than throwing.
            for (int index = 0; index < num; ++index)
                Indicators[chartNumber].Styles[chartSeriesNumber].Widths[index] = close1[index] / close2[index];
        }

        private void FlagEqualValues(int chartNumber, int chartSeriesNumber, float[] close1, float[] close2)
        {
            int num = FNextRHSBarTick + 1;
            Indicators[chartNumber].Styles[chartSeriesNumber].Widths = new float[Bars.Length];
            for (int index = 0; index < num; ++index)
            {
                // Matching bars are handed to CopySeriesValues with their index. Every other bar
                // stays 0.
                if ((double)close1[index] == (double)close2[index])
                    CopySeriesValues(chartNumber, chartSeriesNumber, index);
            }
        }

        private void SubtractSeries(int chartNumber, int chartSeriesNumber, float[] close1, float[] close2)
        {
            int num = FNextRHSBarTick + 1;
            Indicators[chartNumber].Styles[chartSeriesNumber].Widths = new float[Bars.Length];
            for (int index = 0; index < num; ++index)
            {
                // A zero in either input leaves that bar at 0 instead of producing a difference.
                if ((double)close1[index] != 0.0 && (double)close2[index] != 0.0)
                    Indicators[chartNumber].Styles[chartSeriesNumber].Widths[index] = close1[index] - close2[index];
            }
        }

        private void ComputeRunningSum(int chartNumber, int chartSeriesNumber, float[] close)
        {
            int num1 = Math.Min(FNextRHSBarTick + 1, LastVisibleRecord);
            Indicators[chartNumber].Styles[chartSeriesNumber].Widths = new float[close.Length];
            // The first bar is seeded before the loop, so close must have at least one element
            // even when no bars are filled. For closes 2, 3, 4 the output is 2, 5, 9.
            Indicators[chartNumber].Styles[chartSeriesNumber].Widths[0] = close[0];
            for (int index = 1; index < num1; ++index)
                Indicators[chartNumber].Styles[chartSeriesNumber].Widths[index] = Indicators[chartNumber].Styles[chartSeriesNumber].Widths[index - 1] + close[index];
        }

        private void ComputeRunningAverage(int chartNumber, int chartSeriesNumber, float[] close)
        {
            float num = 0.0f;
            int num1 = Math.Min(FNextRHSBarTick + 1, LastVisibleRecord);
            Indicators[chartNumber].Styles[chartSeriesNumber].Widths = new float[close.Length];
            // The running total is divided by the count of bars seen so far. For closes 2, 4, 6
            // the output is 2, 3, 4.
            num = close[0];
            Indicators[chartNumber].Styles[chartSeriesNumber].Widths[0] = num;
            for (int index = 1; index < num1; ++index)
            {
                num += close[index];
                Indicators[chartNumber].Styles[chartSeriesNumber].Widths[index] = num / (float)(index + 1);
            }
        }

        private void ComputeMidpoints(int chartNumber, int chartSeriesNumber, float[] high, float[] low)
        {
            int num = System.Math.Min(FNextRHSBarTick + 1, LastVisibleRecord);
            Indicators[chartNumber].Styles[chartSeriesNumber].Widths = new float[high.Length];
            for (int index = 0; index < num; ++index)
                Indicators[chartNumber].Styles[chartSeriesNumber].Widths[index] = (high[index] + low[index]) / 2f;
        }

        private void ComputeLinearRegression(int chartNumber, int chartSeriesNumber, float[] close)
        {
            float num1 = 0.0f;
            float num2 = 0.0f;
            float num3 = 0.0f;
            float num4 = 0.0f;
            float num5 = 0.0f;
            try
            {
                // The guard uses Floor, the standard-deviation period, while the regression window
                // below is Spread bars long.
                if (FNextRHSBarTick < Series[chartNumber].Variant243E.Floor)
                    return;
                Indicators[chartNumber].Styles[chartSeriesNumber].Widths = new float[close.Length];
                // The lower band slot is allocated here. The middle slot (chartSeriesNumber + 1)
                // is filled by ComputeStandardDeviation.
                Indicators[chartNumber].Styles[chartSeriesNumber + 2].Widths = new float[close.Length];
                int num8 = Math.Min(FNextRHSBarTick + 1, LastVisibleRecord);
                for (int index = (int)Series[chartNumber].Variant243E.Spread - 1; index < num8; ++index)
                {
                    num1 = 0.0f;
                    num2 = 0.0f;
                    num3 = 0.0f;
                    num4 = 0.0f;
                    num5 = 0.0f;
                    int num9 = (int)Series[chartNumber].Variant243E.Spread - 1;
                    // Within each window, x runs from Spread - 1 at the oldest bar down to 0 at
                    // the current bar. num1 to num4 accumulate Σx, Σy, Σxy and Σx². num5
                    // accumulates Σy² but is not read afterward.
                    while (num9 >= 0)
                    {
                        num1 += (float)num9;
                        num2 += close[index - num9];
                        num3 += (float)num9 * close[index - num9];
                        num4 += (float)num9 * (float)num9;
                        num5 += close[index - num9] * close[index - num9];
                        --num9;
                    }
                    // num10 is nΣx² − (Σx)², with n equal to Spread, and num11 is the slope (nΣxy
                    // − ΣxΣy) / num10. A Spread of 1 makes num10 zero.
                    float num10 = Series[chartNumber].Variant243E.Spread * num4 - num1 * num1;
                    float num11 = (Series[chartNumber].Variant243E.Spread * num3 - num1 * num2) / num10;
                    float num12 = Series[chartNumber].Variant243E.Spread;
                    float num13 = (num2 + num11 * num1) / num12;
                    // The stored value is num13 minus the slope times Spread.
                    Indicators[chartNumber].Styles[chartSeriesNumber].Widths[index] = num13 - num11 * Series[chartNumber].Variant243E.Spread;
                }
                ComputeStandardDeviation(chartNumber, chartSeriesNumber + 1, close, Series[chartNumber].Variant243E.Floor, 'S');
                // This overwrites the caller's close array with the deviation series, so the
                // caller must not rely on close afterward. The deviation array must be at least
                // close.Length long.
                Array.Copy(Indicators[chartNumber].Styles[chartSeriesNumber + 1].Widths, close, close.Length);
                for (int index = 0; index < num8; ++index)
                {
                    // Bands are the regression line plus and minus the deviation times Spread,
                    // written into slots +1 and +2.
                    Indicators[chartNumber].Styles[chartSeriesNumber + 1].Widths[index] = Indicators[chartNumber].Styles[chartSeriesNumber].Widths[index] + close[index] * Series[chartNumber].Variant243E.Spread;
                    Indicators[chartNumber].Styles[chartSeriesNumber + 2].Widths[index] = Indicators[chartNumber].Styles[chartSeriesNumber].Widths[index] - close[index] * Series[chartNumber].Variant243E.Spread;
                }
            }
            catch (Exception ex)
            {
                ErrorLogger.LogError(ex);
            }
        }

        private void UpdateIndicator(int chartNumber, int chartSeriesNumber, float[] close)
        {
            if (FNextRHSBarTick < Series[chartNumber].Variant243C.Period)
                return;
            // Up moves go to this slot and down moves to the next one, so two consecutive style
            // slots must exist.
            CalculateSmoothedUpMoves(chartNumber, chartSeriesNumber, close);
            CalculateSmoothedDownMoves(chartNumber, chartSeriesNumber + 1, close);
        }

        private void ComputeRelativeStrengthIndex2(int chartNumber, int chartSeriesNumber, float[] close)
        {
            if (FNextRHSBarTick < Series[chartNumber].Variant243C.Period)
                return;
            float[] result1 = null;
            float[] result2 = null;
            int num1 = Math.Min(FNextRHSBarTick + 1, LastVisibleRecord);
            ComputeUpMoveAverage(chartNumber, chartSeriesNumber, Series[chartNumber].Variant243C.Period, close);
            // Both averages are written into the same slot, so each is copied out before the next
            // call reallocates Widths.
            result1 = new float[Indicators[chartNumber].Styles[chartSeriesNumber].Widths.Length];
            Array.Copy(Indicators[chartNumber].Styles[chartSeriesNumber].Widths, result1, result1.Length);
            ComputeDownMoveAverage(chartNumber, chartSeriesNumber, Series[chartNumber].Variant243C.Period, close);
            result2 = new float[Indicators[chartNumber].Styles[chartSeriesNumber].Widths.Length];
            Array.Copy(Indicators[chartNumber].Styles[chartSeriesNumber].Widths, result2, result2.Length);
            int index = 0;
            while (index < num1)
            {
                // The ratio of average up move to average down move. For example, 2 / 1 gives 100
                // − 100/3 ≈ 66.67. A zero down average makes the ratio infinite and the result
                // 100.
                float num2 = result1[index] / result2[index];
                switch (num2 != 0.0)
                {
                    case false:
                        // A zero ratio, meaning no up moves, maps to 0.
                        Indicators[chartNumber].Styles[chartSeriesNumber].Widths[index] = 0.0f;
                        break;
                    default:
                        Indicators[chartNumber].Styles[chartSeriesNumber].Widths[index] = 100f - 100f / (1f + num2);
                        break;
                }
                ++index;
            }
        }

        private void ComputeDownMoveAverage(int chartNumber, int chartSeriesNumber, int periods, float[] close)
        {
            // A period below 1 is raised to 1 before reaching CalculateSMA.
            if (periods < 1)
                periods = 1;
            float num1 = 0.0f;
            float[] result2 = new float[Bars.Length];
            Indicators[chartNumber].Styles[chartSeriesNumber].Widths = new float[Bars.Length];
            int num2 = Math.Min(FNextRHSBarTick + 1, LastVisibleRecord);
            for (int index = 1; index < num2; ++index)
            {
                // Only drops from the previous bar are recorded as positive amounts; rises and bar
                // 0 stay 0. For closes 10, 8, 9 the moves are 0, 2, 0.
                num1 = close[index - 1] - close[index];
                if ((double)num1 > 0.0)
                    result2[index] = num1;
            }
            CalculateSMA(chartNumber, chartSeriesNumber, periods, 0, result2);
        }

        private void ComputeUpMoveAverage(int chartNumber, int chartSeriesNumber, int periods, float[] close)
        {
            if (periods < 1)
                periods = 1;
            float num1 = 0.0f;
            float[] result2 = new float[Bars.Length];
            Indicators[chartNumber].Styles[chartSeriesNumber].Widths = new float[Bars.Length];
            int num2 = Math.Min(FNextRHSBarTick + 1, LastVisibleRecord);
            for (int index = 1; index < num2; ++index)
            {
                // Only rises from the previous bar are recorded. For closes 10, 8, 9 the moves are
                // 0, 0, 1.
                num1 = close[index] - close[index - 1];
                if ((double)num1 > 0.0)
                    result2[index] = num1;
            }
            // The move array, the target slot and the period are passed to CalculateSMA.
            CalculateSMA(chartNumber, chartSeriesNumber, periods, 0, result2);
        }
    }
}
