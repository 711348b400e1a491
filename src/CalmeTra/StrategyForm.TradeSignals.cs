/*
 * Turns an array of signal records for one group and series into binary packets, sends each one
 * through the converter once login allows, and appends a text line per packet to the log file.
 * Each packet is a CodeRecord header, filled from the client's user ID and the group's Series,
 * followed by a marshalled LanmeNixSignalRecord. A record whose label differs from one table
 * string produces two packets: the first uses Width and Scale, the second Height and Rate. A
 * matching record produces only the first. ExportReport has the signature of a BackgroundWorker
 * DoWork handler. For running groups it refreshes per-trade arrays from their bars and can write
 * one delimited line per ContractRecord to a timestamped file.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;
using ColorPickerUi;

namespace CalmeTra
{
    public partial class StrategyForm : DockContent
    {
        /// <summary>
        /// groupIndex must index Groups and seriesIndex must index that group's Trades, or the
        /// array access throws before anything is sent. An empty signals array sends and logs
        /// nothing. The header and signal structs are built once and reused, and each packet
        /// overwrites the per-signal fields.
        /// </summary>
        private void WriteTradeSignals(int groupIndex, int seriesIndex, LongRecord[] signals)
        {
            List<byte> packet = new List<byte>();
            // Rank carries the marshalled size in bytes of the signal record appended after the
            // header, so the header describes the length of what follows it.
            CodeRecord header = default(CodeRecord);
            header.Symbol = converter.ClientInfo.FEUserID;
            header.Enabled = converter.ClientInfo.FEUserIDLength;
            header.Priority = Groups[groupIndex].Series;
            header.Rank = (ushort)Marshal.SizeOf(typeof(LanmeNixSignalRecord));

            // Exch and Code come from the chosen trade and stay fixed for every packet in this
            // call. Only the action, price, time, rate, status and stop fields change per signal.
            LanmeNixSignalRecord signal = default(LanmeNixSignalRecord);
            signal.Exch = (byte)Groups[groupIndex].Trades[seriesIndex].Exchange;
            signal.Code = Groups[groupIndex].Trades[seriesIndex].ProductCode;
            SecondsFromBase(DateTime.Today);

            for (int i = 0; i < signals.Length; i++)
            {
                // Builds a string from the first Status characters of Label. If Status exceeds
                // Label's length, the string constructor throws ArgumentOutOfRangeException and
                // the remaining signals are skipped.
                if (new string(signals[i].Label, 0, (int)signals[i].Status) != EmbeddedStringTable.ReadString(14476))
                {
                    // entry signal
                    packet.Clear();
                    // Kind 0 means a buy that takes Left as PeakPrice. Any other Kind value means
                    // a sell that takes Top.
                    if (signals[i].Kind == 0)
                    {
                        signal.Action = 'B';
                        signal.PeakPrice = signals[i].Left;
                    }
                    else
                    {
                        signal.Action = 'S';
                        signal.PeakPrice = signals[i].Top;
                    }
                    // The logged time is BaseTime plus SignalTime seconds. For example, a Width of
                    // 3600 logs one hour after BaseTime.
                    signal.SignalTime = signals[i].Width;
                    signal.SignalRate = signals[i].Scale;
                    signal.StatusLength = signals[i].Status;
                    // PadRight(20) adds spaces up to 20 characters, so an 8-character label gains
                    // 12 spaces. Labels longer than 20 characters are kept whole. StatusLength
                    // still carries the original Status count.
                    signal.Status = new string(signals[i].Label).PadRight(20).ToCharArray();
                    signal.StopLoss = signals[i].Right;
                    signal.EntryStopLoss = signals[i].Bottom;
                    // The header bytes must come before the signal bytes, because the packet is
                    // their plain concatenation in that order.
                    packet.AddRange(ErrorLogger.ToBytes(header));
                    packet.AddRange(ErrorLogger.ToBytes(signal));
                    // ToArray copies the list's current contents, so clearing the list for the
                    // next packet does not change what was sent.
                    converter.SendWhenLoggedIn(packet.ToArray());
                    // The log line joins table strings with the exchange byte shown as a char, the
                    // code, the action, the rate and the absolute signal time. The entry and exit
                    // lines differ only in the separator before the time.
                    File.AppendAllText(logFilePath,
                        EmbeddedStringTable.ReadString(30457)
                        + DateTime.Now.ToString(EmbeddedStringTable.ReadString(30462))
                        + EmbeddedStringTable.ReadString(31541)
                        + ((char)signal.Exch).ToString()
                        + EmbeddedStringTable.ReadString(31012)
                        + signal.Code.ToString()
                        + EmbeddedStringTable.ReadString(31019)
                        + signal.Action.ToString()
                        + EmbeddedStringTable.ReadString(31582)
                        + signal.SignalRate.ToString()
                        + EmbeddedStringTable.ReadString(31587)
                        + BaseTime.AddSeconds(signal.SignalTime).ToString());

                    // exit signal
                    packet.Clear();
                    if (signals[i].Kind == 0)
                    {
                        signal.Action = 'B';
                        signal.PeakPrice = signals[i].Left;
                    }
                    else
                    {
                        signal.Action = 'S';
                        signal.PeakPrice = signals[i].Top;
                    }
                    // The exit packet reuses the same Kind-based action and price and the same
                    // stop fields. Only the time (Height instead of Width) and the rate (Rate
                    // instead of Scale) differ from the entry packet.
                    signal.SignalTime = signals[i].Height;
                    signal.SignalRate = signals[i].Rate;
                    signal.StatusLength = signals[i].Status;
                    signal.Status = new string(signals[i].Label).PadRight(20).ToCharArray();
                    signal.StopLoss = signals[i].Right;
                    signal.EntryStopLoss = signals[i].Bottom;
                    packet.AddRange(ErrorLogger.ToBytes(header));
                    packet.AddRange(ErrorLogger.ToBytes(signal));
                    converter.SendWhenLoggedIn(packet.ToArray());
                    File.AppendAllText(logFilePath,
                        EmbeddedStringTable.ReadString(30457)
                        + DateTime.Now.ToString(EmbeddedStringTable.ReadString(30462))
                        + EmbeddedStringTable.ReadString(31541)
                        + ((char)signal.Exch).ToString()
                        + EmbeddedStringTable.ReadString(31012)
                        + signal.Code.ToString()
                        + EmbeddedStringTable.ReadString(31019)
                        + signal.Action.ToString()
                        + EmbeddedStringTable.ReadString(31582)
                        + signal.SignalRate.ToString()
                        + EmbeddedStringTable.ReadString(31616)
                        + BaseTime.AddSeconds(signal.SignalTime).ToString());
                }
                else
                {
                    // A label matching the table string yields one packet built exactly like the
                    // first packet of the other branch, logged with the same separators.
                    packet.Clear();
                    if (signals[i].Kind == 0)
                    {
                        signal.Action = 'B';
                        signal.PeakPrice = signals[i].Left;
                    }
                    else
                    {
                        signal.Action = 'S';
                        signal.PeakPrice = signals[i].Top;
                    }
                    signal.SignalTime = signals[i].Width;
                    signal.SignalRate = signals[i].Scale;
                    signal.StatusLength = signals[i].Status;
                    signal.Status = new string(signals[i].Label).PadRight(20).ToCharArray();
                    signal.StopLoss = signals[i].Right;
                    signal.EntryStopLoss = signals[i].Bottom;
                    packet.AddRange(ErrorLogger.ToBytes(header));
                    packet.AddRange(ErrorLogger.ToBytes(signal));
                    converter.SendWhenLoggedIn(packet.ToArray());
                    File.AppendAllText(logFilePath,
                        EmbeddedStringTable.ReadString(30457)
                        + DateTime.Now.ToString(EmbeddedStringTable.ReadString(30462))
                        + EmbeddedStringTable.ReadString(31541)
                        + ((char)signal.Exch).ToString()
                        + EmbeddedStringTable.ReadString(31012)
                        + signal.Code.ToString()
                        + EmbeddedStringTable.ReadString(31019)
                        + signal.Action.ToString()
                        + EmbeddedStringTable.ReadString(31582)
                        + signal.SignalRate.ToString()
                        + EmbeddedStringTable.ReadString(31587)
                        + BaseTime.AddSeconds(signal.SignalTime).ToString());
                }
            }
        }

        /// <summary>
        /// The report's first line is added before the loops. Because of that, the file is written
        /// even when no group is running or the archive checkbox is unchecked.
        /// </summary>
        private void ExportReport(object sender, DoWorkEventArgs e)
        {
            List<String> lstStrategyLines = new List<string>();
            lstStrategyLines.Add(EmbeddedStringTable.ReadString(31643));
            for (int i = 0; i < Groups.Length; i++)
            {
                for (int j = 0; j < Groups[i].Trades.Length; j++)
                {
                    // The RUNNING check sits inside the trade loop, so it is evaluated once per
                    // trade. Groups in any other state leave their trade arrays unchanged.
                    if (Groups[i].Flags == RunState.RUNNING)
                    {
                        // Each selector delegate is created only when its field is still null,
                        // then reused on every later trade and call.
                        if (BarTradeCountSelector == null)
                            BarTradeCountSelector = new Func<SensorSample, int>(x => x.Id);
                        // The bar-derived arrays (Id, Latitude, Longitude, Heading, Ticks) are
                        // rebuilt from the current Bars on each export. They are index-aligned
                        // with Bars, one element per bar.
                        Groups[i].Trades[j].Id = Groups[i].Trades[j].Bars.AsEnumerable().Select(BarTradeCountSelector).ToArray();

                        if (IdentityIntSelector == null)
                            IdentityIntSelector = new Func<int, int>(x => x);
                        // Distinct removes repeated ids. For example, Ids of [3, 3, 5] give
                        // DistinctIds of [3, 5].
                        Groups[i].Trades[j].DistinctIds = Groups[i].Trades[j].Id.AsEnumerable().Select(IdentityIntSelector).Distinct().ToArray();

                        if (BarLowSelector == null)
                            BarLowSelector = new Func<SensorSample, float>(x => x.Latitude);
                        Groups[i].Trades[j].Latitude = Groups[i].Trades[j].Bars.AsEnumerable().Select(BarLowSelector).ToArray();

                        if (BarMidSelector == null)
                            BarMidSelector = new Func<SensorSample, float>(x => x.Longitude);
                        Groups[i].Trades[j].Longitude = Groups[i].Trades[j].Bars.AsEnumerable().Select(BarMidSelector).ToArray();

                        if (BarVwapSelector == null)
                            BarVwapSelector = new Func<SensorSample, float>(x => x.Heading);
                        Groups[i].Trades[j].Heading = Groups[i].Trades[j].Bars.AsEnumerable().Select(BarVwapSelector).ToArray();

                        if (BarVolumeLongSelector == null)
                            BarVolumeLongSelector = new Func<SensorSample, long>(x => x.Ticks);
                        Groups[i].Trades[j].Ticks = Groups[i].Trades[j].Bars.AsEnumerable().Select(BarVolumeLongSelector).ToArray();

                        // BuildStudySeries runs for every running trade, even when the checkbox is
                        // unchecked and its result is not written.
                        ContractRecord[] strRunPLDetails = BuildStudySeries(i, j);
                        if (HistoryArchiveCheck.Checked)
                        {
                            for (int m = 0; m < strRunPLDetails.Length; m++)
                            {
                                // Numeric fields are formatted with the table format string. Text
                                // and other fields use their default string conversion through
                                // concatenation.
                                string separator = EmbeddedStringTable.ReadString(330);
                                string format = EmbeddedStringTable.ReadString(9258);
                                String strLine = strRunPLDetails[m].Symbol
                                                 + separator + strRunPLDetails[m].Lot
                                                 + separator + strRunPLDetails[m].Description
                                                 + separator + strRunPLDetails[m].MaxQty
                                                 + separator + strRunPLDetails[m].ListingDate
                                                 + separator + strRunPLDetails[m].Yield.ToString(format)
                                                 + separator + strRunPLDetails[m].Premium.ToString(format)
                                                 + separator + strRunPLDetails[m].ExpiryDate
                                                 + separator + strRunPLDetails[m].Isin
                                                 + separator + strRunPLDetails[m].Open.ToString(format)
                                                 + separator + strRunPLDetails[m].Low.ToString(format)
                                                 + separator + strRunPLDetails[m].High.ToString(format)
                                                 + separator + strRunPLDetails[m].Tick
                                                 + separator + strRunPLDetails[m].Close.ToString(format)
                                                 + separator + strRunPLDetails[m].Bid.ToString(format)
                                                 + separator + strRunPLDetails[m].Ask.ToString(format)
                                                 + separator + strRunPLDetails[m].LastTrade.ToString(format)
                                                 + separator + strRunPLDetails[m].VwapValue.ToString(format)
                                                 + separator + strRunPLDetails[m].LastTradeDate
                                                 + separator + strRunPLDetails[m].Margin.ToString(format)
                                                 + separator + strRunPLDetails[m].Fee.ToString(format)
                                                 + separator + strRunPLDetails[m].Notional.ToString(format)
                                                 + separator + strRunPLDetails[m].Tax.ToString(format)
                                                 + separator + strRunPLDetails[m].Rate.ToString(format);
                                // Each line holds 24 values separated by the table separator, in a
                                // fixed column order that readers of the file depend on.
                                lstStrategyLines.Add(strLine);
                            }
                        }
                    }
                }
            }
            // The path is joined by plain concatenation rather than Path.Combine, so any directory
            // separator must come from AlertDirectory or the table string. File.WriteAllLines
            // overwrites a file that already has the same timestamped name.
            if (lstStrategyLines.Count > 0)
                File.WriteAllLines(BroadCastConverterObj.AlertDirectory + EmbeddedStringTable.ReadString(18352) + DateTime.Now.ToString(EmbeddedStringTable.ReadString(30811)) + EmbeddedStringTable.ReadString(32073), lstStrategyLines);
        }
    }
}
