/*
 * Builds per-bar indicator values for a chart series: reversal columns from highs and lows, arrays
 * shifted one bar left or right, bars merged into coarser periods, and signal bars where a
 * condition holds for a run, where two arrays cross, or where an array crosses Variant243F.Level.
 * Each producer first replaces Indicators[seriesIndex].Styles[styleIndex].Widths with a new zeroed
 * array, then fills it, so earlier values for that style are discarded. Loop bounds come from
 * FNextRHSBarTick and, for some, LastVisibleRecord. ConfigureSeries is the step that sets colours
 * and label, can update the channel range from Widths, and enables the indicator.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace CalmeTra
{
	public partial class FrmChartNew : Form
	{
		/// <summary>
		/// A new column starts when the count of new highs or new lows since the current column
		/// start reaches Variant243G.Length. The count grows only when a bar sets a new extreme,
		/// not on every bar. Example with length 3, highs 10, 11, 12, 13 and no lower lows: the
		/// count reaches 3 at bar 3, so risingColumn[0] is cleared and risingColumn[3] = 13.
		/// </summary>
		private void ComputePointFigureColumns(int seriesIndex, int styleIndex, float[] highs, float[] lows)
		{
			int risingCount = 0;
			int fallingCount = 0;
			float[] lowMarks = new float[highs.Length];
			float[] highMarks = new float[highs.Length];
			float[] fallingColumn = new float[highs.Length];
			float[] risingColumn = new float[highs.Length];
			float[] direction = new float[highs.Length];
			this.Indicators[seriesIndex].Styles[styleIndex].Widths = new float[highs.Length];
			float highest;
			float lowest;
			int columnStart;
			bool extendColumns = false;
			// Bars 0 through FNextRHSBarTick are processed, so highs and lows need at least that
			// many elements.
			int count = this.FNextRHSBarTick + 1;
			lowMarks[0] = lows[0];
			fallingColumn[0] = lows[0];
			highest = highs[0];
			lowest = lows[0];
			columnStart = 0;
			direction[0] = 0f;
			try
			{
				for (int i = 1; i < count; i++)
				{
					if (highs[i] > highest)
					{
						risingCount++;
						highest = highs[i];
						highMarks[i] = highest;
					}
					if (lows[i] < lowest)
					{
						fallingCount++;
						lowest = lows[i];
						lowMarks[i] = lowest;
					}
					// The direction carries forward from the previous bar. The starting value 0 is
					// not -1, so the first bars go through the rising branch.
					direction[i] = direction[i - 1];
					bool flag = (direction[i - 1] == -1.0);
					if (flag)
					{
						// A further move in the current direction clears the marker at the old
						// column start, so only the newest start of a column keeps its value.
						if (fallingCount == this.Series[seriesIndex].Variant243G.Length)
						{
							if (columnStart != count)
							{
								fallingColumn[columnStart] = 0f;
							}
							columnStart = i;
							highest = highs[i];
							lowest = lows[i];
							risingCount = 0;
							fallingCount = 0;
							fallingColumn[i] = lows[i];
							highMarks[i] = highest;
						}
						else if (risingCount == this.Series[seriesIndex].Variant243G.Length)
						{
							columnStart = i;
							highest = highs[i];
							lowest = lows[i];
							direction[i] = 1f;
							risingCount = 0;
							fallingCount = 0;
							risingColumn[i] = highs[i];
							lowMarks[i] = lowest;
						}
						else if (lows[i] == lowest && extendColumns)
						{
							fallingColumn[columnStart] = 0f;
							columnStart = i;
							fallingColumn[i] = lows[i];
						}
					}
					else
					{
						if (risingCount == this.Series[seriesIndex].Variant243G.Length)
						{
							if (columnStart != count)
							{
								risingColumn[columnStart] = 0f;
							}
							columnStart = i;
							highest = highs[i];
							lowest = lows[i];
							risingCount = 0;
							fallingCount = 0;
							risingColumn[i] = highs[i];
							highMarks[i] = highest;
							lowMarks[i] = lowest;
						}
						else if (fallingCount == this.Series[seriesIndex].Variant243G.Length)
						{
							columnStart = i;
							highest = highs[i];
							lowest = lows[i];
							direction[i] = -1f;
							risingCount = 0;
							fallingCount = 0;
							fallingColumn[i] = lows[i];
							highMarks[i] = highest;
							lowMarks[i] = lowest;
						}
						else if (this.Bars[i].Longitude == highest && extendColumns)
						{
							risingColumn[columnStart] = 0f;
							columnStart = i;
							risingColumn[i] = highs[i];
						}
					}
				}
			}
			catch (Exception)
			{
			}
			// When a bar holds both markers, the falling value wins. Bars with neither marker stay
			// 0 in Widths.
			for (int j = 0; j < count; j++)
			{
				if (fallingColumn[j] != 0.0)
				{
					this.Indicators[seriesIndex].Styles[styleIndex].Widths[j] = fallingColumn[j];
				}
				else if (risingColumn[j] != 0.0)
				{
					this.Indicators[seriesIndex].Styles[styleIndex].Widths[j] = risingColumn[j];
				}
			}
		}

		/// <summary>
		/// Moves each value one bar earlier. Example with source {5, 6, 7} and FNextRHSBarTick 2:
		/// Widths becomes {6, 7, 0}.
		/// </summary>
		private void ShiftValuesLeft(int seriesIndex, int styleIndex, float[] source)
		{
			this.Indicators[seriesIndex].Styles[styleIndex].Widths = new float[source.Length];
			try
			{
				for (int i = this.FNextRHSBarTick - 1; i >= 0; i--)
				{
					this.Indicators[seriesIndex].Styles[styleIndex].Widths[i] = source[i + 1];
				}
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Moves values one bar later, keeps source[0] at index 0, then fills zeros forward.
		/// </summary>
		private void ShiftValuesRight(int seriesIndex, int styleIndex, float[] source)
		{
			this.Indicators[seriesIndex].Styles[styleIndex].Widths = new float[source.Length];
			int count = this.FNextRHSBarTick + 1;
			this.Indicators[seriesIndex].Styles[styleIndex].Widths[0] = source[0];
			for (int i = 1; i < count; i++)
			{
				this.Indicators[seriesIndex].Styles[styleIndex].Widths[i] = source[i - 1];
			}
			// The fill runs in ascending order, so a run of zeros takes the last nonzero value
			// before it. Example: a shifted {5, 5, 0, 7} becomes {5, 5, 5, 7}.
			for (int i = 1; i < count; i++)
			{
				bool flag = (this.Indicators[seriesIndex].Styles[styleIndex].Widths[i] == 0f);
				if (flag)
				{
					this.Indicators[seriesIndex].Styles[styleIndex].Widths[i] = this.Indicators[seriesIndex].Styles[styleIndex].Widths[i - 1];
				}
			}
		}

		/// <summary>
		/// Walks from the last bar backward. Each group of consecutive bars that share a
		/// GetPeriodKey becomes one bar at the index of the group's latest bar. That bar has the
		/// maximum Longitude, the minimum Latitude and the summed Ticks, with Altitude ending as
		/// the earliest bar's value. Indexes inside a group are left at their default values.
		/// </summary>
		private float[] ResampleBars(int periodType, float interval, ColorPickerUi.SensorSample[] bars, int seriesIndex)
		{
			char period = 'D';
			int bucket = 0;
			int lastBucket = 0;
			ColorPickerUi.SensorSample[] resampled = new ColorPickerUi.SensorSample[bars.Length];
			// Any periodType outside 0 to 6 keeps the default 'D'.
			switch (periodType)
			{
			case 0:
				period = 'I';
				break;
			case 1:
				period = 'D';
				break;
			case 2:
				period = 'W';
				break;
			case 3:
				period = 'M';
				break;
			case 4:
				period = 'Q';
				break;
			case 5:
				period = 'Y';
				break;
			case 6:
				period = 'E';
				break;
			}
			int source = bars.Length - 1;
			try
			{
				int target = bars.Length - 1;
				while (target > 0)
				{
					if (source < 0)
					{
						break;
					}
					if (period == 'I')
					{
						// Example: Id 125 with interval 30 gives bucket 4. A bar is copied only
						// when its bucket differs from the last one seen. lastBucket starts at 0,
						// so trailing bars in bucket 0 are not copied.
						bucket = bars[source].Id / Convert.ToInt32(interval);
						if (bucket != lastBucket)
						{
							lastBucket = bucket;
							resampled[target].Altitude = bars[source].Altitude;
							resampled[target].Heading = bars[source].Heading;
							resampled[target].Longitude = bars[source].Longitude;
							resampled[target].Latitude = bars[source].Latitude;
						}
						source--;
					}
					else
					{
						int periodKey = this.GetPeriodKey((ushort)bars[source].Id, period);
						int nextKey = periodKey;
						resampled[target].Id = bars[source].Id;
						resampled[target].Heading = bars[source].Heading;
						resampled[target].Longitude = bars[source].Longitude;
						resampled[target].Latitude = bars[source].Latitude;
						resampled[target].Ticks = 0L;
						// Each step moves source down one bar while the key stays equal. Example:
						// bars 4 and 3 with key 8, then bar 2 with key 7, merge into index 4, and
						// the next group starts at index 2.
						do
						{
							resampled[target].Altitude = bars[source].Altitude;
							if (bars[source].Longitude > resampled[target].Longitude)
							{
								resampled[target].Longitude = bars[source].Longitude;
							}
							if (bars[source].Latitude < resampled[target].Latitude)
							{
								resampled[target].Latitude = bars[source].Latitude;
							}
							resampled[target].Ticks = resampled[target].Ticks + bars[source].Ticks;
							source--;
							if (source >= 0)
							{
								nextKey = this.GetPeriodKey((ushort)bars[source].Id, period);
							}
						}
						while (source >= 0 && nextKey == periodKey);
						if (source < 0)
						{
							break;
						}
					}
					// target follows source, so the next merged bar is stored at the index of its
					// own latest bar.
					target = source;
				}
			}
			catch (Exception ex)
			{
				ColorPickerUi.ErrorLogger.LogError(ex);
			}
			// The loop stops before index 0, so index 0 takes the first input bar directly.
			resampled[0] = bars[0];
			float[][] result = this.BuildBarSeries(seriesIndex, -1, resampled);
			return result[0];
		}

		/// <summary>
		/// The range update runs only when updateRange is true and Widths exists. Count grows by
		/// one on every call.
		/// </summary>
		private void ConfigureSeries(int seriesIndex, int styleIndex, string name, System.Drawing.Color risingColor, System.Drawing.Color downColor, bool updateRange)
		{
			this.Indicators[seriesIndex].Styles[styleIndex].ForeColor = risingColor;
			this.Indicators[seriesIndex].Styles[styleIndex].BackColor = downColor;
			this.Indicators[seriesIndex].Styles[styleIndex].Label = name;
			bool flag = !updateRange || (this.Indicators[seriesIndex].Styles[styleIndex].Widths == null);
			if (!flag)
			{
				this.UpdateChannelRange(this.Indicators[seriesIndex].Styles[styleIndex].Widths, this.Series[seriesIndex].Byte8);
			}
			this.Indicators[seriesIndex].Count = this.Indicators[seriesIndex].Count + 1;
			this.Indicators[seriesIndex].IsEnabled = true;
		}

		/// <summary>
		/// run starts at -1, so at the very start the (runLength+1)th consecutive bar above
		/// threshold is the first one marked. After a reset, run starts at 0, so the runLength-th
		/// bar is marked. Example with runLength 2 after a bar at or below threshold: the second
		/// bar above threshold is marked, and so is each further one. A runLength of 0 leaves
		/// Widths all zero.
		/// </summary>
		private void MarkConsecutiveRuns(int seriesIndex, int styleIndex, float threshold, int runLength, int reserved, float[] source)
		{
			int run = -1;
			int count = this.FNextRHSBarTick + 1;
			this.Indicators[seriesIndex].Styles[styleIndex].Widths = new float[this.Bars.Length];
			if (runLength != 0)
			{
				for (int i = 0; i < count; i++)
				{
					this.Indicators[seriesIndex].Styles[styleIndex].Widths[i] = 0f;
					if (source[i] > threshold)
					{
						run++;
					}
					else
					{
						run = 0;
					}
					if (run >= runLength)
					{
						this.CopySeriesValues(seriesIndex, styleIndex, i);
					}
				}
			}
		}

		private void MarkBreakoutSignals(int seriesIndex, int styleIndex, float barCount, int reserved, float[] first, float[] second)
		{
			// barCount is truncated, so 2.7 requires a run of 2.
			int required = (int)barCount;
			int run = -1;
			int last = Math.Min(this.FNextRHSBarTick, this.LastVisibleRecord);
			this.Indicators[seriesIndex].Styles[styleIndex].Widths = new float[this.Bars.Length];
			if (barCount != 0f)
			{
				for (int i = 0; i <= last; i++)
				{
					// A bar counts only when first exceeds second and neither value is exactly 0.
					bool flag = first[i] > second[i] && first[i] != 0f && second[i] != 0f;
					if (flag)
					{
						run++;
					}
					else
					{
						run = 0;
					}
					if (run >= required)
					{
						this.CopySeriesValues(seriesIndex, styleIndex, i);
					}
				}
			}
		}

		/// <summary>
		/// Marks bars where first moves from above second to below it. The end bound is exclusive:
		/// the smaller of FNextRHSBarTick + 1 and LastVisibleRecord.
		/// </summary>
		private void MarkCrossings(int seriesIndex, int styleIndex, float[] first, float[] second)
		{
			int count = Math.Min(this.FNextRHSBarTick + 1, this.LastVisibleRecord);
			this.Indicators[seriesIndex].Styles[styleIndex].Widths = new float[this.Bars.Length];
			this.Indicators[seriesIndex].Styles[styleIndex].Widths[0] = 0f;
			for (int i = 1; i < count; i++)
			{
				this.Indicators[seriesIndex].Styles[styleIndex].Widths[i] = 0f;
				// NaN values are replaced with 0 in the caller's arrays, so the inputs are
				// changed.
				if (float.IsNaN(first[i]))
				{
					first[i] = 0f;
				}
				if (float.IsNaN(second[i]))
				{
					second[i] = 0f;
				}
				bool flag = (first[i] < second[i] && first[i - 1] > second[i - 1]);
				if (flag)
				{
					this.CopySeriesValues(seriesIndex, styleIndex, i);
				}
			}
		}

		/// <summary>
		/// Mirror of MarkCrossings: marks bars where first moves from below second to above it, up
		/// to FNextRHSBarTick.
		/// </summary>
		private void MarkReverseCrossings(int seriesIndex, int styleIndex, float[] first, float[] second)
		{
			int count = this.FNextRHSBarTick + 1;
			this.Indicators[seriesIndex].Styles[styleIndex].Widths = new float[this.Bars.Length];
			for (int i = 1; i < count; i++)
			{
				if (float.IsNaN(first[i]))
				{
					first[i] = 0f;
				}
				if (float.IsNaN(second[i]))
				{
					second[i] = 0f;
				}
				bool flag = (first[i] > second[i] && first[i - 1] < second[i - 1]);
				if (flag)
				{
					this.CopySeriesValues(seriesIndex, styleIndex, i);
				}
			}
		}

		/// <summary>
		/// Marks bars where source rises from at or below Variant243F.Level to above it. Example
		/// with level 50: 49 to 51 is marked, 50 to 50 is not. source must be at least as long as
		/// bars.
		/// </summary>
		private void MarkUpwardBoxCrossings(int seriesIndex, int styleIndex, float[] source, ColorPickerUi.SensorSample[] bars)
		{
			this.Indicators[seriesIndex].Styles[styleIndex].Widths = new float[source.Length];
			for (int i = 1; i < bars.Length; i++)
			{
				if (float.IsNaN(source[i]))
				{
					source[i] = 0f;
				}
				bool flag = (source[i - 1] <= this.Series[seriesIndex].Variant243F.Level && source[i] > this.Series[seriesIndex].Variant243F.Level);
				if (flag)
				{
					this.CopySeriesValues(seriesIndex, styleIndex, i);
				}
			}
		}

		/// <summary>
		/// Marks bars where source falls from at or above Variant243F.Level to below it. NaN values
		/// are replaced with 0 in place.
		/// </summary>
		private void MarkDownwardBoxCrossings(int seriesIndex, int styleIndex, float[] source, ColorPickerUi.SensorSample[] bars)
		{
			this.Indicators[seriesIndex].Styles[styleIndex].Widths = new float[source.Length];
			for (int i = 1; i < bars.Length; i++)
			{
				if (float.IsNaN(source[i]))
				{
					source[i] = 0f;
				}
				bool flag = (source[i - 1] >= this.Series[seriesIndex].Variant243F.Level && source[i] < this.Series[seriesIndex].Variant243F.Level);
				if (flag)
				{
					this.CopySeriesValues(seriesIndex, styleIndex, i);
				}
			}
		}
	}
}
