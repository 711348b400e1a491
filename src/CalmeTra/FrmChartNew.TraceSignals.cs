/*
 * Fills per-bar flag arrays, kept in the Widths array of an indicator style, for trace signals on
 * one chart pane. Each method first reallocates its target Widths arrays, which discards earlier
 * contents. It then walks bars from the start up to lEndIndex, which is one less than the smaller
 * of FNextRHSBarTick + 1 and LastVisibleRecord. Flags come from one of four sources: the signs of
 * a paired series, zero entries in profit or loss arrays, ReadBarValues scores over a chain of
 * forecast selections, or closes compared with a SAR series. Several methods write two adjacent
 * styles, aRefNum and aRefNum + 1, so both styles must exist on the pane.
 */
using System;
using System.Windows.Forms;
using System.Data.OleDb;
using System.Linq;
using ColorPickerUi;


namespace CalmeTra
{
    public partial class FrmChartNew : System.Windows.Forms.Form
    {
        /// <summary>
        /// Writes a running sign of +1, -1 or 0 per bar into style aRefNum. lSign is declared
        /// outside the loop, so a bar where both series are zero keeps the previous bar's sign.
        /// Bars before the first nonzero entry stay 0.
        /// </summary>
        private void SetTraceSigns(int aPaneNum, int aRefNum)
        {
            int lSign = 0;
            float[][] la2dProfitScore;
            int lEndIndex;
            int i;

            this.Indicators[aPaneNum].Styles[aRefNum].Widths = new float[this.Bars.Length];

            // Example: FNextRHSBarTick 99 and LastVisibleRecord 80 give min(100, 80) - 1 = 79, so
            // bars 0..79 are processed and later bars stay 0.
            lEndIndex = Math.Min(this.FNextRHSBarTick + 1, this.LastVisibleRecord) - 1;

            // Rows 0 and 1 of the result are read below as the first and second series, and each
            // must hold at least lEndIndex + 1 entries.
            la2dProfitScore = this.GetPairedSeries(this.Series[aPaneNum].Header47.FirstIndex, this.Series[aPaneNum].Header47.SecondIndex, this.Series[aPaneNum].Header47.FirstIndex, this.Series[aPaneNum].Header47.SecondIndex);

            for (i = 0; i <= lEndIndex; i++)
            {
                if (la2dProfitScore[0][i] != 0)
                {
                    // A nonzero first-series entry gives +1 when FirstIndex is 0, 2, or 4 and
                    // above, and -1 for 1, 3 or negative values.
                    if ((this.Series[aPaneNum].Header47.FirstIndex >= 4) || (this.Series[aPaneNum].Header47.FirstIndex == 0) || (this.Series[aPaneNum].Header47.FirstIndex == 2))
                    {
                        lSign = 1;
                    }
                    else lSign = -1;
                }

                // This check runs after the first series, so when both entries are nonzero on a
                // bar the second series decides the sign.
                if (la2dProfitScore[1][i] != 0)
                {
                    // The second series uses a different rule: 4 and above gives -1, 0 or 2 gives
                    // +1, and any other value gives -1.
                    if (this.Series[aPaneNum].Header47.SecondIndex >= 4)
                    {
                        lSign = -1;
                    }
                    else if ((this.Series[aPaneNum].Header47.SecondIndex == 0) || (this.Series[aPaneNum].Header47.SecondIndex == 2))
                    {
                        lSign = 1;
                    }
                    else lSign = -1;
                }

                this.Indicators[aPaneNum].Styles[aRefNum].Widths[i] = lSign;
            }
        }

        /// <summary>
        /// Both styles aRefNum and aRefNum + 1 are reset to zero-filled arrays sized to Bars, then
        /// the same pane and style are passed to MarkTrendReversalsByPercent.
        /// </summary>
        private void InitTracePair(int aPaneNum, int aRefNum, float[] aaProfit, float[] aaLoss)
        {
            this.Indicators[aPaneNum].Styles[aRefNum].Widths = new float[this.Bars.Length];
            this.Indicators[aPaneNum].Styles[aRefNum + 1].Widths = new float[this.Bars.Length];

            this.MarkTrendReversalsByPercent(aaProfit, aaLoss, aPaneNum, aRefNum);
        }

