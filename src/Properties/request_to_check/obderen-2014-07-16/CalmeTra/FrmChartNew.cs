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
        private int FindVisibleIndexByFirstValue(float xPos)
        {
            int minIndex = 0;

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

        public void BasicsMinMax()
        {
            var listForMinMax = from cndl in this.Bars.Skip(FirstVisibleRecord).Take(LastVisibleRecord - FirstVisibleRecord).AsEnumerable() where (cndl.LstBsRev) select cndl;

            if (listForMinMax.Count() > 0)
            {
                this.yMin = listForMinMax.AsEnumerable().Select(candle => candle.Low).Min();
                this.yMax = listForMinMax.AsEnumerable().Select(candle => candle.High).Max();
                this.Y2LimMin = listForMinMax.AsEnumerable().Select(candle => candle.PriceA).Min();
                if (Y2LimMin < 0)
                    Y2LimMin = 0;
                this.Y2LimMax = listForMinMax.AsEnumerable().Select(candle => candle.PriceA).Max(); 
            }
        }

        public void ClearPanel()
        {
            chartPanel.Invalidate();
        }

        private void OpenHelpPage()
        {
            System.Diagnostics.Process.Start("http://www.taltalia.com");
        }

        private void HandleChartMouseDown(object sender, MouseEventArgs e)
        {
            int lastXPos = -1;

            if (isMouseDown)
            {
                if (mouseDownX == 0)
                {
                    mouseDownX = XToVisibleIndex(e.Location.X);
                }
                else
                {
                    mouseDownY = XToVisibleIndex(e.Location.X);

                    if (mouseDownX > mouseDownY)
                        mouseDownX = 0;
                    else
                    {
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
                if (e.Button == MouseButtons.Left)
                {
                    for (int i = 0; i < Series.Length; i++)
                    {
                        if (!Series[i].LogVisible)
                            continue;

                        if (!Series[i].LogEnabled)
                            continue;

                        if (!IsWithinBounds(e.Location.X, e.Location.Y, Series[i].LogX, Series[i].LogY, Series[i].LogTextWidth, Series[i].LogTextHeight))
                            continue;

                        if (showPriceAxis)
                            this.NoOpHandler(i, e.Location.X - Series[i].LogX + 1, 1);

                        pnlChart_DoubleClick(i);

                        return;
                    }

                    if (IsWithinBounds(e.Location.X, e.Location.Y, this.LogScaleRect.Left, this.LogScaleRect.Right, this.LogScaleRect.Top, this.LogScaleRect.Bottom))
                    {
                        ToggleScaleType();
                        return;
                    }

                    for (int i = 0; i < studyCount; i++)
                    {
                        if (axes[i].bChartReversed && IsPointInBar(e.Location.X, e.Location.Y, i))
                        {
                            lastXPos = i;
                            break;
                        }
                    }

                    if (lastXPos == -1)
                        return;

                    if (this.addPending)
                    {
                        if (this.series[selectedIndex].cCollapseInfo.dStep == 0)
                        {
                            AppendAuxPoint(e.Location.X, e.Location.Y, lastXPos);
                        }
                        else if (this.series[selectedIndex].cCollapseInfo.dStep == 1)
                        {
                            IncrementAuxCount(e.Location.X, e.Location.Y);
                        }
                        else if (this.series[selectedIndex].cCollapseInfo.dStep == 2)
                        {
                            FinishAuxUpdate(e.Location.X, e.Location.Y);
                            this.chartPanel.Invalidate();
                        }
                    }
                    else
                    {
                        if (this.configurePending)
                        {
                            if (this.series[selectedIndex].cEnlargeInfo.dStep == 0)
                            {
                                AppendPoint(e.Location.X, e.Location.Y, lastXPos);
                                return;
                            }
                            if (this.series[selectedIndex].cEnlargeInfo.dStep == 1)
                            {
                                AppendSecondaryPoint(e.Location.X, e.Location.Y);
                                this.chartPanel.Invalidate();
                                return;
                            }
                            FinishSeriesUpdate(e.Location.X, e.Location.Y);
                            this.chartPanel.Invalidate();
                            return;
                        }
                        if (this.exportPending && !this.autoScale)
                        {
                            BeginSeriesUpdate(e.Location.X, e.Location.Y, lastXPos);
                            this.chartPanel.Invalidate();
                            return;
                        }
                        if (this.exportPending && this.series[selectedIndex].cLinkInfo.dLinkStep == 1)
                        {
                            MarkSeriesUpdated(e.Location.X, e.Location.Y);
                            this.chartPanel.Invalidate();
                            return;
                        }
                        if (this.exportPending && this.series[selectedIndex].cLinkInfo.dLinkStep == 2)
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
                        if (this.isHoverable)
                        {
                            this.series[selectedIndex].ChartIndex = lastXPos;
                            this.series[selectedIndex].FormIndex = (ushort)selectedIndex;
                            this.series[selectedIndex].Level.StartPoint.Price = ConvertToPrice(e.Location.Y, lastXPos);
                            this.series[selectedIndex].Level.StartPoint.Time = Bars[XToVisibleIndex(e.Location.X)].Id;
                            this.series[selectedIndex].ChartPeriod = (byte)FChartPeriod;
                            this.isHoverable = false;
                            this.series[selectedIndex].IsComplete = true;
                            this.Cursor = System.Windows.Forms.Cursors.Default;
                            this.chartPanel.Invalidate();
                            return;
                        }
                        if (this.isSelectable)
                        {
                            this.series[selectedIndex].ChartIndex = lastXPos;
                            this.series[selectedIndex].FormIndex = (ushort)selectedIndex;
                            this.series[selectedIndex].Level.StartPoint.Price = ConvertToPrice(e.Location.Y, lastXPos);
                            this.series[selectedIndex].Level.StartPoint.Time = Bars[XToVisibleIndex(e.Location.X)].Id;
                            this.series[selectedIndex].ChartPeriod = (byte)FChartPeriod;
                            this.isSelectable = false;
                            this.series[selectedIndex].IsComplete = true;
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

                        this.isDragging = true;
                        this.dragOrigin = e.Location;
                        this.chartPanel.Invalidate();
                    }
                }
            }
        }

        private void BeginDrawnObject(int x, int y, int chartIndex)
        {
            this.series[selectedIndex].ChartIndex = chartIndex;
            this.series[selectedIndex].FormIndex = (ushort)selectedIndex;
            this.series[selectedIndex].Trend.StartPoint.Price = ConvertToPrice(y, chartIndex);
            this.series[selectedIndex].Trend.StartPoint.Time = Bars[XToVisibleIndex(x)].Id;
            this.series[selectedIndex].Code = FCode;
            this.series[selectedIndex].ChartPeriod = (byte)FChartPeriod;
            this.autoScale = true;
        }

        private void FinishFiboDrawing(int x, int y, int chartIndex)
        {
            this.series[selectedIndex].Trend.StartPoint.Price = ConvertToPrice(y, chartIndex);
            this.series[selectedIndex].Trend.StartPoint.Time = Bars[XToVisibleIndex(x)].Id;

            CalculateFibo(XToVisibleIndex(x));

            this.autoScale = false;
            this.filterPending = false;
            this.CursorSnapEnabled = false;

            this.series[selectedIndex].FormIndex = (ushort)selectedIndex;
            this.series[selectedIndex].IsComplete = true;
            this.series[selectedIndex].Code = FCode;
            this.series[selectedIndex].ChartPeriod = (byte)FChartPeriod;

            this.selectedIndex = -1;
            this.Cursor = System.Windows.Forms.Cursors.Default;
        }

        private void ResetDrawingState(int x, int y)
        {
            this.series[selectedIndex].Trend.EndPoint.Price = ConvertToPrice(y, this.series[selectedIndex].ChartIndex);
            this.series[selectedIndex].Trend.EndPoint.Time = Bars[XToVisibleIndex(x)].Id;
            this.isResizing = false;
            this.autoScale = false;
            this.CursorSnapEnabled = false;
            this.Cursor = System.Windows.Forms.Cursors.Default;
            selectedIndex = -1;
        }
    }
}
