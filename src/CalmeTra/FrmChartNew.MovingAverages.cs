/*
 * Turns chart indicator settings into per-bar series values and keeps chart axes and open chart
 * windows in step. Each Calculate method writes its result as a new float array into
 * Indicators[Index].Styles[OutCol].Widths, and that slot is the only channel between them. The
 * MACD methods call CalculateMovingAverage twice and read the slot after each call, so the first
 * result must be copied out before the second call replaces it. FNextRHSBarTick sets the last bar
 * computed, and LastVisibleRecord further limits the MACD loops. SetSeriesStyle records which axis
 * shows a series, and the close handler removes this form from the shared chart-form list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using System.IO.Compression;
using nsoftware.IPWorks;
using ColorPickerUi;


namespace CalmeTra
    {
    public partial class FrmChartNew : Form
        {
        /// <summary>
        /// When Text has no '|', PadRight is the selected index and PadBottom stays 0. Otherwise
        /// PadRight is the first field plus 4, and PadBottom is the third field if there is one, so
        /// "2|x|5" gives 6 and 5. A non-numeric field makes Convert.ToUInt16 throw, and an index of
        /// -1 becomes 65535 under the default unchecked cast.
        /// </summary>
        private void ParseComboSelection(System.Windows.Forms.ComboBox m_numPadField, out ushort PadRight, out ushort PadBottom)
        {
            PadRight = 0;
            PadBottom = 0;
            string[] padsplit;
            padsplit = m_numPadField.Text.Split('|');
            if (padsplit.Length == 1)
            {
                PadRight = (ushort)m_numPadField.SelectedIndex;
            }
            else
            {
                PadRight = (ushort)(Convert.ToUInt16(padsplit[0]) + 4);
                if (padsplit.Length > 2)
                    PadBottom = Convert.ToUInt16(padsplit[2]);
            }

        }



        /// <summary>
        /// Moves OutCol onto axis Index so that at most one axis lists it. Every other axis that
        /// holds it loses one Depth, is hidden once Depth reaches zero, and drops OutCol. Axis
        /// Index then gains one Depth and OutCol only if it did not already list it, so repeated
        /// calls do not inflate Depth. The colours are stored one byte per channel, and Flag10 is
        /// set unless Int104 is 1.
        /// </summary>
        private void SetSeriesStyle(int Index, int OutCol, byte Style, Color OutColColor, Color OutBackColor, TNewStudies StudyType)
            {
            // Ensure that only one chart has the Study
            int J;

            for (int I = 0; I < axes.Length; I++)
                {
                // The body tests Contains rather than the K-th item, and RemoveAt shrinks Count,
                // so this loop ends after the first removal or after Count passes.
                for (int K = 0; K < axes[I].Selected.Count; K++)
                    {
                    if (axes[I].Selected.Contains(OutCol))
                        {
                        if (Index != I)
                            {
                            axes[I].Depth--;
                            if (axes[I].Depth <= 0)
                                {
                                axes[I].IsVisible = false;
                                }
                            // Remove from the list
                            if (axes[I].Selected.Contains(OutCol))
                                {
                                J = axes[I].Selected.IndexOf(OutCol);
                                axes[I].Selected.RemoveAt(J);
                                }
                            }
                        }
                    }
                }

            if (axes[Index].Selected.Count == 0 || (!axes[Index].Selected.Contains(OutCol)))
                {
                axes[Index].Depth++;
                axes[Index].IsVisible = true;
                axes[Index].Selected.Add(OutCol);
                }
            Series[OutCol].Byte8 = (byte)Index;
            Series[OutCol].StudyType = (int)StudyType;
            Series[OutCol].Byte2 = OutColColor.R;
            Series[OutCol].Byte3 = OutColColor.G;
            Series[OutCol].Byte4 = OutColColor.B;
            Series[OutCol].Byte5 = OutBackColor.R;
            Series[OutCol].Byte6 = OutBackColor.G;
            Series[OutCol].Byte7 = OutBackColor.B;
            Series[OutCol].Byte1 = Style;
            if (Series[OutCol].Int104 != 1)
                Series[OutCol].Flag10 = true;
            else
                {
                Series[OutCol].Flag10 = false;
                }
            Series[OutCol].Flag14 = true;
            }

        /// <summary>
        /// Stores the same style bytes as the overload above but does no cross-axis cleanup and no
        /// duplicate check. Each call raises Depth on axis Index by one, and Flag10 is always set.
        /// </summary>
        private void SetSeriesStyle(int Index, int OutCol, byte Style, Color OutColColor, Color OutBackColor)
            {
            Series[OutCol].Byte8 = (byte)Index;
            Series[OutCol].Byte2 = OutColColor.R;
            Series[OutCol].Byte3 = OutColColor.G;
            Series[OutCol].Byte4 = OutColColor.B;
            Series[OutCol].Byte5 = OutBackColor.R;
            Series[OutCol].Byte6 = OutBackColor.G;
            Series[OutCol].Byte7 = OutBackColor.B;
            Series[OutCol].Byte1 = Style;
            Series[OutCol].Flag10 = true;
            axes[Index].Depth++;

            axes[Index].IsVisible = true;

            Series[OutCol].Flag14 = true;
            }
        /// <summary>
        /// Only intraday charts ('I') are tracked in broadCastConverter.ChartForms. Only the first
        /// entry matching both FExch and FCode is removed, and focus then goes back to the owner
        /// form if there is one.
        /// </summary>
        private void OnChartFormClosed(object sender, FormClosedEventArgs e)
            {
            // Remove this form from the array - FExch and FCode
            int i = -1;

            
            //Find in Array
            if (FChartPeriod == 'I')
                {
                for (int x = 0; x < broadCastConverter.ChartForms.Count; x++)
                    {
                    if (broadCastConverter.ChartForms[x].FExch != FExch)
                        continue;
                    if (broadCastConverter.ChartForms[x].FCode != FCode)
                        continue;
                    i = x;
                    break;
                                  
                    }

                //If Found, remove it
                if (i > -1)
                    {
                    broadCastConverter.ChartForms.RemoveAt(i);          
                    }
                if (Owner != null) Owner.Select();
                }
            }

        /// <summary>
        /// Averages the values between the first nonzero entry and FNextRHSBarTick. Each average is
        /// written ShiftBy bars later, and skipped bars stay 0. For example, with the first nonzero
        /// at 2, Period 3 and ShiftBy 0, Period becomes 5 and offset 0. Bars 2 and 3 get 0, and bar
        /// 4 gets the mean of entries 4, 3 and 2.
        /// </summary>
        public void CalculateSMA(int Index, int OutCol, int Period, int ShiftBy, float[] InArray)
            {
            float sum = 0f;
            int firstValid = -1;
            int divisor = Period;

            if (FNextRHSBarTick < Period)
                return;

            int count = FNextRHSBarTick + 1;
            int offset = 0;
            List<float> values = InArray.ToList();
            firstValid = values.FindIndex(v => v != 0f);
            if (firstValid < 0)
                firstValid = 0;
            Period = firstValid + Period;
            if (ShiftBy < firstValid)
                offset = ShiftBy;
            else
                offset = firstValid;
            Indicators[Index].Styles[OutCol].Widths = new float[InArray.Length];
            try
                {
                // The outer catch swallows any exception, so Widths may be left partly filled.
                for (int i = firstValid; i < count; i++)
                    {
                    if (i + ShiftBy >= count + 1)
                        break;
                    if (i < Period - 1 - offset)
                        {
                        Indicators[Index].Styles[OutCol].Widths[i] = 0f;
                        }
                    else
                        {
                        for (int j = 0; j < divisor; j++)
                            {
                            // A term with a negative index throws and is skipped here, but the sum
                            // is still divided by the full divisor.
                            try
                                {
                                sum += InArray[i - j];
                                }
                            catch (Exception)
                                {
                                }
                            }
                        sum /= divisor;
                        if (i + ShiftBy >= count)
                            break;
                        Indicators[Index].Styles[OutCol].Widths[i + ShiftBy] = sum;
                        sum = 0f;
                        }
                    }
                }
            catch (Exception)
                {
                }
            }

        /// <summary>
        /// Plain average over Period bars, rounded to 2 decimals, with NaN for the first Period-1
        /// bars. There is no catch, so InArray needs at least FNextRHSBarTick+1 entries. For
        /// example, Period 3 at bar 2 averages entries 0 to 2.
        /// </summary>
        public void CalculateSMA(int Index, int OutCol, int Period, long[] InArray)
            {
            double sum = 0d;

            if (FNextRHSBarTick < Period)
                return;

            int count = FNextRHSBarTick + 1;
            float[] output = new float[InArray.Length];
            Indicators[Index].Styles[OutCol].Widths = output;
            for (int i = 0; i < count; i++)
                {
                if (i < Period - 1)
                    {
                    output[i] = float.NaN;
                    }
                else
                    {
                    for (int j = 0; j < Period; j++)
                        sum += InArray[i - j];
                    sum = Math.Round(sum / Period, 2);
                    output[i] = (float)sum;
                    sum = 0d;
                    }
                }
            }

        /// <summary>
        /// Returns before allocating when Period is 0, so the multiplier never divides by zero. The
        /// series is seeded with the first input, and each bar then moves toward its input by
        /// 2/(Period+1), so Period 9 gives 0.2. Shifting happens after the full series is built.
        /// </summary>
        public void CalculateEMA(int Index, int OutCol, int Period, int ShiftBy, float[] InArray)
            {
            if (Period == 0)
                return;

            float[] output = new float[InArray.Length];
            Indicators[Index].Styles[OutCol].Widths = output;
            int count = FNextRHSBarTick + 1;
            output[0] = InArray[0];
            float multiplier = 2f / (Period + 1);
            for (int i = 1; i < count; i++)
                {
                output[i] = output[i - 1] + multiplier * (InArray[i] - output[i - 1]);
                }
            ShiftSeries(Index, OutCol, ShiftBy);
            }

        /// <summary>
        /// Leading entries whose text equals the string read from the embedded table are set to NaN
        /// and skipped. The first entry that differs seeds previous and ends the scan.
        /// </summary>
        public void CalculateEMA(int Index, int OutCol, int Period, long[] InArray)
            {
            double ema = 0d;
            double previous = 0d;
            double multiplier = 2f / (Period + 1);
            int start = 0;
            float[] output = new float[InArray.Length];
            Indicators[Index].Styles[OutCol].Widths = output;
            int count = FNextRHSBarTick + 1;

            while (previous.ToString() != EmbeddedStringTable.ReadString(10234))
                {
                if (InArray[start].ToString() != EmbeddedStringTable.ReadString(10234))
                    {
                    previous = InArray[start];
                    break;
                    }
                output[start] = float.NaN;
                start++;
                }

            output[start] = Convert.ToSingle(previous);
            // On the first pass value equals previous, so output[start] keeps the seed value. Each
            // later bar is rounded to 2 decimals before it feeds the next one.
            for (int i = start; i < count; i++)
                {
                float value = InArray[i];
                ema = Math.Round((value - previous) * multiplier + previous, 2);
                output[i] = Convert.ToSingle(ema);
                previous = ema;
                ema = 0d;
                }
            }

        /// <summary>
        /// Weights run from Period on the newest bar down to 1 on the oldest. weightTotal starts at
        /// Period and adds 0 to Period-1, giving Period*(Period+1)/2. For Period 3 the weights are
        /// 3, 2 and 1, the total is 6, and the total is reset after every bar.
        /// </summary>
        public void CalculateWMA(int Index, int OutCol, int Period, int ShiftBy, float[] InArray)
            {
            double sum = 0d;

            if (FNextRHSBarTick < Period)
                return;

            float[] output = new float[InArray.Length];
            Indicators[Index].Styles[OutCol].Widths = output;
            int count = FNextRHSBarTick + 1;
            int weightTotal = Period;
            for (int i = 0; i < count; i++)
                {
                if (i < Period - 1)
                    {
                    output[i] = float.NaN;
                    }
                else
                    {
                    for (int j = 0; j < Period; j++)
                        {
                        sum += InArray[i - j] * (Period - j);
                        weightTotal += j;
                        }
                    sum = Math.Round(sum / weightTotal, 2);
                    output[i] = Convert.ToSingle(sum);
                    sum = 0d;
                    weightTotal = Period;
                    }
                }
            ShiftSeries(Index, OutCol, ShiftBy);
            }

        /// <summary>
        /// Same weighting as the float overload, but the result is not shifted afterwards.
        /// </summary>
        public void CalculateWMA(int Index, int OutCol, int Period, long[] InArray)
            {
            double sum = 0d;

            if (FNextRHSBarTick < Period)
                return;

            float[] output = new float[InArray.Length];
            Indicators[Index].Styles[OutCol].Widths = output;
            int count = FNextRHSBarTick + 1;
            int weightTotal = Period;
            for (int i = 0; i < count; i++)
                {
                if (i < Period - 1)
                    {
                    output[i] = float.NaN;
                    }
                else
                    {
                    for (int j = 0; j < Period; j++)
                        {
                        sum += InArray[i - j] * (Period - j);
                        weightTotal += j;
                        }
                    sum = Math.Round(sum / weightTotal, 2);
                    output[i] = Convert.ToSingle(sum);
                    sum = 0d;
                    weightTotal = Period;
                    }
                }
            }

        /// <summary>
        /// Builds the slow average, keeps that array, then clears the slot so that a null after the
        /// fast call means the fast step produced nothing. Neither average is shifted.
        /// </summary>
        public void CalculateMACD(int Index, int OutCol, float[] InArray)
            {
            float[] slow = null;
            float[] fast = null;

            CalculateMovingAverage(Index, OutCol, Series[Index].Variant243A.SlowPeriod, Series[Index].Variant243A.MaType, 0, InArray);
            slow = Indicators[Index].Styles[OutCol].Widths;
            if (slow == null)
                return;

            int count = Math.Min(FNextRHSBarTick + 1, LastVisibleRecord);
            Indicators[Index].Styles[OutCol].Widths = null;
            CalculateMovingAverage(Index, OutCol, Series[Index].Variant243A.FastPeriod, Series[Index].Variant243A.MaType, 0, InArray);
            fast = Indicators[Index].Styles[OutCol].Widths;
            if (fast == null)
                return;

            Indicators[Index].Styles[OutCol].Widths = new float[fast.Length];
            for (int i = 0; i < count; i++)
                {
                // A bar where either average is exactly 0 is treated as not yet available and is
                // left at 0 in the result.
                if (fast[i] != 0 && slow[i] != 0)
                    Indicators[Index].Styles[OutCol].Widths[i] = fast[i] - slow[i];
                }
            }

        /// <summary>
        /// Same as CalculateMACD except that every bar up to count gets fast minus slow, including
        /// bars where either average is 0.
        /// </summary>
        public void CalculateMACD1(int Index, int OutCol, float[] InArray)
            {
            float[] slow = null;
            float[] fast = null;

            CalculateMovingAverage(Index, OutCol, Series[Index].Variant243A.SlowPeriod, Series[Index].Variant243A.MaType, 0, InArray);
            slow = Indicators[Index].Styles[OutCol].Widths;
            if (slow == null)
                return;

            int count = Math.Min(FNextRHSBarTick + 1, LastVisibleRecord);
            Indicators[Index].Styles[OutCol].Widths = null;
            CalculateMovingAverage(Index, OutCol, Series[Index].Variant243A.FastPeriod, Series[Index].Variant243A.MaType, 0, InArray);
            fast = Indicators[Index].Styles[OutCol].Widths;
            if (fast == null)
                return;

            Indicators[Index].Styles[OutCol].Widths = new float[fast.Length];
            for (int i = 0; i < count; i++)
                {
                Indicators[Index].Styles[OutCol].Widths[i] = fast[i] - slow[i];
                }
            }

        /// <summary>
        /// signal is the array now held in Widths, so the loop replaces it with macd minus signal
        /// in place. Each signal[i] is read before index i is overwritten.
        /// </summary>
        private void CalculateMacdDifference(int Index, int OutCol, float[] InArray)
            {
            float[] macd = null;
            float[] signal = null;

            CalculateMACD(Index, OutCol, InArray);
            if (Indicators[Index].Styles[OutCol].Widths == null)
                return;

            macd = Indicators[Index].Styles[OutCol].Widths;
            int count = Math.Min(FNextRHSBarTick + 1, LastVisibleRecord);
            CalculateMovingAverage(Index, OutCol, Series[Index].Variant243A.SignalPeriod, Series[Index].Variant243A.MaType, 0, macd);
            signal = Indicators[Index].Styles[OutCol].Widths;
            for (int i = 0; i < count; i++)
                {
                Indicators[Index].Styles[OutCol].Widths[i] = macd[i] - signal[i];
                }
            }
        }
    }
