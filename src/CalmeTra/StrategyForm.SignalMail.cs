/*
 * Turns an array of chart-record entries into trade signals for one trade of one group. Each
 * qualifying signal is logged to a file. Entries whose first Status characters are not exactly
 * "SWING FORM peakunder" also get a mail, built from a colon-separated template. A single
 * LanmeNixSignalRecord is reused across all entries: exchange and code are fixed from
 * Groups[pIndex].Trades[i], and the other fields are overwritten per entry. The mail text builds
 * up in the shared outputBuffer field and the template parts in the shared tokens field;
 * outputBuffer is emptied after each SendReportEmail call.
 */
using System;
using System.Collections.Generic;
using ColorPickerUi;
using WeifenLuo.WinFormsUI.Docking;

namespace CalmeTra
{
    public partial class StrategyForm : DockContent
    {
        /// <summary>
        /// An entry is skipped when its time field is before today's cutoff; the field is Width for
        /// the matching label and Height otherwise. The labelled branch only logs, while the other
        /// branch writes two log lines and sends one mail per qualifying entry.
        /// </summary>
        private void WriteTradeSignals2(int pIndex, int i, LongRecord[] tempDataRecord)
        {
            LanmeNixSignalRecord tempSignalRecord = new LanmeNixSignalRecord();
            tempSignalRecord.Exch = (byte)Groups[pIndex].Trades[i].Exchange;
            tempSignalRecord.Code = Groups[pIndex].Trades[i].ProductCode;
            DateTime tempDay = DateTime.Today;
            // This is the cutoff for today. Width and Height are later passed to
            // BaseTime.AddSeconds, so they hold seconds after BaseTime.
            long time = SecondsFromBase(tempDay);
            string Remarks;

            for (int j = 0; j < tempDataRecord.Length; j++)
            {
                // Only the first Status characters of Label count. A label "SWING FORM peakunder"
                // with Status 20 matches, while Status 10 gives "SWING FORM" and falls to the else
                // branch. A Status larger than Label's length makes the string constructor throw.
                Remarks = new string(tempDataRecord[j].Label, 0, tempDataRecord[j].Status);
                if (Remarks == "SWING FORM peakunder")
                {
                    // Matching entries use Width as their signal time; one dated before today's
                    // cutoff is ignored.
                    if (time <= tempDataRecord[j].Width)
                    {
                        // Kind 0 means a buy priced from Left; any other Kind is a sell priced
                        // from Top.
                        if (tempDataRecord[j].Kind == 0)
                        {
                            tempSignalRecord.Action = 'B';
                            tempSignalRecord.PeakPrice = tempDataRecord[j].Left;
                        }
                        else
                        {
                            tempSignalRecord.Action = 'S';
                            tempSignalRecord.PeakPrice = tempDataRecord[j].Top;
                        }

                        tempSignalRecord.SignalTime = tempDataRecord[j].Width;
                        tempSignalRecord.SignalRate = tempDataRecord[j].Scale;
                        tempSignalRecord.StatusLength = tempDataRecord[j].Status;
                        // PadRight only lengthens, so a Label longer than 20 characters is kept
                        // whole rather than cut to 20.
                        tempSignalRecord.Status = new string(tempDataRecord[j].Label).PadRight(20).ToCharArray();
                        tempSignalRecord.StopLoss = tempDataRecord[j].Right;
                        tempSignalRecord.EntryStopLoss = tempDataRecord[j].Bottom;
                        // The log line writes SignalRate under the PeakPrice key and turns
                        // SignalTime back into a date through BaseTime. Each call opens, appends
                        // to and closes the file.
                        System.IO.File.AppendAllText(logFilePath,
                        "TimeStamp:" + DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss") + ",SF=TG Peakunder Buy,"
                           + "Exch:" + (char)tempSignalRecord.Exch + ",Code:" + tempSignalRecord.Code + ",Type:" + tempSignalRecord.Action
                           + ",PeakPrice:" + tempSignalRecord.SignalRate + ",SignalTime:" + BaseTime.AddSeconds(tempSignalRecord.SignalTime).ToString()
                           + ",Command:" + GetStatusLabel(Groups[pIndex].Series));
                    }
                }
                else
                {
                    // Unmatched entries take Height as the cutoff test, even though the first
                    // logged signal takes its time from Width.
                    if (time <= tempDataRecord[j].Height)
                    {
                        if (tempDataRecord[j].Kind == 0)
                        {
                            tempSignalRecord.Action = 'B';
                            tempSignalRecord.PeakPrice = tempDataRecord[j].Left;
                        }
                        else
                        {
                            tempSignalRecord.Action = 'S';
                            tempSignalRecord.PeakPrice = tempDataRecord[j].Top;
                        }

                        // The first pass records the entry with Width and Scale under the fixed
                        // status text, whose 20 characters fill the padded field exactly.
                        tempSignalRecord.SignalTime = tempDataRecord[j].Width;
                        tempSignalRecord.SignalRate = tempDataRecord[j].Scale;
                        tempSignalRecord.StatusLength = Convert.ToByte("SWING FORM peakunder".Length);
                        tempSignalRecord.Status = "SWING FORM peakunder".PadRight(20).ToCharArray();
                        tempSignalRecord.StopLoss = tempDataRecord[j].Right;
                        tempSignalRecord.EntryStopLoss = tempDataRecord[j].Bottom;
                        System.IO.File.AppendAllText(logFilePath,
                        "TimeStamp:" + DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss") + ",SF=TG Peakunder Buy,"
                           + "Exch:" + (char)tempSignalRecord.Exch + ",Code:" + tempSignalRecord.Code + ",Type:" + tempSignalRecord.Action
                           + ",PeakPrice:" + tempSignalRecord.SignalRate + ",SignalTime:" + BaseTime.AddSeconds(tempSignalRecord.SignalTime).ToString()
                           + ",Command:" + GetStatusLabel(Groups[pIndex].Series));

                        // The second pass overwrites the same record with Height, Rate and the
                        // entry's own label. The mail below is built from these second-pass
                        // values.
                        if (tempDataRecord[j].Kind == 0)
                        {
                            tempSignalRecord.Action = 'B';
                            tempSignalRecord.PeakPrice = tempDataRecord[j].Left;
                        }
                        else
                        {
                            tempSignalRecord.Action = 'S';
                            tempSignalRecord.PeakPrice = tempDataRecord[j].Top;
                        }

                        tempSignalRecord.SignalTime = tempDataRecord[j].Height;
                        tempSignalRecord.SignalRate = tempDataRecord[j].Rate;
                        tempSignalRecord.StatusLength = tempDataRecord[j].Status;
                        tempSignalRecord.Status = new string(tempDataRecord[j].Label).PadRight(20).ToCharArray();
                        tempSignalRecord.StopLoss = tempDataRecord[j].Right;
                        tempSignalRecord.EntryStopLoss = tempDataRecord[j].Bottom;
                        System.IO.File.AppendAllText(logFilePath,
                        "TimeStamp:" + DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss") + ",SF=TG Peakunder Buy,"
                           + "Exch:" + (char)tempSignalRecord.Exch + ",Code:" + tempSignalRecord.Code + ",Type:" + tempSignalRecord.Action
                           + ",PeakPrice:" + tempSignalRecord.SignalRate + ",SignalTime:" + BaseTime.AddSeconds(tempSignalRecord.SignalTime).ToString()
                           + ",Command:" + GetStatusLabel(Groups[pIndex].Series));

                        // Trim compares the whole label, not only the first Status characters. The
                        // Status 10 example above therefore gives "SWING FORM peakunder" here and
                        // selects AlertSymbolBox; labels that differ after trimming select
                        // AlertThresholdBox.
                        string tmpStatus = new string(tempDataRecord[j].Label).Trim();
                        if (tmpStatus == "SWING FORM peakunder")
                            IsLoading2 = true;
                        else
                            IsLoading2 = false;

                        if (IsLoading2)
                        {
                            tokens.Clear();
                            tokens.AddRange(AlertSymbolBox.Text.Split(':'));
                        }
                        else
                        {
                            tokens.Clear();
                            tokens.AddRange(AlertThresholdBox.Text.Split(':'));
                        }

                        // Example: the template "BUY:&MT4Port1:&MT4Port9" splits into three tokens
                        // and yields "BUY:", then Exch, then ":", then the padded status, then
                        // ":".
                        for (int k = 0; k < tokens.Count; k++)
                        {
                            // Tokens containing '&' are placeholders. Their first character is
                            // dropped, so the '&' must lead the token, and names with no case
                            // below add nothing.
                            if (tokens[k].ToString().Contains("&"))
                            {
                                currentToken = tokens[k].ToString();
                                currentToken = currentToken.Remove(0, 1);

                                switch (currentToken)
                                {
                                    case "MT4Port1":
                                        // Exch is a byte, so it is written as its number, unlike
                                        // the log, which casts it to a char.
                                        outputBuffer = outputBuffer + tempSignalRecord.Exch + ":";
                                        break;

                                    case "MT4Port2":
                                        outputBuffer = outputBuffer + tempSignalRecord.Code + ":";
                                        break;

                                    case "MT4Port3":
                                        outputBuffer = outputBuffer + tempSignalRecord.Code + ":";
                                        break;

                                    case "MT4Port4":
                                        // Reads Kind from the trade's Signals list at index
                                        // pIndex, the group index.
                                        outputBuffer = outputBuffer + Groups[pIndex].Trades[i].Signals[pIndex].Kind + ":";
                                        break;

                                    case "MT4Port5":
                                        outputBuffer = outputBuffer + tempSignalRecord.SignalTime + ":";
                                        break;

                                    case "MT4Port6":
                                        outputBuffer = outputBuffer + tempSignalRecord.SignalRate + ":";
                                        break;

                                    case "MT4Port7":
                                        outputBuffer = outputBuffer + tempSignalRecord.SignalTime + ":";
                                        break;

                                    case "MT4Port8":
                                        outputBuffer = outputBuffer + tempSignalRecord.SignalRate + ":";
                                        break;

                                    case "MT4Port9":
                                        outputBuffer = outputBuffer + new string(tempSignalRecord.Status) + ":";
                                        break;

                                    case "MT4Port10":
                                        outputBuffer = outputBuffer + tempSignalRecord.StopLoss + ":";
                                        break;

                                    case "MT4Port11":
                                        // Only Series 0x3f, 0x40 and 0x41 add text; any other
                                        // series adds nothing for this placeholder.
                                        if (Groups[pIndex].Series == 0x3f)
                                            outputBuffer += "0x3f:";

                                        if (Groups[pIndex].Series == 0x40)
                                            outputBuffer += "0x40:";

                                        if (Groups[pIndex].Series == 0x41)
                                            outputBuffer += "0x41:";
                                        break;
                                }
                            }
                            else
                                outputBuffer = outputBuffer + tokens[k].ToString() + ":";
                        }

                        // strLPort is the same series text, passed separately to SendReportEmail;
                        // it stays empty for any other series.
                        string strLPort = "";
                        if (Groups[pIndex].Series == 0x3f)
                            strLPort = "0x3f:";
                        if (Groups[pIndex].Series == 0x40)
                            strLPort = "0x40:";
                        if (Groups[pIndex].Series == 0x41)
                            strLPort = "0x41:";

                        SendReportEmail(outputBuffer, strLPort);
                        // Clearing here keeps the next entry's mail from carrying this entry's
                        // text.
                        outputBuffer = "";
                    }
                }
            }
        }
    }
}
