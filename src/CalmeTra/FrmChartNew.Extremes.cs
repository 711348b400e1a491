/*
 * Builds per-bar output arrays for chart indicators from signal series and writes each result into
 * the Widths array of Indicators[pIndex].Styles[pTimeFrame]; one method also fills the next style
 * slot. Each method walks bars 0 through FNextRHSBarTick and uses Series[pIndex].Header47 settings
 * to pick which row of a two-row signal array to read. Signals switch a state on or off, and that
 * state decides what each bar receives: a band around lows, a running minimum or maximum inside a
 * segment, a marker flag, or a held price level. Each method allocates a new Widths array, so bars
 * it never writes stay zero.
 */
using CalmeTra;

namespace CalmeTra
{
	public partial class FrmChartNew : System.Windows.Forms.Form
	{
		/// <summary>
		/// Produces a band that flips sides on signals. A 1 in trendUp puts the state below lows,
		/// and a 1 in trendDown puts it above; down is checked second, so it wins on a bar with
		/// both. Example: lows 100, highs 2, Level1 1.5 gives 97 while up and 103 while down. Bars
		/// before the first signal stay zero.
		/// </summary>
		private void FillSeriesWithDelta(int pIndex, int pTimeFrame, float[][] ExtraValueSeries, float[][] ExtraValueSeries2, float[] highs, float[] lows)
		{
			if (ExtraValueSeries == null || ExtraValueSeries2 == null)
				return;
			
			bool p1Added = false;
			bool p2Added = false;
			int tickCnt = FNextRHSBarTick + 1;
			float[] trendUp = null;
			float[] trendDown = null;
			
			Indicators[pIndex].Styles[pTimeFrame].Widths = new float[highs.Length];
			// Setting 0 reads row 1 and setting 1 reads row 0; the same inverted mapping is used
			// for trendDown.
			if (Series[pIndex].Header47.ActionSelector == 0)
				trendUp = ExtraValueSeries[1];
			else if (Series[pIndex].Header47.ActionSelector == 1)
				trendUp = ExtraValueSeries[0];

			if (Series[pIndex].Header47.ColorIndex == 0)
				trendDown = ExtraValueSeries2[1];
			else if (Series[pIndex].Header47.ColorIndex == 1)
				trendDown = ExtraValueSeries2[0];

			for (int y = 0; y < tickCnt; y++)
			{
				if (trendUp[y] == 1)
				{
					p1Added = true;
					p2Added = false;
				}

				if (trendDown[y] == 1)
				{
					p1Added = false;
					p2Added = true;
				}

				if (p1Added){
					Indicators[pIndex].Styles[pTimeFrame].Widths[y] = lows[y] - Series[pIndex].Variant243G.Level1 * highs[y];
				}else if(p2Added) {
					Indicators[pIndex].Styles[pTimeFrame].Widths[y] = lows[y] + Series[pIndex].Variant243G.Level1 * highs[y];
				}
			}
		}

