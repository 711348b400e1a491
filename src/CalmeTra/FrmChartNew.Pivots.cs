/*
 * Computes chart indicator series from bar data and paints a price header on the chart. Each
 * calculator reads bars up to FNextRHSBarTick and writes its result into
 * Indicators[exchange].Styles[slot].Widths, with the lookback period taken from
 * Series[exchange].Variant243F.Period. The zigzag series builds on FindPivots, and the directional
 * index builds on CalculateSMA. The three CalculateMovingAverage overloads route a type code to
 * one averaging method. DrawInfoPanel draws stop-loss and target lines plus a row of price text,
 * and UpdateBarSpacing sets XSpace from the visible record range.
 */
using StringLookup = ColorPickerUi;
namespace CalmeTra
{
    using System;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Drawing.Printing;
    using System.Windows.Forms;
    using WeifenLuo.WinFormsUI.Docking;

    public partial class FrmChartNew : Form
    {
        private void CalculateDirectionalIndex(int theExchPos, int theScripPos, float[] theHigh, float[] theLow, float[] theClose)
        {
            float[] theWilliamPosSmall = new float[Bars.Length];
            float[] theWilliamPosBig = new float[Bars.Length];
            float theHighestHigh = 0, theLowestHigh = 0, theBullish = 0, theBirish = 0;
            // Number of bars covered: index 0 through FNextRHSBarTick.
            int NoofDay = FNextRHSBarTick + 1;
            // Nothing is computed when the period is 'I' and IDayBarSize is 0, or when the period
            // exceeds the bar count.
            if (!(FChartPeriod == 'I' && IDayBarSize == 0))
            {
                if (Series[theExchPos].Variant243F.Period <= NoofDay)
                {
                    Indicators[theExchPos].Styles[theScripPos].Widths = new float[Bars.Length];
                    Indicators[theExchPos].Styles[theScripPos + 2].Widths = new float[Bars.Length];
                    for (int i = 1; i < FNextRHSBarTick + 1; i++)
                    {
                        // Latitude and Longitude of the current bar act as its low and high. The
                        // two moves compare them with the previous bar's values.
                        theLowestHigh = Bars[i].Latitude;
                        theHighestHigh = Bars[i].Longitude;
                        theBirish = theHighestHigh - Bars[i - 1].Longitude;
                        theBullish = Bars[i - 1].Latitude - theLowestHigh;
                        if (theBirish < 0)
                            theBirish = 0;
                        if (theBullish < 0)
                            theBullish = 0;
                        // Only the larger of the two moves survives. A tie zeroes both, so a bar
                        // never counts in both directions.
                        if (theBullish == theBirish)
                        {
                            theBullish = 0;
                            theBirish = 0;
                        }
                        else
                        {
                            if (theBirish < theBullish)
                                theBirish = 0;
                            else if (theBullish < theBirish)
                                theBullish = 0;
                        }
                        // The divisor is the largest of the bar's own span and the distances from
                        // the previous Heading. For example, previous Longitude 105, Latitude 95,
                        // Heading 100, and current Longitude 108, Latitude 97 give theBirish 3,
                        // theBullish 0 and a divisor of max(11, 3, 8) = 11, so the Big value is
                        // about 27.27.
                        float tempLargest = (float)System.Math.Abs(theHighestHigh - theLowestHigh);
                        float tempBullish = (float)System.Math.Abs(theLowestHigh - Bars[i - 1].Heading);
                        float tempBirish = (float)System.Math.Abs(theHighestHigh - Bars[i - 1].Heading);
                        float tempFinal = (float)System.Math.Max(tempLargest, tempBullish);
                        tempFinal = (float)System.Math.Max(tempFinal, tempBirish);
                        // A zero divisor would divide by zero, so the bar scores 0 on both sides.
                        if (tempFinal == 0)
                        {
                            theWilliamPosBig[i] = 0;
                            theWilliamPosSmall[i] = 0;
                        }
                        else
                        {
                            theWilliamPosBig[i] = 100 * theBirish / tempFinal;
                            theWilliamPosSmall[i] = 100 * theBullish / tempFinal;
                        }
                    }

                    // Both raw series are smoothed over the same period into slots theScripPos and
                    // theScripPos + 1. The loop below reads those slots back.
                    this.CalculateSMA(theExchPos, theScripPos, Series[theExchPos].Variant243F.Period, 0, theWilliamPosBig);
                    this.CalculateSMA(theExchPos, theScripPos + 1, Series[theExchPos].Variant243F.Period, 0, theWilliamPosSmall);
                    // Slot theScripPos + 2 holds (a - b) / (a + b) * 100, for example a = 30 and b
                    // = 10 give 50. It is 0 when the sum is 0.
                    for (int i = 0; i < NoofDay; i++)
                        Indicators[theExchPos].Styles[theScripPos + 2].Widths[i] = (Indicators[theExchPos].Styles[theScripPos].Widths[i] + Indicators[theExchPos].Styles[theScripPos + 1].Widths[i]) == 0 ? 0 : (Indicators[theExchPos].Styles[theScripPos].Widths[i] - Indicators[theExchPos].Styles[theScripPos + 1].Widths[i]) / (Indicators[theExchPos].Styles[theScripPos].Widths[i] + Indicators[theExchPos].Styles[theScripPos + 1].Widths[i]) * 100;
                }
            }
        }

