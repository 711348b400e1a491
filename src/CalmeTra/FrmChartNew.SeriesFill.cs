/*
 * Builds per-bar signal arrays for chart indicators and stores them in an indicator style's Widths
 * array. Most methods follow the same order: allocate Widths, run a base calculation that writes
 * into Styles[styleIndex].Widths, copy that result with Array.Copy, then rewrite the same or the
 * next style's Widths as 0/1 flags, either inline or through MarkTrendReversals. The copy is
 * needed because the flag pass overwrites the array the calculation filled. FNextRHSBarTick limits
 * how many bars are processed and keeps several methods from running until enough bars exist.
 * FillZigZagSeries is a parabolic stop-and-reverse calculation over Bars, with Latitude used as
 * each bar's low and Longitude as its high.
 */
using System;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using ColorPickerUi;
using nsoftware.IPWorks;

namespace CalmeTra
{
	public partial class FrmChartNew : Form
	{
		/// <summary>
		/// Flags each bar whose price closes below the stop-and-reverse line: 1 means below and 0
		/// means at or above.
		/// </summary>
		private void FillStepSeries(int seriesIndex, int styleIndex, float[] highs, float[] lows, float[] prices)
		{
			this.Indicators[seriesIndex].Styles[styleIndex].Widths = new float[prices.Length];
			float[] sarValues = new float[prices.Length];
			this.CalculateSmaSeries(seriesIndex, this.Indicators[seriesIndex].Count, this.Series[seriesIndex].Variant243G.Length);
			// The SMA pass writes into the style slot at index Count. If that slot has no array,
			// nothing is computed and styleIndex keeps its freshly zeroed array.
			if (this.Indicators[seriesIndex].Styles[this.Indicators[seriesIndex].Count].Widths == null)
			{
				return;
			}
			this.CalculateAlignedSar(seriesIndex, styleIndex, this.Series[seriesIndex].Variant243G.Step, 0, highs, lows, prices);
			Array.Copy(this.Indicators[seriesIndex].Styles[styleIndex].Widths, sarValues, sarValues.Length);
			// Only bars up to the last processed tick and the last visible record are rewritten.
			// Later entries keep the raw SAR values that CalculateAlignedSar wrote.
			int count = Math.Min(this.FNextRHSBarTick + 1, this.LastVisibleRecord);
			for (int i = 0; i < count; i++)
			{
				this.Indicators[seriesIndex].Styles[styleIndex].Widths[i] = 0f;
				// For example, price 9.5 with SAR 10 gives 1, and price 10 with SAR 10 gives 0.
				if (prices[i] < sarValues[i])
				{
					this.Indicators[seriesIndex].Styles[styleIndex].Widths[i] = 1f;
				}
			}
		}

		private void FillAveragedSeries(int seriesIndex, int styleIndex, float[] highs, float[] lows, float[] prices)
		{
			this.Indicators[seriesIndex].Styles[styleIndex].Widths = new float[prices.Length];
			// This method fills two slots, styleIndex and styleIndex + 1, so the style list must
			// have an entry after styleIndex.
			this.Indicators[seriesIndex].Styles[styleIndex + 1].Widths = new float[prices.Length];
			float[] sarValues = new float[prices.Length];
			this.CalculateAtrAverage(seriesIndex, this.Indicators[seriesIndex].Count, this.Series[seriesIndex].Variant243G.Length, highs, lows, prices);
			if (this.Indicators[seriesIndex].Styles[this.Indicators[seriesIndex].Count].Widths == null)
			{
				return;
			}
			this.CalculateAlignedSar(seriesIndex, styleIndex, this.Series[seriesIndex].Variant243G.Step, 0, highs, lows, prices);
			Array.Copy(this.Indicators[seriesIndex].Styles[styleIndex].Widths, sarValues, sarValues.Length);
			this.MarkTrendReversals(prices, sarValues, seriesIndex, styleIndex);
		}

