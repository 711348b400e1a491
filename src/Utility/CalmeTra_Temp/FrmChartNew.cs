using StringLookup = ColorPickerUi;
using System;
using System.Windows.Forms;
using TokenNameSpace;
using WeifenLuo.WinFormsUI.Docking;
using ICSharpCode.SharpZipLib.Zip;
using cIemail = nsoftware.IPWorks.Iemail;
using DataTo = TokenNameSpace;



namespace CalmeTra
{
    public partial class FrmChartNew : Form
    {

		internal void UpdateRecordFlag(int seriesIndex, bool visible)
		{
			var axisIndex = Series[seriesIndex].AxisIndex;
			var check = !Series[seriesIndex].Visible & visible;
			if (check)
			{
				axes[axisIndex].SeriesCount++;
				axes[axisIndex].Visible = true;
				Series[seriesIndex].HideState = 0;
			}
			else
			{
				check = Series[seriesIndex].Visible ? true : visible;
				if (!check)
					return;
				check = visible;
				if (!check)
				{
					Series[seriesIndex].HideState = 1;
					axes[axisIndex].SeriesCount--;
				}
			}
			Series[seriesIndex].Visible = visible;
			check = axes[axisIndex].SeriesCount > 0;
			if (!check)
				axes[axisIndex].Visible = false;
		}


		internal void ClearNthMatchingRecord(int occurrence)
		{
			var matchCount = -1;
			var index = 0;
			while (index < series.Length)
			{
				var isMatch = series[index].Number == FCode;
				if (!isMatch)
				{
				}
				else
				{
					isMatch = series[index].IsReady;
					if (isMatch)
						isMatch = series[index].IsReady;
					if (isMatch)
						isMatch = series[index].Number == FCode;
					if (isMatch)
						isMatch = series[index].Flag1 == FChartPeriod;
					if (isMatch)
					{
						matchCount++;
						isMatch = matchCount == occurrence;
						if (isMatch)
						{
							series[index].IsReady = false;
							series[index] = new StringLookup.OverlayRecord2();
							break;
						}
					}
				}
				index++;
			}
		}


		internal void ClearRecord(int index)
		{
			series[index] = new StringLookup.OverlayRecord2();
		}


		internal bool IsWithinBounds(int x, int y, int minX, int maxX, int minY, int maxY)
		{
			return !((x < minX) | (x > maxX) | (y < minY) | (y > maxY));
		}


		internal void LoadChart(char exchange, int code, string name, char period)
		{
			Bars = new StringLookup.BarRecord[0];
			Array.Resize(ref Bars, maxVisibleBars);
			flFirstTime = false;
			FExch = exchange;
			FCode = code;
			FName = name;
			LoadIntradayBars(exchange, code);
			var instrumentType = StringLookup.ErrorLogger.GetExchangeIndex(FExch, FCode);
			int underlyingCode;
			var flag = !(instrumentType == 1);
			if (!flag)
			{
				underlyingCode = broadCastConverter.GetULTokenCode(FName, TNewExchangesIntellect.NSE);
				CopyBarsFromCache(exchange, underlyingCode);
			}
			else
				CopyBarsFromCache(exchange, code);
			FChartPeriod = period;
			FirstVisibleRecord = 0;
			BuildAggregatedBars(FChartPeriod);
			axes[0].SeriesCount = 1;
			axes[0].Visible = true;
			Series[0].Enabled = true;
			Series[0].Visible = true;
			flag = !optionsPanel.chkShowVol.Checked;
			if (!flag)
			{
				axes[1].Visible = true;
				axes[1].SeriesCount = 1;
				Series[1].Visible = true;
			}
			else
			{
				axes[1].Visible = false;
				axes[1].SeriesCount = 0;
				Series[1].Visible = false;
			}
			Series[1].Enabled = true;
			Series[0].PlotStyle = 80;
			Series[1].PlotStyle = 76;
			Series[0].AxisIndex = 0;
			Series[1].AxisIndex = 1;
			chartPanel.Invalidate();
		}



