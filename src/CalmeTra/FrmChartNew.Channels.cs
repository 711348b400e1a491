/*
 * Builds per-bar indicator arrays for the chart: price bands, a swing line, and 0/1 markers for
 * crossovers, gaps and channel breaks. Each method reads price arrays and per-series settings from
 * Series[seriesIndex] and writes one or more Indicators[seriesIndex].Styles[styleIndex + k].Widths
 * arrays, one entry per bar. Loops cover bars 0 to FNextRHSBarTick, so every input array must be
 * at least that long. Several methods call helper calculations that leave their result in
 * Styles[styleIndex].Widths, copy it into a local array at once, and then reuse that slot for
 * their own output.
 */
using System;
using System.Windows.Forms;
using System.Data .OleDb ;

namespace CalmeTra
{
	public partial class FrmChartNew : Form
	{
        /// <summary>
        /// Draws a stepped level that holds the price at the most recent pivot, moved up or down by
        /// percent. FifteenthIndex picks the direction and SixteenthIndex picks which pivots count.
        /// </summary>
        void FillBandEnvelope(int seriesIndex, int styleIndex, float[][] pivots, float[] prices, int shift, float percent)
        {
        	bool found ;
        	int sourceIndex ;
        	float offset;
        	int count,i	;
            // With no pivots there is nothing to anchor the level to, so the output is left as it
            // was.
            if (pivots == null) {
            	return ;
			}
            found = false;
            sourceIndex = 0;
            offset = 0;
            count = FNextRHSBarTick + 1;
			// The output is longer than prices by shift so that values written at i + shift stay
			// in range.
			this.Indicators[seriesIndex].Styles[styleIndex].Widths = new float[prices.Length + shift];

            // FifteenthIndex 1 puts the level above the price and 2 puts it below it; any other
            // value leaves offset at 0, so the line sits on the price itself.
            if (Series[seriesIndex].Header47.FifteenthIndex == 1)
            {
                    offset = percent;
            }
            if (Series[seriesIndex].Header47.FifteenthIndex == 2)
            {
                    offset = -percent;
            }
			
            // found never resets, so once a pivot is seen every later bar keeps using that pivot's
            // sourceIndex until a newer pivot replaces it.
            for (i=0; i < count; i++)
            {
                    // SixteenthIndex 0 tracks pivots[1], 1 tracks pivots[0], and 2 tracks either;
                    // other values never set found, so the output stays all NaN up to count.
                    if (Series[seriesIndex].Header47.SixteenthIndex == 0)
                    {
                            if (pivots[1][i] != 0)
                            {
                                    found = true;
                                    sourceIndex = i + shift;
                            }
                    }
                    else if (Series[seriesIndex].Header47.SixteenthIndex == 1)
                    {
                            if (pivots[0][i] != 0)
                            {
                                    found = true;
                                    sourceIndex = i + shift;
                            }
                    }
                    else if (Series[seriesIndex].Header47.SixteenthIndex == 2)
                    {
                            if (pivots[1][i] != 0 || pivots[0][i] != 0)
                            {
                                    found = true;
                                    sourceIndex = i + shift;
                            }
                    }

                    // The loop stops at the first bar whose source index runs past the price data,
                    // leaving later entries unset.
                    if (found && sourceIndex >= prices.Length)
                        return;
                    if (found)
                        this.Indicators[seriesIndex].Styles[styleIndex].Widths[i + shift] = prices[sourceIndex] + prices[sourceIndex] * (offset / 100f);
                    // Zeros become NaN so the bars before the first pivot, and the first shift
                    // bars, are left blank instead of plotted at 0.
                    if (this.Indicators[seriesIndex].Styles[styleIndex].Widths[i] == 0.0)
                            this.Indicators[seriesIndex].Styles[styleIndex].Widths[i] = float.NaN;
            }
        }

