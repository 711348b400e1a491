/*
 * Feeds stored and live quote data into the strategy's trade groups and rescales quotes using
 * records from the converter. ProcessPendingGroups scans Groups and, for each unprocessed trade
 * the converter accepts, loads that trade's binary quote file through LoadRecords, hands it to
 * AppendRecords, marks the trade processed and restarts the scan by recursion. AppendTrades
 * extends a quote array with entries from a scrip record's trade and intraday charts.
 * ReloadRecords fills ReceivedPackets, which ApplyRateAdjustment then reads to scale one quote's
 * prices and volume. The methods share the converter, Groups, ReceivedPackets, ProgressValue,
 * ServerPort and BaseTime fields.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Runtime.InteropServices;

using WeifenLuo.WinFormsUI.Docking;

using ColorPickerUi;

namespace CalmeTra
{
    public partial class StrategyForm : DockContent
    {
        #region 재생
        /// <summary>
        /// For groups with Status 0 only the first trade is considered; other groups are walked
        /// trade by trade. After each successful load the method calls itself, so the scan restarts
        /// from the first group and skips trades already marked processed. It stops at the first
        /// trade that fails the checks, or when every trade is processed.
        /// </summary>
        private void ProcessPendingGroups()
        {
            converter.IsStreaming = true;

            bool b0 = false;
            bool b1;
            bool b3;
            bool b4 = false;
            RawQuote[] loaded;
            // If the text is not a number, TryParse leaves ProgressValue at 0, and that value is
            // passed to every ValidateOrder call below.
            int.TryParse(limitTextBox.Text, out ProgressValue);

            for (int i = 0; i < Groups.Length; i++)
            {
                if (Groups[i].Status == 0)
                {
                    if (Groups[i].Trades[0].Processed)
                        continue;
                    // b4 is only set in this branch, so trades in other groups reuse the value
                    // from the last Status-0 group seen, or false if none was seen yet.
                    if (AutoScrollCheck.Checked == true)
                        b4 = true;
                    else
                        b4 = false;
                    b3 = IsSymbolAvailable(Groups[i].Trades[0].Exchange, Groups[i].Trades[0].ProductCode);
                    b1 = ValidateOrder(Groups[i].Trades[0].Exchange, Groups[i].Trades[0].ProductCode, ProgressValue, b4);
                    // Both checks run before this test. A trade loads only when ValidateOrder
                    // succeeds and either the symbol is available or IsLoading is set.
                    if (b1 && (b3 || IsLoading))
                    {
                        loaded = LoadRecords(Groups[i].Trades[0].Exchange, Groups[i].Trades[0].ProductCode);
                        AppendRecords(i, 0, '7', loaded);
                        Groups[i].Trades[0].Processed = true;
                        ProcessPendingGroups();
                    }
                    // Returns whether or not the load happened. On success the recursive call has
                    // already handled everything after this trade.
                    return;
                }
                else
                {
                    for (int j = 0; j < Groups[i].Trades.Length; j++)
                    {
                        b1 = b3 = false;

                        if (Groups[i].Trades[j].Processed)
                            continue;

                        b3 = IsSymbolAvailable(Groups[i].Trades[j].Exchange, Groups[i].Trades[j].ProductCode);
                        b1 = ValidateOrder(Groups[i].Trades[j].Exchange, Groups[i].Trades[j].ProductCode, ProgressValue, b4);

                        if (b1 && (b3 || IsLoading))
                        {
                            loaded = LoadRecords(Groups[i].Trades[j].Exchange, Groups[i].Trades[j].ProductCode);
                            AppendRecords(i, j, '7', loaded);
                            Groups[i].Trades[j].Processed = true;
                            ProcessPendingGroups();
                        }
                        else
                        {
                            // b0 tells the outer loop to stop, so a failing trade blocks all later
                            // groups instead of being skipped.
                            b0 = true;
                            break;
                        }
                    }
                    if (b0)
                        return;
                }
            }
        }
        #endregion

        #region 함수정의부분
        private bool IsSymbolAvailable(char ida, int idb)
        {
            return converter.TrySendBookUpdate(ida, idb);       
        }

        private bool ValidateOrder(char ida, int idb, int idc, bool idd)
        {
            return converter.TryWriteHeader(ida, idb, idc, idd);
        }

        private RawQuote[] LoadRecords(char ida, int idb)
        {
            string pathname = ErrorLogger._FilePath(ida, idb);
            byte[] binSize;
            int qcnt;
            RawQuote[] qdata;

            // A missing file yields null, which ProcessPendingGroups passes on to AppendRecords
            // unchanged.
            if (!(File.Exists(pathname)))
                return null;

            FileStream fs = new FileStream(pathname, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.Read);

            binSize = new byte[Marshal.SizeOf(typeof(RawQuote))];
            // The record count is the file length divided by the struct size, so a trailing
            // partial record is ignored. For example, 100 bytes with 24-byte records gives 4
            // records, and 4 bytes are left unread.
            qcnt = (int)(fs.Length / binSize.Length);
            qdata = new RawQuote[qcnt];
            for(int i=0;i<qcnt;i++)
            {
                int k = fs.Read(binSize, 0, binSize.Length);
                qdata[i] = ErrorLogger.RawMemoryToStructure<RawQuote>(binSize);
            }
            fs.Close();
            return qdata;
        }

        /// <summary>
        /// Grows odq in place through ref. Flags and Mode act as the entry counts of TradeChart and
        /// IntradayChart. Returns false, leaving odq untouched, when Flags is zero or less.
        /// </summary>
        private bool AppendTrades(int idx1, int idx2, ref RawQuote[] odq)
        {
            // yi starts at the last existing index, so the first new entry lands at odq.Length.
            int yi = odq.Length - 1;
            int vtint, qtint, alloctot;
            long qqcnt = 0;
            vtint = Groups[idx1].Trades[idx2].ExchangeIndex;
            qtint = Groups[idx1].Trades[idx2].ScripIndex;
            if (converter.Exchanges[vtint].ScripRecords[qtint].Flags <= 0)
                return false;
            // Room is made for every chart entry and trimmed afterwards. For example, length 10
            // with Flags 3 and Mode 5 resizes to 19; if two entries are skipped, yi ends at 15 and
            // the array becomes 16 long.
            alloctot = odq.Length + converter.Exchanges[vtint].ScripRecords[qtint].Flags + converter.Exchanges[vtint].ScripRecords[qtint].Mode;
            Array.Resize(ref odq, alloctot + 1);
            // Trade chart entries are copied only when Flags equals StatusCode + 1. Otherwise only
            // intraday entries are added.
            if (converter.Exchanges[vtint].ScripRecords[qtint].Flags > 0 && converter.Exchanges[vtint].ScripRecords[qtint].Flags == converter.Exchanges[vtint].ScripRecords[qtint].StatusCode + 1)
            {
                for (int i = 0; i < converter.Exchanges[vtint].ScripRecords[qtint].Flags; i++)
                {
                    // DtTm % 86400 is the time of day in seconds, and entries earlier than
                    // ServerPort are skipped. For example, 08:00 gives 28800, which is dropped
                    // when ServerPort is 32400.
                    if (converter.Exchanges[vtint].ScripRecords[qtint].TradeChart[i].DtTm % 86400 < ServerPort)
                        continue;
                    yi++;
                    // A failing entry is logged and the loop goes on. yi was already advanced, so
                    // that slot keeps its default values.
                    try
                    {
                        odq[yi].Level = converter.Exchanges[vtint].ScripRecords[qtint].TradeChart[i].DtTm;
                        odq[yi].Open = converter.Exchanges[vtint].ScripRecords[qtint].TradeChart[i].Rate;
                        odq[yi].High = converter.Exchanges[vtint].ScripRecords[qtint].TradeChart[i].Rate;
                        odq[yi].Low = converter.Exchanges[vtint].ScripRecords[qtint].TradeChart[i].Rate;
                        odq[yi].Close = converter.Exchanges[vtint].ScripRecords[qtint].TradeChart[i].Rate;
                        odq[yi].Volume = (int)converter.Exchanges[vtint].ScripRecords[qtint].TradeChart[i].Qty;
                        // The summed trade quantities become the baseline that the first intraday
                        // volume is measured from.
                        qqcnt += converter.Exchanges[vtint].ScripRecords[qtint].TradeChart[i].Qty;
                    }
                    catch (Exception e1)
                    {
                        ErrorLogger.LogError(e1);
                    }
                }
            }
            for (int i = 0; i < converter.Exchanges[vtint].ScripRecords[qtint].Mode; i++)
            {
                if (converter.Exchanges[vtint].ScripRecords[qtint].IntradayChart[i].DtTm % 86400 < ServerPort)
                    continue;
                yi++;
                odq[yi].Level = converter.Exchanges[vtint].ScripRecords[qtint].IntradayChart[i].DtTm;
                odq[yi].Open = converter.Exchanges[vtint].ScripRecords[qtint].IntradayChart[i].Rate;
                odq[yi].High = converter.Exchanges[vtint].ScripRecords[qtint].IntradayChart[i].Rate;
                odq[yi].Low = converter.Exchanges[vtint].ScripRecords[qtint].IntradayChart[i].Rate;
                odq[yi].Close = converter.Exchanges[vtint].ScripRecords[qtint].IntradayChart[i].Rate;
                // Intraday Qty is treated as cumulative. With a trade total of 300 and intraday
                // Qty values 500 and 800, the volumes are 200 and 300.
                odq[yi].Volume = (int)((long)converter.Exchanges[vtint].ScripRecords[qtint].IntradayChart[i].Qty - qqcnt);
                qqcnt = converter.Exchanges[vtint].ScripRecords[qtint].IntradayChart[i].Qty;
            }
            Array.Resize(ref odq, yi + 1);
            return true;
        }
        private void ReloadRecords(char exchange, int productCode)
        {
            converter.FilterCorpActs(exchange, productCode);
            // The array is reset first so that no earlier entries remain when the filter returns
            // nothing.
            ReceivedPackets = new TickRecord[0];
            int bakdata_count = converter.FilteredCorpActs.Length;

            if (bakdata_count == 0)
            {
                return;
            }
            ReceivedPackets = new TickRecord[bakdata_count];

            for (int i = 0; i < bakdata_count; i++)
            {
                ReceivedPackets[i] = converter.FilteredCorpActs[i];
            }
        }

        /// <summary>
        /// Every packet dated after the quote's Level, except those with Side 'R', multiplies the
        /// prices and divides the volume, so several such packets compound.
        /// </summary>
        private void ApplyRateAdjustment(ref RawQuote qdata)
        {

            int count = ReceivedPackets.Length;//ReceivedPackets배열의 사이즈로

            if (count == 0)
            {
                return;
            }

            DateTime cdate;

            //C#에서 소수점 연산은 Truncate함수를 이용하여 구함
            float multi = 0;

            for (int i = 0; i < count; i++)
            {
                if (ReceivedPackets[i].Side == 'R')
                {
                    continue;
                }

                // Bid holds an OLE Automation date. It is converted to whole seconds since
                // BaseTime so it can be compared with Level.
                cdate = DateTime.FromOADate((double)ReceivedPackets[i].Bid);
                int now = Convert.ToInt32((cdate - BaseTime).TotalSeconds);
                if (qdata.Level >= now)
                {
                    continue;
                }
                else
                {

                    // 'B' uses Spread/(Spread+Depth), so Spread 1 and Depth 1 give 0.5. 'S' uses
                    // Spread/Depth, 'M' reduces to 1/Depth and 'D' takes Fraction. Any other side
                    // keeps the previous multi, which is 0 at the start.
                    if (ReceivedPackets[i].Side == 'B')
                    {
                        multi = (float)Convert.ToDecimal(ReceivedPackets[i].Spread) / (ReceivedPackets[i].Spread + ReceivedPackets[i].Depth);
                    }
                    else if (ReceivedPackets[i].Side == 'S')
                    {
                        multi = (float)Convert.ToDecimal(ReceivedPackets[i].Spread) / (ReceivedPackets[i].Depth);
                    }
                    else if (ReceivedPackets[i].Side == 'M')
                    {
                        multi = (float)Convert.ToDecimal(ReceivedPackets[i].Spread) / (ReceivedPackets[i].Spread * ReceivedPackets[i].Depth);
                    }
                    else if (ReceivedPackets[i].Side == 'D')
                    {
                        multi = ReceivedPackets[i].Fraction;
                    }

                    // When the text of multi matches string-table entry 10234, Fraction is used
                    // instead.
                    if (multi.ToString() == EmbeddedStringTable.ReadString(10234))
                    {
                        multi = ReceivedPackets[i].Fraction;
                    }

                    qdata.Open = qdata.Open * multi;
                    qdata.High = qdata.High * multi;
                    qdata.Low = qdata.Low * multi;
                    qdata.Close = qdata.Close * multi;
                    // Volume moves opposite to price. For example, volume 100 with multi 0.5
                    // becomes 200, and any fractional part is truncated.
                    qdata.Volume = Convert.ToInt32(Math.Truncate((double)(qdata.Volume / multi)));
                }
            }
        }
        #endregion
    }
}
