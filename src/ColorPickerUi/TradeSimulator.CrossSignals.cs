/*
 * Per-bar helpers for a trade simulator that take parallel arrays indexed by bar and return a new
 * array of the same length, with 0 meaning "no value". They cover session VWAP, typical price,
 * trailing stops, run-length holds, multi-series signal masks, threshold and crossover selectors,
 * shifted averages and trend-following channel bands. Most selectors copy `values[i]` into the
 * result only on bars where a condition holds. Several methods overwrite NaN entries of the
 * caller's input arrays with 0. ComputeChannelBands builds on ComputeSmoothedPrice, which feeds
 * CalculateRangeDifference into ComputeMovingAverage.
 */
using System;

namespace ColorPickerUi
{
    internal partial class TradeSimulator
    {
        #region ConvOfMoveAvTOW
        /// <summary>
        /// Times are seconds since 1980-01-01, and `time[bar] / 86400` is the day number matched
        /// against `days`. For each day it scans every bar and tracks that day's running low. It
        /// writes the low only on bars that set a new low and whose time of day is at or after the
        /// reference time of day. The date part of `referenceTime` is ignored. Example with a 10:00
        /// reference and bars at 09:00=5, 10:30=6 and 11:00=4: the result is 0, 0, 4, because the
        /// 09:00 low blocks the 10:30 bar.
        /// </summary>
        internal static float[] SampleAtTimeOfDay(int referenceTime,
            float[] price,
            int[] time,
            int[] days)
        {
            TimeSpan referenceTimeOfDay, barTimeOfDay;
            DateTime epoch = new DateTime(1980, 1, 1, 0, 0, 0);
            referenceTimeOfDay = epoch.AddSeconds(referenceTime).TimeOfDay;
            float[] result = new float[price.Length];
            float lowest;
            for (int dayIndex = 0; dayIndex < days.Length; dayIndex++)
            {
                lowest = 0;
                for (int bar = 0; bar < price.Length; bar++)
                {
                    if (time[bar] / 86400 == days[dayIndex])
                    {
                        // `lowest` is reset to 0 for each day, so the first bar of a day always
                        // starts the running low. The low is updated even when the bar is before
                        // the reference time, so an early low still suppresses later, higher bars.
                        if (lowest <= 0 || lowest > price[bar])
                        {
                            barTimeOfDay = epoch.AddSeconds(time[bar]).TimeOfDay;
                            lowest = price[bar];
                            if (!(barTimeOfDay < referenceTimeOfDay))
                                result[bar] = lowest;
                        }
                    }
                }
            }
            return result;
        }
        #endregion
        #region ConvOfMoveAv2
        /// <summary>
        /// Typical price is (high + low + 2·close) / 4, weighted by volume and accumulated within a
        /// session. The sums restart whenever IsDifferentDay reports a change between consecutive
        /// bar times. Only `vwap` is returned. `result` is never filled.
        /// </summary>
        internal static float[]
            ComputeSessionVwap(float[] high,
            float[] low,
            float[] close,
            long[] volume,
            int[] time)
        {
            float[] result;
            float[] weightedPrice;
            float[] vwap;
            long cumulativeVolume = 0;
            double cumulativeValue = 0;
            weightedPrice = new float[high.Length];
            result = new float[high.Length];
            vwap = new float[high.Length];

            int length = high.Length;
            // Bar 0 is seeded here because the loop skips bar 0 after computing its weighted
            // price, so bar 0 never reaches the accumulation branches.
            vwap[0] = (high[0] + low[0] + close[0] + close[0]) / 4f;
            cumulativeVolume = volume[0];
            cumulativeValue = vwap[0] * cumulativeVolume;

            for (int i = 0; i < length; i++)
            {
                weightedPrice[i] = (high[i] + low[i] +
  close[i] + close[i]) / 4f * volume[i];
                if (i == 0) continue;
                // On a new day the sums restart from this bar alone. For that bar, VWAP equals its
                // own typical price: for example, high 11, low 9 and close 10 give 40 / 4 = 10.
                if (IsDifferentDay(time[i - 1], time[i]))
                {
                    cumulativeVolume = volume[i];
                    cumulativeValue = weightedPrice[i];
                    vwap[i] = (float)cumulativeValue / (float)cumulativeVolume;
                }
                else
                {
                    cumulativeVolume += volume[i];
                    cumulativeValue += weightedPrice[i];
                    vwap[i] = (float)cumulativeValue / (float)cumulativeVolume;
                }
            }
            return vwap;
        }
        #endregion