        private void CalculateWilliamsR(int theExchPos, int theScripPos, float[] theHigh, float[] theLow, float[] theClose)
        {
            // Fewer bars than the period means no full window exists, so the slot is left
            // untouched.
            if (FNextRHSBarTick < Series[theExchPos].Variant243F.Period)
                return;

            Indicators[theExchPos].Styles[theScripPos].Widths = new float[Bars.Length];
            // Output begins at the first index with a full window and covers bars i - Period + 1
            // through i.
            for (int i = Series[theExchPos].Variant243F.Period - 1; i <= FNextRHSBarTick; i++)
            {
                float theHighest = theHigh[i];
                float theLowest = theLow[i];
                for (int j = 0; j < Series[theExchPos].Variant243F.Period; j++)
                {
                    if (theHighest < theHigh[i - j])
                        theHighest = theHigh[i - j];
                    // A running lowest of 0 counts as unset, so the next low in the window
                    // replaces it.
                    if (theLowest > theLow[i - j] || theLowest == 0)
                        theLowest = theLow[i - j];
                }
                // A flat window would divide by zero, so 100 is stored.
                if (theHighest - theLowest == 0)
                    Indicators[theExchPos].Styles[theScripPos].Widths[i] = 100;
                else
                    Indicators[theExchPos].Styles[theScripPos].Widths[i] = (theHighest - theClose[i]) / (theHighest - theLowest) * -100;
            }
        }

        private void CalculateZigZagSeries(int theExchPos, int theScripPos, float theDays, float[] theHigh, float[] theLow)
        {
            try
            {
                // FindPivots starts at index 3, so at least four bars are needed.
                if (FNextRHSBarTick < 3)
                {
                    return;
                }

                // Row 0 holds low pivots (values from theLow) and row 1 holds high pivots (values
                // from theHigh). A 0 means no pivot.
                float[][] theTp = FindPivots(theExchPos, theScripPos, theDays, theHigh, theLow);

                // Merges both rows into one line. Where a bar has a high pivot, that value
                // overwrites the low pivot.
                for (int i = FNextRHSBarTick; i >= 0; i--)
                {
                    float theValue = theTp[1][i];
                    if (theValue != 0)
                        theTp[0][i] = theValue;
                }
                // FindPivots allocated this Widths array with the length of theHigh, so the copy
                // length matches.
                Array.Copy(theTp[0], Indicators[theExchPos].Styles[theScripPos].Widths, theTp[0].Length);
            }
            catch (System.Exception theException)
            {
                // Exceptions are logged and swallowed, so a failed calculation leaves the chart
                // drawing without this series.
                StringLookup.ErrorLogger.LogError(theException);
            }
        }