        /// <summary>
        /// Sets a flag of 1 on each bar where the chosen input is zero, and aMode picks the input
        /// and the style. Mode 1 reads aaProfit into style aRefNum + 1, and mode 2 reads aaLoss
        /// into style aRefNum. Any exception, such as an input shorter than lEndIndex + 1, is
        /// logged through ErrorLogger, and whatever was written up to that point stays.
        /// </summary>
        private void FillTraceLevels(int aPaneNum, int aRefNum, float[] aaProfit, float[] aaLoss, byte aMode, int aOption)
        {
            int lEndIndex;
            int i;

            try
            {
                this.Indicators[aPaneNum].Styles[aRefNum].Widths = new float[this.Bars.Length];
                this.Indicators[aPaneNum].Styles[aRefNum + 1].Widths = new float[this.Bars.Length];

                lEndIndex = Math.Min(this.FNextRHSBarTick + 1, this.LastVisibleRecord) - 1;

                // Bar 0 always stays 0, because the loops below start at 1.
                this.Indicators[aPaneNum].Styles[aRefNum + 1].Widths[0] = 0;
                this.Indicators[aPaneNum].Styles[aRefNum].Widths[0] = 0;

                if (aMode == 1)
                {
                    for (i = 1; i <= lEndIndex; i++)
                    {
                        if (aaProfit[i] == 0)
                            this.Indicators[aPaneNum].Styles[aRefNum + 1].Widths[i] = 1;
                    }
                }
                else if (aMode == 2)
                {
                    for (i = 1; i <= lEndIndex; i++)
                    {
                        if (aaLoss[i] == 0)
                            this.Indicators[aPaneNum].Styles[aRefNum].Widths[i] = 1;
                    }
                }
                else
                {
                    // Any other mode folds style aRefNum + 1 into aRefNum, so a bar is flagged in
                    // aRefNum when either style holds 1 there.
                    for (i = 1; i <= lEndIndex; i++)
                    {
                        if (this.Indicators[aPaneNum].Styles[aRefNum + 1].Widths[i] == 1 || this.Indicators[aPaneNum].Styles[aRefNum].Widths[i] == 1)
                            this.Indicators[aPaneNum].Styles[aRefNum].Widths[i] = 1;
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorLogger.LogError(ex);
            }
        }

        /// <summary>
        /// Flags a bar when any consecutive pair of forecast selections scores 1 in ReadBarValues,
        /// then holds that flag for FourthIndex bars. The two styles work as a pair. Score type 1
        /// (TwentiethIndex) sets aRefNum + 1 and clears aRefNum, type 2 does the reverse, and any
        /// other type leaves both at 0.
        /// </summary>
        private void ComputeTraceStates(int aPaneNum, int aRefNum)
        {
            float lBuyLPPct = 0;
            float ladAverageHoldDaysPct = 0;
            int i;

            this.Indicators[aPaneNum].Styles[aRefNum].Widths = new float[this.Bars.Length];
            this.Indicators[aPaneNum].Styles[aRefNum + 1].Widths = new float[this.Bars.Length];

            // Holds eight forecast selections and their matching stop-loss switches, read by
            // position. Byte46 gives how many are in use and must not exceed 8, the array length.
            int[] laForecast = new int[8];
            laForecast[0] = this.Series[aPaneNum].Header47.FirstIndex;
            laForecast[1] = this.Series[aPaneNum].Header47.SecondIndex;
            laForecast[2] = this.Series[aPaneNum].Header47.ThirdIndex;
            laForecast[3] = this.Series[aPaneNum].Header47.FourthIndex;
            laForecast[4] = this.Series[aPaneNum].Header47.FifthComboIndex;
            laForecast[5] = this.Series[aPaneNum].Header47.AlignSelector;
            laForecast[6] = this.Series[aPaneNum].Header47.BarSpacing;
            laForecast[7] = this.Series[aPaneNum].Header47.ChoiceEight;

            byte[] laStoplossOn = new byte[8];
            laStoplossOn[0] = this.Series[aPaneNum].Trade149.Primary;
            laStoplossOn[1] = this.Series[aPaneNum].Trade149.Secondary;
            laStoplossOn[2] = this.Series[aPaneNum].Trade149.Forecast1;
            laStoplossOn[3] = this.Series[aPaneNum].Trade149.Forecast2;
            laStoplossOn[4] = this.Series[aPaneNum].Trade149.Forecast3;
            laStoplossOn[5] = this.Series[aPaneNum].Trade149.Forecast4;
            laStoplossOn[6] = this.Series[aPaneNum].Trade149.Forecast5;
            laStoplossOn[7] = this.Series[aPaneNum].Trade149.Forecast6;

            int lScoreIndType = this.Series[aPaneNum].Header47.TwentiethIndex;
            // A selection above 4 refers to indicator (value - 4). A disabled one is computed
            // first so that ReadBarValues has data. Example: selection 7 computes indicator 3 when
            // it is not enabled.
            for (i = 0; i < this.Series[aPaneNum].Byte46; i++)
                if (laForecast[i] > 4 && !this.Indicators[laForecast[i] - 4].IsEnabled)
                    this.ComputeStudy(laForecast[i] - 4);

            int lEndIndex = Math.Min(this.FNextRHSBarTick + 1, this.LastVisibleRecord) - 1;
            int j;
            int lBar;

            bool lProfScoreFound;

            for (j = 1; j <= lEndIndex; j++)
            {

                lProfScoreFound = false;

                // Pairs start at i = 1 so that each selection is read together with its
                // predecessor at i - 1, and a selection of -1 ends the chain. With Byte46 at 1 or
                // less, no pair is read and no bar is flagged.
                for (i = 1; i < this.Series[aPaneNum].Byte46; i++)
                {
                    if (laForecast[i] == -1)
                        break;

                    this.ReadBarValues(lScoreIndType, laForecast[i], laStoplossOn[i], laForecast[i - 1], laStoplossOn[i - 1], j, 0, out lBuyLPPct, out ladAverageHoldDaysPct);

                    // Either output equal to 1 is enough, and the first hit stops the scan for
                    // this bar.
                    if (lBuyLPPct == 1 || ladAverageHoldDaysPct == 1)
                    {
                        lProfScoreFound = true;
                        break;
                    }
                }
                if (lProfScoreFound)
                {
                    // FourthIndex sets how many bars the flag lasts, starting at j. Example: j =
                    // 10 and FourthIndex = 3 flag bars 10, 11 and 12, and any bar past lEndIndex
                    // is skipped. Later hits rewrite overlapping bars with the same values.
                    for (lBar = j; lBar < j + this.Series[aPaneNum].Header47.FourthIndex; lBar++)
                    {
                        if (lBar > lEndIndex)
                            continue;

                        if (lScoreIndType == 1)
                        {
                            this.Indicators[aPaneNum].Styles[aRefNum].Widths[lBar] = 0;
                            this.Indicators[aPaneNum].Styles[aRefNum + 1].Widths[lBar] = 1;
                        }
                        else if (lScoreIndType == 2)
                        {
                            this.Indicators[aPaneNum].Styles[aRefNum].Widths[lBar] = 1;
                            this.Indicators[aPaneNum].Styles[aRefNum + 1].Widths[lBar] = 0;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Runs the same scan as ComputeTraceStates but with a stricter test: a bar is flagged only
        /// when every pair read gives 1 for both outputs.
        /// </summary>
        private void ComputeTraceStatesSafe(int aPaneNum, int aRefNum)
        {
            float lBuyLPPct = 0;
            float ladAverageHoldDaysPct = 0;
            int i;

            this.Indicators[aPaneNum].Styles[aRefNum].Widths = new float[this.Bars.Length];
            this.Indicators[aPaneNum].Styles[aRefNum + 1].Widths = new float[this.Bars.Length];

            int[] laForecast = new int[8];
            laForecast[0] = this.Series[aPaneNum].Header47.FirstIndex;
            laForecast[1] = this.Series[aPaneNum].Header47.SecondIndex;
            laForecast[2] = this.Series[aPaneNum].Header47.ThirdIndex;
            laForecast[3] = this.Series[aPaneNum].Header47.FourthIndex;
            laForecast[4] = this.Series[aPaneNum].Header47.FifthComboIndex;
            laForecast[5] = this.Series[aPaneNum].Header47.AlignSelector;
            laForecast[6] = this.Series[aPaneNum].Header47.BarSpacing;
            laForecast[7] = this.Series[aPaneNum].Header47.ChoiceEight;

            byte[] laStoplossOn = new byte[8];
            laStoplossOn[0] = this.Series[aPaneNum].Trade149.Primary;
            laStoplossOn[1] = this.Series[aPaneNum].Trade149.Secondary;
            laStoplossOn[2] = this.Series[aPaneNum].Trade149.Forecast1;
            laStoplossOn[3] = this.Series[aPaneNum].Trade149.Forecast2;
            laStoplossOn[4] = this.Series[aPaneNum].Trade149.Forecast3;
            laStoplossOn[5] = this.Series[aPaneNum].Trade149.Forecast4;
            laStoplossOn[6] = this.Series[aPaneNum].Trade149.Forecast5;
            laStoplossOn[7] = this.Series[aPaneNum].Trade149.Forecast6;

            int lScoreIndType = this.Series[aPaneNum].Header47.TwentiethIndex;
            for (i = 0; i < this.Series[aPaneNum].Byte46; i++)
                if (laForecast[i] > 4 && !this.Indicators[laForecast[i] - 4].IsEnabled)
                    this.ComputeStudy(laForecast[i] - 4);

            int lEndIndex = Math.Min(this.FNextRHSBarTick + 1, this.LastVisibleRecord) - 1;
            int j;
            int lBar;

            bool lProfScoreFound;

            for (j = 1; j <= lEndIndex; j++)
            {

                lProfScoreFound = false;

                for (i = 1; i < this.Series[aPaneNum].Byte46; i++)
                {
                    if (laForecast[i] == -1)
                        break;

                    this.ReadBarValues(lScoreIndType, laForecast[i], laStoplossOn[i], laForecast[i - 1], laStoplossOn[i - 1], j, 0, out lBuyLPPct, out ladAverageHoldDaysPct);

                    // The first pair that fails this test clears the result and ends the scan. A
                    // -1 selection also ends it but keeps the result of the pairs already passed,
                    // so a chain cut short after passing pairs still flags the bar.
                    if (lBuyLPPct == 1 && ladAverageHoldDaysPct == 1)
                    {
                        lProfScoreFound = true;
                    }
                    else
                    {
                        lProfScoreFound = false;
                        break;
                    }
                }
                if (lProfScoreFound)
                {
                    for (lBar = j; lBar < j + this.Series[aPaneNum].Header47.FourthIndex; lBar++)
                    {
                        if (lBar > lEndIndex)
                            continue;

                        if (lScoreIndType == 1)
                        {
                            this.Indicators[aPaneNum].Styles[aRefNum].Widths[lBar] = 0;
                            this.Indicators[aPaneNum].Styles[aRefNum + 1].Widths[lBar] = 1;
                        }
                        else if (lScoreIndType == 2)
                        {
                            this.Indicators[aPaneNum].Styles[aRefNum].Widths[lBar] = 1;
                            this.Indicators[aPaneNum].Styles[aRefNum + 1].Widths[lBar] = 0;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Flags bars whose close is above a SAR series, writing 1 or 0 into style aRefNum for each
        /// bar up to lEndIndex.
        /// </summary>
        private void ApplyTraceThreshold(int aPaneNum, int aRefNum, float[] aaHigh, float[] aaLow, float[] aaClose)
        {
            int lEndIndex;
            int i;

            this.Indicators[aPaneNum].Styles[aRefNum].Widths = new float[aaClose.Length];
            float[] laSar = new float[aaClose.Length];

            // Computes an SMA with Variant243G.Period into the style at index Count of this pane.
            // The SAR step runs only if that style's Widths is non-null afterwards.
            this.CalculateSmaSeries(aPaneNum, this.Indicators[aPaneNum].Count, this.Series[aPaneNum].Variant243G.Period);

            if (this.Indicators[aPaneNum].Styles[this.Indicators[aPaneNum].Count].Widths != null)
            {
                // CalculateAlignedSar is given style aRefNum as its target, and the SAR values are
                // then read from that style's Widths.
                this.CalculateAlignedSar(aPaneNum, aRefNum, this.Series[aPaneNum].Variant243G.Step, 0, aaHigh, aaLow, aaClose);
                // The SAR values are copied out because the loop below overwrites the same Widths
                // array with flags. Comparing against Widths directly would read back the 0 just
                // written.
                Array.Copy(this.Indicators[aPaneNum].Styles[aRefNum].Widths, laSar, laSar.Length);

                lEndIndex = Math.Min(this.FNextRHSBarTick + 1, this.LastVisibleRecord) - 1;

                for (i = 0; i <= lEndIndex; i++)
                {
                    this.Indicators[aPaneNum].Styles[aRefNum].Widths[i] = 0;
                    if (aaClose[i] > laSar[i])
                        this.Indicators[aPaneNum].Styles[aRefNum].Widths[i] = 1;
                }
            }
        }
    }
}
