/*
 * Builds price-derived series for chart indicators and stores each one in
 * Indicators[index].Styles[column].Widths, which is the output slot every method here writes to.
 * The smoothed up-move and down-move methods and the ATR series use the same recursive average:
 * the first value is a seed, and each later value is the previous value times (period-1), plus the
 * new input, divided by period. True range feeds both ATR variants. The deviation bands first run
 * a moving average and then a standard deviation through the same slot. Most methods stop at
 * min(FNextRHSBarTick+1, LastVisibleRecord), so later bars stay zero.
 */
using System;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;
using System.Linq;
using System.Data.OleDb;
using System.Security.Cryptography;



namespace CalmeTra
{
	public partial class FrmChartNew : Form
	{
        /// <summary>
        /// Writes a clamped period back into Series[index].Variant243C, so a period below 1 stays 1
        /// afterwards. Falls are kept as positive values and rises become zero. For example, with
        /// period 3 and moves [0,2,0,1], the seed at index 2 is 2/3≈0.667, and index 3 becomes
        /// (0.667*2+1)/3≈0.778.
        /// </summary>
        private void CalculateSmoothedDownMoves(int index, int column, float[] values)
        {
            if (Series[index].Variant243C.Period < 1)
            Series[index].Variant243C.Period = 1;
            float[] array = new float[Bars.Length];
            Indicators[index].Styles[column].Widths = new float[Bars.Length];
            int count = System.Math.Min(this.FNextRHSBarTick + 1, this.LastVisibleRecord);
            for (int i = 1; i < count; i++)
            {
                float diff = values[i - 1] - values[i];
                if (diff > 0f)
                {
                    array[i] = diff;
                }
            }
            // The seed loop starts at 1 because the move at index 0 is always zero, so this sums
            // the first period entries.
            float sum = 0f;
            for (int j = 1; j < Series[index].Variant243C.Period; j++)
            {
                sum += array[j];
            }
            for (int k = 0; k < Series[index].Variant243C.Period; k++)
            {
                Indicators[index].Styles[column].Widths[k] = 0f;
            }
            Indicators[index].Styles[column].Widths[Series[index].Variant243C.Period - 1] = sum / (float)Series[index].Variant243C.Period;
            int previousWeight = Series[index].Variant243C.Period - 1;
            for (int l = Series[index].Variant243C.Period; l < count; l++)
            {
                Indicators[index].Styles[column].Widths[l] = (Indicators[index].Styles[column].Widths[l - 1] * (float)previousWeight + array[l]) / (float)Series[index].Variant243C.Period;
            }
        }