		internal void BuildAggregatedBars(char period)
		{
			var sourceIndex = drawingIndex - 1;
			var firstBar = maxVisibleBars - 1;
			var barIndex = maxVisibleBars - 1;
			while (barIndex >= 0)
			{
				if (barIndex >= Bars.Length)
					break;
				try
				{
					if (sourceIndex < 0)
						break;
					firstBar = barIndex;
					if (seriesList == null || seriesList.Length <= 0)
						return;
					primarySeries = seriesList[sourceIndex];
					var periodKey = GetPeriodKey(primarySeries.Level, period);
					var nextKey = periodKey;
					if (isLoaded)
						ApplyAdjustments(ref primarySeries);
					Bars[barIndex].Date = primarySeries.Level;
					Bars[barIndex].Close = primarySeries.Close;
					Bars[barIndex].High = primarySeries.High;
					Bars[barIndex].Low = primarySeries.Low;
					Bars[barIndex].Volume = 0;
					while (true)
					{
						primarySeries = seriesList[sourceIndex];
						if (isLoaded)
							ApplyAdjustments(ref primarySeries);
						Bars[barIndex].Open = primarySeries.Open;
						if (primarySeries.High > Bars[barIndex].High)
							Bars[barIndex].High = primarySeries.High;
						if (primarySeries.Low < Bars[barIndex].Low)
							Bars[barIndex].Low = primarySeries.Low;
						Bars[barIndex].Volume = Bars[barIndex].Volume + primarySeries.Volume;
						sourceIndex -= 1;
						if (sourceIndex >= 0)
							nextKey = GetPeriodKey(seriesList[sourceIndex].Level, period);
						if (!((sourceIndex >= 0) & nextKey == periodKey))
							break;
					}
					if (sourceIndex < 0)
						break;
				}
				catch (Exception ex)
				{
					StringLookup.ErrorLogger.LogError(ex);
				}
				barIndex -= 1;
			}
			DataBarCnt = maxVisibleBars - firstBar;
			if (firstBar != 0)
			{
				for (int i = firstBar; i <= maxVisibleBars - 1; i++)
				{
					Bars[i - firstBar].Date = Bars[i].Date;
					Bars[i - firstBar].Open = Bars[i].Open;
					Bars[i - firstBar].High = Bars[i].High;
					Bars[i - firstBar].Low = Bars[i].Low;
					Bars[i - firstBar].Close = Bars[i].Close;
					Bars[i - firstBar].Volume = Bars[i].Volume;
				}
			}
			AppendTick();
			Array.Resize(ref Bars, DataBarCnt);
			Series[0].DataKind = 80;
			Series[1].DataKind = 86;
			if (optionsPanel.cboChartType.SelectedIndex < 0)
			{
				ChartType = 3;
			}
			else
			{
				ChartType = GetChartType(optionsPanel.cboChartType.SelectedIndex);
			}
			DataBarCnt = DataBarCnt + FMaxRHSBarTick;
			FNextRHSBarTick = DataBarCnt - 1;



			ShowLatestBars();
		}


		internal byte GetChartType(int selectedIndex)
		{
			var flag = !(selectedIndex == 0);
			if (!flag)
			{
				flag = !(IDayBarSize == 0 & FChartPeriod == 'I');
				if (!flag)
					ChartType = 4;
				else
					ChartType = 3;
			}
			else
			{
				flag = !(selectedIndex == 1);
				if (!flag)
				{
					flag = !(IDayBarSize == 0 & FChartPeriod == 'I');
					if (!flag)
						ChartType = 4;
					else
						ChartType = 2;
				}
				else
				{
					ChartType = 4;
				}
			}
			return ChartType;
		}


		private void ApplyAdjustments(ref StringLookup.QuoteFloats quote)
		{
			var count = Annotations.Length;
			var factor = 0f;
			int i;
			var flag = !(count == 0);
			if (!flag)
			{
			}
			else
			{
				i = 0;
				while (i < count)
				{
					flag = !(Annotations[i].ActionType == 'R');
					if (!flag)
					{
					}
					else
					{
						flag = quote.Level < Annotations[i].ExDate;
						if (flag)
						{
							flag = !(Annotations[i].ActionType == 'B');
							if (!flag)
							{
								factor = (float)System.Convert.ToDecimal(Annotations[i].RatioFrom) / (Annotations[i].RatioFrom + Annotations[i].RatioTo);
							}
							else
							{
								flag = !(Annotations[i].ActionType == 'S');
								if (!flag)
								{
									factor = (float)System.Convert.ToDecimal(Annotations[i].RatioFrom) / Annotations[i].RatioTo;
								}
								else
								{
									flag = !(Annotations[i].ActionType == 'M');
									if (!flag)
									{
										factor = (float)System.Convert.ToDecimal(Annotations[i].RatioFrom) / (Annotations[i].RatioFrom * Annotations[i].RatioTo);
									}
									else
									{
										flag = !(Annotations[i].ActionType == 'D');
										if (!flag)
										{
											factor = Annotations[i].Factor;
										}
									}
								}
							}
							flag = !float.IsNaN(factor);
							if (!flag)
							{
								factor = Annotations[i].Factor;
							}
							quote.Open = quote.Open * factor;
							quote.High = quote.High * factor;
							quote.Low = quote.Low * factor;
							quote.Close = quote.Close * factor;
							quote.Volume = System.Convert.ToInt32(Math.Truncate(quote.Volume / factor));
						}
					}
					i += 1;
				}
			}


		}


