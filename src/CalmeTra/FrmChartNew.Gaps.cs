using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using ColorPickerUi;

namespace CalmeTra
{
	public partial class FrmChartNew : Form
	{
		// '7' chart: minute records (tradeMarkers, RawQuote file) into IDayBarSize-second bars
		internal void AggregateWeeklyBars(char period)
		{
			if (tradeMarkers == null || IDayBarSize <= 0)
				return;
			Bars = new SensorSample[tradeMarkers.Length + 1];
			int lastBar = -1;
			int prevKey = -1;
			for (int i = 0; i < tradeMarkers.Length; i++)
			{
				RawQuote quote = tradeMarkers[i];
				if (isLoaded)
					ApplyAdjustments(ref quote);
				int key = quote.Level / IDayBarSize;
				if (key != prevKey || lastBar < 0)
				{
					prevKey = key;
					lastBar++;
					Bars[lastBar].Id = quote.Level;
					Bars[lastBar].Altitude = quote.Open;
					Bars[lastBar].Longitude = quote.High;
					Bars[lastBar].Latitude = quote.Low;
					Bars[lastBar].Heading = quote.Close;
					Bars[lastBar].Ticks = quote.Volume;
				}
				else
				{
					Bars[lastBar].Id = quote.Level;
					if (quote.High > Bars[lastBar].Longitude)
						Bars[lastBar].Longitude = quote.High;
					if (quote.Low < Bars[lastBar].Latitude)
						Bars[lastBar].Latitude = quote.Low;
					Bars[lastBar].Heading = quote.Close;
					Bars[lastBar].Ticks = Bars[lastBar].Ticks + quote.Volume;
				}
			}
			Array.Resize(ref Bars, lastBar + 1 + FMaxRHSBarTick);
			if (optionsPanel.ChartTypeCombo.SelectedIndex < 0)
				ChartType = 3;
			else
				ChartType = GetChartType(optionsPanel.ChartTypeCombo.SelectedIndex);
			DataBarCnt = lastBar + 1 + FMaxRHSBarTick;
			FNextRHSBarTick = lastBar;
			firstTime = true;
			ShowLatestBars();
		}

		// bar boundaries of the session for the bar size, from the session start to midnight
		private List<TimeSpan> SevenDayData(int barSize)
		{
			List<TimeSpan> bounds = new List<TimeSpan>();
			for (int s = SessionStartSeconds; s < 86400; s += barSize)
				bounds.Add(TimeSpan.FromSeconds(s));
			bounds.Add(TimeSpan.FromSeconds(86400));
			return bounds;
		}

		// chart opened for a tracked signal: the bar size comes with the account text ("15 Minutes")
		private void BroadCastType(string fileName)
		{
			int minutes;
			if (broadCastConverter.AccountId == null || !int.TryParse(broadCastConverter.AccountId.Split(' ')[0], out minutes) || minutes <= 0)
				return;
			IDayBarSize = minutes * 60;
			AggregateWeeklyBars(FChartPeriod);
		}

		// pane frames of the visible panes
		private void DrawPriceArea(Graphics g)
		{
			UpdateStudyRanges();
			for (int axis = 0; axis < axes.Length; axis++)
			{
				if (axes[axis] == null || !axes[axis].IsVisible)
					continue;
				g.DrawRectangle(gridPen, axes[axis].Bounds);
			}
		}

		// study lines of the enabled and visible studies (Series[2..]) in their panes
		private void DrawOverlays(Graphics g)
		{
			for (int i = 2; i < Series.Length && i < Indicators.Length; i++)
			{
				if (!Series[i].Flag14 || !Series[i].Flag10)
					continue;
				if (Indicators[i].Styles == null)
					continue;
				Color upColor = Color.FromArgb(Series[i].Byte2, Series[i].Byte3, Series[i].Byte4);
				Color downColor = Color.FromArgb(Series[i].Byte5, Series[i].Byte6, Series[i].Byte7);
				for (int k = 0; k < Indicators[i].Styles.Length; k++)
				{
					float[] values = Indicators[i].Styles[k].Widths;
					if (values == null || values.Length < LastVisibleRecord)
						continue;
					if (k == 0)
						DrawSeriesLine(g, i, values, upColor, downColor);
					else
						DrawSeriesLine(g, i, values, Indicators[i].Styles[k].ForeColor.IsEmpty ? downColor : Indicators[i].Styles[k].ForeColor, Indicators[i].Styles[k].ForeColor.IsEmpty ? downColor : Indicators[i].Styles[k].ForeColor);
				}
			}
		}

