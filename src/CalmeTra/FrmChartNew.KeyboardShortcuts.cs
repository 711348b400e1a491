using StringLookup = ColorPickerUi;
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using ICSharpCode.SharpZipLib.GZip;
using CalmeTra.Core.Patches.Cms;
using CalmeTra.Monitors;
using CalmeTra.PatchesNet;
using CalmeTra.Superfilters;
using nsoftware.IPWorks;
namespace CalmeTra
{
	public partial class FrmChartNew : Form
	{

		private void HandleChartKeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Add || e.Shift && e.KeyValue == 187)
			{
				this.ScrollLeft();
				this.BasicsMinMax();
			}
			else if (e.KeyCode == Keys.F1 || e.KeyCode == Keys.F2)
			{
				int exchangeIndex = StringLookup.ErrorLogger.GetExchangeIndex(this.FExch, this.FCode);
				int index = this.Exchanges[exchangeIndex].FindScripIndex(this.FCode);
				float ftrade_price = this.Exchanges[exchangeIndex].ScripRecords[index].BidOffer.LastRate;
				string text = string.Concat(new object[]
				{
					this.FExch,
					StringLookup.EmbeddedStringTable.ReadString(330),
					this.FCode,
					StringLookup.EmbeddedStringTable.ReadString(330),
					"0",
					StringLookup.EmbeddedStringTable.ReadString(330),
					ftrade_price,
					StringLookup.EmbeddedStringTable.ReadString(330),
					"0",
					StringLookup.EmbeddedStringTable.ReadString(330),
					"0",
					StringLookup.EmbeddedStringTable.ReadString(330),
					"0"
				});
				if (e.KeyCode == Keys.F1)
				{
					this.broadCastConverter.MsgOut(TNewMsgTypeOut.BUY, text);
				}
				else if (e.KeyCode == Keys.F2)
				{
					this.broadCastConverter.MsgOut(TNewMsgTypeOut.SELL, text);
				}
			}
			else if (e.Control && e.KeyCode == Keys.B)
			{
				if (!this.compactMode)
				{
					this.rightMargin = 110;
				}
				else
				{
					this.rightMargin = 50;
				}
				this.compactMode = !this.compactMode;
			}
			else if (e.KeyCode == Keys.B)
			{
				if (this.IDayBarSize == 0 && this.FChartPeriod == 'I')
				{
					return;
				}
				this.ChartType = TChartTypes.LINE_HOURLY;
				this.optionsPanel.ChartTypeCombo.SelectedIndex = 1;
			}
			else if (e.Control && e.KeyCode == Keys.C)
			{
				this.isRealTime = !this.isRealTime;
			}
			else if (e.KeyCode == Keys.C)
			{
				this.OpenChartSettings();
			}
			else if (e.Control && e.KeyCode == Keys.D)
			{
				if (this.FChartPeriod == 'I')
				{
					return;
				}
				if (!this.compactMode)
				{
					this.rightMargin = 110;
				}
				else
				{
					this.rightMargin = 50;
				}
				this.compactMode = !this.compactMode;
			}
			else if (e.KeyCode == Keys.E)
			{
				if (!this.HasLoadedCursor())
				{
					this.exportPending = this.StoreScrip('E');
					if (!this.exportPending)
					{
						return;
					}
					this.chartScale.ShowDialog(this);
					if (this.chartScale.ActiveControl.Text == "Cancel" || this.chartScale.ActiveControl.Text == "&Cancel")
					{
						this.exportPending = false;
						return;
					}
					if (this.colorDialog.ShowDialog() == DialogResult.OK)
					{
						this.SetCursorFromResource();
					}
					this.Cursor = Cursors.Hand;
					this.CursorSnapEnabled = true;
				}
			}
			else if (e.KeyCode == Keys.Escape && this.selectedIndex != -1)
			{
				this.isDirty = false;
				this.isRangeFrozen = false;
				this.isDragging2 = false;
				this.autoScale = false;
				this.exportPending = false;
				this.hasMarkers = false;
				this.filterPending = false;
				this.addPending = false;
				this.configurePending = false;
				this.SnapToHigh = false;
				this.CursorSnapEnabled = false;
				this.isResizing = false;
				this.series[this.selectedIndex] = default(ColorPickerUi.OverlayRecord2);
				this.selectedIndex = -1;
				this.Cursor = Cursors.Default;
			}
			else if (e.Control && e.Shift)
			{
				this.showPriceAxis = true;
			}
			else if (!e.Control && (e.KeyCode == Keys.D || e.KeyCode == Keys.I || e.KeyCode == Keys.W || e.KeyCode == Keys.M || e.KeyCode == Keys.Q || e.KeyCode == Keys.H || e.KeyCode == Keys.Y))
			{
				if (e.KeyCode == Keys.I && this.IDayBarSize > 0)
				{
					this.FChartPeriod = '7';
					if (this.tradeMarkers != null && this.tradeMarkers.Length > 0)
					{
						this.AggregateWeeklyBars(e.KeyCode.ToString()[0]);
						this.BasicsMinMax();
						this.chartPanel.Invalidate();
					}
					else
					{
						this.chartRequested = true;
						this.broadCastConverter.FCurrentSelectedChartPeriod = this.FChartPeriod;
						this.broadCastConverter.ShowChartFor(this.FExch, this.FCode, this.FName, '7', -1);
						this.chartPanel.Invalidate();
						return;
					}
				}
				else
				{
					this.chartRequested = true;
					this.FChartPeriod = e.KeyCode.ToString()[0];
					this.broadCastConverter.FCurrentSelectedChartPeriod = this.FChartPeriod;
					this.broadCastConverter.ShowChartFor(this.FExch, this.FCode, this.FName, e.KeyCode.ToString()[0], -1);
					this.chartPanel.Invalidate();
					return;
				}
			}
			else if (e.Control && e.KeyCode == Keys.H && !this.CursorSnapEnabled)
			{
				int y = this.PriceToY(this.yMax, 0);
				int x = this.RecordToX(this.FindVisibleIndexByFirstValue(this.yMax));
				Cursor.Position = this.chartPanel.PointToScreen(new Point(x, y));
			}
			else if (e.KeyCode == Keys.H && this.CursorSnapEnabled)
			{
				this.SnapToHigh = true;
				Point position = new Point(Cursor.Position.X, Cursor.Position.Y);
				int barIndex = this.XToVisibleIndex(position.X);
				int y = this.PriceToY(this.Bars[barIndex].Longitude, 0);
				Cursor.Position = this.chartPanel.PointToScreen(new Point(this.RecordToX(barIndex), y));
			}
			else if (e.KeyCode == Keys.H)
			{
				this.isCrosshairVisible = !this.isCrosshairVisible;
			}
			else if (e.Control && e.KeyCode == Keys.I)
			{
				if (this.FChartPeriod == 'I' || this.FChartPeriod == '7')
				{
					if (!this.chartSettingsForm.Visible)
					{
						this.chartSettingsForm.Show(this);
					}
					else
					{
						this.chartSettingsForm.BringToFront();
					}
				}
			}
			else if (e.KeyCode == Keys.J)
			{
				if (this.IDayBarSize == 0 && this.FChartPeriod == 'I')
				{
					return;
				}
				this.ChartType = TChartTypes.PRIMARY;
				this.optionsPanel.ChartTypeCombo.SelectedIndex = 0;
			}
			else if (e.Control && e.KeyCode == Keys.Left)
			{
				Point position2 = Cursor.Position;
				int barIndex2 = this.XToVisibleIndex(position2.X) - 1;
				position2.X = this.RecordToX(barIndex2);
				Cursor.Position = this.chartPanel.PointToScreen(position2);
			}
			else if (e.KeyCode == Keys.K)
			{
				this.ChartType = TChartTypes.OTHER_SUPERFILTER;
				this.BuildKagiSeries();
			}
			else if (e.KeyCode == Keys.Left)
			{
				if (this.CursorSnapEnabled)
				{
					Point position2 = Cursor.Position;
					int barIndex2 = this.XToVisibleIndex(position2.X) - 1;
					if (barIndex2 < this.FirstVisibleRecord)
					{
						return;
					}
					position2.X = this.RecordToX(barIndex2);
					if (this.SnapToHigh)
					{
						position2.Y = this.PriceToY(this.Bars[barIndex2].Longitude, 0);
					}
					else
					{
						if (this.SnapToLow)
						{
							position2.Y = this.PriceToY(this.Bars[barIndex2].Latitude, 0);
						}
					}
					Cursor.Position = this.chartPanel.PointToScreen(position2);
				}
				else
				{
					if (this.FirstVisibleRecord == 0)
					{
						return;
					}
					int scrollStep = (int)Math.Ceiling((double)((float)((this.LastVisibleRecord - this.FirstVisibleRecord) * 5) / 100f));
					if (this.FirstVisibleRecord - scrollStep > 0)
					{
						this.FirstVisibleRecord -= scrollStep;
						this.LastVisibleRecord -= scrollStep;
					}
					else
					{
						this.FirstVisibleRecord = 0;
					}
					this.BasicsMinMax();
				}
			}
			else if (e.Control && e.KeyCode == Keys.L && !this.CursorSnapEnabled)
			{
				int y = this.PriceToY(this.yMin, 0);
				int x = this.RecordToX(this.FindVisibleIndexBySecondValue(this.yMin));
				Cursor.Position = this.chartPanel.PointToScreen(new Point(x, y));
			}
			else if (e.Control && e.KeyCode == Keys.L)
			{
				this.ToggleScaleType();
				return;
			}
			else if (e.KeyCode == Keys.L && this.CursorSnapEnabled)
			{
				this.SnapToHigh = false;
				this.SnapToLow = true;
				Point position = new Point(Cursor.Position.X, Cursor.Position.Y);
				int barIndex = this.XToVisibleIndex(position.X);
				int y = this.PriceToY(this.Bars[barIndex].Latitude, 0);
				Cursor.Position = this.chartPanel.PointToScreen(new Point(this.RecordToX(barIndex), y));
			}
			else if (e.KeyCode == Keys.L)
			{
				this.FScaleType = 'L';
				this.ChartType = TChartTypes.LINE;
				this.optionsPanel.ChartTypeCombo.SelectedIndex = 2;
			}
			else if (e.KeyCode == Keys.M)
			{
				if (this.FChartPeriod == 'I' || this.FChartPeriod == '7')
				{
					return;
				}
				this.labelChartType.Text = "Basket Chart";
				this.SetChartPeriod('M');
			}
			else if (e.KeyCode == Keys.Q)
			{
				if (this.FChartPeriod == 'I' || this.FChartPeriod == '7')
				{
					return;
				}
				this.labelChartType.Text = "Superfilter Chart";
				this.SetChartPeriod('Q');
			}
			else if (e.Control && e.KeyCode == Keys.Right)
			{
				Point position2 = Cursor.Position;
				int barIndex2 = this.XToRecordIndex(position2.X) + 1;
				position2.X = this.RecordToX(barIndex2);
				Cursor.Position = this.chartPanel.PointToScreen(position2);
			}
			else if (e.KeyCode == Keys.Right)
			{
				if (this.CursorSnapEnabled)
				{
					Point position2 = Cursor.Position;
					int barIndex2 = this.XToVisibleIndex(position2.X) + 1;
					if (barIndex2 >= this.LastVisibleRecord)
					{
						return;
					}
					position2.X = this.RecordToX(barIndex2);
					if (this.SnapToHigh)
					{
						position2.Y = this.PriceToY(this.Bars[barIndex2].Longitude, 0);
					}
					else
					{
						if (this.SnapToLow)
						{
							position2.Y = this.PriceToY(this.Bars[barIndex2].Latitude, 0);
						}
					}
					Cursor.Position = this.chartPanel.PointToScreen(position2);
				}
				else
				{
					int scrollStep = (int)Math.Ceiling((double)((float)((this.LastVisibleRecord - this.FirstVisibleRecord) * 5) / 100f));
					if (this.LastVisibleRecord + scrollStep < this.DataBarCnt)
					{
						this.FirstVisibleRecord += scrollStep;
						this.LastVisibleRecord += scrollStep;
					}
					else
					{
						this.LastVisibleRecord = this.DataBarCnt;
					}
					this.BasicsMinMax();
				}
			}
			else if (e.KeyCode == Keys.R)
			{
				if (!this.HasLoadedCursor())
				{
					this.hasMarkers = this.StoreScrip('R');
					if (!this.hasMarkers)
					{
						return;
					}
					this.chartScale.ShowDialog(this);
					if (this.chartScale.ActiveControl.Text == "Cancel" || this.chartScale.ActiveControl.Text == "&Cancel")
					{
						this.hasMarkers = false;
						return;
					}
					if (this.colorDialog.ShowDialog() == DialogResult.OK)
					{
						this.SetCursorFromResource();
					}
				}
			}
			else if (e.KeyCode == Keys.Subtract || e.KeyValue == 189)
			{
				this.DecreaseBars();
				this.BasicsMinMax();
			}
			else if (e.KeyCode == Keys.S)
			{
				if (!e.Control)
				{
					if (this.broadCastConverter.m_bExtendedHours)
					{
						return;
					}
					if (!this.studyManager.Visible)
					{
						this.studyManager.Show();
					}
					else
					{
						this.studyManager.BringToFront();
					}
				}
			}
			else if (e.KeyCode == Keys.T)
			{
				if (!this.HasLoadedCursor())
				{
					this.isDirty = this.StoreScrip('T');
					if (!this.isDirty)
					{
						return;
					}
					if (this.colorDialog.ShowDialog() == DialogResult.OK)
					{
						this.SetCursorFromResource();
					}
					else
					{
						this.isDirty = false;
					}
				}
			}
			else if (e.KeyCode == Keys.N)
			{
				if (!this.HasLoadedCursor())
				{
					this.isDragging2 = this.StoreScrip('N');
					if (!this.isDragging2)
					{
						return;
					}
					if (this.colorDialog.ShowDialog() == DialogResult.OK)
					{
						this.SetCursorFromResource();
					}
					else
					{
						this.isDragging2 = false;
					}
				}
			}
			else if (e.KeyCode == Keys.Return)
			{
				Point point = this.chartPanel.PointToClient(Cursor.Position);
				int hitIndex = -1;
				if (!this.autoScale)
				{
					point = this.chartPanel.PointToClient(Cursor.Position);
					for (int studyIndex = 0; studyIndex < this.studyCount; studyIndex++)
					{
						if (this.axes[studyIndex].IsVisible && this.IsPointInBar(point.X, point.Y, studyIndex))
						{
							hitIndex = studyIndex;
							break;
						}
					}
					if (hitIndex == -1)
					{
						return;
					}
				}
				if (this.isDirty)
				{
					if (!this.autoScale)
					{
						this.StartMarkerPoint(point.X, point.Y, hitIndex);
					}
					else
					{
						this.ResetDragState(point.X, point.Y);
					}
				}
				if (this.isDragging2)
				{
					if (!this.autoScale)
					{
						this.StartLabelPoint(point.X, point.Y, hitIndex);
					}
					else
					{
						this.ResetResizeState(point.X, point.Y);
					}
				}
				else if (this.isRangeFrozen)
				{
					if (!this.autoScale)
					{
						this.HighlightPoint(point.Y, hitIndex);
					}
					else
					{
						this.EndPointDrag(point.Y);
					}
				}
				else if (this.hasMarkers)
				{
					if (!this.autoScale)
					{
						this.AppendOverlayPoint(point.X, point.Y, hitIndex);
					}
					else
					{
						this.FinishOverlayUpdate(point.X, point.Y);
					}
				}
				else if (this.exportPending)
				{
					if (!this.autoScale)
					{
						this.BeginSeriesUpdate(point.X, point.Y, hitIndex);
						this.chartPanel.Invalidate();
						return;
					}
					if (this.exportPending && this.series[this.selectedIndex].Extra.State == 1)
					{
						this.MarkSeriesUpdated(point.X, point.Y);
						this.chartPanel.Invalidate();
						return;
					}
					if (this.exportPending && this.series[this.selectedIndex].Extra.State == 2)
					{
						this.CommitSeriesUpdate(point.X, point.Y);
						this.chartPanel.Invalidate();
						return;
					}
				}
				else if (this.addPending)
				{
					if (this.series[this.selectedIndex].LeftSpread.Levels == 0)
					{
						this.AppendAuxPoint(point.X, point.Y, hitIndex);
						return;
					}
					if (this.series[this.selectedIndex].LeftSpread.Levels == 1)
					{
						this.IncrementAuxCount(point.X, point.Y);
						return;
					}
					if (this.series[this.selectedIndex].LeftSpread.Levels == 2)
					{
						this.FinishAuxUpdate(point.X, point.Y);
						this.chartPanel.Invalidate();
						return;
					}
				}
				else if (this.configurePending)
				{
					if (this.series[this.selectedIndex].RightSpread.Levels == 0)
					{
						this.AppendPoint(point.X, point.Y, hitIndex);
						return;
					}
					if (this.series[this.selectedIndex].RightSpread.Levels == 1)
					{
						this.AppendSecondaryPoint(point.X, point.Y);
						this.chartPanel.Invalidate();
						return;
					}
					this.FinishSeriesUpdate(point.X, point.Y);
					this.chartPanel.Invalidate();
					return;
				}
				else if (this.filterPending)
				{
					this.FinishFiboDrawing(point.X, point.Y, hitIndex);
					this.chartPanel.Invalidate();
				}
				else if (this.isResizing)
				{
					if (!this.autoScale)
					{
						this.BeginDrawnObject(point.X, point.Y, hitIndex);
					}
					else
					{
						this.ResetDrawingState(point.X, point.Y);
					}
				}
			}
			else if (e.KeyCode == Keys.V)
			{
				this.isZoomed = !this.isZoomed;
			}
			else if (e.KeyCode == Keys.W)
			{
				if (this.FChartPeriod == 'I' || this.FChartPeriod == '7')
				{
					return;
				}
				this.labelChartType.Text = "Union Chart";
				this.SetChartPeriod('W');
			}
			else if (e.Control && e.KeyCode == Keys.X)
			{
				if (this.FChartPeriod == 'I')
				{
					return;
				}
				this.isLoaded = !this.isLoaded;
				if (this.FChartPeriod == '7')
				{
					int index_by_exchange = StringLookup.ErrorLogger.GetExchangeIndex(this.FExch, this.FCode);
					int index_by_code = this.Exchanges[index_by_exchange].FindScripIndex(this.FCode);
					if (index_by_code < 0)
					{
						return;
					}
					this.Configure(this.FExch, this.FCode, this.FName, '7', index_by_exchange, index_by_code);
				}
				else
				{
					this.LoadChart(this.FExch, this.FCode, this.FName, this.FChartPeriod);
				}
			}
			else if (e.KeyCode == Keys.Z)
			{
				this.ToggleMaximized();
			}
			else if (e.Shift && e.KeyCode == Keys.F12)
			{
				this.isPrinting = true;
			}
			else if (e.KeyCode == Keys.Space)
			{
				this.FirstVisibleRecord = 0;
				this.LastVisibleRecord = this.DataBarCnt;
				this.maxTicks = this.LastVisibleRecord - this.FirstVisibleRecord;
				this.isPriceLocked = true;
			}
			else if (e.KeyCode == Keys.Home)
			{
				while (this.FirstVisibleRecord != 0)
				{
					int scrollStep = (int)Math.Ceiling((double)((float)((this.LastVisibleRecord - this.FirstVisibleRecord) * 5) / 100f));
					if (this.FirstVisibleRecord - scrollStep > 0)
					{
						this.FirstVisibleRecord -= scrollStep;
						this.LastVisibleRecord -= scrollStep;
					}
					else
					{
						this.FirstVisibleRecord = 0;
					}
					this.BasicsMinMax();
				}
			}
			else if (e.KeyCode == Keys.End)
			{
				while (this.LastVisibleRecord != this.DataBarCnt)
				{
					int scrollStep = (int)Math.Ceiling((double)((float)((this.LastVisibleRecord - this.FirstVisibleRecord) * 5) / 100f));
					if (this.LastVisibleRecord + scrollStep < this.DataBarCnt)
					{
						this.FirstVisibleRecord += scrollStep;
						this.LastVisibleRecord += scrollStep;
					}
					else
					{
						this.LastVisibleRecord = this.DataBarCnt;
					}
					this.BasicsMinMax();
				}
			}
			else if (e.Shift && e.KeyCode == Keys.X)
			{
				this.isMouseDown = true;
			}
			this.chartPanel.Invalidate();
		}

	}
}