        #region ConvOfMoveAv1Value
        /// <summary>
        /// Close is counted twice, so for high 12, low 8 and close 11 the result is (12 + 8 + 22) /
        /// 4 = 10.5.
        /// </summary>
        internal static float[] ComputeTypicalPrice(float[] high,float[] low,float[] close)
        {
            float[] result = new float[high.Length];
            for (int length = high.Length, i = 0; i < length; i++)
            {
                result[i] = (high[i] + low[i] +
   close[i] + close[i]) / 4f;
            }
            return result;
        }
        #endregion

        #region CumProfOfBor
        /// <summary>
        /// Bar-by-bar stop levels. A long signal (1) sets a stop below the entry, a short signal
        /// sets one above it, and on other bars the stop of the last opened side trails the trail
        /// price. The percentage is `stopFactor * stopPercent[i]`. Example: entry 100, factor 2 and
        /// 1.5% give 3%, so the long stop is 97.
        /// </summary>
        internal static float[] ApplyTrailingStop
          (float stopFactor, float[] longSignals, float[] shortSignals, float[] entryPrice, float[] longTrailPrice,float[] shortTrailPrice,float[] stopPercent)
        {
            float[] stops;
            bool isLong = false;
            bool isShort = false;
            int count = stopPercent.Length;
            float longStop = 0;
            float shortStop = 0;
            float percent;
            stops = new float[stopPercent.Length];
            for (int i = 0; i < stopPercent.Length; i++)
            {
                // A NaN or zero percent leaves `stops[i]` at 0 and keeps the long/short state and
                // last stop unchanged. The NaN is also written back into the caller's array as 0.
                if (float.IsNaN(stopPercent[i]) || stopPercent[i] == 0) stopPercent[i] = 0;
                else
                {
                    if (longSignals[i] == 1)
                    {
                        isLong = true;
                        isShort = false;
                        percent = stopFactor * stopPercent[i];
                        longStop = entryPrice[i] - (entryPrice[i] * percent / 100);
                        stops[i] = longStop;
                    }
                    else
                        if (shortSignals[i] == 1)
                        {
                            isLong = false;
                            isShort = true;
                            percent = stopFactor * stopPercent[i];
                            shortStop = entryPrice[i] + (entryPrice[i] * percent / 100);
                            stops[i] = shortStop;
                        }
                        else
                            if (isLong)
                            {
                                percent = stopFactor * stopPercent[i];
                                float trailedLong = longTrailPrice[i] - (longTrailPrice[i] * percent / 100);
                                // A long stop only ratchets upward. With a 3% trail, a trail price
                                // of 105 gives 101.85, but a trail price of 98 gives 95.06, which
                                // is held at the previous 97.
                                if (trailedLong < longStop) trailedLong = longStop;
                                stops[i] = trailedLong;
                                longStop = trailedLong;
                            }
                            else
                                if (isShort)
                                {
                                    percent = stopFactor * stopPercent[i];
                                    float trailedShort = shortTrailPrice[i] + (shortTrailPrice[i] * percent / 100);
                                    // A short stop only ratchets downward, mirroring the long
                                    // case.
                                    if (trailedShort > shortStop) trailedShort = shortStop;
                                    stops[i] = trailedShort;
                                    shortStop = trailedShort;
                                }
                }
            }
            return stops;
        }
        #endregion

