/*
 * Derives per-bar indicator lines from the chart's price arrays and writes each one into an
 * `Indicators[...].Styles[...].Widths` array. The outputs are ratcheting band lines, a shifted
 * copy of a series, percentage stop levels, bar-match flags and alternating pivot levels. Each
 * builder allocates its target `Widths` array before filling it, so bars it never reaches stay 0.
 * Most loops run only to `FNextRHSBarTick + 1`, which is treated as the count of chart bars.
 * Per-series settings come from `Series[...]`, such as `Header47` indices and
 * `Variant243G.Multiplier`.
 */
using StringLookup = ColorPickerUi;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using nsoftware.IPWorks;
using WeifenLuo.WinFormsUI.Docking;
using ICSharpCode.SharpZipLib.Zip;
using ICSharpCode.SharpZipLib.GZip;
using Microsoft.Win32;

namespace CalmeTra
{
    public partial class FrmChartNew : Form
    {
        #region Private Arrays
        /// <summary>
        /// Maps a selector to a price array: 2 gives `openValues`, 3 gives `highPrices` and 4 gives
        /// `lowPrices`. Every other value, including 0 and 1, gives `closePrices`.
        /// </summary>
        private float[] GetSeriesBuffer(int i)
        {
            float[] arrayToUse = this.closePrices;
            switch (i)
            {
                case 2: arrayToUse = this.openValues; break;
                case 3: arrayToUse = this.highPrices; break;
                case 4: arrayToUse = this.lowPrices; break;
            }
            return arrayToUse;
        }

        /// <summary>
        /// Uses a different mapping from `GetSeriesBuffer`: 3 or 7 give close, 4 or 8 give open, 2
        /// or 6 give low, and every other value (such as 1 or 5) gives high.
        /// </summary>
        private float[] SelectSeriesBuffer(int i)
        {
            float[] arrayToUse;
            switch (i)
            {
                case 3:
                case 7:
                    arrayToUse = this.closePrices;
                    break;
                case 4:
                case 8:
                    arrayToUse = this.openValues;
                    break;
                case 2:
                case 6:
                    arrayToUse = this.lowPrices;
                    break;
                default:
                    arrayToUse = this.highPrices;
                    break;
            }
            return arrayToUse;
        }