		/// <summary>
		/// Splits the bars into segments and writes a running minimum of highs within each one;
		/// TrackPeakValues is identical except it keeps a maximum.
		/// </summary>
		private void ComputeExtremeMarkers(int pIndex, int pTimeFrame, float[][] ExtraValueSeries, float[][] ExtraValueSeries2, float[] highs)
		{
			if (ExtraValueSeries == null || ExtraValueSeries2 == null)
				return;
			
			bool p1Added = false;
			bool p2Added = false;
			int p1Index = 0, p2Index = 0;
			float recordVal = 0f;
			int tickCnt = FNextRHSBarTick + 1;
			
			Indicators[pIndex].Styles[pTimeFrame].Widths = new float[highs.Length];
			
			float[] trendUp = null, trendDown = null;
			
			if (Series[pIndex].Header47.ChoiceNine == 1)
				trendUp = ExtraValueSeries2[1];
			else if (Series[pIndex].Header47.ChoiceNine == 0)
				trendUp = ExtraValueSeries2[0];
			else if (Series[pIndex].Header47.ChoiceNine == 2)
			{
				// Choice 2 rewrites row 0 of the caller's array in place, turning every nonzero
				// entry into 1 so the == 1 tests below match it.
				trendUp = ExtraValueSeries2[0];
				for (int x = 0; x < trendUp.Length; x++)
				{
					if (trendUp[x] == 0)
						trendUp[x] = 0;
					else
						trendUp[x] = 1;
				}
			}

			if (Series[pIndex].Header47.ChoiceTen == 1)
				trendDown = ExtraValueSeries[1];
			else if (Series[pIndex].Header47.ChoiceTen == 0)
				trendDown = ExtraValueSeries[0];
			else if (Series[pIndex].Header47.ChoiceTen == 2)
			{
				trendDown = ExtraValueSeries[0];
				for (int x = 0; x < trendDown.Length; x++)
				{
					if (trendDown[x] == 0)
						trendDown[x] = 0;
					else
						trendDown[x] = 1;
				}
			}
			
			for (int x = 0; x < tickCnt; x++)
			{
				// A trendDown signal always restarts the segment, even when one is already open,
				// while a trendUp signal only opens one when none is open.
				if ((!p1Added && trendUp[x] == 1) || trendDown[x] == 1)
				{
					p1Index = x;
					p1Added = true;
				}
				else
				{
					// Only a trendUp signal can reach this point, because any trendDown 1 was
					// taken by the branch above. The closing bar is left out of the segment and
					// does not open a new one.
					if (p1Added && !p2Added && (trendUp[x] == 1 || trendDown[x] == 1))
					{
						p2Index = x;
						p2Added = true;
					}

					// An open segment is closed at the last bar. Setting p2Index to tickCnt makes
					// the fill loop include that bar.
					if (p1Added && !p2Added && x == tickCnt - 1)
					{
						p2Index = tickCnt;
						p2Added = true;
					}

					if (p1Added && p2Added)
					{
						for (int y = p1Index; y < p2Index; y++)
						{
							// A zero recordVal marks the first bar of the segment. A high of
							// exactly 0 also restarts the record. Example: highs 5, 3, 4 give 5,
							// 3, 3.
							if (recordVal == 0)
							{
								recordVal = highs[y];
								Indicators[pIndex].Styles[pTimeFrame].Widths[y] = highs[y];
							}
							else
							{
								if (highs[y] < recordVal)
								{
									recordVal = highs[y];
									Indicators[pIndex].Styles[pTimeFrame].Widths[y] = highs[y];
								}
								else
									Indicators[pIndex].Styles[pTimeFrame].Widths[y] = Indicators[pIndex].Styles[pTimeFrame].Widths[y - 1];
							}
						}

						p1Added = false;
						p2Added = false;
						recordVal = 0;
					}
				}
			}
		}

		/// <summary>
		/// Same segmentation as ComputeExtremeMarkers, but each bar carries the highest high seen
		/// so far in its segment. Example: highs 5, 7, 6 give 5, 7, 7.
		/// </summary>
		private void TrackPeakValues(int pIndex, int pTimeFrame, float[][] ExtraValueSeries, float[][] ExtraValueSeries2, float[] highs)
		{
			if (ExtraValueSeries == null || ExtraValueSeries2 == null)
				return;
			
			bool p1Added = false;
			bool p2Added = false;
			int p1Index = 0, p2Index = 0;
			float recordVal = 0f;
			int tickCnt = FNextRHSBarTick + 1;
			
			Indicators[pIndex].Styles[pTimeFrame].Widths = new float[highs.Length];
			
			float[] trendUp = null, trendDown = null;
			
			if (Series[pIndex].Header47.ChoiceNine == 1)
				trendUp = ExtraValueSeries2[1];
			else if (Series[pIndex].Header47.ChoiceNine == 0)
				trendUp = ExtraValueSeries2[0];
			else if (Series[pIndex].Header47.ChoiceNine == 2)
			{
				trendUp = ExtraValueSeries2[0];
				for (int x = 0; x < trendUp.Length; x++)
				{
					if (trendUp[x] == 0)
						trendUp[x] = 0;
					else
						trendUp[x] = 1;
				}
			}

			if (Series[pIndex].Header47.ChoiceTen == 1)
				trendDown = ExtraValueSeries[1];
			else if (Series[pIndex].Header47.ChoiceTen == 0)
				trendDown = ExtraValueSeries[0];
			else if (Series[pIndex].Header47.ChoiceTen == 2)
			{
				trendDown = ExtraValueSeries[0];
				for (int x = 0; x < trendDown.Length; x++)
				{
					if (trendDown[x] == 0)
						trendDown[x] = 0;
					else
						trendDown[x] = 1;
				}
			}
			
			for (int x = 0; x < tickCnt; x++)
			{
				if ((!p1Added && trendUp[x] == 1) || trendDown[x] == 1)
				{
					p1Index = x;
					p1Added = true;
				}
				else
				{
					if (p1Added && !p2Added && (trendUp[x] == 1 || trendDown[x] == 1))
					{
						p2Index = x;
						p2Added = true;
					}

					if (p1Added && !p2Added && x == tickCnt - 1)
					{
						p2Index = tickCnt;
						p2Added = true;
					}

					if (p1Added && p2Added)
					{
						for (int y = p1Index; y < p2Index; y++)
						{
							if (recordVal == 0)
							{
								recordVal = highs[y];
								Indicators[pIndex].Styles[pTimeFrame].Widths[y] = highs[y];
							}
							else
							{
								// A new peak replaces the record; otherwise the previous bar's
								// value is copied forward.
								if (highs[y] > recordVal)
								{
									recordVal = highs[y];
									Indicators[pIndex].Styles[pTimeFrame].Widths[y] = highs[y];
								}
								else
									Indicators[pIndex].Styles[pTimeFrame].Widths[y] = Indicators[pIndex].Styles[pTimeFrame].Widths[y - 1];
							}
						}

						p1Added = false;
						p2Added = false;
						recordVal = 0;
					}
				}
			}
		}