		private void FillThresholdSeries(int seriesIndex, int styleIndex, float[] prices)
		{
			// Nothing is written until the tick count reaches the ratio period, so the Widths
			// arrays keep whatever they held before.
			if (this.FNextRHSBarTick >= this.Series[seriesIndex].Variant243C.Period)
			{
				float[] ratios = new float[prices.Length];
				this.Indicators[seriesIndex].Styles[styleIndex + 1].Widths = new float[prices.Length];
				int count = this.FNextRHSBarTick + 1;
				this.ComputeRatioSeries(seriesIndex, styleIndex, prices);
				Array.Copy(this.Indicators[seriesIndex].Styles[styleIndex].Widths, ratios, ratios.Length);
				// The loop starts at 1 because each bar is compared with the one before it.
				for (int i = 1; i < count; i++)
				{
					this.Indicators[seriesIndex].Styles[styleIndex + 1].Widths[i] = 0f;
					this.Indicators[seriesIndex].Styles[styleIndex].Widths[i] = 0f;
					// Both comparisons are strict. With Single38 = 30, ratios 28 then 31 set the
					// upper flag, but 28 then 30 does not.
					if (ratios[i - 1] < this.Series[seriesIndex].Single38 && ratios[i] > this.Series[seriesIndex].Single38)
					{
						this.Indicators[seriesIndex].Styles[styleIndex + 1].Widths[i] = 1f;
					}
					// This is the mirror check, for a downward cross of Single42. It is written
					// into styleIndex, which replaces the ratio values copied above.
					if (ratios[i - 1] > this.Series[seriesIndex].Single42 && ratios[i] < this.Series[seriesIndex].Single42)
					{
						this.Indicators[seriesIndex].Styles[styleIndex].Widths[i] = 1f;
					}
				}
			}
		}

		private void FillPivotSeries(int seriesIndex, int styleIndex, float[] prices)
		{
			if (this.FNextRHSBarTick >= this.Series[seriesIndex].Variant243C.Period)
			{
				float[] ratios = new float[prices.Length];
				float[] averages = new float[prices.Length];
				this.Indicators[seriesIndex].Styles[styleIndex + 1].Widths = new float[prices.Length];
				this.ComputeRatioSeries(seriesIndex, styleIndex, prices);
				Array.Copy(this.Indicators[seriesIndex].Styles[styleIndex].Widths, ratios, ratios.Length);
				// The moving average overwrites styleIndex's Widths, so the ratios had to be
				// copied out first. Reversals are then judged between the ratio and its own
				// average.
				this.CalculateMovingAverage(seriesIndex, styleIndex, this.Series[seriesIndex].Variant243C.Period, this.Series[seriesIndex].Variant243C.AverageType, 0, ratios);
				Array.Copy(this.Indicators[seriesIndex].Styles[styleIndex].Widths, averages, averages.Length);
				this.MarkTrendReversals(ratios, averages, seriesIndex, styleIndex);
			}
		}

		private void FillEnvelopeSeries(int seriesIndex, int styleIndex, float[] prices)
		{
			if (this.FNextRHSBarTick >= this.Series[seriesIndex].Variant243B.FirstValue)
			{
				int bar = this.Series[seriesIndex].Variant243B.FirstValue;
				this.Indicators[seriesIndex].Styles[styleIndex].Widths = new float[prices.Length];
				this.Indicators[seriesIndex].Styles[styleIndex + 1].Widths = new float[prices.Length];
				while (bar < prices.Length)
				{
					float highest = 0f;
					float lowest = 0f;
					// The window covers the FirstValue bars before the current bar and excludes
					// the current bar. For example, with FirstValue 3, bar 3 looks at bars 0
					// through 2.
					for (int j = bar - this.Series[seriesIndex].Variant243B.FirstValue; j < bar; j++)
					{
						if (highest < prices[j])
						{
							highest = prices[j];
						}
						// Zero means "not set yet", so a zero price is replaced by the next price
						// instead of counting as the low. Because highest starts at 0, negative
						// prices never become the high.
						if (lowest > prices[j] || lowest == 0.0)
						{
							lowest = prices[j];
						}
					}
					// For example, window prices 5, 7, 6 give low 5 and high 7. A price of 8 then
					// sets the upper flag, and a price of 4 sets the lower flag.
					if (lowest > prices[bar])
					{
						this.Indicators[seriesIndex].Styles[styleIndex].Widths[bar] = 1f;
					}
					if (highest < prices[bar])
					{
						this.Indicators[seriesIndex].Styles[styleIndex + 1].Widths[bar] = 1f;
					}
					bar++;
				}
			}
		}

