/*
 * Supplies the chart form's label lookups, series-slot claiming and its paint pipeline. Period,
 * study, span and sort labels come from the embedded string table by index. OnPaint hands the
 * Graphics to DrawChart, which applies the high/low option, lays out subgraphs, computes ranges
 * and scales, draws axes, studies, the stock chart and overlays, then optional layers chosen by
 * form flags. Gap markers, Kagi turning points and crossover signals are all computed from the
 * Bars array, with FNextRHSBarTick as the upper bar index of each scan.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ColorPickerUi;

namespace CalmeTra
{
    public partial class FrmChartNew : Form
    {
        /// <summary>
        /// Index 0 to 6 maps to a string-table entry; any other index returns an empty string.
        /// </summary>
        private string GetPeriodLabel(int index)
        {
            string label = "";
            switch (index)
            {
                case 0:
                    label = EmbeddedStringTable.ReadString(9003);
                    break;
                case 1:
                    label = EmbeddedStringTable.ReadString(9006);
                    break;
                case 2:
                    label = EmbeddedStringTable.ReadString(9009);
                    break;
                case 3:
                    label = EmbeddedStringTable.ReadString(9012);
                    break;
                case 4:
                    label = EmbeddedStringTable.ReadString(9015);
                    break;
                case 5:
                    label = EmbeddedStringTable.ReadString(9018);
                    break;
                case 6:
                    label = EmbeddedStringTable.ReadString(9021);
                    break;
            }
            return label;
        }

        /// <summary>
        /// Indexes 0 to 5 come from the string table, and index 5 reuses the entry of period index
        /// 4. Every other index, negatives included, is built by MakeStudyDesc from index minus 4,
        /// so index 6 asks for description 2.
        /// </summary>
        private string GetStudyLabel(int index)
        {
            string label = "";
            switch (index)
            {
                case 0:
                    label = EmbeddedStringTable.ReadString(9024);
                    break;
                case 1:
                    label = EmbeddedStringTable.ReadString(9027);
                    break;
                case 2:
                    label = EmbeddedStringTable.ReadString(9030);
                    break;
                case 3:
                    label = EmbeddedStringTable.ReadString(9033);
                    break;
                case 4:
                    label = EmbeddedStringTable.ReadString(9036);
                    break;
                case 5:
                    label = EmbeddedStringTable.ReadString(9015);
                    break;
                default:
                    label = MakeStudyDesc(index - 4);
                    break;
            }
            return label;
        }

        /// <summary>
        /// Only indexes 0 to 4 have labels, and entries 9021 and 9009 are shared with period labels
        /// 6 and 2; other indexes give an empty string.
        /// </summary>
        private string GetSpanLabel(int index)
        {
            string label = "";
            switch (index)
            {
                case 0:
                    label = EmbeddedStringTable.ReadString(9039);
                    break;
                case 1:
                    label = EmbeddedStringTable.ReadString(9021);
                    break;
                case 2:
                    label = EmbeddedStringTable.ReadString(9009);
                    break;
                case 3:
                    label = EmbeddedStringTable.ReadString(9042);
                    break;
                case 4:
                    label = EmbeddedStringTable.ReadString(9045);
                    break;
            }
            return label;
        }

        /// <summary>
        /// Indexes 0 to 2 only; anything else returns an empty string.
        /// </summary>
        private string GetSortLabel(int index)
        {
            string label = "";
            switch (index)
            {
                case 0:
                    label = EmbeddedStringTable.ReadString(9048);
                    break;
                case 1:
                    label = EmbeddedStringTable.ReadString(9036);
                    break;
                case 2:
                    label = EmbeddedStringTable.ReadString(9039);
                    break;
            }
            return label;
        }

        /// <summary>
        /// Claims the first series slot whose IsReady is false, marks it ready and stores the side,
        /// exchange code and the current exchange and scrip positions in it. selectedIndex ends up
        /// as that slot, or -1 when every slot is taken, in which case a message is shown and false
        /// is returned. The side char is cast to byte, keeping only its low 8 bits.
        /// </summary>
        private bool StoreScrip(char side)
        {
            // Reset first so a full array leaves -1 rather than the slot from an earlier call.
            selectedIndex = -1;
            for (int i = 0; i < series.Length; i++)
            {
                if (!series[i].IsReady)
                {
                    selectedIndex = i;
                    break;
                }
            }

            if (selectedIndex != -1)
            {
                series[selectedIndex].IsReady = true;
                series[selectedIndex].Flag2 = (byte)side;
                series[selectedIndex].Code = (byte)FExch;
                series[selectedIndex].Sample1 = FExchPos;
                series[selectedIndex].Sample2 = FScripPos;
                return true;
            }

            MessageBox.Show(EmbeddedStringTable.ReadString(9051));
            return false;
        }

        private void OnPaint(object sender, PaintEventArgs e)
        {
            DrawChart(e.Graphics);
        }

        /// <summary>
        /// Order matters: layout, ranges and scales must exist before axes, series and labels are
        /// drawn on top of them. Any exception ends the pass quietly, leaving whatever was drawn so
        /// far.
        /// </summary>
        private void DrawChart(Graphics g)
        {
            try
            {
                // Axis 1 visibility, its depth and Series[1].Flag10 are switched together before
                // LayoutSubGraphs, so the layout follows the current checkbox state.
                if (optionsPanel.ShowHighLow.Checked)
                {
                    axes[1].IsVisible = true;
                    axes[1].Depth = 1;
                    Series[1].Flag10 = true;
                }
                else
                {
                    axes[1].IsVisible = false;
                    axes[1].Depth = 0;
                    Series[1].Flag10 = false;
                }

                // Keeps the panel background in step with the chosen colour before anything else
                // is drawn.
                if (ColorBackGround != chartPanel.BackColor)
                    chartPanel.BackColor = ColorBackGround;

                // With no data, only the message is drawn at the top-left and the rest of the
                // pipeline is skipped.
                if (NodataAvailable)
                {
                    g.DrawString(EmbeddedStringTable.ReadString(9183), this.Font, textBrush, 0f, 0f);
                    return;
                }

                // A negative FNextRHSBarTick means there is no bar to anchor on, so only the
                // background shows.
                if (FNextRHSBarTick < 0)
                    return;

                UpdateChartTypeLabel();
                LayoutSubGraphs(g);
                // Vertical separator at rightMargin from the right edge, running from the caption
                // height to the bottom.
                g.DrawLine(gridPen, chartPanel.Width - rightMargin, CaptionHeight, chartPanel.Width - rightMargin, chartPanel.Height);

                // While isPriceLocked is set, this pass skips the price area, clears the flag and
                // invalidates the panel so the next paint draws it.
                if (!isPriceLocked)
                {
                    DrawPriceArea(g);
                }
                else
                {
                    isPriceLocked = false;
                    chartPanel.Invalidate();
                }

                // Min/max, then axis scales, then bar spacing: each step feeds the next and all of
                // the drawing below.
                BasicsMinMax();
                ComputeAxisScales();
                UpdateBarSpacing();

                // Periods 'I' and '7' get a time scale and info panel; every other period gets a
                // date axis and bar info.
                if (FChartPeriod == 'I' || FChartPeriod == '7')
                {
                    DrawTimeScale(g);
                    DrawInfoPanel(g);
                }
                else
                {
                    DrawDateAxis(g);
                    DrawBarInfo(g);
                }

                // Each visible study axis gets a bottom border line, its scale and its labels;
                // hidden axes draw nothing.
                for (int axis = 0; axis < studyCount; axis++)
                {
                    if (axes[axis].IsVisible)
                    {
                        g.DrawLine(gridPen, 0, axes[axis].Bounds.Bottom, axes[axis].Bounds.Width, axes[axis].Bounds.Bottom);
                        DrawScale(g, axis);
                        DrawStudyLabels(g, axis);
                    }
                }

                AddStockChart(g, Series[0].Byte8);
                DrawOverlays(g);
                // Ranges are recomputed after the stock chart and overlays, so DrawChartElements
                // works from the refreshed values.
                BasicsMinMax();
                DrawChartElements(g);

                // Period '7' shows time-series date labels in place of the numeric labels.
                if (FChartPeriod == '7')
                    AddVisibleTSDates(g);
                else
                    DrawNumericLabels(g);

                // Each optional layer is gated by its own flag and drawn over what is already on
                // the panel, in this order.
                if (compactMode)
                    DrawChartInfo(g, chartLocation.X, chartLocation.Y);
                if (isPrinting)
                    DrawGrid(g);
                if (isZoomed)
                    DrawPeriodGridLines(g);
                if (isLogScale)
                    DrawPivotLevels(g);
                if (isRealTime)
                    DrawPatternMarkers(g);

                // The last two layers are drawn only for period 'I' with IDayBarSize equal to 0.
                if (FChartPeriod != 'I' || IDayBarSize != 0)
                    return;

                if (isLoadingData)
                    DrawGapMarkers(g, 0);
                if (broadCastConverter.IsPaused)
                    DrawPausedIndicator(g);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Compares each visible bar with the one before it and, where their Longitude and Latitude
        /// values leave a gap, draws two white horizontal lines between the two bars' x positions,
        /// one at each bounding price.
        /// </summary>
        private void DrawGapMarkers(Graphics g, int graphIndex)
        {
            int x1, y1, x2, y2;
            for (int bar = FirstVisibleRecord + 1; bar < LastVisibleRecord; bar++)
            {
                // Bars with Id 0 are skipped and a bar past FNextRHSBarTick ends the scan, except
                // when LastVisibleRecord is 10, which bypasses both checks.
                if (Bars[bar].Id == 0 && LastVisibleRecord != 10)
                    continue;

                if (bar > FNextRHSBarTick && LastVisibleRecord != 10)
                    return;

                // Example: previous Longitude 100 and current Latitude 102 give lines at the y of
                // 100 and the y of 102; the second test is the mirror case.
                if (Bars[bar - 1].Longitude < Bars[bar].Latitude)
                {
                    x1 = RecordToX(bar - 1);
                    x2 = RecordToX(bar);
                    y1 = PriceToY(Bars[bar - 1].Longitude, graphIndex);
                    y2 = PriceToY(Bars[bar].Latitude, graphIndex);
                    g.DrawLine(Pens.White, x1, y1, x2, y1);
                    g.DrawLine(Pens.White, x1, y2, x2, y2);
                }

                if (Bars[bar - 1].Latitude > Bars[bar].Longitude)
                {
                    x1 = RecordToX(bar - 1);
                    x2 = RecordToX(bar);
                    y1 = PriceToY(Bars[bar - 1].Latitude, graphIndex);
                    y2 = PriceToY(Bars[bar].Longitude, graphIndex);
                    g.DrawLine(Pens.White, x1, y1, x2, y1);
                    g.DrawLine(Pens.White, x1, y2, x2, y2);
                }
            }
        }

        /// <summary>
        /// Runs only for the Kagi chart type. It walks closes from the bar before FNextRHSBarTick
        /// back to bar 0, collecting turning points into points, then spreads each point across
        /// width-wide column slots in upLine and downLine.
        /// </summary>
        private void BuildKagiSeries()
        {
            chartTypes type = (chartTypes)ChartType;
            if (type != chartTypes.Kagi)
                return;

            float[] points = new float[100000];
            float[] upLine = new float[100000];
            float[] downLine = new float[100000];
            int last = 0;
            int reversal = 0;
            int reversalPercent = 1;
            int requestedWidth = 6;
            int width = 0;
            bool usePercent = true;
            int direction;

            // The scan starts from the close at FNextRHSBarTick and moves to older bars.
            points[last] = Bars[FNextRHSBarTick].Heading;

            for (int bar = FNextRHSBarTick - 1; bar >= 0; bar--)
            {
                float close = Bars[bar].Heading;

                // Worked example: close 250 with reversalPercent 1 gives 250/100*1/0.01 = 250, and
                // the tests use 250*0.01 = 2.5, so a reversal is 1 percent of the close.
                if (usePercent)
                    reversal = Convert.ToInt32(close / 100d * reversalPercent / 0.01);
                else
                    reversal = reversalPercent;

                // Until a second point exists, a move of at least the reversal in either direction
                // from the start records it.
                if (last == 0)
                {
                    if (close >= points[last] + reversal * 0.01)
                    {
                        last++;
                        points[last] = close;
                    }
                    if (close <= points[last] - reversal * 0.01)
                    {
                        last++;
                        points[last] = close;
                    }
                }

                if (last > 0)
                {
                    // On a rising leg a higher close extends the last point, and a drop of the
                    // reversal starts a new one; falling legs mirror this. Example: points 100
                    // then 105, reversal 1.05, close 103.9 is at most 103.95, so 103.9 becomes a
                    // new point.
                    if (points[last] > points[last - 1])
                    {
                        if (close > points[last])
                            points[last] = close;
                        if (close <= points[last] - reversal * 0.01)
                        {
                            last++;
                            points[last] = close;
                        }
                    }
                    if (points[last] < points[last - 1])
                    {
                        if (close < points[last])
                            points[last] = close;
                        if (close >= points[last] + reversal * 0.01)
                        {
                            last++;
                            points[last] = close;
                        }
                    }
                }
            }

            // Width is clamped to 3..50; the requested 6 passes through unchanged.
            if (requestedWidth < 51 && requestedWidth > 2)
            {
                width = requestedWidth;
            }
            else
            {
                if (requestedWidth < 3)
                    width = 3;
                if (requestedWidth > 50)
                    width = 50;
            }

            // Each point goes to slots (last - point) * (width - column); with last 3, width 6 and
            // point 1 that is 12, 10, 8, 6, 4, 2.
            for (int point = 0; point <= last; point++)
            {
                for (int column = 0; column < width; column++)
                {
                    // A write that throws is logged and the remaining columns are still written.
                    try
                    {
                        upLine[(last - point) * (width - column)] = points[point];
                    }
                    catch (Exception ex)
                    {
                        ErrorLogger.LogError(ex);
                    }
                }
            }

            // Direction 1 when the first recorded move is up, otherwise 2, which covers equal
            // values too.
            if (points[0] < points[1])
                direction = 1;
            else
                direction = 2;

            for (int point = 0; point < 2; point++)
            {
                for (int column = 0; column < width; column++)
                {
                    if (direction == 1)
                        downLine[(last - point) * (width - column)] = points[point];
                    if (direction == 2)
                        upLine[(last - point) * (width - column)] = points[point];
                }
            }

            // From the third point on, a point above both predecessors turns direction 2 into 1
            // and one below both turns 1 into 2, writing the point two back at the switch; while
            // direction is 1 the point fills width slots of downLine from (last - point) * width.
            for (int point = 2; point <= last; point++)
            {
                if (direction == 2 && points[point] > points[point - 1] && points[point] > points[point - 2])
                {
                    downLine[(last - point) * width + 1] = points[point - 2];
                    direction = 1;
                }
                if (direction == 1 && points[point] < points[point - 1] && points[point] < points[point - 2])
                {
                    downLine[(last - point) * width] = points[point - 2];
                    direction = 2;
                }
                if (direction == 1)
                {
                    for (int column = 0; column < width; column++)
                        downLine[(last - point) * width + column] = points[point];
                }
            }
        }

        private void DrawGrid(Graphics g)
        {
        }

        /// <summary>
        /// With no current signal, checks whether the close crossed values between the previous bar
        /// and FNextRHSBarTick: from below to above sets one string-table signal, from above to
        /// below the other, and records the bar. A set signal is cleared once FNextRHSBarTick moves
        /// off that bar. Example: previous close 99 against 100, current close 101 against 100 sets
        /// the first signal.
        /// </summary>
        private void UpdateMarkers(float[] values, int index)
        {
            if (markers[index].Signal == "")
            {
                if (Bars[FNextRHSBarTick - 1].Heading < values[FNextRHSBarTick - 1] && Bars[FNextRHSBarTick].Heading > values[FNextRHSBarTick])
                {
                    markers[index].Signal = EmbeddedStringTable.ReadString(1693);
                    markers[index].BarIndex = FNextRHSBarTick;
                }
                else if (Bars[FNextRHSBarTick - 1].Heading > values[FNextRHSBarTick - 1] && Bars[FNextRHSBarTick].Heading < values[FNextRHSBarTick])
                {
                    markers[index].Signal = EmbeddedStringTable.ReadString(1700);
                    markers[index].BarIndex = FNextRHSBarTick;
                }
            }
            else if (markers[index].Signal == EmbeddedStringTable.ReadString(1693) && markers[index].BarIndex != FNextRHSBarTick)
            {
                markers[index].Signal = "";
            }
            else if (markers[index].Signal == EmbeddedStringTable.ReadString(1700) && markers[index].BarIndex != FNextRHSBarTick)
            {
                markers[index].Signal = "";
            }
        }

        /// <summary>
        /// Sets the signal only when none is set, slow crosses from above to below fast at
        /// FNextRHSBarTick, and the close lies strictly between the chosen series' Single42 and
        /// Single38.
        /// </summary>
        private void UpdateStopMarker(float[] fastValues, float[] slowValues, int index)
        {
            int stopSeries = 0;
            // A later match overrides an earlier one; with no match, series 0 supplies the bounds.
            for (int i = 0; i < Series.Length; i++)
            {
                if (Series[i].Flag14 && Series[i].Byte0 == 83)
                    stopSeries = i;
            }

            if (markers[index].Signal == ""
                && slowValues[FNextRHSBarTick - 1] > fastValues[FNextRHSBarTick - 1]
                && slowValues[FNextRHSBarTick] < fastValues[FNextRHSBarTick]
                && Bars[FNextRHSBarTick].Heading > Series[stopSeries].Single42
                && Bars[FNextRHSBarTick].Heading < Series[stopSeries].Single38)
            {
                markers[index].Signal = EmbeddedStringTable.ReadString(1693);
                // Entry uses the live LastRate of the current exchange and scrip, not the bar
                // close; with LastRate 200 and StopPercent 2 the stop is 200 - 4 = 196.
                markers[index].EntryPrice = Exchanges[FExchPos].ScripRecords[FScripPos].BidOffer.LastRate;
                markers[index].StopPrice = Exchanges[FExchPos].ScripRecords[FScripPos].BidOffer.LastRate
                    - Exchanges[FExchPos].ScripRecords[FScripPos].BidOffer.LastRate * markers[index].StopPercent / 100f;
            }
        }
    }
}