        /// <summary>
        /// A first pass marks candidate pivots bar by bar, with theDays used as a percentage
        /// threshold. A second pass then collapses runs of same-kind pivots.
        /// </summary>
        private float[][] FindPivots(int theExchPos, int theScripPos, float theDays, float[] theHigh, float[] theLow)
        {
            float min = 0, Max = 0, ResultMax = 0, ResultMin = 0;
            int resMaxCounter = 0, resMinCounter = 0;
            bool isMajorCrossed = false;
            float[][] theTp = new float[2][];
            theTp[0] = new float[theHigh.Length];
            theTp[1] = new float[theHigh.Length];
            Indicators[theExchPos].Styles[theScripPos].Widths = new float[theHigh.Length];
            for (int i = 3; i <= FNextRHSBarTick; i++)
            {
                min = theLow[i];
                // Covers the lows at i - 2, i - 1 and i.
                for (int j = i - 1; j > i - 3; j--)
                {
                    min = Math.Min(min, theLow[j]);
                }
                // Matching the low behind the last high pivot suppresses a repeat mark.
                if (min == ResultMin)
                    min = 0;
                // When the current high tops the last high pivot after a high was marked, the
                // previous bar's high mark is dropped. min becomes 1, which pushes the ratio below
                // past the threshold.
                if ((theTp[1][resMaxCounter] < theHigh[i] && theTp[1][resMaxCounter] != 0) && isMajorCrossed)
                {
                    min = 1;
                    theTp[1][i - 1] = 0;
                }

                // min never exceeds theLow[i], so the ratio is at most 0. The bar is rejected when
                // its low sits less than theDays percent above the three-bar low. For example,
                // lows 100, 102, 104 with theDays 5 give -4, so the bar is rejected, while a low
                // of 106 gives -6 and is marked.
                if ((Math.Abs(100 - theLow[i] * 100 / min) < theDays) && (100 - theLow[i] * 100 / min) <= 0)
                    min = 0;
                else
                {
                    isMajorCrossed = true;
                    // High marks in the previous two bars that are lower than the current high are
                    // cleared.
                    for (int j = 1; j < 3; j++)
                    {
                        if (Math.Abs(theTp[1][i - j]) > 0 && theTp[1][i - j] < theHigh[i])
                            theTp[1][i - j] = 0;

                    }
                }

                if (min != 0)
                {
                    theTp[1][i] = theHigh[i];

                    resMaxCounter = i;
                    ResultMin = min;

                }

                // Mirror of the high test, using highs to place a low pivot.
                Max = theHigh[i];
                for (int j = i - 1; j > i - 3; j--)
                {
                    Max = Math.Max(Max, theHigh[j]);
                }
                if (Max == ResultMax)
                    Max = 0;
                if ((theTp[0][resMinCounter] > theLow[i] && theTp[0][resMinCounter] != 0) && !isMajorCrossed)
                {
                    Max = 1;
                    theTp[0][i - 1] = 0;
                }
                // Here the ratio is at least 0. The bar is rejected when its high is less than
                // theDays percent below the three-bar high.
                if ((Math.Abs(100 - theHigh[i] * 100 / Max) < theDays) && (100 - theHigh[i] * 100 / Max) >= 0)
                    Max = 0;

                else
                {
                    isMajorCrossed = false;
                    for (int j = 1; j < 3; j++)
                    {
                        if (Math.Abs(theTp[0][i - j]) > 0 && theTp[0][i - j] > theLow[i])
                            theTp[0][i - j] = 0;

                    }
                }
                if (Max != 0)
                {
                    theTp[0][i] = theLow[i];
                    resMinCounter = i;
                    ResultMax = Max;
                }

            }
            // Second pass. -1 marks that no pivot of that kind is open yet.
            ResultMax = -1;
            resMaxCounter = 0;
            resMinCounter = 0;
            ResultMin = -1;
            for (int i = 0; i <= FNextRHSBarTick; i++)
            {
                Max = theTp[1][i];
                min = theTp[0][i];
                if (min == 0 && Max == 0)
                    continue;
                if (Max != 0)
                {
                    // Among consecutive high pivots, only the highest is kept. On a tie the
                    // earlier one is kept.
                    if (ResultMax > 0)
                    {
                        if (ResultMax - Max < 0)
                            theTp[1][resMaxCounter] = 0;
                        else
                            theTp[1][i] = 0;
                    }
                    if (Max > ResultMax || ResultMax < 0)
                    {
                        ResultMax = Max;
                        resMaxCounter = i;
                    }
                    // A high pivot closes any open run of lows.
                    ResultMin = -1;
                }
                if (min != 0)
                {

                    // Among consecutive low pivots, only the lowest is kept. On a tie the earlier
                    // one is kept.
                    if (ResultMin > 0)
                    {
                        if (ResultMin - min > 0)
                            theTp[0][resMinCounter] = 0;
                        else
                            theTp[0][i] = 0;
                    }
                    if (min < ResultMin || ResultMin < 0)
                    {
                        ResultMin = min;
                        resMinCounter = i;
                    }
                    ResultMax = -1;
                }



            }

            return theTp;
        }