        /// <summary>
        /// Writes an upper band into styleIndex and a lower band into styleIndex + 1, each
        /// SecondValue percent away from source. Example: source 50 and SecondValue 10 give 55 and
        /// 45.
        /// </summary>
        void FillPercentBands(int seriesIndex, int styleIndex, float[] source)
        {
        	int count = FNextRHSBarTick + 1;
        	this.Indicators[seriesIndex].Styles[styleIndex].Widths = new float[source.Length];
			this.Indicators[seriesIndex].Styles[styleIndex+1].Widths = new float[source.Length];

			int i = 0;
			while (i < count)
			{
				this.Indicators[seriesIndex].Styles[styleIndex].Widths[i] = source[i] * (1f + Series[seriesIndex].Variant243B.SecondValue / 100f);
				this.Indicators[seriesIndex].Styles[styleIndex+1].Widths[i] = source[i] * (1f - Series[seriesIndex].Variant243B.SecondValue / 100f);

				// The lower band is clamped at 0; a SecondValue above 100 or a negative source
				// would otherwise drive it below zero.
				if (this.Indicators[seriesIndex].Styles[styleIndex+1].Widths[i] < 0f)
					this.Indicators[seriesIndex].Styles[styleIndex+1].Widths[i] = 0f;
				i++;
			}
        }

        /// <summary>
        /// Turns the pivots from FindPivots into one alternating swing line in three passes: keep
        /// new extremes, thin out repeated highs or lows, then merge highs and lows into a single
        /// array. Fewer than four bars return early, which also leaves Widths unallocated.
        /// </summary>
        void BuildSwingLine(int seriesIndex, int styleIndex, float[] highs, float[] lows)
        {
            float lastHigh = 0f;
            float lastLow = 0f;
            bool lastWasHigh = false;
            bool lastWasLow = false;
            int count = FNextRHSBarTick + 1;
            if (FNextRHSBarTick < 3)
            {
                return;
            }
            Indicators[seriesIndex].Styles[styleIndex].Widths = new float[highs.Length];
            // Going by the comparisons below, pivots[0] holds low pivots and pivots[1] holds high
            // pivots, with 0 meaning no pivot on that bar.
            float[][] pivots = FindPivots(seriesIndex, styleIndex, Series[seriesIndex].Variant243G.Level1, highs, lows);
            float[][] swings = new float[2][]{
                new float[Bars.Length] ,
                new float[Bars.Length],
            };

            int i = 0;
            while (i < count)
            {
                // First pass: the first high and the first low are kept only if no pivot of the
                // other kind came earlier. After both exist, a low is kept only below the last low
                // and a high only above the last high. The last-seen values are updated from each
                // pivot either way, with the low taking priority when a bar has both.
                if (pivots[0][i] == 0d && pivots[1][i] == 0d)
                {
                }
                else if (lastHigh == 0d && pivots[1][i] != 0.0)
                {
                        lastWasHigh = true;
                        lastHigh = pivots[1][i];
                        if (!lastWasLow)
                    {
                            swings[1][i] = pivots[1][i];
                    }
                }
                else if (lastLow == 0.0 && pivots[0][i] != 0.0)
                {
                        lastWasLow = true;
                        lastLow = pivots[0][i];
                        if (!lastWasHigh)
                        {
                                swings[0][i] = pivots[0][i];
                        }
                }
                else
                {
                    if (lastLow != 0.0 && lastHigh != 0.0 && pivots[0][i] < lastLow && pivots[0][i] != 0.0)
                    {
                            swings[0][i] = pivots[0][i];
                            lastLow = swings[0][i];
                            lastWasHigh = false;
                            lastWasLow = true;
                    }
                    if (lastLow != 0.0 && lastHigh != 0.0 && pivots[1][i] > lastHigh && pivots[1][i] != 0.0)
                    {
                        swings[1][i] = pivots[1][i];
                        lastHigh = swings[1][i];
                        lastWasHigh = true;
                        lastWasLow = false;
                    }
                    if (pivots[0][i] != 0.0)
                    {
                        lastLow = pivots[0][i];
                    }
                    else if (pivots[1][i] != 0.0)
                    {
                        lastHigh = pivots[1][i];
                    }
                }
                i++;
            }
            float prevHigh = -1f;
            int prevHighIndex = 0;
            int prevLowIndex = 0;
            float prevLow = -1f;


            // Second pass: among consecutive highs with no low between them, only the highest
            // stays, and lows work the same way with the lowest. Example: highs 10 at bar 5 and 12
            // at bar 8 zero bar 5, but if bar 8 were 9 then bar 8 is zeroed instead. Each side
            // resets the other's tracker to -1 so a run starts fresh.
            for (int bar = 2; bar <= FNextRHSBarTick; bar++)
            {
                float high = swings[1][bar];
                float low = swings[0][bar];
                if (high != 0f)
                {
                    if (prevHigh > 0f)
                    {
                        if (prevHigh < high)
                        {
                            swings[1][prevHighIndex] = 0f;
                        }
                        else
                        {
                            swings[1][bar] = 0f;
                        }
                    }
                    if (prevHigh < high || prevHigh < 0f)
                    {
                        prevHigh = high;
                        prevHighIndex = bar;
                    }
                    prevLow = -1f;
                }
                if (low != 0f)
                {
                    if (prevLow > 0f)
                    {
                        if (prevLow > low)
                        {
                            swings[0][prevLowIndex] = 0f;
                        }
                        else
                        {
                            swings[0][bar] = 0f;
                        }
                    }
                    if (low < prevLow || prevLow < 0f)
                    {
                        prevLow = low;
                        prevLowIndex = bar;
                    }
                    prevHigh = -1f;
                }
            }
            // Third pass merges highs into the low array; a bar holding both keeps the high.
            for (int bar = FNextRHSBarTick; bar >= 0; bar--)
            {
                float value = swings[1][bar];
                if (value != 0.0)
                {
                    swings[0][bar] = value;
                }
            }
            // Copies Bars.Length entries into an array sized from highs, so highs must be at least
            // as long as Bars.
            Array.Copy(swings[0], Indicators[seriesIndex].Styles[styleIndex].Widths, swings[0].Length);
        }

