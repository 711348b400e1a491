/*
 * Builds bar samples for a scrip from the converter's per-record charts and regroups bars into
 * wider time slots. GroupTradesByMinute reads a group entry's trade chart and then its intraday
 * chart. It appends one bar per minute to that entry's Bars, then reverses them so the newest bar
 * comes first. MergeTradeRecords folds a bar array into slots from BuildTimeSlots, starting a new
 * merged sample each time a later slot of the same day is reached. SelectSeries returns one of
 * four float series of a group entry.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;
using ColorPickerUi;

namespace CalmeTra
{
	public partial class StrategyForm: DockContent
	{
		#region Load
		/// <summary>
		/// Appends minute bars to Groups[greenword].Trades[id_rowWHar].Bars. Trade chart records
		/// come first and intraday chart records after them. RefreshCount is left holding the
		/// quantity counted so far.
		/// </summary>
		internal void GroupTradesByMinute(int greenword, int id_rowWHar)
		{
			int minute;
			int oldminute = 0;
			int count = -1;
			long summ;
			long total = 0;
			// h and g pick the exchange and scrip record in the converter that every chart read
			// below comes from.
			int h = Groups[greenword].Trades[id_rowWHar].ExchangeIndex;
			int g = Groups[greenword].Trades[id_rowWHar].ScripIndex;

			// Bars are built only when Flags is non-negative and equals StatusCode + 1; otherwise
			// Bars and RefreshCount stay as they were.
			if (converter.Exchanges[h].ScripRecords[g].Flags > -1 && converter.Exchanges[h].ScripRecords[g].Flags == converter.Exchanges[h].ScripRecords[g].StatusCode + 1)
			{
				for (int r = 0; r < converter.Exchanges[h].ScripRecords[g].Flags; r++)
				{
					// Records whose seconds since midnight (DtTm % 86400) fall below ServerPort
					// are skipped entirely and add no quantity.
					if (converter.Exchanges[h].ScripRecords[g].TradeChart[r].DtTm % 86400 < ServerPort) continue;

					// A record opens a new bar when its whole-minute number differs from the
					// previous kept record's, so records at 600 and 659 seconds share minute 10.
					minute = converter.Exchanges[h].ScripRecords[g].TradeChart[r].DtTm / 60;
					if (minute != oldminute)
					{
						oldminute = minute;
						count++;
						// The array grows by one element per new minute, and count indexes that
						// new last bar.
						System.Array.Resize(ref Groups[greenword].Trades[id_rowWHar].Bars, Groups[greenword].Trades[id_rowWHar].Bars.Length + 1);
						Groups[greenword].Trades[id_rowWHar].Bars[count].Id = converter.Exchanges[h].ScripRecords[g].TradeChart[r].DtTm;
						// A new bar starts with Altitude, Longitude, Latitude and Heading all set
						// to this rate. Later records in the minute raise Longitude to the
						// maximum, lower Latitude to the minimum and overwrite Heading with the
						// latest rate.
						Groups[greenword].Trades[id_rowWHar].Bars[count].Altitude = converter.Exchanges[h].ScripRecords[g].TradeChart[r].Rate;
						Groups[greenword].Trades[id_rowWHar].Bars[count].Longitude = converter.Exchanges[h].ScripRecords[g].TradeChart[r].Rate;
						Groups[greenword].Trades[id_rowWHar].Bars[count].Latitude = converter.Exchanges[h].ScripRecords[g].TradeChart[r].Rate;
						Groups[greenword].Trades[id_rowWHar].Bars[count].Heading = converter.Exchanges[h].ScripRecords[g].TradeChart[r].Rate;
						Groups[greenword].Trades[id_rowWHar].Bars[count].Ticks = converter.Exchanges[h].ScripRecords[g].TradeChart[r].Qty;
						// Trade chart quantities are added as they are, one record at a time.
						summ = converter.Exchanges[h].ScripRecords[g].TradeChart[r].Qty;
					}
					else
					{
						// Id tracks the timestamp of the latest record folded into the bar.
						Groups[greenword].Trades[id_rowWHar].Bars[count].Id = converter.Exchanges[h].ScripRecords[g].TradeChart[r].DtTm;
						if (Groups[greenword].Trades[id_rowWHar].Bars[count].Longitude < converter.Exchanges[h].ScripRecords[g].TradeChart[r].Rate) Groups[greenword].Trades[id_rowWHar].Bars[count].Longitude = converter.Exchanges[h].ScripRecords[g].TradeChart[r].Rate;
						if (Groups[greenword].Trades[id_rowWHar].Bars[count].Latitude > converter.Exchanges[h].ScripRecords[g].TradeChart[r].Rate) Groups[greenword].Trades[id_rowWHar].Bars[count].Latitude = converter.Exchanges[h].ScripRecords[g].TradeChart[r].Rate;
						Groups[greenword].Trades[id_rowWHar].Bars[count].Heading = converter.Exchanges[h].ScripRecords[g].TradeChart[r].Rate;
						summ = converter.Exchanges[h].ScripRecords[g].TradeChart[r].Qty;
						Groups[greenword].Trades[id_rowWHar].Bars[count].Ticks = summ + Groups[greenword].Trades[id_rowWHar].Bars[count].Ticks;
					}
					// total is the running sum of trade chart quantities; the intraday pass below
					// measures its quantities against it.
					total += summ;
					Groups[greenword].Trades[id_rowWHar].RefreshCount = total;
				}

				for (int r = 0; r < converter.Exchanges[h].ScripRecords[g].Mode; r++)
				{
					if (converter.Exchanges[h].ScripRecords[g].IntradayChart[r].DtTm % 86400 < ServerPort) continue;

					minute = converter.Exchanges[h].ScripRecords[g].IntradayChart[r].DtTm / 60;
					if (minute != oldminute)
					{
						oldminute = minute;
						count++;
						System.Array.Resize(ref Groups[greenword].Trades[id_rowWHar].Bars, Groups[greenword].Trades[id_rowWHar].Bars.Length + 1);
						Groups[greenword].Trades[id_rowWHar].Bars[count].Id = converter.Exchanges[h].ScripRecords[g].IntradayChart[r].DtTm;
						Groups[greenword].Trades[id_rowWHar].Bars[count].Altitude = converter.Exchanges[h].ScripRecords[g].IntradayChart[r].Rate;
						Groups[greenword].Trades[id_rowWHar].Bars[count].Longitude = converter.Exchanges[h].ScripRecords[g].IntradayChart[r].Rate;
						Groups[greenword].Trades[id_rowWHar].Bars[count].Latitude = converter.Exchanges[h].ScripRecords[g].IntradayChart[r].Rate;
						Groups[greenword].Trades[id_rowWHar].Bars[count].Heading = converter.Exchanges[h].ScripRecords[g].IntradayChart[r].Rate;
						// Intraday Qty is handled as a cumulative figure, so only the rise over
						// total counts. With total 8 and Qty 20, this bar gets 12 ticks and total
						// becomes 20.
						summ = converter.Exchanges[h].ScripRecords[g].IntradayChart[r].Qty - total;
						Groups[greenword].Trades[id_rowWHar].Bars[count].Ticks = summ;
					}
					else
					{
						Groups[greenword].Trades[id_rowWHar].Bars[count].Id = converter.Exchanges[h].ScripRecords[g].IntradayChart[r].DtTm;
						if (Groups[greenword].Trades[id_rowWHar].Bars[count].Longitude < converter.Exchanges[h].ScripRecords[g].IntradayChart[r].Rate) Groups[greenword].Trades[id_rowWHar].Bars[count].Longitude = converter.Exchanges[h].ScripRecords[g].IntradayChart[r].Rate;
						if (Groups[greenword].Trades[id_rowWHar].Bars[count].Latitude > converter.Exchanges[h].ScripRecords[g].IntradayChart[r].Rate) Groups[greenword].Trades[id_rowWHar].Bars[count].Latitude = converter.Exchanges[h].ScripRecords[g].IntradayChart[r].Rate;
						Groups[greenword].Trades[id_rowWHar].Bars[count].Heading = converter.Exchanges[h].ScripRecords[g].IntradayChart[r].Rate;
						summ = converter.Exchanges[h].ScripRecords[g].IntradayChart[r].Qty - total;
						Groups[greenword].Trades[id_rowWHar].Bars[count].Ticks = summ + Groups[greenword].Trades[id_rowWHar].Bars[count].Ticks;
					}
					// total becomes this record's cumulative quantity, so the next intraday record
					// contributes only its difference.
					total = (int)converter.Exchanges[h].ScripRecords[g].IntradayChart[r].Qty;
					Groups[greenword].Trades[id_rowWHar].RefreshCount = total;
				}

				// Bars built oldest first are reversed so index 0 holds the latest minute.
				Groups[greenword].Trades[id_rowWHar].Bars = Groups[greenword].Trades[id_rowWHar].Bars.AsEnumerable().Reverse().ToArray();
			}
		}
		/// <summary>
		/// Returns slot boundaries from 9:15:00 in steps of _interval / 60 whole minutes, closed by
		/// 23:59:59. It returns null when _interval is under 60.
		/// </summary>
		List<TimeSpan> BuildTimeSlots(int _interval)
		{
			List<TimeSpan> TimeSpans = new List<TimeSpan>();
			TimeSpans.Clear();
			TimeSpan tsBegin = new TimeSpan(9, 15, 0);
			TimeSpan tsEnd = new TimeSpan(23, 59, 59);
			TimeSpan ts = new TimeSpan();
			
			int max = _interval/60;
			if (max <= 0) return null;

			// With _interval 300, this adds 9:15, 9:20 … 23:55, and then the fixed 23:59:59 end.
			while (tsBegin < tsEnd)
			{
				TimeSpans.Add(tsBegin);
				ts = TimeSpan.FromMinutes(max);
				tsBegin = tsBegin.Add(ts);
			}
			TimeSpans.Add(tsEnd);
			return TimeSpans;
		}
		/// <summary>
		/// Merges cci into fewer samples, one per time slot reached in time order within each day.
		/// The result is trimmed to the samples actually filled.
		/// </summary>
		SensorSample[] MergeTradeRecords(int indSec, int indSessions, SensorSample[] cci, int interval)
		{
			// The group's Code serves as the slot length in seconds.
			List<TimeSpan> hat = BuildTimeSlots(Groups[indSec].Code);

			int h = Groups[indSec].Trades[indSessions].ExchangeIndex;
			int g = Groups[indSec].Trades[indSessions].ScripIndex;

			// Merging never yields more samples than inputs, so cci.Length is enough room.
			SensorSample[] newCCI = new SensorSample[cci.Length];
			int j = converter.Exchanges[h].ScripRecords[g].Flags;
			int oldDateTime = 0;
			int day;

			int DTspanel = 0;
			int prevStrategy = -1;

			bool newStretegy = false;
			int oldiRange = -1;

			try
			{
				foreach (SensorSample row in cci)
				{
					day = row.Id / 86400;

					DateTime t = BaseTime.AddSeconds(row.Id);

					// A new day (Id / 86400) clears the slot position, so the first matched slot
					// of the day starts a new sample.
					if ((day != oldDateTime))
					{
						oldDateTime = day;
						DTspanel = 0;
						newStretegy = false;
						oldiRange = -1;
					}

					for (int iRange = 0; iRange < hat.Count; iRange++)
					{
						// Both bounds are inclusive and the first match wins, so a time exactly on
						// a boundary such as 9:20:00 falls in the earlier slot (9:15–9:20).
						if ((hat[iRange] <= t.TimeOfDay) && (hat[iRange + 1] >= t.TimeOfDay))
						{
							// Only a move to a later slot starts a new sample; a row in the same
							// slot, or with no matching slot, merges into the current one.
							if (iRange > oldiRange)
							{
								newStretegy = true;
							}
							oldiRange = iRange;
							break;
						}
					}
					
					if(newStretegy)
					{
						newStretegy = false;
						prevStrategy++;
						newCCI[prevStrategy].Id = row.Id;
						newCCI[prevStrategy].Altitude = row.Altitude;
						newCCI[prevStrategy].Heading = row.Heading;
						newCCI[prevStrategy].Longitude = row.Longitude;
						newCCI[prevStrategy].Latitude = row.Latitude;
						newCCI[prevStrategy].Ticks = row.Ticks;
						DTspanel++;
					}
					else
					{
						// Merging keeps the first Altitude, takes the highest Longitude and lowest
						// Latitude, keeps the latest Heading and Id, and sums Ticks.
						newStretegy = false;
						newCCI[prevStrategy].Id = row.Id;
						if (newCCI[prevStrategy].Longitude < row.Longitude) newCCI[prevStrategy].Longitude = row.Longitude;
						if (newCCI[prevStrategy].Latitude > row.Latitude) newCCI[prevStrategy].Latitude = row.Latitude;
						newCCI[prevStrategy].Heading = row.Heading;
						newCCI[prevStrategy].Ticks = newCCI[prevStrategy].Ticks + row.Ticks;
						DTspanel++;
					}

					if (DTspanel >= interval) DTspanel = 0;
				}
			}
			catch (Exception ex){ErrorLogger.LogError(ex);}

			// If an exception ends the loop, it is logged and the samples merged up to that point
			// are still returned.
			System.Array.Resize(ref newCCI, prevStrategy + 1);
			return newCCI;
		}
		/// <summary>
		/// Maps curX 2, 3 and 4 to the Altitude, Longitude and Latitude series of
		/// Groups[indSec].Trades[indStrategy]; any other value yields Heading.
		/// </summary>
		private float[] SelectSeries(int indSec, int indSessions, int indStrategy, int curX)
		{
			switch (curX)
			{
				case 2:
					return Groups[indSec].Trades[indStrategy].Altitude;
				case 3:
					return Groups[indSec].Trades[indStrategy].Longitude;
				case 4:
					return Groups[indSec].Trades[indStrategy].Latitude;
			}
			return Groups[indSec].Trades[indStrategy].Heading;
		}
		#endregion
	}
}
