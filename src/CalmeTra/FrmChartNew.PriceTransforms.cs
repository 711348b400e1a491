/*
 * Derives chart series from bar data and input arrays, writing each result into the Widths array
 * of the indicator style picked by argFunctionNum and pGraphIndex. That Widths slot serves as both
 * output and scratch space. The composite transforms call other calculators that overwrite the
 * slot, copy each result into a local array, and then write the combined values back into the same
 * slot. Most loops run through FNextRHSBarTick inclusive. Several methods write nothing until
 * FNextRHSBarTick reaches the series' Variant243G.Period.
 */
using System;
using System.Windows.Forms;
using ColorPickerUi;
namespace CalmeTra
{
    public partial class FrmChartNew : Form
    {
        /// <summary>
        /// Fills four consecutive styles, starting at pGraphIndex, with a smoothed candle for each
        /// bar: an open-like value, a high, a low and a close-like value. It needs at least one
        /// bar, and Bars must hold FNextRHSBarTick + 1 entries.
        /// </summary>
        private void ComputeHeikinAshi(int argFunctionNum, int pGraphIndex)
        {
            int nextRHSBarTick = FNextRHSBarTick + 1;
            this.Indicators[argFunctionNum].Styles[pGraphIndex].Widths = new float[this.Bars.Length];
            this.Indicators[argFunctionNum].Styles[pGraphIndex + 1].Widths = new float[this.Bars.Length];
            this.Indicators[argFunctionNum].Styles[pGraphIndex + 2].Widths = new float[this.Bars.Length];
            this.Indicators[argFunctionNum].Styles[pGraphIndex + 3].Widths = new float[this.Bars.Length];
            // Bar 0 has no predecessor, so its four raw fields seed the recurrence that later bars
            // build on.
            this.Indicators[argFunctionNum].Styles[pGraphIndex].Widths[0] = this.Bars[0].Altitude;
            this.Indicators[argFunctionNum].Styles[pGraphIndex + 1].Widths[0] = this.Bars[0].Longitude;
            this.Indicators[argFunctionNum].Styles[pGraphIndex + 2].Widths[0] = this.Bars[0].Latitude;
            this.Indicators[argFunctionNum].Styles[pGraphIndex + 3].Widths[0] = this.Bars[0].Heading;
            for (int i = 1; i < nextRHSBarTick; i++)
            {
                // Slot 0 averages the previous bar's slot 0 and slot 3, e.g. 10 and 12 give 11, so
                // every bar depends on all earlier bars.
                this.Indicators[argFunctionNum].Styles[pGraphIndex].Widths[i] = (this.Indicators[argFunctionNum].Styles[pGraphIndex].Widths[i - 1] + this.Indicators[argFunctionNum].Styles[pGraphIndex + 3].Widths[i - 1]) / 2f;
                this.Indicators[argFunctionNum].Styles[pGraphIndex + 3].Widths[i] = (this.Bars[i].Altitude + this.Bars[i].Longitude + this.Bars[i].Latitude + this.Bars[i].Heading) / 4f;
                // Slots 1 and 2 read slot 0 and slot 3 at index i, so those two must be computed
                // first within the same iteration.
                this.Indicators[argFunctionNum].Styles[pGraphIndex + 1].Widths[i] = Math.Max(this.Bars[i].Longitude, Math.Max(this.Indicators[argFunctionNum].Styles[pGraphIndex].Widths[i], this.Indicators[argFunctionNum].Styles[pGraphIndex + 3].Widths[i]));
                this.Indicators[argFunctionNum].Styles[pGraphIndex + 2].Widths[i] = Math.Min(this.Bars[i].Latitude, Math.Min(this.Indicators[argFunctionNum].Styles[pGraphIndex].Widths[i], this.Indicators[argFunctionNum].Styles[pGraphIndex + 3].Widths[i]));
            }
        }
        /// <summary>
        /// Computes 2 × EMA − EMA(EMA), reading the result of CalculateEMA from the shared Widths
        /// slot after each call; e.g. 10 and 8 give 12.
        /// </summary>
        private void ComputeDoubleEma(int argFunctionNum, int pGraphIndex, float[] vValue)
        {
            float[] value;
            float[] array;
            int nextRHSBarTick = FNextRHSBarTick + 1;
            if (FNextRHSBarTick >= this.Series[argFunctionNum].Variant243G.Period)
            {
                value = new float[vValue.Length];
                this.CalculateEMA(argFunctionNum, pGraphIndex, this.Series[argFunctionNum].Variant243G.Period, 0, vValue);
                // The copy must come straight after the call, because the second CalculateEMA
                // overwrites the same Widths array.
                Array.Copy(this.Indicators[argFunctionNum].Styles[pGraphIndex].Widths, value, vValue.Length);
                array = new float[vValue.Length];
                this.CalculateEMA(argFunctionNum, pGraphIndex, this.Series[argFunctionNum].Variant243G.Period, 0, value);
                Array.Copy(this.Indicators[argFunctionNum].Styles[pGraphIndex].Widths, array, vValue.Length);
                for (int i = 0; i < nextRHSBarTick; i++)
                {
                    this.Indicators[argFunctionNum].Styles[pGraphIndex].Widths[i] = 2f * value[i] - array[i];
                }
            }
        }
        /// <summary>
        /// Writes the largest vValue over each trailing window of period bars; e.g. with period 3,
        /// index 2 covers vValue[0..2].
        /// </summary>
        private void ComputeRollingMax(int argFunctionNum, int pGraphIndex, int period, float[] vValue)
        {
            if (FNextRHSBarTick >= period)
            {
                try
                {
                    int num = period - 1;
                    int num2 = 0;
                    // When Variant243G.Length is 0, each result is stored one index later than its
                    // window's last bar; the array is period longer so that index still fits.
                    bool flag = this.Series[argFunctionNum].Variant243G.Length == 0;
                    if (flag)
                    {
                        num2 = 1;
                    }
                    this.Indicators[argFunctionNum].Styles[pGraphIndex].Widths = new float[vValue.Length + period];
                    // The loop is bounded by Bars.Length, not vValue.Length, so vValue must have
                    // at least as many entries as Bars.
                    for (int i = num; i < this.Bars.Length; i++)
                    {
                        // Starting the maximum at 0 means a window whose values are all 0 or below
                        // yields 0.
                        float num3 = 0f;
                        int num4 = i - period + 1;
                        while (num4 <= i)
                        {
                            flag = (vValue[num4] > num3);
                            if (flag)
                            {
                                num3 = vValue[num4];
                            }
                            num4++;
                        }
                        this.Indicators[argFunctionNum].Styles[pGraphIndex].Widths[i + num2] = num3;
                    }
                }
                catch (Exception)
                {
                }
            }
        }
        /// <summary>
        /// Computes (vAtr[i − Period] − vValue[i − Length]) / vValue[i − Length] × 100. For
        /// example, 110 against a base of 100 gives 10.
        /// </summary>
        private void ComputePercentChange(int argFunctionNum, int pGraphIndex, float[] vValue, float[] vAtr)
        {
            int nextRHSBarTick = FNextRHSBarTick + 1;
            this.Indicators[argFunctionNum].Styles[pGraphIndex].Widths = new float[this.Bars.Length];
            for (int i = 0; i < nextRHSBarTick; i++)
            {
                // Bars too early for either lookback keep the 0 from the fresh array.
                if (i - this.Series[argFunctionNum].Variant243G.Period >= 0 && i - this.Series[argFunctionNum].Variant243G.Length >= 0)
                {
                    // A zero base is skipped to avoid dividing by it, so that bar stays 0.
                    bool flag = vValue[i - this.Series[argFunctionNum].Variant243G.Length] == 0f;
                    if (!flag)
                    {
                        try
                        {
                            this.Indicators[argFunctionNum].Styles[pGraphIndex].Widths[i] = (vAtr[i - this.Series[argFunctionNum].Variant243G.Period] - vValue[i - this.Series[argFunctionNum].Variant243G.Length]) / vValue[i - this.Series[argFunctionNum].Variant243G.Length] * 100f;
                        }
                        catch (Exception argEx)
                        {
                            ErrorLogger.LogError(argEx);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Blends momentum over 5, 10 and 20 bars, weighting each by the standard deviation over
        /// the same span: Σ(sd × mom) / Σ sd. For example, sd 1, 2, 1 with mom 4, 2, 0 gives 8 / 4
        /// = 2.
        /// </summary>
        private void ComputeWeightedAverage(int argFunctionNum, int pGraphIndex, float[] vValue)
        {
            float[] array;
            float[] array2;
            float[] array3;
            float[] array4;
            float[] array5;
            float[] array6;
            int nextRHSBarTick;
            // At least 11 bars (index 10) are needed before anything is computed.
            bool flag = this.FNextRHSBarTick < 10;
            if (!flag)
            {
                nextRHSBarTick = this.FNextRHSBarTick + 1;
                array = new float[this.Bars.Length];
                array2 = new float[this.Bars.Length];
                array3 = new float[this.Bars.Length];
                array4 = new float[this.Bars.Length];
                array5 = new float[this.Bars.Length];
                array6 = new float[this.Bars.Length];
                // Each helper overwrites the shared Widths slot, so every result is copied out
                // before the next call.
                this.ComputeStandardDeviation(argFunctionNum, pGraphIndex, vValue, 5, 'S');
                Array.Copy(this.Indicators[argFunctionNum].Styles[pGraphIndex].Widths, array, vValue.Length);
                this.CalculateMomentumOscillator(argFunctionNum, pGraphIndex, vValue, 5);
                Array.Copy(this.Indicators[argFunctionNum].Styles[pGraphIndex].Widths, array2, vValue.Length);
                this.ComputeStandardDeviation(argFunctionNum, pGraphIndex, vValue, 10, 'S');
                Array.Copy(this.Indicators[argFunctionNum].Styles[pGraphIndex].Widths, array3, vValue.Length);
                this.CalculateMomentumOscillator(argFunctionNum, pGraphIndex, vValue, 10);
                Array.Copy(this.Indicators[argFunctionNum].Styles[pGraphIndex].Widths, array4, vValue.Length);
                this.ComputeStandardDeviation(argFunctionNum, pGraphIndex, vValue, 20, 'S');
                Array.Copy(this.Indicators[argFunctionNum].Styles[pGraphIndex].Widths, array5, vValue.Length);
                this.CalculateMomentumOscillator(argFunctionNum, pGraphIndex, vValue, 20);
                Array.Copy(this.Indicators[argFunctionNum].Styles[pGraphIndex].Widths, array6, vValue.Length);
                for (int i = 0; i < nextRHSBarTick; i++)
                {
                    this.Indicators[argFunctionNum].Styles[pGraphIndex].Widths[i] = (array[i] * array2[i] + array3[i] * array4[i] + array5[i] * array6[i]) / (array[i] + array3[i] + array5[i]);
                }
            }
        }
        /// <summary>
        /// Sums how far _value[oldValue] lies above each entry from newValue up to, but not
        /// including, oldValue. For example, [1, 2, 4] with 0 and 2 gives (4 − 1) + (4 − 2) = 5. If
        /// newValue ≥ oldValue, it returns 0.
        /// </summary>
        private float ComputeSumOfDifferences(int newValue, int oldValue, float[] _value)
        {
            float num = 0f;
            for (int i = newValue; i < oldValue; i++)
            {
                num += _value[oldValue] - _value[i];
            }
            return num;
        }
        /// <summary>
        /// Takes the standard deviation of the Period-bar percent change, using AverageType as the
        /// method code, then scales it by 100 × Period. For example, with Period 10, a deviation of
        /// 0.02 becomes 20.
        /// </summary>
        private void ComputeRelativeSeries(int argFunctionNum, int pGraphIndex, float[] vValue)
        {
            float[] value;
            int nextRHSBarTick = FNextRHSBarTick + 1;
            bool flag = this.FNextRHSBarTick >= this.Series[argFunctionNum].Variant243G.Period;
            if (flag)
            {
                value = new float[this.Bars.Length];
                this.ComputePercentChange(argFunctionNum, pGraphIndex, vValue, this.Series[argFunctionNum].Variant243G.Period, '%');
                Array.Copy(this.Indicators[argFunctionNum].Styles[pGraphIndex].Widths, value, vValue.Length);
                // Overwrites the Widths slot with the deviation series, which the loop below then
                // rescales in place.
                this.ComputeStandardDeviation(argFunctionNum, pGraphIndex, value, this.Series[argFunctionNum].Variant243G.Period, (char)this.Series[argFunctionNum].Variant243G.AverageType);
                for (int i = 0; i < nextRHSBarTick; i++)
                {
                    this.Indicators[argFunctionNum].Styles[pGraphIndex].Widths[i] = (float)(100 * this.Series[argFunctionNum].Variant243G.Period) * this.Indicators[argFunctionNum].Styles[pGraphIndex].Widths[i];
                }
            }
        }
        /// <summary>
        /// Multiplies each bar's Ticks by the matching input value up to FNextRHSBarTick; later
        /// bars stay 0.
        /// </summary>
        private void ComputeVolumeProduct(int argFunctionNum, int pGraphIndex, float[] vValue)
        {
            int nextRHSBarTick = FNextRHSBarTick + 1;
            this.Indicators[argFunctionNum].Styles[pGraphIndex].Widths = new float[this.Bars.Length];
            for (int i = 0; i < nextRHSBarTick; i++)
            {
                this.Indicators[argFunctionNum].Styles[pGraphIndex].Widths[i] = this.Bars[i].Ticks * vValue[i];
            }
        }
        private void InitializeSeries(int argFunctionNum, int pGraphIndex)
        {
            // Replaces the slot with a zeroed array sized to Bars, discarding any earlier values.
            this.Indicators[argFunctionNum].Styles[pGraphIndex].Widths = new float[this.Bars.Length];
        }
        /// <summary>
        /// Writes the highest vHigh over each trailing Period window to pGraphIndex, and the lowest
        /// vLow to pGraphIndex + 1. Bars before Period − 1 stay 0.
        /// </summary>
        private void ComputeRangeBands(int argFunctionNum, int pGraphIndex, float[] vHigh, float[] vLow)
        {
            bool flag = FNextRHSBarTick >= this.Series[argFunctionNum].Variant243G.Period;
            if (flag)
            {
                this.Indicators[argFunctionNum].Styles[pGraphIndex].Widths = new float[vHigh.Length];
                this.Indicators[argFunctionNum].Styles[pGraphIndex + 1].Widths = new float[vHigh.Length];
                for (int i = this.Series[argFunctionNum].Variant243G.Period - 1; i < vHigh.Length; i++)
                {
                    float highest = 0f;
                    float lowest = 0f;
                    // For example, with Period 3, highs 5, 7, 6 give 7 and lows 4, 3, 5 give 3.
                    for (int j = i - this.Series[argFunctionNum].Variant243G.Period + 1; j <= i; j++)
                    {
                        if (vHigh[j] > highest)
                        {
                            highest = vHigh[j];
                        }
                        // A lowest value of 0 is treated as not yet set, so the first low in the
                        // window is always taken.
                        if (vLow[j] < lowest || lowest == 0f)
                        {
                            lowest = vLow[j];
                        }
                    }
                    this.Indicators[argFunctionNum].Styles[pGraphIndex].Widths[i] = highest;
                    this.Indicators[argFunctionNum].Styles[pGraphIndex + 1].Widths[i] = lowest;
                }
            }
        }
    }
}