		/// <summary>
		/// Writes 1 flags for up events into style slot pTimeFrame + 1 and for down events into
		/// slot pTimeFrame, so Styles must hold both slots. An up phase begins at a trendUp signal
		/// and ends at a trendUpLow signal. While it is active, a bar is flagged whenever highs
		/// exceed the high at the last flagged bar by more than Level1.
		/// </summary>
		private void ComputeCrossoverSignals(int pIndex, int pTimeFrame, float[][] ExtraValueSeries, float[][] ExtraValueSeries2, float[][] ExtraValueSeries3, float[][] ExtraValueSeries4, float[] highs)
		{
			bool p1Added = false;
			bool p2Added = false;
			int p1Index = 0, p2Index = 0;
			float[] trendUp = null;
			float[] trendDown = null;
			float[] trendUpLow = null;
			float[] trendDownLow = null;
			
			int tickCnt = FNextRHSBarTick + 1;
			Indicators[pIndex].Styles[pTimeFrame].Widths = new float[highs.Length];
			Indicators[pIndex].Styles[pTimeFrame + 1].Widths = new float[highs.Length];

			if (Series[pIndex].Header47.ActionSelector == 0)
				trendUp = ExtraValueSeries[1];
			else if (Series[pIndex].Header47.ActionSelector == 1)
				trendUp = ExtraValueSeries[0];

			if (Series[pIndex].Header47.ColorIndex == 0)
				trendUpLow = ExtraValueSeries2[1];
			else if (Series[pIndex].Header47.ColorIndex == 1)
				trendUpLow = ExtraValueSeries2[0];

			if (Series[pIndex].Header47.ChannelIndex == 0)
				trendDown = ExtraValueSeries3[1];
			else if (Series[pIndex].Header47.ChannelIndex == 1)
				trendDown = ExtraValueSeries3[0];

			if (Series[pIndex].Header47.NinthIndex == 0)
				trendDownLow = ExtraValueSeries4[1];
			else if (Series[pIndex].Header47.NinthIndex == 1)
				trendDownLow = ExtraValueSeries4[0];

			for (int x = 0; x < tickCnt; x++)
			{
				// This check runs before the signal check, so a signal on the same bar still
				// resets the reference. Example: Level1 5, reference high 100, then highs 103 and
				// 106 flag only the 106 bar, and 106 becomes the new reference.
				if (p1Added && highs[x] - highs[p1Index] > Series[pIndex].Variant243G.Level1)
				{
					Indicators[pIndex].Styles[pTimeFrame + 1].Widths[x] = 1f;
					p1Index = x;
				}

				if (trendUp[x] != 0)
				{
					p1Added = true;
					Indicators[pIndex].Styles[pTimeFrame + 1].Widths[x] = 1f;
					p1Index = x;
				}

				// The end signal is applied after the start, so a bar carrying both is flagged but
				// leaves the phase inactive.
				if (trendUpLow[x] != 0)
				{
					p1Added = false;
				}

				// This is the mirror of the up rule: a bar is flagged when highs drop more than
				// Level1 below the last flagged down bar.
				if (p2Added && highs[p2Index] - highs[x] > Series[pIndex].Variant243G.Level1)
				{
					Indicators[pIndex].Styles[pTimeFrame].Widths[x] = 1f;
					p2Index = x;
				}

				if (trendDown[x] != 0)
				{
					p2Added = true;
					Indicators[pIndex].Styles[pTimeFrame].Widths[x] = 1f;
					p2Index = x;
				}

				if (trendDownLow[x] != 0)
				{
					p2Added = false;
				}
			}
		}