		private void DrawPausedIndicator(Graphics g)
		{
			string text = "PAUSED";
			SizeF size = g.MeasureString(text, Font);
			g.DrawString(text, Font, Brushes.Yellow, chartPanel.Width - rightMargin - size.Width - 4, CaptionHeight + 2);
		}

		// back-test trade list (ChartDataExportForm)
		private void PrepareGrid(int seriesIndex)
		{
			chartForm.SecondaryGrid.Rows.Clear();
			if (barSeries.Length > 0)
				chartForm.SecondaryGrid.Rows.Add(barSeries.Length);
			chartForm.Text = FName + EmbeddedStringTable.ReadString(9412) + MakeStudyDesc(seriesIndex);
		}

		private void FillIntradayGrid(int seriesIndex)
		{
			FillGrid(seriesIndex);
			// intraday trade times are seconds from BaseDate
			for (int i = 0; i < barSeries.Length && i < chartForm.SecondaryGrid.Rows.Count; i++)
			{
				chartForm.SecondaryGrid[4, i].Value = BaseDate.AddSeconds(barSeries[i].Width).ToString("yyyy-MM-dd HH:mm:ss");
				chartForm.SecondaryGrid[7, i].Value = BaseDate.AddSeconds(barSeries[i].Height).ToString("yyyy-MM-dd HH:mm:ss");
			}
		}

		private string GetKindText(int kind)
		{
			return kind == 0 ? EmbeddedStringTable.ReadString(1693) : EmbeddedStringTable.ReadString(1700);
		}

		// result % against the largest adverse move %
		private float CombineDeviations(float resultPercent, float adversePercent)
		{
			return resultPercent - adversePercent;
		}

		private float CombineAverageDeviations(float favourablePercent, float adversePercent)
		{
			return (favourablePercent + adversePercent) / 2f;
		}

		// --- context menu (InitializeContextMenu) ---
		private void OnClick_Indicator(object sender, EventArgs e)
		{
			if (!studyManager.Visible)
				studyManager.Show();
			else
				studyManager.BringToFront();
		}

		private void OnClick_Obj_Property(object sender, EventArgs e)
		{
			FillMatchingStudies();
		}

		private void OnClick_ChartSetup(object sender, EventArgs e)
		{
			ShowOptions();
		}

		private void OnExtraMenuItemLClick(object sender, EventArgs e)
		{
			ToggleMaximized();
		}

		// window size presets
		private void Onclick_Print_Setup_WndSize_chart(object sender, EventArgs e)
		{
			WindowState = FormWindowState.Normal;
			Size = new Size(900, 600);
		}

		private void OnClickSizeM(object sender, EventArgs e)
		{
			WindowState = FormWindowState.Normal;
			Size = new Size(640, 420);
		}

		private void OnClickSizeS(object sender, EventArgs e)
		{
			WindowState = FormWindowState.Normal;
			Size = new Size(420, 280);
		}

		private PrintDocument printDocument;

		private PrintDocument GetPrintDocument()
		{
			if (printDocument == null)
			{
				printDocument = new PrintDocument();
				printDocument.DefaultPageSettings.Landscape = true;
				printDocument.PrintPage += (s, e) =>
				{
					using (Bitmap bmp = new Bitmap(chartPanel.Width, chartPanel.Height))
					{
						chartPanel.DrawToBitmap(bmp, new Rectangle(0, 0, bmp.Width, bmp.Height));
						Rectangle r = e.MarginBounds;
						float scale = Math.Min((float)r.Width / bmp.Width, (float)r.Height / bmp.Height);
						e.Graphics.DrawImage(bmp, r.Left, r.Top, bmp.Width * scale, bmp.Height * scale);
					}
				};
			}
			return printDocument;
		}