        /// <summary>
        /// Marks where the stochastic line crosses its own moving average, which is averaged over
        /// Maximum with the type given by Scale. An upward cross sets styleIndex + 1 to 1 and a
        /// downward cross sets styleIndex to 1.
        /// </summary>
        void MarkCrossovers(int seriesIndex, int styleIndex)
        {
        	float[] kLine = new float[Bars.Length];
			float[] dLine = new float[Bars.Length];
			
			int count,i ;
	
			// The early return needs enough bars for the longer of the two periods.
			if (FNextRHSBarTick < System.Math.Max(Series[seriesIndex].Variant243D.Minimum, Series[seriesIndex].Variant243D.Maximum))
			{
				return;
			}
			
			count = FNextRHSBarTick + 1;

			this.Indicators[seriesIndex].Styles[styleIndex+1].Widths = new float[dLine.Length];
			ComputeStochasticSeries(seriesIndex, styleIndex);

			// Each helper writes into Styles[styleIndex].Widths, so the K values must be copied
			// out before the moving average overwrites that slot.
			Array.Copy(this.Indicators[seriesIndex].Styles[styleIndex].Widths, kLine, kLine.Length);
			CalculateMovingAverage(seriesIndex, styleIndex, Series[seriesIndex].Variant243D.Maximum, (char)Series[seriesIndex].Variant243D.Scale, 0, kLine);
			Array.Copy(this.Indicators[seriesIndex].Styles[styleIndex].Widths, dLine, dLine.Length);
			
			// The loop starts at 1 because each test compares with the previous bar. Strict
			// comparisons mean bars where the lines are equal start or end no cross.
			for (i = 1; i < count; i++)
			{
				this.Indicators[seriesIndex].Styles[styleIndex].Widths[i] = 0f;
				this.Indicators[seriesIndex].Styles[styleIndex+1].Widths[i] = 0f;
				
				if (kLine[i - 1] < dLine[i - 1] && kLine[i] > dLine[i])
					this.Indicators[seriesIndex].Styles[styleIndex+1].Widths[i] = 1f;
				
				if (kLine[i - 1] > dLine[i - 1] && kLine[i] < dLine[i])
					this.Indicators[seriesIndex].Styles[styleIndex].Widths[i] = 1f;
			}
        }

