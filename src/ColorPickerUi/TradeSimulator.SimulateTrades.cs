/*
 * Runs a bar-by-bar backtest of long and short positions over price arrays. Per-bar signal rows,
 * optional lower and upper bands and a settings record drive it. One loop walks the bars from a
 * computed first index to a last index. On each bar the long block runs, then the short block:
 * each decides on entry, manages the open position's stop, target, trailing and lock levels, and
 * closes it on the first exit rule that fires. Both sides share one set of position variables, so
 * an opposing signal first closes the open position. Results go to seven per-bar output series and
 * to a growing array of trade records; the caller's signal arrays can be changed in place.
 */
namespace ColorPickerUi {
	internal partial class TradeSimulator {
		/// <summary>
		/// A signal counts only where the selected row's cell equals exactly 1, and each *Row
		/// argument picks that row. A null signal array, or one whose first row is null, turns the
		/// matching rule off. bands[0] is the lower band used by longs and bands[1] the upper band
		/// used by shorts. The trades out parameter receives one record per entry, which is updated
		/// while the position is open and again when it closes.
		/// </summary>
		internal static float[][] SimulateTrades(float[][] longEntrySignals,float[][] longFilterSignals,float[][] longExitSignals,float[][] shortEntrySignals,float[][] shortFilterSignals,float[][] shortExitSignals,float[][] bands,float[][] fills,float[] highs,float[] lows,float[] closes,float[] rangeHighs,float[] rangeLows,int[] times,LegacyQuoteRecord settings,char period,int longEntryRow,int longFilterRow,int longExitRow,int shortEntryRow,int shortFilterRow,int shortExitRow,out LongRecord[] trades) {
			// Column indices into the series array; their values are assigned just before the
			// arrays are allocated.
			int entryCol,exitCol,stopCol,targetCol,equityCol,sizeCol,trailCol,first,last;
			// longPeakBar and shortTroughBar hold the bar of the reference fill used when
			// Bucket==1 re-arms entries on new highs or lows.
			int longPeakBar=-1;
			int shortTroughBar=-1;
			// Bar of the latest long or short entry signal, or -1 when none is pending. Exits
			// clear one of them, chosen by resetLongBar or resetShortBar.
			int longSignalBar=-1;
			int shortSignalBar=-1;
			// Index of the current record in trades, -1 until the first entry. trades grows by
			// exactly one element per entry, so this is always its length minus one.
			int tradeIndex=-1;
			// Each no* flag is true when its input array is missing, and every rule guarded by it
			// is then skipped.
			bool noLongEntry,noLongExit,noLongFilter,noLowerBand,noShortEntry,noShortExit,noShortFilter,noUpperBand;
			// Signal flags persist from bar to bar. A signal set on one bar stays live until an
			// entry check rejects it or an exit clears it, so later bars keep managing the
			// position without a fresh signal.
			bool longSignal=false;
			bool longPosition=false;
			bool longExitSignal=false;
			// stopHit, targetHit and the band and bar-limit flags mark an exit found on this bar
			// and are handled later in the same bar. lockHit and trailArmed instead carry over and
			// move the stop on the next bar.
			bool lockHit=false;
			bool stopHit=false;
			bool longBandHit=false;
			bool trailArmed=false;
			bool trailActive=false;
			bool longEntered=false;
			bool shortEntered=false;
			bool targetHit=false;
			bool longBandCheck=false;
			bool lockCheck=false;
			bool barLimitHit=false;
			bool shortSignal=false;
			bool shortPosition=false;
			bool shortExitSignal=false;
			bool shortBandHit=false;
			bool shortBandCheck=false;
			// The force flags let the peak and trough tracking open a position even without a
			// signal or filter pass. They are set only while no position is active.
			bool forceLongEntry=false;
			bool forceShortEntry=false;
			// A signal suppressed under Route==1 is remembered here so that Venue==1 can revive it
			// once the opposite side is flat.
			bool shortRerouted=false;
			bool longRerouted=false;
			// Set after a short exit so that the loop processes the same bar again.
			bool repeatBar=false;
			bool resetShortBar=false;
			bool resetLongBar=false;
			int entryBar=-1;
			int exitBar=-1;
			int size=0;
			// Counts consecutive entries made while equity was below zero. An entry with equity at
			// zero or above resets it.
			int losingTrades=0;
			int barsHeld=0;
			float stop=0;
			float lockLevel=0;
			float target=0;
			float trailTrigger=0;
			// capital is the base for percent profit and commission, and it is recomputed at each
			// entry. equity is the running closed profit net of commission, and it only
			// accumulates when Exchange is not 1.
			float capital=0;
			float entryPrice=0;
			float profit=0;
			float equity=0;
			float profitPercent=0;
			float slippage=0;
			float commission=0;
			float barHigh,barLow;
			// Starts empty, so any early return hands back zero trades.
			trades=new LongRecord[0];
			float trailStep=0;
			float trailBase=0;
			bool shortActive=false;
			bool longActive=false;
			// Holds the EmbeddedStringTable string stored by whichever exit path last closed a
			// position. Route==1 compares it to block an immediate re-entry on the same side.
			string lastExit="";
			// Ratcheting band exit level for the open position. Zero means it has not been set
			// since the last exit.
			float bandLevel=0;
			float[][] series=new float[7][];
			bool fillLongEntry=false;
			bool fillLongFilter,fillLongExit,fillShortEntry,fillShortFilter,fillShortExit;
			int index,bar;
			float longPeak,shortTrough;
			System.DateTime barDate,barTime,cutoffTime;
			// A row index above 1 switches that input to row 0 and sets its fill flag. The loop
			// below then turns every zero cell of row 0 into 1, so those bars read as signals.
			// Rows 0 and 1 are used as given.
			if(longEntrySignals==null||longEntrySignals[0]==null) noLongEntry=true;
			else {
				noLongEntry=false;
				if(longEntryRow>1) {
					longEntryRow=0;
					fillLongEntry=true;
				}
			}
			fillLongFilter=false;
			if(longFilterSignals==null||longFilterSignals[0]==null) noLongFilter=true;
			else {
				noLongFilter=false;
				if(longFilterRow>1) {
					longFilterRow=0;
					fillLongFilter=true;
				}
			}
			fillLongExit=false;
			if(longExitSignals==null||longExitSignals[0]==null) noLongExit=true;
			else {
				noLongExit=false;
				if(longExitRow>1) {
					longExitRow=0;
					fillLongExit=true;
				}
			}
			// Only a null band array disables a band. A present band array with a zero at some bar
			// makes that bar get skipped inside the loop.
			if(bands[0]==null) noLowerBand=true;
			else noLowerBand=false;
			fillShortEntry=false;
			if(shortEntrySignals==null||shortEntrySignals[0]==null) noShortEntry=true;
			else {
				noShortEntry=false;
				if(shortEntryRow>1) {
					shortEntryRow=0;
					fillShortEntry=true;
				}
			}
			fillShortFilter=false;
			if(shortFilterSignals==null||shortFilterSignals[0]==null) noShortFilter=true;
			else {
				noShortFilter=false;
				if(shortFilterRow>1) {
					shortFilterRow=0;
					fillShortFilter=true;
				}
			}
			fillShortExit=false;
			if(shortExitSignals==null||shortExitSignals[0]==null) noShortExit=true;
			else {
				noShortExit=false;
				if(shortExitRow>1) {
					shortExitRow=0;
					fillShortExit=true;
				}
			}
			if(bands[1]==null) noUpperBand=true;
			else noUpperBand=false;
			// This fill writes into the caller's arrays, so the changes remain visible after
			// return. Cells holding values other than zero keep them, and every filled row must be
			// at least closes.Length long.
			for(index=0;index<closes.Length;index++) {
				if(fillLongEntry) {
					if(longEntrySignals[longEntryRow][index]==0) longEntrySignals[longEntryRow][index]=1;
				}
				if(fillLongFilter) {
					if(longFilterSignals[longFilterRow][index]==0) longFilterSignals[longFilterRow][index]=1;
				}
				if(fillLongExit) {
					if(longExitSignals[longExitRow][index]==0) longExitSignals[longExitRow][index]=1;
				}
				if(fillShortEntry) {
					if(shortEntrySignals[shortEntryRow][index]==0) shortEntrySignals[shortEntryRow][index]=1;
				}
				if(fillShortFilter) {
					if(shortFilterSignals[shortFilterRow][index]==0) shortFilterSignals[shortFilterRow][index]=1;
				}
				if(fillShortExit) {
					if(shortExitSignals[shortExitRow][index]==0) shortExitSignals[shortExitRow][index]=1;
				}
			}
			// Output column order: exit price, entry price, stop, target, equity, size and
			// trailing level.
			exitCol=0;
			entryCol=1;
			stopCol=2;
			targetCol=3;
			equityCol=4;
			sizeCol=5;
			trailCol=6;
			// Every column is as long as fills[0] and is indexed by bar; bars never written stay
			// 0.
			series[exitCol]=new float[fills[0].Length];
			series[entryCol]=new float[fills[0].Length];
			series[stopCol]=new float[fills[0].Length];
			series[targetCol]=new float[fills[0].Length];
			series[equityCol]=new float[fills[0].Length];
			series[sizeCol]=new float[fills[0].Length];
			series[trailCol]=new float[fills[0].Length];
			// Bar range: first is closes.Length+OfferQty+1, so a negative OfferQty counts back
			// from the end. For example, 500 closes with OfferQty -480 start at bar 21. last is
			// |closes.Length-Timestamp-1|, so Timestamp 0 ends at bar 499.
			first=closes.Length+settings.OfferQty+1;
			last=System.Math.Abs(closes.Length-settings.Timestamp-1);
			// A negative first is clamped to 1. Out-of-range bounds return the zeroed series with
			// no trades.
			if(first<0) first=1;
			if(last<0) return series;
			if(first>fills[0].Length) return series;
			if(last>fills[0].Length) return series;
			// Any exception, such as an index outside an array from entryBar=bar+Count or
			// exitBar=bar+Quantity, is logged by the catch below, and the series built so far is
			// returned.
			try {
				// Inclusive of last. repeatBar can step bar back by one so the same bar is run
				// again.
				for(bar=first;bar<=last;bar++) {
					// Bars with a non-positive range or close, or a zero band value, are skipped
					// outright. They write no series cell and change no state.
					if(rangeHighs[bar]<=0||rangeLows[bar]<=0||closes[bar]<=0) continue;
					if(!noLowerBand) {
						if(bands[0][bar]==0) continue;
					}
					if(!noUpperBand) {
						if(bands[1][bar]==0) continue;
					}
					// Bucket==1 re-arms longs on new highs: the reference is fills[0] at the last
					// signal bar. If this bar's fill beats it by Tolerance (absolute when
					// Lane==1), the reference moves to this bar. While flat, an entry is then
					// forced. Example: a reference of 50 with Tolerance 2 needs a fill above 52.
					if(settings.Bucket==1&&!longExitSignal&&longSignalBar>=0) {
						longPeak=fills[0][longSignalBar];
						longPeakBar=longSignalBar;
						if(settings.Lane==1) {
							if(fills[0][bar]>longPeak+settings.Tolerance||longPeak==0) {
								longPeakBar=bar;
								longPeak=fills[0][longPeakBar];
								longSignalBar=longPeakBar;
								if(!(longActive||shortActive)) {
									longSignal=true;
									forceLongEntry=true;
								}
							}
						} else {
							// Percent form: with a reference of 50 and Tolerance 2, the threshold
							// is 50+2*50/100=51. A reference of zero is always replaced.
							if(fills[0][bar]>longPeak+settings.Tolerance*longPeak/100||longPeak==0) {
								longPeakBar=bar;
								longPeak=fills[0][longPeakBar];
								longSignalBar=longPeakBar;
								if(!(longActive||shortActive)) {
									longSignal=true;
									forceLongEntry=true;
								}
							}
						}
					}
					// Mirror for shorts on new lows below the reference minus Tolerance. Unlike
					// the long side, a zero reference is not replaced.
					if(settings.Bucket==1&&!shortExitSignal&&shortSignalBar>=0) {
						shortTrough=fills[0][shortSignalBar];
						shortTroughBar=shortSignalBar;
						if(settings.Lane==1) {
							if(fills[0][bar]<shortTrough-settings.Tolerance) {
								shortTroughBar=bar;
								shortTrough=fills[0][shortTroughBar];
								shortSignalBar=shortTroughBar;
								if(!(longActive||shortActive)) {
									shortSignal=true;
									forceShortEntry=true;
								}
							}
						} else {
							if(fills[0][bar]<shortTrough-settings.Tolerance*shortTrough/100) {
								shortTroughBar=bar;
								shortTrough=fills[0][shortTroughBar];
								shortSignalBar=shortTroughBar;
								if(!(longActive||shortActive)) {
									shortSignal=true;
									forceShortEntry=true;
								}
							}
						}
					}
					// For period codes D, W, Q, M, H and Y, times[] holds OLE Automation dates;
					// any other code treats it as seconds after Epoch. Saturday bars are then
					// skipped.
					if(settings.IsAuction==1) {
						switch(period) {
							case 'D':
							case 'W':
							case 'Q':
							case 'M':
							case 'H':
							case 'Y':
								barDate=System.DateTime.FromOADate(times[bar]);
								break;
							default:
								barDate=Epoch.AddSeconds(times[bar]);
								break;
						}
						if(barDate.DayOfWeek==System.DayOfWeek.Saturday) continue;
					}
					// losingTrades only changes at an entry, and entries happen past this point.
					// So once it equals Reference with Flag3 set, every later bar is skipped.
					if(settings.Flag3==1&&losingTrades==settings.Reference) {
						continue;
					}
					// Long side: a new signal, then rerouting, then closing an open short, then
					// entry, then managing and exiting an open long.
					if(!noLongEntry) {
						if(longEntrySignals[longEntryRow][bar]==1) {
							longSignal=true;
							longSignalBar=bar;
						}
						// With Route==1, a long signal on the same bar where a position was just
						// closed is dropped and remembered as rerouted.
						if(exitBar>-1&&settings.Route==1) {
							if(longSignal&&exitBar==bar) {
								longSignal=false;
								longRerouted=true;
								resetShortBar=true;
								resetLongBar=false;
							}
						}
						// && binds tighter than ||: the signal is dropped when a short is open, or
						// when flat with lastExit equal to the string this method stores each time
						// a short is closed by a signal. Both cases need Route==1.
						if(longSignal&&shortActive&&settings.Route==1||longSignal&&!shortActive&&lastExit==EmbeddedStringTable.ReadString(9562)&&settings.Route==1) {
							longSignal=false;
							longRerouted=true;
							resetShortBar=true;
							resetLongBar=false;
						}
						// Venue==1 restores a rerouted long signal as soon as no short is active.
						if(!shortActive&&settings.Venue==1&&longRerouted) {
							longSignal=true;
							longRerouted=false;
						}
						// A long signal with a short open and the short exit row set on this bar
						// closes the short at fills[1] of this bar.
						if(!noShortExit) {
							if(longSignal&&shortActive) {
								if(shortExitSignals[shortExitRow][bar]==1) {
									exitBar=bar;
									series[exitCol][exitBar]=fills[1][exitBar];
									// Short profit is size times entry minus exit price. For
									// example, 100 units entered at 50 and exited at 48 gives 200.
									profit=size*(entryPrice-fills[1][exitBar]);
									profitPercent=profit/capital*100;
									// With Exchange==1 the equity column holds the trade's percent
									// of capital minus Limit, and equity is left unchanged.
									// Otherwise the column and equity both take the cumulative net
									// value.
									if(settings.Exchange==1) {
										series[equityCol][bar]=profitPercent-settings.Limit;
									} else {
										series[equityCol][bar]=profit+equity-commission;
										equity=profit+equity-commission;
									}
									// On close, the record takes this bar's time, close, label and
									// bar. Right takes the trailing level, or the previous bar's
									// when this bar's is zero.
									trades[tradeIndex].Height=times[bar];
									trades[tradeIndex].Rate=closes[bar];
									trades[tradeIndex].Label=PresetLabel1.ToCharArray();
									trades[tradeIndex].Status=(byte) PresetLabel1.Length;
									trades[tradeIndex].Revision=bar;
									trades[tradeIndex].Right=series[trailCol][bar];
									if(trades[tradeIndex].Right==0) trades[tradeIndex].Right=series[trailCol][bar-1];
									// Left keeps the highest range high seen during the trade and
									// Top the lowest range low.
									barHigh=rangeHighs[bar];
									barLow=rangeLows[bar];
									if(trades[tradeIndex].Left<barHigh) {
										trades[tradeIndex].Left=rangeHighs[bar];
									}
									if(trades[tradeIndex].Top>barLow) {
										trades[tradeIndex].Top=rangeLows[bar];
									}
									// All short and shared exit state is reset, so the long entry
									// test below sees a flat book.
									target=0;
									bandLevel=0;
									shortActive=false;
									lastExit=EmbeddedStringTable.ReadString(9562);
									shortSignal=false;
									shortPosition=false;
									targetHit=false;
									trailActive=false;
									trailArmed=false;
									stopHit=false;
									lockHit=false;
									barLimitHit=false;
									barsHeld=0;
									shortSignalBar=-1;
									trailStep=0;
								}
							}
						}
						// If a long signal still faces an open short here, because the exit row
						// was absent or not 1, the short is closed anyway at fills[1]. Every
						// branch below closes it the same way.
						if(longSignal&&shortActive) {
							if(!noLowerBand) {
								if(bands[0][bar]<closes[bar]) {
									exitBar=bar;
									series[exitCol][exitBar]=fills[1][exitBar];
									profit=size*(entryPrice-fills[1][exitBar]);
									profitPercent=profit/capital*100;
									if(settings.Exchange==1) {
										series[equityCol][bar]=profitPercent-settings.Limit;
									} else {
										series[equityCol][bar]=profit+equity-commission;
										equity=profit+equity-commission;
									}
									trades[tradeIndex].Height=times[bar];
									trades[tradeIndex].Rate=closes[bar];
									trades[tradeIndex].Label=PresetLabel1.ToCharArray();
									trades[tradeIndex].Status=(byte) PresetLabel1.Length;
									trades[tradeIndex].Revision=bar;
									trades[tradeIndex].Right=series[trailCol][bar];
									if(trades[tradeIndex].Right==0) trades[tradeIndex].Right=series[trailCol][bar-1];
									barHigh=rangeHighs[bar];
									barLow=rangeLows[bar];
									if(trades[tradeIndex].Left<barHigh) {
										trades[tradeIndex].Left=rangeHighs[bar];
									}
									if(trades[tradeIndex].Top>barLow) {
										trades[tradeIndex].Top=rangeLows[bar];
									}
									target=0;
									bandLevel=0;
									shortActive=false;
									lastExit=EmbeddedStringTable.ReadString(9562);
									shortSignal=false;
									shortPosition=false;
									targetHit=false;
									trailActive=false;
									trailArmed=false;
									stopHit=false;
									lockHit=false;
									barLimitHit=false;
									barsHeld=0;
									trailStep=0;
									shortSignalBar=-1;
								} else {
									exitBar=bar;
									series[exitCol][exitBar]=fills[1][exitBar];
									profit=size*(entryPrice-fills[1][exitBar]);
									profitPercent=profit/capital*100;
									if(settings.Exchange==1) {
										series[equityCol][bar]=profitPercent-settings.Limit;
									} else {
										series[equityCol][bar]=profit+equity-commission;
										equity=profit+equity-commission;
									}
									trades[tradeIndex].Height=times[bar];
									trades[tradeIndex].Rate=closes[bar];
									trades[tradeIndex].Label=PresetLabel1.ToCharArray();
									trades[tradeIndex].Status=(byte) PresetLabel1.Length;
									trades[tradeIndex].Revision=bar;
									trades[tradeIndex].Right=series[trailCol][bar];
									if(trades[tradeIndex].Right==0) trades[tradeIndex].Right=series[trailCol][bar-1];
									barHigh=rangeHighs[bar];
									barLow=rangeLows[bar];
									if(trades[tradeIndex].Left<barHigh) {
										trades[tradeIndex].Left=rangeHighs[bar];
									}
									if(trades[tradeIndex].Top>barLow) {
										trades[tradeIndex].Top=rangeLows[bar];
									}
									target=0;
									bandLevel=0;
									shortActive=false;
									lastExit=EmbeddedStringTable.ReadString(9562);
									shortSignal=false;
									shortPosition=false;
									targetHit=false;
									trailActive=false;
									trailArmed=false;
									stopHit=false;
									lockHit=false;
									barLimitHit=false;
									barsHeld=0;
									trailStep=0;
									shortSignalBar=-1;
								}
							} else {
								exitBar=bar;
								series[exitCol][exitBar]=fills[1][exitBar];
								profit=size*(entryPrice-fills[1][exitBar]);
								profitPercent=profit/capital*100;
								if(settings.Exchange==1) {
									series[equityCol][bar]=profitPercent-settings.Limit;
								} else {
									series[equityCol][bar]=profit+equity-commission;
									equity=profit+equity-commission;
								}
								trades[tradeIndex].Height=times[bar];
								trades[tradeIndex].Rate=closes[bar];
								trades[tradeIndex].Label=PresetLabel1.ToCharArray();
								trades[tradeIndex].Status=(byte) PresetLabel1.Length;
								trades[tradeIndex].Revision=bar;
								trades[tradeIndex].Right=series[trailCol][bar];
								if(trades[tradeIndex].Right==0) trades[tradeIndex].Right=series[trailCol][bar-1];
								barHigh=rangeHighs[bar];
								barLow=rangeLows[bar];
								if(trades[tradeIndex].Left<barHigh) {
									trades[tradeIndex].Left=rangeHighs[bar];
								}
								if(trades[tradeIndex].Top>barLow) {
									trades[tradeIndex].Top=rangeLows[bar];
								}
								target=0;
								bandLevel=0;
								shortActive=false;
								lastExit=EmbeddedStringTable.ReadString(9562);
								shortSignal=false;
								shortPosition=false;
								targetHit=false;
								trailActive=false;
								trailArmed=false;
								stopHit=false;
								lockHit=false;
								barLimitHit=false;
								barsHeld=0;
								trailStep=0;
								shortSignalBar=-1;
							}
						}
						// Reading the precedence: when a filter row exists, entry needs
						// longSignal, no open long and a filter cell of exactly 1. Without a
						// filter only the first two are needed. forceLongEntry bypasses all of it.
						// noLongFilter short-circuits before the filter row is indexed.
						if(longSignal&&!(longPosition||(noLongFilter||longFilterSignals[longFilterRow][bar]!=1)&&!noLongFilter)||forceLongEntry) {
							forceLongEntry=false;
							longEntered=true;
							// With a lower band and IsClosing==0, a low under the band cancels the
							// signal. continue skips the rest of the bar, including the short
							// side.
							if(!noLowerBand) {
								if(settings.IsClosing==0) {
									if(lows[bar]<bands[0][bar]) {
										series[equityCol][bar]=equity-commission;
										longSignal=false;
										continue;
									}
								}
							}
							// For period '7', IsHidden blocks new entries whose time of day is at
							// or before the one given by Retries seconds after Epoch. IsIceberg
							// blocks those at or after Latency. Equity is carried from the
							// previous bar.
							if(settings.IsHidden==1&&period=='7') {
								if(!(shortActive||longActive)) {
									barTime=Epoch.AddSeconds(times[bar]);
									cutoffTime=Epoch.AddSeconds(settings.Retries);
									if(barTime.TimeOfDay<=cutoffTime.TimeOfDay) {
										series[equityCol][bar]=series[equityCol][bar-1];
										longSignal=false;
										continue;
									}
								}
							}
							if(settings.IsIceberg==1&&period=='7') {
								if(!(shortActive||longActive)) {
									barTime=Epoch.AddSeconds(times[bar]);
									cutoffTime=Epoch.AddSeconds(settings.Latency);
									if(barTime.TimeOfDay>=cutoffTime.TimeOfDay) {
										series[equityCol][bar]=series[equityCol][bar-1];
										longSignal=false;
										continue;
									}
								}
							}
							longPosition=true;
							longActive=true;
							// The entry is priced Count bars after the signal bar. The stop,
							// target, size and equity cells are written at that later bar.
							entryBar=bar+settings.Count;
							// A market entry adds Price percent slippage to fills[0], capped at
							// that bar's range high. For example, 100 with Price 0.5 becomes
							// 100.5, or the high if that is lower.
							if(settings.IsMarket==1) {
								entryPrice=fills[0][entryBar];
								slippage=entryPrice*settings.Price/100;
								entryPrice+=slippage;
								if(entryPrice>rangeHighs[entryBar]) entryPrice=rangeHighs[entryBar];
							} else {
								entryPrice=closes[entryBar];
							}
							// With Code==0 the levels are absolute; otherwise they are percent of
							// entry. Example: entry 100, High 2, StopPrice 0.5 and Code 1 give a
							// stop of 98.5; Open 3 gives a target of 103. A zero High or Open
							// leaves the old value.
							if(settings.Code==0) {
								if(settings.High!=0) {
									stop=entryPrice-settings.High+settings.StopPrice;
								}
								if(settings.Open!=0) {
									target=entryPrice+settings.Open;
								}
							} else {
								if(settings.High!=0) {
									stop=entryPrice-settings.High*entryPrice/100+settings.StopPrice*entryPrice/100;
								}
								if(settings.Open!=0) {
									target=entryPrice+settings.Open*entryPrice/100;
								}
							}
							// Capital is BidRate, plus closed equity when Flag2 is set. Commission
							// is Limit percent of it, so BidRate 10000 with Limit 0.1 costs 10.
							// That commission is charged once, when the position closes.
							capital=settings.BidRate;
							if(settings.Flag2==1) {
								capital+=equity;
							}
							Threshold=settings.BidRate;
							commission=capital*settings.Limit/100;
							// Level==1 sizes by risk: OrderId divided by the stop distance, so
							// 1000 over High 2 gives 500. Any BidQty other than 1 then rounds the
							// size down to a multiple of BidQty.
							if(settings.Level==1) {
								if(settings.Code==0) {
									size=System.Convert.ToInt32(System.Math.Truncate(settings.OrderId/settings.High));
									if(settings.BidQty!=1) {
										size=size-size%settings.BidQty;
									}
								} else {
									// The percent stop distance is High% of entry. For example,
									// 1000/(3*100/100) gives 333, and BidQty 100 rounds it to 300.
									size=System.Convert.ToInt32(System.Math.Truncate(settings.OrderId/(settings.High*entryPrice/100)));
									if(settings.BidQty!=1) {
										size=size-size%settings.BidQty;
									}
								}
							} else {
								// Flag1 sets a fixed size of Version. Otherwise capital over entry
								// price is truncated: 10000/98.5 gives 101, and BidQty 10 rounds
								// it to 100.
								if(settings.Flag1==1) {
									size=settings.Version;
								} else {
									size=System.Convert.ToInt32(System.Math.Truncate(capital/entryPrice));
									if(settings.BidQty!=1) {
										size=size-size%settings.BidQty;
									}
								}
							}
							series[entryCol][entryBar]=entryPrice;
							series[stopCol][entryBar]=stop;
							series[targetCol][entryBar]=target;
							series[sizeCol][entryBar]=size;
							series[equityCol][entryBar]=equity-commission;
							// Equity before this trade decides the losing-trade count read by the
							// Flag3 halt.
							if(equity<0) losingTrades++;
							else losingTrades=0;
							// Kind 0 marks a long record. Sequence is one-based, and Left and Top
							// start at the signal bar's range.
							tradeIndex++;
							System.Array.Resize(ref trades,tradeIndex+1);
							trades[tradeIndex].Sequence=tradeIndex+1;
							trades[tradeIndex].Kind=0;
							trades[tradeIndex].Ticks=size;
							trades[tradeIndex].Scale=entryPrice;
							trades[tradeIndex].Width=times[bar];
							trades[tradeIndex].Left=rangeHighs[bar];
							trades[tradeIndex].Top=rangeLows[bar];
							// The initial trailing level is the higher of stop and lower band when
							// both are in use. It is the stop alone without a band, and the band
							// alone when High is zero.
							if(!(noLowerBand||settings.High==0)) {
								if(stop>bands[0][entryBar]) {
									series[trailCol][entryBar]=stop;
									trades[tradeIndex].Bottom=stop;
									trades[tradeIndex].Right=stop;
								} else {
									series[trailCol][entryBar]=bands[0][entryBar];
									trades[tradeIndex].Bottom=bands[0][entryBar];
									trades[tradeIndex].Right=bands[0][entryBar];
								}
							} else {
								if(noLowerBand) {
									series[trailCol][entryBar]=stop;
									trades[tradeIndex].Bottom=stop;
									trades[tradeIndex].Right=stop;
								} else {
									if(settings.High==0) {
										series[trailCol][entryBar]=bands[0][entryBar];
										trades[tradeIndex].Bottom=bands[0][entryBar];
										trades[tradeIndex].Right=bands[0][entryBar];
									}
								}
							}
							// IsClosing==1 puts the stop in the trailing column at the signal bar
							// itself, overriding the choice above for the record.
							if(settings.IsClosing==1) {
								series[trailCol][bar]=stop;
								trades[tradeIndex].Bottom=stop;
								trades[tradeIndex].Right=stop;
							}
							// PresetLabel11 marks the record as open. The per-bar refresh below
							// matches on it, and exits overwrite it. Version keeps the signal bar.
							trades[tradeIndex].Height=times[bar];
							trades[tradeIndex].Rate=closes[bar];
							trades[tradeIndex].Label=PresetLabel11.ToCharArray();
							trades[tradeIndex].Status=(byte) PresetLabel11.Length;
							trades[tradeIndex].Version=bar;
							// Entry ends the bar: short flags are cleared and the short block does
							// not run on this bar.
							shortSignal=false;
							shortPosition=false;
							continue;
						}
						// Managing an open long: stop adjustments, exit detection, mark-to-market
						// and bookkeeping, in that order.
						if(longSignal&&longPosition) {
							// A trail armed on the previous bar moves the stop to trailBase plus
							// Offer steps of trailStep.
							if(trailArmed) {
								stop=trailBase+trailStep*settings.Offer;
								trailActive=true;
								trailArmed=false;
							}
							// A lock reached on the previous bar pulls the stop to Close below the
							// lock high, in absolute or percent form. The stop is never below the
							// previous bar's stop.
							if(settings.Close!=0) {
								if(lockHit) {
									if(settings.Code==0) {
										stop=lockLevel-settings.Close;
										if(stop<series[stopCol][bar-1]) stop=series[stopCol][bar-1];
									} else {
										stop=lockLevel-settings.Close*lockLevel/100;
										if(stop<series[stopCol][bar-1]) stop=series[stopCol][bar-1];
									}
									lockHit=false;
								}
							}
							// Target is hit when the high reaches it. The stop is hit when a
							// nonzero low reaches it.
							if(settings.Open!=0) {
								if(highs[bar]>=target) {
									exitBar=bar;
									targetHit=true;
								}
							}
							if(settings.High!=0) {
								if(lows[bar]<=stop&&lows[bar]!=0) {
									exitBar=bar;
									stopHit=true;
								}
							}
							// With Qualifier==1 and IsClosing==1, the band exit only applies once
							// the trail has become active.
							if(settings.Qualifier==1) {
								longBandCheck=true;
								if(settings.IsClosing==1) {
									longBandCheck=false;
									if(trailActive) longBandCheck=true;
								}
							} else longBandCheck=true;
							if(longBandCheck) {
								if(!noLowerBand) {
									// bandLevel starts at the higher of this and the previous band
									// value, then only rises. Bands of 95 then 96 give 96, and a
									// later 95.5 keeps it at 96. A low at or under it exits.
									if(bandLevel==0) {
										if(bands[0][bar]<bands[0][bar-1]) bandLevel=bands[0][bar-1];
										else bandLevel=bands[0][bar];
									} else {
										if(bandLevel<bands[0][bar]) bandLevel=bands[0][bar];
									}
									if(lows[bar]<=bandLevel&&lows[bar]!=0) {
										exitBar=bar;
										longBandHit=true;
									}
								}
							}
							// An exit signal prices the exit Quantity bars ahead, so fills[1] and
							// rangeLows must reach that bar.
							if(!noLongExit) {
								if(longExitSignals[longExitRow][bar]==1) {
									exitBar=bar+settings.Quantity;
									longExitSignal=true;
								}
							}
							// The trail step is the smaller of the entry-to-band gap and the stop
							// distance. For example, fill 100, band 97 and High 2 give min(3,2)=2.
							// IsClosing==1 or no band uses the stop distance, and High==0 uses the
							// band gap.
							if(!(noLowerBand||settings.High==0)) {
								if(settings.IsClosing==0) {
									if(settings.Code==0) {
										trailStep=System.Math.Min(System.Math.Abs(fills[0][entryBar]-bands[0][entryBar]),settings.High);
									} else {
										trailStep=System.Math.Min(System.Math.Abs(fills[0][entryBar]-bands[0][entryBar]),settings.High*fills[0][entryBar]/100);
									}
								} else {
									if(settings.Code==0) {
										trailStep=settings.High;
									} else {
										trailStep=settings.High*fills[0][entryBar]/100;
									}
								}
							} else {
								if(noLowerBand) {
									if(settings.Code==0) {
										trailStep=settings.High;
									} else {
										trailStep=settings.High*fills[0][entryBar]/100;
									}
								} else {
									if(settings.High==0) {
										trailStep=fills[0][entryBar]-bands[0][entryBar];
									} else {
										settings.Qualifier=0;
									}
								}
							}
							// The trail arms once the high passes entry plus Bid steps. With fill
							// 100, step 2 and Bid 1.5 the trigger is 103, rounded to cents.
							// trailBase then takes the same stop-or-band choice used at entry.
							if(settings.Qualifier==1) {
								trailTrigger=fills[0][entryBar]+trailStep*settings.Bid;
								trailTrigger=(float) System.Math.Round(trailTrigger,2);
								if(highs[bar]>trailTrigger) {
									trailTrigger=highs[bar];
									trailArmed=true;
									if(!(noLowerBand||settings.High==0)) {
										if(settings.IsClosing==0) {
											trailBase=System.Math.Max(series[stopCol][entryBar],bands[0][entryBar]);
										} else {
											trailBase=series[stopCol][entryBar];
										}
									} else {
										if(noLowerBand) {
											trailBase=series[stopCol][entryBar];
										} else {
											if(settings.High==0) {
												trailBase=bands[0][entryBar];
											}
										}
									}
								}
							}
							// With Qualifier==1 and IsOpening==1, the lock is only checked once
							// the trail is active.
							if(settings.Qualifier==1) {
								lockCheck=true;
								if(settings.IsOpening==1) {
									lockCheck=false;
									if(trailActive) lockCheck=true;
								}
							} else lockCheck=true;
							// The lock level is Low above the entry fill, in absolute or percent
							// form, rounded to cents. Reaching it stores this bar's high for the
							// next bar's stop move.
							if(lockCheck) {
								if(settings.Low!=0) {
									if(settings.Code==0)
										lockLevel=fills[0][entryBar]+settings.Low;
									else lockLevel=fills[0][entryBar]+settings.Low*fills[0][entryBar]/100;
									lockLevel=(float) System.Math.Round(lockLevel,2);
									if(highs[bar]>=lockLevel) {
										lockLevel=highs[bar];
										lockHit=true;
									}
								}
							}
							// If trail and lock fire on the same bar after an entry, the lock is
							// dropped so that only the trail moves the stop next bar. This happens
							// once per entry.
							if(longEntered) {
								if(trailArmed) {
									if(lockHit) {
										trailArmed=true;
										lockHit=false;
										longEntered=false;
									}
								}
							}
							// Open profit is marked at the bar's low. The stop then creeps up by
							// StopPrice each bar and never falls below the previous bar's stop.
							profit=size*(lows[bar]-entryPrice);
							profitPercent=profit/capital*100;
							stop+=settings.StopPrice;
							if(stop<series[stopCol][bar-1]) stop=series[stopCol][bar-1];
							series[stopCol][bar]=stop;
							series[targetCol][bar]=target;
							series[sizeCol][bar]=size;
							profitPercent=profit/capital*100;
							if(settings.Exchange==1) {
								series[equityCol][bar]=profitPercent-settings.Limit;
							} else {
								series[equityCol][bar]=profit+equity-commission;
							}
							// After Sequence managed bars the position is closed by the bar-limit
							// exit below; with Sequence 10, that is the tenth bar.
							barsHeld++;
							if(barsHeld>=settings.Sequence) {
								barLimitHit=true;
							}
							// The trailing column shows the higher of stop and bandLevel, using
							// the same choice as at entry.
							if(!(noLowerBand||settings.High==0)) {
								if(stop>bandLevel) series[trailCol][bar]=stop;
								else series[trailCol][bar]=bandLevel;
							} else {
								if(noLowerBand) {
									series[trailCol][bar]=stop;
								} else {
									if(settings.High==0) {
										series[trailCol][bar]=bandLevel;
									}
								}
							}
							// For period '7', a bar at or after the time of day given by Priority
							// seconds after Epoch triggers a timed exit Quantity bars ahead.
							if(settings.IsPostOnly==1&&period=='7') {
								barTime=Epoch.AddSeconds(times[bar]);
								cutoffTime=Epoch.AddSeconds(settings.Priority);
								if(barTime.TimeOfDay>=cutoffTime.TimeOfDay) {
									exitBar=bar+settings.Quantity;
									longExitSignal=true;
								}
							}
						}
						// While the latest record still carries the open label, it follows the
						// current bar. A zero time or close falls back to the previous bar's
						// value.
						if(bar<=fills[0].Length) {
							if(tradeIndex!=-1) {
								if(new string(trades[tradeIndex].Label,0,trades[tradeIndex].Status)==PresetLabel11) {
									trades[tradeIndex].Height=times[bar];
									trades[tradeIndex].Rate=closes[bar];
									trades[tradeIndex].Right=series[trailCol][bar];
									trades[tradeIndex].Revision=bar;
									if(times[bar]==0) trades[tradeIndex].Height=times[bar-1];
									if(closes[bar]==0) trades[tradeIndex].Rate=closes[bar-1];
								}
							}
						}
						// Exit blocks run in a fixed order, and each one clears the flags of the
						// later ones. So target wins over stop, stop over band, band over exit
						// signal, and exit signal over bar limit.
						if(targetHit) {
							// IsGtc==2 exits a long target at the exit bar's close; otherwise it
							// exits at the target price.
							if(settings.IsGtc==2) {
								series[exitCol][exitBar]=closes[exitBar];
								profit=size*(closes[exitBar]-entryPrice);
								profitPercent=profit/capital*100;
								if(settings.Exchange==1) {
									series[equityCol][bar]=profitPercent-settings.Limit;
								} else {
									series[equityCol][bar]=profit+equity-commission;
									equity=profit+equity-commission;
								}
								trades[tradeIndex].Height=times[bar];
								trades[tradeIndex].Rate=closes[exitBar];
								trades[tradeIndex].Right=series[trailCol][bar];
							} else {
								series[exitCol][exitBar]=target;
								profit=size*(target-entryPrice);
								profit=size*(target-entryPrice);
								profitPercent=profit/capital*100;
								if(settings.Exchange==1) {
									series[equityCol][bar]=profitPercent-settings.Limit;
								} else {
									series[equityCol][bar]=profit+equity-commission;
									equity=profit+equity-commission;
								}
								trades[tradeIndex].Height=times[bar];
								trades[tradeIndex].Rate=target;
							}
							trades[tradeIndex].Label=PresetLabel3.ToCharArray();
							trades[tradeIndex].Status=(byte) PresetLabel3.Length;
							trades[tradeIndex].Revision=bar;
							trades[tradeIndex].Right=series[trailCol][bar];
							// After any exit, the long and shared state is reset and lastExit
							// records the path. resetLongBar decides whether the long or the short
							// signal bar is cleared.
							target=0;
							bandLevel=0;
							longSignal=false;
							longPosition=false;
							targetHit=false;
							trailActive=false;
							trailArmed=false;
							stopHit=false;
							longBandHit=false;
							longExitSignal=false;
							lockHit=false;
							shortSignal=false;
							shortPosition=false;
							barLimitHit=false;
							barsHeld=0;
							longActive=false;
							lastExit=EmbeddedStringTable.ReadString(9583);
							trailStep=0;
							if(resetLongBar) {
								longSignalBar=-1;
							} else {
								shortSignalBar=-1;
							}
							resetLongBar=false;
						}
						// IsDay==2 exits a long stop at the close; otherwise it exits at the stop
						// price. The label is PresetLabel4 when a lock was reached on this bar,
						// otherwise PresetLabel5.
						if(stopHit) {
							if(settings.IsDay==2) {
								series[exitCol][exitBar]=closes[exitBar];
								profit=size*(closes[exitBar]-entryPrice);
								profitPercent=profit/capital*100;
								if(settings.Exchange==1) {
									series[equityCol][bar]=profitPercent-settings.Limit;
								} else {
									series[equityCol][bar]=profit+equity-commission;
									equity=profit+equity-commission;
								}
								trades[tradeIndex].Height=times[bar];
								trades[tradeIndex].Rate=closes[exitBar];
								trades[tradeIndex].Revision=bar;
								trades[tradeIndex].Right=series[trailCol][bar];
							} else {
								series[exitCol][exitBar]=stop;
								profit=size*(stop-entryPrice);
								profitPercent=profit/capital*100;
								if(settings.Exchange==1) {
									series[equityCol][bar]=profitPercent-settings.Limit;
								} else {
									series[equityCol][bar]=profit+equity-commission;
									equity=profit+equity-commission;
								}
								trades[tradeIndex].Height=times[bar];
								trades[tradeIndex].Rate=stop;
								trades[tradeIndex].Revision=bar;
								trades[tradeIndex].Right=series[trailCol][bar];
							}
							if(lockHit) {
								trades[tradeIndex].Height=times[bar];
								trades[tradeIndex].Rate=highs[bar];
								trades[tradeIndex].Label=PresetLabel4.ToCharArray();
								trades[tradeIndex].Status=(byte) PresetLabel4.Length;
								trades[tradeIndex].Revision=bar;
								trades[tradeIndex].Right=series[trailCol][bar];
							} else {
								trades[tradeIndex].Label=PresetLabel5.ToCharArray();
								trades[tradeIndex].Status=(byte) PresetLabel5.Length;
								trades[tradeIndex].Revision=bar;
								trades[tradeIndex].Right=series[trailCol][bar];
							}
							target=0;
							bandLevel=0;
							targetHit=false;
							longSignal=false;
							longPosition=false;
							stopHit=false;
							longBandHit=false;
							longExitSignal=false;
							trailActive=false;
							trailArmed=false;
							lockHit=false;
							shortSignal=false;
							shortPosition=false;
							barLimitHit=false;
							barsHeld=0;
							longActive=false;
							lastExit=EmbeddedStringTable.ReadString(9604);
							trailStep=0;
							if(resetLongBar) {
								longSignalBar=-1;
							} else {
								shortSignalBar=-1;
							}
							resetLongBar=false;
						}
						// Band exit: IsDay==2 uses the close; otherwise it uses the lower band
						// value. It is labelled PresetLabel6.
						if(longBandHit) {
							if(settings.IsDay==2) {
								series[exitCol][exitBar]=closes[exitBar];
								profit=size*(closes[exitBar]-entryPrice);
								profitPercent=profit/capital*100;
								if(settings.Exchange==1) {
									series[equityCol][bar]=profitPercent-settings.Limit;
								} else {
									series[equityCol][bar]=profit+equity-commission;
									equity=profit+equity-commission;
								}
								trades[tradeIndex].Height=times[bar];
								trades[tradeIndex].Rate=closes[exitBar];
							} else {
								series[exitCol][exitBar]=bands[0][exitBar];
								profit=size*(bands[0][bar]-entryPrice);
								profitPercent=profit/capital*100;
								if(settings.Exchange==1) {
									series[equityCol][bar]=profitPercent-settings.Limit;
								} else {
									series[equityCol][bar]=profit+equity-commission;
									equity=profit+equity-commission;
								}
								trades[tradeIndex].Height=times[bar];
								trades[tradeIndex].Rate=bands[0][exitBar];
							}
							trades[tradeIndex].Label=PresetLabel6.ToCharArray();
							trades[tradeIndex].Status=(byte) PresetLabel6.Length;
							trades[tradeIndex].Revision=bar;
							trades[tradeIndex].Right=series[trailCol][bar];
							target=0;
							bandLevel=0;
							targetHit=false;
							stopHit=false;
							longSignal=false;
							longPosition=false;
							longBandHit=false;
							longExitSignal=false;
							trailActive=false;
							trailArmed=false;
							lockHit=false;
							shortSignal=false;
							shortPosition=false;
							barLimitHit=false;
							barsHeld=0;
							longActive=false;
							lastExit=EmbeddedStringTable.ReadString(9613);
							trailStep=0;
							if(resetLongBar) {
								longSignalBar=-1;
							} else {
								shortSignalBar=-1;
							}
							resetLongBar=false;
						}
						// The signal exit takes fills[1] at exitBar minus Price percent, floored
						// at that bar's range low. For example, 100 with Price 0.5 gives 99.5. The
						// exit column keeps the unadjusted fill.
						if(longExitSignal) {
							series[exitCol][exitBar]=fills[1][exitBar];
							slippage=fills[1][exitBar]*settings.Price/100;
							float exitPrice=fills[1][exitBar]-slippage;
							if(exitPrice<rangeLows[exitBar]) exitPrice=rangeLows[exitBar];
							profit=size*(exitPrice-entryPrice);
							profitPercent=profit/capital*100;
							if(settings.Exchange==1) {
								series[equityCol][bar]=profitPercent-settings.Limit;
							} else {
								series[equityCol][bar]=profit+equity-commission;
								equity=profit+equity-commission;
							}
							trades[tradeIndex].Height=times[bar];
							trades[tradeIndex].Rate=closes[bar];
							trades[tradeIndex].Label=PresetLabel2.ToCharArray();
							trades[tradeIndex].Status=(byte) PresetLabel2.Length;
							trades[tradeIndex].Revision=bar;
							trades[tradeIndex].Right=series[trailCol][bar];
							target=0;
							bandLevel=0;
							targetHit=false;
							stopHit=false;
							longSignal=false;
							longPosition=false;
							longExitSignal=false;
							longBandHit=false;
							trailActive=false;
							trailArmed=false;
							lockHit=false;
							shortSignal=false;
							shortPosition=false;
							barLimitHit=false;
							barsHeld=0;
							longActive=false;
							lastExit=EmbeddedStringTable.ReadString(9632);
							trailStep=0;
							if(resetLongBar) {
								longSignalBar=-1;
							} else {
								shortSignalBar=-1;
							}
							resetLongBar=false;
						}
						// The bar-limit exit is priced on this bar with the same slippage and
						// floor as the signal exit, and labelled PresetLabel9.
						if(barLimitHit) {
							exitBar=bar;
							series[exitCol][exitBar]=fills[1][exitBar];
							slippage=fills[1][exitBar]*settings.Price/100;
							float exitPrice=fills[1][exitBar]-slippage;
							if(exitPrice<rangeLows[exitBar]) exitPrice=rangeLows[exitBar];
							profit=size*(exitPrice-entryPrice);
							profitPercent=profit/capital*100;
							if(settings.Exchange==1) {
								series[equityCol][bar]=profitPercent-settings.Limit;
							} else {
								series[equityCol][bar]=profit+equity-commission;
								equity=profit+equity-commission;
							}
							trades[tradeIndex].Height=times[bar];
							trades[tradeIndex].Rate=closes[bar];
							trades[tradeIndex].Label=PresetLabel9.ToCharArray();
							trades[tradeIndex].Status=(byte) PresetLabel9.Length;
							trades[tradeIndex].Revision=bar;
							trades[tradeIndex].Right=series[trailCol][bar];
							target=0;
							bandLevel=0;
							targetHit=false;
							stopHit=false;
							shortSignal=false;
							shortPosition=false;
							longExitSignal=false;
							longBandHit=false;
							trailActive=false;
							trailArmed=false;
							lockHit=false;
							longSignal=false;
							longPosition=false;
							barLimitHit=false;
							barsHeld=0;
							longActive=false;
							lastExit=EmbeddedStringTable.ReadString(9668);
							trailStep=0;
							shortSignalBar=-1;
						}
						// The last record's high-low envelope keeps widening on every long-side
						// bar, even after the trade has closed.
						if(tradeIndex>-1) {
							barHigh=rangeHighs[bar];
							barLow=rangeLows[bar];
							if(trades[tradeIndex].Left<barHigh) {
								trades[tradeIndex].Left=rangeHighs[bar];
							}
							if(trades[tradeIndex].Top>barLow) {
								trades[tradeIndex].Top=rangeLows[bar];
							}
						}
					}
					// Short side: the long logic mirrored, with prices below entry counted as
					// gains and the upper band used.
					if(!noShortEntry) {
						if(shortEntrySignals[shortEntryRow][bar]==1) {
							shortSignal=true;
							shortSignalBar=bar;
						}
						if(exitBar>-1&&settings.Route==1) {
							if(shortSignal&&exitBar==bar) {
								shortSignal=false;
								shortRerouted=true;
								resetLongBar=true;
								resetShortBar=false;
							}
						}
						// A short signal is dropped when a long is open, or when flat with
						// lastExit equal to the string stored when a long closes by signal or by
						// an opposing short. Both cases need Route==1.
						if(shortSignal&&longActive&&settings.Route==1||shortSignal&&!longActive&&lastExit==EmbeddedStringTable.ReadString(9632)&&settings.Route==1) {
							shortSignal=false;
							shortRerouted=true;
							resetLongBar=true;
							resetShortBar=false;
						}
						if(!longActive&&settings.Venue==1&&shortRerouted) {
							shortSignal=true;
							shortRerouted=false;
						}
						// A short signal with a long open and the long exit row set closes the
						// long at fills[1] with long profit, labelled PresetLabel2.
						if(!noLongExit) {
							if(shortSignal&&longActive) {
								if(longExitSignals[longExitRow][bar]==1) {
									exitBar=bar;
									series[exitCol][exitBar]=fills[1][exitBar];
									profit=size*(fills[1][exitBar]-entryPrice);
									profitPercent=profit/capital*100;
									if(settings.Exchange==1) {
										series[equityCol][bar]=profitPercent-settings.Limit;
									} else {
										series[equityCol][bar]=profit+equity-commission;
										equity=profit+equity-commission;
									}
									trades[tradeIndex].Height=times[bar];
									trades[tradeIndex].Rate=closes[bar];
									trades[tradeIndex].Label=PresetLabel2.ToCharArray();
									trades[tradeIndex].Status=(byte) PresetLabel2.Length;
									trades[tradeIndex].Revision=bar;
									trades[tradeIndex].Right=series[trailCol][bar];
									if(trades[tradeIndex].Right==0) trades[tradeIndex].Right=series[trailCol][bar-1];
									barHigh=rangeHighs[bar];
									barLow=rangeLows[bar];
									if(trades[tradeIndex].Left<barHigh) {
										trades[tradeIndex].Left=rangeHighs[bar];
									}
									if(trades[tradeIndex].Top>barLow) {
										trades[tradeIndex].Top=rangeLows[bar];
									}
									target=0;
									bandLevel=0;
									longActive=false;
									longSignal=false;
									longPosition=false;
									lastExit=EmbeddedStringTable.ReadString(9632);
									targetHit=false;
									trailActive=false;
									trailArmed=false;
									stopHit=false;
									lockHit=false;
									trailStep=0;
									barLimitHit=false;
									longSignalBar=-1;
								}
							}
						}
						// If the long is still open here, it is closed at fills[1] whatever the
						// upper band shows; every branch is identical.
						if(shortSignal&&longActive) {
							if(!noUpperBand) {
								if(bands[1][bar]>closes[bar]) {
									exitBar=bar;
									series[exitCol][exitBar]=fills[1][exitBar];
									profit=size*(fills[1][exitBar]-entryPrice);
									profitPercent=profit/capital*100;
									if(settings.Exchange==1) {
										series[equityCol][bar]=profitPercent-settings.Limit;
									} else {
										series[equityCol][bar]=profit+equity-commission;
										equity=profit+equity-commission;
									}
									trades[tradeIndex].Height=times[bar];
									trades[tradeIndex].Rate=closes[bar];
									trades[tradeIndex].Label=PresetLabel2.ToCharArray();
									trades[tradeIndex].Status=(byte) PresetLabel2.Length;
									trades[tradeIndex].Revision=bar;
									trades[tradeIndex].Right=series[trailCol][bar];
									if(trades[tradeIndex].Right==0) trades[tradeIndex].Right=series[trailCol][bar-1];
									barHigh=rangeHighs[bar];
									barLow=rangeLows[bar];
									if(trades[tradeIndex].Left<barHigh) {
										trades[tradeIndex].Left=rangeHighs[bar];
									}
									if(trades[tradeIndex].Top>barLow) {
										trades[tradeIndex].Top=rangeLows[bar];
									}
									target=0;
									bandLevel=0;
									longActive=false;
									lastExit=EmbeddedStringTable.ReadString(9632);
									longSignal=false;
									longPosition=false;
									targetHit=false;
									trailActive=false;
									trailArmed=false;
									stopHit=false;
									lockHit=false;
									trailStep=0;
									barLimitHit=false;
									longSignalBar=-1;
								} else {
									exitBar=bar;
									series[exitCol][exitBar]=fills[1][exitBar];
									profit=size*(fills[1][exitBar]-entryPrice);
									profitPercent=profit/capital*100;
									if(settings.Exchange==1) {
										series[equityCol][bar]=profitPercent-settings.Limit;
									} else {
										series[equityCol][bar]=profit+equity-commission;
										equity=profit+equity-commission;
									}
									trades[tradeIndex].Height=times[bar];
									trades[tradeIndex].Rate=closes[bar];
									trades[tradeIndex].Label=PresetLabel2.ToCharArray();
									trades[tradeIndex].Status=(byte) PresetLabel2.Length;
									trades[tradeIndex].Revision=bar;
									trades[tradeIndex].Right=series[trailCol][bar];
									if(trades[tradeIndex].Right==0) trades[tradeIndex].Right=series[trailCol][bar-1];
									barHigh=rangeHighs[bar];
									barLow=rangeLows[bar];
									if(trades[tradeIndex].Left<barHigh) {
										trades[tradeIndex].Left=rangeHighs[bar];
									}
									if(trades[tradeIndex].Top>barLow) {
										trades[tradeIndex].Top=rangeLows[bar];
									}
									target=0;
									bandLevel=0;
									longActive=false;
									lastExit=EmbeddedStringTable.ReadString(9632);
									longSignal=false;
									longPosition=false;
									targetHit=false;
									trailActive=false;
									trailArmed=false;
									stopHit=false;
									lockHit=false;
									trailStep=0;
									barLimitHit=false;
									longSignalBar=-1;
								}
							} else {
								exitBar=bar;
								series[exitCol][exitBar]=fills[1][exitBar];
								profit=size*(fills[1][exitBar]-entryPrice);
								profitPercent=profit/capital*100;
								if(settings.Exchange==1) {
									series[equityCol][bar]=profitPercent-settings.Limit;
								} else {
									series[equityCol][bar]=profit+equity-commission;
									equity=profit+equity-commission;
								}
								trades[tradeIndex].Height=times[bar];
								trades[tradeIndex].Rate=closes[bar];
								trades[tradeIndex].Label=PresetLabel2.ToCharArray();
								trades[tradeIndex].Status=(byte) PresetLabel2.Length;
								trades[tradeIndex].Revision=bar;
								trades[tradeIndex].Right=series[trailCol][bar];
								if(trades[tradeIndex].Right==0) trades[tradeIndex].Right=series[trailCol][bar-1];
								barHigh=rangeHighs[bar];
								barLow=rangeLows[bar];
								if(trades[tradeIndex].Left<barHigh) {
									trades[tradeIndex].Left=rangeHighs[bar];
								}
								if(trades[tradeIndex].Top>barLow) {
									trades[tradeIndex].Top=rangeLows[bar];
								}
								target=0;
								bandLevel=0;
								longActive=false;
								lastExit=EmbeddedStringTable.ReadString(9632);
								longSignal=false;
								longPosition=false;
								targetHit=false;
								trailActive=false;
								trailArmed=false;
								stopHit=false;
								lockHit=false;
								trailStep=0;
								barLimitHit=false;
								longSignalBar=-1;
							}
						}
						// Same entry test as the long side, using the short filter row and
						// forceShortEntry.
						if(shortSignal&&!(shortPosition||(noShortFilter||shortFilterSignals[shortFilterRow][bar]!=1)&&!noShortFilter)||forceShortEntry) {
							forceShortEntry=false;
							shortEntered=true;
							// With an upper band and IsClosing==0, a high above the band cancels
							// the short signal and ends the bar.
							if(!noUpperBand) {
								if(settings.IsClosing==0) {
									if(highs[bar]>bands[1][bar]) {
										series[equityCol][bar]=equity-commission;
										shortSignal=false;
										continue;
									}
								}
							}
							if(settings.IsHidden==1&&period=='7') {
								if(!(shortActive||longActive)) {
									barTime=Epoch.AddSeconds(times[bar]);
									cutoffTime=Epoch.AddSeconds(settings.Retries);
									if(barTime.TimeOfDay<=cutoffTime.TimeOfDay) {
										series[equityCol][bar]=series[equityCol][bar-1];
										shortSignal=false;
										continue;
									}
								}
							}
							if(settings.IsIceberg==1&&period=='7') {
								if(!(shortActive||longActive)) {
									barTime=Epoch.AddSeconds(times[bar]);
									cutoffTime=Epoch.AddSeconds(settings.Latency);
									if(barTime.TimeOfDay>=cutoffTime.TimeOfDay) {
										series[equityCol][bar]=series[equityCol][bar-1];
										shortSignal=false;
										continue;
									}
								}
							}
							shortPosition=true;
							shortActive=true;
							entryBar=bar+settings.Count;
							// A market short subtracts Price percent slippage from fills[0],
							// floored at that bar's range low.
							if(settings.IsMarket==1) {
								entryPrice=fills[0][entryBar];
								slippage=entryPrice*settings.Price/100;
								entryPrice-=slippage;
								if(entryPrice<rangeLows[entryBar]) entryPrice=rangeLows[entryBar];
							} else {
								entryPrice=closes[entryBar];
							}
							// The short stop sits above entry and the target below it. For
							// example, entry 100, High 2, StopPrice 0.5 and Code 1 give a stop of
							// 102.5.
							if(settings.Code==0) {
								if(settings.High!=0) {
									stop=entryPrice+settings.High+settings.StopPrice;
								}
								if(settings.Open!=0) {
									target=entryPrice-settings.Open;
								}
							} else {
								if(settings.High!=0) {
									stop=entryPrice+settings.High*entryPrice/100+settings.StopPrice*entryPrice/100;
								}
								if(settings.Open!=0) {
									target=entryPrice-settings.Open*entryPrice/100;
								}
							}
							// Short capital comes from OfferRate, and risk sizing uses ExecId in
							// place of OrderId; the rounding rules are the same.
							capital=settings.OfferRate;
							if(settings.Flag2==1) {
								capital+=equity;
							}
							commission=capital*settings.Limit/100;
							if(settings.Level==1) {
								if(settings.Code==0) {
									size=System.Convert.ToInt32(System.Math.Truncate(settings.ExecId/settings.High));
									if(settings.BidQty!=1) {
										size=size-size%settings.BidQty;
									}
								} else {
									size=System.Convert.ToInt32(System.Math.Truncate(settings.ExecId/(settings.High*entryPrice/100)));
									if(settings.BidQty!=1) {
										size=size-size%settings.BidQty;
									}
								}
							} else {
								if(settings.Flag1==1) {
									size=settings.Version;
								} else {
									size=System.Convert.ToInt32(System.Math.Truncate(capital/entryPrice));
									if(settings.BidQty!=1) {
										size=size-size%settings.BidQty;
									}
								}
							}
							// Unlike the long side, the stop and target cells are written only
							// when their settings are nonzero.
							series[entryCol][entryBar]=entryPrice;
							if(settings.High!=0) {
								series[stopCol][entryBar]=stop;
							}
							if(settings.Open!=0) {
								series[targetCol][entryBar]=target;
							}
							series[sizeCol][entryBar]=size;
							series[equityCol][entryBar]=equity-commission;
							if(equity<0) losingTrades++;
							else losingTrades=0;
							tradeIndex++;
							System.Array.Resize(ref trades,tradeIndex+1);
							trades[tradeIndex].Sequence=tradeIndex+1;
							trades[tradeIndex].Kind=1;
							trades[tradeIndex].Ticks=size;
							trades[tradeIndex].Scale=entryPrice;
							trades[tradeIndex].Width=times[bar];
							trades[tradeIndex].Left=rangeHighs[bar];
							trades[tradeIndex].Top=rangeLows[bar];
							// The initial short trailing level is the lower of stop and upper
							// band, but it is written at the signal bar rather than the entry bar.
							if(!(noUpperBand||settings.High==0)) {
								if(stop<bands[1][entryBar]) {
									series[trailCol][bar]=stop;
									trades[tradeIndex].Bottom=stop;
									trades[tradeIndex].Right=stop;
								} else {
									series[trailCol][bar]=bands[1][entryBar];
									trades[tradeIndex].Bottom=bands[1][entryBar];
									trades[tradeIndex].Right=bands[1][entryBar];
								}
							} else {
								if(noUpperBand) {
									series[trailCol][bar]=stop;
									trades[tradeIndex].Bottom=stop;
									trades[tradeIndex].Right=stop;
								} else {
									if(settings.High==0) {
										series[trailCol][bar]=bands[1][entryBar];
										trades[tradeIndex].Bottom=bands[1][entryBar];
										trades[tradeIndex].Right=bands[1][entryBar];
									}
								}
							}
							if(settings.IsClosing==1) {
								series[trailCol][bar]=stop;
								trades[tradeIndex].Bottom=stop;
								trades[tradeIndex].Right=stop;
							}
							trades[tradeIndex].Height=times[bar];
							trades[tradeIndex].Rate=closes[bar];
							trades[tradeIndex].Label=PresetLabel11.ToCharArray();
							trades[tradeIndex].Status=(byte) PresetLabel11.Length;
							trades[tradeIndex].Version=bar;
							// Short entry clears every long flag, including longActive, and ends
							// the bar.
							longSignal=false;
							longPosition=false;
							longActive=false;
							continue;
						}
						if(shortSignal&&shortPosition) {
							if(trailArmed) {
								// An armed short trail moves the stop down from trailBase by Offer
								// steps.
								stop=trailBase-trailStep*settings.Offer;
								trailActive=true;
								trailArmed=false;
							}
							if(settings.Close!=0) {
								if(lockHit) {
									if(settings.Code==0) {
										// The short lock stop sits Close above the lock low and is
										// never above the previous bar's stop.
										stop=lockLevel+settings.Close;
										if(stop>series[stopCol][bar-1]) stop=series[stopCol][bar-1];
									} else {
										stop=lockLevel+settings.Close*lockLevel/100;
										if(stop>series[stopCol][bar-1]) stop=series[stopCol][bar-1];
									}
									lockHit=false;
								}
							}
							// The short target is hit when the low reaches it; the stop is hit
							// when the high reaches it.
							if(settings.Open!=0) {
								if(lows[bar]<=target) {
									exitBar=bar;
									targetHit=true;
								}
							}
							if(settings.High!=0) {
								if(highs[bar]>=stop) {
									exitBar=bar;
									stopHit=true;
								}
							}
							if(settings.Qualifier==1) {
								shortBandCheck=true;
								if(settings.IsClosing==1) {
									shortBandCheck=false;
									if(trailActive) shortBandCheck=true;
								}
							} else shortBandCheck=true;
							if(shortBandCheck) {
								if(!noUpperBand) {
									// The short band level starts at the lower of this and the
									// previous upper band value, then only falls. A high at or
									// above it exits.
									if(bandLevel==0) {
										if(bands[1][bar]>bands[1][bar-1]) bandLevel=bands[1][bar-1];
										else bandLevel=bands[1][bar];
									} else {
										if(bandLevel>bands[1][bar]) bandLevel=bands[1][bar];
									}
									if(highs[bar]>=bandLevel) {
										exitBar=bar;
										shortBandHit=true;
									}
								}
							}
							if(!noShortExit) {
								if(shortExitSignals[shortExitRow][bar]==1) {
									exitBar=bar+settings.Quantity;
									shortExitSignal=true;
								}
							}
							if(!(noUpperBand||settings.High==0)) {
								if(settings.IsClosing==0) {
									if(settings.Code==0) {
										trailStep=System.Math.Min(System.Math.Abs(fills[0][entryBar]-bands[1][entryBar]),settings.High);
									} else {
										trailStep=System.Math.Min(System.Math.Abs(fills[0][entryBar]-bands[1][entryBar]),settings.High*fills[0][entryBar]/100);
									}
								} else {
									if(settings.Code==0) {
										trailStep=settings.High;
									} else {
										trailStep=settings.High*fills[0][entryBar]/100;
									}
								}
							} else {
								if(noUpperBand) {
									if(settings.Code==0) {
										trailStep=settings.High;
									} else {
										trailStep=settings.High*fills[0][entryBar]/100;
									}
								} else {
									if(settings.High==0) {
										// Band-only short step: upper band minus entry fill.
										trailStep=bands[1][entryBar]-fills[0][entryBar];
									} else {
										settings.Qualifier=0;
									}
								}
							}
							// The short trail arms when the low drops below entry minus Bid steps,
							// rounded to cents.
							if(settings.Qualifier==1) {
								trailTrigger=fills[0][entryBar]-trailStep*settings.Bid;
								trailTrigger=(float) System.Math.Round(trailTrigger,2);
								if(lows[bar]<trailTrigger) {
									trailTrigger=lows[bar];
									trailArmed=true;
									if(!(noLowerBand||settings.High==0)) {
										if(settings.IsClosing==0) {
											trailBase=System.Math.Min(series[stopCol][entryBar],bands[1][entryBar]);
										} else {
											trailBase=series[stopCol][entryBar];
										}
									} else {
										if(noLowerBand) {
											trailBase=series[stopCol][entryBar];
										} else {
											if(settings.High==0) {
												trailBase=bands[1][entryBar];
											}
										}
									}
								}
							}
							if(settings.Qualifier==1) {
								lockCheck=true;
								if(settings.IsOpening==1) {
									lockCheck=false;
									if(trailActive) lockCheck=true;
								}
							} else lockCheck=true;
							// The short lock level sits Low below the entry fill; reaching it
							// stores the bar's low.
							if(lockCheck) {
								if(settings.Low!=0) {
									if(settings.Code==0)
										lockLevel=fills[0][entryBar]-settings.Low;
									else lockLevel=fills[0][entryBar]-settings.Low*fills[0][entryBar]/100;
									lockLevel=(float) System.Math.Round(lockLevel,2);
									if(lows[bar]<=lockLevel) {
										lockLevel=lows[bar];
										lockHit=true;
									}
								}
							}
							if(shortEntered) {
								if(trailArmed) {
									if(lockHit) {
										trailArmed=true;
										lockHit=false;
										shortEntered=false;
									}
								}
							}
							// Open short profit is marked at the bar's high. The stop creeps down
							// by StopPrice and never rises above the previous bar's stop.
							profit=size*(entryPrice-highs[bar]);
							profitPercent=profit/capital*100;
							stop-=settings.StopPrice;
							if(stop>series[stopCol][bar-1]) stop=series[stopCol][bar-1];
							series[stopCol][bar]=stop;
							series[targetCol][bar]=target;
							// A negative size in the size column marks bars held short.
							series[sizeCol][bar]=-size;
							profitPercent=profit/capital*100;
							if(settings.Exchange==1) {
								series[equityCol][bar]=profitPercent-settings.Limit;
							} else {
								series[equityCol][bar]=profit+equity-commission;
							}
							barsHeld++;
							if(barsHeld>=settings.Sequence) {
								barLimitHit=true;
							}
							if(!(noUpperBand||settings.High==0)) {
								// Before bandLevel is first set, it is zero, and the stop is shown
								// instead.
								if(stop<bandLevel || bandLevel==0) series[trailCol][bar]=stop;
								else series[trailCol][bar]=bandLevel;
							} else {
								if(noUpperBand) {
									series[trailCol][bar]=stop;
								} else {
									if(settings.High==0) {
										series[trailCol][bar]=bandLevel;
									}
								}
							}
							if(settings.IsPostOnly==1&&period=='7') {
								barTime=Epoch.AddSeconds(times[bar]);
								cutoffTime=Epoch.AddSeconds(settings.Priority);
								if(barTime.TimeOfDay>=cutoffTime.TimeOfDay) {
									exitBar=bar+settings.Quantity;
									shortExitSignal=true;
								}
							}
						}
						if(bar<=fills[0].Length) {
							if(tradeIndex!=-1) {
								if(new string(trades[tradeIndex].Label,0,trades[tradeIndex].Status)==PresetLabel11) {
									trades[tradeIndex].Height=times[bar];
									trades[tradeIndex].Rate=closes[bar];
									trades[tradeIndex].Right=series[trailCol][bar];
									trades[tradeIndex].Revision=bar;
									if(times[bar]==0) trades[tradeIndex].Height=times[bar-1];
									if(closes[bar]==0) trades[tradeIndex].Rate=closes[bar-1];
								}
							}
						}
						// For shorts, IsDay==2 picks the close for target exits and IsGtc==2 for
						// stop and band exits, the reverse of the long side.
						if(targetHit) {
							if(settings.IsDay==2) {
								series[exitCol][exitBar]=closes[exitBar];
								profit=size*(entryPrice-closes[exitBar]);
								profitPercent=profit/capital*100;
								if(settings.Exchange==1) {
									series[equityCol][bar]=profitPercent-settings.Limit;
								} else {
									series[equityCol][bar]=profit+equity-commission;
									equity=profit+equity-commission;
								}
								trades[tradeIndex].Height=times[bar];
								trades[tradeIndex].Rate=closes[exitBar];
							} else {
								series[exitCol][exitBar]=target;
								profit=size*(entryPrice-target);
								profitPercent=profit/capital*100;
								if(settings.Exchange==1) {
									series[equityCol][bar]=profitPercent-settings.Limit;
								} else {
									series[equityCol][bar]=profit+equity-commission;
									equity=profit+equity-commission;
								}
								trades[tradeIndex].Height=times[bar];
								trades[tradeIndex].Rate=target;
							}
							trades[tradeIndex].Label=PresetLabel3.ToCharArray();
							trades[tradeIndex].Status=(byte) PresetLabel3.Length;
							trades[tradeIndex].Revision=bar;
							trades[tradeIndex].Right=series[trailCol][bar];
							target=0;
							bandLevel=0;
							shortSignal=false;
							shortPosition=false;
							targetHit=false;
							trailActive=false;
							trailArmed=false;
							stopHit=false;
							shortBandHit=false;
							shortExitSignal=false;
							lockHit=false;
							longSignal=false;
							longPosition=false;
							barLimitHit=false;
							shortActive=false;
							lastExit=EmbeddedStringTable.ReadString(9583);
							trailStep=0;
							if(resetShortBar) {
								shortSignalBar=-1;
							} else {
								longSignalBar=-1;
							}
							resetShortBar=false;
							// A short closed while a long signal is rerouted under Venue==1 reruns
							// this bar, so the revived long can enter on it.
							if(!shortActive&&settings.Venue==1&&longRerouted) {
								repeatBar=true;
							}
						}
						if(stopHit) {
							if(settings.IsGtc==2) {
								series[exitCol][exitBar]=closes[exitBar];
								profit=size*(entryPrice-closes[exitBar]);
								profitPercent=profit/capital*100;
								if(settings.Exchange==1) {
									series[equityCol][bar]=profitPercent-settings.Limit;
								} else {
									series[equityCol][bar]=profit+equity-commission;
									equity=profit+equity-commission;
								}
								trades[tradeIndex].Height=times[bar];
								trades[tradeIndex].Rate=closes[exitBar];
							} else {
								series[exitCol][exitBar]=stop;
								profit=size*(entryPrice-stop);
								profitPercent=profit/capital*100;
								if(settings.Exchange==1) {
									series[equityCol][bar]=profitPercent-settings.Limit;
								} else {
									series[equityCol][bar]=profit+equity-commission;
									equity=profit+equity-commission;
								}
								trades[tradeIndex].Height=times[bar];
								trades[tradeIndex].Rate=stop;
							}
							if(lockHit) {
								trades[tradeIndex].Height=times[bar];
								trades[tradeIndex].Rate=lows[bar];
								trades[tradeIndex].Label=PresetLabel4.ToCharArray();
								trades[tradeIndex].Status=(byte) PresetLabel4.Length;
							} else {
								trades[tradeIndex].Label=PresetLabel5.ToCharArray();
								trades[tradeIndex].Status=(byte) PresetLabel5.Length;
							}
							trades[tradeIndex].Revision=bar;
							trades[tradeIndex].Right=series[trailCol][bar];
							target=0;
							targetHit=false;
							bandLevel=0;
							stopHit=false;
							shortSignal=false;
							shortPosition=false;
							shortBandHit=false;
							shortExitSignal=false;
							trailActive=false;
							trailArmed=false;
							lockHit=false;
							longSignal=false;
							longPosition=false;
							barLimitHit=false;
							shortActive=false;
							lastExit=EmbeddedStringTable.ReadString(9604);
							trailStep=0;
							if(resetShortBar) {
								shortSignalBar=-1;
							} else {
								longSignalBar=-1;
							}
							resetShortBar=false;
							if(!shortActive&&settings.Venue==1&&longRerouted) {
								repeatBar=true;
							}
						}
						// The upper band exit is labelled PresetLabel7.
						if(shortBandHit) {
							if(settings.IsGtc==2) {
								series[exitCol][exitBar]=closes[exitBar];
								profit=size*(entryPrice-closes[exitBar]);
								profitPercent=profit/capital*100;
								if(settings.Exchange==1) {
									series[equityCol][bar]=profitPercent-settings.Limit;
								} else {
									series[equityCol][bar]=profit+equity-commission;
									equity=profit+equity-commission;
								}
								trades[tradeIndex].Height=times[bar];
								trades[tradeIndex].Rate=closes[exitBar];
							} else {
								series[exitCol][exitBar]=bands[1][exitBar];
								profit=size*(entryPrice-bands[1][exitBar]);
								profitPercent=profit/capital*100;
								if(settings.Exchange==1) {
									series[equityCol][bar]=profitPercent-settings.Limit;
								} else {
									series[equityCol][bar]=profit+equity-commission;
									equity=profit+equity-commission;
								}
								trades[tradeIndex].Height=times[bar];
								trades[tradeIndex].Rate=bands[1][exitBar];
							}
							trades[tradeIndex].Label=PresetLabel7.ToCharArray();
							trades[tradeIndex].Status=(byte) PresetLabel7.Length;
							trades[tradeIndex].Revision=bar;
							trades[tradeIndex].Right=series[trailCol][bar];
							target=0;
							bandLevel=0;
							targetHit=false;
							stopHit=false;
							shortSignal=false;
							shortPosition=false;
							shortBandHit=false;
							shortExitSignal=false;
							trailActive=false;
							trailArmed=false;
							lockHit=false;
							longSignal=false;
							longPosition=false;
							barLimitHit=false;
							shortActive=false;
							lastExit=EmbeddedStringTable.ReadString(9685);
							trailStep=0;
							if(resetShortBar) {
								shortSignalBar=-1;
							} else {
								longSignalBar=-1;
							}
							resetShortBar=false;
							if(!shortActive&&settings.Venue==1&&longRerouted) {
								repeatBar=true;
							}
						}
						// The short signal exit adds Price percent slippage to fills[1], capped at
						// the range high. It stores the same lastExit string as a short closed by
						// a long signal.
						if(shortExitSignal) {
							series[exitCol][exitBar]=fills[1][exitBar];
							slippage=fills[1][exitBar]*settings.Price/100;
							float exitPrice=fills[1][exitBar]+slippage;
							if(exitPrice>rangeHighs[exitBar]) exitPrice=rangeHighs[exitBar];
							profit=size*(entryPrice-exitPrice);
							profitPercent=profit/capital*100;
							if(settings.Exchange==1) {
								series[equityCol][bar]=profitPercent-settings.Limit;
							} else {
								series[equityCol][bar]=profit+equity-commission;
								equity=profit+equity-commission;
							}
							trades[tradeIndex].Height=times[bar];
							trades[tradeIndex].Rate=closes[bar];
							trades[tradeIndex].Label=PresetLabel1.ToCharArray();
							trades[tradeIndex].Status=(byte) PresetLabel1.Length;
							trades[tradeIndex].Revision=bar;
							trades[tradeIndex].Right=series[trailCol][bar];
							target=0;
							bandLevel=0;
							targetHit=false;
							stopHit=false;
							shortSignal=false;
							shortPosition=false;
							shortExitSignal=false;
							shortBandHit=false;
							trailActive=false;
							trailArmed=false;
							lockHit=false;
							longSignal=false;
							longPosition=false;
							barLimitHit=false;
							shortActive=false;
							lastExit=EmbeddedStringTable.ReadString(9562);
							trailStep=0;
							if(resetShortBar) {
								shortSignalBar=-1;
							} else {
								longSignalBar=-1;
							}
							resetShortBar=false;
						}
						// The short bar-limit exit is priced on this bar with the same slippage
						// and cap as the signal exit.
						if(barLimitHit) {
							exitBar=bar;
							series[exitCol][exitBar]=fills[1][exitBar];
							slippage=fills[1][exitBar]*settings.Price/100;
							float exitPrice=fills[1][exitBar]+slippage;
							if(exitPrice>rangeHighs[exitBar]) exitPrice=rangeHighs[exitBar];
							profit=size*(entryPrice-exitPrice);
							profitPercent=profit/capital*100;
							if(settings.Exchange==1) {
								series[equityCol][bar]=profitPercent-settings.Limit;
							} else {
								series[equityCol][bar]=profit+equity-commission;
								equity=profit+equity-commission;
							}
							trades[tradeIndex].Height=times[bar];
							trades[tradeIndex].Rate=closes[bar];
							trades[tradeIndex].Label=PresetLabel9.ToCharArray();
							trades[tradeIndex].Status=(byte) PresetLabel9.Length;
							trades[tradeIndex].Revision=bar;
							trades[tradeIndex].Right=series[trailCol][bar];
							target=0;
							bandLevel=0;
							targetHit=false;
							stopHit=false;
							shortSignal=false;
							shortPosition=false;
							shortExitSignal=false;
							shortBandHit=false;
							trailActive=false;
							trailArmed=false;
							lockHit=false;
							longSignal=false;
							longPosition=false;
							barLimitHit=false;
							shortActive=false;
							lastExit=EmbeddedStringTable.ReadString(9668);
							trailStep=0;
							longSignalBar=-1;
						}
						if(tradeIndex>-1) {
							barHigh=rangeHighs[bar];
							barLow=rangeLows[bar];
							if(trades[tradeIndex].Left<barHigh) {
								trades[tradeIndex].Left=rangeHighs[bar];
							}
							if(trades[tradeIndex].Top>barLow) {
								trades[tradeIndex].Top=rangeLows[bar];
							}
						}
					}
					// With no live signal on either side, the equity column shows 0 in percent
					// mode or the running equity otherwise.
					if(!(longSignal||shortSignal)) {
						if(settings.Exchange==1) {
							series[equityCol][bar]=0;
						} else {
							series[equityCol][bar]=equity;
						}
					}
					// Stepping back one makes the loop's increment land on the same bar again.
					if(repeatBar) {
						bar-=1;
						repeatBar=false;
					}
				}
			} catch(System.Exception ex) {
				// The error is only logged; the method still returns the partial series, and
				// trades holds the records made so far.
				ErrorLogger.LogError(ex);
			}
			// trades is returned through the out parameter, with its final length equal to the
			// number of entries.
			return series;
		}
	}
}
