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
		internal void GroupTradesByMinute(int greenword, int id_rowWHar)
		{
			int minute;
			int oldminute = 0;
			int count = -1;
			long summ;
			long total = 0;
			int h = Groups[greenword].Trades[id_rowWHar].ExchangeIndex;
			int g = Groups[greenword].Trades[id_rowWHar].SegmentIndex;

			if (converter.Exchanges[h].Segments[g].TradeCount > -1 && converter.Exchanges[h].Segments[g].TradeCount == converter.Exchanges[h].Segments[g].LastIndex + 1)
			{
				for (int r = 0; r < converter.Exchanges[h].Segments[g].TradeCount; r++)
				{
					if (converter.Exchanges[h].Segments[g].Trades[r].DtTm % 86400 < ServerPort) continue;

					minute = converter.Exchanges[h].Segments[g].Trades[r].DtTm / 60;
					if (minute != oldminute)
					{
						oldminute = minute;
						count++;
						System.Array.Resize(ref Groups[greenword].Trades[id_rowWHar].Bars, Groups[greenword].Trades[id_rowWHar].Bars.Length + 1);
						Groups[greenword].Trades[id_rowWHar].Bars[count].Id = converter.Exchanges[h].Segments[g].Trades[r].DtTm;
						Groups[greenword].Trades[id_rowWHar].Bars[count].Altitude = converter.Exchanges[h].Segments[g].Trades[r].Rate;
						Groups[greenword].Trades[id_rowWHar].Bars[count].Longitude = converter.Exchanges[h].Segments[g].Trades[r].Rate;
						Groups[greenword].Trades[id_rowWHar].Bars[count].Latitude = converter.Exchanges[h].Segments[g].Trades[r].Rate;
						Groups[greenword].Trades[id_rowWHar].Bars[count].Heading = converter.Exchanges[h].Segments[g].Trades[r].Rate;
						Groups[greenword].Trades[id_rowWHar].Bars[count].Ticks = converter.Exchanges[h].Segments[g].Trades[r].Qty;
						summ = converter.Exchanges[h].Segments[g].Trades[r].Qty;
					}
					else
					{
						Groups[greenword].Trades[id_rowWHar].Bars[count].Id = converter.Exchanges[h].Segments[g].Trades[r].DtTm;
						if (Groups[greenword].Trades[id_rowWHar].Bars[count].Longitude < converter.Exchanges[h].Segments[g].Trades[r].Rate) Groups[greenword].Trades[id_rowWHar].Bars[count].Longitude = converter.Exchanges[h].Segments[g].Trades[r].Rate;
						if (Groups[greenword].Trades[id_rowWHar].Bars[count].Latitude > converter.Exchanges[h].Segments[g].Trades[r].Rate) Groups[greenword].Trades[id_rowWHar].Bars[count].Latitude = converter.Exchanges[h].Segments[g].Trades[r].Rate;
						Groups[greenword].Trades[id_rowWHar].Bars[count].Heading = converter.Exchanges[h].Segments[g].Trades[r].Rate;
						summ = converter.Exchanges[h].Segments[g].Trades[r].Qty;
						Groups[greenword].Trades[id_rowWHar].Bars[count].Ticks = summ + Groups[greenword].Trades[id_rowWHar].Bars[count].Ticks;
					}
					total += summ;
					Groups[greenword].Trades[id_rowWHar].TotalVolume = total;
				}

				for (int r = 0; r < converter.Exchanges[h].Segments[g].CumulativeCount; r++)
				{
					if (converter.Exchanges[h].Segments[g].CumulativeTrades[r].DtTm % 86400 < ServerPort) continue;

					minute = converter.Exchanges[h].Segments[g].CumulativeTrades[r].DtTm / 60;
					if (minute != oldminute)
					{
						oldminute = minute;
						count++;
						System.Array.Resize(ref Groups[greenword].Trades[id_rowWHar].Bars, Groups[greenword].Trades[id_rowWHar].Bars.Length + 1);
						Groups[greenword].Trades[id_rowWHar].Bars[count].Id = converter.Exchanges[h].Segments[g].CumulativeTrades[r].DtTm;
						Groups[greenword].Trades[id_rowWHar].Bars[count].Altitude = converter.Exchanges[h].Segments[g].CumulativeTrades[r].Rate;
						Groups[greenword].Trades[id_rowWHar].Bars[count].Longitude = converter.Exchanges[h].Segments[g].CumulativeTrades[r].Rate;
						Groups[greenword].Trades[id_rowWHar].Bars[count].Latitude = converter.Exchanges[h].Segments[g].CumulativeTrades[r].Rate;
						Groups[greenword].Trades[id_rowWHar].Bars[count].Heading = converter.Exchanges[h].Segments[g].CumulativeTrades[r].Rate;
						summ = converter.Exchanges[h].Segments[g].CumulativeTrades[r].Qty - total;
						Groups[greenword].Trades[id_rowWHar].Bars[count].Ticks = summ;
					}
					else
					{
						Groups[greenword].Trades[id_rowWHar].Bars[count].Id = converter.Exchanges[h].Segments[g].CumulativeTrades[r].DtTm;
						if (Groups[greenword].Trades[id_rowWHar].Bars[count].Longitude < converter.Exchanges[h].Segments[g].CumulativeTrades[r].Rate) Groups[greenword].Trades[id_rowWHar].Bars[count].Longitude = converter.Exchanges[h].Segments[g].CumulativeTrades[r].Rate;
						if (Groups[greenword].Trades[id_rowWHar].Bars[count].Latitude > converter.Exchanges[h].Segments[g].CumulativeTrades[r].Rate) Groups[greenword].Trades[id_rowWHar].Bars[count].Latitude = converter.Exchanges[h].Segments[g].CumulativeTrades[r].Rate;
						Groups[greenword].Trades[id_rowWHar].Bars[count].Heading = converter.Exchanges[h].Segments[g].CumulativeTrades[r].Rate;
						summ = converter.Exchanges[h].Segments[g].CumulativeTrades[r].Qty - total;
						Groups[greenword].Trades[id_rowWHar].Bars[count].Ticks = summ + Groups[greenword].Trades[id_rowWHar].Bars[count].Ticks;
					}
					total = (int)converter.Exchanges[h].Segments[g].CumulativeTrades[r].Qty;
					Groups[greenword].Trades[id_rowWHar].TotalVolume = total;
				}

				Groups[greenword].Trades[id_rowWHar].Bars = Groups[greenword].Trades[id_rowWHar].Bars.AsEnumerable().Reverse().ToArray();
			}
		}
		List<TimeSpan> BuildTimeSlots(int _interval)
		{
			List<TimeSpan> TimeSpans = new List<TimeSpan>();
			TimeSpans.Clear();
			TimeSpan tsBegin = new TimeSpan(9, 15, 0);
			TimeSpan tsEnd = new TimeSpan(23, 59, 59);
			TimeSpan ts = new TimeSpan();
			
			int max = _interval/60;
			if (max <= 0) return null;

			while (tsBegin < tsEnd)
			{
				TimeSpans.Add(tsBegin);
				ts = TimeSpan.FromMinutes(max);
				tsBegin = tsBegin.Add(ts);
			}
			TimeSpans.Add(tsEnd);
			return TimeSpans;
		}
		SensorSample[] MergeTradeRecords(int indSec, int indSessions, SensorSample[] cci, int interval)
		{
			List<TimeSpan> hat = BuildTimeSlots(Groups[indSec].Code);

			int h = Groups[indSec].Trades[indSessions].ExchangeIndex;
			int g = Groups[indSec].Trades[indSessions].SegmentIndex;

			SensorSample[] newCCI = new SensorSample[cci.Length];
			int j = converter.Exchanges[h].Segments[g].BarCount;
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

					if ((day != oldDateTime))
					{
						oldDateTime = day;
						DTspanel = 0;
						newStretegy = false;
						oldiRange = -1;
					}

					for (int iRange = 0; iRange < hat.Count; iRange++)
					{
						if ((hat[iRange] <= t.TimeOfDay) && (hat[iRange + 1] >= t.TimeOfDay))
						{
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

			System.Array.Resize(ref newCCI, prevStrategy + 1);
			return newCCI;
		}
		private float[] SelectSeries(int indSec, int indSessions, int indStrategy, int curX)
		{
			switch (curX)
			{
				case 2:
					return Groups[indSec].Trades[indStrategy].OpenSeries;
				case 3:
					return Groups[indSec].Trades[indStrategy].HighSeries;
				case 4:
					return Groups[indSec].Trades[indStrategy].LowSeries;
			}
			return Groups[indSec].Trades[indStrategy].CloseSeries;
		}
		#endregion
	}
}
