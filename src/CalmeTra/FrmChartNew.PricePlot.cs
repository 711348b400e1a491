/*
 * Draws the price chart's time scale and its OHLC, candlestick or line plots onto a supplied
 * Graphics. RecordToX turns a record index into a pixel column, and ConvertPriceToPixels turns the
 * four price fields of a bar into pixel rows using the selected axis range. Every routine reads
 * shared form state: Bars, FirstVisibleRecord, LastVisibleRecord, FNextRHSBarTick, XSpace, axes
 * and the pens and brushes. AddStockChart also changes gridPen's dash style and lastPlotPoint, and
 * these changes stay on the form after it returns.
 */
using StringLookup = ColorPickerUi;
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using WeifenLuo.WinFormsUI.Docking;
using CalmeTra;

namespace CalmeTra
{
	public partial class FrmChartNew : System.Windows.Forms.Form
	{

		/// <summary>
		/// Labels the first visible bar with its date, then labels later bars with their hour
		/// wherever the hour goes up. ChLength tracks the right edge of the last label so that
		/// labels do not overlap.
		/// </summary>
		private void DrawTimeScale(Graphics g)
		{
			DateTime tmp;
			int dtTick;
			int iX;
			int iHour;
			string sDate;
			Size ChLength;
			char[] aChar;
			string sFirstChar;
			string sHour;
			int jT;

			if (!(Bars == null)) {
				
				if (Bars.Length > 0 && FirstVisibleRecord >= 0 && FirstVisibleRecord < Bars.Length) {
				} else {
					return;
				}
				// Bar Id is a number of seconds added to BaseDate.
				tmp = BaseDate.AddSeconds(Bars[FirstVisibleRecord].Id);
				iHour = tmp.Hour;
				iX = RecordToX(FirstVisibleRecord);
				dtTick = chartPanel.Height - PeriodDisplayHeight;
				sDate = tmp.ToString(StringLookup.EmbeddedStringTable.ReadString(9716));
				aChar = tmp.ToString(StringLookup.EmbeddedStringTable.ReadString(9721)).ToCharArray();
				sFirstChar = aChar[0].ToString();
				g.DrawLine(gridPen, iX, dtTick, iX,dtTick + 3);
				g.DrawString(sFirstChar + StringLookup.EmbeddedStringTable.ReadString(333) + sDate, this.Font, textBrush, iX, dtTick);
				// The starting right edge is the summed width of three measured strings, so the
				// date label at the first bar occupies the area from x = 0 up to that edge.
				ChLength = TextRenderer.MeasureText(StringLookup.EmbeddedStringTable.ReadString(9728), this.Font) + TextRenderer.MeasureText(StringLookup.EmbeddedStringTable.ReadString(333), this.Font) + TextRenderer.MeasureText(sFirstChar, this.Font);
				

				// The loop runs up to FNextRHSBarTick inclusive, not up to LastVisibleRecord.
				for (jT = FirstVisibleRecord + 1; jT <= FNextRHSBarTick; jT++) {
					
					if (Bars[jT].Id == 0) {
						continue;
					}
					iX = RecordToX(jT);
					// Skips any bar whose column falls inside the previous label.
					if (iX < ChLength.Width)
						continue;
					// Once a column passes the width of the main axis, no later bar can be
					// visible.
					if (iX > axes[0].Bounds.Width)
						return;
					tmp = BaseDate.AddSeconds(Bars[jT].Id);

					// Only an increase is labeled, so a change from hour 23 to hour 0 draws
					// nothing; iHour is still updated below.
					if (tmp.Hour > iHour) {
						sHour = tmp.Hour.ToString();
						g.DrawString(sHour, this.Font, textBrush, iX, dtTick);
						ChLength = TextRenderer.MeasureText(sHour, this.Font);
						// The new right edge is the label's width plus its start x. For example, a
						// 14-pixel label at x=200 blocks columns below 214.
						ChLength.Width += iX;
					}

					iHour = tmp.Hour;

				}
			}
			
		}
		
		
		private int RecordToX(int iIndex)
		{
			// Centres the record in its slot. With FirstVisibleRecord=5, XSpace=10 and iIndex=7,
			// the result is 2*10+5 = 25.
			return Convert.ToInt32(Math.Truncate((iIndex - FirstVisibleRecord) * XSpace + XSpace / 2d));
		}