        /// <summary>
        /// Builds two trailing band lines at `Styles[pocArrayPosition]` and
        /// `Styles[pocArrayPosition + 1]` from the values `CalculateAtrAverage` leaves in the first
        /// array. A two-state machine switches between them: while up, the lower lines ratchet
        /// upward; while down, the upper lines ratchet downward. The state flips when `xDataVolume`
        /// crosses the active line.
        /// </summary>
        private void ComputeBandLines(int level, int pocArrayPosition, float percentageOfRange, float percentage, int tickPlaceForPocAndVah, int tickPlaceForPocAndVahInfo, float[] xDataPriceToUse, float[] xDataPriceToUse2, float[] xDataVolume)
        {
            int iState = 0;
            float[] xDataTempVolume;
            float vah_t = 0f;
            float val_t = 0f;
            float vah = 0f;
            float val = 0f;
            xDataTempVolume = new float[xDataVolume.Length];
            int indexVah = pocArrayPosition;
            int indexVal = pocArrayPosition + 1;
            Indicators[level].Styles[pocArrayPosition].Widths = new float[xDataVolume.Length];
            Indicators[level].Styles[indexVal].Widths = new float[xDataVolume.Length];
            // `indexVah` equals `pocArrayPosition`, so the loop below overwrites this array. The
            // copy keeps the averaged values readable while that happens.
            CalculateAtrAverage(level, pocArrayPosition, tickPlaceForPocAndVahInfo, xDataPriceToUse, xDataPriceToUse2, xDataVolume);
            Array.Copy(Indicators[level].Styles[pocArrayPosition].Widths, xDataTempVolume, xDataTempVolume.Length);
            try {
                List<float> xDataTempVolumeList = xDataTempVolume.ToList();
                // The first bar with a positive average. Its value is used after the loop to blank
                // the first two drawn points.
                int iPocIndex = xDataTempVolumeList.FindIndex(item => item > 0.0F);
                for (int i = 0; i < xDataTempVolume.Length; ++i)
                {
                    // Bars with no average are skipped, so their band widths stay at the 0 left by
                    // allocation. A later carry-forward from such a bar copies that 0.
                    if (xDataTempVolume[i] == 0.0F)
                    {
                        xDataTempVolume[i] = float.NaN;
                    }
                    else
                    {
                        // Only a value on bar 0 starts the up state. If bar 0 has no value,
                        // `iState` stays 0 and bars take the down branch below with `vah` and
                        // `val` still 0.
                        if (i < 1)
                        {
                            iState = 1;
                            vah = val = xDataPriceToUse[i];
                            vah_t = val_t = xDataPriceToUse2[i];
                        }
                        else if (iState == 1)
                        {
                            if (xDataVolume[i] > val_t)
                            {
                                if (float.IsNaN(xDataTempVolume[i]))
                                    xDataTempVolume[i] = 0f;

                                // Midpoint of the two price arrays minus a scaled offset, never
                                // lower than before. Example: prices 10 and 12, average 1,
                                // `percentage` 2 gives 11 - 2 = 9, so `val_t` becomes max(`val_t`,
                                // 9).
                                val_t = Math.Max(val_t, (xDataPriceToUse[i] + xDataPriceToUse2[i]) / 2 - xDataTempVolume[i] * percentage);
                                Indicators[level].Styles[indexVal].Widths[i] = Math.Abs(val_t);
                            }
                            else
                                Indicators[level].Styles[indexVal].Widths[i] = Indicators[level].Styles[indexVal].Widths[i - 1];

                            // While `xDataVolume` stays above the upper trailing line, that line
                            // keeps rising. Otherwise the branch below switches to the down state
                            // and seeds both lines above the midpoint.
                            if (xDataVolume[i] > vah_t)
                            {
                                if (float.IsNaN(xDataTempVolume[i]))
                                    xDataTempVolume[i] = 0f;

                                vah_t = Math.Max(vah_t, (xDataPriceToUse[i] + xDataPriceToUse2[i]) / 2 - xDataTempVolume[i] * percentageOfRange);
                                Indicators[level].Styles[indexVah].Widths[i] = Math.Abs(vah_t);
                            }
                            else
                            {
                                if (float.IsNaN(xDataTempVolume[i]))
                                    xDataTempVolume[i] = 0f;

                                vah = (xDataPriceToUse[i] + xDataPriceToUse2[i]) / 2 + xDataTempVolume[i] * percentageOfRange;
                                Indicators[level].Styles[indexVah].Widths[i] = Math.Abs(vah);
                                val = (xDataPriceToUse[i] + xDataPriceToUse2[i]) / 2 + xDataTempVolume[i] * percentage;
                                Indicators[level].Styles[indexVal].Widths[i] = Math.Abs(val);
                                iState = -1;
                            }
                        }
                        else
                        {
                            // Down state, which is also used while `iState` is still 0. The upper
                            // lines only fall, through `Math.Min`, until `xDataVolume` reaches
                            // `val`.
                            if (xDataVolume[i] < vah)
                            {
                                if (float.IsNaN(xDataTempVolume[i]))
                                    xDataTempVolume[i] = 0f;

                                vah = Math.Min(vah, (xDataPriceToUse[i] + xDataPriceToUse2[i]) / 2 + xDataTempVolume[i] * percentageOfRange);
                                Indicators[level].Styles[indexVah].Widths[i] = Math.Abs(vah);
                            }
                            else
                                Indicators[level].Styles[indexVah].Widths[i] = Indicators[level].Styles[indexVah].Widths[i - 1];

                            if (xDataVolume[i] < val)
                            {
                                if (float.IsNaN(xDataTempVolume[i]))
                                    xDataTempVolume[i] = 0f;

                                val = Math.Min(val, (xDataPriceToUse[i] + xDataPriceToUse2[i]) / 2 + xDataTempVolume[i] * percentage);
                                Indicators[level].Styles[indexVal].Widths[i] = Math.Abs(val);
                            }
                            else
                            {
                                // The crossing seeds both lines below the midpoint again and
                                // returns to the up state.
                                if (float.IsNaN(xDataTempVolume[i]))
                                    xDataTempVolume[i] = 0f;

                                vah_t = (xDataPriceToUse[i] + xDataPriceToUse2[i]) / 2 - xDataTempVolume[i] * percentageOfRange;
                                Indicators[level].Styles[indexVah].Widths[i] = Math.Abs(vah_t);
                                val_t = (xDataPriceToUse[i] + xDataPriceToUse2[i]) / 2 - xDataTempVolume[i] * percentage;
                                Indicators[level].Styles[indexVal].Widths[i] = Math.Abs(val_t);

                                iState = 1;
                            }
                        }
                    }
                }
                // Hides the first two points of both lines. If no bar had a positive average,
                // `iPocIndex` is -1 and this write throws. The empty catch then also skips both
                // shifts.
                Indicators[level].Styles[indexVah].Widths[iPocIndex] = float.NaN;
                Indicators[level].Styles[indexVah].Widths[iPocIndex + 1] = float.NaN;
                Indicators[level].Styles[indexVal].Widths[iPocIndex] = float.NaN;
                Indicators[level].Styles[indexVal].Widths[iPocIndex + 1] = float.NaN;

                // Both lines are moved by the same `tickPlaceForPocAndVah` amount.
                ShiftSeries(level, indexVah, tickPlaceForPocAndVah);
                ShiftSeries(level, indexVal, tickPlaceForPocAndVah);
            }
            catch { }
        }

