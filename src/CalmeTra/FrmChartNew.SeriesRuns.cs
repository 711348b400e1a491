/*
 * Computes derived series for chart indicators. Each method reads a source series (calcModels,
 * sometimes with a second one) and writes a per-bar result into
 * Indicators[index_in_indexs].Styles[index_in_host].Widths. Window lengths come from
 * Series[index_in_indexs].Variant243G.Period, and FNextRHSBarTick decides whether a method runs or
 * how far its loop goes. The three methods built on rolling extremes first call ComputeRollingMax
 * or ComputeRollingMinimum, which leave their output in that same Widths array. They copy it aside
 * before overwriting Widths with their own formula. Every other method allocates a fresh Widths
 * array, so bars it skips read as 0.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace CalmeTra
{
    public partial class FrmChartNew
    {
        /// <summary>
        /// 指定的公式计算
        /// </summary>
        private void ComputeNormalizedDifference(int index_in_indexs, int index_in_host, float[] calcModels)
        {
            int i;
            float[] A;
            float[] B;
            int j;
            // Nothing is written unless FNextRHSBarTick reaches the period. The first output bar
            // is Period - 1, the first with a full window. The loop indexes A up to Bars.Length -
            // 1, so calcModels must be at least as long as Bars.
            if (FNextRHSBarTick >= Series[index_in_indexs].Variant243G.Period)
            {
                i = Series[index_in_indexs].Variant243G.Period - 1;
                A = new float[calcModels.Length];
                B = new float[calcModels.Length];
                ComputeRollingMax(index_in_indexs, index_in_host, Series[index_in_indexs].Variant243G.Period, calcModels);
                // ComputeRollingMax leaves its result in Widths, so it is copied into A before
                // ComputeRollingMinimum reuses that array. Bars before Period - 1 keep whatever
                // that second call left there.
                System.Array.Copy(Indicators[index_in_indexs].Styles[index_in_host].Widths, A, calcModels.Length);
                ComputeRollingMinimum(index_in_indexs, index_in_host, Series[index_in_indexs].Variant243G.Period, calcModels);
                System.Array.Copy(Indicators[index_in_indexs].Styles[index_in_host].Widths, B, calcModels.Length);
                while (i < Bars.Length)
                {
                    for (j = i - Series[index_in_indexs].Variant243G.Period + 1; j <= i; j++)
                    {
                        // Each pass over the window overwrites Widths[i], so the value kept comes
                        // from the last j with a nonzero maximum, which is j = i whenever A[i] is
                        // nonzero. Example: A = 12, B = 8 gives (4 / 20) / 2 * 100 = 10.
                        if (A[j] != 0)
                            Indicators[index_in_indexs].Styles[index_in_host].Widths[i] = (A[j] - B[j]) / (A[j] + B[j]) / 2 * 100.0F;
                    }
                    i++;
                }
            }
        }

        /// <summary>
        /// From bar Period - 1 onward, writes the percent distance of each value from the rolling
        /// maximum. As in the normalized difference, the last nonzero maximum in the window wins.
        /// Example: value 9 with maximum 10 gives (9 - 10) * 100 / 10 = -10.
        /// </summary>
        private void ComputePercentChange(int index_in_indexs, int index_in_host, float[] calcModels)
        {
            int i;
            float[] A;
            int j;
            if (FNextRHSBarTick >= Series[index_in_indexs].Variant243G.Period)
            {
                i = Series[index_in_indexs].Variant243G.Period - 1;
                A = new float[calcModels.Length];
                ComputeRollingMax(index_in_indexs, index_in_host, Series[index_in_indexs].Variant243G.Period, calcModels);
                System.Array.Copy(Indicators[index_in_indexs].Styles[index_in_host].Widths, A, calcModels.Length);
                while (i < Bars.Length)
                {
                    for (j = i - Series[index_in_indexs].Variant243G.Period + 1; j <= i; j++)
                    {
                        if (A[j] != 0)
                            Indicators[index_in_indexs].Styles[index_in_host].Widths[i] = (calcModels[i] - A[j]) * 100.0F / A[j];
                    }
                    i++;
                }
            }
        }

        /// <summary>
        /// Same loop as the percent change but measured against the rolling minimum. Example: value
        /// 12 with minimum 10 gives (12 - 10) * 100 / 10 = 20.
        /// </summary>
        private void ComputeRelativeChange(int index_in_indexs, int index_in_host, float[] calcModels)
        {
            int i;
            float[] A;
            int j;
            if (FNextRHSBarTick >= Series[index_in_indexs].Variant243G.Period)
            {
                i = Series[index_in_indexs].Variant243G.Period - 1;
                A = new float[calcModels.Length];
                ComputeRollingMinimum(index_in_indexs, index_in_host, Series[index_in_indexs].Variant243G.Period, calcModels);
                System.Array.Copy(Indicators[index_in_indexs].Styles[index_in_host].Widths, A, calcModels.Length);
                while (i < Bars.Length)
                {
                    for (j = i - Series[index_in_indexs].Variant243G.Period + 1; j <= i; j++)
                    {
                        if (A[j] != 0)
                            Indicators[index_in_indexs].Styles[index_in_host].Widths[i] = (calcModels[i] - A[j]) * 100.0F / A[j];
                    }
                    i++;
                }
            }
        }

        /// <summary>
        /// Starts at bar Period rather than Period - 1 so that j - 1 never drops below 0. Bars
        /// before Period read 0 in the fresh array.
        /// </summary>
        private void CountRisingRun(int index_in_indexs, int index_in_host, float[] calcModels)
        {
            int i;
            int run;
            int j;
            if (FNextRHSBarTick < Series[index_in_indexs].Variant243G.Period) return;
            i = Series[index_in_indexs].Variant243G.Period;
            Indicators[index_in_indexs].Styles[index_in_host].Widths = new float[calcModels.Length];
            while (i < Bars.Length)
            {
                run = 0;
                for (j = i - Series[index_in_indexs].Variant243G.Period + 1; j <= i; j++)
                {
                    // Counts every step in the window where a value is lower than the one before,
                    // not just an unbroken streak, and Widths[i] ends as that total, or 0 if there
                    // is none. Example with Period 3 and values 5, 4, 6, 3 ending at i: the steps
                    // 4 < 5 and 3 < 6 give 2.
                    if (calcModels[j] < calcModels[j - 1])
                    {
                        run++;
                        Indicators[index_in_indexs].Styles[index_in_host].Widths[i] = run;
                    }
                }
                i++;
            }
        }

        /// <summary>
        /// Mirror of CountRisingRun that counts steps where a value is higher than the one before.
        /// Values 5, 6, 4, 7 give 2.
        /// </summary>
        private void CountFallingRun(int index_in_indexs, int index_in_host, float[] calcModels)
        {
            int i;
            int run;
            int j;
            if (FNextRHSBarTick < Series[index_in_indexs].Variant243G.Period) return;
            i = Series[index_in_indexs].Variant243G.Period;
            Indicators[index_in_indexs].Styles[index_in_host].Widths = new float[calcModels.Length];
            while (i < Bars.Length)
            {
                run = 0;
                for (j = i - Series[index_in_indexs].Variant243G.Period + 1; j <= i; j++)
                {
                    if (calcModels[j] > calcModels[j - 1])
                    {
                        run++;
                        Indicators[index_in_indexs].Styles[index_in_host].Widths[i] = run;
                    }
                }
                i++;
            }
        }

        /// <summary>
        /// baseType selects the divisor: 0 the first value, 1 the value at FNextRHSBarTick, 2 the
        /// largest positive value, any other the smallest positive value. Output is 100 * value /
        /// base through FNextRHSBarTick, so 15 over a base of 12 gives 125.
        /// </summary>
        private void NormalizeToBase(int index_in_indexs, int index_in_host, float[] calcModels, float baseType)
        {
            float baseValue;
            int M = FNextRHSBarTick + 1;
            Indicators[index_in_indexs].Styles[index_in_host].Widths = new float[calcModels.Length];
            int i;
            if (baseType == 0)
                baseValue = calcModels[0];
            else if (baseType == 1)
                baseValue = calcModels[FNextRHSBarTick];
            else if (baseType == 2)
                baseValue = MaxPositiveFrom(calcModels, 0);
            else
                baseValue = MinPositiveFrom(calcModels, 0);
            // A zero base leaves the all-zero array instead of dividing by zero. This includes the
            // case where no value is positive.
            if (baseValue == 0) return;
            for (i = 0; i < M; i++)
            {
                Indicators[index_in_indexs].Styles[index_in_host].Widths[i] = 100.0F * calcModels[i] / baseValue;
            }
        }

        /// <summary>
        /// Skips the first start items, keeps values above zero and returns the smallest, or 0 when
        /// none remain. For example, [-2, 0, 3, 1] gives 1.
        /// </summary>
        private float MinPositiveFrom(float[] calcModels, int start)
        {
            float result = 0;
            IEnumerable<float> values = calcModels.Skip(start).AsEnumerable();
            IEnumerable<float> filtered = values.Where(v => v > 0f);
            result = filtered.DefaultIfEmpty(0f).Min();
            return result;
        }

        /// <summary>
        /// Same filter as MinPositiveFrom but returns the largest, so [-2, 0, 3, 1] gives 3. A
        /// result of 0 means no positive value.
        /// </summary>
        private float MaxPositiveFrom(float[] calcModels, int start)
        {
            float result = 0;
            IEnumerable<float> values = calcModels.Skip(start).AsEnumerable();
            IEnumerable<float> filtered = values.Where(v => v > 0f);
            result = filtered.DefaultIfEmpty(0f).Max();
            return result;
        }

        private void ComputeAbsoluteValues(int index_in_indexs, int index_in_host, float[] calcModels)
        {
            int M;
            int i;
            // Only bars up to FNextRHSBarTick get a value; later ones stay 0 in the fresh array.
            M = FNextRHSBarTick + 1;
            Indicators[index_in_indexs].Styles[index_in_host].Widths = new float[calcModels.Length];
            for (i = 0; i < M; i++)
            {
                Indicators[index_in_indexs].Styles[index_in_host].Widths[i] = System.Math.Abs(calcModels[i]);
            }
        }

        /// <summary>
        /// Hands each bar that ends a long enough run of values below low to CopySeriesValues. A
        /// count of 0 does nothing beyond clearing Widths.
        /// </summary>
        private void CountConsecutiveBelow(int index_in_indexs, int index_in_host, float low, int count, int phased_type, float[] calcModels)
        {
            // Starting at -1 means a run from bar 0 needs count + 1 low bars, while a run after a
            // reset needs only count. Example with count 2 and low 3: values 5, 1, 1 reach
            // barcount 2 at bar 2, and values 1, 1, 1 also reach 2 only at bar 2.
            int barcount = -1;//连续不满足几根bar线以后重算
            int M = FNextRHSBarTick + 1;
            Indicators[index_in_indexs].Styles[index_in_host].Widths = new float[Bars.Length];
            int i;
            if (count == 0) return;
            for (i = 0; i < M; i++)
            {
                if (calcModels[i] < low)
                    barcount++;
                else
                    barcount = 0;

                // Once the threshold is reached, every further low bar in the same run qualifies
                // too, since barcount keeps growing.
                if (count <= barcount)
                {
                    CopySeriesValues(index_in_indexs, index_in_host, i);
                }
            }
        }

        /// <summary>
        /// n is truncated to an int, so 2.7 needs a run of 2. The scan stops at the earlier of
        /// FNextRHSBarTick and LastVisibleRecord, inclusive.
        /// </summary>
        private void ComputeTrailingRunLength(int index_in_indexs, int index_in_host, float n, int M, float[] calcModels, float[] input)
        {
            int count = (int)n;
            int barcount = -1;
            int last = System.Math.Min(FNextRHSBarTick, LastVisibleRecord);
            Indicators[index_in_indexs].Styles[index_in_host].Widths = new float[Bars.Length];
            int k;
            if (n != 0)
            {
                for (k = 0; k <= last; k++)
                {
                    // A bar counts only when calcModels is below input and neither value is 0. Any
                    // other bar resets the run, using the same -1 start as CountConsecutiveBelow.
                    if (calcModels[k] < input[k] && calcModels[k] != 0 && input[k] != 0)
                        barcount++;
                    else
                        barcount = 0;

                    if (count <= barcount)
                    {
                        CopySeriesValues(index_in_indexs, index_in_host, k);
                    }
                }
            }
        }

        /// <summary>
        /// compare_type picks how each value is tested against value: 0 greater, 1 greater or
        /// equal, 2 less, 3 less or equal, 4 not equal, 5 equal, with 4 and 5 using exact float
        /// equality. Passing bars keep their value, while failing bars and any other compare_type
        /// leave 0. Example: value 10 with type 1 keeps 10 and zeroes 9.9.
        /// </summary>
        private void ApplyThresholdFilter(int index_in_indexs, int index_in_host, int compare_type, float value, int phased_type, float[] calcModels)
        {
            int M = FNextRHSBarTick + 1;
            Indicators[index_in_indexs].Styles[index_in_host].Widths = new float[Bars.Length];
            for (int i = 0; i < M; i++)
            {
                switch (compare_type)
                {
                    case 0:
                        {
                            if (calcModels[i] > value)
                                Indicators[index_in_indexs].Styles[index_in_host].Widths[i] = calcModels[i];
                            break;
                        }
                    case 1:
                        {
                            if (calcModels[i] >= value)
                                Indicators[index_in_indexs].Styles[index_in_host].Widths[i] = calcModels[i];
                            break;
                        }
                    case 2:
                        {
                            if (calcModels[i] < value)
                                Indicators[index_in_indexs].Styles[index_in_host].Widths[i] = calcModels[i];
                            break;
                        }
                    case 3:
                        {
                            if (calcModels[i] <= value)
                                Indicators[index_in_indexs].Styles[index_in_host].Widths[i] = calcModels[i];
                            break;
                        }
                    case 4:
                        {
                            if (calcModels[i] != value)
                                Indicators[index_in_indexs].Styles[index_in_host].Widths[i] = calcModels[i];
                            break;
                        }
                    case 5:
                        {
                            if (calcModels[i] == value)
                                Indicators[index_in_indexs].Styles[index_in_host].Widths[i] = calcModels[i];
                            break;
                        }
                }
            }
        }

        /// <summary>
        /// Ties, and comparisons with NaN in calcModels, fall to the else branch and take compose.
        /// Output runs through FNextRHSBarTick, and later bars stay 0.
        /// </summary>
        private void TakeElementwiseMax(int index_in_indexs, int index_in_host, float[] calcModels, float[] compose)
        {
            int M = FNextRHSBarTick + 1;
            Indicators[index_in_indexs].Styles[index_in_host].Widths = new float[Bars.Length];
            for (int i = 0; i < M; i++)
            {
                if (calcModels[i] > compose[i])
                    Indicators[index_in_indexs].Styles[index_in_host].Widths[i] = calcModels[i];
                else
                    Indicators[index_in_indexs].Styles[index_in_host].Widths[i] = compose[i];
            }
        }

        /// <summary>
        /// As with the maximum, ties take compose, and bars after FNextRHSBarTick stay 0.
        /// </summary>
        private void TakeElementwiseMin(int index_in_indexs, int index_in_host, float[] calcModels, float[] compose)
        {
            int M = FNextRHSBarTick + 1;
            Indicators[index_in_indexs].Styles[index_in_host].Widths = new float[Bars.Length];
            for (int i = 0; i < M; i++)
            {
                if (calcModels[i] < compose[i])
                    Indicators[index_in_indexs].Styles[index_in_host].Widths[i] = calcModels[i];
                else
                    Indicators[index_in_indexs].Styles[index_in_host].Widths[i] = compose[i];
            }
        }
    }
}
