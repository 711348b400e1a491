using System;
using System.Data.SqlClient;
using nsoftware.IPWorks;
using ICSharpCode.SharpZipLib;
using ICSharpCode.SharpZipLib.BZip2;
using ICSharpCode.SharpZipLib.Core;
using ICSharpCode.SharpZipLib.GZip;
using ICSharpCode.SharpZipLib.Tar;
using ICSharpCode.SharpZipLib.Zip;
using System.Windows.Forms;
namespace ColorPickerUi
{
    internal partial class TradeSimulator
    {
        internal static float[] TrackMaxBetweenSignals(ushort primaryMode, ushort secondaryMode, float[][] secondarySignals, float[][] primarySignals, float[] values)
        {
            if ((secondarySignals == null) || (primarySignals == null))
                return null;
            bool endFound = false;
            bool startFound = false;
            int length = values.Length;
            int startIndex = 0;
            int endIndex = 0;
            float[] data = null;
            float[] priceData = null;
            float[] dataArray = new float[values.Length];
            if (primaryMode == 1)
                data = primarySignals[1];
            else if (primaryMode == 0)
                data = primarySignals[0];
            else if (primaryMode == 2)
            {
                data = primarySignals[0];
                for (int i = 0; i < data.Length; i++)
                {
                    if (data[i] == 0f)
                        data[i] = 1f;
                    else
                        data[i] = 0f;
                }
            }
            if (secondaryMode == 1)
                priceData = secondarySignals[1];
            else if (secondaryMode == 0)
                priceData = secondarySignals[0];
            else if (secondaryMode == 2)
            {
                priceData = secondarySignals[0];
                for (int i = 0; i < priceData.Length; i++)
                {
                    if (priceData[i] == 0f)
                        priceData[i] = 1f;
                    else
                        priceData[i] = 0f;
                }
            }
            float maximum = 0.0f;
            for (int i = 0; i < length; i++)
            {
                if (startFound == false && (data[i] == 1f || priceData[i] == 1f))
                {
                    startIndex = i;
                    startFound = true;
                    continue;
                }
                else
                {
                    if (startFound == true && endFound == false)
                    {
                        if (data[i] == 1f || priceData[i] == 1f)
                        {
                            endIndex = i;
                            endFound = true;
                        }
                    }
                    if (startFound == true && endFound == false)
                    {
                        if (i == length - 1)
                        {
                            endIndex = length;
                            endFound = true;
                        }
                    }
                    if (startFound && endFound)
                    {
                        for (int j = startIndex; j < endIndex; j++)
                        {
                            if (maximum == 0)
                            {
                                maximum = values[j];
                                dataArray[j] = values[j];
                            }
                            else
                            {
                                if (values[j] > maximum)
                                {
                                    maximum = values[j];
                                    dataArray[j] = values[j];
                                }
                                else
                                    dataArray[j] = dataArray[j - 1];
                            }
                        }
                        startFound = false;
                        endFound = false;
                        maximum = 0.0f;
                    }
                }
            }
            return dataArray;
        }
        internal static float[] ElementwiseMax(float[] first, float[] second)
        {
            float[] dataArray = new float[second.Length];
            int length = second.Length;
            for (int i = 0; i < length; i++)
            {
                if (first[i] > second[i])
                    dataArray[i] = first[i];
                else
                    dataArray[i] = second[i];
            }
            return dataArray;
        }
        internal static float[] TrackMinBetweenSignals(ushort primaryMode, ushort secondaryMode, float[][] secondarySignals, float[][] primarySignals, float[] values)
        {
            if ((secondarySignals == null) || (primarySignals == null))
                return null;
            bool endFound = false;
            bool startFound = false;
            int length = values.Length;
            int startIndex = 0;
            int endIndex = 0;
            float[] data = null;
            float[] priceData = null;
            float[] dataArray = new float[values.Length];
            if (primaryMode == 1)
                data = primarySignals[1];
            else if (primaryMode == 0)
                data = primarySignals[0];
            else if (primaryMode == 2)
            {
                data = primarySignals[0];
                for (int i = 0; i < data.Length; i++)
                {
                    if (data[i] == 0f)
                        data[i] = 1f;
                    else
                        data[i] = 0f;
                }
            }
            if (secondaryMode == 1)
                priceData = secondarySignals[1];
            else if (secondaryMode == 0)
                priceData = secondarySignals[0];
            else if (secondaryMode == 2)
            {
                priceData = secondarySignals[0];
                for (int i = 0; i < priceData.Length; i++)
                {
                    if (priceData[i] == 0f)
                        priceData[i] = 1f;
                    else
                        priceData[i] = 0f;
                }
            }
            float minimum = 0.0f;
            for (int i = 0; i < length; i++)
            {
                if (startFound == false && (data[i] == 1f || priceData[i] == 1f))
                {
                    startIndex = i;
                    startFound = true;
                    continue;
                }
                else
                {
                    if (startFound == true && endFound == false)
                    {
                        if (data[i] == 1f || priceData[i] == 1f)
                        {
                            endIndex = i;
                            endFound = true;
                        }
                    }
                    if (startFound == true && endFound == false)
                    {
                        if (i == length - 1)
                        {
                            endIndex = length;
                            endFound = true;
                        }
                    }
                    if (startFound && endFound)
                    {
                        for (int j = startIndex; j < endIndex; j++)
                        {
                            if (minimum == 0)
                            {
                                minimum = values[j];
                                dataArray[j] = values[j];
                            }
                            else
                            {
                                if (values[j] < minimum)
                                {
                                    minimum = values[j];
                                    dataArray[j] = values[j];
                                }
                                else
                                    dataArray[j] = dataArray[j - 1];
                            }
                        }
                        startFound = false;
                        endFound = false;
                        minimum = 0.0f;
                    }
                }
            }
            return dataArray;
        }
        internal static float[] ElementwiseMin(float[] first, float[] second)
        {
            float[] dataArray = new float[second.Length];
            int length = second.Length;
            for (int i = 0; i < length; i++)
            {
                if (first[i] < second[i])
                    dataArray[i] = first[i];
                else
                    dataArray[i] = second[i];
            }
            return dataArray;
        }
        internal static float[] FilterRisingRuns(int minRun, float[] values)
        {
            int runLength = 0;
            int length = values.Length;
            float[] GSL = new float[values.Length];
            GSL[0] = 0f;
            for (int i = 1; i < length; i++)
            {
                if (values[i - 1] < values[i])
                    runLength++;
                else
                    runLength = 0;
                if (minRun <= runLength)
                {
                    GSL[i] = values[i];
                }
            }
            return GSL;
        }
        internal static float[] FilterFallingRuns(int minRun, float[] values)
        {
            int runLength = 0;
            int length = values.Length;
            float[] DSL = new float[values.Length];
            DSL[0] = 0f;
            for (int i = 1; i < length; i++)
            {
                if (values[i - 1] > values[i])
                    runLength++;
                else
                    runLength = 0;
                if (minRun <= runLength)
                {
                    DSL[i] = values[i];
                }
            }
            return DSL;
        }
        internal static float[] PercentChangeLagged(int currentLag, int baseLag, float[] baseSeries, float[] currentSeries)
        {
            int length = currentSeries.Length;
            float[] GPG = new float[currentSeries.Length];
            for (int i = 0; i < length; i++)
            {
                if (i - currentLag < 0 || i - baseLag < 0)
                    continue;
                if (baseSeries[i - baseLag] == 0f)
                    continue;
                GPG[i] = ((currentSeries[i - currentLag] - baseSeries[i - baseLag]) / baseSeries[i - baseLag]) * 100f;
            }
            return GPG;
        }
        internal static float[] ComputeMovingAverage(int period, byte method, int shift, float[] source)
        {
            float[] MOV;
            switch (method)
            {
                case 0:
                    MOV = SimpleMovingAverage(period, shift, source);
                    break;
                case 1:
                    MOV = ExponentialMovingAverage(period, shift, source);
                    break;
                case 2:
                    MOV = WeightedMovingAverage(period, shift, source);
                    break;
                case 3:
                    MOV = KaufmanAdaptiveMovingAverage(period, shift, source);
                    break;
                case 4:
                    MOV = WildersSmoothedAverage(period, shift, source);
                    break;
                default:
                    MOV = null;
                    break;
            }
            return MOV;
        }
        internal static float[] SimpleMovingAverage(int period, int shift, float[] source)
        {
            float total = 0f;
            float[] SmaValue;
            int i;
            int k = -1;
            int m;
            m = period;
            if (source.Length < period) return null;
            for (int j = 0; j < source.Length; j++)
            {
                if (source[j] != 0)
                {
                    k = j;
                    break;
                }
            }
            if (k < 0) k = 0;
            period += k;
            int j1;
            if (shift >= k)
            {
                j1 = k;
            }
            else
                j1 = shift;
            SmaValue = new float[source.Length];
            for (i = k; i < source.Length; i++)
            {
                if (i + shift >= source.Length + 1)
                    break;
                if (i < period - 1 - j1)
                {
                    SmaValue[i] = 0;
                    continue;
                }
                for (int j = 0; j < m; j++)
                    total += source[i - j];
                total /= m;
                if (i + shift >= source.Length) break;
                SmaValue[i + shift] = (float)total;
                total = 0.0f;
            }
            return SmaValue;
        }
        internal static float[] ExponentialMovingAverage(int period, int shift, float[] source)
        {
            float k = 0f;
            if (period == 0) return null;
            float[] SEW;
            int j;
            SEW = new float[source.Length];
            j = source.Length;
            SEW[0] = source[0];
            k = 2f / (period + 1);
            for (int i = 1; i < j; i++)
            {
                SEW[i] = SEW[i - 1] + k * (source[i] - SEW[i - 1]);
            }
            SEW = ShiftSeries(SEW, shift);
            return SEW;
        }
        internal static float[] WeightedMovingAverage(int period, int shift, float[] source)
        {
            double total = 0.0;
            if (source.Length < period) return null;
            float[] LWMA;
            int k;
            int m;
            LWMA = new float[source.Length];
            k = source.Length;
            m = period;
            for (int j = 0; j < k; j++)
            {
                if (j < period - 1)
                {
                    LWMA[j] = float.NaN;
                    continue;
                }
                for (int i = 0; i < period; i++)
                {
                    total = total + source[j - i] * (period - i);
                    m += i;
                }
                total = System.Math.Round(total / m, 2);
                LWMA[j] = Convert.ToSingle(total);
                total = 0.0;
                m = period;
            }
            LWMA = ShiftSeries(LWMA, shift);
            return LWMA;
        }
        internal static float[] KaufmanAdaptiveMovingAverage(int period, int shift, float[] source)
        {
            float q;
            float[] GEHMA;
            float[] CMO = new float[source.Length];
            GEHMA = new float[source.Length];
            q = (float)(float)(Convert.ToDecimal(2) / (period + 1));
            CMO = UpDownBalance(source, 9);
            if (CMO == null) return null;
            int j = source.Length;
            for (int i = 0; i < j; i++)
            {
                if (float.IsNaN(CMO[i]))
                {
                    GEHMA[i] = source[i];
                    continue;
                }
                GEHMA[i] = (source[i] * q * (System.Math.Abs(CMO[i]) / 100)) + (GEHMA[i - 1] * (1 - q * (System.Math.Abs(CMO[i]) / 100)));
            }
            GEHMA = ShiftSeries(GEHMA, shift);
            return GEHMA;
        }
        internal static float[] WildersSmoothedAverage(int period, int shift, float[] source)
        {
            float[] EWMA;
            int j;
            if (source.Length < period) return null;
            j = source.Length;
            EWMA = new float[source.Length];
            EWMA[0] = source[0];
            for (int i = 1; i < j; i++)
            {
                EWMA[i] = ((EWMA[i - 1] * (period - 1)) + source[i]) / period;
            }
            EWMA = ShiftSeries(EWMA, shift);
            return EWMA;
        }
        internal static float[] SmoothedDifferenceAverage(int period, float[] high, float[] low, float[] close)
        {
            float[] TR, X;
            int i;
            float total;
            int j;
            if (high.Length < period) return null;
            i = high.Length;
            TR = CalculateRangeDifference(high, low, close);
            total = 0.0f;
            for (int c = 0; c < period; c++)
            {
                total += TR[c];
            }
            total /= period;
            X = new float[high.Length];
            X[period - 1] = total;
            for (j = period; j < i; j++)
            {
                X[j] = ((X[j - 1] * (period - 1)) + TR[j]) / period;
            }
            return X;
        }
        internal static float[] CalculateRangeDifference(float[] high, float[] low, float[] close)
        {
            float a, b, c;
            float[] TR = new float[high.Length];
            int j = high.Length;
            TR[0] = high[0] - low[0];
            int i;
            for (i = 1; i < j; i++)
            {
                a = high[i] - low[i];
                b = System.Math.Abs(high[i] - close[i - 1]);
                c = System.Math.Abs(low[i] - close[i - 1]);
                if (a > b && a > c)
                {
                    TR[i] = a;
                    continue;
                }
                if (b > c)
                {
                    TR[i] = b;
                    continue;
                }
                TR[i] = c;
            }
            return TR;
        }
        internal static float[] UpDownBalance(float[] source, int period)
        {
            float[] CMO;
            float positiveRoc = 0f;
            float negativeRoc = 0f;
            int j;
            int i;
            if (source.Length < period) return null;
            CMO = new float[source.Length];
            j = source.Length;
            i = 0;

            while (i < j)
            {
                positiveRoc = 0f;
                negativeRoc = 0f;
                if (i == 0)
                {
                    CMO[i] = float.NaN;
                    for (int n = 1; n < period; n++)
                    {
                        if (source[n] > source[n - 1])
                            positiveRoc += source[n] - source[n - 1];
                        else if (source[n] < source[n - 1])
                            negativeRoc += System.Math.Abs(source[n] - source[n - 1]);
                    }
                    i = period - 1;
                }
                else
                {
                    for (int n = i - period + 1; n <= i; n++)
                    {
                        if (source[n] > source[n - 1])
                            positiveRoc += source[n] - source[n - 1];
                        else if (source[n] < source[n - 1])
                            negativeRoc += System.Math.Abs(source[n] - source[n - 1]);
                    }
                }
                CMO[i] = ((positiveRoc - negativeRoc) / (positiveRoc + negativeRoc)) * 100;
                i++;
            }
            return CMO;
        }

        internal static float[] ShiftSeries(float[] series, int shift)
        {
            if (shift >= 0)
            {
                Array.Copy(series, 0, series, shift, series.Length - shift);
            }
            else
            {
                Array.Copy(series, System.Math.Abs(shift), series, 0, series.Length + shift);
            }
            return series;
        }
        internal static float[][] ComputeIndicatorPair(float threshold, float[] firstSeries, float[] secondSeries)
        {
            return ZigZagSwingsAlternate(firstSeries, secondSeries, threshold);
        }
    }
}
