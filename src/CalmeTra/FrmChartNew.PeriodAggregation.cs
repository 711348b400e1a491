/*
 * Turns a stream of source quotes into the price bars a chart form draws, and tracks which series
 * and axes are shown. LoadChart resets the form's instrument fields and Bars, loads and copies
 * source data, then calls BuildAggregatedBars. That method walks the source entries from newest to
 * oldest, merges runs that share a GetPeriodKey value into one bar, and scales them through an
 * ApplyAdjustments overload when isLoaded is set. UpdateRecordFlag keeps each axis's Depth equal
 * to the number of visible series on it, so an axis hides only when its last series does.
 */
using StringLookup = ColorPickerUi;
using System;
using System.Windows.Forms;
using TokenNameSpace;
using WeifenLuo.WinFormsUI.Docking;
using ICSharpCode.SharpZipLib.Zip;
using DataTo = TokenNameSpace;



namespace CalmeTra
{
    public partial class FrmChartNew : Form
    {

		/// <summary>
		/// Depth is updated only on a real change: hidden-to-visible adds one and clears Int104,
		/// visible-to-hidden subtracts one and sets Int104, and a series that stays hidden returns
		/// before anything is written.
		/// </summary>
		internal void UpdateRecordFlag(int seriesIndex, bool visible)
		{
			var axisIndex = Series[seriesIndex].Byte8;
			var check = !Series[seriesIndex].Flag10 & visible;
			if (check)
			{
				axes[axisIndex].Depth++;
				axes[axisIndex].IsVisible = true;
				Series[seriesIndex].Int104 = 0;
			}
			else
			{
				check = Series[seriesIndex].Flag10 ? true : visible;
				if (!check)
					return;
				check = visible;
				if (!check)
				{
					Series[seriesIndex].Int104 = 1;
					axes[axisIndex].Depth--;
				}
			}
			Series[seriesIndex].Flag10 = visible;
			// Hiding is decided after the count changes, so an axis shared by two visible series
			// stays shown when only one of them is hidden.
			check = axes[axisIndex].Depth > 0;
			if (!check)
				axes[axisIndex].IsVisible = false;
		}


		/// <summary>
		/// occurrence is zero-based among entries whose Number equals FCode, whose IsReady is set
		/// and whose Flag1 equals FChartPeriod; for example occurrence 1 clears the second such
		/// entry, and nothing is cleared if there are fewer matches.
		/// </summary>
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
			// The bounds are inclusive on all four sides, so a point lying exactly on an edge
			// counts as inside.
			return !((x < minX) | (x > maxX) | (y < minY) | (y > maxY));
		}


		internal void LoadChart(char exchange, int code, string name, char period)
		{
			// Bars is recreated at full capacity so BuildAggregatedBars can fill it from the top
			// slot downward before trimming it.
			Bars = new StringLookup.SensorSample[0];
			Array.Resize(ref Bars, maxVisibleBars);
			flFirstTime = false;
			FExch = exchange;
			FCode = code;
			FName = name;
			LoadIntradayBars(exchange, code);
			// For instrument type 1, bars are copied under the underlying token code looked up by
			// name on NSE instead of under the instrument's own code.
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
			axes[0].Depth = 1;
			axes[0].IsVisible = true;
			// Series 0 is tied to axis 0 and series 1 to axis 1 below; axis 1 starts with Depth 1
			// only when the high/low option is checked, which matches the count UpdateRecordFlag
			// maintains.
			Series[0].Flag14 = true;
			Series[0].Flag10 = true;
			flag = !optionsPanel.ShowHighLow.Checked;
			if (!flag)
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
			Series[1].Flag14 = true;
			Series[0].Byte87 = 80;
			// This runs after BuildAggregatedBars, so it replaces the value that method writes
			// into Series[1].Byte87.
			Series[1].Byte87 = 76;
			Series[0].Byte8 = 0;
			Series[1].Byte8 = 1;
			RecomputeStudies();
			chartPanel.Invalidate();
		}



