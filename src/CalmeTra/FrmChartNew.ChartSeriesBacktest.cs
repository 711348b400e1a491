/*
 * Simulates long and short trades bar by bar from signal, filter and stop-level arrays. It writes
 * per-bar exit, entry, stop, target, equity, size and margin values into seven consecutive
 * indicator series starting at firstSeries, and appends one record to the barSeries field for each
 * entry. After the signal columns are normalized and the bar range is derived from FNextRHSBarTick
 * and the start and end offsets, each bar passes through re-entry tests, skip rules, the long
 * block, the short block, a flat-bar equity write and an optional repeat of the same bar. The
 * shared locals (entryPrice, quantity, stopPrice, capital, cost) describe one open position at a
 * time, and equity carries realized results from trade to trade. Settings come from
 * Series[chartIndex]._SystemOption, and an exception inside the loop is logged and ends the run
 * with the values written so far.
 */
using System;
using ColorPickerUi;

namespace CalmeTra
{
    public partial class FrmChartNew : System.Windows.Forms.Form
    {
        /// <summary>
        /// Reads tradePrices[0] for entry and reference prices and tradePrices[1] for exit prices,
        /// stopLevels[0] for long stop levels and stopLevels[1] for short ones, and highs and lows
        /// for per-bar hit tests. Signal and filter arrays may be null to switch that input off,
        /// but stopLevels itself must not be, and the normalization below can rewrite the signal
        /// arrays in place. tradePrices[0].Length sets the size of every output array and the upper
        /// limit of the bar range.
        /// </summary>
        private void BuildChartSeries(int chartIndex, int firstSeries, float[][] longEntrySignals, float[][] longEntryFilters, float[][] longExitSignals, float[][] shortEntrySignals, float[][] shortEntryFilters, float[][] shortExitSignals, float[][] stopLevels, float[][] tradePrices, float[] highs, float[] lows)
        {
			// firstBar and lastBar bound the simulated bars, with lastBar exclusive; the series
			// indexes are offsets from firstSeries.
			int entrySeries, exitSeries, stopSeries, targetSeries, equitySeries, sizeSeries, marginSeries, firstBar, lastBar;
			// Column to read inside each signal array; it stays -1 when the array is null, and the
			// matching no... flag then keeps that column from being read.
			int longEntryColumn = -1;
			int longFilterColumn = -1;
			int longExitColumn = -1;
			int shortEntryColumn = -1;
			int shortFilterColumn = -1;
			int shortExitColumn = -1;
			// Re-entry reference bar and price, reloaded at the top of each bar from
			// lastLongEntryBar or lastShortEntryBar.
			int longReferenceBar = -1;
			int shortReferenceBar = -1;
			// Most recent bar with a raw entry signal or an accepted re-entry on each side; -1
			// turns re-entry off for that side, and the exit paths set one of them back to -1.
			int lastLongEntryBar = -1;
			int lastShortEntryBar = -1;
			// Index of the newest trade record in barSeries; -1 until the first entry, incremented
			// once per entry, and checked before the visible-bar and extreme updates touch
			// barSeries.
			int tradeIndex = -1;
			bool noLongEntries, noLongExits, noLongFilters, noLongStops, noShortEntries, noShortExits, noShortFilters, noShortStops;
			// longSignal latches from the signal bar until a cancel or exit clears it; inLong and
			// longActive become true at entry, and longActive is what the short side checks to see
			// whether a long is open.
			bool longSignal = false;
			bool inLong = false;
			bool longExitSignal = false;
			// Trigger flags for the open position: break-even and trailing triggers are acted on
			// at the start of the next managed bar, while stopHit, targetHit and the stop-line
			// flags are settled later in the same bar.
			bool trailingTriggered = false;
			bool stopHit = false;
			bool longStopLineHit = false;
			bool breakEvenTriggered = false;
			bool breakEvenApplied = false;
			// Set at each entry and cleared only on a bar where break-even and trailing trigger
			// together, which drops the trailing trigger for that bar.
			bool longJustOpened = false;
			bool shortJustOpened = false;
			bool targetHit = false;
			bool longStopLineAllowed = false;
			bool trailingAllowed = false;
			bool timeExit = false;
			bool shortSignal = false;
			bool inShort = false;
			bool shortExitSignal = false;
			bool shortStopLineHit = false;
			bool shortStopLineAllowed = false;
			bool longReEntry = false;
			bool shortReEntry = false;
			// The *Cancelled pair lets OptReEnterAfterCancel restore a cancelled signal; the
			// *WasCancelled pair records which side was cancelled last, and each exit uses it to
			// choose whether to forget lastLongEntryBar or lastShortEntryBar.
			bool shortCancelled = false;
			bool longCancelled = false;
			// Set after a short exit when a long was cancelled, so the end of the loop steps bar
			// back by one and the same bar runs again.
			bool repeatBar = false;
			bool longWasCancelled = false;
			bool shortWasCancelled = false;
			int entryBar = -1;
			int exitBar = -1;
			// Size of the open trade; the short side writes it to the size series as a negative
			// number.
			int quantity = 0;
			// Counts entries made while equity is below zero and resets at an entry with equity at
			// or above zero; compared with OptMaxLosses near the top of each bar.
			int losingStreak = 0;
			int barsInTrade = 0;
			float stopPrice = 0;
			float trailPrice = 0;
			float targetPrice = 0;
			float breakEvenPrice = 0;
			// capital is the base for percent results and capital-based sizing; cost is capital
			// times OptCostValue percent and is subtracted once per closed trade in the equity
			// sum.
			float capital = 0;
			float entryPrice = 0;
			float profit = 0;
			// Running realized result, changed only when a trade closes and only when
			// OptPercentResult is not 1; in percent mode it stays 0, so compounding then adds
			// nothing to capital.
			float equity = 0;
			float profitPercent = 0;
			float slippage = 0;
			float cost = 0;
			float barHigh, barLow;
			// barSeries is a field, so each call starts from an empty trade list that the loop
			// grows by one record per entry.
			barSeries = new LongRecord[0];
			// Gap between the entry reference price and the initial stop, recomputed on every
			// managed bar and used both to find the break-even trigger and to place the stop it
			// sets.
			float riskDistance = 0;
			float breakEvenBase = 0;
			bool shortActive = false;
			bool longActive = false;
			// Holds the table string written by the last exit; each side's entry cancel test
			// compares it with a string that closes of the opposite side store.
			string lastExitReason = "";
			// Ratcheting stop taken from the stop-level series; 0 means not yet started for the
			// current trade, and every exit resets it to 0.
			float stopLine = 0;
			float longReferencePrice, shortReferencePrice;
			DateTime barDate, barTime, limitTime;
			// When the configured column index is above 1, column 0 is used instead and every
			// nonzero value in it is rewritten to 1 in the caller's array, because the loop treats
			// only exactly 1 as a signal: 2.5 becomes 1 and 0 stays 0. Columns 0 and 1 are read
			// unchanged, so their values must already be exactly 1 to count. The same rule is
			// applied to all six signal and filter inputs.
			if (longEntrySignals == null) noLongEntries = true;
			else
			{
				noLongEntries = false;
				longEntryColumn = Series[chartIndex]._SignalColumns.LongEntry;
				if (longEntryColumn > 1)
				{
					longEntryColumn = 0;
					for (int index = 0; index < longEntrySignals[longEntryColumn].Length; index++)
					{
						if (longEntrySignals[longEntryColumn][index] != 0) longEntrySignals[longEntryColumn][index] = 1;
					}
				}
			}
			if (longEntryFilters == null) noLongFilters = true;
			else
			{
				noLongFilters = false;
				longFilterColumn = Series[chartIndex]._SignalColumns.LongEntryFilter;
				if (longFilterColumn > 1)
				{
					longFilterColumn = 0;
					for (int index = 0; index < longEntryFilters[longFilterColumn].Length; index++)
					{
						if (longEntryFilters[longFilterColumn][index] != 0) longEntryFilters[longFilterColumn][index] = 1;
					}
				}
			}
			if (longExitSignals == null) noLongExits = true;
			else
			{
				noLongExits = false;
				longExitColumn = Series[chartIndex]._SignalColumns.LongExit;
				if (longExitColumn > 1)
				{
					longExitColumn = 0;
					for (int index = 0; index < longExitSignals[longExitColumn].Length; index++)
					{
						if (longExitSignals[longExitColumn][index] != 0) longExitSignals[longExitColumn][index] = 1;
					}
				}
			}
			// Stops are switched off per side by a null row rather than a null array, so
			// stopLevels needs at least two rows.
			if (stopLevels[0] == null) noLongStops = true;
			else noLongStops = false;
			if (shortEntrySignals == null) noShortEntries = true;
			else
			{
				noShortEntries = false;
				shortEntryColumn = Series[chartIndex]._SignalColumns.ShortEntry;
				if (shortEntryColumn > 1)
				{
					shortEntryColumn = 0;
					for (int index = 0; index < shortEntrySignals[shortEntryColumn].Length; index++)
					{
						if (shortEntrySignals[shortEntryColumn][index] != 0) shortEntrySignals[shortEntryColumn][index] = 1;
					}
				}
			}
			if (shortEntryFilters == null) noShortFilters = true;
			else
			{
				noShortFilters = false;
				shortFilterColumn = Series[chartIndex]._SignalColumns.ShortEntryFilter;
				if (shortFilterColumn > 1)
				{
					shortFilterColumn = 0;
					for (int index = 0; index < shortEntryFilters[shortFilterColumn].Length; index++)
					{
						if (shortEntryFilters[shortFilterColumn][index] != 0) shortEntryFilters[shortFilterColumn][index] = 1;
					}
				}
			}
			if (shortExitSignals == null) noShortExits = true;
			else
			{
				noShortExits = false;
				shortExitColumn = Series[chartIndex]._SignalColumns.ShortExit;
				if (shortExitColumn > 1)
				{
					shortExitColumn = 0;
					for (int index = 0; index < shortExitSignals[shortExitColumn].Length; index++)
					{
						if (shortExitSignals[shortExitColumn][index] != 0) shortExitSignals[shortExitColumn][index] = 1;
					}
				}
			}
			if (stopLevels[1] == null) noShortStops = true;
			else noShortStops = false;
			// The seven outputs occupy consecutive style slots in this order: exit, entry, stop,
			// target, equity, size, margin.
			exitSeries = firstSeries;
			entrySeries = firstSeries + 1;
			stopSeries = firstSeries + 2;
			targetSeries = firstSeries + 3;
			equitySeries = firstSeries + 4;
			sizeSeries = firstSeries + 5;
			marginSeries = firstSeries + 6;
			// Fresh arrays clear any earlier run; bars the loop never writes stay 0, so the entry
			// and exit series are nonzero only where a trade opened or closed.
			Indicators[chartIndex].Styles[exitSeries].Widths = new float[tradePrices[0].Length];
			Indicators[chartIndex].Styles[entrySeries].Widths = new float[tradePrices[0].Length];
			Indicators[chartIndex].Styles[stopSeries].Widths = new float[tradePrices[0].Length];
			Indicators[chartIndex].Styles[targetSeries].Widths = new float[tradePrices[0].Length];
			Indicators[chartIndex].Styles[equitySeries].Widths = new float[tradePrices[0].Length];
			Indicators[chartIndex].Styles[sizeSeries].Widths = new float[tradePrices[0].Length];
			Indicators[chartIndex].Styles[marginSeries].Widths = new float[tradePrices[0].Length];
			// Example: FNextRHSBarTick 10, OptStartOffset 5 and OptEndOffset 300 give firstBar 10
			// + 5 + 1 = 16 and lastBar |10 − 300 + 1| = 289, so bars 16 through 288 are simulated.
			firstBar = FNextRHSBarTick + Series[chartIndex]._SystemOption.OptStartOffset + 1;
			lastBar = Math.Abs(FNextRHSBarTick - Series[chartIndex]._SystemOption.OptEndOffset + 1);
			// A negative first bar becomes 1; a range that starts or ends past
			// tradePrices[0].Length ends the method with only the cleared arrays and an empty
			// barSeries.
			if (firstBar < 0) firstBar = 1;
			if (lastBar < 0) return;
			if (firstBar > tradePrices[0].Length) return;
			if (lastBar > tradePrices[0].Length) return;
			// Any exception inside the loop is logged by the catch at the end and stops the run,
			// leaving the series and records written up to that bar. One example is a bar index
			// past the end when OptEntryDelay or OptExitDelay pushes it beyond the arrays.
			try
			{
				// Each bar runs in this order: stop-level gate, long and short re-entry tests,
				// Saturday and loss-limit skips, long block, short block, flat-bar equity write
				// and optional repeat. Any continue skips everything after it for that bar,
				// including the flat-bar equity write.
				for (int bar = firstBar; bar < lastBar; bar++)
				{
					// A zero stop level on either enabled side skips the bar entirely, so nothing
					// is written for it and an open position carries over unchanged.
					if (noLongStops == false && stopLevels[0][bar] == 0) continue;
					if (noShortStops == false && stopLevels[1][bar] == 0) continue;
					// Long re-entry runs when OptReEntry is 1, no long exit signal is pending and
					// a long entry bar is remembered. Once the current price exceeds the reference
					// by OptReEntryDistance, the reference moves to this bar, so the next re-entry
					// needs a further move of the same size. An entry is forced only when neither
					// side is active.
					if (Series[chartIndex]._SystemOption.OptReEntry == 1 && longExitSignal == false && lastLongEntryBar >= 0)
					{
						longReferencePrice = tradePrices[0][lastLongEntryBar];
						longReferenceBar = lastLongEntryBar;
						if (Series[chartIndex]._SystemOption.OptReEntryInPoints == 1)
						{
							// Points: reference 50 and distance 2 need a price above 52. A zero
							// reference price also passes.
							if (tradePrices[0][bar] > longReferencePrice + Series[chartIndex]._SystemOption.OptReEntryDistance || longReferencePrice == 0)
							{
								longReferenceBar = bar;
								longReferencePrice = tradePrices[0][longReferenceBar];
								lastLongEntryBar = longReferenceBar;
								if (longActive == false && shortActive == false)
								{
									longSignal = true;
									longReEntry = true;
								}
							}
						}
						else
						{
							// Percent of the reference: reference 50 and distance 2 need a price
							// above 50 + 2 × 50 / 100 = 51.
							if (tradePrices[0][bar] > longReferencePrice + Series[chartIndex]._SystemOption.OptReEntryDistance * longReferencePrice / 100 || longReferencePrice == 0)
							{
								longReferenceBar = bar;
								longReferencePrice = tradePrices[0][longReferenceBar];
								lastLongEntryBar = longReferenceBar;
								if (longActive == false && shortActive == false)
								{
									longSignal = true;
									longReEntry = true;
								}
							}
						}
					}
					// Short re-entry mirrors the long test with the price required to fall below
					// the reference; a zero reference does not pass here.
					if (Series[chartIndex]._SystemOption.OptReEntry == 1 && shortExitSignal == false && lastShortEntryBar >= 0)
					{
						shortReferencePrice = tradePrices[0][lastShortEntryBar];
						shortReferenceBar = lastShortEntryBar;
						if (Series[chartIndex]._SystemOption.OptReEntryInPoints == 1)
						{
							// Points: reference 50 and distance 2 need a price below 48; in
							// percent mode below, the same inputs need a price below 49.
							if (tradePrices[0][bar] < shortReferencePrice - Series[chartIndex]._SystemOption.OptReEntryDistance)
							{
								shortReferenceBar = bar;
								shortReferencePrice = tradePrices[0][shortReferenceBar];
								lastShortEntryBar = shortReferenceBar;
								if (longActive == false && shortActive == false)
								{
									shortSignal = true;
									shortReEntry = true;
								}
							}
						}
						else
						{
							if (tradePrices[0][bar] < shortReferencePrice - Series[chartIndex]._SystemOption.OptReEntryDistance * shortReferencePrice / 100)
							{
								shortReferenceBar = bar;
								shortReferencePrice = tradePrices[0][shortReferenceBar];
								lastShortEntryBar = shortReferenceBar;
								if (longActive == false && shortActive == false)
								{
									shortSignal = true;
									shortReEntry = true;
								}
							}
						}
					}
					// Bar Ids are read as OLE Automation dates for the periods listed and as
					// seconds after BaseDate otherwise; a Saturday bar is skipped before any
					// series is written.
					if (Series[chartIndex]._SystemOption.OptSkipSaturday == 1)
					{
						if (FChartPeriod == 'D' || FChartPeriod == 'W' || FChartPeriod == 'Q' || FChartPeriod == 'M' || FChartPeriod == 'H' || FChartPeriod == 'Y') barDate = DateTime.FromOADate(Bars[bar].Id);
						else barDate = BaseDate.AddSeconds(Bars[bar].Id);
						if (barDate.DayOfWeek == DayOfWeek.Saturday) continue;
					}
					// Once the streak equals OptMaxLosses, every later bar is skipped as well,
					// because the streak only changes at an entry and no entry can happen on a
					// skipped bar.
					if (Series[chartIndex]._SystemOption.OptLimitLosses == 1 && losingStreak == Series[chartIndex]._SystemOption.OptMaxLosses)
					{
						continue;
					}
					// Long side: latch or cancel the signal, close an open short when a long
					// signal arrives, open a long, manage an open long, then settle at most one
					// long exit.
					if (noLongEntries == false)
					{
						// A 1 in the signal column latches longSignal, which stays true on later
						// bars until a cancel or exit clears it, and records the bar for re-entry.
						if (longEntrySignals[longEntryColumn][bar] == 1)
						{
							longSignal = true;
							lastLongEntryBar = bar;
						}
						// With OptEntryCancel, a long signal on the same bar as the last recorded
						// exit is cancelled, and the long side is marked as the side cancelled
						// last.
						if (exitBar > -1 && Series[chartIndex]._SystemOption.OptEntryCancel == 1)
						{
							if (longSignal == true && exitBar == bar)
							{
								longSignal = false;
								longCancelled = true;
								longWasCancelled = true;
								shortWasCancelled = false;
							}
						}
						// Also cancelled while a short is active, or when the last exit stored the
						// string that short closes write.
						if (longSignal == true && Series[chartIndex]._SystemOption.OptEntryCancel == 1 && (shortActive == true || lastExitReason == EmbeddedStringTable.ReadString(9562)))
						{
							longSignal = false;
							longCancelled = true;
							longWasCancelled = true;
							shortWasCancelled = false;
						}
						// With OptReEnterAfterCancel, a cancelled long signal is restored as soon
						// as no short is active, which can undo the cancel above on the same bar.
						if (shortActive == false && Series[chartIndex]._SystemOption.OptReEnterAfterCancel == 1 && longCancelled == true)
						{
							longSignal = true;
							longCancelled = false;
						}
						// Reversal: a long signal while a short is open, plus a short exit signal
						// on this bar, closes the short at tradePrices[1][bar]. Profit is quantity
						// × (entryPrice − exit price): 100 × (50 − 48) = 200.
						if (noShortExits == false && longSignal == true && shortActive == true)
						{
							if (shortExitSignals[shortExitColumn][bar] == 1)
							{
								exitBar = bar;
								Indicators[chartIndex].Styles[exitSeries].Widths[exitBar] = tradePrices[1][exitBar];
								profit = quantity * (entryPrice - tradePrices[1][exitBar]);
								// Percent result against the trade's capital: 200 / 10000 × 100 =
								// 2.
								profitPercent = profit / capital * 100;
								// In percent mode the equity series shows this trade's percent
								// minus OptCostValue and equity is left alone; otherwise equity
								// accumulates, e.g. 500 + 200 − 10 = 690.
								if (Series[chartIndex]._SystemOption.OptPercentResult == 1)
								{
									Indicators[chartIndex].Styles[equitySeries].Widths[bar] = profitPercent - Series[chartIndex]._SystemOption.OptCostValue;
								}
								else
								{
									Indicators[chartIndex].Styles[equitySeries].Widths[bar] = profit + equity - cost;
									equity = profit + equity - cost;
								}
								// Closes the current record: Height, Rate and Revision take this
								// bar's values, Label takes the caption and Status its length,
								// which later code uses to rebuild the label string.
								barSeries[tradeIndex].Height = Bars[bar].Id;
								barSeries[tradeIndex].Rate = Bars[bar].Heading;
								barSeries[tradeIndex].Label = captionUp.ToCharArray();
								barSeries[tradeIndex].Status = (byte)captionUp.Length;
								barSeries[tradeIndex].Revision = bar;
								barSeries[tradeIndex].Right = Indicators[chartIndex].Styles[marginSeries].Widths[bar];
								// A zero margin on this bar falls back to the previous bar's
								// margin, which needs bar to be at least 1.
								if (barSeries[tradeIndex].Right == 0) barSeries[tradeIndex].Right = Indicators[chartIndex].Styles[marginSeries].Widths[bar - 1];
								barHigh = Bars[bar].Longitude;
								barLow = Bars[bar].Latitude;
								// Left only rises and Top only falls, so the record keeps the
								// largest Bars[].Longitude and smallest Bars[].Latitude seen while
								// it is the newest record.
								if (barSeries[tradeIndex].Left < barHigh)
								{
									barSeries[tradeIndex].Left = Bars[bar].Longitude;
								}
								if (barSeries[tradeIndex].Top > barLow)
								{
									barSeries[tradeIndex].Top = Bars[bar].Latitude;
								}
								// Clears the short position's state, so the next trade starts
								// without a target or a stop line.
								targetPrice = 0;
								stopLine = 0;
								shortActive = false;
								lastExitReason = EmbeddedStringTable.ReadString(9562);
								shortSignal = false;
								inShort = false;
								targetHit = false;
								breakEvenApplied = false;
								breakEvenTriggered = false;
								stopHit = false;
								trailingTriggered = false;
								timeExit = false;
								barsInTrade = 0;
								lastShortEntryBar = -1;
								riskDistance = 0;
							}
						}
						// Reached only if the reversal above did not fire, since that sets
						// shortActive to false. All three branches below close the short the same
						// way at tradePrices[1][bar]; the comparison of stopLevels[0][bar] with
						// Bars[bar].Heading and the noLongStops test only choose which copy runs.
						if (longSignal == true && shortActive == true)
						{
							if (noLongStops == false)
							{
								if (stopLevels[0][bar] < Bars[bar].Heading)
								{
									exitBar = bar;
									Indicators[chartIndex].Styles[exitSeries].Widths[exitBar] = tradePrices[1][exitBar];
									profit = quantity * (entryPrice - tradePrices[1][exitBar]);
									profitPercent = profit / capital * 100;
									if (Series[chartIndex]._SystemOption.OptPercentResult == 1)
									{
										Indicators[chartIndex].Styles[equitySeries].Widths[bar] = profitPercent - Series[chartIndex]._SystemOption.OptCostValue;
									}
									else
									{
										Indicators[chartIndex].Styles[equitySeries].Widths[bar] = profit + equity - cost;
										equity = profit + equity - cost;
									}
									barSeries[tradeIndex].Height = Bars[bar].Id;
									barSeries[tradeIndex].Rate = Bars[bar].Heading;
									barSeries[tradeIndex].Label = captionUp.ToCharArray();
									barSeries[tradeIndex].Status = (byte)captionUp.Length;
									barSeries[tradeIndex].Revision = bar;
									barSeries[tradeIndex].Right = Indicators[chartIndex].Styles[marginSeries].Widths[bar];
									if (barSeries[tradeIndex].Right == 0) barSeries[tradeIndex].Right = Indicators[chartIndex].Styles[marginSeries].Widths[bar - 1];
									barHigh = Bars[bar].Longitude;
									barLow = Bars[bar].Latitude;
									if (barSeries[tradeIndex].Left < barHigh)
									{
										barSeries[tradeIndex].Left = Bars[bar].Longitude;
									}
									if (barSeries[tradeIndex].Top > barLow)
									{
										barSeries[tradeIndex].Top = Bars[bar].Latitude;
									}
									targetPrice = 0;
									stopLine = 0;
									shortActive = false;
									lastExitReason = EmbeddedStringTable.ReadString(9562);
									shortSignal = false;
									inShort = false;
									targetHit = false;
									breakEvenApplied = false;
									breakEvenTriggered = false;
									stopHit = false;
									trailingTriggered = false;
									timeExit = false;
									barsInTrade = 0;
									riskDistance = 0;
									lastShortEntryBar = -1;
								}
								else
								{
									exitBar = bar;
									Indicators[chartIndex].Styles[exitSeries].Widths[exitBar] = tradePrices[1][exitBar];
									profit = quantity * (entryPrice - tradePrices[1][exitBar]);
									profitPercent = profit / capital * 100;
									if (Series[chartIndex]._SystemOption.OptPercentResult == 1)
									{
										Indicators[chartIndex].Styles[equitySeries].Widths[bar] = profitPercent - Series[chartIndex]._SystemOption.OptCostValue;
									}
									else
									{
										Indicators[chartIndex].Styles[equitySeries].Widths[bar] = profit + equity - cost;
										equity = profit + equity - cost;
									}
									barSeries[tradeIndex].Height = Bars[bar].Id;
									barSeries[tradeIndex].Rate = Bars[bar].Heading;
									barSeries[tradeIndex].Label = captionUp.ToCharArray();
									barSeries[tradeIndex].Status = (byte)captionUp.Length;
									barSeries[tradeIndex].Revision = bar;
									barSeries[tradeIndex].Right = Indicators[chartIndex].Styles[marginSeries].Widths[bar];
									if (barSeries[tradeIndex].Right == 0) barSeries[tradeIndex].Right = Indicators[chartIndex].Styles[marginSeries].Widths[bar - 1];
									barHigh = Bars[bar].Longitude;
									barLow = Bars[bar].Latitude;
									if (barSeries[tradeIndex].Left < barHigh)
									{
										barSeries[tradeIndex].Left = Bars[bar].Longitude;
									}
									if (barSeries[tradeIndex].Top > barLow)
									{
										barSeries[tradeIndex].Top = Bars[bar].Latitude;
									}
									targetPrice = 0;
									stopLine = 0;
									shortActive = false;
									lastExitReason = EmbeddedStringTable.ReadString(9562);
									shortSignal = false;
									inShort = false;
									targetHit = false;
									breakEvenApplied = false;
									breakEvenTriggered = false;
									stopHit = false;
									trailingTriggered = false;
									timeExit = false;
									barsInTrade = 0;
									riskDistance = 0;
									lastShortEntryBar = -1;
								}
							}
							else
							{
								exitBar = bar;
								Indicators[chartIndex].Styles[exitSeries].Widths[exitBar] = tradePrices[1][exitBar];
								profit = quantity * (entryPrice - tradePrices[1][exitBar]);
								profitPercent = profit / capital * 100;
								if (Series[chartIndex]._SystemOption.OptPercentResult == 1)
								{
									Indicators[chartIndex].Styles[equitySeries].Widths[bar] = profitPercent - Series[chartIndex]._SystemOption.OptCostValue;
								}
								else
								{
									Indicators[chartIndex].Styles[equitySeries].Widths[bar] = profit + equity - cost;
									equity = profit + equity - cost;
								}
								barSeries[tradeIndex].Height = Bars[bar].Id;
								barSeries[tradeIndex].Rate = Bars[bar].Heading;
								barSeries[tradeIndex].Label = captionUp.ToCharArray();
								barSeries[tradeIndex].Status = (byte)captionUp.Length;
								barSeries[tradeIndex].Revision = bar;
								barSeries[tradeIndex].Right = Indicators[chartIndex].Styles[marginSeries].Widths[bar];
								if (barSeries[tradeIndex].Right == 0) barSeries[tradeIndex].Right = Indicators[chartIndex].Styles[marginSeries].Widths[bar - 1];
								barHigh = Bars[bar].Longitude;
								barLow = Bars[bar].Latitude;
								if (barSeries[tradeIndex].Left < barHigh)
								{
									barSeries[tradeIndex].Left = Bars[bar].Longitude;
								}
								if (barSeries[tradeIndex].Top > barLow)
								{
									barSeries[tradeIndex].Top = Bars[bar].Latitude;
								}
								targetPrice = 0;
								stopLine = 0;
								shortActive = false;
								lastExitReason = EmbeddedStringTable.ReadString(9562);
								shortSignal = false;
								inShort = false;
								targetHit = false;
								breakEvenApplied = false;
								breakEvenTriggered = false;
								stopHit = false;
								trailingTriggered = false;
								timeExit = false;
								barsInTrade = 0;
								riskDistance = 0;
								lastShortEntryBar = -1;
							}
						}
						// Opens a long when the latched signal passes the filter (or no filter is
						// given) and no long is open. A pending re-entry opens regardless of
						// signal, filter and inLong, and its flag is consumed here.
						if ((longSignal == true && inLong == false && (noLongFilters == true || longEntryFilters[longFilterColumn][bar] == 1)) || longReEntry == true)
						{
							longReEntry = false;
							longJustOpened = true;
							// In OptStopMode 0 the entry is refused when the bar's low is already
							// below the long stop level. The equity series then gets equity minus
							// the last trade's cost, the signal is dropped, and the rest of the
							// bar, including the short block, is skipped.
							if (noLongStops == false)
							{
								if (Series[chartIndex]._SystemOption.OptStopMode == 0)
								{
									if (lows[bar] < stopLevels[0][bar])
									{
										Indicators[chartIndex].Styles[equitySeries].Widths[bar] = equity - cost;
										longSignal = false;
										continue;
									}
								}
							}
							// For period '7' while flat, bars at or before the market-open time
							// are refused and carry the previous bar's equity value forward. Times
							// are BaseDate plus a number of seconds, compared by time of day only,
							// so a 09:30 limit refuses both 09:15 and 09:30 bars.
							if (Series[chartIndex]._SystemOption.OptSkipBeforeOpen == 1 && FChartPeriod == '7')
							{
								if (shortActive == false && longActive == false)
								{
									barTime = BaseDate.AddSeconds(Bars[bar].Id);
									limitTime = BaseDate.AddSeconds(Series[chartIndex]._SystemOption.OptMarketOpenTime);
									if (barTime.TimeOfDay <= limitTime.TimeOfDay)
									{
										Indicators[chartIndex].Styles[equitySeries].Widths[bar] = Indicators[chartIndex].Styles[equitySeries].Widths[bar - 1];
										longSignal = false;
										continue;
									}
								}
							}
							// Same rule for the last-entry time, refusing bars at or after it:
							// with a 15:30 limit a 15:30 bar is refused and a 15:25 bar is
							// allowed.
							if (Series[chartIndex]._SystemOption.OptSkipAfterLastEntry == 1 && FChartPeriod == '7')
							{
								if (shortActive == false && longActive == false)
								{
									barTime = BaseDate.AddSeconds(Bars[bar].Id);
									limitTime = BaseDate.AddSeconds(Series[chartIndex]._SystemOption.OptLastEntryTime);
									if (barTime.TimeOfDay >= limitTime.TimeOfDay)
									{
										Indicators[chartIndex].Styles[equitySeries].Widths[bar] = Indicators[chartIndex].Styles[equitySeries].Widths[bar - 1];
										longSignal = false;
										continue;
									}
								}
							}
							inLong = true;
							longActive = true;
							// Entry marks go to entryBar = bar + OptEntryDelay: a delay of 2 on
							// bar 40 writes at bar 42 and reads that bar's prices, while the
							// record still takes this bar's Id.
							entryBar = bar + Series[chartIndex]._SystemOption.OptEntryDelay;
							// At the signal price, slippage is added as a percentage and capped at
							// Bars[entryBar].Longitude: 100 with 0.5 gives 100.5, or 100.3 if
							// Longitude is 100.3. Otherwise the entry uses Bars[entryBar].Heading.
							if (Series[chartIndex]._SystemOption.OptEntryAtSignalPrice == 1)
							{
								entryPrice = tradePrices[0][entryBar];
								slippage = entryPrice * Series[chartIndex]._SystemOption.OptSlippage / 100;
								entryPrice += slippage;
								if (entryPrice > Bars[entryBar].Longitude) entryPrice = Bars[entryBar].Longitude;
							}
							else
							{
								entryPrice = Bars[entryBar].Heading;
							}
							// Points mode: entry 100.5, OptStopLoss 2, OptStopBuffer 0.5 and
							// OptProfitTarget 5 give a stop of 99 and a target of 105.5. A zero
							// OptStopLoss or OptProfitTarget leaves that price unassigned, so it
							// keeps whatever value it already held.
							if (Series[chartIndex]._SystemOption.OptPercentStops == 0)
							{
								if (Series[chartIndex]._SystemOption.OptStopLoss != 0)
								{
									stopPrice = entryPrice - Series[chartIndex]._SystemOption.OptStopLoss + Series[chartIndex]._SystemOption.OptStopBuffer;
								}
								if (Series[chartIndex]._SystemOption.OptProfitTarget != 0)
								{
									targetPrice = entryPrice + Series[chartIndex]._SystemOption.OptProfitTarget;
								}
							}
							else
							{
								if (Series[chartIndex]._SystemOption.OptStopLoss != 0)
								{
									// Percent example: entry 100 with stop loss 2 and buffer 0.5
									// gives 100 − 2 + 0.5 = 98.5, and a 5 percent target gives
									// 105.
									stopPrice = entryPrice - Series[chartIndex]._SystemOption.OptStopLoss * entryPrice / 100 + Series[chartIndex]._SystemOption.OptStopBuffer * entryPrice / 100;
								}
								if (Series[chartIndex]._SystemOption.OptProfitTarget != 0)
								{
									targetPrice = entryPrice + Series[chartIndex]._SystemOption.OptProfitTarget * entryPrice / 100;
								}
							}
							// Compounding adds realized equity to the balance: 10000 + 500 =
							// 10500, and with OptCostValue 0.1 the cost is 10500 × 0.1 / 100 =
							// 10.5.
							capital = Series[chartIndex]._SystemOption.OptLongBalance;
							if (Series[chartIndex]._SystemOption.OptCompound == 1)
							{
								capital += equity;
							}
							// barWidth, a field of the form, takes the long balance here; the
							// short entry does not set it.
							barWidth = Series[chartIndex]._SystemOption.OptLongBalance;
							cost = capital * Series[chartIndex]._SystemOption.OptCostValue / 100;
							// Risk sizing divides OptLongRisk by the stop distance: 500 / 2 = 250
							// units, or with a lot size of 100, 250 − 250 % 100 = 200. In percent
							// mode the distance is OptStopLoss × entryPrice / 100. A zero stop
							// distance or lot size ends in an exception that the catch logs.
							if (Series[chartIndex]._SystemOption.OptSizeByRisk == 1)
							{
								if (Series[chartIndex]._SystemOption.OptPercentStops == 0)
								{
									quantity = Convert.ToInt32(Math.Truncate(Series[chartIndex]._SystemOption.OptLongRisk / Series[chartIndex]._SystemOption.OptStopLoss));
									if (Series[chartIndex]._SystemOption.OptLotSize != 1)
									{
										quantity -= quantity % Series[chartIndex]._SystemOption.OptLotSize;
									}
								}
								else
								{
									quantity = Convert.ToInt32(Math.Truncate(Series[chartIndex]._SystemOption.OptLongRisk / (Series[chartIndex]._SystemOption.OptStopLoss * entryPrice / 100)));
									if (Series[chartIndex]._SystemOption.OptLotSize != 1)
									{
										quantity -= quantity % Series[chartIndex]._SystemOption.OptLotSize;
									}
								}
							}
							else
							{
								// Fixed sizing uses OptFixedQuantity as given; otherwise capital
								// buys whole units: 10500 / 100.5 = 104.47 truncates to 104, and a
								// lot size of 10 makes it 100.
								if (Series[chartIndex]._SystemOption.OptFixedSize == 1)
								{
									quantity = Series[chartIndex]._SystemOption.OptFixedQuantity;
								}
								else
								{
									quantity = Convert.ToInt32(Math.Truncate(capital / entryPrice));
									if (Series[chartIndex]._SystemOption.OptLotSize != 1)
									{
										quantity -= quantity % Series[chartIndex]._SystemOption.OptLotSize;
									}
								}
							}
							// Entry, stop, target, size and equity marks are written at entryBar;
							// the equity mark is equity minus this trade's cost.
							Indicators[chartIndex].Styles[entrySeries].Widths[entryBar] = entryPrice;
							Indicators[chartIndex].Styles[stopSeries].Widths[entryBar] = stopPrice;
							Indicators[chartIndex].Styles[targetSeries].Widths[entryBar] = targetPrice;
							Indicators[chartIndex].Styles[sizeSeries].Widths[entryBar] = quantity;
							Indicators[chartIndex].Styles[equitySeries].Widths[entryBar] = equity - cost;
							// The streak counts entries opened while equity is negative: equity
							// −50 adds one, and equity at or above 0 resets it.
							if (equity < 0) losingStreak++;
							else losingStreak = 0;
							// Each entry grows barSeries by one record through Array.Resize;
							// Sequence is 1-based, Kind 0 marks a long, and Ticks and Scale hold
							// the quantity and entry price.
							tradeIndex++;
							Array.Resize(ref barSeries, tradeIndex + 1);
							barSeries[tradeIndex].Sequence = tradeIndex + 1;
							barSeries[tradeIndex].Kind = 0;
							barSeries[tradeIndex].Ticks = quantity;
							barSeries[tradeIndex].Scale = entryPrice;
							barSeries[tradeIndex].Width = Bars[bar].Id;
							barSeries[tradeIndex].Left = Bars[bar].Longitude;
							barSeries[tradeIndex].Top = Bars[bar].Latitude;
							// With both stop sources on, the initial margin is the higher of
							// stopPrice and the long stop level at entryBar: 98.5 against 97 gives
							// 98.5. With no stop levels it is stopPrice, with levels but no
							// OptStopLoss it is the level, and the record's Bottom and Right take
							// the same value.
							if (noLongStops == false && Series[chartIndex]._SystemOption.OptStopLoss != 0)
							{
								if (stopPrice > stopLevels[0][entryBar])
								{
									Indicators[chartIndex].Styles[marginSeries].Widths[entryBar] = stopPrice;
									barSeries[tradeIndex].Bottom = stopPrice;
									barSeries[tradeIndex].Right = stopPrice;
								}
								else
								{
									Indicators[chartIndex].Styles[marginSeries].Widths[entryBar] = stopLevels[0][entryBar];
									barSeries[tradeIndex].Bottom = stopLevels[0][entryBar];
									barSeries[tradeIndex].Right = stopLevels[0][entryBar];
								}
							}
							else
							{
								if (noLongStops == true)
								{
									Indicators[chartIndex].Styles[marginSeries].Widths[entryBar] = stopPrice;
									barSeries[tradeIndex].Bottom = stopPrice;
									barSeries[tradeIndex].Right = stopPrice;
								}
								else
								{
									if (Series[chartIndex]._SystemOption.OptStopLoss == 0)
									{
										Indicators[chartIndex].Styles[marginSeries].Widths[entryBar] = stopLevels[0][entryBar];
										barSeries[tradeIndex].Bottom = stopLevels[0][entryBar];
										barSeries[tradeIndex].Right = stopLevels[0][entryBar];
									}
								}
							}
							// In OptStopMode 1 the margin at this bar and the record's Bottom and
							// Right are replaced by stopPrice.
							if (Series[chartIndex]._SystemOption.OptStopMode == 1)
							{
								Indicators[chartIndex].Styles[marginSeries].Widths[bar] = stopPrice;
								barSeries[tradeIndex].Bottom = stopPrice;
								barSeries[tradeIndex].Right = stopPrice;
							}
							// The captionDate label marks the record as open, and the visible-bar
							// update further down only refreshes records still carrying it.
							// Version keeps the signal bar, while Revision later holds the bar of
							// the last update.
							barSeries[tradeIndex].Height = Bars[bar].Id;
							barSeries[tradeIndex].Rate = Bars[bar].Heading;
							barSeries[tradeIndex].Label = captionDate.ToCharArray();
							barSeries[tradeIndex].Status = (byte)captionDate.Length;
							barSeries[tradeIndex].Version = bar;
							// continue ends the bar after an entry, so the short block and the
							// flat-bar equity write do not run; management starts on the next bar.
							shortSignal = false;
							inShort = false;
							continue;
						}
						// Managing an open long: earlier triggers are applied first, exit
						// conditions are tested on this bar, new triggers are detected for the
						// next bar, then the stop, target, size, equity and margin series are
						// written.
						if (longSignal == true && inLong == true)
						{
							// A break-even detected on an earlier bar moves the stop to
							// breakEvenBase + riskDistance × OptBreakEvenRatio: base 98.5, risk
							// 1.5 and ratio 1 give 100.
							if (breakEvenTriggered == true)
							{
								stopPrice = breakEvenBase + riskDistance * Series[chartIndex]._SystemOption.OptBreakEvenRatio;
								breakEvenApplied = true;
								breakEvenTriggered = false;
							}
							// A trailing trigger from an earlier bar puts the stop OptTrailingStop
							// below trailPrice but not below the previous bar's stop: trailPrice
							// 106 and a trail of 2 give 104, which becomes 104.5 if the prior stop
							// was 104.5.
							if (Series[chartIndex]._SystemOption.OptTrailingStop != 0)
							{
								if (trailingTriggered == true)
								{
									if (Series[chartIndex]._SystemOption.OptPercentStops == 0)
									{
										stopPrice = trailPrice - Series[chartIndex]._SystemOption.OptTrailingStop;
										if (stopPrice < Indicators[chartIndex].Styles[stopSeries].Widths[bar - 1]) stopPrice = Indicators[chartIndex].Styles[stopSeries].Widths[bar - 1];
									}
									else
									{
										stopPrice = trailPrice - Series[chartIndex]._SystemOption.OptTrailingStop * trailPrice / 100;
										if (stopPrice < Indicators[chartIndex].Styles[stopSeries].Widths[bar - 1]) stopPrice = Indicators[chartIndex].Styles[stopSeries].Widths[bar - 1];
									}
									trailingTriggered = false;
								}
							}
							// Target and stop tests use this bar's high and low, and a zero low
							// never counts as a stop hit. Both may set exitBar; the exit blocks
							// below settle only one of them.
							if (Series[chartIndex]._SystemOption.OptProfitTarget != 0)
							{
								if (highs[bar] >= targetPrice)
								{
									exitBar = bar;
									targetHit = true;
								}
							}
							if (Series[chartIndex]._SystemOption.OptStopLoss != 0)
							{
								if (lows[bar] <= stopPrice && lows[bar] != 0)
								{
									exitBar = bar;
									stopHit = true;
								}
							}
							// With break-even on and OptStopMode 1, the stop line is ignored until
							// break-even has been applied; in every other case it is allowed.
							if (Series[chartIndex]._SystemOption.OptBreakEven == 1)
							{
								longStopLineAllowed = true;
								if (Series[chartIndex]._SystemOption.OptStopMode == 1)
								{
									longStopLineAllowed = false;
									if (breakEvenApplied == true) longStopLineAllowed = true;
								}
							}
							else longStopLineAllowed = true;
							if (longStopLineAllowed == true)
							{
								if (noLongStops == false)
								{
									// The stop line starts at the higher of this and the previous
									// bar's long stop level and afterwards only rises: levels 97
									// then 96 start it at 97, and a later 97.5 lifts it to 97.5.
									if (stopLine == 0)
									{
										if (stopLevels[0][bar] < stopLevels[0][bar - 1]) stopLine = stopLevels[0][bar - 1];
										else stopLine = stopLevels[0][bar];
									}
									else
									{
										if (stopLine < stopLevels[0][bar]) stopLine = stopLevels[0][bar];
									}
									if (lows[bar] <= stopLine && lows[bar] != 0)
									{
										exitBar = bar;
										longStopLineHit = true;
									}
								}
							}
							// An exit signal sets exitBar to bar + OptExitDelay; the exit is
							// settled on this bar but priced from tradePrices[1] at exitBar.
							if (noLongExits == false)
							{
								if (longExitSignals[longExitColumn][bar] == 1)
								{
									exitBar = bar + Series[chartIndex]._SystemOption.OptExitDelay;
									longExitSignal = true;
								}
							}
							// In OptStopMode 0 with both stop sources, riskDistance is the smaller
							// of the distance to the entry-bar stop level and the stop-loss
							// setting: reference 100, level 97 and OptStopLoss 2 give min(3, 2) =
							// 2. In percent mode the setting is scaled by the reference price.
							if (noLongStops == false && Series[chartIndex]._SystemOption.OptStopLoss != 0)
							{
								if (Series[chartIndex]._SystemOption.OptStopMode == 0)
								{
									if (Series[chartIndex]._SystemOption.OptPercentStops == 0)
									{
										riskDistance = Math.Min(Math.Abs(tradePrices[0][entryBar] - stopLevels[0][entryBar]), Series[chartIndex]._SystemOption.OptStopLoss);
									}
									else
									{
										riskDistance = Math.Min(Math.Abs(tradePrices[0][entryBar] - stopLevels[0][entryBar]), Series[chartIndex]._SystemOption.OptStopLoss * tradePrices[0][entryBar] / 100);
									}
								}
								else
								{
									if (Series[chartIndex]._SystemOption.OptPercentStops == 0)
									{
										riskDistance = Series[chartIndex]._SystemOption.OptStopLoss;
									}
									else
									{
										riskDistance = Series[chartIndex]._SystemOption.OptStopLoss * tradePrices[0][entryBar] / 100;
									}
								}
							}
							else
							{
								if (noLongStops == true)
								{
									if (Series[chartIndex]._SystemOption.OptPercentStops == 0)
									{
										riskDistance = Series[chartIndex]._SystemOption.OptStopLoss;
									}
									else
									{
										riskDistance = Series[chartIndex]._SystemOption.OptStopLoss * tradePrices[0][entryBar] / 100;
									}
								}
								else
								{
									if (Series[chartIndex]._SystemOption.OptStopLoss == 0)
									{
										riskDistance = tradePrices[0][entryBar] - stopLevels[0][entryBar];
									}
									else
									{
										Series[chartIndex]._SystemOption.OptBreakEven = 0;
									}
								}
							}
							// Break-even triggers when the high passes riskDistance ×
							// OptBreakEvenTrigger above the entry reference, rounded to two
							// decimals: 100 + 2 × 1.5 = 103, so a high of 103.2 triggers it.
							// breakEvenBase then comes from the initial stop or the entry-bar stop
							// level, taking the larger of both in OptStopMode 0 with both sources.
							if (Series[chartIndex]._SystemOption.OptBreakEven == 1)
							{
								breakEvenPrice = tradePrices[0][entryBar] + riskDistance * Series[chartIndex]._SystemOption.OptBreakEvenTrigger;
								breakEvenPrice = (float)Math.Round(breakEvenPrice, 2);
								if (highs[bar] > breakEvenPrice)
								{
									breakEvenPrice = highs[bar];
									breakEvenTriggered = true;
									if (noLongStops == false && Series[chartIndex]._SystemOption.OptStopLoss != 0)
									{
										if (Series[chartIndex]._SystemOption.OptStopMode == 0)
										{
											breakEvenBase = Math.Max(Indicators[chartIndex].Styles[stopSeries].Widths[entryBar], stopLevels[0][entryBar]);
										}
										else
										{
											breakEvenBase = Indicators[chartIndex].Styles[stopSeries].Widths[entryBar];
										}
									}
									else
									{
										if (noLongStops == true)
										{
											breakEvenBase = Indicators[chartIndex].Styles[stopSeries].Widths[entryBar];
										}
										else
										{
											if (Series[chartIndex]._SystemOption.OptStopLoss == 0)
											{
												breakEvenBase = stopLevels[0][entryBar];
											}
										}
									}
								}
							}
							// With break-even on and OptTrailAfterBreakEven set, trailing waits
							// until break-even has been applied; otherwise it is allowed.
							if (Series[chartIndex]._SystemOption.OptBreakEven == 1)
							{
								trailingAllowed = true;
								if (Series[chartIndex]._SystemOption.OptTrailAfterBreakEven == 1)
								{
									trailingAllowed = false;
									if (breakEvenApplied == true) trailingAllowed = true;
								}
							}
							else trailingAllowed = true;
							if (trailingAllowed == true)
							{
								// Trailing activates when the high reaches OptTrailingActivation
								// above the entry reference, rounded to two decimals: 100 + 3 =
								// 103, so a high of 104 sets trailPrice to 104 for the next bar's
								// stop. A zero activation leaves trailing off even when
								// OptTrailingStop is set.
								if (Series[chartIndex]._SystemOption.OptTrailingActivation != 0)
								{
									if (Series[chartIndex]._SystemOption.OptPercentStops == 0) trailPrice = tradePrices[0][entryBar] + Series[chartIndex]._SystemOption.OptTrailingActivation;
									else trailPrice = tradePrices[0][entryBar] + Series[chartIndex]._SystemOption.OptTrailingActivation * tradePrices[0][entryBar] / 100;
									trailPrice = (float)Math.Round(trailPrice, 2);
									if (highs[bar] >= trailPrice)
									{
										trailPrice = highs[bar];
										trailingTriggered = true;
									}
								}
							}
							// While longJustOpened is still set, a bar on which break-even and
							// trailing both trigger keeps only the break-even trigger; that is
							// also the only place the flag is cleared.
							if (longJustOpened == true)
							{
								if (breakEvenTriggered == true && trailingTriggered == true)
								{
									breakEvenTriggered = true;
									trailingTriggered = false;
									longJustOpened = false;
								}
							}
							// Open profit is measured at the bar's low: 100 units, low 99 and
							// entry 100.5 give −150.
							profit = quantity * (lows[bar] - entryPrice);
							profitPercent = profit / capital * 100;
							// OptStopBuffer is added to the stop on every managed bar, then the
							// stop is held at or above the previous bar's stop: a buffer of 0.5
							// moves 98.5 to 99 and then to 99.5 on the next bar.
							stopPrice += Series[chartIndex]._SystemOption.OptStopBuffer;
							if (stopPrice < Indicators[chartIndex].Styles[stopSeries].Widths[bar - 1]) stopPrice = Indicators[chartIndex].Styles[stopSeries].Widths[bar - 1];
							Indicators[chartIndex].Styles[stopSeries].Widths[bar] = stopPrice;
							Indicators[chartIndex].Styles[targetSeries].Widths[bar] = targetPrice;
							Indicators[chartIndex].Styles[sizeSeries].Widths[bar] = quantity;
							profitPercent = profit / capital * 100;
							// The equity series shows open profit on top of realized equity minus
							// this trade's cost, or the open percent in percent mode; equity
							// itself changes only at exits.
							if (Series[chartIndex]._SystemOption.OptPercentResult == 1)
							{
								Indicators[chartIndex].Styles[equitySeries].Widths[bar] = profitPercent - Series[chartIndex]._SystemOption.OptCostValue;
							}
							else
							{
								Indicators[chartIndex].Styles[equitySeries].Widths[bar] = profit + equity - cost;
							}
							// Counts managed bars: with OptMaxBars 5 the fifth managed bar sets a
							// time exit, and with OptMaxBars 0 or below the first one does.
							barsInTrade++;
							if (barsInTrade >= Series[chartIndex]._SystemOption.OptMaxBars)
							{
								timeExit = true;
							}
							// Margin is the higher of stopPrice and stopLine when both stop
							// sources are on, stopPrice when only stop levels are on, stopLine
							// when neither is, and is left unwritten when only OptStopLoss is set.
							if (noLongStops == false && Series[chartIndex]._SystemOption.OptStopLoss != 0)
							{
								if (stopPrice > stopLine) Indicators[chartIndex].Styles[marginSeries].Widths[bar] = stopPrice;
								else Indicators[chartIndex].Styles[marginSeries].Widths[bar] = stopLine;
							}
							else
							{
								if (noLongStops == false)
								{
									Indicators[chartIndex].Styles[marginSeries].Widths[bar] = stopPrice;
								}
								else
								{
									if (Series[chartIndex]._SystemOption.OptStopLoss == 0)
									{
										Indicators[chartIndex].Styles[marginSeries].Widths[bar] = stopLine;
									}
								}
							}
							// For period '7', a bar at or after the market-close time of day
							// raises an exit signal with the usual OptExitDelay.
							if (Series[chartIndex]._SystemOption.OptExitAtClose == 1 && FChartPeriod == '7')
							{
								barTime = BaseDate.AddSeconds(Bars[bar].Id);
								limitTime = BaseDate.AddSeconds(Series[chartIndex]._SystemOption.OptMarketCloseTime);
								if (barTime.TimeOfDay >= limitTime.TimeOfDay)
								{
									exitBar = bar + Series[chartIndex]._SystemOption.OptExitDelay;
									longExitSignal = true;
								}
							}
						}
						// For bars up to LastVisibleRecord, an open record (label still
						// captionDate) follows this bar's Id, Heading and margin, taking the
						// previous bar's Id or Heading when this bar's is 0.
						if (bar <= LastVisibleRecord)
						{
							if (tradeIndex != -1)
							{
								if (new string(barSeries[tradeIndex].Label, 0, barSeries[tradeIndex].Status) == captionDate)
								{
									barSeries[tradeIndex].Height = Bars[bar].Id;
									barSeries[tradeIndex].Rate = Bars[bar].Heading;
									barSeries[tradeIndex].Right = Indicators[chartIndex].Styles[marginSeries].Widths[bar];
									barSeries[tradeIndex].Revision = bar;
									if (Bars[bar].Id == 0) barSeries[tradeIndex].Height = Bars[bar - 1].Id;
									if (Bars[bar].Heading == 0) barSeries[tradeIndex].Rate = Bars[bar - 1].Heading;
								}
							}
						}
						// Exits are settled in the order target, stop, stop line, exit signal,
						// time. Each block clears the flags of the blocks after it, so only the
						// first raised flag settles the trade on a given bar.
						if (targetHit == true)
						{
							// OptTargetExitPrice 2 settles at Bars[exitBar].Heading, otherwise at
							// targetPrice: 100 × (105 − 100.5) = 450.
							if (Series[chartIndex]._SystemOption.OptTargetExitPrice == 2)
							{
								Indicators[chartIndex].Styles[exitSeries].Widths[exitBar] = Bars[exitBar].Heading;
								profit = quantity * (Bars[exitBar].Heading - entryPrice);
								profitPercent = profit / capital * 100;
								if (Series[chartIndex]._SystemOption.OptPercentResult == 1)
								{
									Indicators[chartIndex].Styles[equitySeries].Widths[bar] = profitPercent - Series[chartIndex]._SystemOption.OptCostValue;
								}
								else
								{
									Indicators[chartIndex].Styles[equitySeries].Widths[bar] = profit + equity - cost;
									equity = profit + equity - cost;
								}
								barSeries[tradeIndex].Height = Bars[bar].Id;
								barSeries[tradeIndex].Rate = Bars[exitBar].Heading;
								barSeries[tradeIndex].Right = Indicators[chartIndex].Styles[marginSeries].Widths[bar];
							}
							else
							{
								Indicators[chartIndex].Styles[exitSeries].Widths[exitBar] = targetPrice;
								profit = quantity * (targetPrice - entryPrice);
								profitPercent = profit / capital * 100;
								if (Series[chartIndex]._SystemOption.OptPercentResult == 1)
								{
									Indicators[chartIndex].Styles[equitySeries].Widths[bar] = profitPercent - Series[chartIndex]._SystemOption.OptCostValue;
								}
								else
								{
									Indicators[chartIndex].Styles[equitySeries].Widths[bar] = profit + equity - cost;
									equity = profit + equity - cost;
								}
								barSeries[tradeIndex].Height = Bars[bar].Id;
								barSeries[tradeIndex].Rate = targetPrice;
							}
							// captionOpen no longer matches captionDate, so the visible-bar update
							// stops refreshing this record.
							barSeries[tradeIndex].Label = captionOpen.ToCharArray();
							barSeries[tradeIndex].Status = (byte)captionOpen.Length;
							barSeries[tradeIndex].Revision = bar;
							barSeries[tradeIndex].Right = Indicators[chartIndex].Styles[marginSeries].Widths[bar];
							targetPrice = 0;
							stopLine = 0;
							longSignal = false;
							inLong = false;
							targetHit = false;
							breakEvenApplied = false;
							breakEvenTriggered = false;
							stopHit = false;
							longStopLineHit = false;
							longExitSignal = false;
							trailingTriggered = false;
							shortSignal = false;
							inShort = false;
							timeExit = false;
							barsInTrade = 0;
							longActive = false;
							lastExitReason = EmbeddedStringTable.ReadString(9583);
							riskDistance = 0;
							// If the last cancel was on the short side, the long re-entry bar is
							// forgotten; otherwise the short one is, and the marker is then
							// cleared.
							if (shortWasCancelled == true)
							{
								lastLongEntryBar = -1;
							}
							else
							{
								lastShortEntryBar = -1;
							}
							shortWasCancelled = false;
						}
						// Stop exit at Bars[exitBar].Heading when OptStopExitPrice is 2, else at
						// stopPrice: 100 × (99 − 100.5) = −150. The label is captionHigh if
						// trailing triggered on this bar and captionLow otherwise.
						if (stopHit == true)
						{
							if (Series[chartIndex]._SystemOption.OptStopExitPrice == 2)
							{
								Indicators[chartIndex].Styles[exitSeries].Widths[exitBar] = Bars[exitBar].Heading;
								profit = quantity * (Bars[exitBar].Heading - entryPrice);
								profitPercent = profit / capital * 100;
								if (Series[chartIndex]._SystemOption.OptPercentResult == 1)
								{
									Indicators[chartIndex].Styles[equitySeries].Widths[bar] = profitPercent - Series[chartIndex]._SystemOption.OptCostValue;
								}
								else
								{
									Indicators[chartIndex].Styles[equitySeries].Widths[bar] = profit + equity - cost;
									equity = profit + equity - cost;
								}
								barSeries[tradeIndex].Height = Bars[bar].Id;
								barSeries[tradeIndex].Rate = Bars[exitBar].Heading;
								barSeries[tradeIndex].Revision = bar;
								barSeries[tradeIndex].Right = Indicators[chartIndex].Styles[marginSeries].Widths[bar];
							}
							else
							{
								Indicators[chartIndex].Styles[exitSeries].Widths[exitBar] = stopPrice;
								profit = quantity * (stopPrice - entryPrice);
								profitPercent = profit / capital * 100;
								if (Series[chartIndex]._SystemOption.OptPercentResult == 1)
								{
									Indicators[chartIndex].Styles[equitySeries].Widths[bar] = profitPercent - Series[chartIndex]._SystemOption.OptCostValue;
								}
								else
								{
									Indicators[chartIndex].Styles[equitySeries].Widths[bar] = profit + equity - cost;
									equity = profit + equity - cost;
								}
								barSeries[tradeIndex].Height = Bars[bar].Id;
								barSeries[tradeIndex].Rate = stopPrice;
								barSeries[tradeIndex].Revision = bar;
								barSeries[tradeIndex].Right = Indicators[chartIndex].Styles[marginSeries].Widths[bar];
							}
							if (trailingTriggered == true)
							{
								barSeries[tradeIndex].Height = Bars[bar].Id;
								barSeries[tradeIndex].Rate = highs[bar];
								barSeries[tradeIndex].Label = captionHigh.ToCharArray();
								barSeries[tradeIndex].Status = (byte)captionHigh.Length;
								barSeries[tradeIndex].Revision = bar;
								barSeries[tradeIndex].Right = Indicators[chartIndex].Styles[marginSeries].Widths[bar];
							}
							else
							{
								barSeries[tradeIndex].Label = captionLow.ToCharArray();
								barSeries[tradeIndex].Status = (byte)captionLow.Length;
								barSeries[tradeIndex].Revision = bar;
								barSeries[tradeIndex].Right = Indicators[chartIndex].Styles[marginSeries].Widths[bar];
							}
							targetPrice = 0;
							stopLine = 0;
							targetHit = false;
							longSignal = false;
							inLong = false;
							stopHit = false;
							longStopLineHit = false;
							longExitSignal = false;
							breakEvenApplied = false;
							breakEvenTriggered = false;
							trailingTriggered = false;
							shortSignal = false;
							inShort = false;
							timeExit = false;
							barsInTrade = 0;
							longActive = false;
							lastExitReason = EmbeddedStringTable.ReadString(9604);
							riskDistance = 0;
							if (shortWasCancelled == true)
							{
								lastLongEntryBar = -1;
							}
							else
							{
								lastShortEntryBar = -1;
							}
							shortWasCancelled = false;
						}
						// A stop-line exit is priced from the long stop level unless
						// OptStopExitPrice is 2, and labels the record captionClose.
						if (longStopLineHit == true)
						{
							if (Series[chartIndex]._SystemOption.OptStopExitPrice == 2)
							{
								Indicators[chartIndex].Styles[exitSeries].Widths[exitBar] = Bars[exitBar].Heading;
								profit = quantity * (Bars[exitBar].Heading - entryPrice);
								profitPercent = profit / capital * 100;
								if (Series[chartIndex]._SystemOption.OptPercentResult == 1)
								{
									Indicators[chartIndex].Styles[equitySeries].Widths[bar] = profitPercent - Series[chartIndex]._SystemOption.OptCostValue;
								}
								else
								{
									Indicators[chartIndex].Styles[equitySeries].Widths[bar] = profit + equity - cost;
									equity = profit + equity - cost;
								}
								barSeries[tradeIndex].Height = Bars[bar].Id;
								barSeries[tradeIndex].Rate = Bars[exitBar].Heading;
							}
							else
							{
								Indicators[chartIndex].Styles[exitSeries].Widths[exitBar] = stopLevels[0][exitBar];
								profit = quantity * (stopLevels[0][bar] - entryPrice);
								profitPercent = profit / capital * 100;
								if (Series[chartIndex]._SystemOption.OptPercentResult == 1)
								{
									Indicators[chartIndex].Styles[equitySeries].Widths[bar] = profitPercent - Series[chartIndex]._SystemOption.OptCostValue;
								}
								else
								{
									Indicators[chartIndex].Styles[equitySeries].Widths[bar] = profit + equity - cost;
									equity = profit + equity - cost;
								}
								barSeries[tradeIndex].Height = Bars[bar].Id;
								barSeries[tradeIndex].Rate = stopLevels[0][exitBar];
							}
							barSeries[tradeIndex].Label = captionClose.ToCharArray();
							barSeries[tradeIndex].Status = (byte)captionClose.Length;
							barSeries[tradeIndex].Revision = bar;
							barSeries[tradeIndex].Right = Indicators[chartIndex].Styles[marginSeries].Widths[bar];
							targetPrice = 0;
							stopLine = 0;
							targetHit = false;
							stopHit = false;
							longSignal = false;
							inLong = false;
							longStopLineHit = false;
							longExitSignal = false;
							breakEvenApplied = false;
							breakEvenTriggered = false;
							trailingTriggered = false;
							shortSignal = false;
							inShort = false;
							timeExit = false;
							barsInTrade = 0;
							longActive = false;
							lastExitReason = EmbeddedStringTable.ReadString(9613);
							riskDistance = 0;
							if (shortWasCancelled == true)
							{
								lastLongEntryBar = -1;
							}
							else
							{
								lastShortEntryBar = -1;
							}
							shortWasCancelled = false;
						}
						// Exit-signal price is tradePrices[1] at exitBar less the slippage
						// percentage, floored at Bars[exitBar].Latitude: 104 with 0.5 gives
						// 103.48, raised to 103.6 if Latitude is 103.6.
						if (longExitSignal == true)
						{
							Indicators[chartIndex].Styles[exitSeries].Widths[exitBar] = tradePrices[1][exitBar];
							slippage = tradePrices[1][exitBar] * Series[chartIndex]._SystemOption.OptSlippage / 100;
							float exitPrice = tradePrices[1][exitBar] - slippage;
							if (exitPrice < Bars[exitBar].Latitude) exitPrice = Bars[exitBar].Latitude;
							profit = quantity * (exitPrice - entryPrice);
							profitPercent = profit / capital * 100;
							if (Series[chartIndex]._SystemOption.OptPercentResult == 1)
							{
								Indicators[chartIndex].Styles[equitySeries].Widths[bar] = profitPercent - Series[chartIndex]._SystemOption.OptCostValue;
							}
							else
							{
								Indicators[chartIndex].Styles[equitySeries].Widths[bar] = profit + equity - cost;
								equity = profit + equity - cost;
							}
							barSeries[tradeIndex].Height = Bars[bar].Id;
							barSeries[tradeIndex].Rate = Bars[bar].Heading;
							barSeries[tradeIndex].Label = captionDown.ToCharArray();
							barSeries[tradeIndex].Status = (byte)captionDown.Length;
							barSeries[tradeIndex].Revision = bar;
							barSeries[tradeIndex].Right = Indicators[chartIndex].Styles[marginSeries].Widths[bar];
							targetPrice = 0;
							stopLine = 0;
							targetHit = false;
							stopHit = false;
							longSignal = false;
							inLong = false;
							longExitSignal = false;
							longStopLineHit = false;
							breakEvenApplied = false;
							breakEvenTriggered = false;
							trailingTriggered = false;
							shortSignal = false;
							inShort = false;
							timeExit = false;
							barsInTrade = 0;
							longActive = false;
							lastExitReason = EmbeddedStringTable.ReadString(9632);
							riskDistance = 0;
							if (shortWasCancelled == true)
							{
								lastLongEntryBar = -1;
							}
							else
							{
								lastShortEntryBar = -1;
							}
							shortWasCancelled = false;
						}
						// A time exit settles at this bar's tradePrices[1] with the same slippage
						// and floor; unlike the other long exits, it forgets the short re-entry
						// bar in every case.
						if (timeExit == true)
						{
							exitBar = bar;
							Indicators[chartIndex].Styles[exitSeries].Widths[exitBar] = tradePrices[1][exitBar];
							slippage = tradePrices[1][exitBar] * Series[chartIndex]._SystemOption.OptSlippage / 100;
							float exitPrice = tradePrices[1][exitBar] - slippage;
							if (exitPrice < Bars[exitBar].Latitude) exitPrice = Bars[exitBar].Latitude;
							profit = quantity * (exitPrice - entryPrice);
							profitPercent = profit / capital * 100;
							if (Series[chartIndex]._SystemOption.OptPercentResult == 1)
							{
								Indicators[chartIndex].Styles[equitySeries].Widths[bar] = profitPercent - Series[chartIndex]._SystemOption.OptCostValue;
							}
							else
							{
								Indicators[chartIndex].Styles[equitySeries].Widths[bar] = profit + equity - cost;
								equity = profit + equity - cost;
							}
							barSeries[tradeIndex].Height = Bars[bar].Id;
							barSeries[tradeIndex].Rate = Bars[bar].Heading;
							barSeries[tradeIndex].Label = captionTime.ToCharArray();
							barSeries[tradeIndex].Status = (byte)captionTime.Length;
							barSeries[tradeIndex].Revision = bar;
							barSeries[tradeIndex].Right = Indicators[chartIndex].Styles[marginSeries].Widths[bar];
							targetPrice = 0;
							stopLine = 0;
							targetHit = false;
							stopHit = false;
							longSignal = false;
							inLong = false;
							longExitSignal = false;
							longStopLineHit = false;
							breakEvenApplied = false;
							breakEvenTriggered = false;
							trailingTriggered = false;
							shortSignal = false;
							inShort = false;
							timeExit = false;
							barsInTrade = 0;
							longActive = false;
							lastExitReason = EmbeddedStringTable.ReadString(9668);
							riskDistance = 0;
							lastShortEntryBar = -1;
						}
						// After the long block, the newest record's Left and Top keep tracking
						// this bar's extremes, whether that record is open or already closed; the
						// short block repeats this.
						if (tradeIndex > -1)
						{
							barHigh = Bars[bar].Longitude;
							barLow = Bars[bar].Latitude;
							if (barSeries[tradeIndex].Left < barHigh)
							{
								barSeries[tradeIndex].Left = Bars[bar].Longitude;
							}
							if (barSeries[tradeIndex].Top > barLow)
							{
								barSeries[tradeIndex].Top = Bars[bar].Latitude;
							}
						}
					}
					// The short side mirrors the long side with prices reversed. It is not reached
					// on a bar where the long block opened a position or refused an entry, since
					// those paths end the bar with continue.
					if (noShortEntries == false)
					{
						if (shortEntrySignals[shortEntryColumn][bar] == 1)
						{
							shortSignal = true;
							lastShortEntryBar = bar;
						}
						if (exitBar > -1 && Series[chartIndex]._SystemOption.OptEntryCancel == 1)
						{
							if (shortSignal == true && exitBar == bar)
							{
								shortSignal = false;
								shortCancelled = true;
								shortWasCancelled = true;
								longWasCancelled = false;
							}
						}
						// Cancelled while a long is active, or when the last exit stored the
						// string written by long closes; OptReEnterAfterCancel below can restore
						// it once no long is active.
						if (shortSignal == true && Series[chartIndex]._SystemOption.OptEntryCancel == 1 && (longActive == true || lastExitReason == EmbeddedStringTable.ReadString(9632)))
						{
							shortSignal = false;
							shortCancelled = true;
							shortWasCancelled = true;
							longWasCancelled = false;
						}
						if (longActive == false && Series[chartIndex]._SystemOption.OptReEnterAfterCancel == 1 && shortCancelled == true)
						{
							shortSignal = true;
							shortCancelled = false;
						}
						// Reversal: a short signal with a long open closes the long at
						// tradePrices[1][bar] when a long exit signal is on this bar. Profit is
						// quantity × (exit − entryPrice): 100 × (103 − 100.5) = 250.
						if (noLongExits == false && shortSignal == true && longActive == true)
						{
							if (longExitSignals[longExitColumn][bar] == 1)
							{
								exitBar = bar;
								Indicators[chartIndex].Styles[exitSeries].Widths[exitBar] = tradePrices[1][exitBar];
								profit = quantity * (tradePrices[1][exitBar] - entryPrice);
								profitPercent = profit / capital * 100;
								if (Series[chartIndex]._SystemOption.OptPercentResult == 1)
								{
									Indicators[chartIndex].Styles[equitySeries].Widths[bar] = profitPercent - Series[chartIndex]._SystemOption.OptCostValue;
								}
								else
								{
									Indicators[chartIndex].Styles[equitySeries].Widths[bar] = profit + equity - cost;
									equity = profit + equity - cost;
								}
								barSeries[tradeIndex].Height = Bars[bar].Id;
								barSeries[tradeIndex].Rate = Bars[bar].Heading;
								barSeries[tradeIndex].Label = captionDown.ToCharArray();
								barSeries[tradeIndex].Status = (byte)captionDown.Length;
								barSeries[tradeIndex].Revision = bar;
								barSeries[tradeIndex].Right = Indicators[chartIndex].Styles[marginSeries].Widths[bar];
								if (barSeries[tradeIndex].Right == 0) barSeries[tradeIndex].Right = Indicators[chartIndex].Styles[marginSeries].Widths[bar - 1];
								barHigh = Bars[bar].Longitude;
								barLow = Bars[bar].Latitude;
								if (barSeries[tradeIndex].Left < barHigh)
								{
									barSeries[tradeIndex].Left = Bars[bar].Longitude;
								}
								if (barSeries[tradeIndex].Top > barLow)
								{
									barSeries[tradeIndex].Top = Bars[bar].Latitude;
								}
								targetPrice = 0;
								stopLine = 0;
								longActive = false;
								longSignal = false;
								inLong = false;
								lastExitReason = EmbeddedStringTable.ReadString(9632);
								targetHit = false;
								breakEvenApplied = false;
								breakEvenTriggered = false;
								stopHit = false;
								trailingTriggered = false;
								riskDistance = 0;
								timeExit = false;
								lastLongEntryBar = -1;
							}
						}
						// If the reversal above did not fire, the long is closed here; as on the
						// long side, the branches differ only in which copy runs. Long closes take
						// captionDown and store the string that the short cancel test compares
						// against.
						if (shortSignal == true && longActive == true)
						{
							if (noShortStops == false)
							{
								if (stopLevels[1][bar] > Bars[bar].Heading)
								{
									exitBar = bar;
									Indicators[chartIndex].Styles[exitSeries].Widths[exitBar] = tradePrices[1][exitBar];
									profit = quantity * (tradePrices[1][exitBar] - entryPrice);
									profitPercent = profit / capital * 100;
									if (Series[chartIndex]._SystemOption.OptPercentResult == 1)
									{
										Indicators[chartIndex].Styles[equitySeries].Widths[bar] = profitPercent - Series[chartIndex]._SystemOption.OptCostValue;
									}
									else
									{
										Indicators[chartIndex].Styles[equitySeries].Widths[bar] = profit + equity - cost;
										equity = profit + equity - cost;
									}
									barSeries[tradeIndex].Height = Bars[bar].Id;
									barSeries[tradeIndex].Rate = Bars[bar].Heading;
									barSeries[tradeIndex].Label = captionDown.ToCharArray();
									barSeries[tradeIndex].Status = (byte)captionDown.Length;
									barSeries[tradeIndex].Revision = bar;
									barSeries[tradeIndex].Right = Indicators[chartIndex].Styles[marginSeries].Widths[bar];
									if (barSeries[tradeIndex].Right == 0) barSeries[tradeIndex].Right = Indicators[chartIndex].Styles[marginSeries].Widths[bar - 1];
									barHigh = Bars[bar].Longitude;
									barLow = Bars[bar].Latitude;
									if (barSeries[tradeIndex].Left < barHigh)
									{
										barSeries[tradeIndex].Left = Bars[bar].Longitude;
									}
									if (barSeries[tradeIndex].Top > barLow)
									{
										barSeries[tradeIndex].Top = Bars[bar].Latitude;
									}
									targetPrice = 0;
									stopLine = 0;
									longActive = false;
									lastExitReason = EmbeddedStringTable.ReadString(9632);
									longSignal = false;
									inLong = false;
									targetHit = false;
									breakEvenApplied = false;
									breakEvenTriggered = false;
									stopHit = false;
									trailingTriggered = false;
									riskDistance = 0;
									timeExit = false;
									lastLongEntryBar = -1;
								}
								else
								{
									exitBar = bar;
									Indicators[chartIndex].Styles[exitSeries].Widths[exitBar] = tradePrices[1][exitBar];
									profit = quantity * (tradePrices[1][exitBar] - entryPrice);
									profitPercent = profit / capital * 100;
									if (Series[chartIndex]._SystemOption.OptPercentResult == 1)
									{
										Indicators[chartIndex].Styles[equitySeries].Widths[bar] = profitPercent - Series[chartIndex]._SystemOption.OptCostValue;
									}
									else
									{
										Indicators[chartIndex].Styles[equitySeries].Widths[bar] = profit + equity - cost;
										equity = profit + equity - cost;
									}
									barSeries[tradeIndex].Height = Bars[bar].Id;
									barSeries[tradeIndex].Rate = Bars[bar].Heading;
									barSeries[tradeIndex].Label = captionDown.ToCharArray();
									barSeries[tradeIndex].Status = (byte)captionDown.Length;
									barSeries[tradeIndex].Revision = bar;
									barSeries[tradeIndex].Right = Indicators[chartIndex].Styles[marginSeries].Widths[bar];
									if (barSeries[tradeIndex].Right == 0) barSeries[tradeIndex].Right = Indicators[chartIndex].Styles[marginSeries].Widths[bar - 1];
									barHigh = Bars[bar].Longitude;
									barLow = Bars[bar].Latitude;
									if (barSeries[tradeIndex].Left < barHigh)
									{
										barSeries[tradeIndex].Left = Bars[bar].Longitude;
									}
									if (barSeries[tradeIndex].Top > barLow)
									{
										barSeries[tradeIndex].Top = Bars[bar].Latitude;
									}
									targetPrice = 0;
									stopLine = 0;
									longActive = false;
									lastExitReason = EmbeddedStringTable.ReadString(9632);
									longSignal = false;
									inLong = false;
									targetHit = false;
									breakEvenApplied = false;
									breakEvenTriggered = false;
									stopHit = false;
									trailingTriggered = false;
									riskDistance = 0;
									timeExit = false;
									lastLongEntryBar = -1;
								}
							}
							else
							{
								exitBar = bar;
								Indicators[chartIndex].Styles[exitSeries].Widths[exitBar] = tradePrices[1][exitBar];
								profit = quantity * (tradePrices[1][exitBar] - entryPrice);
								profitPercent = profit / capital * 100;
								if (Series[chartIndex]._SystemOption.OptPercentResult == 1)
								{
									Indicators[chartIndex].Styles[equitySeries].Widths[bar] = profitPercent - Series[chartIndex]._SystemOption.OptCostValue;
								}
								else
								{
									Indicators[chartIndex].Styles[equitySeries].Widths[bar] = profit + equity - cost;
									equity = profit + equity - cost;
								}
								barSeries[tradeIndex].Height = Bars[bar].Id;
								barSeries[tradeIndex].Rate = Bars[bar].Heading;
								barSeries[tradeIndex].Label = captionDown.ToCharArray();
								barSeries[tradeIndex].Status = (byte)captionDown.Length;
								barSeries[tradeIndex].Revision = bar;
								barSeries[tradeIndex].Right = Indicators[chartIndex].Styles[marginSeries].Widths[bar];
								if (barSeries[tradeIndex].Right == 0) barSeries[tradeIndex].Right = Indicators[chartIndex].Styles[marginSeries].Widths[bar - 1];
								barHigh = Bars[bar].Longitude;
								barLow = Bars[bar].Latitude;
								if (barSeries[tradeIndex].Left < barHigh)
								{
									barSeries[tradeIndex].Left = Bars[bar].Longitude;
								}
								if (barSeries[tradeIndex].Top > barLow)
								{
									barSeries[tradeIndex].Top = Bars[bar].Latitude;
								}
								targetPrice = 0;
								stopLine = 0;
								longActive = false;
								lastExitReason = EmbeddedStringTable.ReadString(9632);
								longSignal = false;
								inLong = false;
								targetHit = false;
								breakEvenApplied = false;
								breakEvenTriggered = false;
								stopHit = false;
								trailingTriggered = false;
								riskDistance = 0;
								timeExit = false;
								lastLongEntryBar = -1;
							}
						}
						// Short entry; in OptStopMode 0 it is refused when the bar's high is
						// already above the short stop level.
						if ((shortSignal == true && inShort == false && (noShortFilters == true || shortEntryFilters[shortFilterColumn][bar] == 1)) || shortReEntry == true)
						{
							shortReEntry = false;
							shortJustOpened = true;
							if (noShortStops == false)
							{
								if (Series[chartIndex]._SystemOption.OptStopMode == 0)
								{
									if (highs[bar] > stopLevels[1][bar])
									{
										Indicators[chartIndex].Styles[equitySeries].Widths[bar] = equity - cost;
										shortSignal = false;
										continue;
									}
								}
							}
							if (Series[chartIndex]._SystemOption.OptSkipBeforeOpen == 1 && FChartPeriod == '7')
							{
								if (shortActive == false && longActive == false)
								{
									barTime = BaseDate.AddSeconds(Bars[bar].Id);
									limitTime = BaseDate.AddSeconds(Series[chartIndex]._SystemOption.OptMarketOpenTime);
									if (barTime.TimeOfDay <= limitTime.TimeOfDay)
									{
										Indicators[chartIndex].Styles[equitySeries].Widths[bar] = Indicators[chartIndex].Styles[equitySeries].Widths[bar - 1];
										shortSignal = false;
										continue;
									}
								}
							}
							if (Series[chartIndex]._SystemOption.OptSkipAfterLastEntry == 1 && FChartPeriod == '7')
							{
								if (shortActive == false && longActive == false)
								{
									barTime = BaseDate.AddSeconds(Bars[bar].Id);
									limitTime = BaseDate.AddSeconds(Series[chartIndex]._SystemOption.OptLastEntryTime);
									if (barTime.TimeOfDay >= limitTime.TimeOfDay)
									{
										Indicators[chartIndex].Styles[equitySeries].Widths[bar] = Indicators[chartIndex].Styles[equitySeries].Widths[bar - 1];
										shortSignal = false;
										continue;
									}
								}
							}
							inShort = true;
							shortActive = true;
							entryBar = bar + Series[chartIndex]._SystemOption.OptEntryDelay;
							// Short entry at the signal price subtracts slippage and is floored at
							// Bars[entryBar].Latitude: 100 with 0.5 gives 99.5.
							if (Series[chartIndex]._SystemOption.OptEntryAtSignalPrice == 1)
							{
								entryPrice = tradePrices[0][entryBar];
								slippage = entryPrice * Series[chartIndex]._SystemOption.OptSlippage / 100;
								entryPrice -= slippage;
								if (entryPrice < Bars[entryBar].Latitude) entryPrice = Bars[entryBar].Latitude;
							}
							else
							{
								entryPrice = Bars[entryBar].Heading;
							}
							// The short stop sits above entry and the target below: entry 99.5,
							// stop loss 2, buffer 0.5 and target 5 give 102 and 94.5.
							if (Series[chartIndex]._SystemOption.OptPercentStops == 0)
							{
								if (Series[chartIndex]._SystemOption.OptStopLoss != 0)
								{
									stopPrice = entryPrice + Series[chartIndex]._SystemOption.OptStopLoss + Series[chartIndex]._SystemOption.OptStopBuffer;
								}
								if (Series[chartIndex]._SystemOption.OptProfitTarget != 0)
								{
									targetPrice = entryPrice - Series[chartIndex]._SystemOption.OptProfitTarget;
								}
							}
							else
							{
								if (Series[chartIndex]._SystemOption.OptStopLoss != 0)
								{
									stopPrice = entryPrice + Series[chartIndex]._SystemOption.OptStopLoss * entryPrice / 100 + Series[chartIndex]._SystemOption.OptStopBuffer * entryPrice / 100;
								}
								if (Series[chartIndex]._SystemOption.OptProfitTarget != 0)
								{
									targetPrice = entryPrice - Series[chartIndex]._SystemOption.OptProfitTarget * entryPrice / 100;
								}
							}
							// Short capital comes from OptShortBalance and is compounded and
							// costed as on the long side; barWidth is not touched.
							capital = Series[chartIndex]._SystemOption.OptShortBalance;
							if (Series[chartIndex]._SystemOption.OptCompound == 1)
							{
								capital += equity;
							}
							cost = capital * Series[chartIndex]._SystemOption.OptCostValue / 100;
							if (Series[chartIndex]._SystemOption.OptSizeByRisk == 1)
							{
								if (Series[chartIndex]._SystemOption.OptPercentStops == 0)
								{
									quantity = Convert.ToInt32(Math.Truncate(Series[chartIndex]._SystemOption.OptShortRisk / Series[chartIndex]._SystemOption.OptStopLoss));
									if (Series[chartIndex]._SystemOption.OptLotSize != 1)
									{
										quantity -= quantity % Series[chartIndex]._SystemOption.OptLotSize;
									}
								}
								else
								{
									quantity = Convert.ToInt32(Math.Truncate(Series[chartIndex]._SystemOption.OptShortRisk / (Series[chartIndex]._SystemOption.OptStopLoss * entryPrice / 100)));
									if (Series[chartIndex]._SystemOption.OptLotSize != 1)
									{
										quantity -= quantity % Series[chartIndex]._SystemOption.OptLotSize;
									}
								}
							}
							else
							{
								if (Series[chartIndex]._SystemOption.OptFixedSize == 1)
								{
									quantity = Series[chartIndex]._SystemOption.OptFixedQuantity;
								}
								else
								{
									quantity = Convert.ToInt32(Math.Truncate(capital / entryPrice));
									if (Series[chartIndex]._SystemOption.OptLotSize != 1)
									{
										quantity -= quantity % Series[chartIndex]._SystemOption.OptLotSize;
									}
								}
							}
							// Unlike the long entry, the stop and target marks are written only
							// when their settings are nonzero.
							Indicators[chartIndex].Styles[entrySeries].Widths[entryBar] = entryPrice;
							if (Series[chartIndex]._SystemOption.OptStopLoss != 0)
							{
								Indicators[chartIndex].Styles[stopSeries].Widths[entryBar] = stopPrice;
							}
							if (Series[chartIndex]._SystemOption.OptProfitTarget != 0)
							{
								Indicators[chartIndex].Styles[targetSeries].Widths[entryBar] = targetPrice;
							}
							Indicators[chartIndex].Styles[sizeSeries].Widths[entryBar] = quantity;
							Indicators[chartIndex].Styles[equitySeries].Widths[entryBar] = equity - cost;
							if (equity < 0) losingStreak++;
							else losingStreak = 0;
							// Kind 1 marks a short record; otherwise the record is built as for a
							// long.
							tradeIndex++;
							Array.Resize(ref barSeries, tradeIndex + 1);
							barSeries[tradeIndex].Sequence = tradeIndex + 1;
							barSeries[tradeIndex].Kind = 1;
							barSeries[tradeIndex].Ticks = quantity;
							barSeries[tradeIndex].Scale = entryPrice;
							barSeries[tradeIndex].Width = Bars[bar].Id;
							barSeries[tradeIndex].Left = Bars[bar].Longitude;
							barSeries[tradeIndex].Top = Bars[bar].Latitude;
							// The initial short margin is the lower of stopPrice and the short
							// stop level: 102 against 103 gives 102. It is written at this bar
							// rather than at entryBar.
							if (noShortStops == false && Series[chartIndex]._SystemOption.OptStopLoss != 0)
							{
								if (stopPrice < stopLevels[1][entryBar])
								{
									Indicators[chartIndex].Styles[marginSeries].Widths[bar] = stopPrice;
									barSeries[tradeIndex].Bottom = stopPrice;
									barSeries[tradeIndex].Right = stopPrice;
								}
								else
								{
									Indicators[chartIndex].Styles[marginSeries].Widths[bar] = stopLevels[1][entryBar];
									barSeries[tradeIndex].Bottom = stopLevels[1][entryBar];
									barSeries[tradeIndex].Right = stopLevels[1][entryBar];
								}
							}
							else
							{
								if (noShortStops == true)
								{
									Indicators[chartIndex].Styles[marginSeries].Widths[bar] = stopPrice;
									barSeries[tradeIndex].Bottom = stopPrice;
									barSeries[tradeIndex].Right = stopPrice;
								}
								else
								{
									if (Series[chartIndex]._SystemOption.OptStopLoss == 0)
									{
										Indicators[chartIndex].Styles[marginSeries].Widths[bar] = stopLevels[1][entryBar];
										barSeries[tradeIndex].Bottom = stopLevels[1][entryBar];
										barSeries[tradeIndex].Right = stopLevels[1][entryBar];
									}
								}
							}
							if (Series[chartIndex]._SystemOption.OptStopMode == 1)
							{
								Indicators[chartIndex].Styles[marginSeries].Widths[bar] = stopPrice;
								barSeries[tradeIndex].Bottom = stopPrice;
								barSeries[tradeIndex].Right = stopPrice;
							}
							barSeries[tradeIndex].Height = Bars[bar].Id;
							barSeries[tradeIndex].Rate = Bars[bar].Heading;
							barSeries[tradeIndex].Label = captionDate.ToCharArray();
							barSeries[tradeIndex].Status = (byte)captionDate.Length;
							barSeries[tradeIndex].Version = bar;
							// Clears the long side's state, including longActive, before ending
							// the bar.
							longSignal = false;
							inLong = false;
							longActive = false;
							continue;
						}
						if (shortSignal == true && inShort == true)
						{
							// Short break-even moves the stop below its base: base 102, risk 2 and
							// ratio 1 give 100.
							if (breakEvenTriggered == true)
							{
								stopPrice = breakEvenBase - riskDistance * Series[chartIndex]._SystemOption.OptBreakEvenRatio;
								breakEvenApplied = true;
								breakEvenTriggered = false;
							}
							// Short trailing puts the stop OptTrailingStop above trailPrice but
							// not above the previous bar's stop: 95 + 2 = 97.
							if (Series[chartIndex]._SystemOption.OptTrailingStop != 0)
							{
								if (trailingTriggered == true)
								{
									if (Series[chartIndex]._SystemOption.OptPercentStops == 0)
									{
										stopPrice = trailPrice + Series[chartIndex]._SystemOption.OptTrailingStop;
										if (stopPrice > Indicators[chartIndex].Styles[stopSeries].Widths[bar - 1]) stopPrice = Indicators[chartIndex].Styles[stopSeries].Widths[bar - 1];
									}
									else
									{
										stopPrice = trailPrice + Series[chartIndex]._SystemOption.OptTrailingStop * trailPrice / 100;
										if (stopPrice > Indicators[chartIndex].Styles[stopSeries].Widths[bar - 1]) stopPrice = Indicators[chartIndex].Styles[stopSeries].Widths[bar - 1];
									}
									trailingTriggered = false;
								}
							}
							// A short target hits when the low reaches it and a stop when the high
							// reaches it; unlike the long side, there is no zero-price exclusion.
							if (Series[chartIndex]._SystemOption.OptProfitTarget != 0)
							{
								if (lows[bar] <= targetPrice)
								{
									exitBar = bar;
									targetHit = true;
								}
							}
							if (Series[chartIndex]._SystemOption.OptStopLoss != 0)
							{
								if (highs[bar] >= stopPrice)
								{
									exitBar = bar;
									stopHit = true;
								}
							}
							if (Series[chartIndex]._SystemOption.OptBreakEven == 1)
							{
								shortStopLineAllowed = true;
								if (Series[chartIndex]._SystemOption.OptStopMode == 1)
								{
									shortStopLineAllowed = false;
									if (breakEvenApplied == true) shortStopLineAllowed = true;
								}
							}
							else shortStopLineAllowed = true;
							if (shortStopLineAllowed == true)
							{
								if (noShortStops == false)
								{
									// The short stop line starts at the lower of this and the
									// previous bar's level and afterwards only falls.
									if (stopLine == 0)
									{
										if (stopLevels[1][bar] > stopLevels[1][bar - 1]) stopLine = stopLevels[1][bar - 1];
										else stopLine = stopLevels[1][bar];
									}
									else
									{
										if (stopLine > stopLevels[1][bar]) stopLine = stopLevels[1][bar];
									}
									if (highs[bar] >= stopLine)
									{
										exitBar = bar;
										shortStopLineHit = true;
									}
								}
							}
							if (noShortExits == false)
							{
								if (shortExitSignals[shortExitColumn][bar] == 1)
								{
									exitBar = bar + Series[chartIndex]._SystemOption.OptExitDelay;
									shortExitSignal = true;
								}
							}
							// Risk distance mirrors the long side, with the short stop level in
							// place of the long one.
							if (noShortStops == false && Series[chartIndex]._SystemOption.OptStopLoss != 0)
							{
								if (Series[chartIndex]._SystemOption.OptStopMode == 0)
								{
									if (Series[chartIndex]._SystemOption.OptPercentStops == 0)
									{
										riskDistance = Math.Min(Math.Abs(tradePrices[0][entryBar] - stopLevels[1][entryBar]), Series[chartIndex]._SystemOption.OptStopLoss);
									}
									else
									{
										riskDistance = Math.Min(Math.Abs(tradePrices[0][entryBar] - stopLevels[1][entryBar]), Series[chartIndex]._SystemOption.OptStopLoss * tradePrices[0][entryBar] / 100);
									}
								}
								else
								{
									if (Series[chartIndex]._SystemOption.OptPercentStops == 0)
									{
										riskDistance = Series[chartIndex]._SystemOption.OptStopLoss;
									}
									else
									{
										riskDistance = Series[chartIndex]._SystemOption.OptStopLoss * tradePrices[0][entryBar] / 100;
									}
								}
							}
							else
							{
								if (noShortStops == true)
								{
									if (Series[chartIndex]._SystemOption.OptPercentStops == 0)
									{
										riskDistance = Series[chartIndex]._SystemOption.OptStopLoss;
									}
									else
									{
										riskDistance = Series[chartIndex]._SystemOption.OptStopLoss * tradePrices[0][entryBar] / 100;
									}
								}
								else
								{
									if (Series[chartIndex]._SystemOption.OptStopLoss == 0)
									{
										riskDistance = stopLevels[1][entryBar] - tradePrices[0][entryBar];
									}
									else
									{
										Series[chartIndex]._SystemOption.OptBreakEven = 0;
									}
								}
							}
							if (Series[chartIndex]._SystemOption.OptBreakEven == 1)
							{
								// Short break-even triggers when the low falls below the entry
								// reference minus riskDistance × OptBreakEvenTrigger: 100 − 2 ×
								// 1.5 = 97. In OptStopMode 0 with both sources, breakEvenBase
								// takes the smaller stop.
								breakEvenPrice = tradePrices[0][entryBar] - riskDistance * Series[chartIndex]._SystemOption.OptBreakEvenTrigger;
								breakEvenPrice = (float)Math.Round(breakEvenPrice, 2);
								if (lows[bar] < breakEvenPrice)
								{
									breakEvenPrice = lows[bar];
									breakEvenTriggered = true;
									if (noShortStops == false && Series[chartIndex]._SystemOption.OptStopLoss != 0)
									{
										if (Series[chartIndex]._SystemOption.OptStopMode == 0)
										{
											breakEvenBase = Math.Min(Indicators[chartIndex].Styles[stopSeries].Widths[entryBar], stopLevels[1][entryBar]);
										}
										else
										{
											breakEvenBase = Indicators[chartIndex].Styles[stopSeries].Widths[entryBar];
										}
									}
									else
									{
										if (noShortStops == true)
										{
											breakEvenBase = Indicators[chartIndex].Styles[stopSeries].Widths[entryBar];
										}
										else
										{
											if (Series[chartIndex]._SystemOption.OptStopLoss == 0)
											{
												breakEvenBase = stopLevels[1][entryBar];
											}
										}
									}
								}
							}
							if (Series[chartIndex]._SystemOption.OptBreakEven == 1)
							{
								trailingAllowed = true;
								if (Series[chartIndex]._SystemOption.OptTrailAfterBreakEven == 1)
								{
									trailingAllowed = false;
									if (breakEvenApplied == true) trailingAllowed = true;
								}
							}
							else trailingAllowed = true;
							if (trailingAllowed == true)
							{
								if (Series[chartIndex]._SystemOption.OptTrailingActivation != 0)
								{
									// Short trailing activates when the low reaches
									// OptTrailingActivation below the entry reference, and
									// trailPrice becomes that low.
									if (Series[chartIndex]._SystemOption.OptPercentStops == 0) trailPrice = tradePrices[0][entryBar] - Series[chartIndex]._SystemOption.OptTrailingActivation;
									else trailPrice = tradePrices[0][entryBar] - Series[chartIndex]._SystemOption.OptTrailingActivation * tradePrices[0][entryBar] / 100;
									trailPrice = (float)Math.Round(trailPrice, 2);
									if (lows[bar] <= trailPrice)
									{
										trailPrice = lows[bar];
										trailingTriggered = true;
									}
								}
							}
							if (shortJustOpened == true)
							{
								if (breakEvenTriggered == true && trailingTriggered == true)
								{
									breakEvenTriggered = true;
									trailingTriggered = false;
									shortJustOpened = false;
								}
							}
							// Open short profit is measured at the bar's high: 100 × (99.5 − 100)
							// = −50.
							profit = quantity * (entryPrice - highs[bar]);
							profitPercent = profit / capital * 100;
							// The buffer is subtracted on each managed bar, and the stop is held
							// at or below the previous bar's stop.
							stopPrice -= Series[chartIndex]._SystemOption.OptStopBuffer;
							if (stopPrice > Indicators[chartIndex].Styles[stopSeries].Widths[bar - 1]) stopPrice = Indicators[chartIndex].Styles[stopSeries].Widths[bar - 1];
							Indicators[chartIndex].Styles[stopSeries].Widths[bar] = stopPrice;
							Indicators[chartIndex].Styles[targetSeries].Widths[bar] = targetPrice;
							// Short size is written as a negative number, so 100 units show as
							// −100.
							Indicators[chartIndex].Styles[sizeSeries].Widths[bar] = -quantity;
							profitPercent = profit / capital * 100;
							if (Series[chartIndex]._SystemOption.OptPercentResult == 1)
							{
								Indicators[chartIndex].Styles[equitySeries].Widths[bar] = profitPercent - Series[chartIndex]._SystemOption.OptCostValue;
							}
							else
							{
								Indicators[chartIndex].Styles[equitySeries].Widths[bar] = profit + equity - cost;
							}
							barsInTrade++;
							if (barsInTrade >= Series[chartIndex]._SystemOption.OptMaxBars)
							{
								timeExit = true;
							}
							if (noShortStops == false && Series[chartIndex]._SystemOption.OptStopLoss != 0)
							{
								// Short margin is the lower of stopPrice and stopLine, falling
								// back to stopPrice while stopLine is still 0.
								if (stopPrice < stopLine) Indicators[chartIndex].Styles[marginSeries].Widths[bar] = stopPrice;
								else Indicators[chartIndex].Styles[marginSeries].Widths[bar] = stopLine;
								if (stopLine == 0) Indicators[chartIndex].Styles[marginSeries].Widths[bar] = stopPrice;
							}
							else
							{
								if (noShortStops == false)
								{
									Indicators[chartIndex].Styles[marginSeries].Widths[bar] = stopPrice;
								}
								else
								{
									if (Series[chartIndex]._SystemOption.OptStopLoss == 0)
									{
										Indicators[chartIndex].Styles[marginSeries].Widths[bar] = stopLine;
									}
								}
							}
							if (Series[chartIndex]._SystemOption.OptExitAtClose == 1 && FChartPeriod == '7')
							{
								barTime = BaseDate.AddSeconds(Bars[bar].Id);
								limitTime = BaseDate.AddSeconds(Series[chartIndex]._SystemOption.OptMarketCloseTime);
								if (barTime.TimeOfDay >= limitTime.TimeOfDay)
								{
									exitBar = bar + Series[chartIndex]._SystemOption.OptExitDelay;
									shortExitSignal = true;
								}
							}
						}
						if (bar <= LastVisibleRecord)
						{
							if (tradeIndex != -1)
							{
								if (new string(barSeries[tradeIndex].Label, 0, barSeries[tradeIndex].Status) == captionDate)
								{
									barSeries[tradeIndex].Height = Bars[bar].Id;
									barSeries[tradeIndex].Rate = Bars[bar].Heading;
									barSeries[tradeIndex].Right = Indicators[chartIndex].Styles[marginSeries].Widths[bar];
									barSeries[tradeIndex].Revision = bar;
									if (Bars[bar].Id == 0) barSeries[tradeIndex].Height = Bars[bar - 1].Id;
									if (Bars[bar].Heading == 0) barSeries[tradeIndex].Rate = Bars[bar - 1].Heading;
								}
							}
						}
						// A short target exit settles at Bars[exitBar].Heading when the option
						// tested here is 2, else at targetPrice: 100 × (99.5 − 94.5) = 500.
						if (targetHit == true)
						{
							if (Series[chartIndex]._SystemOption.OptStopExitPrice == 2)
							{
								Indicators[chartIndex].Styles[exitSeries].Widths[exitBar] = Bars[exitBar].Heading;
								profit = quantity * (entryPrice - Bars[exitBar].Heading);
								profitPercent = profit / capital * 100;
								if (Series[chartIndex]._SystemOption.OptPercentResult == 1)
								{
									Indicators[chartIndex].Styles[equitySeries].Widths[bar] = profitPercent - Series[chartIndex]._SystemOption.OptCostValue;
								}
								else
								{
									Indicators[chartIndex].Styles[equitySeries].Widths[bar] = profit + equity - cost;
									equity = profit + equity - cost;
								}
								barSeries[tradeIndex].Height = Bars[bar].Id;
								barSeries[tradeIndex].Rate = Bars[exitBar].Heading;
							}
							else
							{
								Indicators[chartIndex].Styles[exitSeries].Widths[exitBar] = targetPrice;
								profit = quantity * (entryPrice - targetPrice);
								profitPercent = profit / capital * 100;
								if (Series[chartIndex]._SystemOption.OptPercentResult == 1)
								{
									Indicators[chartIndex].Styles[equitySeries].Widths[bar] = profitPercent - Series[chartIndex]._SystemOption.OptCostValue;
								}
								else
								{
									Indicators[chartIndex].Styles[equitySeries].Widths[bar] = profit + equity - cost;
									equity = profit + equity - cost;
								}
								barSeries[tradeIndex].Height = Bars[bar].Id;
								barSeries[tradeIndex].Rate = targetPrice;
							}
							barSeries[tradeIndex].Label = captionOpen.ToCharArray();
							barSeries[tradeIndex].Status = (byte)captionOpen.Length;
							barSeries[tradeIndex].Revision = bar;
							barSeries[tradeIndex].Right = Indicators[chartIndex].Styles[marginSeries].Widths[bar];
							targetPrice = 0;
							stopLine = 0;
							shortSignal = false;
							inShort = false;
							targetHit = false;
							breakEvenApplied = false;
							breakEvenTriggered = false;
							stopHit = false;
							shortStopLineHit = false;
							shortExitSignal = false;
							trailingTriggered = false;
							longSignal = false;
							inLong = false;
							timeExit = false;
							shortActive = false;
							lastExitReason = EmbeddedStringTable.ReadString(9583);
							riskDistance = 0;
							// Mirrors the long rule: a long-side cancel forgets the short re-entry
							// bar; otherwise the long one is forgotten.
							if (longWasCancelled == true)
							{
								lastShortEntryBar = -1;
							}
							else
							{
								lastLongEntryBar = -1;
							}
							longWasCancelled = false;
							// shortActive was just cleared, so this needs only a cancelled long
							// and OptReEnterAfterCancel. repeatBar makes the loop run this bar
							// again, so the long block can restore and open that long now that no
							// short is open.
							if (shortActive == false && Series[chartIndex]._SystemOption.OptReEnterAfterCancel == 1 && longCancelled == true)
							{
								repeatBar = true;
							}
						}
						// Short stop exit: profit is entryPrice minus the exit price, e.g. 100 ×
						// (99.5 − 102) = −250. The label is captionHigh when trailing triggered
						// this bar and captionLow otherwise, and a bar repeat may be requested as
						// above.
						if (stopHit == true)
						{
							if (Series[chartIndex]._SystemOption.OptTargetExitPrice == 2)
							{
								Indicators[chartIndex].Styles[exitSeries].Widths[exitBar] = Bars[exitBar].Heading;
								profit = quantity * (entryPrice - Bars[exitBar].Heading);
								profitPercent = profit / capital * 100;
								if (Series[chartIndex]._SystemOption.OptPercentResult == 1)
								{
									Indicators[chartIndex].Styles[equitySeries].Widths[bar] = profitPercent - Series[chartIndex]._SystemOption.OptCostValue;
								}
								else
								{
									Indicators[chartIndex].Styles[equitySeries].Widths[bar] = profit + equity - cost;
									equity = profit + equity - cost;
								}
								barSeries[tradeIndex].Height = Bars[bar].Id;
								barSeries[tradeIndex].Rate = Bars[exitBar].Heading;
							}
							else
							{
								Indicators[chartIndex].Styles[exitSeries].Widths[exitBar] = stopPrice;
								profit = quantity * (entryPrice - stopPrice);
								profitPercent = profit / capital * 100;
								if (Series[chartIndex]._SystemOption.OptPercentResult == 1)
								{
									Indicators[chartIndex].Styles[equitySeries].Widths[bar] = profitPercent - Series[chartIndex]._SystemOption.OptCostValue;
								}
								else
								{
									Indicators[chartIndex].Styles[equitySeries].Widths[bar] = profit + equity - cost;
									equity = profit + equity - cost;
								}
								barSeries[tradeIndex].Height = Bars[bar].Id;
								barSeries[tradeIndex].Rate = stopPrice;
							}
							if (trailingTriggered == true)
							{
								barSeries[tradeIndex].Height = Bars[bar].Id;
								barSeries[tradeIndex].Rate = lows[bar];
								barSeries[tradeIndex].Label = captionHigh.ToCharArray();
								barSeries[tradeIndex].Status = (byte)captionHigh.Length;
							}
							else
							{
								barSeries[tradeIndex].Label = captionLow.ToCharArray();
								barSeries[tradeIndex].Status = (byte)captionLow.Length;
							}
							barSeries[tradeIndex].Revision = bar;
							barSeries[tradeIndex].Right = Indicators[chartIndex].Styles[marginSeries].Widths[bar];
							targetPrice = 0;
							targetHit = false;
							stopLine = 0;
							stopHit = false;
							shortSignal = false;
							inShort = false;
							shortStopLineHit = false;
							shortExitSignal = false;
							breakEvenApplied = false;
							breakEvenTriggered = false;
							trailingTriggered = false;
							longSignal = false;
							inLong = false;
							timeExit = false;
							shortActive = false;
							lastExitReason = EmbeddedStringTable.ReadString(9604);
							riskDistance = 0;
							if (longWasCancelled == true)
							{
								lastShortEntryBar = -1;
							}
							else
							{
								lastLongEntryBar = -1;
							}
							longWasCancelled = false;
							if (shortActive == false && Series[chartIndex]._SystemOption.OptReEnterAfterCancel == 1 && longCancelled == true)
							{
								repeatBar = true;
							}
						}
						// A short stop-line exit is priced from the short stop level unless the
						// option tested here is 2, and labels the record captionVolume.
						if (shortStopLineHit == true)
						{
							if (Series[chartIndex]._SystemOption.OptTargetExitPrice == 2)
							{
								Indicators[chartIndex].Styles[exitSeries].Widths[exitBar] = Bars[exitBar].Heading;
								profit = quantity * (entryPrice - Bars[exitBar].Heading);
								profitPercent = profit / capital * 100;
								if (Series[chartIndex]._SystemOption.OptPercentResult == 1)
								{
									Indicators[chartIndex].Styles[equitySeries].Widths[bar] = profitPercent - Series[chartIndex]._SystemOption.OptCostValue;
								}
								else
								{
									Indicators[chartIndex].Styles[equitySeries].Widths[bar] = profit + equity - cost;
									equity = profit + equity - cost;
								}
								barSeries[tradeIndex].Height = Bars[bar].Id;
								barSeries[tradeIndex].Rate = Bars[exitBar].Heading;
							}
							else
							{
								Indicators[chartIndex].Styles[exitSeries].Widths[exitBar] = stopLevels[1][exitBar];
								profit = quantity * (entryPrice - stopLevels[1][exitBar]);
								profitPercent = profit / capital * 100;
								if (Series[chartIndex]._SystemOption.OptPercentResult == 1)
								{
									Indicators[chartIndex].Styles[equitySeries].Widths[bar] = profitPercent - Series[chartIndex]._SystemOption.OptCostValue;
								}
								else
								{
									Indicators[chartIndex].Styles[equitySeries].Widths[bar] = profit + equity - cost;
									equity = profit + equity - cost;
								}
								barSeries[tradeIndex].Height = Bars[bar].Id;
								barSeries[tradeIndex].Rate = stopLevels[1][exitBar];
							}
							barSeries[tradeIndex].Label = captionVolume.ToCharArray();
							barSeries[tradeIndex].Status = (byte)captionVolume.Length;
							barSeries[tradeIndex].Revision = bar;
							barSeries[tradeIndex].Right = Indicators[chartIndex].Styles[marginSeries].Widths[bar];
							targetPrice = 0;
							stopLine = 0;
							targetHit = false;
							stopHit = false;
							shortSignal = false;
							inShort = false;
							shortStopLineHit = false;
							shortExitSignal = false;
							breakEvenApplied = false;
							breakEvenTriggered = false;
							trailingTriggered = false;
							longSignal = false;
							inLong = false;
							timeExit = false;
							shortActive = false;
							lastExitReason = EmbeddedStringTable.ReadString(9685);
							riskDistance = 0;
							if (longWasCancelled == true)
							{
								lastShortEntryBar = -1;
							}
							else
							{
								lastLongEntryBar = -1;
							}
							longWasCancelled = false;
							if (shortActive == false && Series[chartIndex]._SystemOption.OptReEnterAfterCancel == 1 && longCancelled == true)
							{
								repeatBar = true;
							}
						}
						// Short exit-signal price adds the slippage percentage and is capped at
						// Bars[exitBar].Longitude: 96 with 0.5 gives 96.48.
						if (shortExitSignal == true)
						{
							Indicators[chartIndex].Styles[exitSeries].Widths[exitBar] = tradePrices[1][exitBar];
							slippage = tradePrices[1][exitBar] * Series[chartIndex]._SystemOption.OptSlippage / 100;
							float exitPrice = tradePrices[1][exitBar] + slippage;
							if (exitPrice > Bars[exitBar].Longitude) exitPrice = Bars[exitBar].Longitude;
							profit = quantity * (entryPrice - exitPrice);
							profitPercent = profit / capital * 100;
							if (Series[chartIndex]._SystemOption.OptPercentResult == 1)
							{
								Indicators[chartIndex].Styles[equitySeries].Widths[bar] = profitPercent - Series[chartIndex]._SystemOption.OptCostValue;
							}
							else
							{
								Indicators[chartIndex].Styles[equitySeries].Widths[bar] = profit + equity - cost;
								equity = profit + equity - cost;
							}
							barSeries[tradeIndex].Height = Bars[bar].Id;
							barSeries[tradeIndex].Rate = Bars[bar].Heading;
							barSeries[tradeIndex].Label = captionUp.ToCharArray();
							barSeries[tradeIndex].Status = (byte)captionUp.Length;
							barSeries[tradeIndex].Revision = bar;
							barSeries[tradeIndex].Right = Indicators[chartIndex].Styles[marginSeries].Widths[bar];
							targetPrice = 0;
							stopLine = 0;
							targetHit = false;
							stopHit = false;
							shortSignal = false;
							inShort = false;
							shortExitSignal = false;
							shortStopLineHit = false;
							breakEvenApplied = false;
							breakEvenTriggered = false;
							trailingTriggered = false;
							longSignal = false;
							inLong = false;
							timeExit = false;
							shortActive = false;
							lastExitReason = EmbeddedStringTable.ReadString(9562);
							riskDistance = 0;
							if (longWasCancelled == true)
							{
								lastShortEntryBar = -1;
							}
							else
							{
								lastLongEntryBar = -1;
							}
							longWasCancelled = false;
						}
						// A short time exit uses the same pricing and forgets the long re-entry
						// bar in every case.
						if (timeExit == true)
						{
							exitBar = bar;
							Indicators[chartIndex].Styles[exitSeries].Widths[exitBar] = tradePrices[1][exitBar];
							slippage = tradePrices[1][exitBar] * Series[chartIndex]._SystemOption.OptSlippage / 100;
							float exitPrice = tradePrices[1][exitBar] + slippage;
							if (exitPrice > Bars[exitBar].Longitude) exitPrice = Bars[exitBar].Longitude;
							profit = quantity * (entryPrice - exitPrice);
							profitPercent = profit / capital * 100;
							if (Series[chartIndex]._SystemOption.OptPercentResult == 1)
							{
								Indicators[chartIndex].Styles[equitySeries].Widths[bar] = profitPercent - Series[chartIndex]._SystemOption.OptCostValue;
							}
							else
							{
								Indicators[chartIndex].Styles[equitySeries].Widths[bar] = profit + equity - cost;
								equity = profit + equity - cost;
							}
							barSeries[tradeIndex].Height = Bars[bar].Id;
							barSeries[tradeIndex].Rate = Bars[bar].Heading;
							barSeries[tradeIndex].Label = captionTime.ToCharArray();
							barSeries[tradeIndex].Status = (byte)captionTime.Length;
							barSeries[tradeIndex].Revision = bar;
							barSeries[tradeIndex].Right = Indicators[chartIndex].Styles[marginSeries].Widths[bar];
							targetPrice = 0;
							stopLine = 0;
							targetHit = false;
							stopHit = false;
							shortSignal = false;
							inShort = false;
							shortExitSignal = false;
							shortStopLineHit = false;
							breakEvenApplied = false;
							breakEvenTriggered = false;
							trailingTriggered = false;
							longSignal = false;
							inLong = false;
							timeExit = false;
							shortActive = false;
							lastExitReason = EmbeddedStringTable.ReadString(9668);
							riskDistance = 0;
							lastLongEntryBar = -1;
						}
						if (tradeIndex > -1)
						{
							barHigh = Bars[bar].Longitude;
							barLow = Bars[bar].Latitude;
							if (barSeries[tradeIndex].Left < barHigh)
							{
								barSeries[tradeIndex].Left = Bars[bar].Longitude;
							}
							if (barSeries[tradeIndex].Top > barLow)
							{
								barSeries[tradeIndex].Top = Bars[bar].Latitude;
							}
						}
					}
					// On a bar with neither signal latched, the equity series shows 0 in percent
					// mode or the realized equity otherwise. This also runs on a bar where an exit
					// has just cleared both signals, and its write is the one that remains for
					// that bar.
					if (longSignal == false && shortSignal == false)
					{
						if (Series[chartIndex]._SystemOption.OptPercentResult == 1)
						{
							Indicators[chartIndex].Styles[equitySeries].Widths[bar] = 0;
						}
						else
						{
							Indicators[chartIndex].Styles[equitySeries].Widths[bar] = equity;
						}
					}
					// Stepping bar back by one lets the loop's increment revisit the same bar; the
					// flag is cleared so each request repeats the bar once.
					if (repeatBar == true)
					{
						bar = bar - 1;
						repeatBar = false;
					}
				}
			}
			catch (Exception ex)
			{
				// The error is logged and the method returns normally, so the caller is not told
				// that the run stopped early.
				ErrorLogger.LogError(ex);
			}
		}
	}
}
