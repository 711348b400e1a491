/*
 * Derives chart indicator series from bar data and writes each result into
 * Indicators[AIndicatorID].Styles[...].Widths for bars 0 through FNextRHSBarTick. Most Compute
 * methods share one pattern. They return early when FNextRHSBarTick is below a period taken from
 * Series[AIndicatorID], call a shared calculator, copy the current sub-series buffer into a local
 * array, repeat, and then combine the locals bar by bar. Because every calculator's result is read
 * from that same buffer, each copy has to happen before the next call. BuildSourceArrays and
 * GetVolumes supply inputs by handing out the shared arrays themselves, not copies.
 */
using StringLookup = ColorPickerUi;
using System;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace CalmeTra
{
    public partial class FrmChartNew : Form
    {
        /// <summary>
        /// Returns two source series, one chosen by ShapeA and one by ShapeB. Codes 1 to 4 pick
        /// closePrices, openValues, highPrices or lowPrices, and codes 0 and -1 give null. Each
        /// slot holds a reference to an existing array, so writing through the result changes that
        /// array.
        /// </summary>
        private float[][] BuildSourceArrays(int ShapeA, int ShapeB, StringLookup.SensorSample[] FIndicator, int TickIndex)
        {
            float[][] RetVal = new float[2][];
            Int32 ShapeType;

            RetVal[0] = new float[FIndicator.Length];
            RetVal[1] = new float[FIndicator.Length];

            switch (ShapeA)
            {
                case -1:
                case 0:
                    RetVal[0] = null;
                    break;
                case 1:
                    RetVal[0] = closePrices;
                    break;
                case 2:
                    RetVal[0] = openValues;
                    break;
                case 3:
                    RetVal[0] = highPrices;
                    break;
                case 4:
                    RetVal[0] = lowPrices;
                    break;
                // Any other code selects an indicator buffer at ShapeA - 4, so ShapeA 5 reads
                // Indicators[1].
                default:
                    // SeventeenthIndex 1 selects the indicator's second style, and every other
                    // value falls back to the first.
                    ShapeType = Series[TickIndex].Header108.SeventeenthIndex;
                    if (ShapeType == 0) RetVal[0] = Indicators[ShapeA - 4].Styles[0].Widths;
                    else
                        if (ShapeType == 1) RetVal[0] = Indicators[ShapeA - 4].Styles[1].Widths;
                        else RetVal[0] = Indicators[ShapeA - 4].Styles[0].Widths;
                    break;
            }
            switch (ShapeB)
            {
                case -1:
                case 0:
                    RetVal[1] = null;
                    break;
                case 1:
                    RetVal[1] = closePrices;
                    break;
                case 2:
                    RetVal[1] = openValues;
                    break;
                case 3:
                    RetVal[1] = highPrices;
                    break;
                case 4:
                    RetVal[1] = lowPrices;
                    break;
                default:
                    ShapeType = Series[TickIndex].Header108.SeventeenthIndex;
                    if (ShapeType == 0) RetVal[1] = Indicators[ShapeB - 4].Styles[0].Widths;
                    else
                        if (ShapeType == 1) RetVal[1] = Indicators[ShapeB - 4].Styles[1].Widths;
                        else RetVal[1] = Indicators[ShapeB - 4].Styles[0].Widths;
                    break;
            }

            return RetVal;
        }

        /// <summary>
        /// Returns the Volumes field itself, so callers share its storage. ForCount only sizes an
        /// array that is then replaced.
        /// </summary>
        private long[] GetVolumes(int ForCount)
        {
            long[] RetVal = new long[ForCount];
            RetVal = Volumes;
            return RetVal;
        }

        /// <summary>
        /// Builds a signed movement series and its absolute value. It smooths each through three
        /// EMA passes using the Minimum, Maximum and Offset periods, then stores 100 times their
        /// ratio.
        /// </summary>
        private void ComputeDirectionalMovement(int AIndicatorID, int ASubRIndex)
        {
            int nFNextRHSBarTick = FNextRHSBarTick + 1;
            float[] fSourceData = new float[Bars.Length];
            float[] fTempData = new float[Bars.Length];
            int I;

            // Starts at bar 1 because each step compares with the previous bar, so index 0 of both
            // arrays stays 0.
            for (I = 1; I < nFNextRHSBarTick; I++)
            {
                if (Bars[I - 1].Longitude < Bars[I].Longitude) fSourceData[I] = Bars[I].Longitude - Bars[I - 1].Longitude;
                else fSourceData[I] = 0f;
                if (Bars[I - 1].Latitude > Bars[I].Latitude) fTempData[I] = Bars[I - 1].Latitude - Bars[I].Latitude;
                else fTempData[I] = 0f;
                // Net movement is the rise in Longitude minus the drop in Latitude. For example,
                // Longitude 10 to 12 with Latitude 8 to 9 gives 2 - 0 = 2, and fTempData gets 2.
                fSourceData[I] = fSourceData[I] - fTempData[I];
                fTempData[I] = Math.Abs(fSourceData[I]);
            }

            // Each pass's output is copied back over its own input array, so the next pass smooths
            // the already smoothed values.
            CalculateEMA(AIndicatorID, ASubRIndex, Series[AIndicatorID].Variant243D.Minimum, 0, fSourceData);
            Array.Copy(Indicators[AIndicatorID].Styles[ASubRIndex].Widths, fSourceData, fSourceData.Length);

            CalculateEMA(AIndicatorID, ASubRIndex, Series[AIndicatorID].Variant243D.Maximum, 0, fSourceData);
            Array.Copy(Indicators[AIndicatorID].Styles[ASubRIndex].Widths, fSourceData, fSourceData.Length);

            CalculateEMA(AIndicatorID, ASubRIndex, Series[AIndicatorID].Variant243D.Offset, 0, fSourceData);
            Array.Copy(Indicators[AIndicatorID].Styles[ASubRIndex].Widths, fSourceData, fSourceData.Length);

            CalculateEMA(AIndicatorID, ASubRIndex, Series[AIndicatorID].Variant243D.Minimum, 0, fTempData);
            Array.Copy(Indicators[AIndicatorID].Styles[ASubRIndex].Widths, fTempData, fSourceData.Length);

            CalculateEMA(AIndicatorID, ASubRIndex, Series[AIndicatorID].Variant243D.Maximum, 0, fTempData);
            Array.Copy(Indicators[AIndicatorID].Styles[ASubRIndex].Widths, fTempData, fSourceData.Length);

            CalculateEMA(AIndicatorID, ASubRIndex, Series[AIndicatorID].Variant243D.Offset, 0, fTempData);
            Array.Copy(Indicators[AIndicatorID].Styles[ASubRIndex].Widths, fTempData, fSourceData.Length);

            // Where the smoothed absolute series is 0, the float division yields NaN or an
            // infinity instead of throwing.
            for (I = 0; I < nFNextRHSBarTick; I++)
            {
                Indicators[AIndicatorID].Styles[ASubRIndex].Widths[I] = 100f * (fSourceData[I] / fTempData[I]);
            }
        }

        /// <summary>
        /// Positions SourceData between the two bands produced by CalculateStdDevBands, read from
        /// sub-series ASubRIndex and ASubRIndex + 1. It skips entirely when FNextRHSBarTick is
        /// below Variant243E.Floor.
        /// </summary>
        private void ComputeSlopeRatio(int AIndicatorID, int ASubRIndex, float[] SourceData)
        {
            int I;
            int Cnt = FNextRHSBarTick + 1;

            if (FNextRHSBarTick < Series[AIndicatorID].Variant243E.Floor)
            {
                return;
            }
            CalculateStdDevBands(AIndicatorID, ASubRIndex, SourceData);
            for (I = 0; I < Cnt; I++)
            {
                // A zero upper value is replaced by NaN, so the ratio computed below becomes NaN
                // for that bar.
                if (Indicators[AIndicatorID].Styles[ASubRIndex].Widths[I] == 0f)
                {
                    Indicators[AIndicatorID].Styles[ASubRIndex].Widths[I] = float.NaN;
                }
                // Gives (source - lower) / (upper - lower). With source 105, lower 100 and upper
                // 110 the result is 0.5; at the lower band it is 0 and at the upper band 1.
                Indicators[AIndicatorID].Styles[ASubRIndex].Widths[I] = (SourceData[I] - Indicators[AIndicatorID].Styles[ASubRIndex + 1].Widths[I]) / (Indicators[AIndicatorID].Styles[ASubRIndex].Widths[I] - Indicators[AIndicatorID].Styles[ASubRIndex + 1].Widths[I]);
            }
        }

        private void ComputePercentRatio(int AIndicatorID, int ASubRIndex, float[] RHSHighData, float[] RHSLowData, float[] RHSCloseData)
        {
            float[] fTemp1;
            float[] fTemp2;
            int I, nFNextRHSBarTick;

            if (FNextRHSBarTick < Series[AIndicatorID].Variant243F.Period)
            {
                return;
            }
            nFNextRHSBarTick = FNextRHSBarTick + 1;
            fTemp1 = new float[RHSHighData.Length];
            fTemp2 = new float[RHSHighData.Length];
            // The buffer is reallocated to Bars.Length before the calculators run, so they write
            // into a fresh zeroed array.
            Indicators[AIndicatorID].Styles[ASubRIndex].Widths = new float[Bars.Length];
            CalculateAtrSeries(AIndicatorID, ASubRIndex, Series[AIndicatorID].Variant243F.Period, RHSHighData, RHSLowData, RHSCloseData);
            Array.Copy(Indicators[AIndicatorID].Styles[ASubRIndex].Widths, fTemp1, fTemp1.Length);
            CalculateSMA(AIndicatorID, ASubRIndex, Series[AIndicatorID].Variant243F.Period, 0, RHSCloseData);
            Array.Copy(Indicators[AIndicatorID].Styles[ASubRIndex].Widths, fTemp2, fTemp2.Length);
            // Expresses ATR as a percent of the simple moving average of close. ATR 2 over an
            // average of 50 gives 4.
            for (I = 0; I < nFNextRHSBarTick; I++) Indicators[AIndicatorID].Styles[ASubRIndex].Widths[I] = fTemp1[I] / fTemp2[I] * 100f;
        }

        /// <summary>
        /// Builds an upper and lower band around a moving average of RHSSourceData. The band
        /// half-width is Ratio times an ATR (period Offset) that is smoothed again by
        /// CalculateMovingAverage with period 1.
        /// </summary>
        private void ComputeSuperTrend(int AIndicatorID, int ASubRIndex, float[] RHSHighData, float[] RHSLowData, float[] RHSCloseData, float[] RHSSourceData)
        {
            int nFNextRHSBarTick;
            int I, StartBar;
            float[] fAverage, fRange, fSmoothed;

            if (FNextRHSBarTick < Series[AIndicatorID].Variant243D.Minimum) return;
            nFNextRHSBarTick = FNextRHSBarTick + 1;
            fAverage = new float[RHSCloseData.Length];
            fRange = new float[RHSCloseData.Length];
            fSmoothed = new float[RHSCloseData.Length];
            // The lower band gets a fresh zeroed buffer. The upper band keeps whatever the last
            // CalculateMovingAverage call left, which matters for the bars the loop skips.
            Indicators[AIndicatorID].Styles[ASubRIndex + 1].Widths = new float[RHSCloseData.Length];
            CalculateMovingAverage(AIndicatorID, ASubRIndex, Series[AIndicatorID].Variant243D.Minimum, Series[AIndicatorID].Variant243D.Scale, 0, RHSSourceData);
            Array.Copy(Indicators[AIndicatorID].Styles[ASubRIndex].Widths, fAverage, fAverage.Length);
            CalculateAtrSeries(AIndicatorID, ASubRIndex, Series[AIndicatorID].Variant243D.Offset, RHSHighData, RHSLowData, RHSCloseData);
            Array.Copy(Indicators[AIndicatorID].Styles[ASubRIndex].Widths, fRange, fRange.Length);
            CalculateMovingAverage(AIndicatorID, ASubRIndex, 1, (char)Series[AIndicatorID].Variant243D.Scale, 0, fRange);
            Array.Copy(Indicators[AIndicatorID].Styles[ASubRIndex].Widths, fSmoothed, fSmoothed.Length);
            // Bars before Offset - 1 are skipped, so they are not overwritten with band values.
            StartBar = Series[AIndicatorID].Variant243D.Offset;
            for (I = 0; I < nFNextRHSBarTick; I++)
            {
                if (I < StartBar - 1) continue;
                // When the lower band would fall below zero, both bands are set to 0 for that bar.
                // Average 5 with Ratio 2 and smoothed range 3 gives -1, which zeros both.
                if (fAverage[I] - Series[AIndicatorID].Variant243D.Ratio * fSmoothed[I] < 0)
                {
                    Indicators[AIndicatorID].Styles[ASubRIndex].Widths[I] = 0f;
                    Indicators[AIndicatorID].Styles[ASubRIndex + 1].Widths[I] = 0f;
                }
                else
                {
                    // Average 100, Ratio 2 and smoothed range 3 give an upper band of 106 and a
                    // lower band of 94.
                    Indicators[AIndicatorID].Styles[ASubRIndex].Widths[I] = fAverage[I] + Series[AIndicatorID].Variant243D.Ratio * fSmoothed[I];
                    Indicators[AIndicatorID].Styles[ASubRIndex + 1].Widths[I] = fAverage[I] - Series[AIndicatorID].Variant243D.Ratio * fSmoothed[I];
                }
            }
        }

        /// <summary>
        /// Replaces the first Aroon sub-series with its difference from the second. It skips when
        /// FNextRHSBarTick is below Variant243G.Period.
        /// </summary>
        private void ComputeDifferenceLine(int AIndicatorID, int ASubRIndex, float[] RHSHighData, float[] RHSLowData)
        {
            int nFNextRHSBarTick;
            int I;

            if (FNextRHSBarTick < Series[AIndicatorID].Variant243G.Period) return;
            nFNextRHSBarTick = FNextRHSBarTick + 1;
            CalculateAroon(AIndicatorID, ASubRIndex, RHSHighData, RHSLowData);
            for (I = 0; I < nFNextRHSBarTick; I++)
            {
                // Up to FNextRHSBarTick, the second sub-series is subtracted in place, so the
                // original first series is lost for those bars.
                Indicators[AIndicatorID].Styles[ASubRIndex].Widths[I] = Indicators[AIndicatorID].Styles[ASubRIndex].Widths[I] - Indicators[AIndicatorID].Styles[ASubRIndex + 1].Widths[I];
            }
        }

        /// <summary>
        /// Runs ComputeAverageDirectionalIndex and then averages its third sub-series (ASubRIndex +
        /// 2) with its own value Period bars earlier, writing into the first sub-series.
        /// </summary>
        private void ComputeMidpointLine(int AIndicatorID, int ASubRIndex, float[] RHSHighData, float[] RHSLowData, float[] RHSCloseData)
        {
            int nLastBar;
            float[] fTemp;
            int nPeriod, I;

            if (FNextRHSBarTick < Series[AIndicatorID].Variant243F.Period) return;
            // The loop also stops at LastVisibleRecord, so bars past the visible range keep what
            // ComputeAverageDirectionalIndex wrote.
            nLastBar = Math.Min(FNextRHSBarTick + 1, LastVisibleRecord);
            ComputeAverageDirectionalIndex(AIndicatorID, ASubRIndex, RHSHighData, RHSLowData, RHSCloseData);
            fTemp = new float[Bars.Length];
            Array.Copy(Indicators[AIndicatorID].Styles[ASubRIndex + 2].Widths, fTemp, fTemp.Length);
            nPeriod = Series[AIndicatorID].Variant243F.Period;
            for (I = nPeriod; I < nLastBar; I++)
            {
                // Bars before nPeriod are left as they are. With period 14, bar 20 becomes
                // (fTemp[20] + fTemp[6]) / 2.
                Indicators[AIndicatorID].Styles[ASubRIndex].Widths[I] = (fTemp[I] + fTemp[I - nPeriod]) / 2f;
            }
        }

        /// <summary>
        /// Computes an RSI-style oscillator from the change over Lookback bars. Gains and losses
        /// are smoothed with weight (Lookback - 1) / Lookback, and the result goes into a freshly
        /// allocated buffer, so bars that are not computed stay 0.
        /// </summary>
        private void ComputeRelativeStrengthIndex(int AIndicatorID, int ASubRIndex, float[] SourceData)
        {
            float[] fGain = null;
            float[] fLoss = null;
            float fChange;
            int nFNextRHSBarTick, I;

            if (FNextRHSBarTick < Series[AIndicatorID].Variant243C.Lookback) return;
            fGain = new float[SourceData.Length];
            fLoss = new float[SourceData.Length];
            Indicators[AIndicatorID].Styles[ASubRIndex].Widths = new float[SourceData.Length];
            nFNextRHSBarTick = FNextRHSBarTick + 1;
            // Bars before index 8 are not computed and keep 0, and fGain and fLoss start from 0 at
            // bar 7.
            for (I = 8; I < nFNextRHSBarTick; I++)
            {
                // An exception at a bar, for example a negative index when Lookback exceeds I, is
                // caught and the loop continues. That bar's output keeps its 0.
                try
                {
                    fChange = SourceData[I] - SourceData[I - Series[AIndicatorID].Variant243C.Lookback];
                    // With Lookback 14, a previous gain of 1 and a change of 2, the new gain is (1
                    // * 13 + 2) / 14 ≈ 1.071.
                    if (fChange > 0) fGain[I] = (fGain[I - 1] * (Series[AIndicatorID].Variant243C.Lookback - 1) + fChange) / Series[AIndicatorID].Variant243C.Lookback;
                    else fGain[I] = fGain[I - 1] * (Series[AIndicatorID].Variant243C.Lookback - 1) / Series[AIndicatorID].Variant243C.Lookback;
                    if (fChange < 0) fLoss[I] = (fLoss[I - 1] * (Series[AIndicatorID].Variant243C.Lookback - 1) - fChange) / Series[AIndicatorID].Variant243C.Lookback;
                    else fLoss[I] = fLoss[I - 1] * (Series[AIndicatorID].Variant243C.Lookback - 1) / Series[AIndicatorID].Variant243C.Lookback;
                    // A zero average loss writes 0 rather than dividing by zero.
                    if (fLoss[I] != 0)
                    {
                        Indicators[AIndicatorID].Styles[ASubRIndex].Widths[I] = 100f - 100f / (1f + fGain[I] / fLoss[I]);
                    }
                    else Indicators[AIndicatorID].Styles[ASubRIndex].Widths[I] = 0f;
                }
                catch (Exception)
                {
                }
            }
        }
    }
}
