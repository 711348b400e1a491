using System;
using System.Drawing;
using System.Windows.Forms;

namespace CalmeTra
{
	public partial class FrmChartNew : Form
	{
		private void HandleChartMouseMove(object sender, MouseEventArgs e)
		{
			chartLocation.X = e.Location.X;
			chartLocation.Y = e.Location.Y;

			// Move the points of the tool being placed
			if (addPending && series[selectedIndex].LeftSpread.DragHandle == 1)
			{
				series[selectedIndex].LeftSpread.Start.Price = ConvertToPrice(e.Location.Y, series[selectedIndex].Count);
				series[selectedIndex].LeftSpread.Start.BarId = Bars[XToVisibleIndex(e.Location.X)].Id;
				chartPanel.Invalidate();
			}
			else if (addPending && series[selectedIndex].LeftSpread.DragHandle == 2)
			{
				series[selectedIndex].LeftSpread.End.Price = ConvertToPrice(e.Location.Y, series[selectedIndex].Count);
				series[selectedIndex].LeftSpread.End.BarId = Bars[XToVisibleIndex(e.Location.X)].Id;
				chartPanel.Invalidate();
			}
			else if (configurePending)
			{
				if (series[selectedIndex].RightSpread.DragHandle == 1)
				{
					series[selectedIndex].RightSpread.Start.Price = ConvertToPrice(e.Location.Y, series[selectedIndex].Count);
					series[selectedIndex].RightSpread.Start.BarId = Bars[XToVisibleIndex(e.Location.X)].Id;
					chartPanel.Invalidate();
					return;
				}

				if (series[selectedIndex].RightSpread.DragHandle == 3)
				{
					series[selectedIndex].RightSpread.End.BarId = Bars[XToVisibleIndex(e.Location.X)].Id;
					series[selectedIndex].RightSpread.End.Price = ConvertToPrice(e.Location.Y, series[selectedIndex].Count);

					// The projected point keeps the offset between anchor and end, taken from the start point
					int anchorY = PriceToY(series[selectedIndex].RightSpread.Anchor.Price, series[selectedIndex].Count);
					int startY = PriceToY(series[selectedIndex].RightSpread.Start.Price, series[selectedIndex].Count);
					int endY = PriceToY(series[selectedIndex].RightSpread.End.Price, series[selectedIndex].Count);

					series[selectedIndex].RightSpread.Projected.BarId = Bars[FindBarIndex2(series[selectedIndex].RightSpread.Start.BarId) - (FindBarIndex2(series[selectedIndex].RightSpread.Anchor.BarId) - FindBarIndex2(series[selectedIndex].RightSpread.End.BarId))].Id;
					series[selectedIndex].RightSpread.Projected.Price = ConvertToPrice(startY - (anchorY - endY), series[selectedIndex].Count);
					chartPanel.Invalidate();
				}
			}
			else if (exportPending && series[selectedIndex].Extra.ActivePoint == 1)
			{
				series[selectedIndex].Extra.Start.Price = ConvertToPrice(e.Location.Y, series[selectedIndex].Count);
				series[selectedIndex].Extra.Start.BarId = Bars[XToVisibleIndex(e.Location.X)].Id;
				chartPanel.Invalidate();
			}
			else if (exportPending && series[selectedIndex].Extra.ActivePoint == 2)
			{
				series[selectedIndex].Extra.End.Price = ConvertToPrice(e.Location.Y, series[selectedIndex].Count);
				series[selectedIndex].Extra.End.BarId = Bars[XToVisibleIndex(e.Location.X)].Id;
				chartPanel.Invalidate();
			}

			if (hasMarkers && autoScale)
			{
				series[selectedIndex].Alt.Start.Price = ConvertToPrice(e.Location.Y, series[selectedIndex].Count);
				series[selectedIndex].Alt.Start.BarId = Bars[XToVisibleIndex(e.Location.X)].Id;
				ApplyRowLayout();
				chartPanel.Invalidate();
			}
			else if (isRangeFrozen && autoScale)
			{
				series[selectedIndex].Pair.Start.Price = ConvertToPrice(e.Location.Y, series[selectedIndex].Count);
				series[selectedIndex].Pair.Anchor.Price = series[selectedIndex].Pair.Start.Price;
				chartPanel.Invalidate();
			}
			else if ((isDirty || isResizing || isDragging2) && autoScale)
			{
				series[selectedIndex].Pair.Start.Price = ConvertToPrice(e.Location.Y, series[selectedIndex].Count);
				series[selectedIndex].Pair.Start.BarId = Bars[XToVisibleIndex(e.Location.X)].Id;
				series[selectedIndex].IsClosed = true;
				chartPanel.Invalidate();
			}
			else if (canDragRange && autoScale)
			{
				series[selectedIndex].Stamp.Start.Price = ConvertToPrice(e.Location.Y, series[selectedIndex].Count);
				series[selectedIndex].Stamp.Start.BarId = Bars[XToVisibleIndex(e.Location.X)].Id;
				series[selectedIndex].IsClosed = true;
				chartPanel.Invalidate();
			}
			else if (isHoverable || isSelectable)
			{
				this.Cursor = Cursors.Hand;
			}
			else if (isDragging)
			{
				dragOrigin = e.Location;
				chartPanel.Invalidate();
			}

			if (compactMode) chartPanel.Invalidate();
		}

