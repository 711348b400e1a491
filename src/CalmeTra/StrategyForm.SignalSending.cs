/*
 * Turns strategy signals into binary messages, sends them through the converter, and appends a
 * text log line after each send. Each message is a CodeRecord header, filled from the client's
 * user ID and the group's Series, followed by a LanmeNixSignalRecord. That record carries
 * exchange, product code, side, prices, time and rate taken from a LongRecord. WriteSignalRecord
 * sends one signal, choosing its time and rate fields by mode. WriteSignalBatch walks an array and
 * sends zero, one or two messages per signal, depending on its label text and on today's start in
 * seconds from base.
 */
namespace CalmeTra
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;
    using ColorPickerUi;
    using WeifenLuo.WinFormsUI.Docking;

    public partial class StrategyForm : DockContent
    {
        /// <summary>
        /// The mode picks which LongRecord fields fill SignalTime and SignalRate, and modes 2 to 4
        /// also store the mode number in Reserved1. A mode outside 0 to 4 matches no case, so those
        /// fields keep whatever the new record holds, and the message is still built and sent.
        /// </summary>
        private void WriteSignalRecord(int index, int ninstance, byte mode, LongRecord signal)
        {
            CodeRecord header;
            List<byte> outputData = new List<byte>();
            header = new CodeRecord();
            header.Symbol = this.converter.ClientInfo.FEUserID;
            header.Enabled = this.converter.ClientInfo.FEUserIDLength;
            header.Priority = this.Groups[index].Series;
            // Rank carries the marshalled byte size of the record that follows the header in the
            // same buffer.
            header.Rank = (ushort) Marshal.SizeOf(typeof(LanmeNixSignalRecord));
            LanmeNixSignalRecord record = new LanmeNixSignalRecord();
            record.Exch = (byte) this.Groups[index].Trades[ninstance].Exchange;
            record.Code = this.Groups[index].Trades[ninstance].ProductCode;
            // Kind 0 becomes a buy ('B') priced from Left; every other Kind value becomes a sell
            // ('S') priced from Top.
            if (signal.Kind == 0)
            {
                record.Action = 'B';
                record.PeakPrice = signal.Left;
            }
            else
            {
                record.Action = 'S';
                record.PeakPrice = signal.Top;
            }
            switch (mode)
            {
                case 0:
                    record.SignalTime = signal.Width;
                    record.SignalRate = signal.Scale;
                    break;

                case 1:
                    // In mode 1, a signal whose label text (the first Status characters of Label)
                    // equals this table string is not sent at all. Only a skip line is appended to
                    // the log, and the method returns before any header bytes are built.
                    if (new string(signal.Label, 0, signal.Status) == EmbeddedStringTable.ReadString(0x388c))
                    {
                        string skipped = EmbeddedStringTable.ReadString(0x76f9) + DateTime.Now.ToString(EmbeddedStringTable.ReadString(0x76fe)) + EmbeddedStringTable.ReadString(0x79de) + ((char) record.Exch) + EmbeddedStringTable.ReadString(0x7924) + record.Code + EmbeddedStringTable.ReadString(0x7924) + this.Groups[index].Trades[0].strategyName + EmbeddedStringTable.ReadString(0x792b) + record.Action + EmbeddedStringTable.ReadString(0x7924) + new string(signal.Label, 0, signal.Status) + EmbeddedStringTable.ReadString(0x7a07) + mode + EmbeddedStringTable.ReadString(0x7944) + this.GetStatusLabel(this.Groups[index].Series);
                        File.AppendAllText(this.logFilePath, skipped);
                        return;
                    }
                    // Mode 1 signals that pass the check use Height and Rate rather than the Width
                    // and Scale pair used by modes 0 and 2.
                    record.SignalTime = signal.Height;
                    record.SignalRate = signal.Rate;
                    break;

                case 2:
                    record.SignalTime = signal.Width;
                    record.SignalRate = signal.Scale;
                    record.Reserved1 = 2;
                    break;

                case 3:
                    record.SignalTime = signal.Width;
                    record.SignalRate = signal.Rate;
                    record.Reserved1 = 3;
                    break;

                case 4:
                    record.SignalTime = signal.Width;
                    record.SignalRate = signal.Rate;
                    record.Reserved1 = 4;
                    break;
            }
            // StatusLength keeps the count of meaningful characters, while Status holds the whole
            // Label padded with spaces. For example, Status 3 with label "ABC" gives "ABC" plus 17
            // spaces, and the log later reads back only those 3 characters.
            record.StatusLength = signal.Status;
            record.Status = new string(signal.Label).PadRight(20).ToCharArray();
            record.StopLoss = signal.Right;
            record.EntryStopLoss = signal.Bottom;
            // The header bytes must precede the record bytes in the one array handed to
            // SendWhenLoggedIn.
            outputData.AddRange(ErrorLogger.ToBytes(header));
            outputData.AddRange(ErrorLogger.ToBytes(record));
            this.converter.SendWhenLoggedIn(outputData.ToArray());
            // The log line is written only after the send call returns, so it records the exact
            // field values that were packed into the message.
            string line = EmbeddedStringTable.ReadString(0x76f9) + DateTime.Now.ToString(EmbeddedStringTable.ReadString(0x76fe)) + EmbeddedStringTable.ReadString(0x7a28) + ((char) record.Exch) + EmbeddedStringTable.ReadString(0x7924) + record.Code + EmbeddedStringTable.ReadString(0x7924) + this.Groups[index].Trades[0].strategyName + EmbeddedStringTable.ReadString(0x792b) + record.Action + EmbeddedStringTable.ReadString(0x7924) + record.SignalRate + EmbeddedStringTable.ReadString(0x7924) + new string(record.Status, 0, record.StatusLength) + EmbeddedStringTable.ReadString(0x7a07) + mode + EmbeddedStringTable.ReadString(0x7a4f) + record.StopLoss + EmbeddedStringTable.ReadString(0x7a6c) + record.PeakPrice + EmbeddedStringTable.ReadString(0x7a8b) + record.SignalTime + EmbeddedStringTable.ReadString(0x7944) + this.GetStatusLabel(this.Groups[index].Series);
            File.AppendAllText(this.logFilePath, line);
        }

        /// <summary>
        /// One header and one record are built before the loop and reused for every message. Each
        /// send overwrites the side, price, time, rate, status and stop fields. Fields never set
        /// here, such as Reserved1, stay as the new record had them.
        /// </summary>
        private void WriteSignalBatch(int groupIndex, int ninstance, LongRecord[] signals)
        {
            List<byte> outputData = new List<byte>();
            string status;
            DateTime time;
            CodeRecord header = new CodeRecord();
            header.Symbol = this.converter.ClientInfo.FEUserID;
            header.Enabled = this.converter.ClientInfo.FEUserIDLength;
            header.Priority = this.Groups[groupIndex].Series;
            header.Rank = (ushort) Marshal.SizeOf(typeof(LanmeNixSignalRecord));
            LanmeNixSignalRecord record = new LanmeNixSignalRecord();
            record.Exch = (byte) this.Groups[groupIndex].Trades[ninstance].Exchange;
            record.Code = this.Groups[groupIndex].Trades[ninstance].ProductCode;
            // Today's midnight is turned into seconds from base so it can be compared directly
            // with the Width and Height times stored in the signals.
            int today = this.SecondsFromBase(DateTime.Today);
            for (int index = 0; index < signals.Length; index++)
            {
                status = new string(signals[index].Label, 0, signals[index].Status);
                // Signals whose label equals the table string are sent once, using Width and
                // Scale. One is dropped when its Width falls before today, unless ShowHiddenCheck
                // is checked. For example, with today at 1000, a Width of 900 is skipped, while a
                // Width of 1000 is sent because the test is strict.
                if (status == EmbeddedStringTable.ReadString(0x388c))
                {
                    if ((today > signals[index].Width) && !this.ShowHiddenCheck.Checked)
                    {
                        continue;
                    }
                    // The byte buffer is shared across iterations, so it is emptied before each
                    // message is assembled.
                    outputData.Clear();
                    if (signals[index].Kind == 0)
                    {
                        record.Action = 'B';
                        record.PeakPrice = signals[index].Left;
                    }
                    else
                    {
                        record.Action = 'S';
                        record.PeakPrice = signals[index].Top;
                    }
                    record.SignalTime = signals[index].Width;
                    record.SignalRate = signals[index].Scale;
                    record.StatusLength = signals[index].Status;
                    record.Status = new string(signals[index].Label).PadRight(20).ToCharArray();
                    record.StopLoss = signals[index].Right;
                    record.EntryStopLoss = signals[index].Bottom;
                    outputData.AddRange(ErrorLogger.ToBytes(header));
                    outputData.AddRange(ErrorLogger.ToBytes(record));
                    this.converter.SendWhenLoggedIn(outputData.ToArray());
                    // SignalTime is converted back from seconds after BaseTime into a DateTime, so
                    // the log shows a readable time.
                    time = this.BaseTime.AddSeconds((double) record.SignalTime);
                    string line = EmbeddedStringTable.ReadString(0x76f9) + DateTime.Now.ToString(EmbeddedStringTable.ReadString(0x76fe)) + EmbeddedStringTable.ReadString(0x7aac) + ((char) record.Exch) + EmbeddedStringTable.ReadString(0x7924) + record.Code + EmbeddedStringTable.ReadString(0x7924) + this.Groups[groupIndex].Trades[ninstance].strategyName + EmbeddedStringTable.ReadString(0x792b) + record.Action + EmbeddedStringTable.ReadString(0x7a4f) + record.StopLoss + EmbeddedStringTable.ReadString(0x7a6c) + record.PeakPrice + EmbeddedStringTable.ReadString(0x7ad1) + record.SignalRate + EmbeddedStringTable.ReadString(0x7924) + new string(record.Status, 0, record.StatusLength) + EmbeddedStringTable.ReadString(0x7ae4) + time.ToString(EmbeddedStringTable.ReadString(0x76fe)) + EmbeddedStringTable.ReadString(0x7944) + this.GetStatusLabel(this.Groups[groupIndex].Series);
                    File.AppendAllText(this.logFilePath, line);
                }
                else
                {
                    // Signals with any other label are dropped only when Height falls before
                    // today; the checkbox plays no part in this branch. A kept signal produces two
                    // messages.
                    if (today > signals[index].Height)
                    {
                        continue;
                    }
                    // The first message uses Width and Scale but replaces the label with the table
                    // string. Its length goes through Convert.ToByte, which throws if the string
                    // is longer than 255 characters.
                    outputData.Clear();
                    if (signals[index].Kind == 0)
                    {
                        record.Action = 'B';
                        record.PeakPrice = signals[index].Left;
                    }
                    else
                    {
                        record.Action = 'S';
                        record.PeakPrice = signals[index].Top;
                    }
                    // Width drives this message's time, and that is also the time that appears in
                    // its log line.
                    record.SignalTime = signals[index].Width;
                    record.SignalRate = signals[index].Scale;
                    record.StatusLength = Convert.ToByte(EmbeddedStringTable.ReadString(0x388c).Length);
                    record.Status = EmbeddedStringTable.ReadString(0x388c).PadRight(20).ToCharArray();
                    record.StopLoss = signals[index].Right;
                    record.EntryStopLoss = signals[index].Bottom;
                    outputData.AddRange(ErrorLogger.ToBytes(header));
                    outputData.AddRange(ErrorLogger.ToBytes(record));
                    this.converter.SendWhenLoggedIn(outputData.ToArray());
                    time = this.BaseTime.AddSeconds((double) record.SignalTime);
                    string line = EmbeddedStringTable.ReadString(0x76f9) + DateTime.Now.ToString(EmbeddedStringTable.ReadString(0x76fe)) + EmbeddedStringTable.ReadString(0x7aac) + ((char) record.Exch) + EmbeddedStringTable.ReadString(0x7924) + record.Code + EmbeddedStringTable.ReadString(0x7924) + this.Groups[groupIndex].Trades[ninstance].strategyName + EmbeddedStringTable.ReadString(0x792b) + record.Action + EmbeddedStringTable.ReadString(0x7a4f) + record.StopLoss + EmbeddedStringTable.ReadString(0x7a6c) + record.PeakPrice + EmbeddedStringTable.ReadString(0x7b03) + record.SignalRate + EmbeddedStringTable.ReadString(0x7924) + new string(record.Status, 0, record.StatusLength) + EmbeddedStringTable.ReadString(0x7ae4) + time.ToString(EmbeddedStringTable.ReadString(0x76fe)) + EmbeddedStringTable.ReadString(0x7944) + this.GetStatusLabel(this.Groups[groupIndex].Series);
                    File.AppendAllText(this.logFilePath, line);
                    // The second message reuses the same record with Height and Rate and the
                    // signal's own label. Each kept signal therefore yields two sends and two log
                    // lines, the Width one first and the Height one second.
                    outputData.Clear();
                    if (signals[index].Kind == 0)
                    {
                        record.Action = 'B';
                        record.PeakPrice = signals[index].Left;
                    }
                    else
                    {
                        record.Action = 'S';
                        record.PeakPrice = signals[index].Top;
                    }
                    // Side and peak price are set again, the same way as for the first message,
                    // before Height overrides the time field.
                    record.SignalTime = signals[index].Height;
                    record.SignalRate = signals[index].Rate;
                    record.StatusLength = signals[index].Status;
                    record.Status = new string(signals[index].Label).PadRight(20).ToCharArray();
                    record.StopLoss = signals[index].Right;
                    record.EntryStopLoss = signals[index].Bottom;
                    outputData.AddRange(ErrorLogger.ToBytes(header));
                    outputData.AddRange(ErrorLogger.ToBytes(record));
                    this.converter.SendWhenLoggedIn(outputData.ToArray());
                    // The logged time now comes from Height, because SignalTime was just
                    // reassigned from it.
                    time = this.BaseTime.AddSeconds((double) record.SignalTime);
                    line = EmbeddedStringTable.ReadString(0x76f9) + DateTime.Now.ToString(EmbeddedStringTable.ReadString(0x76fe)) + EmbeddedStringTable.ReadString(0x7aac) + ((char) record.Exch) + EmbeddedStringTable.ReadString(0x7924) + record.Code + EmbeddedStringTable.ReadString(0x7924) + this.Groups[groupIndex].Trades[ninstance].strategyName + EmbeddedStringTable.ReadString(0x792b) + record.Action + EmbeddedStringTable.ReadString(0x7a4f) + record.StopLoss + EmbeddedStringTable.ReadString(0x7a6c) + record.PeakPrice + EmbeddedStringTable.ReadString(0x7b03) + record.SignalRate + EmbeddedStringTable.ReadString(0x7924) + new string(record.Status, 0, record.StatusLength) + EmbeddedStringTable.ReadString(0x7b18) + time.ToString(EmbeddedStringTable.ReadString(0x76fe)) + EmbeddedStringTable.ReadString(0x7944) + this.GetStatusLabel(this.Groups[groupIndex].Series);
                    File.AppendAllText(this.logFilePath, line);
                }
            }
        }
    }
}