        /// <summary>
        /// Works like the overload below, but the caller supplies period and count. The period is
        /// clamped only locally, so no series settings change.
        /// </summary>
        private void CalculateSmoothedUpMoves(int index, int column, float[] values, int period, int count)
        {
            if (period < 1)
            period = 1;
            float[] array = new float[Bars.Length];
            Indicators[index].Styles[column].Widths = new float[Bars.Length];
            for (int i = 1; i < count; i++)
            {
                float diff = values[i] - values[i - 1];
                if (diff > 0f)
                {
                    array[i] = diff;
                }
            }
            float sum = 0f;
            for (int j = 1; j < period; j++)
            {
                sum += array[j];
            }
            for (int k = 0; k < period; k++)
            {
                Indicators[index].Styles[column].Widths[k] = 0f;
            }
            Indicators[index].Styles[column].Widths[period - 1] = sum / (float)period;
            int previousWeight = period - 1;
            for (int l = period; l < count; l++)
            {
                Indicators[index].Styles[column].Widths[l] = (Indicators[index].Styles[column].Widths[l - 1] * (float)previousWeight + array[l]) / (float)period;
            }
        }
        private void CalculateSmoothedUpMoves(int index, int column, float[] values)
        {
            if (Series[index].Variant243C.Period < 1)
            Series[index].Variant243C.Period = 1;
            float[] array = new float[Bars.Length];
            Indicators[index].Styles[column].Widths = new float[Bars.Length];
            int count = System.Math.Min(this.FNextRHSBarTick + 1, this.LastVisibleRecord);
            for (int i = 1; i < count; i++)
            {
                float diff = values[i] - values[i - 1];
                if (diff > 0f)
                {
                    array[i] = diff;
                }
            }
            float sum = 0f;
            for (int j = 1; j < Series[index].Variant243C.Period; j++)
            {
                sum += array[j];
            }
            for (int k = 0; k < Series[index].Variant243C.Period; k++)
            {
                Indicators[index].Styles[column].Widths[k] = 0f;
            }
            Indicators[index].Styles[column].Widths[Series[index].Variant243C.Period - 1] = sum / (float)Series[index].Variant243C.Period;
            int previousWeight = Series[index].Variant243C.Period - 1;
            for (int l = Series[index].Variant243C.Period; l < count; l++)
            {
                Indicators[index].Styles[column].Widths[l] = (Indicators[index].Styles[column].Widths[l - 1] * (float)previousWeight + array[l]) / (float)Series[index].Variant243C.Period;
            }
        }
        /// <summary>
        /// The moving average and the standard deviation both write to the same Widths slot. The
        /// average is therefore copied out before ComputeStandardDeviation overwrites it, and the
        /// deviation is copied again afterwards.
        /// </summary>
        private void CalculateStdDevBands(int index, int column, float[] values)
        {
            float[] array = null;
            int count = System.Math.Min(this.FNextRHSBarTick + 1, this.LastVisibleRecord);
            this.CalculateMovingAverage(index, column, Series[index].Variant243E.Floor, Series[index].Variant243E.Band, 0, values);
            if (Indicators[index].Styles[column].Widths == null)
            return;
            array = new float[Indicators[index].Styles[column].Widths.Length];
            Array.Copy(Indicators[index].Styles[column].Widths, array, array.Length);
            this.ComputeStandardDeviation(index, column, values, Series[index].Variant243E.Floor, (char)Series[index].Variant243E.Band);
            float[] array2 = new float[Indicators[index].Styles[column].Widths.Length];
            Array.Copy(Indicators[index].Styles[column].Widths, array2, array2.Length);
            Indicators[index].Styles[column + 1].Widths = new float[values.Length];
            // The upper band goes back into column and the lower band into column+1. The lower
            // band is clipped at zero: with an average of 4, a deviation of 5 and a spread of 2,
            // the upper band is 14 and the lower band is max(0,-6)=0.
            for (int i = Series[index].Variant243E.Floor - 1; i < count; i++)
            {
                Indicators[index].Styles[column].Widths[i] = array[i] + Series[index].Variant243E.Spread * array2[i];
                Indicators[index].Styles[column + 1].Widths[i] = Convert.ToSingle(System.Math.Max(0.0, (double)(array[i] - Series[index].Variant243E.Spread * array2[i])));
            }
        }
        /// <summary>
        /// Returns without touching the output when fewer bars than the period exist, or when the
        /// chart period is 'I' and IDayBarSize is 0. Otherwise it averages ComputeTrueRange's
        /// result with no shift.
        /// </summary>
        private void CalculateSmaSeries(int index, int column, int period)
        {
            if (this.FNextRHSBarTick < period)
            {
                return;
            }
            if (this.IDayBarSize == 0 && this.FChartPeriod == 'I')
            {
                return;
            }
            float[] array = new float[Bars.Length];
            Indicators[index].Styles[column].Widths = new float[Bars.Length];
            array = this.ComputeTrueRange();
            this.CalculateSMA(index, column, period, 0, array);
        }
        /// <summary>
        /// Uses CalculateSMA for the early values, then replaces every entry from index period
        /// onward with the recursive average, each built from the entry before it. For example,
        /// with period 14, a previous value of 2.0 and a true range of 3.4, the result is
        /// (2.0*13+3.4)/14=2.1.
        /// </summary>
        private void CalculateAtrSeries(int index, int column, int period, float[] high, float[] low, float[] close)
        {
            if (this.FNextRHSBarTick < period)
            return;
            int count = System.Math.Min(this.FNextRHSBarTick + 1, this.LastVisibleRecord);
            if (this.IDayBarSize == 0 && this.FChartPeriod == 'I')
            {
                return;
            }
            float[] array = new float[Bars.Length];
            Indicators[index].Styles[column].Widths = new float[Bars.Length];
            array = this.CalculateTrueRange(high, low, close);
            this.CalculateSMA(index, column, period, 0, array);
            for (int i = period; i < count; i++)
            {
                Indicators[index].Styles[column].Widths[i] = (Indicators[index].Styles[column].Widths[i - 1] * (float)(period - 1) + array[i]) / (float)period;
            }
        }
        /// <summary>
        /// Unlike CalculateAtrSeries, this keeps a plain rolling mean of true range. The
        /// preallocated Widths array is replaced by CalculateSma's new array.
        /// </summary>
        private void CalculateAtrAverage(int index, int column, int period, float[] high, float[] low, float[] close)
        {
            if (this.FNextRHSBarTick < period)
            {
                return;
            }
            int count = System.Math.Min(this.FNextRHSBarTick + 1, this.LastVisibleRecord);
            if (this.IDayBarSize == 0 && this.FChartPeriod == 'I')
            {
                return;
            }
            float[] array = new float[Bars.Length];
            Indicators[index].Styles[column].Widths = new float[Bars.Length];
            array = this.CalculateTrueRange(high, low, close);
            Indicators[index].Styles[column].Widths = this.CalculateSma(period, 0, array);
        }
        /// <summary>
        /// Returns null for empty input. Period must be between 1 and values.Length, or the seed
        /// indexing fails. Entries before period-1 stay zero. Each step adds the newest value over
        /// period and drops the oldest: for period 3 and [3,6,9,12], index 2 is 6 and index 3 is
        /// 6+4-1=9.
        /// </summary>
        internal float[] CalculateSma(int period, int shift, float[] values)
        {
            if (values.Length <= 0)
            {
                return null;
            }
            float sum = 0f;
            float[] array = new float[values.Length];
            for (int i = 0; i < period; i++)
            {
                sum += values[i];
            }
            array[period - 1] = sum / (float)period;
            for (int j = period; j < values.Length; j++)
            {
                array[j] = array[j - 1] + values[j] / (float)period - values[j - period] / (float)period;
            }
            if (shift != 0)
            {
                // ShiftArray works in place, so the array returned here is already shifted.
                ShiftArray(array, shift);
            }
            return array;
        }
        /// <summary>
        /// Shifts in place. Array.Copy handles the overlapping ranges as if it copied from a
        /// temporary buffer. Vacated cells keep their old values: shift 2 turns [a,b,c,d] into
        /// [a,b,a,b], and shift -1 turns it into [b,c,d,d]. The absolute value of shift must not
        /// exceed Length.
        /// </summary>
        internal static float[] ShiftArray(float[] values, int shift)
        {
            if (shift >= 0)
            {
                Array.Copy(values, 0, values, shift, values.Length - shift);
            }
            else
            {
                Array.Copy(values, System.Math.Abs(shift), values, 0, values.Length + shift);
            }
            return values;
        }
        /// <summary>
        /// Skips leading entries of InArray that are not positive, and moves each average ShiftBy
        /// bars later. For example, with Period 3, firstValid 2 and ShiftBy 1, Period becomes 5 and
        /// offset becomes 1. Bars below 3 output zero, and bar 3 averages InArray[3], [2] and [1]
        /// into output[4].
        /// </summary>
        public void CalculateSMAForMOSuperTrnd(int Index, int OutCol, int Period, int ShiftBy, float[] InArray)
        {
            float sum = 0f;
            int bar;
            int firstValid = -1;
            int length;
            float periodValue = (float)Period;
            // length keeps the original window size because Period is reassigned below to mark
            // where the first full window ends.
            length = Period;
            
			if (this.FNextRHSBarTick >= Period)
            {
                int count = this.FNextRHSBarTick + 1;
                int offset = 0;
                // If no entry is positive, FindIndex returns -1, so averaging starts from bar 0.
                firstValid = InArray.ToList<float>().FindIndex((float ii) => ii > 0f);
                if (firstValid < 0)
                {
                    firstValid = 0;
                }
                Period = firstValid + Period;
                // Offset is the smaller of ShiftBy and firstValid. Because offset never exceeds
                // firstValid, the window index bar-i never drops below zero.
                if (ShiftBy < firstValid)
                {
                    offset = ShiftBy;
                }
                else
                {
                    offset = firstValid;
                }
                Indicators[Index].Styles[OutCol].Widths = new float[InArray.Length];
                try
                {
                    for (bar = firstValid; bar < count; bar++)
                    {
                        if (bar + ShiftBy >= count + 1)
                        {
                            break;
                        }
                        if (bar < Period - 1 - offset)
                        {
                            // Before the first full window, both output[bar] and
                            // output[bar+ShiftBy] end up zero.
                            Indicators[Index].Styles[OutCol].Widths[bar] = 0f;
                            sum = 0f;
                        }
                        else
                        {
                            // Every window is summed afresh, and sum is reset after each write, so
                            // no running total carries between bars.
                            for (int i = 0; i < length; i++)
                            {
                                sum += InArray[bar - i];
                            }
                            sum /= (float)length;
                        }
                        // The last ShiftBy bars of the range are never written, since their
                        // shifted target would fall at or past count.
                        if (bar + ShiftBy >= count)
                        {
                            break;
                        }
                        Indicators[Index].Styles[OutCol].Widths[bar + ShiftBy] = (float)sum;
                        sum = 0f;
                    }
                }
                catch (Exception)
                {
                }
            }
        }
        /// <summary>
        /// Index 0 has no previous close, so it uses high minus low alone. Each later bar takes the
        /// largest of its own range and the gaps from the previous close to its high and low: with
        /// high 12, low 10 and previous close 8, that is max(2,4,2)=4. Entries at or past count
        /// stay zero.
        /// </summary>
        private float[] CalculateTrueRange(float[] high, float[] low, float[] close)
        {
            float[] array = new float[Bars.Length];
            int count = System.Math.Min(this.FNextRHSBarTick + 1, this.LastVisibleRecord);
            array[0] = high[0] - low[0];
            for (int i = 1; i < count; i++)
            {
                float range = high[i] - low[i];
                float highGap = System.Math.Abs(high[i] - close[i - 1]);
                float lowGap = System.Math.Abs(low[i] - close[i - 1]);
                array[i] = System.Math.Max(System.Math.Max(range, highGap), lowGap);
            }
            return array;
        }

    }
}