        #region ConvOfBarWisRejecOsc
        /// <summary>
        /// Counts consecutive bars where `first` exceeds `second` and both are nonzero. `values[i]`
        /// is emitted once the count reaches `minimumBars`. `mode` is not read. A zero
        /// `minimumBars` returns null. The counter starts at -1 but resets to 0. With `minimumBars`
        /// 2, a run from bar 0 emits on its third bar, while a run after a failing bar emits on its
        /// second bar.
        /// </summary>
        internal static float[] HoldAfterRise(float minimumBars, int mode, float[] first, float[] second, float[] values)
        {
            float[] result;
            int barsRequired = (int)minimumBars;
            int runLength = -1;
            // Iteration stops at the shortest input. The result is sized by `first`, so any extra
            // tail stays 0.
            int count = Math.Min(Math.Min(first.Length, second.Length), values.Length);
            result = new float[first.Length];
            if (minimumBars == 0) return null;
            for (int i = 0; i < count; i++)
            {
                if (first[i] > second[i] && first[i] != 0 && second[i] != 0)
                    runLength++;
                else runLength = 0;
                if (barsRequired <= runLength)
                {
                    result[i] = values[i];
                }
            }
            return result;
        }
        /// <summary>
        /// Returns two rows. A bar passes when every adjacent pair of the first `seriesCount`
        /// series is positive, which means all of those series are positive at that bar. With a
        /// `seriesCount` below 2 the inner loop never runs and no bar passes. A passing bar marks
        /// itself and the next `span - 1` bars, clipped at the end of the series.
        /// </summary>
        internal static float[][] BuildSignalMatrix(float[][] signals, int seriesCount, int span, byte direction)
        {
            int seriesIndex;
            bool allPositive;
            int offset = 0;
            float[][] result = new float[2][];
            result[offset] = new float[signals[0].Length];
            result[offset + 1] = new float[signals[0].Length];
            int length = signals[0].Length;

            for (int i = 0; i < length; i++)
            {
                allPositive = false;
                for (seriesIndex = 0; seriesIndex < seriesCount - 1; seriesIndex++)
                {
                    if (signals[seriesIndex][i] > 0 && signals[seriesIndex + 1][i] > 0)
                        allPositive = true;
                    else
                    {
                        allPositive = false;
                        break;
                    }
                }
                if (allPositive)
                    for (int j = i; j < i + span && j < length; j++)
                    {
                        // `direction` 1 sets row 1 to 1 and row 0 to 0. Any other value does the
                        // reverse. Overlapping windows simply overwrite each other with the same
                        // pattern.
                        if (direction == 1)
                        {
                            result[offset][j] = 0f;
                            result[offset + 1][j] = 1;
                        }
                        else
                        {
                            result[offset][j] = 1;
                            result[offset + 1][j] = 0;
                        }

                    }
            }
            return result;
        }
        /// <summary>
        /// Starts at bar 1. A bar passes when each adjacent pair of series has at least one
        /// positive member. For series A, B and C, only B being positive passes, but only A being
        /// positive fails on the B/C pair. A passing bar sets 1 on it and the following `span - 1`
        /// bars. `direction` is not read.
        /// </summary>
        internal static float[] MarkSignalRuns(float[][] signals, int seriesCount, int span, byte direction)
        {
            int seriesIndex;
            bool anyPositive;
            float[] result = new float[signals[0].Length];
            int length = signals[0].Length;
            for (int i = 1; i < length; i++)
            {
                anyPositive = false;
                for (seriesIndex = 0; seriesIndex < seriesCount - 1; seriesIndex++)
                {
                    if (signals[seriesIndex][i] > 0 || signals[seriesIndex + 1][i] > 0)
                        anyPositive = true;
                    else
                    {
                        anyPositive = false;
                        break;
                    }
                }
                if (anyPositive)
                    for (int j = i; j < i + span && j < length; j++)
                    {
                        result[j] = 1f;
                    }
            }
            return result;
        }
        /// <summary>
        /// Mirror of HoldAfterRise with the comparison reversed: it counts bars where `first` is
        /// below `second`, with the same counter start, reset and null return on zero.
        /// </summary>
        internal static float[] HoldAfterFall(float minimumBars, int mode, float[] first, float[] second, float[] values)
        {
            float[] result;
            int barsRequired = (int)minimumBars;
            int runLength = -1;
            int count = Math.Min(Math.Min(first.Length, second.Length), values.Length);
            result = new float[first.Length];
            if (minimumBars == 0) return null;
            for (int i = 0; i < count; i++)
            {

                if (first[i] < second[i] && first[i] != 0 && second[i] != 0)
                    runLength++;
                else runLength = 0;
                if (barsRequired <= runLength)
                {
                    result[i] = values[i];
                }
            }
            return result;
        }
        #endregion