        private void CalculateMovingAverage(int theExchPos, int theScripPos, int theDuration, byte theType, long[] theData)
        {
            // Codes 0, 1 and 2 choose the simple, exponential and weighted averages. Any other
            // code computes nothing.
            switch (theType)
            {
                case 0:
                    CalculateSMA(theExchPos, theScripPos, theDuration, theData);
                    break;
                case 1:
                    CalculateEMA(theExchPos, theScripPos, theDuration, theData);
                    break;
                case 2:
                    CalculateWMA(theExchPos, theScripPos, theDuration, theData);
                    break;
            }
        }

        /// <summary>
        /// Overloading
        /// </summary>
        private void CalculateMovingAverage(int theExchPos, int theScripPos, int theDuration, byte theType, int theArrayNumber, float[] theData)
        {
            // Adds codes 3 (adaptive) and 4 (smoothed). theArrayNumber is passed through
            // unchanged.
            switch (theType)
            {
                case 0:
                    CalculateSMA(theExchPos, theScripPos, theDuration, theArrayNumber, theData);
                    break;
                case 1:
                    CalculateEMA(theExchPos, theScripPos, theDuration, theArrayNumber, theData);
                    break;
                case 2:
                    CalculateWMA(theExchPos, theScripPos, theDuration, theArrayNumber, theData);
                    break;
                case 3:
                    CalculateAdaptiveAverage(theExchPos, theScripPos, theDuration, theArrayNumber, theData);
                    break;
                case 4:
                    SmoothedAverage(theExchPos, theScripPos, theDuration, theArrayNumber, theData);
                    break;
            }
        }

        private void CalculateMovingAverage(int theExchPos, int theScripPos, int theDuration, char theType, int theArrayNumber, float[] theData)
        {
            // Letter codes 'E', 'S' and 'W'. Any other letter computes nothing.
            switch (theType)
            {
                case 'E':
                    CalculateEMA(theExchPos, theScripPos, theDuration, theArrayNumber, theData);
                    break;
                case 'S':
                    CalculateSMA(theExchPos, theScripPos, theDuration, theArrayNumber, theData);
                    break;
                case 'W':
                    CalculateWMA(theExchPos, theScripPos, theDuration, theArrayNumber, theData);
                    break;
            }
        }