        /// <summary>
        /// Flags price gaps between bars. A low above the previous high sets styleIndex + 1, and a
        /// high below the previous low sets styleIndex. Example: a previous high of 10 and a
        /// current low of 10.5 flag a gap up.
        /// </summary>
        void MarkDirectionChanges(int seriesIndex, int styleIndex, float[] highs, float[] lows)
        {
            int count = FNextRHSBarTick + 1;
            this.Indicators[seriesIndex].Styles[styleIndex].Widths = new float[highs.Length];
            this.Indicators[seriesIndex].Styles[styleIndex + 1].Widths = new float[lows.Length];
            int i = 1;
            while (i < count)
            {
                this.Indicators[seriesIndex].Styles[styleIndex].Widths[i] = 0f;
                this.Indicators[seriesIndex].Styles[styleIndex + 1].Widths[i] = 0f;
                if (lows[i] > highs[i - 1])
                {
                    this.Indicators[seriesIndex].Styles[styleIndex + 1].Widths[i] = 1f;
                }
                if (highs[i] < lows[i - 1])
                {
                    this.Indicators[seriesIndex].Styles[styleIndex].Widths[i] = 1f;
                }
                i++;
            }
        }

        /// <summary>
        /// Runs a per-bar state machine: a zigzag pivot arms a breakout or breakdown, and a
        /// parabolic SAR flip confirms it. Confirmed breaks set 1 in styleIndex + 1 (up) or
        /// styleIndex (down), and the pivot level is then extended in styleIndex + 3 (up) or
        /// styleIndex + 2 (down).
        /// </summary>
        void BuildChannelLines(int seriesIndex, int styleIndex, float[] highs, float[] lows, float[] closes, float[] opens, float[] volumes)
        {
            float[] zigzag = new float[highs.Length];
            bool breakdown = false;
            bool breakout = false;
            bool atHigh = false;
            bool atLow = false;
            bool downTrend = false;
            bool upTrend = false;
            float[] sar = new float[closes.Length];
            this.Indicators[seriesIndex].Styles[styleIndex + 1].Widths = new float[highs.Length];
            this.Indicators[seriesIndex].Styles[styleIndex + 2].Widths = new float[highs.Length];
            this.Indicators[seriesIndex].Styles[styleIndex + 3].Widths = new float[highs.Length];
            // The loop stops at LastVisibleRecord when that comes before FNextRHSBarTick + 1.
            int count = Math.Min(FNextRHSBarTick + 1, LastVisibleRecord );
            int pivotIndex = 0;
            if (FNextRHSBarTick < this.Series[seriesIndex].Variant243G.MinBars)
            {
                return;
            }
			// Only the zigzag and SAR results are copied out; each helper writes
			// Styles[styleIndex].Widths, so each copy must follow its call directly.
			CalculateZigZagSeries(seriesIndex, styleIndex, this.Series[seriesIndex].Variant243G.Period, highs, lows);
			Array.Copy(this.Indicators[seriesIndex].Styles[styleIndex].Widths, zigzag, zigzag.Length);
			CalculateAtrSeries(seriesIndex, styleIndex, Series[seriesIndex].Variant243G.Period, highs, lows, closes);
			CalculateParabolicSar(seriesIndex, styleIndex, Series[seriesIndex].Variant243G.Step);
			Array.Copy(this.Indicators[seriesIndex].Styles[styleIndex].Widths, sar, sar.Length);
			
			for (int i = 0; i < count; i++)
			{
				this.Indicators[seriesIndex].Styles[styleIndex].Widths[i] = 0;
				this.Indicators[seriesIndex].Styles[styleIndex + 1].Widths[i] = 0;
				// Each new zigzag point clears the pending break state, so the next pivot starts a
				// new cycle.
				if (zigzag[i] != 0)
				{
					breakdown = false;
					breakout = false;
					atHigh = false;
					atLow = false;
				}
				
				// When idle, bars without a zigzag point are skipped. A pivot is taken as a high
				// only if it equals the bar's Longitude and as a low only if it equals its
				// Latitude, so values matching neither keep the state idle. Entering this branch
				// also ends any pivot line drawn earlier.
				if (!breakdown && !breakout && !atHigh && !atLow)
				{
					if (zigzag[i] == 0)
						continue;
					downTrend = false;
					upTrend = false;
                    if (zigzag[i] == Bars[i].Longitude)
					{
						pivotIndex = i;
						atHigh = true;
					}
					else if (zigzag[i] == Bars[i].Latitude)
					{
						pivotIndex = i;
						atLow = true;
					}
				}
				
				// A low pivot arms a breakout once a bar's Heading reaches the pivot bar's
				// Longitude; a high pivot arms a breakdown once Heading falls to the pivot bar's
				// Latitude. This can happen on the pivot bar itself.
				if (!breakout && atLow && Bars[pivotIndex].Longitude <= Bars[i].Heading)
				{
					breakout = true;
				}
				
				if (!breakdown && atHigh && Bars[pivotIndex].Latitude >= Bars[i].Heading)
				{
					breakdown = true;
				}
				
				if (breakout)
				{
                    // Confirmation needs SAR to move from above Heading on the previous bar to
                    // below it on this bar. The downward case mirrors this.
                    if (sar[i - 1] > Bars[i - 1].Heading && sar[i] < Bars[i].Heading)
					{
						breakout = false;
						atLow = false;
						this.Indicators[seriesIndex].Styles[styleIndex + 1].Widths[i] = 1;
						upTrend = true;
					}
				}
				if (breakdown)
				{
                    if (sar[i - 1] < Bars[i - 1].Heading && sar[i] > Bars[i].Heading)
					{
						breakdown = false;
						atHigh = false;
						this.Indicators[seriesIndex].Styles[styleIndex].Widths[i] = 1f;
						downTrend = true;
					}
				}
				// After confirmation, the pivot's zigzag value is written on every bar until the
				// next zigzag point resets the trend flags.
				if (downTrend)
				{
					this.Indicators[seriesIndex].Styles[styleIndex + 2].Widths[i] = zigzag[pivotIndex];
				}
				if (upTrend)
				{
					this.Indicators[seriesIndex].Styles[styleIndex + 3].Widths[i] = zigzag[pivotIndex];
				}
			}
        }

