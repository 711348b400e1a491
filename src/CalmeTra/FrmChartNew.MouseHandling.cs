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
			if (addPending && series[selectedIndex].LeftSpread.Levels == 1)
			{
				series[selectedIndex].LeftSpread.Offer.Price = ConvertToPrice(e.Location.Y, series[selectedIndex].Count);
				series[selectedIndex].LeftSpread.Offer.BarId = Bars[XToVisibleIndex(e.Location.X)].Id;
				chartPanel.Invalidate();
			}
			else if (addPending && series[selectedIndex].LeftSpread.Levels == 2)
			{
				series[selectedIndex].LeftSpread.BidDeep.Price = ConvertToPrice(e.Location.Y, series[selectedIndex].Count);
				series[selectedIndex].LeftSpread.BidDeep.BarId = Bars[XToVisibleIndex(e.Location.X)].Id;
				chartPanel.Invalidate();
			}
			else if (configurePending)
			{
				if (series[selectedIndex].RightSpread.Levels == 1)
				{
					series[selectedIndex].RightSpread.Offer.Price = ConvertToPrice(e.Location.Y, series[selectedIndex].Count);
					series[selectedIndex].RightSpread.Offer.BarId = Bars[XToVisibleIndex(e.Location.X)].Id;
					chartPanel.Invalidate();
					return;
				}

				if (series[selectedIndex].RightSpread.Levels == 3)
				{
					series[selectedIndex].RightSpread.BidDeep.BarId = Bars[XToVisibleIndex(e.Location.X)].Id;
					series[selectedIndex].RightSpread.BidDeep.Price = ConvertToPrice(e.Location.Y, series[selectedIndex].Count);

					// The projected point keeps the offset between anchor and end, taken from the start point
					int anchorY = PriceToY(series[selectedIndex].RightSpread.Bid.Price, series[selectedIndex].Count);
					int startY = PriceToY(series[selectedIndex].RightSpread.Offer.Price, series[selectedIndex].Count);
					int endY = PriceToY(series[selectedIndex].RightSpread.BidDeep.Price, series[selectedIndex].Count);

					int deepIndex = FindBarIndex2(series[selectedIndex].RightSpread.Offer.BarId) - (FindBarIndex2(series[selectedIndex].RightSpread.Bid.BarId) - FindBarIndex2(series[selectedIndex].RightSpread.BidDeep.BarId));
					series[selectedIndex].RightSpread.OfferDeep.BarId = Bars[Math.Max(0, Math.Min(deepIndex, Bars.Length - 1))].Id;
					series[selectedIndex].RightSpread.OfferDeep.Price = ConvertToPrice(startY - (anchorY - endY), series[selectedIndex].Count);
					chartPanel.Invalidate();
				}
			}
			else if (exportPending && series[selectedIndex].Extra.State == 1)
			{
				series[selectedIndex].Extra.Offer.Price = ConvertToPrice(e.Location.Y, series[selectedIndex].Count);
				series[selectedIndex].Extra.Offer.BarId = Bars[XToVisibleIndex(e.Location.X)].Id;
				chartPanel.Invalidate();
			}
			else if (exportPending && series[selectedIndex].Extra.State == 2)
			{
				series[selectedIndex].Extra.BidDeep.Price = ConvertToPrice(e.Location.Y, series[selectedIndex].Count);
				series[selectedIndex].Extra.BidDeep.BarId = Bars[XToVisibleIndex(e.Location.X)].Id;
				chartPanel.Invalidate();
			}

			if (hasMarkers && autoScale)
			{
				series[selectedIndex].Alt.Offer.Price = ConvertToPrice(e.Location.Y, series[selectedIndex].Count);
				series[selectedIndex].Alt.Offer.BarId = Bars[XToVisibleIndex(e.Location.X)].Id;
				ApplyRowLayout();
				chartPanel.Invalidate();
			}
			else if (isRangeFrozen && autoScale)
			{
				series[selectedIndex].Pair.End.Price = ConvertToPrice(e.Location.Y, series[selectedIndex].Count);
				series[selectedIndex].Pair.Start.Price = series[selectedIndex].Pair.End.Price;
				chartPanel.Invalidate();
			}
			else if ((isDirty || isResizing || isDragging2) && autoScale)
			{
				series[selectedIndex].Pair.End.Price = ConvertToPrice(e.Location.Y, series[selectedIndex].Count);
				series[selectedIndex].Pair.End.BarId = Bars[XToVisibleIndex(e.Location.X)].Id;
				series[selectedIndex].IsClosed = true;
				chartPanel.Invalidate();
			}
			else if (canDragRange && autoScale)
			{
				series[selectedIndex].Stamp.Bid1.Price = ConvertToPrice(e.Location.Y, series[selectedIndex].Count);
				series[selectedIndex].Stamp.Bid1.BarId = Bars[XToVisibleIndex(e.Location.X)].Id;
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