		private void HandleChartMouseUp(object sender, MouseEventArgs e)
		{
			if ((isDragging))
			{
				isDragging = false;
				chartPanel.Invalidate();
			}
		}

		private void HandleChartMouseWheel(object sender, MouseEventArgs e)
		{
			if (e.Delta > 0) DecreaseBars();
			else if (e.Delta < 0)
			{
				ScrollLeft();
			}
			BasicsMinMax();
			ClearPanel();
		}

		private bool IsPointInBar(float x, float y, int index)
		{
			bool result = false;
			if (x >= axes[index].Bounds.Left && x <= axes[index].Bounds.Right && y >= axes[index].Bounds.Top && y <= axes[index].Bounds.Bottom)
			{
				result = true;
			}

			return result;
		}
		private void DrawColoredLine(Graphics graphics, float[] fArray, Color upColor, Color downColor)
		{
			this.lastPlotPoint.X = 0;
			this.lastPlotPoint.Y = 0;

			Pen pUp = new Pen(upColor, 1);
			Pen pDown = new Pen(downColor, 1);

			for (int i = FirstVisibleRecord; i < LastVisibleRecord; i++)
			{
				if (float.IsNaN(fArray[i]) || (fArray[i] == 0)) continue;

				if (i > FNextRHSBarTick) return;

				int x2 = RecordToX(i);
				int y2 = PriceToY(fArray[i], 0);

				if (this.lastPlotPoint.X == 0)
				{
					this.lastPlotPoint.X = x2;
					this.lastPlotPoint.Y = y2;
				}
				else if (fArray[i] < fArray[i - 1])
				{
					graphics.DrawLine(pDown, this.lastPlotPoint.X, this.lastPlotPoint.Y, x2, y2);
					PrevColor = "Red";
				}
				else if (fArray[i] > fArray[i - 1])
				{
					graphics.DrawLine(pUp, this.lastPlotPoint.X, this.lastPlotPoint.Y, x2, y2);
					PrevColor = "Green";
				}
				else
				{
					if (PrevColor == "Red")
					{
						graphics.DrawLine(pDown, this.lastPlotPoint.X, this.lastPlotPoint.Y, x2, y2);
					}
					else graphics.DrawLine(pUp, this.lastPlotPoint.X, this.lastPlotPoint.Y, x2, y2);
				}
				this.lastPlotPoint.X = x2;
				this.lastPlotPoint.Y = y2;
			}

		}

		private void DrawSeriesLine(Graphics graphics, int index_, float[] fArray, Color upColor, Color downColor)
		{
			this.lastPlotPoint.X = 0;
			this.lastPlotPoint.Y = 0;

			Pen pUp = new Pen(upColor, Convert.ToSingle(Series[index_].Byte9));
			Pen pDown = new Pen(downColor, Convert.ToSingle(Series[index_].Byte9));

			for (int i = FirstVisibleRecord; i < LastVisibleRecord; i++)
			{
				if (float.IsNaN(fArray[i]) || (fArray[i] == 0)) continue;

				if (i > FNextRHSBarTick) return;

				int x2 = RecordToX(i);
				int y2 = PriceToY(fArray[i], (int)Series[index_].Byte8);

				if (this.lastPlotPoint.X == 0)
				{
					this.lastPlotPoint.X = x2;
					this.lastPlotPoint.Y = y2;
				}
				else if (fArray[i] < fArray[i - 1])
				{
					graphics.DrawLine(pDown, this.lastPlotPoint.X, this.lastPlotPoint.Y, x2, y2);
					PrevColor = "Red";
				}
				else if (fArray[i] > fArray[i - 1])
				{
					graphics.DrawLine(pUp, this.lastPlotPoint.X, this.lastPlotPoint.Y, x2, y2);
					PrevColor = "Green";
				}
				else
				{
					if (PrevColor == "Red")
					{
						graphics.DrawLine(pDown, this.lastPlotPoint.X, this.lastPlotPoint.Y, x2, y2);
					}
					else graphics.DrawLine(pUp, this.lastPlotPoint.X, this.lastPlotPoint.Y, x2, y2);
				}
				this.lastPlotPoint.X = x2;
				this.lastPlotPoint.Y = y2;
			}
		}

		private void DrawDashedLine(Graphics graphics, int panel, float verticalValue)
		{
			gridPen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;

			int getValue = PriceToY(verticalValue, panel);
			graphics.DrawLine(gridPen, axes[panel].Bounds.Left, getValue, axes[panel].Bounds.Right, getValue);
		}
	}
}