		internal void BuildAggregatedBars(char period)
		{
			// Source entries are read backward from drawingIndex - 1 and bars are written backward
			// from the last slot, so the newest data ends up at the highest index.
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
					// The group's newest entry supplies the date and close; the inner loop then
					// sets Altitude from each older entry in turn, so the open ends up coming from
					// the group's oldest entry.
					Bars[barIndex].Id = primarySeries.Level;
					Bars[barIndex].Heading = primarySeries.Close;
					Bars[barIndex].Longitude = primarySeries.High;
					Bars[barIndex].Latitude = primarySeries.Low;
					Bars[barIndex].Ticks = 0;
					while (true)
					{
						primarySeries = seriesList[sourceIndex];
						if (isLoaded)
							ApplyAdjustments(ref primarySeries);
						Bars[barIndex].Altitude = primarySeries.Open;
						if (primarySeries.High > Bars[barIndex].Longitude)
							Bars[barIndex].Longitude = primarySeries.High;
						if (primarySeries.Low < Bars[barIndex].Latitude)
							Bars[barIndex].Latitude = primarySeries.Low;
						Bars[barIndex].Ticks = Bars[barIndex].Ticks + primarySeries.Volume;
						sourceIndex -= 1;
						if (sourceIndex >= 0)
							nextKey = GetPeriodKey(seriesList[sourceIndex].Level, period);
						// The group ends when the source runs out or the next older entry falls in
						// a different period key.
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
			// Filled bars occupy slots firstBar through maxVisibleBars - 1; for example with 500
			// slots and three groups, slots 497 to 499 are filled, DataBarCnt is 3, and the loop
			// below moves them to slots 0 to 2.
			DataBarCnt = maxVisibleBars - firstBar;
			if (firstBar != 0)
			{
				for (int i = firstBar; i <= maxVisibleBars - 1; i++)
				{
					Bars[i - firstBar].Id = Bars[i].Id;
					Bars[i - firstBar].Altitude = Bars[i].Altitude;
					Bars[i - firstBar].Longitude = Bars[i].Longitude;
					Bars[i - firstBar].Latitude = Bars[i].Latitude;
					Bars[i - firstBar].Heading = Bars[i].Heading;
					Bars[i - firstBar].Ticks = Bars[i].Ticks;
				}
			}
			AppendTick();
			Array.Resize(ref Bars, DataBarCnt);
			Series[0].Byte87 = 80;
			Series[1].Byte87 = 86;
			if (optionsPanel.ChartTypeCombo.SelectedIndex < 0)
			{
				ChartType = 3;
			}
			else
			{
				ChartType = GetChartType(optionsPanel.ChartTypeCombo.SelectedIndex);
			}
			// FMaxRHSBarTick extra slots are counted past the real data, and FNextRHSBarTick
			// points at the last of them.
			DataBarCnt = DataBarCnt + FMaxRHSBarTick;
			FNextRHSBarTick = DataBarCnt - 1;



			ShowLatestBars();
		}


		/// <summary>
		/// Besides returning the type, this writes ChartType. Index 0 gives 3 and index 1 gives 2,
		/// both becoming 4 when IDayBarSize is 0 on period 'I'; any other index gives 4.
		/// </summary>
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


		/// <summary>
		/// Every annotation whose Side is not 'R' and whose Bid is later than quote.Level scales
		/// the quote, and several matches compound. A 'B' entry with Depth 1 and Spread 1 gives
		/// factor 0.5, turning a price of 100 into 50 and a volume of 1000 into 2000.
		/// </summary>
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
					flag = !(Annotations[i].Side == 'R');
					if (!flag)
					{
					}
					else
					{
						flag = quote.Level < Annotations[i].Bid;
						if (flag)
						{
							flag = !(Annotations[i].Side == 'B');
							if (!flag)
							{
								// The division is done in decimal and the result is cast to float.
								factor = (float)System.Convert.ToDecimal(Annotations[i].Depth) / (Annotations[i].Depth + Annotations[i].Spread);
							}
							else
							{
								flag = !(Annotations[i].Side == 'S');
								if (!flag)
								{
									factor = (float)System.Convert.ToDecimal(Annotations[i].Depth) / Annotations[i].Spread;
								}
								else
								{
									flag = !(Annotations[i].Side == 'M');
									if (!flag)
									{
										factor = (float)System.Convert.ToDecimal(Annotations[i].Depth) / (Annotations[i].Depth * Annotations[i].Spread);
									}
									else
									{
										flag = !(Annotations[i].Side == 'D');
										if (!flag)
										{
											factor = Annotations[i].Fraction;
										}
									}
								}
							}
							// When the computed factor is NaN, the entry's Fraction is used in its
							// place.
							flag = !float.IsNaN(factor);
							if (!flag)
							{
								factor = Annotations[i].Fraction;
							}
							// Prices are multiplied and volume is divided, so price times volume
							// stays roughly constant.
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
					flag = !(Annotations[i].Side == 'R');
					if (!flag)
					{
					}
					else
					{
						// Bid holds an OLE Automation date here, turned into seconds after
						// BaseDate to match quote.Level; a Bid one day after BaseDate gives 86400.
						exDate = System.DateTime.FromOADate(Annotations[i].Bid);
						exSeconds = System.Convert.ToInt32(exDate.Subtract(BaseDate).TotalSeconds);
						flag = quote.Level < exSeconds;
						if (flag)
						{
							flag = !(Annotations[i].Side == 'B');
							if (!flag)
							{
								factor = (float)System.Convert.ToDecimal(Annotations[i].Depth) / (Annotations[i].Depth + Annotations[i].Spread);
							}
							else
							{
								flag = !(Annotations[i].Side == 'S');
								if (!flag)
								{
									factor = (float)System.Convert.ToDecimal(Annotations[i].Depth) / Annotations[i].Spread;
								}
								else
								{
									flag = !(Annotations[i].Side == 'M');
									if (!flag)
									{
										factor = (float)System.Convert.ToDecimal(Annotations[i].Depth) / (Annotations[i].Depth * Annotations[i].Spread);
									}
									else
									{
										flag = !(Annotations[i].Side == 'D');
										if (!flag)
										{
											factor = Annotations[i].Fraction;
										}
									}
								}
							}
							flag = !float.IsNaN(factor);
							if (!flag)
							{
								factor = Annotations[i].Fraction;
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


		/// <summary>
		/// Only entries with Side 'D' apply here, each one dated after bar.Id scaling prices by
		/// Fraction and dividing Ticks by it.
		/// </summary>
		private void ApplyAdjustments(ref StringLookup.SensorSample bar)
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
					flag = !(Annotations[i].Side == 'D');
					if (!flag)
					{
					}
					else
					{
						flag = bar.Id < Annotations[i].Bid;
						if (flag)
						{
							bar.Altitude = bar.Altitude * Annotations[i].Fraction;
							bar.Longitude = bar.Longitude * Annotations[i].Fraction;
							bar.Latitude = bar.Latitude * Annotations[i].Fraction;
							bar.Heading = bar.Heading * Annotations[i].Fraction;
							bar.Ticks = System.Convert.ToInt32(Math.Truncate(bar.Ticks / Annotations[i].Fraction));
						}
					}
					i += 1;
				}
			}


		}

		/// <summary>
		/// Entries with equal keys merge into one bar. 'W' divides the day number by 7, so days 42
		/// to 48 share key 6. 'Q' maps months 1 to 3 to 0 and months 7 to 9 to 2, so month 8 gives
		/// year * 4 + 2. Any unlisted period returns 0 for every date.
		/// </summary>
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


		/// <summary>
		/// Only period 'I' passes the value through; every other period gives 0.
		/// </summary>
		private int GetIntradayValue(int date, char period)
		{
			var value = 0;
			if (period == 'I')
				value = date;
			return value;
		}

    }
}