		private void ApplyAdjustments(ref StringLookup.RawQuote quote)
		{
			var count = Annotations.Length;
			int exSeconds;
			System.DateTime exDate;
			var factor = 0f;
			int i;
			var flag = !(count == 0);
			if (!flag)
			{
			}
			else
			{
				i = 0;
				while (i < count)
				{
					flag = !(Annotations[i].ActionType == 'R');
					if (!flag)
					{
					}
					else
					{
						exDate = System.DateTime.FromOADate(Annotations[i].ExDate);
						exSeconds = System.Convert.ToInt32(exDate.Subtract(BaseDate).TotalSeconds);
						flag = quote.Level < exSeconds;
						if (flag)
						{
							flag = !(Annotations[i].ActionType == 'B');
							if (!flag)
							{
								factor = (float)System.Convert.ToDecimal(Annotations[i].RatioFrom) / (Annotations[i].RatioFrom + Annotations[i].RatioTo);
							}
							else
							{
								flag = !(Annotations[i].ActionType == 'S');
								if (!flag)
								{
									factor = (float)System.Convert.ToDecimal(Annotations[i].RatioFrom) / Annotations[i].RatioTo;
								}
								else
								{
									flag = !(Annotations[i].ActionType == 'M');
									if (!flag)
									{
										factor = (float)System.Convert.ToDecimal(Annotations[i].RatioFrom) / (Annotations[i].RatioFrom * Annotations[i].RatioTo);
									}
									else
									{
										flag = !(Annotations[i].ActionType == 'D');
										if (!flag)
										{
											factor = Annotations[i].Factor;
										}
									}
								}
							}
							flag = !float.IsNaN(factor);
							if (!flag)
							{
								factor = Annotations[i].Factor;
							}
							quote.Open = quote.Open * factor;
							quote.High = quote.High * factor;
							quote.Low = quote.Low * factor;
							quote.Close = quote.Close * factor;
							quote.Volume = System.Convert.ToInt32(Math.Truncate(quote.Volume / factor));
						}
					}
					i += 1;
				}
			}


		}


		private void ApplyAdjustments(ref StringLookup.BarRecord bar)
		{
			var count = Annotations.Length;
			int i;
			var flag = !(count == 0);
			if (!flag)
			{
			}
			else
			{
				i = 0;
				while (i < count)
				{
					flag = !(Annotations[i].ActionType == 'D');
					if (!flag)
					{
					}
					else
					{
						flag = bar.Date < Annotations[i].ExDate;
						if (flag)
						{
							bar.Open = bar.Open * Annotations[i].Factor;
							bar.High = bar.High * Annotations[i].Factor;
							bar.Low = bar.Low * Annotations[i].Factor;
							bar.Close = bar.Close * Annotations[i].Factor;
							bar.Volume = System.Convert.ToInt32(Math.Truncate(bar.Volume / Annotations[i].Factor));
						}
					}
					i += 1;
				}
			}


		}

		private int GetPeriodKey(ushort date, char period)
		{
			var key = 0;
			var flag = !(period == 'D');
			if (!flag)
				key = date;
			else
			{
				flag = !(period == 'W');
				if (!flag)
					key = date / 7;
				else
				{
					flag = !(period == 'M');
					if (!flag)
					{
						var day = System.DateTime.FromOADate(date);
						key = day.Year * 12 + day.Month;
					}
					else
					{
						flag = !(period == 'Q');
						if (!flag)
						{
							var day = System.DateTime.FromOADate(date);
							key = day.Year * 4 + (int)Math.Truncate((day.Month - 1) / 3f);
						}
						else
						{
							flag = !(period == 'H');
							if (!flag)
							{
								var day = System.DateTime.FromOADate(date);
								key = day.Year * 2 + (int)Math.Truncate((day.Month - 1) / 6f);
							}
							else
							{
								flag = !(period == 'Y');
								if (!flag)
								{
									var day = System.DateTime.FromOADate(date);
									key = day.Year;
								}
							}
						}
					}
				}
			}


			return key;
		}


		private int GetIntradayValue(int date, char period)
		{
			var value = 0;
			if (period == 'I')
				value = date;
			return value;
		}

    }
}