        /// <summary>
        /// Computes a fast and a slow moving average of source with the same average type and
        /// passes both to MarkTrendReversals. If there are too few bars for the longer period, it
        /// returns before allocating anything.
        /// </summary>
        void BuildHistogramBands(int seriesIndex, int styleIndex, float[] source)
        {
            float[] fastLine = new float[source.Length];
            float[] slowLine = new float[fastLine.Length];
            if (FNextRHSBarTick < System.Math.Max(Series[seriesIndex].Variant243A.FastPeriod, Series[seriesIndex].Variant243A.SlowPeriod))
            {
                return;
            }
            this.Indicators[seriesIndex].Styles[styleIndex + 1].Widths = new float[source.Length];
            // Both averages go through Styles[styleIndex].Widths, so each result is copied out
            // before the next call replaces it.
            CalculateMovingAverage(seriesIndex, styleIndex, Series[seriesIndex].Variant243A.FastPeriod, Series[seriesIndex].Variant243A.MaType, 0, source);
            Array.Copy(this.Indicators[seriesIndex].Styles[styleIndex].Widths, fastLine, fastLine.Length);
            CalculateMovingAverage(seriesIndex, styleIndex, Series[seriesIndex].Variant243A.SlowPeriod, Series[seriesIndex].Variant243A.MaType, 0, source);
            Array.Copy(this.Indicators[seriesIndex].Styles[styleIndex].Widths, slowLine, slowLine.Length);
            MarkTrendReversals(fastLine, slowLine, seriesIndex, styleIndex);
        }
	}
}
