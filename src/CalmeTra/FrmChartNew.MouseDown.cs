/*
 * Handles mouse presses on the chart panel, with small helpers for the visible bar range.
 * HandleChartMouseDown either collects two clicks that narrow the visible range, or, on a left
 * click, hit-tests series headers, the log-scale box and the chart panes before routing the click
 * to whichever pending drawing mode is set. Several tools test autoScale to tell a first click
 * from a later one: the first click stores an anchor in series[selectedIndex] and sets autoScale,
 * and a later click stores the end point and clears it. BasicsMinMax recomputes axis limits from
 * the bars between FirstVisibleRecord and LastVisibleRecord.
 */
using System;
using System.Data;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Linq;
using System.Windows.Forms;

namespace CalmeTra
{
    public partial class FrmChartNew : Form
    {
        /// <summary>
        /// Scans the visible bars for one whose Longitude exactly equals xPos. Because the loop
        /// keeps going after a hit, the result is the last matching index, and 0 is returned when
        /// nothing matches.
        /// </summary>
        private int FindVisibleIndexByFirstValue(float xPos)
        {
            int minIndex = 0;

            // LastVisibleRecord is exclusive here, so the bar at that index is never checked.
            for (int i = FirstVisibleRecord; i < LastVisibleRecord; i++)
            {
                if (Bars[i].Longitude == xPos)
                {
                    minIndex = i;
                    continue;
                }
            }

            return minIndex;
        }

        /// <summary>
        /// Mirrors the Longitude search but matches Latitude exactly; it returns the last matching
        /// visible index, or 0 when there is no match.
        /// </summary>
        private int FindVisibleIndexBySecondValue(float yPos)
        {
            int minIndex = 0;

            for (int i = FirstVisibleRecord; i < LastVisibleRecord; i++)
            {
                if (Bars[i].Latitude == yPos)
                {
                    minIndex = i;
                    continue;
                }
            }

            return minIndex;
        }

        /// <summary>
        /// Recomputes the axis limits from visible bars only. When no bar qualifies, the previous
        /// limits are left as they are.
        /// </summary>
        public void BasicsMinMax()
        {
            // Skip/Take takes the slice [FirstVisibleRecord, LastVisibleRecord); bars with Id 0 or
            // below are left out. For example, First=100 and Last=160 give 60 bars before the Id
            // filter.
            var listForMinMax = from cndl in this.Bars.Skip(FirstVisibleRecord).Take(LastVisibleRecord - FirstVisibleRecord).AsEnumerable() where (cndl.Id > 0) select cndl;

            if (listForMinMax.Count() > 0)
            {
                this.yMin = listForMinMax.AsEnumerable().Select(candle => candle.Latitude).Min();
                this.yMax = listForMinMax.AsEnumerable().Select(candle => candle.Longitude).Max();
                // The second-axis range comes from Ticks; its lower limit is clamped to 0 so that
                // negative tick values cannot push it below zero.
                this.Y2LimMin = listForMinMax.AsEnumerable().Select(candle => candle.Ticks).Min();
                if (Y2LimMin < 0)
                    Y2LimMin = 0;
                this.Y2LimMax = listForMinMax.AsEnumerable().Select(candle => candle.Ticks).Max(); 
            }
        }

        /// <summary>
        /// Only requests a repaint; the panel redraws itself in its next paint pass.
        /// </summary>
        public void ClearPanel()
        {
            chartPanel.Invalidate();
        }

        /// <summary>
        /// Opens a fixed web address through the shell's default handler.
        /// </summary>
        private void OpenHelpPage()
        {
            System.Diagnostics.Process.Start("http://www.taltalia.com");
        }