		private void Onclick_Print_Setup_Item_Print(object sender, EventArgs e)
		{
			PrintDialog dialog = new PrintDialog();
			dialog.Document = GetPrintDocument();
			if (dialog.ShowDialog(this) == DialogResult.OK)
				GetPrintDocument().Print();
		}

		private void Onclick_Print_Setup_Item_Print_Setup(object sender, EventArgs e)
		{
			PageSetupDialog dialog = new PageSetupDialog();
			dialog.Document = GetPrintDocument();
			dialog.ShowDialog(this);
		}

		private void Onclick_Print_Setup_Item_Print_Setup_For_Image(object sender, EventArgs e)
		{
			SaveChartImage();
		}

		// data table of the chart's bars (ChartTableForm, with its export menu)
		private void OnSelectAllMenuItemClick(object sender, EventArgs e)
		{
			Indicator.PopulateRows();
			if (!Indicator.Visible)
				Indicator.Show(this);
			else
				Indicator.BringToFront();
		}

		// price alert for this scrip
		private void OnAlertMenuItemClick(object sender, EventArgs e)
		{
			frmPriceAlerts alerts = broadCastConverter.PriceAlertForm ?? new frmPriceAlerts(broadCastConverter);
			alerts.exchBox.Text = FExch.ToString();
			alerts.codeBox.Text = FCode.ToString();
			alerts.Show();
			alerts.BringToFront();
		}

		private void OnSettingsMenuItemClick(object sender, EventArgs e)
		{
			ShowOptions();
		}

		// drawing submenu (daily..yearly charts): snap and the tools without a key
		private void OnClick_m_menuItem_snap_option(object sender, EventArgs e)
		{
			CursorSnapEnabled = !CursorSnapEnabled;
			chartPanel.Invalidate();
		}

		private bool StartDrawingTool(char code)
		{
			if (HasLoadedCursor() || !StoreScrip(code))
				return false;
			if (colorDialog.ShowDialog() != DialogResult.OK)
				return false;
			SetCursorFromResource();
			return true;
		}

		private void OnClick_m_menuItem_draw_option_01(object sender, EventArgs e)
		{
			isRangeFrozen = StartDrawingTool('S');
		}

		private void OnClick_m_menuItem_draw_option_02(object sender, EventArgs e)
		{
			isSelectable = StartDrawingTool('U');
		}

		private void OnClick_m_menuItem_draw_option_03(object sender, EventArgs e)
		{
			isHoverable = StartDrawingTool('D');
		}

		private void OnClick_m_ToolBar_draw_option_04(object sender, EventArgs e)
		{
			isDirty = StartDrawingTool('T');
		}

		private void OnClick_m_ToolBar_draw_option_05(object sender, EventArgs e)
		{
			isDragging2 = StartDrawingTool('N');
		}

		private void OnClick_m_ToolBar_draw_option_06(object sender, EventArgs e)
		{
			OnSaveClick(sender, e);
		}

		// --- period menu on the chart-type label (InitializeMenuItems) ---
		private void ExitMenuItem_Click(object sender, EventArgs e)
		{
			SetChartPeriod('M');
		}

		private void WeeklyPeriodMenuItem_Click(object sender, EventArgs e)
		{
			SetChartPeriod('D');
		}

		private void MonthlyPeriodMenuItem_Click(object sender, EventArgs e)
		{
			SetChartPeriod('D');
		}

		private void IntradayPeriodMenuItem_Click(object sender, EventArgs e)
		{
			SetChartPeriod('W');
		}

		private void CloseMenuItem_Click(object sender, EventArgs e)
		{
			broadCastConverter.IsPaused = true;
			broadCastConverter.AccountId = "15 Minutes";
			broadCastConverter.ShowChartFor(FExch, FCode, FName, '7', -1);
		}

		private void SettingsMenuItem_Click(object sender, EventArgs e)
		{
			broadCastConverter.IsPaused = true;
			broadCastConverter.AccountId = "30 Minutes";
			broadCastConverter.ShowChartFor(FExch, FCode, FName, '7', -1);
		}
	}
}