        private void DrawInfoPanel(Graphics g1)
        {

            if (ShowUpperLine)
            {
                // Changing DashStyle on the shared gridPen persists after this method returns.
                gridPen.DashStyle = DashStyle.Dot;
                int topVal = PriceToY(Exchanges[FExchPos].ScripRecords[FScripPos].StopLossValue, 0);
                // The line is drawn only when the Y value is nonzero and strictly inside the main
                // axis bounds.
                if ((topVal != 0) && (topVal < axes[0].Bounds.Bottom) && (topVal > axes[0].Bounds.Top))
                    g1.DrawLine(gridPen, 0, topVal, axes[0].Bounds.Width, topVal);
            }
            if (ShowLowerLine)
            {
                gridPen.DashStyle = DashStyle.DashDot;
                int topVal = PriceToY(Exchanges[FExchPos].ScripRecords[FScripPos].TargetValue, 0);
                if ((topVal != 0) && (topVal < axes[0].Bounds.Bottom) && (topVal > axes[0].Bounds.Top))
                    g1.DrawLine(gridPen, 0, topVal, axes[0].Bounds.Width, topVal);

            }

            // Text segments are drawn left to right at y = 2, each in its own brush.
            string stockDetails = Exchanges[FExchPos].ScripRecords[FScripPos].Exchange.ToString() + StringLookup.EmbeddedStringTable.ReadString(330) + Exchanges[FExchPos].ScripRecords[FScripPos].BidOffer.LastRate.ToString(StringLookup.EmbeddedStringTable.ReadString(9258)) + StringLookup.EmbeddedStringTable.ReadString(333);
            g1.DrawString(stockDetails, this.Font, Brushes.Lime, 1, 2);
            // Only Width is used to place the next segment, as the running sum of the measured
            // widths. Height is summed too but never read.
            SizeF nextTextPosition = TextRenderer.MeasureText(stockDetails, this.Font);
            stockDetails = Exchanges[FExchPos].ScripRecords[FScripPos].Turnover.ToString(StringLookup.EmbeddedStringTable.ReadString(9258)) + StringLookup.EmbeddedStringTable.ReadString(330) + Exchanges[FExchPos].ScripRecords[FScripPos].LastPrice.ToString();
            g1.DrawString(stockDetails, this.Font, Brushes.Red, nextTextPosition.Width, 2);
            nextTextPosition = nextTextPosition + TextRenderer.MeasureText(stockDetails, this.Font);
            stockDetails = StringLookup.EmbeddedStringTable.ReadString(330) + Exchanges[FExchPos].ScripRecords[FScripPos].BidOffer.YawValue.ToString(StringLookup.EmbeddedStringTable.ReadString(9258));
            g1.DrawString(stockDetails, this.Font, textBrush, nextTextPosition.Width, 2);
            nextTextPosition = nextTextPosition + TextRenderer.MeasureText(stockDetails, this.Font);
            stockDetails = StringLookup.EmbeddedStringTable.ReadString(330) + Exchanges[FExchPos].ScripRecords[FScripPos].BidOffer.RollValue.ToString(StringLookup.EmbeddedStringTable.ReadString(9258)) + StringLookup.EmbeddedStringTable.ReadString(330);
            g1.DrawString(stockDetails, this.Font, textBrush, nextTextPosition.Width, 2);
            nextTextPosition = nextTextPosition + TextRenderer.MeasureText(stockDetails, this.Font);
            stockDetails = Exchanges[FExchPos].ScripRecords[FScripPos].ClosePrice.ToString(StringLookup.EmbeddedStringTable.ReadString(9258));
            g1.DrawString(stockDetails, this.Font, textBrush, nextTextPosition.Width, 2);
            // Sets the window caption on each paint. Volume is added to BaseDate as a number of
            // seconds.
            Text = Convert.ToString(FExch) + StringLookup.EmbeddedStringTable.ReadString(9706) + FName + StringLookup.EmbeddedStringTable.ReadString(9412) +
                        Exchanges[FExchPos].ScripRecords[FScripPos].ScripCode + StringLookup.EmbeddedStringTable.ReadString(9713) +
                        Exchanges[FExchPos].ScripRecords[FScripPos].TradeSymbol + StringLookup.EmbeddedStringTable.ReadString(9024) +
                        BaseDate.AddSeconds((double)Exchanges[FExchPos].ScripRecords[FScripPos].Volume).ToString(StringLookup.EmbeddedStringTable.ReadString(9267));
        }

        private void UpdateBarSpacing()
        {
            ChartWidth = chartPanel.Width - rightMargin;
            // The division is done in double. For example, a width of 800 with records 0 to 99
            // gives 8 units per bar.
            XSpace = (float)(ChartWidth / (double)(LastVisibleRecord - FirstVisibleRecord + 1));

        }



    }
}