        /// <summary>
        /// Copies `xDataVolume` into `Styles[array]` moved right by `level` bars. Copying starts at
        /// the first positive value, or at bar 0 if there is none.
        /// </summary>
        private void FillSeriesFromBar(int poc_val_index, int array, int level, float[] xDataVolume)
        {
            int iPocIndex = -1;
            int beforePocCnt = FNextRHSBarTick + 1;
            List<float> xDataVolumeList = xDataVolume.ToList();

            iPocIndex = xDataVolumeList.FindIndex(item => item > 0.0F);

            if (iPocIndex < 0)
                iPocIndex = 0;

            Indicators[poc_val_index].Styles[array].Widths = new float[xDataVolume.Length];

            try
            {
                for (int i = iPocIndex; i < beforePocCnt; i++)
                {
                    try
                    {
                        // Stops before the last chart bar is passed. Example: `level` 2,
                        // `FNextRHSBarTick` 9, first positive at 3 copies values 3..7 into slots
                        // 5..9, then stops at i = 8.
                        if (i + level >= beforePocCnt)
                            break;

                        Indicators[poc_val_index].Styles[array].Widths[i + level] = xDataVolume[i];
                    }
                    catch (Exception e)
                    {
                        // A failure on one element, such as a negative target index, is logged and
                        // the loop continues with the next bar.
                        StringLookup.ErrorLogger.LogError(e);
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Builds a percentage stop line in `Styles[arrayPosition]`. A low signal starts a floor
        /// below the price, a high signal starts a ceiling above it, and bars in between trail that
        /// level. Nothing is written until the first signal.
        /// </summary>
        private void ApplyPercentLimits(int poc_val_index, int arrayPosition, float[][] lowSignals, float[][] highSignals, float[] xDataPriceToUse, float[] xDataPriceToUse2, float[] xDataPriceToUse3, float[] xDataVolume)
        {
            if (lowSignals == null || highSignals == null)
                return;

            bool tempbchkmin = false;
            bool tempbchkmax = false;
            int iChartLastBarIndex = FNextRHSBarTick + 1;
            float[] lowSignal = null;
            float[] highSignal = null;
            float percent = 0f;
            float tempmin = 0f;
            float tempmax = 0f;

            Indicators[poc_val_index].Styles[arrayPosition].Widths = new float[xDataVolume.Length];

            // `EighteenthIndex` 0 picks `lowSignals[1]`, while 1 or 2 pick `lowSignals[0]`. Any
            // other value leaves `lowSignal` null. `NineteenthIndex` selects `highSignal` the same
            // way.
            if (Series[poc_val_index].Header47.EighteenthIndex == 0)
                lowSignal = lowSignals[1];
            else if (Series[poc_val_index].Header47.EighteenthIndex == 1)
                lowSignal = lowSignals[0];
            else if (Series[poc_val_index].Header47.EighteenthIndex == 2)
            {
                // Converts the caller's array to 0/1 flags in place, because `lowSignal` refers to
                // the same array as `lowSignals[0]`.
                lowSignal = lowSignals[0];
                for (int i = 0; i < lowSignal.Length; ++i)
                    lowSignal[i] = lowSignal[i] == 0f ? 0f : 1f;
            }

            if (Series[poc_val_index].Header47.NineteenthIndex == 0)
                highSignal = highSignals[1];
            else if (Series[poc_val_index].Header47.NineteenthIndex == 1)
                highSignal = highSignals[0];
            else if (Series[poc_val_index].Header47.NineteenthIndex == 2)
            {
                highSignal = highSignals[0];
                for (int i = 0; i < highSignal.Length; ++i)
                    highSignal[i] = highSignal[i] == 0f ? 0f : 1f;
            }

            for (int i = 0; i < iChartLastBarIndex; ++i)
            {
                if (float.IsNaN(xDataVolume[i]) || xDataVolume[i] == 0f)
                {
                    // Rewrites NaN to 0 in the caller's `xDataVolume`. The output stays 0 and the
                    // tracking flags are kept, so trailing resumes on the next valid bar.
                    xDataVolume[i] = 0f;
                }
                else if (lowSignal[i] == 1f)
                {
                    // The low signal is checked first, so a bar carrying both signals starts a
                    // floor.
                    tempbchkmin = true;
                    tempbchkmax = false;
                    percent = Series[poc_val_index].Variant243G.Multiplier * xDataVolume[i];
                    // Example: price 100, `Multiplier` 2, volume 1.5 gives percent 3, so the floor
                    // is 100 - 3 = 97.
                    tempmin = xDataPriceToUse[i] - xDataPriceToUse[i] * percent / 100f;
                    Indicators[poc_val_index].Styles[arrayPosition].Widths[i] = tempmin;
                }
                else if (highSignal[i] == 1f)
                {
                    tempbchkmin = false;
                    tempbchkmax = true;
                    percent = Series[poc_val_index].Variant243G.Multiplier * xDataVolume[i];
                    tempmax = xDataPriceToUse[i] + xDataPriceToUse[i] * percent / 100f;
                    Indicators[poc_val_index].Styles[arrayPosition].Widths[i] = tempmax;
                }
                else
                {
                    if (tempbchkmin)
                    {
                        percent = Series[poc_val_index].Variant243G.Multiplier * xDataVolume[i];
                        float minv = xDataPriceToUse2[i] - xDataPriceToUse2[i] * percent / 100f;
                        // The trailing floor uses `xDataPriceToUse2` and can only rise. A lower
                        // candidate is held at the previous floor.
                        if (minv < tempmin)
                            minv = tempmin;
                        Indicators[poc_val_index].Styles[arrayPosition].Widths[i] = minv;
                        tempmin = minv;
                    }

                    if (tempbchkmax)
                    {
                        percent = Series[poc_val_index].Variant243G.Multiplier * xDataVolume[i];
                        float maxv = xDataPriceToUse3[i] + xDataPriceToUse3[i] * percent / 100f;
                        // The trailing ceiling uses `xDataPriceToUse3` and can only fall.
                        if (maxv > tempmax)
                            maxv = tempmax;
                        Indicators[poc_val_index].Styles[arrayPosition].Widths[i] = maxv;
                        tempmax = maxv;
                    }
                }
            }
        }

        /// <summary>
        /// Writes two 0/1 flag series. `Styles[arrayPosition]` marks bars whose value equals
        /// `Bars[i].Longitude`, and `Styles[arrayPosition + 1]` marks bars whose value equals
        /// `Bars[i].Latitude`.
        /// </summary>
        private void BuildBarSeries(int poc_val_index, int arrayPosition, float[] xDataVolume)
        {
            int iChartLastBarIndex = FNextRHSBarTick + 1;

            Indicators[poc_val_index].Styles[arrayPosition + 1].Widths = new float[xDataVolume.Length];
            Indicators[poc_val_index].Styles[arrayPosition].Widths = new float[xDataVolume.Length];

            for (int i = 0; i < iChartLastBarIndex; ++i)
            {
                Indicators[poc_val_index].Styles[arrayPosition + 1].Widths[i] = 0.0f;
                Indicators[poc_val_index].Styles[arrayPosition].Widths[i] = 0.0f;

                // Uses exact float equality. When both fields match, only the first series is
                // flagged.
                if (xDataVolume[i] == Bars[i].Longitude)
                    Indicators[poc_val_index].Styles[arrayPosition].Widths[i] = 1.0f;
                else if (xDataVolume[i] == Bars[i].Latitude)
                    Indicators[poc_val_index].Styles[arrayPosition + 1].Widths[i] = 1.0f;
            }
        }

        /// <summary>
        /// Turns the pivot pairs from `FindPivots` into alternating levels and writes them to one
        /// series.
        /// </summary>
        private void ComputeRHSLevels(int pocValIndex, int arrayPosition, float[] xDataPriceToUse, float[] xDataPriceToUse2)
        {
            float highGrps = 0f;
            float lowGrps = 0f;
            bool highOrderFlag = false;
            bool lowOrderFlag = false;
            float highNextGrps = 0f;
            float lowNextGrps = 0f;
            int iChartLastBarIndex = FNextRHSBarTick + 1;

            // Needs at least four bars (`FNextRHSBarTick` of 3 or more). Otherwise the target
            // `Widths` is left unallocated.
            if (FNextRHSBarTick < 3)
                return;

            Indicators[pocValIndex].Styles[arrayPosition].Widths = new float[xDataPriceToUse.Length];

            // `result[1]` feeds the high group and `result[0]` the low group below. A 0 in either
            // means no pivot on that bar.
            float[][] result = FindPivots(pocValIndex, arrayPosition, Series[pocValIndex].Variant243G.Multiplier, xDataPriceToUse, xDataPriceToUse2);

            // Sized by `Bars.Length`. Index 1 keeps accepted highs and index 0 keeps accepted lows
            // until the merge at the end.
            float[][] unfinishedBusiness = new float[2][];
            unfinishedBusiness[0] = new float[Bars.Length];
            unfinishedBusiness[1] = new float[Bars.Length];

            for (int i = 0; i < iChartLastBarIndex; i++)
            {
                if (result[0][i] == 0 && result[1][i] == 0)
                {
                    continue;
                }

                // Only the first of the two initial pivots is recorded. If a high comes first,
                // `highOrderFlag` blocks recording the first low. A bar holding both takes only
                // this branch.
                if (highGrps == 0 && result[1][i] != 0)
                {
                    highOrderFlag = true;
                    highGrps = result[1][i];

                    if (!lowOrderFlag)
                        unfinishedBusiness[1][i] = result[1][i];
                }
                else if (lowGrps == 0 && result[0][i] != 0)
                {
                    lowOrderFlag = true;
                    lowGrps = result[0][i];

                    if (!highOrderFlag)
                        unfinishedBusiness[0][i] = result[0][i];
                }
                else
                {
                    // These hold the latest nonzero values from earlier bars. Despite their names,
                    // `highNextGrps` reads `result[0]` and `lowNextGrps` reads `result[1]`.
                    if (result[0][i] != 0)
                    {
                        highNextGrps = result[0][i];
                    }

                    if (result[1][i] != 0)
                    {
                        lowNextGrps = result[1][i];
                    }

                    // When the newest low-side pivot is at or below the last low group and the
                    // high-side value is at or below the last high group, this bar's `result[0]`
                    // is accepted as a low. That value can be 0 if this bar has no such pivot.
                    if (highGrps != 0 && lowGrps != 0 && highNextGrps <= lowGrps && lowNextGrps <= highGrps && highNextGrps != 0 && lowNextGrps != 0)
                    {
                        unfinishedBusiness[0][i] = result[0][i];
                        lowGrps = unfinishedBusiness[0][i];
                        highOrderFlag = false;
                        lowOrderFlag = true;
                    }

                    // The mirror case, which accepts this bar's `result[1]` as a high and switches
                    // the order flags.
                    if (highGrps != 0 && lowGrps != 0 && lowNextGrps >= highGrps && highNextGrps >= lowGrps && highNextGrps != 0 && lowNextGrps != 0)
                    {
                        unfinishedBusiness[1][i] = result[1][i];
                        highGrps = unfinishedBusiness[1][i];
                        highOrderFlag = true;
                        lowOrderFlag = false;
                    }

                    // The groups track the latest raw pivot whether or not it was accepted. A low
                    // on the bar takes precedence over a high.
                    if (result[0][i] != 0)
                        lowGrps = result[0][i];
                    else if (result[1][i] != 0)
                        highGrps = result[1][i];
                }
            }

            float lastHigh = -1f;
            int lastHighIndex = 0;
            int lastLowIndex = 0;
            float lastLow = -1f;

            // Starting at bar 2, each run of highs not broken by a low keeps only its largest
            // value, and each run of lows keeps only its smallest. On a tie the earlier bar is
            // kept.
            for (int i = 2; i <= FNextRHSBarTick; i++)
            {
                float highValue = unfinishedBusiness[1][i];
                float lowValue = unfinishedBusiness[0][i];

                if (lowValue == 0f && highValue == 0f)
                {
                    continue;
                }

                if (highValue != 0f)
                {
                    if (lastHigh > 0f)
                    {
                        if (lastHigh < highValue)
                            unfinishedBusiness[1][lastHighIndex] = 0f;
                        else
                            unfinishedBusiness[1][i] = 0f;
                    }

                    if (lastHigh < highValue || lastHigh < 0f)
                    {
                        lastHigh = highValue;
                        lastHighIndex = i;
                    }

                    // A high ends the current low run, and a low ends the current high run.
                    lastLow = -1f;
                }

                if (lowValue != 0f)
                {
                    if (lastLow > 0f)
                    {
                        if (lastLow > lowValue)
                            unfinishedBusiness[0][lastLowIndex] = 0f;
                        else
                            unfinishedBusiness[0][i] = 0f;
                    }

                    if (lowValue < lastLow || lastLow < 0f)
                    {
                        lastLow = lowValue;
                        lastLowIndex = i;
                    }

                    lastHigh = -1f;
                }
            }

            // Merges the highs into the lows array. Where a bar holds both, the high value wins.
            for (int i = FNextRHSBarTick; i >= 0; i--)
            {
                float highValue = unfinishedBusiness[1][i];
                if (highValue != 0)
                    unfinishedBusiness[0][i] = highValue;
            }

            // Copies `Bars.Length` values, so the target, which is sized by
            // `xDataPriceToUse.Length`, must be at least that long.
            Array.Copy(unfinishedBusiness[0], Indicators[pocValIndex].Styles[arrayPosition].Widths, unfinishedBusiness[0].Length);
        }
        #endregion
    }
}