        #region Scenarios
        /// <summary>
        /// Comparison codes 0 to 5 select &gt;, &gt;=, &lt;, &lt;=, != and == against the
        /// threshold. Any other code returns all zeros. The length comes from `values`, so `source`
        /// must be at least as long.
        /// </summary>
        internal static float[] FilterByComparison(int comparison, float threshold, float[] source, float[] values)
        {
            float[] result;
            int length = values.Length;
            result = new float[values.Length];
            for (int i = 0; i < length; i++)
            {
                switch (comparison)
                {
                    case 0:
                        if (source[i] > threshold) result[i] = values[i]; break;
                    case 1:
                        if (source[i] >= threshold) result[i] = values[i]; break;
                    case 2:
                        if (source[i] < threshold) result[i] = values[i]; break;
                    case 3:
                        if (source[i] <= threshold) result[i] = values[i]; break;
                    case 4:
                        if (source[i] != threshold) result[i] = values[i]; break;
                    case 5:
                        if (source[i] == threshold) result[i] = values[i]; break;
                }
            }
            return result;
        }
        /// <summary>
        /// Lags the series by one bar, then forward-fills zeros from the previous result. Bar 0
        /// keeps `values[0]`, so the first two outputs are equal. Example: 5, 0, 0, 7 lags to 5, 5,
        /// 0, 0 and then fills to 5, 5, 5, 5. The input needs at least one element.
        /// </summary>
        internal static float[] LagWithFill(float[] values)
        {
            float[] result = new float[values.Length];
            int length = values.Length;
            result[0] = values[0];
            for (int i = 1; i < length; i++)
            {
                result[i] = values[i - 1];

            }
            // The fill runs after the lag is complete, so a zero output takes the already filled
            // value on its left and runs of zeros are filled all the way across.
            for (int i = 1; i < length; i++)
            {
                if (result[i] == 0) result[i] = result[i - 1];
            }
            return result;
        }

