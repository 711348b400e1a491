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
				tmp = BaseDate.AddSeconds(Bars[FirstVisibleRecord].Time);
				iHour = tmp.Hour;
				iX = RecordToX(FirstVisibleRecord);
				dtTick = chartPanel.Height - PeriodDisplayHeight;
				sDate = tmp.ToString(StringLookup.EmbeddedStringTable.ReadString(9716));
				aChar = tmp.ToString(StringLookup.EmbeddedStringTable.ReadString(9721)).ToCharArray();
				sFirstChar = aChar[0].ToString();
				g.DrawLine(gridPen, iX, dtTick, iX,dtTick + 3);
				g.DrawString(sFirstChar + StringLookup.EmbeddedStringTable.ReadString(333) + sDate, this.Font, textBrush, iX, dtTick);
				ChLength = TextRenderer.MeasureText(StringLookup.EmbeddedStringTable.ReadString(9728), this.Font) + TextRenderer.MeasureText(StringLookup.EmbeddedStringTable.ReadString(333), this.Font) + TextRenderer.MeasureText(sFirstChar, this.Font);
				

				for (jT = FirstVisibleRecord + 1; jT <= FNextRHSBarTick; jT++) {
					
					if (Bars[jT].Time == 0) {
						continue;
					}
					iX = RecordToX(jT);
					if (iX < ChLength.Width)
						continue;
					if (iX > axes[0].GraphC.Width)
						return;
					tmp = BaseDate.AddSeconds(Bars[jT].Time);

					if (tmp.Hour > iHour) {
						sHour = tmp.Hour.ToString();
						g.DrawString(sHour, this.Font, textBrush, iX, dtTick);
						ChLength = TextRenderer.MeasureText(sHour, this.Font);
						ChLength.Width += iX;
					}

					iHour = tmp.Hour;

				}
			}
			
		}
		
		
		private int RecordToX(int iIndex)
		{
			return Convert.ToInt32(Math.Truncate((iIndex - FirstVisibleRecord) * XSpace + XSpace / 2d));
		}

		private int IndexToPaneX(int iIndex)
		{
			return axes[0].GraphC.X + (iIndex - FirstVisibleRecord) * axes[0].GraphC.Width / (LastVisibleRecord - FirstVisibleRecord);
		}
		
		
		public void AddBars(Graphics g)
		{
			int jT;
			if (!Series[1].Exists)
				return;
			for (jT = FirstVisibleRecord; jT < LastVisibleRecord; jT++) {
				
				if (Bars[jT].Time != 0 || LastVisibleRecord == 10) {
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
			
				PointArea.X = axes[1].GraphC.X + (pt.X - FirstVisibleRecord) * axes[1].GraphC.Width / (LastVisibleRecord - FirstVisibleRecord);
				PointArea.Y = axes[1].GraphC.Bottom - (pt.Y - Y2LimMin) * axes[1].GraphC.Height / (Y2LimMax - Y2LimMin);
				if (PointArea.Y > axes[1].GraphC.Bottom) {
					PointArea.Y = axes[1].GraphC.Bottom - 2;
				}

		
			return PointArea;
		}

		private void ConvertPriceToPixels(StringLookup.BarRecord tmpData, out int iOpen, out int iHigh, out int iLow, out int iClose, int iSubGraph)
		{
			iOpen = 0;
			iHigh = 0;
			iClose = 0;
			iLow = 0;
			float fldiff;


			if (axes[iSubGraph].Max - axes[iSubGraph].Min == 0) {

			} else {
				
				if (float.IsNaN(tmpData.High) || float.IsNaN(tmpData.Low) || float.IsNaN(tmpData.Close) || float.IsNaN(tmpData.Open)) {
				} else {
					
					if (iSubGraph == 0 & FScaleType == 'L' & !(tmpData.Close == 0 & tmpData.High == 0 & tmpData.Low == 0 & tmpData.Open == 0)) {
						ConvertPriceToPixelsLog(tmpData, iSubGraph, out iOpen, out iHigh, out iLow, out iClose);
						return;
					}
					

					fldiff = (axes[iSubGraph].GraphC.Bottom - axes[iSubGraph].GraphC.Top) / (axes[iSubGraph].Max - axes[iSubGraph].Min);
					iOpen = Convert.ToInt32(axes[iSubGraph].GraphC.Top + Math.Truncate((axes[iSubGraph].Max - tmpData.Open) * fldiff));
					iHigh = Convert.ToInt32(axes[iSubGraph].GraphC.Top + Math.Truncate((axes[iSubGraph].Max - tmpData.High) * fldiff));
					iLow = Convert.ToInt32(axes[iSubGraph].GraphC.Top + Math.Truncate((axes[iSubGraph].Max - tmpData.Low) * fldiff));
					iClose = Convert.ToInt32(axes[iSubGraph].GraphC.Top + Math.Truncate((axes[iSubGraph].Max - tmpData.Close) * fldiff));

					if (iOpen > axes[iSubGraph].GraphC.Bottom)
						iOpen = axes[iSubGraph].GraphC.Bottom;
					if (iHigh > axes[iSubGraph].GraphC.Bottom)
						iHigh = axes[iSubGraph].GraphC.Bottom;
					if (iLow > axes[iSubGraph].GraphC.Bottom)
						iLow = axes[iSubGraph].GraphC.Bottom;
					if (iClose > axes[iSubGraph].GraphC.Bottom)
						iClose = axes[iSubGraph].GraphC.Bottom;
				}
			}
		}

		private void ConvertPriceToPixelsLog(StringLookup.BarRecord tmpData, int iSubGraph, out int iOpen, out int iHigh, out int iLow, out int iClose)
		{

			float fldiff = (float)((axes[iSubGraph].GraphC.Bottom - axes[iSubGraph].GraphC.Top) / (Math.Log10(axes[iSubGraph].Max) - Math.Log10(axes[iSubGraph].Min)));

			iOpen = Convert.ToInt32(axes[iSubGraph].GraphC.Top + Math.Truncate((Math.Log10(axes[iSubGraph].Max) - Math.Log10(tmpData.Open)) * fldiff));
			iHigh = Convert.ToInt32(axes[iSubGraph].GraphC.Top + Math.Truncate((Math.Log10(axes[iSubGraph].Max) - Math.Log10(tmpData.High)) * fldiff));
			iLow = Convert.ToInt32(axes[iSubGraph].GraphC.Top + Math.Truncate((Math.Log10(axes[iSubGraph].Max) - Math.Log10(tmpData.Low)) * fldiff));
			iClose = Convert.ToInt32(axes[iSubGraph].GraphC.Top + Math.Truncate((Math.Log10(axes[iSubGraph].Max) - Math.Log10(tmpData.Close)) * fldiff));


		}
		
		
		public void AddStockChart(Graphics g, int SubgraphNo)
		{
			int jT;
			PointF[] ptarray = new PointF[4];

			
			
			lastPlotPoint.X = 0;
			lastPlotPoint.Y = 0;
			
			gridPen.DashStyle = DashStyle.Dash;
			const double fcCandleWidth = 0.3;
			int iX;
			int iOpen;
			int iClose;
			int iLow;
			int iHigh;
			string sCompare = "";
			
			
			if (!Series[0].Exists)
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

			float cncwd = (float)Math.Truncate(fcCandleWidth * XSpace);
			chartTypes ctype = (chartTypes)this.ChartType;
			int lIdx = Convert.ToInt32(Math.Truncate(Bars[LastVisibleRecord - 1].Time / 86400f));
			int prevDay = lIdx;

			try {
				for (jT = FirstVisibleRecord; jT < LastVisibleRecord; jT++) {
					
						if (Bars[jT].Time != 0 || LastVisibleRecord == 10) {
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

								lIdx = Convert.ToInt32(Math.Truncate(Bars[jT].Time / 86400f));
								if (lIdx != prevDay) {
									prevDay = lIdx;
									g.DrawLine(gridPen, iX - cncwd, axes[Convert.ToInt32(Series[0].PanelIndex)].GraphC.Top, iX - cncwd, chartPanel.Height - PeriodDisplayHeight);
									g.DrawString(BaseDate.AddSeconds(Bars[jT].Time).ToString(StringLookup.EmbeddedStringTable.ReadString(9716)), this.Font, textBrush, new PointF(iX - cncwd + 1, axes[Convert.ToInt32(Series[0].PanelIndex)].GraphC.Top - CaptionHeight));

								}
							}
						}


						if (ctype == chartTypes.OHLC) {
							if (jT == 0) {
								g.DrawLine(downPen, iX, iHigh, iX, iLow);
								g.DrawLine(downPen, iX, iOpen, iX - cncwd, iOpen);
								g.DrawLine(downPen, iX, iClose, iX + cncwd, iClose);
								sCompare = StringLookup.EmbeddedStringTable.ReadString(9733);
							} else if ((Bars[jT - 1].Close < Bars[jT].Close)) {
								g.DrawLine(downPen, iX, iHigh, iX, iLow);
								g.DrawLine(downPen, iX, iOpen, iX - cncwd, iOpen);
								g.DrawLine(downPen, iX, iClose, iX + cncwd, iClose);
								sCompare = StringLookup.EmbeddedStringTable.ReadString(9733);
							} else if ((Bars[jT - 1].Close > Bars[jT].Close)) {
								g.DrawLine(downPen2, iX, iHigh, iX, iLow);
								g.DrawLine(downPen2, iX, iOpen, iX - cncwd, iOpen);
								g.DrawLine(downPen2, iX, iClose, iX + cncwd, iClose);
								sCompare = StringLookup.EmbeddedStringTable.ReadString(9738);
							} else {
								if (Bars[jT - 1].Close == Bars[jT].Close) {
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
						if (Bars[jT].Open < Bars[jT].Close) {
							g.FillPolygon(downBrush, ptarray);
							g.DrawLine(downPen, iX, iHigh, iX, iLow);
							g.DrawPolygon(downPen, ptarray);
							sCompare = StringLookup.EmbeddedStringTable.ReadString(9424);
						} else if (Bars[jT].Open > Bars[jT].Close) {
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
							if (jT == FirstVisibleRecord) {
								lastPlotPoint.X = iX;
								lastPlotPoint.Y = iClose;
							} else {
								if (Bars[jT].Close < Bars[jT - 1].Close) {
									g.DrawLine(downPen2, lastPlotPoint.X, lastPlotPoint.Y, iX, iClose);
								} else if (Bars[jT].Close > Bars[jT - 1].Close) {
									g.DrawLine(downPen, lastPlotPoint.X, lastPlotPoint.Y, iX, iClose);
								} else {
									g.DrawLine(downPen, lastPlotPoint.X, lastPlotPoint.Y, iX, iClose);
								}

							}
							lastPlotPoint.X = iX;
							lastPlotPoint.Y = iClose;

						}



					}
						
						


						
						
					if (optionsPanel.ShowVolumeCheckBox.Checked) {
						iX = RecordToX(jT);
						iHigh = PriceToY(0f, Convert.ToInt32(Series[1].PanelIndex));
						iLow = PriceToY((float)Bars[jT].Volume, Convert.ToInt32(Series[1].PanelIndex));
						g.DrawLine(downPen, iX, iHigh, iX, iLow);
					}


				}
			} catch (Exception e) {
				StringLookup.ErrorLogger.LogError(e);
			}
		}
	}
}
