/*
 * Receives market-data bytes from two strategy-server links and passes parsed broadcast records to
 * the open charts, trackers, alert form and signal publisher. A tick with active set starts the
 * refresh timer and re-sends each exchange's selected scrip codes while running. It also
 * reconnects whichever link is down, wiring port 1 to OnStrat1Bytes and port 2 to OnStrat2Bytes.
 * The two packet processors share the byte counters, LastDataTime and the per-exchange change
 * flags. They end by passing the parsed batch and its error to an output delegate if one is set.
 */
using System;
using System.Windows.Forms;
using ColorPickerUi;
using nsoftware.IPWorks;
using Microsoft.Win32.SafeHandles;
using System.Drawing.Imaging;
using System.Security.Cryptography;
using ICSharpCode.SharpZipLib.Zip;

using CalmeTra;

namespace CalmeTra
{
	public partial class BroadCastConverterObj
	{
		/// <summary>
		/// Does nothing when active is false.
		/// </summary>
		private void HandleConnectionTick(bool active)
		{
			if (active)
			{
				if (!refreshTimer.Enabled)
				{
					refreshTimer.Start();
				}
				if (isRunning)
				{
					// Twelve exchange slots are read. Each selection is captured before
					// SelectedIndexes is replaced with an empty array, so the inner loop still
					// walks the old codes; a selection of {5, 9} gives two sends.
					var selected = new int[12][];
					for (int i = 0; i < 12; i++)
					{
						selected[i] = Exchanges[i].SelectedIndexes;
						Exchanges[i].PendingSequence = 0;
						Exchanges[i].SelectedIndexes = new int[0];
						for (int j = 0; j < selected[i].Length; j++)
						{
							SendScripCodeToIQSIfSelective(Exchanges[i].ExchangeChar, selected[i][j], true);
						}
					}
				}
				// Each link is checked and reconnected on its own, so a drop on one server leaves
				// the other alone.
				if (!DataFeed.IsIqsConnected)
					ConnectPrimaryServer(StratServerIP, StratServerPort1, OnStrat1Bytes);
				if (!DataFeed.IsMirrorConnected)
					ConnectSecondaryServer(StratServerIP, StratServerPort2, OnStrat2Bytes);
			}
		}

		private void ProcessBroadcastPacket(byte[] data)
		{

			int exchangeIndex = 0;
			this.callbackCount++;
			IBcastCompleteRec[] records = new IBcastCompleteRec[0];
			TNewErrors error = TNewErrors.None;
			// A parse exception is swallowed and records keeps the empty array, so both loops are
			// skipped but the output delegate still runs.
			try
			{
				records = ParseRawRecords(data, data.Length, out error);
			}
			catch (Exception)
			{
			}
			// Bytes are counted whether or not parsing succeeded.
			this.BCastByteCnt += data.Length;
			if ((error == TNewErrors.None) && (records != null))
			{
				for (int i = 0; i < records.Length; i++)
				{
					if (records[i].ErrorMessage != TNewErrors.None)
					{
						continue;
					}
					// LastDataTime only moves forward, to the newest record time seen.
					if (LastDataTime < records[i].Time)
						LastDataTime = records[i].Time;
					// True only when ZJunk3 is 'A', 'H' or 'G'. Any other value skips this step,
					// but the record still reaches the second pass.
					if (!((records[i].ZJunk3 != (byte)'A') && (records[i].ZJunk3 != (byte)'H')) || (records[i].ZJunk3 == (byte)'G'))
					{
						int j;
						for (j = 0; j < this.ChartForms.Count; j++)
						{
							if (this.ChartForms[j].FCode != records[i].ScripCode)
							{
								continue;
							}
							this.ChartForms[j].UpdateBarsFromBroadcast(records[i]);
							this.ChartForms[j].chartPanel.Invalidate();
						}
						if (this.StrategyWindow != null)
						{
							this.StrategyWindow.ApplyCompleteRecord(records[i]);
						}
						if (this.EventTrackers.Count != 0)
						{
							for (j = 0; j < this.EventTrackers.Count; j++)
							{
								if (this.EventTrackers[j].Visible)
								{
									// BeginInvoke queues the tracker's Data delegate on its UI
									// thread without waiting, so a slow tracker does not hold up
									// this loop.
									this.EventTrackers[j].BeginInvoke(this.EventTrackers[j].Data, new object[]
								    {
								        records[i]
								    });
								}
							}
						}
						if (this.ConditionTrackers.Count != 0)
						{
							for (j = 0; j < this.ConditionTrackers.Count; j++)
							{
								if (this.ConditionTrackers[j].Visible)
								{
									IAsyncResult result = this.ConditionTrackers[j].BeginInvoke(this.ConditionTrackers[j].Data, new object[]
								    {
								        records[i]
								    });
								}
							}
						}
						if (this.SignalPublisher != null)
						{
							this.SignalPublisher.IndirectDataOut(records[i]);
						}
						if (this.PriceAlertForm != null)
						{
							this.PriceAlertForm.CheckforTarget(records[i]);
						}
						if (this.LanmeNixTracker != null)
						{
							IAsyncResult lanmeNixResult = this.LanmeNixTracker.BeginInvoke(this.LanmeNixTracker.feedClient, new object[]
							{
								records[i]
							});
						}
					}
				}
				// The second pass runs after every record has been handed out, and it consumes the
				// per-exchange change flags.
				for (int i = 0; i < records.Length; i++)
				{
					exchangeIndex = ErrorLogger.GetExchangeIndex(records[i].ExchChar, records[i].ScripCode);
					if (Exchanges[exchangeIndex].TradeDataChanged)
					{
						for (int j = 0; j < ChartForms.Count; j++)
						{
							if (ChartForms[j].FCode != records[i].ScripCode)
							{
								continue;
							}
							// The flag is cleared only when a chart for this scrip is open;
							// otherwise it stays set for a later packet.
							Exchanges[exchangeIndex].TradeDataChanged = false;
							ChartForms[j].RefreshChartData();
						}
					}
					if ((Exchanges[exchangeIndex].ChartDataChanged) && (MovementTracker != null))
					{
						// A tracker watching another market or security moves the loop on to the
						// next record.
						if (MovementTracker.marketCode != records[i].ExchChar) continue;
						if (MovementTracker.securityCode != records[i].ScripCode) continue;
						Exchanges[exchangeIndex].ChartDataChanged = false;
						try
						{
							// Invoke blocks until refresher has run on the tracker's thread; any
							// failure is ignored.
							MovementTracker.Invoke(MovementTracker.refresher);
						}
						catch { }
					}
				}
			}
			// Runs whatever the parse outcome, so the consumer also receives error results.
			try
			{
				if (DataOutHandlerAlt != null)
				{
					DataOutHandlerAlt(records, error);
				}
			}
			catch
			{ }
		}