		private int IndexToPaneX(int iIndex)
		{
			// Uses integer division, so LastVisibleRecord must differ from FirstVisibleRecord.
			// With X=10, width=500, visible records 0..100 and index 20, the result is
			// 10+20*500/100 = 110.
			return axes[0].Bounds.X + (iIndex - FirstVisibleRecord) * axes[0].Bounds.Width / (LastVisibleRecord - FirstVisibleRecord);
		}
		
		
		public void AddBars(Graphics g)
		{
			int jT;
			// Walks the visible records using the same Id and FNextRHSBarTick filter as
			// AddStockChart, but draws nothing.
			if (!Series[1].Flag14)
				return;
			for (jT = FirstVisibleRecord; jT < LastVisibleRecord; jT++) {
				
				if (Bars[jT].Id != 0 || LastVisibleRecord == 10) {
					if (jT <= FNextRHSBarTick || LastVisibleRecord == 10) {
					} else {
						break;
					}
				}
			}
		}


		public PointF Point2DY2(PointF pt)
		{
			PointF PointArea = new PointF();
			
				PointArea.X = axes[1].Bounds.X + (pt.X - FirstVisibleRecord) * axes[1].Bounds.Width / (LastVisibleRecord - FirstVisibleRecord);
				// Y grows downward, so Y2LimMin maps to Bottom. With Bottom=300, Height=100, range
				// 0..50 and pt.Y=25, the result is 300-50 = 250.
				PointArea.Y = axes[1].Bounds.Bottom - (pt.Y - Y2LimMin) * axes[1].Bounds.Height / (Y2LimMax - Y2LimMin);
				// Values below Y2LimMin are pulled to 2 pixels above the bottom edge.
				if (PointArea.Y > axes[1].Bounds.Bottom) {
					PointArea.Y = axes[1].Bounds.Bottom - 2;
				}

		
			return PointArea;
		}

		private void ConvertPriceToPixels(StringLookup.SensorSample tmpData, out int iOpen, out int iHigh, out int iLow, out int iClose, int iSubGraph)
		{
			iOpen = 0;
			iHigh = 0;
			iClose = 0;
			iLow = 0;
			float fldiff;


			// An empty axis range, or any NaN field, leaves all four outputs at 0.
			if (axes[iSubGraph].OffsetX - axes[iSubGraph].OffsetY == 0) {

			} else {
				
				if (float.IsNaN(tmpData.Longitude) || float.IsNaN(tmpData.Latitude) || float.IsNaN(tmpData.Heading) || float.IsNaN(tmpData.Altitude)) {
				} else {
					
					// The log scale applies only to subgraph 0, and only when all four values are
					// positive, because Log10 needs positive input.
					if (iSubGraph == 0 & FScaleType == 'L' & tmpData.Heading > 0 & tmpData.Longitude > 0 & tmpData.Latitude > 0 & tmpData.Altitude > 0) {
						ConvertPriceToPixelsLog(tmpData, iSubGraph, out iOpen, out iHigh, out iLow, out iClose);
						return;
					}
					

					// OffsetX maps to Top and OffsetY maps to Bottom. For example, with Top=0,
					// Bottom=200 and the range 110..100, fldiff is 20, so the value 105 maps to
					// (110-105)*20 = 100. Altitude becomes open, Longitude high, Latitude low and
					// Heading close.
					fldiff = (axes[iSubGraph].Bounds.Bottom - axes[iSubGraph].Bounds.Top) / (axes[iSubGraph].OffsetX - axes[iSubGraph].OffsetY);
					iOpen = Convert.ToInt32(axes[iSubGraph].Bounds.Top + Math.Truncate((axes[iSubGraph].OffsetX - tmpData.Altitude) * fldiff));
					iHigh = Convert.ToInt32(axes[iSubGraph].Bounds.Top + Math.Truncate((axes[iSubGraph].OffsetX - tmpData.Longitude) * fldiff));
					iLow = Convert.ToInt32(axes[iSubGraph].Bounds.Top + Math.Truncate((axes[iSubGraph].OffsetX - tmpData.Latitude) * fldiff));
					iClose = Convert.ToInt32(axes[iSubGraph].Bounds.Top + Math.Truncate((axes[iSubGraph].OffsetX - tmpData.Heading) * fldiff));

					// Only the bottom edge is clamped; values above OffsetX can still map above
					// Top.
					if (iOpen > axes[iSubGraph].Bounds.Bottom)
						iOpen = axes[iSubGraph].Bounds.Bottom;
					if (iHigh > axes[iSubGraph].Bounds.Bottom)
						iHigh = axes[iSubGraph].Bounds.Bottom;
					if (iLow > axes[iSubGraph].Bounds.Bottom)
						iLow = axes[iSubGraph].Bounds.Bottom;
					if (iClose > axes[iSubGraph].Bounds.Bottom)
						iClose = axes[iSubGraph].Bounds.Bottom;
				}
			}
		}

