/*
 * Builds indicator lines from per-bar float series and bar samples: each method writes one line's
 * Widths array (StoreSeriesPair writes two adjacent lines) for the bars from 0 through
 * FNextRHSBarTick. The calculations are sums, scaling, weighted combinations, recursive smoothing,
 * running extremes, running totals and per-day volume-weighted prices. Settings come from
 * Series[indicatorIndex].Variant243F and Variant243G, and each method replaces the target Widths
 * with a fresh zero-filled array, so any bar it skips reads as zero. The early-return methods
 * leave the previous Widths array untouched.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using ColorPickerUi;

namespace CalmeTra
{
	public partial class FrmChartNew : Form
	{
		/// <summary>
		/// Sums the first Param1 rows for each bar, starting from the zeroed array; with Param1 = 2
		/// and row values 1.5 and 2 at a bar, that bar gets 3.5.
		/// </summary>
		private void AccumulateRows(int indicatorIndex, int lineIndex, float[][] rows)
		{
			int barCount = this.FNextRHSBarTick + 1;
			this.Indicators[indicatorIndex].Styles[lineIndex].Widths = new float[this.Bars.Length];
			for (int bar = 0; bar < barCount; bar++)
			{
				for (int row = 0; row < this.Series[indicatorIndex].Variant243F.Param1; row++)
				{
					this.Indicators[indicatorIndex].Styles[lineIndex].Widths[bar] += rows[row][bar];
				}
			}
		}

		/// <summary>
		/// Copies two series into lineIndex and lineIndex + 1, sizing each array to its input;
		/// entries beyond FNextRHSBarTick stay zero.
		/// </summary>
		private void StoreSeriesPair(int indicatorIndex, int lineIndex, float[] first, float[] second)
		{
			int barCount = this.FNextRHSBarTick + 1;
			this.Indicators[indicatorIndex].Styles[lineIndex].Widths = new float[first.Length];
			this.Indicators[indicatorIndex].Styles[lineIndex + 1].Widths = new float[second.Length];
			for (int bar = 0; bar < barCount; bar++)
			{
				this.Indicators[indicatorIndex].Styles[lineIndex].Widths[bar] = first[bar];
				this.Indicators[indicatorIndex].Styles[lineIndex + 1].Widths[bar] = second[bar];
			}
		}

		/// <summary>
		/// Param1 acts as a percentage: with Param1 = 50, a source value of 8 becomes 4.
		/// </summary>
		private void ScaleByPercent(int indicatorIndex, int lineIndex, float[] source)
		{
			int barCount = this.FNextRHSBarTick + 1;
			this.Indicators[indicatorIndex].Styles[lineIndex].Widths = new float[source.Length];
			for (int bar = 0; bar < barCount; bar++)
			{
				this.Indicators[indicatorIndex].Styles[lineIndex].Widths[bar] = source[bar] * (float)this.Series[indicatorIndex].Variant243F.Param1 / 100f;
			}
		}

		/// <summary>
		/// Each bar is first scaled by Multiplier plus second scaled by Step.
		/// </summary>
		private void WeightedSum(int indicatorIndex, int lineIndex, float[] first, float[] second)
		{
			int barCount = this.FNextRHSBarTick + 1;
			this.Indicators[indicatorIndex].Styles[lineIndex].Widths = new float[this.Bars.Length];
			for (int bar = 0; bar < barCount; bar++)
			{
				this.Indicators[indicatorIndex].Styles[lineIndex].Widths[bar] = first[bar] * (float)this.Series[indicatorIndex].Variant243G.Multiplier + second[bar] * (float)this.Series[indicatorIndex].Variant243G.Step;
			}
		}

		/// <summary>
		/// Needs a period of at least 2 and more bars than the period; otherwise it returns before
		/// any allocation.
		/// </summary>
		private void ExponentialSmooth(int indicatorIndex, int lineIndex, float[] source)
		{
			if (this.Series[indicatorIndex].Variant243F.Param1 < 2 || this.FNextRHSBarTick < this.Series[indicatorIndex].Variant243F.Param1)
			{
				return;
			}
			int barCount = this.FNextRHSBarTick + 1;
			this.Indicators[indicatorIndex].Styles[lineIndex].Widths = new float[source.Length];
			// With Param1 = 5, alpha = 2/6 ≈ 0.333 and lag = round(2.0) = 2.
			float alpha = 2f / (float)(this.Series[indicatorIndex].Variant243F.Param1 + 1);
			// Math.Round rounds halves to even, so Param1 = 4 gives lag 2 and Param1 = 6 also
			// gives lag 2.
			int lag = (int)Math.Round((double)(this.Series[indicatorIndex].Variant243F.Param1 - 1) / 2.0);
			// Seeds the recursion at index Param1 - 2 with the raw source value; earlier bars stay
			// zero.
			this.Indicators[indicatorIndex].Styles[lineIndex].Widths[this.Series[indicatorIndex].Variant243F.Param1 - 2] = source[this.Series[indicatorIndex].Variant243F.Param1 - 2];
			int bar = this.Series[indicatorIndex].Variant243F.Param1 - 1;
			while (bar < barCount)
			{
				// Each step blends 2 × source minus the value lag bars back with the previous
				// output; lag never exceeds Param1 - 1, so bar - lag stays in range.
				this.Indicators[indicatorIndex].Styles[lineIndex].Widths[bar] = alpha * (2f * source[bar] - source[bar - lag]) + (1f - alpha) * this.Indicators[indicatorIndex].Styles[lineIndex].Widths[bar - 1];
				bar++;
			}
		}

		/// <summary>
		/// Recursive average seeded by source[0]: with period 3, previous output 10 and source 16,
		/// the bar gets (10 × 2 + 16) / 3 = 12. Shifting happens only after every bar is filled.
		/// </summary>
		private void SmoothedAverage(int indicatorIndex, int lineIndex, int period, int shift, float[] source)
		{
			if (this.FNextRHSBarTick < period)
			{
				return;
			}
			int lastBar = this.FNextRHSBarTick;
			this.Indicators[indicatorIndex].Styles[lineIndex].Widths = new float[source.Length];
			this.Indicators[indicatorIndex].Styles[lineIndex].Widths[0] = source[0];
			int bar = 1;
			while (bar <= lastBar)
			{
				this.Indicators[indicatorIndex].Styles[lineIndex].Widths[bar] = (this.Indicators[indicatorIndex].Styles[lineIndex].Widths[bar - 1] * (float)(period - 1) + source[bar]) / (float)period;
				bar++;
			}
			this.ShiftSeries(indicatorIndex, lineIndex, shift);
		}

		/// <summary>
		/// Gives each bar the volume-weighted typical price of the calendar day before its own. Any
		/// exception is swallowed, leaving whatever bars were already written.
		/// </summary>
		private void AggregateByPeriod(int indicatorIndex, int lineIndex)
		{
			try
			{
				float[] weightedPrices = new float[this.Bars.Length];
				this.Indicators[indicatorIndex].Styles[lineIndex].Widths = new float[this.Bars.Length];
				// Also bounded by LastVisibleRecord.
				int barCount = Math.Min(this.FNextRHSBarTick + 1, this.LastVisibleRecord);
				DateTime currentDay = default(DateTime);
				DateTime previousDay = default(DateTime);
				List<DateTime> days = new List<DateTime>();
				int bar = 1;
				while (bar < barCount)
				{
					// Typical price (Longitude + Latitude + Heading) / 3 weighted by the bar's
					// Ticks; bar 0 is never used.
					weightedPrices[bar] = (this.Bars[bar].Longitude + this.Bars[bar].Latitude + this.Bars[bar].Heading) / 3f * (float)this.Bars[bar].Ticks;
					// With a 'D' period, Id holds an OLE Automation date; otherwise it holds
					// seconds after BaseDate.
					if (this.FChartPeriod == 'D')
					{
						currentDay = DateTime.FromOADate((double)this.Bars[bar].Id).Date;
					}
					else
					{
						currentDay = this.BaseDate.AddSeconds((double)this.Bars[bar].Id).Date;
					}
					if (currentDay != previousDay)
					{
						// Keeps each day once, in order of first appearance.
						if (!days.Contains(currentDay))
						{
							days.Add(currentDay);
						}
					}
					bar++;
				}
				int day = 1;
				// Starts at the second day, so bars of the first day stay zero.
				while (day < days.Count)
				{
					currentDay = days[day];
					previousDay = days[day - 1];
					double priceVolumeSum = 0.0;
					long volumeSum = 0L;
					int index = 1;
					while (index < barCount)
					{
						// The last counted bar is skipped and keeps zero.
						if (index + 1 != barCount)
						{
							if (this.FChartPeriod == 'D')
							{
								if (previousDay == DateTime.FromOADate((double)this.Bars[index].Id).Date)
								{
									volumeSum += this.Bars[index].Ticks;
									priceVolumeSum += (double)weightedPrices[index];
								}
								if (currentDay == DateTime.FromOADate((double)this.Bars[index].Id).Date)
								{
									// The sums grow as the scan moves forward, so a bar of the
									// current day receives the full previous-day total only when
									// every previous-day bar comes before it.
									this.Indicators[indicatorIndex].Styles[lineIndex].Widths[index] = (float)priceVolumeSum / (float)volumeSum;
								}
							}
							else
							{
								if (previousDay == this.BaseDate.AddSeconds((double)this.Bars[index].Id).Date)
								{
									volumeSum += this.Bars[index].Ticks;
									priceVolumeSum += (double)weightedPrices[index];
								}
								if (currentDay == this.BaseDate.AddSeconds((double)this.Bars[index].Id).Date)
								{
									this.Indicators[indicatorIndex].Styles[lineIndex].Widths[index] = (float)priceVolumeSum / (float)volumeSum;
								}
							}
						}
						index++;
					}
					day++;
				}
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Writes a running minimum of Latitude, but only for bars whose Id lies in (Length,
		/// MinBars]; bars outside that window stay zero.
		/// </summary>
		private void ComputeLowBand(int indicatorIndex, int lineIndex, float[] source, SensorSample[] bars)
		{
			int barCount = this.FNextRHSBarTick + 1;
			this.Indicators[indicatorIndex].Styles[lineIndex].Widths = new float[source.Length];
			float lowest = bars[0].Latitude;
			int bar = 0;
			while (bar < barCount)
			{
				if (bars[bar].Id > this.Series[indicatorIndex].Variant243G.Length && bars[bar].Id <= this.Series[indicatorIndex].Variant243G.MinBars)
				{
					this.Indicators[indicatorIndex].Styles[lineIndex].Widths[bar] = lowest;
					// While the running value still equals bars[0].Latitude, the bar's own
					// Latitude replaces it. This seeds the minimum at the first bar in the window.
					// For example, with Latitudes 5, 3, 4 in the window, the bars get 5, 3, 3.
					if (lowest == bars[0].Latitude)
					{
						this.Indicators[indicatorIndex].Styles[lineIndex].Widths[bar] = bars[bar].Latitude;
						lowest = bars[bar].Latitude;
					}
					if (bar != barCount - 1)
					{
						// Looks one bar ahead, so the next bar's written value already includes
						// its own Latitude.
						if (bars[bar + 1].Latitude < lowest)
						{
							lowest = bars[bar + 1].Latitude;
						}
					}
				}
				bar++;
			}
		}

		/// <summary>
		/// Mirror of ComputeLowBand using Longitude and a running maximum.
		/// </summary>
		private void ComputeHighBand(int indicatorIndex, int lineIndex, float[] source, SensorSample[] bars)
		{
			int barCount = this.FNextRHSBarTick + 1;
			this.Indicators[indicatorIndex].Styles[lineIndex].Widths = new float[source.Length];
			float highest = bars[0].Longitude;
			int bar = 0;
			while (bar < barCount)
			{
				if (bars[bar].Id > this.Series[indicatorIndex].Variant243G.Length && bars[bar].Id <= this.Series[indicatorIndex].Variant243G.MinBars)
				{
					this.Indicators[indicatorIndex].Styles[lineIndex].Widths[bar] = highest;
					if (highest == bars[0].Longitude)
					{
						this.Indicators[indicatorIndex].Styles[lineIndex].Widths[bar] = bars[bar].Longitude;
						highest = bars[bar].Longitude;
					}
					if (bar != barCount - 1)
					{
						if (bars[bar + 1].Longitude > highest)
						{
							highest = bars[bar + 1].Longitude;
						}
					}
				}
				bar++;
			}
		}

		/// <summary>
		/// Running total of source from the first bar whose Id exceeds Length, or from bar 0 if
		/// none does; source 2, 3, 4 gives 2, 5, 9.
		/// </summary>
		private void ComputeCumulativeSum(int indicatorIndex, int lineIndex, float[] source, SensorSample[] bars)
		{
			int start = 0;
			int barCount = this.FNextRHSBarTick + 1;
			this.Indicators[indicatorIndex].Styles[lineIndex].Widths = new float[source.Length];
			int bar = 0;
			while (bar < barCount)
			{
				if (bars[bar].Id > this.Series[indicatorIndex].Variant243G.Length)
				{
					start = bar;
					break;
				}
				bar++;
			}
			this.Indicators[indicatorIndex].Styles[lineIndex].Widths[start] = source[start];
			int index = start + 1;
			while (index < barCount)
			{
				this.Indicators[indicatorIndex].Styles[lineIndex].Widths[index] = this.Indicators[indicatorIndex].Styles[lineIndex].Widths[index - 1] + source[index];
				index++;
			}
		}

		/// <summary>
		/// Runs CalculateSMA twice on the same line: once over period, then over halfPeriod applied
		/// to a copy of the first result. For example, period 9 gives halfPeriod 5, and period 4
		/// gives round(2.5) = 2. Nothing happens when period exceeds FNextRHSBarTick.
		/// </summary>
		private void ComputeCenteredSma(int indicatorIndex, int lineIndex, int period, float[] source)
		{
			if (period <= this.FNextRHSBarTick)
			{
				float[] firstPass = new float[source.Length];
				int halfPeriod = (int)Math.Round((period + 1) / 2.0);
				this.CalculateSMA(indicatorIndex, lineIndex, period, 0, source);
				// The copy is needed because the second pass overwrites the same Widths it reads
				// from.
				Array.Copy(this.Indicators[indicatorIndex].Styles[lineIndex].Widths, firstPass, source.Length);
				this.CalculateSMA(indicatorIndex, lineIndex, halfPeriod, 0, firstPass);
			}
		}
	}
}