		private void ProcessExchangeStatusPacket(byte[] data)
		{
			callbackCount++;
			TNewErrors error;
			// Parsing here is not wrapped in try, so an exception leaves this method before any
			// counting or output.
			IBcastCompleteRec[] records = ParseCompressedRecords(data, data.Length, out error);
			BCastByteCnt += data.Length;
			if ((error == TNewErrors.None) && (records != null))
			{
				for (int i = 0; i < records.Length; i++)
				{
					if (records[i].ErrorMessage != TNewErrors.None)
					{
						continue;
					}
					// Only records whose exchange status is nesOpen update LastDataTime and reach
					// the views; the second pass still sees every record.
					if (records[i].Exchstatus != TNewExchangeStatus.nesOpen) continue;
					if (LastDataTime < records[i].Time)
						LastDataTime = records[i].Time;
					if (!((records[i].ZJunk3 != (byte)'A') && (records[i].ZJunk3 != (byte)'H')) || (records[i].ZJunk3 == (byte)'G'))
					{
						for (int j = 0; j < ChartForms.Count; j++)
						{
							if (ChartForms[j].FCode != records[i].ScripCode) continue;
							ChartForms[j].UpdateBarsFromBroadcast(records[i]);
							ChartForms[j].chartPanel.Invalidate();
						}
						if (EventTrackers.Count > 0)
						{
							for (int j = 0; j < EventTrackers.Count; j++)
							{
								if (EventTrackers[j].Visible)
								{
									IAsyncResult result = EventTrackers[j].BeginInvoke(EventTracker.Data, new object[] { records[i] });
								}
							}
						}

						if (ConditionTrackers.Count != 0)
						{
							for (int j = 0; j < ConditionTrackers.Count; j++)
							{
								if (ConditionTrackers[j].Visible)
								{
									IAsyncResult result = ConditionTrackers[j].BeginInvoke(ConditionTracker.Data, new object[] { records[i] });
								}
							}
						}
						if (SignalPublisher != null)
						{
							SignalPublisher.IndirectDataOut(records[i]);
						}
						if (PriceAlertForm != null)
						{
							PriceAlertForm.CheckforTarget(records[i]);
						}
						if (LanmeNixTracker != null)
						{
							IAsyncResult lanmeNixResult = LanmeNixTracker.BeginInvoke(LanmeNixTracker.feedClient, new object[]
								{
									records[i]
								});
						}
					}
				}
				for (int i = 0; i < records.Length; i++)
				{
					int exchangeIndex = ErrorLogger.GetExchangeIndex(records[i].ExchChar, records[i].ScripCode);
					if (Exchanges[exchangeIndex].TradeDataChanged)
					{
						for (int j = 0; j < ChartForms.Count; j++)
						{
							if (ChartForms[j].FCode != records[i].ScripCode) continue;
							Exchanges[exchangeIndex].TradeDataChanged = false;
							ChartForms[j].RefreshChartData();
						}
						// Here TradeDataChanged, not ChartDataChanged, drives the movement
						// tracker. It is refreshed by enabling its timer instead of a blocking
						// Invoke.
						if (MovementTracker != null)
						{
							if (MovementTracker.marketCode != records[i].ExchChar) continue;
							if (MovementTracker.securityCode != records[i].ScripCode) continue;
							Exchanges[exchangeIndex].TradeDataChanged = false;
							MovementTracker.refreshTimer.Enabled = true;
						}
					}
				}
				
			}
			try
			{
				if (DataOutHandler != null)
				{
					DataOutHandler(records, error);
				}
			}
			catch
			{ }
		}

		private void OnStrat1Bytes(byte[] data)
		{
			// Bytes are buffered and counted first, then ProcessReceivedRecord works on the buffer
			// rather than on this chunk alone.
			openBuffer.WriteExpanding(data, data.Length);
			SSPort1ByteCnt += data.Length;
	
			ProcessReceivedRecord();
		}

		private void OnStrat2Bytes(byte[] data)
		{
			// Port 2 keeps its own buffer and counter, separate from port 1, before ProcessStream
			// runs.
			closeBuffer.WriteExpanding(data, data.Length);
			SSPort2ByteCnt += data.Length;
			ProcessStream();
		}
		
	}
}