		private void ConvertPriceToPixelsLog(StringLookup.SensorSample tmpData, int iSubGraph, out int iOpen, out int iHigh, out int iLow, out int iClose)
		{

			// The same mapping as the linear one, applied to Log10 of the values. The log path
			// does not clamp to Bottom.
			float fldiff = (float)((axes[iSubGraph].Bounds.Bottom - axes[iSubGraph].Bounds.Top) / (Math.Log10(axes[iSubGraph].OffsetX) - Math.Log10(axes[iSubGraph].OffsetY)));

			iOpen = Convert.ToInt32(axes[iSubGraph].Bounds.Top + Math.Truncate((Math.Log10(axes[iSubGraph].OffsetX) - Math.Log10(tmpData.Altitude)) * fldiff));
			iHigh = Convert.ToInt32(axes[iSubGraph].Bounds.Top + Math.Truncate((Math.Log10(axes[iSubGraph].OffsetX) - Math.Log10(tmpData.Longitude)) * fldiff));
			iLow = Convert.ToInt32(axes[iSubGraph].Bounds.Top + Math.Truncate((Math.Log10(axes[iSubGraph].OffsetX) - Math.Log10(tmpData.Latitude)) * fldiff));
			iClose = Convert.ToInt32(axes[iSubGraph].Bounds.Top + Math.Truncate((Math.Log10(axes[iSubGraph].OffsetX) - Math.Log10(tmpData.Heading)) * fldiff));


		}
		
		
		public void AddStockChart(Graphics g, int SubgraphNo)
		{
			int jT;
			PointF[] ptarray = new PointF[4];

			
			
			// Clearing the point here stops a line chart from joining onto the last point of the
			// previous paint.
			lastPlotPoint.X = 0;
			lastPlotPoint.Y = 0;
			
			// This changes the shared gridPen, so later grid drawing is dashed too.
			gridPen.DashStyle = DashStyle.Dash;
			const double fcCandleWidth = 0.3;
			int iX;
			int iOpen;
			int iClose;
			int iLow;
			int iHigh;
			string sCompare = "";
			
			
			if (!Series[0].Flag14)
				return;
			if (Bars == null)
				return;
			if (Bars.Length <= 0)
				return;
			if (FirstVisibleRecord < 0)
				return;
			if (FirstVisibleRecord >= Bars.Length)
				return;
			if (FirstVisibleRecord > LastVisibleRecord)
				return;
			if (LastVisibleRecord - 1 < 0)
				return;

			// Half the candle body width. For example, XSpace=10 gives 3 pixels on each side of
			// the centre.
			float cncwd = (float)Math.Truncate(fcCandleWidth * XSpace);
			chartTypes ctype = (chartTypes)this.ChartType;
			// Integer day number of the last visible bar. It seeds prevDay, so a day separator is
			// drawn at the first bar whose day differs from it.
			int lIdx = Convert.ToInt32(Math.Truncate(Bars[LastVisibleRecord - 1].Id / 86400f));
			int prevDay = lIdx;

			try {
				for (jT = FirstVisibleRecord; jT < LastVisibleRecord; jT++) {
					
						// Bars with Id 0 are skipped and bars past FNextRHSBarTick end the loop,
						// except when LastVisibleRecord is 10.
						if (Bars[jT].Id != 0 || LastVisibleRecord == 10) {
						} else {
							continue;
						}
						if (jT <= FNextRHSBarTick || LastVisibleRecord == 10) {
						} else {
							break;
						}
						iX = RecordToX(jT);
						ConvertPriceToPixels(Bars[jT], out iOpen, out iHigh, out iLow, out iClose, SubgraphNo);
						if (isDragging3) {
							if (FChartPeriod == '7') {

								lIdx = Convert.ToInt32(Math.Truncate(Bars[jT].Id / 86400f));
								if (lIdx != prevDay) {
									prevDay = lIdx;
									// The separator runs from the top of the series' axis to the
									// time-scale strip, at the left edge of the candle body.
									g.DrawLine(gridPen, iX - cncwd, axes[Convert.ToInt32(Series[0].Byte8)].Bounds.Top, iX - cncwd, chartPanel.Height - PeriodDisplayHeight);
									g.DrawString(BaseDate.AddSeconds(Bars[jT].Id).ToString(StringLookup.EmbeddedStringTable.ReadString(9716)), this.Font, textBrush, new PointF(iX - cncwd + 1, axes[Convert.ToInt32(Series[0].Byte8)].Bounds.Top - CaptionHeight));

								}
							}
						}


						// OHLC bars are coloured by the close compared with the previous record's
						// close: a rise uses downPen, a fall uses downPen2 and record 0 uses
						// downPen.
						if (ctype == chartTypes.OHLC) {
							if (jT == 0) {
								g.DrawLine(downPen, iX, iHigh, iX, iLow);
								g.DrawLine(downPen, iX, iOpen, iX - cncwd, iOpen);
								g.DrawLine(downPen, iX, iClose, iX + cncwd, iClose);
								sCompare = StringLookup.EmbeddedStringTable.ReadString(9733);
							} else if ((Bars[jT - 1].Heading < Bars[jT].Heading)) {
								g.DrawLine(downPen, iX, iHigh, iX, iLow);
								g.DrawLine(downPen, iX, iOpen, iX - cncwd, iOpen);
								g.DrawLine(downPen, iX, iClose, iX + cncwd, iClose);
								sCompare = StringLookup.EmbeddedStringTable.ReadString(9733);
							} else if ((Bars[jT - 1].Heading > Bars[jT].Heading)) {
								g.DrawLine(downPen2, iX, iHigh, iX, iLow);
								g.DrawLine(downPen2, iX, iOpen, iX - cncwd, iOpen);
								g.DrawLine(downPen2, iX, iClose, iX + cncwd, iClose);
								sCompare = StringLookup.EmbeddedStringTable.ReadString(9738);
							} else {
								// An unchanged close repeats the colour chosen for the last rise
								// or fall.
								if (Bars[jT - 1].Heading == Bars[jT].Heading) {
									if (sCompare == StringLookup.EmbeddedStringTable.ReadString(9738)) {
										g.DrawLine(downPen2, iX, iHigh, iX, iLow);
										g.DrawLine(downPen2, iX, iOpen, iX - cncwd, iOpen);
										g.DrawLine(downPen2, iX, iClose, iX + cncwd, iClose);
									} else {
										g.DrawLine(downPen, iX, iHigh, iX, iLow);
										g.DrawLine(downPen, iX, iOpen, iX - cncwd, iOpen);
										g.DrawLine(downPen, iX, iClose, iX + cncwd, iClose);
									}

								}
							}
						} else if (ctype == chartTypes.CandleStick) {
						ptarray[0].X = iX - cncwd;
						ptarray[0].Y = iOpen;
						ptarray[1].X = iX + cncwd;
						ptarray[1].Y = iOpen;
						ptarray[2].X = iX + cncwd;
						ptarray[2].Y = iClose;
						ptarray[3].X = iX - cncwd;
						ptarray[3].Y = iClose;
						// The body spans open to close. Close above open gives downBrush/downPen,
						// close below open gives downBrush2/downPen2, and equal values repeat the
						// last choice.
						if (Bars[jT].Altitude < Bars[jT].Heading) {
							g.FillPolygon(downBrush, ptarray);
							g.DrawLine(downPen, iX, iHigh, iX, iLow);
							g.DrawPolygon(downPen, ptarray);
							sCompare = StringLookup.EmbeddedStringTable.ReadString(9424);
						} else if (Bars[jT].Altitude > Bars[jT].Heading) {
							g.FillPolygon(downBrush2, ptarray);
							g.DrawLine(downPen2, iX, iHigh, iX, iLow);
							g.DrawPolygon(downPen2, ptarray);
							 sCompare = StringLookup.EmbeddedStringTable.ReadString(9417);
						} else {
							if (sCompare == StringLookup.EmbeddedStringTable.ReadString(9417)) {
								g.FillPolygon(downBrush2, ptarray);
								g.DrawLine(downPen2, iX, iHigh, iX, iLow);
								g.DrawPolygon(downPen2, ptarray);
							} else {
								g.FillPolygon(downBrush, ptarray);
								g.DrawLine(downPen, iX, iHigh, iX, iLow);
								g.DrawPolygon(downPen, ptarray);
							}

						}
					} else {
						if (ctype == chartTypes.LineChart | ctype == chartTypes.Kagi) {
							// The first visible bar, or a reset point, only sets the start point.
							// Each later bar joins its close to the previous close, and falling
							// segments use downPen2.
							if (jT == FirstVisibleRecord || (lastPlotPoint.X == 0 && lastPlotPoint.Y == 0)) {
								lastPlotPoint.X = iX;
								lastPlotPoint.Y = iClose;
							} else {
								if (Bars[jT].Heading < Bars[jT - 1].Heading) {
									g.DrawLine(downPen2, lastPlotPoint.X, lastPlotPoint.Y, iX, iClose);
								} else if (Bars[jT].Heading > Bars[jT - 1].Heading) {
									g.DrawLine(downPen, lastPlotPoint.X, lastPlotPoint.Y, iX, iClose);
								} else {
									g.DrawLine(downPen, lastPlotPoint.X, lastPlotPoint.Y, iX, iClose);
								}

							}
							lastPlotPoint.X = iX;
							lastPlotPoint.Y = iClose;

						}



					}
						
						


						
						
					// Draws, for each plotted record, a vertical line from the value 0 up to its
					// Ticks value, on the axis named by Series[1].
					if (optionsPanel.ShowHighLow.Checked) {
						iX = RecordToX(jT);
						iHigh = PriceToY(0f, Convert.ToInt32(Series[1].Byte8));
						iLow = PriceToY((float)Bars[jT].Ticks, Convert.ToInt32(Series[1].Byte8));
						g.DrawLine(downPen, iX, iHigh, iX, iLow);
					}


				}
			} catch (Exception e) {
				// Any exception stops the rest of this pass; the exception is logged, and whatever
				// has already been drawn stays.
				StringLookup.ErrorLogger.LogError(e);
			}
		}
	}
}