		/// <summary>
		/// Holds a price level from a start signal until a stop signal. The output is shifted right
		/// by pShift bars and scaled by pPercent, with the sign chosen by FifteenthIndex; any other
		/// value leaves the offset at zero.
		/// </summary>
		private void ComputeOffsetCurve(int pIndex, int pTimeFrame, float[][] ExtraValueSeries, float[] prices, float[][] ExtraValueSeries2, int pShift, float pPercent)
		{
			if (ExtraValueSeries == null || ExtraValueSeries2 == null)
				return;

			bool p1Added = false;
			int p1Index = 0;
			float offset = 0f;
			int tickCnt = FNextRHSBarTick + 1;

			Indicators[pIndex].Styles[pTimeFrame].Widths = new float[prices.Length + pShift];

			if (Series[pIndex].Header47.FifteenthIndex == 1)
				offset = pPercent;
			if (Series[pIndex].Header47.FifteenthIndex == 2)
				offset = -pPercent;

			for (int x = 0; x < tickCnt; x++)
			{
				// ChannelIndex 0 reads row 1, 1 reads row 0, and 2 accepts a start from either
				// row. Each start re-anchors at the price pShift bars after the signal bar.
				if (Series[pIndex].Header47.ChannelIndex == 0)
				{
					if (ExtraValueSeries[1][x] != 0)
					{
						p1Added = true;
						p1Index = x + pShift;
					}
				}
				else if (Series[pIndex].Header47.ChannelIndex == 1)
				{
					if (ExtraValueSeries[0][x] != 0)
					{
						p1Added = true;
						p1Index = x + pShift;
					}
				}
				else if (Series[pIndex].Header47.ChannelIndex == 2)
				{
					if (ExtraValueSeries[1][x] != 0)
					{
						p1Added = true;
						p1Index = x + pShift;
					}
					if (ExtraValueSeries[0][x] != 0)
					{
						p1Added = true;
						p1Index = x + pShift;
					}
				}

				// Stops are tested after starts, so a bar carrying both ends the level.
				if (Series[pIndex].Header47.NinthIndex == 0)
				{
					if (ExtraValueSeries2[1][x] != 0)
						p1Added = false;
				}
				else if (Series[pIndex].Header47.NinthIndex == 1)
				{
					if (ExtraValueSeries2[0][x] != 0)
						p1Added = false;
				}
				else if (Series[pIndex].Header47.NinthIndex == 2)
				{
					if (ExtraValueSeries2[1][x] != 0)
						p1Added = false;
					if (ExtraValueSeries2[0][x] != 0)
						p1Added = false;
				}

				if (p1Added)
				{
					// An anchor past the end of prices stops the whole method, leaving later bars
					// unwritten.
					if (p1Index >= prices.Length)
						return;
					// Example: anchor price 200, pPercent 2 and FifteenthIndex 1 give 200 + 200 *
					// 0.02 = 204.
					Indicators[pIndex].Styles[pTimeFrame].Widths[x + pShift] = prices[p1Index] + prices[p1Index] * (offset / 100f);
				}

				// A zero at bar x, the unshifted index, is turned into NaN, so unwritten bars in
				// the loop range hold NaN rather than zero.
				if (Indicators[pIndex].Styles[pTimeFrame].Widths[x] == 0)
					Indicators[pIndex].Styles[pTimeFrame].Widths[x] = float.NaN;
			}
		}
	}
}
