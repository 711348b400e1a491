/*
 * Flags, per bar, where an indicator line crosses thresholds. Each method writes 1f into
 * Indicators[i].Styles[j].Widths or Styles[j + 1].Widths at a crossing tick and 0f at other ticks,
 * so those arrays serve as markers. RangeDataPoints tests the raw values directly. The other two
 * first run ComputeWilliamsRange, read its output from Styles[j].Widths, and then overwrite that
 * array with flags. The loops start at tick 1 so that each test can read the previous bar.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Drawing.Printing;

namespace CalmeTra
{
    public partial class FrmChartNew : Form
    {
        #region Custom Functions

        #region Range between left and right bar(tick)
        /// <summary>
        /// Crossings use strict inequalities on both bars: with Level 50, values 48 then 52 set a
        /// flag, but 50 then 52 do not.
        /// </summary>
        private void RangeDataPoints(int i, int j, float[] values)
        {
            // The loop below includes lastRecord, so lastRecord must be smaller than
            // values.Length.
            int lastRecord = Math.Min(FNextRHSBarTick, LastVisibleRecord);
            Indicators[i].Styles[j].Widths = new float[values.Length];
            Indicators[i].Styles[j + 1].Widths = new float[values.Length];
            for (int tick = 1; tick <= lastRecord; tick++)
            {
                Indicators[i].Styles[j + 1].Widths[tick] = 0f;
                Indicators[i].Styles[j].Widths[tick] = 0f;
                // SecondIndex picks the direction tested against Level (0 means an upward cross)
                // and flags Styles[j + 1]; FirstIndex does the same for Param1 and flags
                // Styles[j].
                if (Series[i].Header47.SecondIndex == 0)
                {
                    //Cross up under
                    if ((values[tick - 1] < Series[i].Variant243F.Level)
                        && (values[tick] > Series[i].Variant243F.Level))
                        Indicators[i].Styles[j + 1].Widths[tick] = 1f;
                }
                else
                    //Cross down over
                    if ((values[tick - 1] > Series[i].Variant243F.Level)
                        && (values[tick] < Series[i].Variant243F.Level))
                        Indicators[i].Styles[j + 1].Widths[tick] = 1f;
                if (Series[i].Header47.FirstIndex == 0)
                {
                    //Cross up under
                    if ((values[tick - 1] < Series[i].Variant243F.Param1)
                        && (values[tick] > Series[i].Variant243F.Param1))
                        Indicators[i].Styles[j].Widths[tick] = 1f;
                }
                else
                    //Cross down over
                    if ((values[tick - 1] > Series[i].Variant243F.Param1)
                        && (values[tick] < Series[i].Variant243F.Param1))
                        Indicators[i].Styles[j].Widths[tick] = 1f;
            } //for
        }
        #endregion
        //------------------------------------------------------------------------------

        #region Level crossings for RHS Extended
        private void RangeDataPointsExt(int i, int j, float[] values, float[] opened, float[] closed)
        {
            // With fewer bars than the range length, nothing is written.
            if (FNextRHSBarTick < Series[i].Variant243G.Length)
                return;
            // Adding one and using a strict loop bound makes FNextRHSBarTick the last tick
            // examined, whatever LastVisibleRecord is.
            int lastRecord = FNextRHSBarTick + 1;
            float[] vpoints = new float[Bars.Length];
            Indicators[i].Styles[j + 1].Widths = new float[Bars.Length];

            ComputeWilliamsRange(i, j, values, opened, closed);

            // The range values are saved first because the loop overwrites Styles[j].Widths with
            // 0f/1f flags.
            Array.Copy(Indicators[i].Styles[j].Widths, vpoints, vpoints.Length);

            for (int tick = 1; tick < lastRecord; tick++)
            {
                Indicators[i].Styles[j + 1].Widths[tick] = 0f;
                Indicators[i].Styles[j].Widths[tick] = 0f;
                // An upward cross of Single38 flags Styles[j + 1] and a downward cross of Single42
                // flags Styles[j]; both can fire on the same tick.
                if ((vpoints[tick - 1] < Series[i].Single38)
                    && (vpoints[tick] > Series[i].Single38))
                    Indicators[i].Styles[j + 1].Widths[tick] = 1f;
                if ((vpoints[tick - 1] > Series[i].Single42)
                    && (vpoints[tick] < Series[i].Single42))
                    Indicators[i].Styles[j].Widths[tick] = 1f;
            } //for
        }
        #endregion
        //------------------------------------------------------------------------------

        #region New RHS values

        private void MarkCrossovers(int i, int j, float[] values, float[] opened, float[] closed)
        {

            // Needs enough bars for both the range length and the averaging period.
            if ((FNextRHSBarTick < Math.Max(Series[i].Variant243G.Length, Series[i].Variant243G.Period)))
                return;
            int lastRecord = Math.Min(FNextRHSBarTick, LastVisibleRecord);
            float gapPerc = 0;
            float[] vpoints = new float[Bars.Length];
            float[] vpoints2 = new float[Bars.Length];

            Indicators[i].Styles[j + 1].Widths = new float[vpoints2.Length];

            ComputeWilliamsRange(i, j, values, opened, closed);

            Array.Copy(Indicators[i].Styles[j].Widths, vpoints, vpoints.Length);

            // Smooths the saved range values; the next copy reads the smoothed result back from
            // Styles[j].Widths as vpoints2, the signal line.
            CalculateMovingAverage(i, Indicators[i].Count, Series[i].Variant243G.Period, Series[i].Variant243G.AverageType, 0, vpoints);

            Array.Copy(Indicators[i].Styles[j].Widths, vpoints2, vpoints2.Length);

            //gap up down
            for (int tick2 = 1; tick2 <= lastRecord; tick2++)
            {
                Indicators[i].Styles[j].Widths[tick2] = 0f;
                Indicators[i].Styles[j + 1].Widths[tick2] = 0f;
                // Percent change from the previous bar, e.g. 100 to 103 gives 3; a previous value
                // of 0 gives infinity or NaN, and NaN fails both threshold tests.
                gapPerc = ((values[tick2] - values[tick2 - 1]) * 100f) / (values[tick2 - 1]);
                // A flag needs both the range crossing its average and a move of at least Level1
                // percent in the same direction; with Level1 2, an upward cross with a gap of 1
                // sets nothing.
                if ((vpoints[tick2 - 1] < vpoints2[tick2 - 1]) && (vpoints[tick2] > vpoints2[tick2]))
                {
                    if (gapPerc >= Series[i].Variant243G.Level1)
                        Indicators[i].Styles[j + 1].Widths[tick2] = 1f;
                }
                else if ((vpoints[tick2 - 1] > vpoints2[tick2 - 1]) && (vpoints[tick2] < vpoints2[tick2]))
                {
                    if (gapPerc <= -Series[i].Variant243G.Level1)
                        Indicators[i].Styles[j].Widths[tick2] = 1f;
                }
            } //for
        }
        #endregion
        //------------------------------------------------------------------------------
        #endregion
        //------------------------------------------------------------------------------
    }
}
