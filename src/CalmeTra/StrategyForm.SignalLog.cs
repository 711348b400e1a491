/*
 * Turns one strategy signal into a LanmeNixSignalRecord, appends a summary line to the log file,
 * and builds an alert message from a colon-separated template. The template comes from one of two
 * text boxes, picked by the record's label. It is written into the shared tokens, currentToken and
 * outputBuffer fields, and IsLoading2 records which template was used. The finished message, plus
 * a status text chosen from the group's Series value, goes to DownloadCatalog and then
 * SendReportEmail, after which outputBuffer is emptied.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using WeifenLuo.WinFormsUI.Docking;
using System.ComponentModel.Design;
using ColorPickerUi;


namespace CalmeTra
{
    public partial class StrategyForm : DockContent
    {

        /// <summary>
        /// groupIndex and tradeIndex must point at an existing group and trade, since both are
        /// indexed directly with no range check.
        /// </summary>
        void WriteTradeSignal(int groupIndex, int tradeIndex, byte signalKind, LongRecord record)
        {

            LanmeNixSignalRecord LanmeNixSignal = default(LanmeNixSignalRecord);
            LanmeNixSignal.Exch = (byte)Groups[groupIndex].Trades[tradeIndex].Exchange;
            LanmeNixSignal.Code = Groups[groupIndex].Trades[tradeIndex].ProductCode;

            // Kind 0 gives action 'B' with Left as the peak price; any other Kind gives 'S' with
            // Top.
            if (record.Kind == 0)
            {
                LanmeNixSignal.Action = 'B';
                LanmeNixSignal.PeakPrice = record.Left ;
            }
            else
            {
                LanmeNixSignal.Action = 'S';
                LanmeNixSignal.PeakPrice = record.Top ;
            }


            // signalKind picks which record fields fill time and rate; any value other than 0, 1
            // or 2 leaves both at their default of zero, and only case 2 sets Reserved1.
            switch (signalKind)
            {
                case 0: LanmeNixSignal.SignalTime = record.Width ;
                    LanmeNixSignal.SignalRate = record.Scale ;
                    break;
                case 1: LanmeNixSignal.SignalTime = record.Height;
                    LanmeNixSignal.SignalRate = record.Rate;
                    break;
                case 2: LanmeNixSignal.SignalTime = record.Width ;
                    LanmeNixSignal.SignalRate = record.Rate;
                    LanmeNixSignal.Reserved1 = 2;
                    break;
            }

            LanmeNixSignal.StatusLength = record.Status ;
            

            // PadRight only lengthens, so a label such as "AB" becomes "AB" plus 18 spaces, while
            // a label longer than 20 characters keeps its full length.
            LanmeNixSignal.Status = new string(record.Label).PadRight(20).ToCharArray();
            LanmeNixSignal.StopLoss = record.Right;
            LanmeNixSignal.EntryStopLoss = record.Bottom;

            System.IO.File.AppendAllText(this.logFilePath, DateTime.Now.ToString() + " " + ((char)LanmeNixSignal.Exch).ToString() + " " + LanmeNixSignal.Code.ToString() + " " + LanmeNixSignal.Action.ToString() + " " + LanmeNixSignal.SignalRate.ToString() + " " + signalKind.ToString() + " " + GetStatusLabel(Groups[groupIndex].Series));

            // The label is trimmed before the comparison, so padding around "00F" still selects
            // the AlertSymbolBox template.
            if (new string (record.Label ).Trim() == "00F")
                IsLoading2 = true ;
            else
                IsLoading2 = false ;

            if (IsLoading2)
            {
                // tokens is cleared before each refill so tokens from earlier calls are not
                // carried over; for example "Hi:&Code:&Rate" splits into "Hi", "&Code" and
                // "&Rate".
                tokens.Clear();
                tokens.AddRange(AlertSymbolBox.Text.Split(':'));

            }
            else
            {
                tokens.Clear();
                tokens.AddRange(AlertThresholdBox.Text.Split(':'));
            }

            outputBuffer += new string(record.Label) + "\n";

            for (int i = 0; i < tokens.Count ; i++)
            {

                // The check finds '&' anywhere in the token, but only the first character is
                // removed. So "&Code" becomes "Code", while "x&Code" becomes "&Code", matches no
                // case and appends nothing.
                if (tokens[i].ToString().Contains('&'))
                {
                    currentToken = tokens[i].ToString();
                    currentToken = currentToken.Remove(0, 1);

                    switch (currentToken)
                    {
                        case "Exch": outputBuffer += LanmeNixSignal.Exch.ToString() + "\n"; break;
                        case "Code": outputBuffer += LanmeNixSignal.Code.ToString() + "\n"; break;
                        case "Price": outputBuffer += Groups[groupIndex].Trades[tradeIndex].strategyName.ToString() + "\n"; break;
                        case "Ask1": outputBuffer += record.Kind.ToString() + "\n"; break;
                        case "SignalTime": outputBuffer += LanmeNixSignal.SignalTime.ToString() + "\n"; break;
                        case "SignalRate": outputBuffer += LanmeNixSignal.SignalRate.ToString() + "\n"; break;
                        case "DateTime": outputBuffer += LanmeNixSignal.SignalTime.ToString() + "\n"; break;
                        case "Rate": outputBuffer += LanmeNixSignal.SignalRate.ToString() + "\n"; break;
                        case "Status": outputBuffer += new string(LanmeNixSignal.Status) + "\n"; break;
                        case "StopLoss": outputBuffer += LanmeNixSignal.StopLoss.ToString() + "\n"; break;
                        // Appends one of three fixed texts for Series 63, 64 or 65, and nothing
                        // for any other value.
                        case "FeedStatus":
                            if (Groups[groupIndex].Series == 63)
                                outputBuffer += "没获取到有效的数据";
                            if (Groups[groupIndex].Series == 64)
                                outputBuffer += "上期所数据接收慢";
                            if (Groups[groupIndex].Series == 65)
                                outputBuffer += "交易所数据接收慢";
                            break;
                        default: break;
                    }
                }
                else
                {
                    outputBuffer += tokens[i].ToString() + "\n";
                }
            }


            // p uses the same Series mapping as the FeedStatus token and stays empty for any other
            // value.
            string p = "";

            if (Groups[groupIndex].Series == 63)
                p = "没获取到有效的数据";
            if (Groups[groupIndex].Series == 64)
                p = "上期所数据接收慢";
            if (Groups[groupIndex].Series == 65)
                p = "交易所数据接收慢";

            // Both calls receive the same buffer, and it is cleared only afterwards, so the next
            // signal starts from an empty message.
            DownloadCatalog(outputBuffer, p);
            SendReportEmail(outputBuffer, p);
            outputBuffer = "";
        }
    }
}