        /// <summary>
        /// Each branch ends after handling one action, so a single click never triggers two tools.
        /// </summary>
        private void HandleChartMouseDown(object sender, MouseEventArgs e)
        {
            // Despite its name, this holds the index of the pane under the cursor, and -1 means no
            // pane was hit.
            int lastXPos = -1;

            // Range-selection mode takes two clicks. The first stores a visible bar index, and the
            // second sets the range when it lies at least two bars to the right.
            if (isMouseDown)
            {
                // 0 is the "not set yet" marker, so a first click that maps to index 0 is stored
                // as unset and the next click is taken as the start again.
                if (mouseDownX == 0)
                {
                    mouseDownX = XToVisibleIndex(e.Location.X);
                }
                else
                {
                    mouseDownY = XToVisibleIndex(e.Location.X);

                    // A second click left of the first discards the start point but stays in
                    // selection mode.
                    if (mouseDownX > mouseDownY)
                        mouseDownX = 0;
                    else
                    {
                        // Spans under two bars cancel the mode. For example, clicks on indexes 10
                        // and 11 differ by 1 and cancel, while 10 and 40 zoom to First=10,
                        // Last=40.
                        if (mouseDownY - mouseDownX < 2)
                        {
                            mouseDownX = 0;
                            isMouseDown = false;
                        }
                        else
                        {
                            this.FirstVisibleRecord = mouseDownX;
                            this.LastVisibleRecord = mouseDownY;
                            this.DecreaseBars();
                            isMouseDown = false;
                            mouseDownX = 0;
                        }
                    }
                }
            }
            else
            {
                // Left-click hit testing runs in priority order: series headers first, then the
                // log-scale box, then the panes.
                if (e.Button == MouseButtons.Left)
                {
                    // A series is hit only when both flags are set and the point lies inside the
                    // bounds built from its Int22, Int26, Int18 and Int30 values. The first series
                    // hit handles the click.
                    for (int i = 0; i < Series.Length; i++)
                    {
                        if (!Series[i].Flag10)
                            continue;

                        if (!Series[i].Flag14)
                            continue;

                        if (!IsWithinBounds(e.Location.X, e.Location.Y, Series[i].Int22, Series[i].Int26, Series[i].Int18, Series[i].Int30))
                            continue;

                        // The second argument is the click's horizontal offset from Int22, counted
                        // from 1.
                        if (showPriceAxis)
                            this.NoOpHandler(i, e.Location.X - Series[i].Int22 + 1, 1);

                        ModifyStudy(i);

                        return;
                    }

                    // A click inside LogScaleRect switches the scale type and ends the event.
                    if (IsWithinBounds(e.Location.X, e.Location.Y, this.LogScaleRect.Left, this.LogScaleRect.Right, this.LogScaleRect.Top, this.LogScaleRect.Bottom))
                    {
                        ToggleScaleType();
                        return;
                    }

                    // Takes the first visible pane containing the point. Every drawing tool below
                    // needs this pane index to turn a Y pixel into a price.
                    for (int i = 0; i < studyCount; i++)
                    {
                        if (axes[i].IsVisible && IsPointInBar(e.Location.X, e.Location.Y, i))
                        {
                            lastXPos = i;
                            break;
                        }
                    }

                    if (lastXPos == -1)
                        return;

                    // The pending modes are tested in a fixed order, and the first flag set wins.
                    // Changing this order changes which tool takes a click when more than one flag
                    // is set.
                    if (this.addPending)
                    {
                        // LeftSpread.Levels counts the anchors placed so far: 0 adds the first, 1
                        // adds the next, and 2 finishes. Levels above 2 do nothing here.
                        if (this.series[selectedIndex].LeftSpread.Levels == 0)
                        {
                            AppendAuxPoint(e.Location.X, e.Location.Y, lastXPos);
                        }
                        else if (this.series[selectedIndex].LeftSpread.Levels == 1)
                        {
                            IncrementAuxCount(e.Location.X, e.Location.Y);
                        }
                        else if (this.series[selectedIndex].LeftSpread.Levels == 2)
                        {
                            FinishAuxUpdate(e.Location.X, e.Location.Y);
                            this.chartPanel.Invalidate();
                        }
                    }
                    else
                    {
                        // The RightSpread.Levels stage selects the step. Any value other than 0 or
                        // 1 finishes the series update.
                        if (this.configurePending)
                        {
                            if (this.series[selectedIndex].RightSpread.Levels == 0)
                            {
                                AppendPoint(e.Location.X, e.Location.Y, lastXPos);
                                return;
                            }
                            if (this.series[selectedIndex].RightSpread.Levels == 1)
                            {
                                AppendSecondaryPoint(e.Location.X, e.Location.Y);
                                this.chartPanel.Invalidate();
                                return;
                            }
                            FinishSeriesUpdate(e.Location.X, e.Location.Y);
                            this.chartPanel.Invalidate();
                            return;
                        }
                        // Export works in three stages: the first click runs while autoScale is
                        // clear, and later clicks are chosen by Extra.State being 1 or 2.
                        if (this.exportPending && !this.autoScale)
                        {
                            BeginSeriesUpdate(e.Location.X, e.Location.Y, lastXPos);
                            this.chartPanel.Invalidate();
                            return;
                        }
                        if (this.exportPending && this.series[selectedIndex].Extra.State == 1)
                        {
                            MarkSeriesUpdated(e.Location.X, e.Location.Y);
                            this.chartPanel.Invalidate();
                            return;
                        }
                        if (this.exportPending && this.series[selectedIndex].Extra.State == 2)
                        {
                            CommitSeriesUpdate(e.Location.X, e.Location.Y);
                            this.chartPanel.Invalidate();
                            return;
                        }
                        if (this.filterPending)
                        {
                            FinishFiboDrawing(e.Location.X, e.Location.Y, lastXPos);
                            this.chartPanel.Invalidate();
                            return;
                        }
                        // For each paired tool below, a clear autoScale means the first click and
                        // a set autoScale means the closing click.
                        if (this.hasMarkers && !this.autoScale)
                        {
                            AppendOverlayPoint(e.Location.X, e.Location.Y, lastXPos);
                            return;
                        }
                        if (this.hasMarkers && this.autoScale)
                        {
                            FinishOverlayUpdate(e.Location.X, e.Location.Y);
                            this.chartPanel.Invalidate();
                            return;
                        }
                        if (this.isRangeFrozen && !this.autoScale)
                        {
                            HighlightPoint(e.Location.Y, lastXPos);
                            return;
                        }
                        if (this.isRangeFrozen && this.autoScale)
                        {
                            EndPointDrag(e.Location.Y);
                            return;
                        }
                        if (this.isDirty && !this.autoScale)
                        {
                            StartMarkerPoint(e.Location.X, e.Location.Y, lastXPos);
                            return;
                        }
                        if (this.isDirty && this.autoScale)
                        {
                            ResetDragState(e.Location.X, e.Location.Y);
                            return;
                        }
                        if (this.isDragging2 && !this.autoScale)
                        {
                            StartLabelPoint(e.Location.X, e.Location.Y, lastXPos);
                            return;
                        }
                        if (this.isDragging2 && this.autoScale)
                        {
                            ResetResizeState(e.Location.X, e.Location.Y);
                            return;
                        }
                        if (this.isResizing && !this.autoScale)
                        {
                            BeginDrawnObject(e.Location.X, e.Location.Y, lastXPos);
                            return;
                        }
                        if (this.isResizing && this.autoScale)
                        {
                            ResetDrawingState(e.Location.X, e.Location.Y);
                            return;
                        }
                        // These single-click objects are complete after one anchor. They are
                        // marked closed, the mode is cleared and the cursor is restored right
                        // away.
                        if (this.isHoverable)
                        {
                            this.series[selectedIndex].Count = lastXPos;
                            this.series[selectedIndex].Port = (ushort)selectedIndex;
                            this.series[selectedIndex].Pair.Start.Price = ConvertToPrice(e.Location.Y, lastXPos);
                            // XToVisibleIndex maps the pixel to a bar index, and the bar's Id is
                            // stored so the anchor stays tied to that bar after scrolling.
                            this.series[selectedIndex].Pair.Start.BarId = Bars[XToVisibleIndex(e.Location.X)].Id;
                            this.series[selectedIndex].Flag1 = (byte)FChartPeriod;
                            this.isHoverable = false;
                            this.series[selectedIndex].IsClosed = true;
                            this.Cursor = System.Windows.Forms.Cursors.Default;
                            this.chartPanel.Invalidate();
                            return;
                        }
                        if (this.isSelectable)
                        {
                            this.series[selectedIndex].Count = lastXPos;
                            this.series[selectedIndex].Port = (ushort)selectedIndex;
                            this.series[selectedIndex].Pair.Start.Price = ConvertToPrice(e.Location.Y, lastXPos);
                            this.series[selectedIndex].Pair.Start.BarId = Bars[XToVisibleIndex(e.Location.X)].Id;
                            this.series[selectedIndex].Flag1 = (byte)FChartPeriod;
                            this.isSelectable = false;
                            this.series[selectedIndex].IsClosed = true;
                            this.Cursor = System.Windows.Forms.Cursors.Default;
                            this.chartPanel.Invalidate();
                            return;
                        }
                        if (this.canDragRange && !this.autoScale)
                        {
                            ApplyPointValue(e.Location.X, e.Location.Y, lastXPos);
                            return;
                        }
                        if (this.canDragRange && this.autoScale)
                        {
                            LayoutFiboLevels(e.Location.X, e.Location.Y);
                            return;
                        }

                        // When no tool is pending, the click starts a plain drag from this point
                        // and the panel is repainted.
                        this.isDragging = true;
                        this.dragOrigin = e.Location;
                        this.chartPanel.Invalidate();
                    }
                }
            }
        }

