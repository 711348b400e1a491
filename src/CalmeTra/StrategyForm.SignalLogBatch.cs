/*
 * Turns one strategy group's kline signal records into tab-separated lines appended to the file at
 * logFilePath. For records that carry a status, it also builds an alert string that goes to
 * DownloadCatalog. The exchange and product code are read once, then each record in turn is kept
 * or skipped by comparing one of its time fields with a cutoff computed for today's midnight. A
 * record with an empty status writes one log line; a record with a status writes two lines and
 * then fills a template into the alert. State is shared with the form through tokens,
 * currentToken, IsLoading2 and outputBuffer.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Linq;
using System.IO;
using WeifenLuo.WinFormsUI.Docking;
using ColorPickerUi;
namespace CalmeTra
{
    public partial class StrategyForm : DockContent
    {
        /// <summary>
        /// signalNum must be a valid index into Groups and KLineCount into that group's Trades, or
        /// indexing throws before any record is read. An empty klineData writes nothing. The single
        /// formatData record is reused for every record, and each branch overwrites the fields it
        /// logs.
        /// </summary>
        private void AppendSignalLog(int signalNum, int KLineCount, LongRecord[] klineData)
        {
            // Exch and Code are set only here, so every log line and alert in the batch carries
            // the same exchange and product code.
            LanmeNixSignalRecord formatData = new LanmeNixSignalRecord
            {
                Exch = (byte)Groups[signalNum].Trades[KLineCount].Exchange,
                Code = Groups[signalNum].Trades[KLineCount].ProductCode
            };
            DateTime now = DateTime.Today;

            // Computed once from DateTime.Today, so every record is compared with the same cutoff
            // for local midnight, not with the current clock time.
            int nowtime = SecondsFromBase(now);
            string Status;
            for (int i = 0; i < klineData.Length; i++)
            {
                // Takes the first Status characters of Label. A Status of 0 gives an empty string
                // and picks the first branch; a Status larger than Label's length makes the string
                // constructor throw ArgumentOutOfRangeException.
                Status = new string(klineData[i].Label, 0, klineData[i].Status);         //判定是否為空字元
                if (Status == "")
                {
                    // A record whose Width is below the cutoff is skipped without any output.
                    if (nowtime <= klineData[i].Width)               //判定是否為夜盤
                    {
                        // Kind 0 gives a buy with Left as the peak price; any other Kind gives a
                        // sell with Top.
                        if (klineData[i].Kind == 0)
                        {
                            formatData.Action = 'B';                        //策略類別
                            formatData.PeakPrice = klineData[i].Left;   //尖刺價
                        }
                        else
                        {
                            formatData.Action = 'S';                        //策略類別
                            formatData.PeakPrice = klineData[i].Top;   //尖刺價
                        }

                        formatData.SignalTime = klineData[i].Width;      //訊號時間
                        formatData.SignalRate = klineData[i].Scale;  //訊號價位
                        formatData.StatusLength = klineData[i].Status;//狀態長度              
                        // PadRight(20) only pads, so a Label longer than 20 characters is kept
                        // whole.
                        formatData.Status = new string(klineData[i].Label).PadRight(20).ToCharArray();     //訊號狀態
                        formatData.StopLoss = klineData[i].Right;          //訊號停損
                        formatData.EntryStopLoss = klineData[i].Bottom;//訊號停損出場

                        // Each line starts with CRLF, so a new file begins with an empty line and
                        // the file never ends with a newline. The format string contains a real
                        // tab, so date and time fall into separate columns. The signal time is
                        // turned back into a DateTime by adding it to BaseTime as seconds.
                        File.AppendAllText(logFilePath, "\r\n" +
                                                                                                   DateTime.Now.ToString("yyyy/MM/dd\tHH:mm") + "\t" +
                                                                                                   (char)formatData.Exch + "\t" +
                                                                                                   formatData.Code + "\t" +
                                                                                                   formatData.Action + "\t" +
                                                                                                   formatData.SignalRate + "\t" +
                                                                                                   BaseTime.AddSeconds(formatData.SignalTime) + "\t" +
                                                                                                   GetStatusLabel(Groups[signalNum].Series));
                    }
                }
                else
                {
                    // A record that has a status is gated on Height instead of Width, so its first
                    // line is still written when Width falls before the cutoff.
                    if (nowtime <= klineData[i].Height)
                    {
                        if (klineData[i].Kind == 0)
                        {
                            formatData.Action = 'B';                        //策略類別
                            formatData.PeakPrice = klineData[i].Left;   //尖刺價
                        }
                        else
                        {
                            formatData.Action = 'S';                        //策略類別
                            formatData.PeakPrice = klineData[i].Top;   //尖刺價
                        }

                        // The first of the two lines uses Width and Scale with a blank status,
                        // even though the record has one.
                        formatData.SignalTime = klineData[i].Width;      //訊號時間
                        formatData.SignalRate = klineData[i].Scale;  //訊號價位
                        // Evaluates to 0, which matches the 20 spaces stored as Status below.
                        formatData.StatusLength = Convert.ToByte("".Length);//狀態長度
                        formatData.Status = "".PadRight(20).ToCharArray();     //訊號狀態
                        formatData.StopLoss = klineData[i].Right;          //訊號停損
                        formatData.EntryStopLoss = klineData[i].Bottom;//訊號停損出場

                        File.AppendAllText(logFilePath, "\r\n" +
                                                                                                   DateTime.Now.ToString("yyyy/MM/dd\tHH:mm") + "\t" +
                                                                                                   (char)formatData.Exch + "\t" +
                                                                                                   formatData.Code + "\t" +
                                                                                                   formatData.Action + "\t" +
                                                                                                   formatData.SignalRate + "\t" +
                                                                                                   BaseTime.AddSeconds(formatData.SignalTime) + "\t" +
                                                                                                   GetStatusLabel(Groups[signalNum].Series));
                        // Action still holds the B or S chosen above for this record, so the peak
                        // price follows that choice. Only the time, rate and status change for the
                        // second line.
                        if (formatData.Action == 'B')
                        {
                            formatData.PeakPrice = klineData[i].Left;   //尖刺價
                            formatData.SignalTime = klineData[i].Height;      //訊號時間
                            formatData.SignalRate = klineData[i].Rate;  //訊號價位
                            formatData.StatusLength = klineData[i].Status;//狀態長度              
                            formatData.Status = new string(klineData[i].Label).PadRight(20).ToCharArray();     //訊號狀態
                            formatData.StopLoss = klineData[i].Right;          //訊號停損
                            formatData.EntryStopLoss = klineData[i].Bottom;//訊號停損出場
                        }
                        else
                        {
                            formatData.PeakPrice = klineData[i].Top;   //尖刺價
                            formatData.SignalTime = klineData[i].Height;      //訊號時間
                            formatData.SignalRate = klineData[i].Rate;  //訊號價位
                            formatData.StatusLength = klineData[i].Status;//狀態長度              
                            formatData.Status = new string(klineData[i].Label).PadRight(20).ToCharArray();     //訊號狀態
                            formatData.StopLoss = klineData[i].Right;          //訊號停損
                            formatData.EntryStopLoss = klineData[i].Bottom;//訊號停損出場
                        }

                        // The second line for the same record, now with Height as the time, Rate
                        // as the price and the real Label as status.
                        File.AppendAllText(logFilePath, "\r\n" +
                                                                                                   DateTime.Now.ToString("yyyy/MM/dd\tHH:mm") + "\t" +
                                                                                                   (char)formatData.Exch + "\t" +
                                                                                                   formatData.Code + "\t" +
                                                                                                   formatData.Action + "\t" +
                                                                                                   formatData.SignalRate + "\t" +
                                                                                                   BaseTime.AddSeconds(formatData.SignalTime) + "\t" +
                                                                                                   GetStatusLabel(Groups[signalNum].Series));
                        // Status is nonzero here, but Label can still be all whitespace; Trim
                        // decides which template box feeds the alert. IsLoading2 is a form field,
                        // so its value stays set after this call.
                        if (new string(klineData[i].Label).Trim() == "")
                            IsLoading2 = true;
                        else
                            IsLoading2 = false;
                        if (IsLoading2)
                        {
                            // Clearing first keeps the previous record's template out of this one.
                            // Split on ':' keeps empty segments, so a template such as Buy::X
                            // yields an empty token that still adds a bare A.
                            tokens.Clear();
                            tokens.AddRange(AlertSymbolBox.Text.Split(':'));
                        }
                        else
                        {
                            tokens.Clear();
                            tokens.AddRange(AlertThresholdBox.Text.Split(':'));
                        }

                        // A plain token is copied with A appended; a token holding & becomes a
                        // field value plus A. For example, the template
                        // Buy:&StrategyCommodityCode:&StrategyHaveSignal with Series 63 yields
                        // BuyA, then the code followed by A, then Open.
                        for (int k = 0; k < tokens.Count; k++)
                        {
                            if (tokens[k].ToString().Contains('&') == true)
                            {
                                currentToken = tokens[k].ToString();
                                // Only the first character is removed, so a placeholder matches
                                // only when & leads the token. A token with & elsewhere reaches
                                // the switch unmatched and adds nothing.
                                currentToken = currentToken.Remove(0, 1);
                                switch (currentToken)
                                {
                                    case "StrategyExchCode":
                                        // Exch is a byte, so here it appears as a number; for
                                        // example 65 becomes 65A, while the log line writes it as
                                        // the character A.
                                        outputBuffer += (formatData.Exch + "A");
                                        break;
                                    case "StrategyCommodityCode":
                                        outputBuffer += (formatData.Code + "A");
                                        break;
                                    case "StrategyHighorLow":
                                        outputBuffer += (Groups[signalNum].Trades[KLineCount].Signals[signalNum].Kind + "A");
                                        break;
                                    case "StrategyExchTime":
                                        outputBuffer += (formatData.SignalTime + "A");
                                        break;
                                    case "StrategyStopLoss":
                                        outputBuffer += (formatData.SignalRate + "A");
                                        break;
                                    case "StrategyEntryTime":
                                        outputBuffer += (formatData.SignalTime + "A");
                                        break;
                                    case "StrategyEntryStopLoss":
                                        outputBuffer += (formatData.SignalRate + "A");
                                        break;
                                    case "StrategyStatus":
                                        // This is the padded Label from the second line, so it
                                        // keeps any trailing spaces up to 20 characters.
                                        outputBuffer += (new string(formatData.Status) + "A");
                                        break;
                                    case "StrategyEveryTimeLoss":
                                        outputBuffer += (formatData.StopLoss + "A");
                                        break;
                                    // No A separator follows this value, and nothing is added when
                                    // Series is outside 63 to 65.
                                    case "StrategyHaveSignal":
                                        if (Groups[signalNum].Series == 63)
                                            outputBuffer += "Open";
                                        if (Groups[signalNum].Series == 64)
                                            outputBuffer += "End";
                                        if (Groups[signalNum].Series == 65)
                                            outputBuffer += "BothEnd";
                                        break;
                                }

                            }
                            else
                                outputBuffer += (tokens[k].ToString() + "A");
                        }
                        // Stays empty when Series is not 63, 64 or 65, so DownloadCatalog then
                        // receives an empty kind.
                        string strategyKind = "";
                        if (Groups[signalNum].Series == 63)
                            strategyKind = "Open";
                        if (Groups[signalNum].Series == 64)
                            strategyKind = "End";
                        if (Groups[signalNum].Series == 65)
                            strategyKind = "BothEnd";
                        // outputBuffer is a field and is cleared only after this call, so any text
                        // already in it before the loop is sent along with this record's alert.
                        DownloadCatalog(outputBuffer, strategyKind);
                        // Reset so the next record that has a status starts a fresh alert.
                        outputBuffer = "";
                    }
                }
            }
        }
    }
}
