/*
 * Builds oscillator-style indicator series for chart panes and draws one of them as vertical bars.
 * Each compute method writes its result into the Widths array of an indicator style and fills bars
 * up to FNextRHSBarTick; most return early when there are too few bars. Several run a helper that
 * overwrites that same Widths array, copy the array aside, run the next helper, then combine the
 * copies into a percentage. DrawMarkers reads a finished series and picks a pen for each bar from
 * the direction of change.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ColorPickerUi;

namespace CalmeTra
{
    public partial class FrmChartNew : Form
    {
        /// <summary>
        /// Draws a vertical line from the pane's zero level to each value of accuDist over the
        /// visible bars. Rising values use colorLines and falling values use colorChurn.
        /// </summary>
        private void DrawMarkers(float[] accuDist, int paneNumber, Graphics g, Color colorLines, Color colorChurn)
        {
            Pen pincilIncreaseNull = new Pen(colorLines, 1);
            Pen penDecreaseNull = new Pen(colorChurn, 1);
            // text remembers the last direction drawn. It starts as the string for id 10241 (the
            // falling case), so a flat bar before any change is drawn with the colorChurn pen.
            string text = EmbeddedStringTable.ReadString(10241);
            List<float> lst = accuDist.ToList<float>();
            Predicate<float> predicate = (float j) => j != 0f;
            int indexFirestNonZero = lst.FindIndex(predicate);
            // Starting one past FirstVisibleRecord keeps elem - 1 a valid index for the
            // comparisons below. LastVisibleRecord itself is excluded.
            for (int elem = FirstVisibleRecord + 1; elem < LastVisibleRecord; elem++)
            {
                if (float.IsNaN(accuDist[elem]) || accuDist[elem] == 0.0)
                    continue;
                // Returns at the first nonzero bar past FNextRHSBarTick, so no later bar is drawn.
                if (elem > FNextRHSBarTick)
                    return;
                int xBar = RecordToX(elem);
                // Lines are anchored at the y of price 0, so positive values extend above the zero
                // line and negative values below it.
                int yMin = PriceToY(0f, paneNumber);
                int yVal = PriceToY(accuDist[elem], paneNumber);
                if (indexFirestNonZero == -1)
                {
                    if (accuDist[elem] == 1.0)
                    {
                        g.DrawLine(pincilIncreaseNull, xBar, (axes[paneNumber].Bounds.Top + axes[paneNumber].Bounds.Bottom) / 2, xBar, axes[paneNumber].Bounds.Top);
                        text = EmbeddedStringTable.ReadString(10250);
                    }
                    else
                    {
                        if (accuDist[elem] == -1.0)
                        {
                            g.DrawLine(penDecreaseNull, xBar, (axes[paneNumber].Bounds.Top + axes[paneNumber].Bounds.Bottom) / 2, xBar, axes[paneNumber].Bounds.Bottom);
                            text = EmbeddedStringTable.ReadString(10241);
                        }
                        else
                        {
                            g.DrawLine(penDecreaseNull, xBar, yMin, xBar, yVal);
                        }
                    }
                }
                else if (accuDist[elem] > accuDist[elem - 1])
                {
                    // A rise is drawn with the colorLines pen, and text is switched to the rising
                    // string so later flat bars keep this colour.
                    g.DrawLine(pincilIncreaseNull, xBar, yMin, xBar, yVal);
                    text = EmbeddedStringTable.ReadString(10250);
                }
                else if (accuDist[elem] < accuDist[elem - 1])
                {
                    g.DrawLine(penDecreaseNull, xBar, yMin, xBar, yVal);
                    text = EmbeddedStringTable.ReadString(10241);
                }
                else if (text == EmbeddedStringTable.ReadString(10241))
                {
                    g.DrawLine(penDecreaseNull, xBar, yMin, xBar, yVal);
                }
                else
                {
                    g.DrawLine(pincilIncreaseNull, xBar, yMin, xBar, yVal);
                }
            }
        }

        /// <summary>
        /// Computes the change of closeValues over countPeriods bars, as an absolute difference or,
        /// when typeVAl is '%', as a percentage of the earlier value. Each result is rounded to two
        /// decimals. With closes 50 then 55 and countPeriods 1, the result is 5, or 10 with '%'.
        /// </summary>
        private void ComputePercentChange(int paneIndex, int iGroupDigit, float[] closeValues, int countPeriods, char typeVAl)
        {
            if (FNextRHSBarTick < countPeriods)
                return;
            Indicators[paneIndex].Styles[iGroupDigit].Widths = new float[Bars.Length];
            // Only bars up to the smaller of FNextRHSBarTick + 1 and LastVisibleRecord are filled.
            // The rest of the freshly allocated array stays 0.
            int num = Math.Min(FNextRHSBarTick + 1, LastVisibleRecord);
            for (int i = 0; i < num; i++)
            {
                if (i >= countPeriods)
                {
                    Indicators[paneIndex].Styles[iGroupDigit].Widths[i] = closeValues[i] - closeValues[i - countPeriods];
                    if (typeVAl == '%')
                        Indicators[paneIndex].Styles[iGroupDigit].Widths[i] = Indicators[paneIndex].Styles[iGroupDigit].Widths[i] / closeValues[i - countPeriods] * 100f;
                    Indicators[paneIndex].Styles[iGroupDigit].Widths[i] = (float)Math.Round(Indicators[paneIndex].Styles[iGroupDigit].Widths[i], 2);
                }
                else
                {
                    // The first countPeriods bars have no earlier value to compare against and are
                    // set to 0.
                    Indicators[paneIndex].Styles[iGroupDigit].Widths[i] = 0f;
                }
            }
        }

        /// <summary>
        /// Variant243D.Minimum is the lookback window and Variant243D.Offset the smoothing length.
        /// The result in style iGroupDigit is 100 times the smoothed distance of Heading above the
        /// window's lowest Latitude, divided by the smoothed window range.
        /// </summary>
        private void ComputeStochasticSeries(int paneIndex, int iGroupDigit)
        {
            float maxValue = 0f;
            float minValue = 0f;
            if (FNextRHSBarTick < Series[paneIndex].Variant243D.Minimum || FNextRHSBarTick < Series[paneIndex].Variant243D.Maximum)
                return;
            float[] maxValues = new float[Bars.Length];
            float[] minValues = new float[Bars.Length];
            int num = FNextRHSBarTick + 1;
            // Starting at window - 1 keeps curSeria - i at or above 0 inside the window loop.
            int curSeria = Series[paneIndex].Variant243D.Minimum - 1;
            while (curSeria < num)
            {
                maxValue = Bars[curSeria].Longitude;
                minValue = Bars[curSeria].Latitude;
                for (int i = 0; i < Series[paneIndex].Variant243D.Minimum; i++)
                {
                    if (maxValue < Bars[curSeria - i].Longitude)
                        maxValue = Bars[curSeria - i].Longitude;
                    // A minValue of 0 is treated as unset, so a zero Latitude never remains the
                    // minimum if any other value appears later in the window.
                    if (minValue > Bars[curSeria - i].Latitude || minValue == 0f)
                        minValue = Bars[curSeria - i].Latitude;
                }
                // Despite their names, maxValues holds Heading minus the window minimum and
                // minValues holds the window range (maximum minus minimum).
                maxValues[curSeria] = Bars[curSeria].Heading - minValue;
                minValues[curSeria] = maxValue - minValue;
                curSeria++;
            }
            // Two adjacent styles receive the smoothed numerator and denominator. The loop below
            // divides iGroupDigit by iGroupDigit + 1 in place.
            CalculateSMA(paneIndex, iGroupDigit, Series[paneIndex].Variant243D.Offset, 0, maxValues);
            CalculateSMA(paneIndex, iGroupDigit + 1, Series[paneIndex].Variant243D.Offset, 0, minValues);
            for (int i = 0; i < num; i++)
            {
                Indicators[paneIndex].Styles[iGroupDigit].Widths[i] = 100f * (Indicators[paneIndex].Styles[iGroupDigit].Widths[i] / Indicators[paneIndex].Styles[iGroupDigit + 1].Widths[i]);
                // A 0/0 division, for example on bars before the window, gives NaN, which is
                // stored as 0. With smoothed values 2 and 5 the result is 40.
                if (float.IsNaN(Indicators[paneIndex].Styles[iGroupDigit].Widths[i]))
                    Indicators[paneIndex].Styles[iGroupDigit].Widths[i] = 0f;
            }
        }

        private void ComputeWilliamsRange(int paneIndex, int iGroupDigit, float[] closeValues, float[] highValues, float[] lowValues)
        {
            int curSeria = Series[paneIndex].Variant243D.Minimum - 1;
            float maxValue;
            float minValue;
            float[] closeToLow = new float[closeValues.Length];
            float[] highToLow = new float[closeValues.Length];
            float[] smoothedCloseToLow = new float[closeValues.Length];
            float[] smoothedHighToLow = new float[closeValues.Length];
            // The array is reset before the length check, so a too-short series leaves every bar
            // at 0.
            Indicators[paneIndex].Styles[iGroupDigit].Widths = new float[closeValues.Length];
            if (FNextRHSBarTick < Series[paneIndex].Variant243D.Minimum || FNextRHSBarTick < Series[paneIndex].Variant243D.Maximum)
                return;
            int num = FNextRHSBarTick + 1;
            for (int i = 0; i < Series[paneIndex].Variant243D.Minimum; i++)
                Indicators[paneIndex].Styles[iGroupDigit].Widths[i] = 100f;
            for (; curSeria < highValues.Length; curSeria++)
            {
                maxValue = 0f;
                minValue = 0f;
                // This scans the Minimum bars ending at curSeria for the highest high and lowest
                // low. As above, a zero minimum counts as unset.
                for (int k = curSeria - Series[paneIndex].Variant243D.Minimum + 1; k <= curSeria; k++)
                {
                    if (highValues[k] > maxValue)
                        maxValue = highValues[k];
                    if (lowValues[k] < minValue || minValue == 0f)
                        minValue = lowValues[k];
                }
                closeToLow[curSeria] = closeValues[curSeria] - minValue;
                highToLow[curSeria] = maxValue - minValue;
            }
            // CalculateSMA is given this same style both times. Each smoothed result is copied out
            // right away, because the second call overwrites the first.
            CalculateSMA(paneIndex, iGroupDigit, Series[paneIndex].Variant243D.Offset, 0, closeToLow);
            Array.Copy(Indicators[paneIndex].Styles[iGroupDigit].Widths, smoothedCloseToLow, smoothedCloseToLow.Length);
            CalculateSMA(paneIndex, iGroupDigit, Series[paneIndex].Variant243D.Offset, 0, highToLow);
            Array.Copy(Indicators[paneIndex].Styles[iGroupDigit].Widths, smoothedHighToLow, smoothedHighToLow.Length);
            // This is the close's position within the smoothed range as a percentage. A smoothed
            // close-to-low of 2 over a range of 5 gives 40.
            for (int i = 0; i < num; i++)
                Indicators[paneIndex].Styles[iGroupDigit].Widths[i] = 100f * (smoothedCloseToLow[i] / smoothedHighToLow[i]);
        }

        /// <summary>
        /// Computes 100 × up / (up + down) from smoothed up-moves and the smoothed down-moves of
        /// ComputeMovingAverage. With up 3 and down 1 the result is 75.
        /// </summary>
        private void ComputeRatioSeries(int paneIndex, int iGroupDigit, float[] inIndArray, int countPeriods, int count)
        {
            if (FNextRHSBarTick < countPeriods)
                return;
            CalculateSmoothedUpMoves(paneIndex, iGroupDigit, inIndArray, countPeriods, count);
            var gxArrayDP = new float[Indicators[paneIndex].Styles[iGroupDigit].Widths.Length];
            Array.Copy(Indicators[paneIndex].Styles[iGroupDigit].Widths, gxArrayDP, gxArrayDP.Length);
            // ComputeMovingAverage replaces Widths with a new array, so the up-move result must be
            // copied out before this call.
            ComputeMovingAverage(paneIndex, iGroupDigit, inIndArray, countPeriods, count);
            var gxArrayDIn = new float[Indicators[paneIndex].Styles[iGroupDigit].Widths.Length];
            Array.Copy(Indicators[paneIndex].Styles[iGroupDigit].Widths, gxArrayDIn, gxArrayDIn.Length);
            for (var i = 0; i < count; i++)
            {
                var devider = gxArrayDP[i] + gxArrayDIn[i];
                // A zero sum gives 0. The NaN prefix left by ComputeMovingAverage still passes the
                // non-zero test, so those bars stay NaN.
                Indicators[paneIndex].Styles[iGroupDigit].Widths[i] = devider != 0 ? 100f * gxArrayDP[i] / devider : 0f;
            }
        }

        /// <summary>
        /// Smooths the drops of inIndArray from one bar to the next by running average. The first
        /// countPeriods bars are seeded with NaN and an initial mean, then each bar updates as
        /// (previous × (n - 1) + drop) / n.
        /// </summary>
        private void ComputeMovingAverage(int paneIndex, int iGroupDigit, float[] inIndArray, int countPeriods, int count)
        {
            // Clamping to 1 keeps the divisor positive and the index countPeriods - 1
            // non-negative.
            if (countPeriods < 1)
                countPeriods = 1;
            float[] downMoves = new float[Bars.Length];
            Indicators[paneIndex].Styles[iGroupDigit].Widths = new float[Bars.Length];
            for (int i = 1; i < count; i++)
            {
                float move = inIndArray[i - 1] - inIndArray[i];
                if (move > 0f)
                    downMoves[i] = move;
            }
            float sum = 0f;
            // The sum starts at index 1 because bar 0 has no predecessor and its drop stays 0, yet
            // it is still divided by countPeriods. With countPeriods 3 and drops 0, 2, 1, 4, the
            // seed at index 2 is 1 and index 3 gets (1 × 2 + 4) / 3 = 2.
            for (int i = 1; i < countPeriods; i++)
                sum += downMoves[i];
            for (int i = 0; i < countPeriods; i++)
                Indicators[paneIndex].Styles[iGroupDigit].Widths[i] = float.NaN;
            Indicators[paneIndex].Styles[iGroupDigit].Widths[countPeriods - 1] = sum / countPeriods;
            int previousWeight = countPeriods - 1;
            for (int i = countPeriods; i < count; i++)
                Indicators[paneIndex].Styles[iGroupDigit].Widths[i] = (Indicators[paneIndex].Styles[iGroupDigit].Widths[i - 1] * previousWeight + downMoves[i]) / countPeriods;
        }

        /// <summary>
        /// This overload gates on Variant243C.Period, limits output to the visible range, and takes
        /// the down-moves from CalculateSmoothedDownMoves. It returns the same up / (up + down)
        /// percentage.
        /// </summary>
        private void ComputeRatioSeries(int paneIndex, int iGroupDigit, float[] inIndArray)
        {
            if (FNextRHSBarTick < Series[paneIndex].Variant243C.Period)
                return;
            int num = Math.Min(FNextRHSBarTick + 1, LastVisibleRecord);
            CalculateSmoothedUpMoves(paneIndex, iGroupDigit, inIndArray);
            var gxArrayDP = new float[Indicators[paneIndex].Styles[iGroupDigit].Widths.Length];
            Array.Copy(Indicators[paneIndex].Styles[iGroupDigit].Widths, gxArrayDP, gxArrayDP.Length);
            // This call replaces the contents of the same style, so the up-move values were copied
            // out first.
            CalculateSmoothedDownMoves(paneIndex, iGroupDigit, inIndArray);
            var gxArrayDIn = new float[Indicators[paneIndex].Styles[iGroupDigit].Widths.Length];
            Array.Copy(Indicators[paneIndex].Styles[iGroupDigit].Widths, gxArrayDIn, gxArrayDIn.Length);
            for (var i = 0; i < num; i++)
            {
                var devider = gxArrayDP[i] + gxArrayDIn[i];
                Indicators[paneIndex].Styles[iGroupDigit].Widths[i] = devider != 0 ? 100f * gxArrayDP[i] / devider : 0f;
            }
        }
    }
}