        /// <summary>
        /// Selects bars where `source` moves from at or below `level` to above it. With level 50,
        /// 49 → 51 selects and 50 → 50.1 also selects. An empty source returns null. Bar 0 is never
        /// selected.
        /// </summary>
        internal static float[] SelectCrossAbove(float level, float[] source, float[] values)
        {
            float[] result;
            int length, i;
            if (source.Length == 0) return null;
            length = source.Length;
            result = new float[source.Length];
            for (i = 1; i < length; i++)
            {
                // NaNs from index 1 onward are replaced with 0 in the caller's array. This happens
                // before the comparison, so a NaN bar reads as 0 and can count as being below the
                // level. Index 0 is never rewritten.
                if (float.IsNaN(source[i])) source[i] = 0;
                if (source[i - 1] <= level && source[i] > level)
                {
                    result[i] = values[i];
                }
            }
            return result;
        }
        internal static float[] SelectCrossBelow(float level, float[] source, float[] values)
        {
            float[] result;
            int length, i;
            if (source.Length == 0) return null;
            length = source.Length;
            result = new float[source.Length];
            for (i = 1; i < length; i++)
            {
                if (float.IsNaN(source[i])) source[i] = 0;
                if (source[i - 1] >= level && source[i] < level)
                {
                    result[i] = values[i];
                }
            }
            return result;
        }
        /// <summary>
        /// Series crossover. The previous bar needs `first` strictly below `second` and the current
        /// bar needs it strictly above. If the two were equal on the previous bar, the bar is not
        /// selected. NaNs in both inputs are overwritten with 0 in place.
        /// </summary>
        internal static float[] SelectSeriesCrossAbove(float[] first, float[] second, float[] values)
        {
            float[] result;
            int length;
            int i;
            length = values.Length;
            result = new float[values.Length];
            for (i = 1; i < length; i++)
            {
                if (float.IsNaN(first[i])) first[i] = 0;
                if (float.IsNaN(second[i])) second[i] = 0;
                if (first[i] > second[i] &&
                    first[i - 1] < second[i - 1])
                {
                    result[i] = values[i];
                }
            }
            return result;
        }
        /// <summary>
        /// Mirror of SelectSeriesCrossAbove for `first` crossing under `second`, with the same
        /// strict comparisons and in-place NaN replacement.
        /// </summary>
        internal static float[] SelectSeriesCrossBelow(float[] first, float[] second, float[] values)
        {
            int length = values.Length;
            float[] result = new float[values.Length];
            result[0] = 0;
            for (int i = 1; i < length; i++)
            {
                result[i] = 0;
                if (float.IsNaN(first[i])) first[i] = 0;
                if (float.IsNaN(second[i])) second[i] = 0;
                if (first[i] < second[i] &&
                     first[i - 1] > second[i - 1])
                {
                    result[i] = values[i];
                }
            }
            return result;
        }
        /// <summary>
        /// Uses exact float equality, so a NaN in either series never matches.
        /// </summary>
        internal static float[] SelectWhenEqual(float[] first, float[] second, float[] values)
        {
            int length = values.Length;
            float[] result = new float[values.Length];
            for (int i = 0; i < length; i++)
            {
                if (first[i] == second[i]
                    )
                {
                    result[i] = values[i];
                }
            }
            return result;
        }
        #endregion

        #region BarWisCalcOfWMAXMIN
        /// <summary>
        /// Returns null when there are fewer bars than `period`. Otherwise it averages
        /// CalculateRangeDifference over `period` bars with no shift, via ComputeMovingAverage.
        /// </summary>
        internal static float[] ComputeSmoothedPrice(int period,float[] high, float[] low, float[] close)
        {
            if (high.Length < period) return null;

            float[] result;
            int length = high.Length;
            result = new float[high.Length];
            float[] range = new float[high.Length];
            range = CalculateRangeDifference(high, low, close);
            result = ComputeMovingAverage(period, 0,range);
            return result;
        }

        /// <summary>
        /// Leading zeros are skipped. The first nonzero index moves the warm-up end, and each
        /// average covers the `period` bars ending at `i`, written to `i + shift`. Example: values
        /// 0, 0, 1, 2, 3, 4 with period 2 and shift 1 give 0, 0, 0, 0.5, 1.5, 2.5. The window at
        /// bar 2 still includes the leading zero at bar 1.
        /// </summary>
        internal static float[] ComputeShiftedAverage(int period, int shift, float[] values)
        {
            float sum = 0;
            float[] result;
            int i;
            int firstNonZero = -1;
            int periodCount;
            float periodLength = period;
            int offset = 0;
            int k;

            periodCount = period;
            if (values.Length < period)
                return null;
            int length = values.Length;
            for (int j = 0; j < values.Length; j++)
            {
                if (values[j] != 0)
                {
                    firstNonZero = j;
                    break;
                }
            }
            if (firstNonZero < 0)
                firstNonZero = 0;
            period = firstNonZero + period;
            // The offset is the smaller of `shift` and the first nonzero index. It pulls the
            // warm-up threshold `period - 1 - offset` earlier.
            if (shift < firstNonZero) offset = shift;
            else offset = firstNonZero;
            result = new float[values.Length];
            for (i = firstNonZero; i < length; i++)
            {
                if (!(i + shift < length + 1)) break;
                if (i < period - 1 - offset)
                {
                    result[i] = 0;
                    sum = sum / i;
                }
                else
                {
                    for (k = 0; k < periodLength; k++)
                    {
                        sum = sum + values[i - k];
                    }
                    sum = sum / periodLength;
                }
                // Stops once the shifted target would fall past the end, so the last `shift` input
                // bars produce no output.
                if (!(i + shift < length)) break;
                result[i + shift] = (float)sum;
                sum = 0;
            }
            return result;
        }
        #endregion