        /// <summary>
        /// Stores the first anchor of a drawn object and sets autoScale, so the next click in
        /// isResizing mode goes to ResetDrawingState.
        /// </summary>
        private void BeginDrawnObject(int x, int y, int chartIndex)
        {
            // Count keeps the pane index; ResetDrawingState reuses it to convert the end point in
            // the same pane.
            this.series[selectedIndex].Count = chartIndex;
            this.series[selectedIndex].Port = (ushort)selectedIndex;
            this.series[selectedIndex].Pair.Start.Price = ConvertToPrice(y, chartIndex);
            this.series[selectedIndex].Pair.Start.BarId = Bars[XToVisibleIndex(x)].Id;
            this.series[selectedIndex].Number = FCode;
            this.series[selectedIndex].Flag1 = (byte)FChartPeriod;
            this.autoScale = true;
        }

        /// <summary>
        /// Stores the second Fibonacci anchor, computes the levels, and then leaves drawing mode.
        /// </summary>
        private void FinishFiboDrawing(int x, int y, int chartIndex)
        {
            this.series[selectedIndex].Alt.Bid.Price = ConvertToPrice(y, chartIndex);
            this.series[selectedIndex].Alt.Bid.BarId = Bars[XToVisibleIndex(x)].Id;

            // CalculateFibo takes the visible bar index of the click, not the bar Id stored just
            // above.
            CalculateFibo(XToVisibleIndex(x));

            this.autoScale = false;
            this.filterPending = false;
            this.CursorSnapEnabled = false;

            this.series[selectedIndex].Port = (ushort)selectedIndex;
            this.series[selectedIndex].IsClosed = true;
            this.series[selectedIndex].Number = FCode;
            this.series[selectedIndex].Flag1 = (byte)FChartPeriod;

            // -1 detaches the finished series, so later clicks no longer write into it.
            this.selectedIndex = -1;
            this.Cursor = System.Windows.Forms.Cursors.Default;
        }

        /// <summary>
        /// Completes a drawn object with its end anchor and leaves isResizing mode.
        /// </summary>
        private void ResetDrawingState(int x, int y)
        {
            // The price is converted with the pane stored in Count at the first click, so both
            // anchors share one price scale even if this click lands in another pane.
            this.series[selectedIndex].Pair.End.Price = ConvertToPrice(y, this.series[selectedIndex].Count);
            this.series[selectedIndex].Pair.End.BarId = Bars[XToVisibleIndex(x)].Id;
            this.isResizing = false;
            this.autoScale = false;
            this.CursorSnapEnabled = false;
            this.Cursor = System.Windows.Forms.Cursors.Default;
            // Clearing selectedIndex last keeps the writes above aimed at the series being
            // finished.
            selectedIndex = -1;
        }
    }
}