		/// <summary>
		/// Computes the SAR line, then marks where the bar highs (Longitude) cross it.
		/// </summary>
		private void FillSelectedSeries(int seriesIndex, int styleIndex, float[] highs, float[] lows)
		{
			if (this.FNextRHSBarTick >= 3)
			{
				float[] zigZag = new float[this.Bars.Length];
				this.Indicators[seriesIndex].Styles[styleIndex + 1].Widths = new float[highs.Length];
				this.FillZigZagSeries(seriesIndex, styleIndex, highs, lows);
				Array.Copy(this.Indicators[seriesIndex].Styles[styleIndex].Widths, zigZag, zigZag.Length);
				// MarkTrendReversals gets each bar's Longitude instead of the highs parameter, so
				// both series it compares come from Bars.
				float[] barValues = (from bar in this.Bars
				select bar.Longitude).ToArray<float>();
				this.MarkTrendReversals(barValues, zigZag, seriesIndex, styleIndex);
			}
		}

		private void FillZigZagSeries(int seriesIndex, int styleIndex, float[] highs, float[] lows)
		{
			try
			{
				if (this.FNextRHSBarTick >= 3)
				{
					this.Indicators[seriesIndex].Styles[styleIndex].Widths = new float[highs.Length];
					// The first pass scans from bar 1 until a bar's high and low both rise (long)
					// or both fall (short) against the previous bar. Along the way it records the
					// extreme high and low.
					int bar = 1;
					bool isLong = true;
					float step = this.Series[seriesIndex].Variant243G.Step;
					float highest = -10000000f;
					float lowest = 10000000f;
					float extreme;
					while (bar < this.FNextRHSBarTick + 1)
					{
						float low = this.Bars[bar].Latitude;
						float high = this.Bars[bar].Longitude;
						if (lowest > low)
						{
							lowest = low;
						}
						if (highest < high)
						{
							highest = high;
						}
						if (high > this.Bars[bar - 1].Longitude && low > this.Bars[bar - 1].Latitude)
						{
							break;
						}
						if (high < this.Bars[bar - 1].Longitude && low < this.Bars[bar - 1].Latitude)
						{
							isLong = false;
							break;
						}
						bar++;
					}
					// Entries before the starting bar are left untouched, and only the stretch up
					// to the last processed tick is cleared.
					for (int i = bar; i < this.FNextRHSBarTick + 1; i++)
					{
						this.Indicators[seriesIndex].Styles[styleIndex].Widths[i] = 0f;
					}
					// Seeding: a long trend starts the SAR at the prior bar's low, with the
					// current high as the extreme. A short trend starts it at the prior bar's
					// high, with the current low as the extreme.
					if (isLong)
					{
						this.Indicators[seriesIndex].Styles[styleIndex].Widths[bar] = this.Bars[bar - 1].Latitude;
						extreme = this.Bars[bar].Longitude;
					}
					else
					{
						this.Indicators[seriesIndex].Styles[styleIndex].Widths[bar] = this.Bars[bar - 1].Longitude;
						extreme = this.Bars[bar].Latitude;
					}
					bar++;
					while (bar < this.FNextRHSBarTick + 1)
					{
						float low = this.Bars[bar].Latitude;
						float high = this.Bars[bar].Longitude;
						float previous = this.Indicators[seriesIndex].Styles[styleIndex].Widths[bar - 1];
						// If price pierces the previous SAR, the trend flips at once. The new SAR
						// is the opposite extreme recorded since the last flip, and the
						// acceleration returns to its base Step.
						if (isLong && low < previous)
						{
							step = this.Series[seriesIndex].Variant243G.Step;
							isLong = false;
							extreme = low;
							lowest = low;
							this.Indicators[seriesIndex].Styles[styleIndex].Widths[bar] = highest;
							bar++;
						}
						else if (!isLong && high > previous)
						{
							step = this.Series[seriesIndex].Variant243G.Step;
							isLong = true;
							extreme = high;
							highest = high;
							this.Indicators[seriesIndex].Styles[styleIndex].Widths[bar] = lowest;
							bar++;
						}
						else
						{
							// The SAR moves toward the extreme by the current step. For example,
							// previous 10, extreme 12 and step 0.02 give 10.04.
							float sar = previous + step * (extreme - previous);
							if (isLong)
							{
								// The step grows by Step only on a new extreme and never beyond
								// Multiplier. The value just computed still uses the old step.
								if (extreme < high && step + this.Series[seriesIndex].Variant243G.Step <= this.Series[seriesIndex].Variant243G.Multiplier)
								{
									step += this.Series[seriesIndex].Variant243G.Step;
								}
								if (high < this.Bars[bar - 1].Longitude && bar == 0)
								{
									sar = previous;
								}
								// In a long trend the SAR may not rise above either of the two
								// previous lows. Reading bar - 2 is possible because this loop
								// starts at bar 2 or later.
								if (sar > this.Bars[bar - 1].Latitude)
								{
									sar = this.Bars[bar - 1].Latitude;
								}
								if (sar > this.Bars[bar - 2].Latitude)
								{
									sar = this.Bars[bar - 2].Latitude;
								}
								// If the clamped SAR lies above this bar's low, the trend reverses
								// just as it does on a direct pierce.
								if (sar > low)
								{
									step = this.Series[seriesIndex].Variant243G.Step;
									isLong = false;
									extreme = low;
									lowest = low;
									this.Indicators[seriesIndex].Styles[styleIndex].Widths[bar] = highest;
									bar++;
									continue;
								}
								if (extreme < high)
								{
									highest = high;
									extreme = high;
								}
							}
							else
							{
								if (extreme > low && step + this.Series[seriesIndex].Variant243G.Step <= this.Series[seriesIndex].Variant243G.Multiplier)
								{
									step += this.Series[seriesIndex].Variant243G.Step;
								}
								if (low < this.Bars[bar - 1].Latitude && bar == 0)
								{
									sar = previous;
								}
								// In a short trend the SAR may not fall below either of the two
								// previous highs.
								if (sar < this.Bars[bar - 1].Longitude)
								{
									sar = this.Bars[bar - 1].Longitude;
								}
								if (sar < this.Bars[bar - 2].Longitude)
								{
									sar = this.Bars[bar - 2].Longitude;
								}
								if (sar < high)
								{
									step = this.Series[seriesIndex].Variant243G.Step;
									isLong = true;
									extreme = high;
									highest = high;
									this.Indicators[seriesIndex].Styles[styleIndex].Widths[bar] = lowest;
									bar++;
									continue;
								}
								if (extreme > low)
								{
									lowest = low;
									extreme = low;
								}
							}
							// No reversal happened, so the clamped SAR becomes this bar's value
							// and the next bar uses it as previous.
							this.Indicators[seriesIndex].Styles[styleIndex].Widths[bar] = sar;
							bar++;
						}
					}
				}
			}
			catch (Exception ex)
			{
				// Any exception is logged and not rethrown, so Widths stays as far as it was
				// filled.
				ErrorLogger.LogError(ex);
			}
		}
	}
}