        #region SARLOW_2
        /// <summary>
        /// Trend-following channel built on the smoothed range. In an uptrend a lower band ratchets
        /// up, and in a downtrend an upper band ratchets down. The side flips when the close
        /// crosses the active band. Each band is the bar midpoint minus or plus range × multiplier.
        /// For example, high 11, low 9, range 0.5 and multiplier 2 give a lower candidate of 9. If
        /// there are too few bars for smoothing, the result is an all-zero array.
        /// </summary>
        internal static float[] ComputeChannelBands(int period, float multiplier, int shift, float[] high, float[] low, float[] close)
        {
            float[] bands;
            float[] smoothed, range;
            int i = 0;
            float upper = 0;
            float lower = 0;
            int firstValid = 0, trend = 0;

            bands = new float[close.Length];
            smoothed = new float[close.Length];
            range = new float[close.Length];
            smoothed = ComputeSmoothedPrice(period, high, low, close);
            if (smoothed == null) return bands;
            range = smoothed;
            // Finds the first bar with a positive, non-NaN smoothed range. The first two bands
            // from that bar are blanked at the end. That bar must not be the last bar.
            for (i = 0; i < range.Length; i++)
            {
                if (float.IsNaN(range[i])) continue;
                if (range[i] <= 0) continue;
                firstValid = i;
                break;
            }
            for (i = 0; i < range.Length; i++)
            {
                // A zero range marks the bar NaN and leaves its band at 0. A NaN range takes the
                // else branch and is treated as zero width.
                if (range[i] == 0)
                    range[i] = float.NaN;
                else
                {
                    // The trend starts at 1 only if bar 0 has a range. Otherwise the trend stays 0
                    // and is handled as a downtrend with `upper` at 0. For positive closes the
                    // first valid bar then fails `close < upper`, sets the lower band and switches
                    // to an uptrend.
                    if (i - 1 < 0)
                    {
                        trend = 1;
                        upper = high[i];
                        lower = high[i];
                    }
                    else
                        if (trend == 1)
                        {
                            // While the close stays above the lower band, the band can only rise.
                            // A close at or below it switches to a fresh upper band and a
                            // downtrend.
                            if (close[i] > lower)
                            {
                                if (float.IsNaN(range[i])) range[i] = 0;
                                lower = Math.Max(lower, (high[i] + low[i]) / 2 - range[i] * multiplier);
                                bands[i] = Math.Abs(lower);
                            }
                            else
                            {
                                if (float.IsNaN(range[i])) range[i] = 0;
                                upper = (high[i] + low[i]) / 2 + range[i] * multiplier;
                                bands[i] = Math.Abs(upper);
                                trend = -1;
                            }

                        }
                        else
                        {
                            // While the close stays below the upper band, the band can only fall.
                            // A close at or above it switches to a fresh lower band and an
                            // uptrend.
                            if (close[i] < upper)
                            {
                                if (float.IsNaN(range[i])) range[i] = 0;
                                upper = Math.Min(upper, (high[i] + low[i]) / 2 + range[i] * multiplier);
                                bands[i] = Math.Abs(upper);
                            }
                            else
                            {
                                if (float.IsNaN(range[i])) range[i] = 0;
                                lower = (high[i] + low[i]) / 2 - range[i] * multiplier;
                                bands[i] = Math.Abs(lower);
                                trend = 1;
                            }

                        }
                }
            }
            // The first two bands from the first valid bar are set to NaN before the optional
            // ShiftSeries call, so the blanks move with the shift.
            bands[firstValid] = Single.NaN;
            bands[firstValid + 1] = Single.NaN;
            if (shift != 0)
                bands = ShiftSeries(bands, shift);
            return bands;
        }
        #endregion
    }
}
