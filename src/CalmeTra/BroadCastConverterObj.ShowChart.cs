/*
 * Sends fixed-layout request records over the primary data-feed link and keeps per-exchange
 * bookkeeping that decides whether a request is needed at all. Each request is a struct whose
 * header holds a one-character message type and a payload length equal to the record size minus
 * the header size; ErrorLogger.ToBytes serializes it and DataFeed.SendPrimary sends it.
 * Subscription calls track codes in each exchange's SelectedIndexes array, and chart calls track
 * one outstanding chart request per exchange through PendingIndex and RetryCount. The
 * parameterless chart entry point subscribes the picked code before opening its chart, and the
 * TNewExchangesMO overloads map their argument to an exchange character and then follow the same
 * steps.
 */
#region Using directives

using System;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;
using nsoftware.IPWorks;
using ColorPickerUi;

#endregion

namespace CalmeTra
{
    public partial class BroadCastConverterObj
    {
        /// <summary>
        /// Switches the feed to UDP listening on Port. The output delegate is stored and
        /// compressedBuffer is reset before ListenUdp registers ProcessExchangeStatusPacket, so
        /// both are in place before any packet can be handled; isMulticast is set only after
        /// listening has been requested.
        /// </summary>
        public void UdpConnectToIQS(int Port, DataOutDelegate DOutMcast, string TcpIP, int TcpPort, IClientInfoToIQSRecord LoginReq)
        {
            this.DataOutHandler = DOutMcast;
            compressedBuffer.Reset();

            DataFeed.ListenUdp(Port, ProcessExchangeStatusPacket);

            isMulticast = true;

        }
        /// <summary>
        /// Adds Code to, or removes it from, the exchange's selected list and reports the change to
        /// the feed with a 'D' record. Nothing is changed or sent when the primary link is down,
        /// when adding a code already listed, or when removing a code that is not listed. Any
        /// exception is logged and not rethrown.
        /// </summary>
        public void SendScripCodeToIQSIfSelective(char Exch, int Code, bool AddToList)
        {
            CharHeaderRecord ent = new CharHeaderRecord();

            try
            {
                if (DataFeed.IsPrimaryLinked)
                {
                    // The exchange index chosen here selects the Exchanges entry whose
                    // SelectedIndexes and RecordType are used for the rest of the call.
                    int iExchange = ErrorLogger.GetExchangeIndex(Exch, Code);

                    int compCodeindex = -1;

                    // Only the first PendingSequence slots count as the list; this finds the slot
                    // already holding Code, or leaves -1.
                    for (int i = 0; i < Exchanges[iExchange].PendingSequence; i++)
                    {
                        if (Exchanges[iExchange].SelectedIndexes[i] == Code)
                        {
                            compCodeindex = i;
                            break;
                        }
                    }

                    // These two early returns make repeated adds or removes of the same code send
                    // nothing, so the feed sees each change once.
                    if (compCodeindex != -1 && AddToList) // If already in the list, return
                    {
                        return;
                    }
                    else if (compCodeindex == -1 && !AddToList) // If not in the list, return
                    {
                        return;
                    }

                    if (AddToList)
                    {

                        // A slot holding 0 is free, so removed codes leave gaps that later adds
                        // reuse before the array grows. Example: with PendingSequence 3 and slots
                        // [101, 0, 205], adding 300 gives [101, 300, 205].
                        compCodeindex = -1;

                        for (int i = 0; i < Exchanges[iExchange].PendingSequence; i++)
                        {
                            if (Exchanges[iExchange].SelectedIndexes[i] == 0)
                            {
                                compCodeindex = i;
                                break;
                            }
                        }

                        // No free slot: the array grows by one and PendingSequence rises to match.
                        // Example: with slots [101, 300, 205], adding 400 resizes to four slots,
                        // writes slot 3 and sets PendingSequence to 4.
                        if (compCodeindex == -1)
                        {
                            Array.Resize(ref Exchanges[iExchange].SelectedIndexes, Exchanges[iExchange].PendingSequence + 1);
                            compCodeindex = Exchanges[iExchange].PendingSequence;
                            Exchanges[iExchange].PendingSequence++;
                        }

                        Exchanges[iExchange].SelectedIndexes[compCodeindex] = Code;
                    }

                    if (!AddToList)
                    {
                        // Removal only zeroes the slot found above; the array length and
                        // PendingSequence stay the same.
                        Exchanges[iExchange].SelectedIndexes[compCodeindex] = 0;
                    }

                    ent.Header.MsgType = 'D';
                    // MsgLen counts only the bytes after the header. Convert.ToUInt16 throws
                    // OverflowException above 65535, which the catch below would log.
                    ent.Header.MsgLen = Convert.ToUInt16(Marshal.SizeOf(typeof(CharHeaderRecord)) - Marshal.SizeOf(typeof(THeaderRecord)));
                    ent.Exchange = Exch;
                    ent.Series = Exchanges[iExchange].RecordType;
                    ent.Code = Code;
                    // Status tells the feed whether this record adds the code (1) or removes it
                    // (0).
                    if (AddToList) ent.Status = 1;
                    else ent.Status = 0;
                    // The local list has already been updated, so a send that throws leaves the
                    // list changed and is only logged.
                    DataFeed.SendPrimary(ErrorLogger.ToBytes(ent));
                }
            }
            catch (Exception ex)
            {
                ErrorLogger.LogError(ex);
            }
        }
        /// <summary>
        /// Same list upkeep and 'D' record as the char overload, after mapping Exch_Mo to its
        /// exchange character.
        /// </summary>
        public void SendScripCodeToIQSIfSelective(TNewExchangesMO Exch_Mo, int Code, bool AddToList)
        {
            CharHeaderRecord ent = new CharHeaderRecord();

            try
            {
                if (DataFeed.IsPrimaryLinked)
                {
                    int iExchange, compCodeindex;

                    // The mapped character is used both to find the exchange index and as the
                    // Exchange field of the record sent.
                    char Exch = ErrorLogger.GetExchCodeFromMo(Exch_Mo);

                    iExchange = ErrorLogger.GetExchangeIndex(Exch, Code);

                    compCodeindex = -1;

                    for (int i = 0; i < Exchanges[iExchange].PendingSequence; i++)
                    {
                        if (Exchanges[iExchange].SelectedIndexes[i] == Code)
                        {
                            compCodeindex = i;
                            break;
                        }
                    }

                    if (compCodeindex != -1 && AddToList) // If already in the list, return
                    {
                        return;
                    }
                    else if (compCodeindex == -1 && !AddToList) // If already not in the list, return
                    {
                        return;
                    }

                    if (AddToList)
                    {
                        compCodeindex = -1;

                        for (int i = 0; i < Exchanges[iExchange].PendingSequence; i++)
                        {
                            if (Exchanges[iExchange].SelectedIndexes[i] == 0)
                            {
                                compCodeindex = i;
                                break;
                            }
                        }

                        if (compCodeindex == -1)
                        {
                            Array.Resize(ref Exchanges[iExchange].SelectedIndexes, Exchanges[iExchange].PendingSequence + 1);
                            compCodeindex = Exchanges[iExchange].PendingSequence;
                            Exchanges[iExchange].PendingSequence++;
                        }

                        Exchanges[iExchange].SelectedIndexes[compCodeindex] = Code;
                    }

                    if (!AddToList)
                    {
                        Exchanges[iExchange].SelectedIndexes[compCodeindex] = 0;
                    }


                    ent.Header.MsgType = 'D';

                    ent.Header.MsgLen = Convert.ToUInt16(Marshal.SizeOf(typeof(CharHeaderRecord)) - Marshal.SizeOf(typeof(THeaderRecord)));

                    ent.Exchange = Exch;

                    ent.Series = Exchanges[iExchange].RecordType;

                    ent.Code = Code;

                    if (AddToList) ent.Status = 1;
                    else ent.Status = 0;

                    DataFeed.SendPrimary(ErrorLogger.ToBytes(ent));
                    
                }
            }
            catch (Exception ex)
            {
                ErrorLogger.LogError(ex);
            }
        }
        /// <summary>
        /// Opens a chart for Code after making sure its data is requested. It first settles any
        /// chart request still outstanding on the exchange, then sends an 'r' record when the scrip
        /// has no data yet, or an 'R' record when newer intraday data is wanted, and finally calls
        /// PlaceChartWindow. Unknown codes and rejected repeat requests return without placing a
        /// window.
        /// </summary>
        public void ShowChartFor(char Exch, int Code, string Name, char ChartPeriod, int Tag)
        {
            // Tag =-2 Means asked to open new chart
            // Tag =-1 Means asked to open existing chart

            ExtendedHeader q2 = new ExtendedHeader();
            HeaderedStatusRecord ch = new HeaderedStatusRecord();

            int exchInd = ErrorLogger.GetExchangeIndex(Exch, Code);

            // A negative index means the scrip is not in this exchange's ScripRecords, and the
            // early return below leaves all state unchanged.
            int CodeInd = Exchanges[exchInd].FindScripIndex(Code);

            int j;

            if (CodeInd >= 0)
            {
            }
            else
            {
                return;
            }

            // PendingIndex holds the scrip whose chart request is still outstanding. A repeat call
            // while that record has Flags >= 0 and StatusCode >= -1 is rejected once and counted
            // in RetryCount; the next call finds RetryCount > 0 and clears the stale entry.
            // Example: a request sets PendingIndex 5; a second call returns with RetryCount 1; a
            // third call resets record 5 and goes on. If none of the three conditions holds, the
            // pending state is kept and the call goes on.
            if (Exchanges[exchInd].PendingIndex > -1)
            {
                if (Exchanges[exchInd].RetryCount > 0)
                {
                    Exchanges[exchInd].ScripRecords[Exchanges[exchInd].PendingIndex].TradeChart = null;
                    Exchanges[exchInd].ScripRecords[Exchanges[exchInd].PendingIndex].Flags = -1;
                    Exchanges[exchInd].ScripRecords[Exchanges[exchInd].PendingIndex].StatusCode = -1;
                    Exchanges[exchInd].PendingIndex = -1;
                    Exchanges[exchInd].RetryCount = 0;
                }
                else if (Exchanges[exchInd].ScripRecords[Exchanges[exchInd].PendingIndex].StatusCode == -1
                    && Exchanges[exchInd].ScripRecords[Exchanges[exchInd].PendingIndex].Flags == -1)
                {
                    // Reached when the pending record still has StatusCode and Flags at -1; it
                    // gets the same reset as the retry branch above, so a new request can proceed.
                    Exchanges[exchInd].ScripRecords[Exchanges[exchInd].PendingIndex].TradeChart = null;
                    Exchanges[exchInd].ScripRecords[Exchanges[exchInd].PendingIndex].Flags = -1;
                    Exchanges[exchInd].ScripRecords[Exchanges[exchInd].PendingIndex].StatusCode = -1;
                    Exchanges[exchInd].PendingIndex = -1;
                    Exchanges[exchInd].RetryCount = 0;
                }
                else if(Exchanges[exchInd].ScripRecords[Exchanges[exchInd].PendingIndex].StatusCode >= -1
                            && Exchanges[exchInd].ScripRecords[Exchanges[exchInd].PendingIndex].Flags >= 0)
                {
                    Exchanges[exchInd].RetryCount++;
                    return; // Already one graph window has been opened and a request of another chart window is not possible
                }
            }

            // Flags of -1 means no data for this scrip yet, so an 'r' request is built for it.
            if (Exchanges[exchInd].ScripRecords[CodeInd].Flags == -1) // not available for this code
            {
                int tm = Exchanges[exchInd].PendingCount;
                // Count starts as the exchange's PendingCount; when Mode is not -1 the DtTm of the
                // first IntradayChart entry is sent instead.
                if (Exchanges[exchInd].ScripRecords[CodeInd].Mode != -1) tm = Exchanges[exchInd].ScripRecords[CodeInd].IntradayChart[0].DtTm;
                ch.Header.MsgType = 'r';
                ch.Header.MsgLen = (ushort)(Marshal.SizeOf(typeof(HeaderedStatusRecord)) - Marshal.SizeOf(typeof(THeaderRecord)));
                ch.Exchange = Exch; 
                ch.Count = tm;
                ch.Code = Code;

                if (DataFeed.IsPrimaryLinked) DataFeed.SendPrimary(ErrorLogger.ToBytes(ch));
                // PendingIndex and RetryCount are set even when the link is down and nothing was
                // sent; the block at the top then treats this scrip as outstanding on the next
                // call.
                Exchanges[exchInd].PendingIndex = CodeInd;
                Exchanges[exchInd].RetryCount = 0;

            }
            else
            {
                // Data is already present: an 'R' request is sent only when Hour is nonzero and
                // Rank is 0.
                if (Exchanges[exchInd].ScripRecords[CodeInd].Hour != 0 && Exchanges[exchInd].ScripRecords[CodeInd].Rank == 0)
                {
                    q2.Header.MsgType = 'R';
                    q2.Header.MsgLen = (ushort)(Marshal.SizeOf(typeof(ExtendedHeader)) - Marshal.SizeOf(typeof(THeaderRecord)));
                    q2.Code = Exch;
                    q2.Length = Exchanges[exchInd].ScripRecords[CodeInd].Hour;
                    // Scans IntradayChart entries 0 through Mode inclusive and takes the first Qty
                    // greater than Hour as Checksum. Example: Hour 930 with Qty values 900, 915,
                    // 945 gives Checksum 945.
                    for (j = 0; j <= Exchanges[exchInd].ScripRecords[CodeInd].Mode; j++)
                    {
                        if (q2.Length < Exchanges[exchInd].ScripRecords[CodeInd].IntradayChart[j].Qty)
                        {
                            q2.Checksum = (int)Exchanges[exchInd].ScripRecords[CodeInd].IntradayChart[j].Qty;
                            break;
                        }
                    }
                    q2.Offset = Code;
                    Exchanges[exchInd].ScripRecords[CodeInd].Rank = 0;

                    // Checksum keeps its default 0 when no entry exceeds Hour, so no 'R' record is
                    // sent in that case. This overload does not check IsPrimaryLinked before
                    // sending here.
                    if (q2.Checksum > 0) DataFeed.SendPrimary(ErrorLogger.ToBytes(q2));
                }
            }

            // Reached whenever no early return was taken, whether or not a request was sent.
            PlaceChartWindow(Exch, Code, Name, ChartPeriod, Tag, exchInd, CodeInd, this);
        }
        /// <summary>
        /// Same steps as the char overload after mapping Exch_Mo to its exchange character; unlike
        /// that overload, the 'R' send here also checks IsPrimaryLinked.
        /// </summary>
        public void ShowChartFor(TNewExchangesMO Exch_Mo, int Code, string Name, char ChartPeriod, int Tag)
        {
            // Tag =-2 Means asked to open new chart
            // Tag =-1 Means asked to open existing chart

            ExtendedHeader q2 = new ExtendedHeader();
            HeaderedStatusRecord ch = new HeaderedStatusRecord();

            // Every Exch used below, including the Exchange and Code fields of the records sent,
            // is this mapped character.
            char Exch = ErrorLogger.GetExchCodeFromMo(Exch_Mo);

            int exchInd = ErrorLogger.GetExchangeIndex(Exch, Code);

            int CodeInd = Exchanges[exchInd].FindScripIndex(Code);

            int j;

            if (CodeInd >= 0)
            {
            }
            else
            {
                return;
            }

            if (Exchanges[exchInd].PendingIndex > -1)
            {
                if (Exchanges[exchInd].RetryCount > 0)
                {
                    Exchanges[exchInd].ScripRecords[Exchanges[exchInd].PendingIndex].TradeChart = null;
                    Exchanges[exchInd].ScripRecords[Exchanges[exchInd].PendingIndex].Flags = -1;
                    Exchanges[exchInd].ScripRecords[Exchanges[exchInd].PendingIndex].StatusCode = -1;
                    Exchanges[exchInd].PendingIndex = -1;
                    Exchanges[exchInd].RetryCount = 0;
                }
                else if (Exchanges[exchInd].ScripRecords[Exchanges[exchInd].PendingIndex].StatusCode == -1
                    && Exchanges[exchInd].ScripRecords[Exchanges[exchInd].PendingIndex].Flags == -1)
                {
                    Exchanges[exchInd].ScripRecords[Exchanges[exchInd].PendingIndex].TradeChart = null;
                    Exchanges[exchInd].ScripRecords[Exchanges[exchInd].PendingIndex].Flags = -1;
                    Exchanges[exchInd].ScripRecords[Exchanges[exchInd].PendingIndex].StatusCode = -1;
                    Exchanges[exchInd].PendingIndex = -1;
                    Exchanges[exchInd].RetryCount = 0;
                }
                else if (Exchanges[exchInd].ScripRecords[Exchanges[exchInd].PendingIndex].StatusCode >= -1
                            && Exchanges[exchInd].ScripRecords[Exchanges[exchInd].PendingIndex].Flags >= 0)
                {
                    Exchanges[exchInd].RetryCount++;
                    return; // Already one graph window has been opened and a request of another chart window is not possible
                }
            }

            if (Exchanges[exchInd].ScripRecords[CodeInd].Flags == -1) // not available for this code
            {
                int tm = Exchanges[exchInd].PendingCount;
                if (Exchanges[exchInd].ScripRecords[CodeInd].Mode != -1) tm = Exchanges[exchInd].ScripRecords[CodeInd].IntradayChart[0].DtTm;
                ch.Header.MsgType = 'r';
                ch.Header.MsgLen = (ushort)(Marshal.SizeOf(typeof(HeaderedStatusRecord)) - Marshal.SizeOf(typeof(THeaderRecord)));
                ch.Exchange = Exch;
                ch.Count = tm;
                ch.Code = Code;

                if (DataFeed.IsPrimaryLinked) DataFeed.SendPrimary(ErrorLogger.ToBytes(ch));
                Exchanges[exchInd].PendingIndex = CodeInd;
                Exchanges[exchInd].RetryCount = 0;
            }
            else
            {
                if (Exchanges[exchInd].ScripRecords[CodeInd].Hour != 0 && Exchanges[exchInd].ScripRecords[CodeInd].Rank == 0)
                {
                    q2.Header.MsgType = 'R';
                    q2.Header.MsgLen = (ushort)(Marshal.SizeOf(typeof(ExtendedHeader)) - Marshal.SizeOf(typeof(THeaderRecord)));
                    q2.Code = Exch;
                    q2.Length = Exchanges[exchInd].ScripRecords[CodeInd].Hour;
                    for (j = 0; j <= Exchanges[exchInd].ScripRecords[CodeInd].Mode; j++)
                    {
                        if (q2.Length < Exchanges[exchInd].ScripRecords[CodeInd].IntradayChart[j].Qty)
                        {
                            q2.Checksum = (int)Exchanges[exchInd].ScripRecords[CodeInd].IntradayChart[j].Qty;
                            break;
                        }
                    }
                    q2.Offset = Code;
                    Exchanges[exchInd].ScripRecords[CodeInd].Rank = 0;

                    // Both the link state and a found Checksum are needed before the 'R' record
                    // goes out.
                    if (DataFeed.IsPrimaryLinked && q2.Checksum > 0) DataFeed.SendPrimary(ErrorLogger.ToBytes(q2));
                }
            }

            PlaceChartWindow(Exch, Code, Name, ChartPeriod, Tag, exchInd, CodeInd, this);
        }
        /// <summary>
        /// Opens a chart for the scrip the user picks in scripSelectionForm and does nothing unless
        /// the dialog returns Yes.
        /// </summary>
        public void ShowChartFor()
        {
            if (scripSelectionForm.ShowDialog() != DialogResult.Yes) return;
            // The code is subscribed before the chart is requested; repeat picks of a listed code
            // send no second 'D' record.
            SendScripCodeToIQSIfSelective(scripSelectionForm.FExch,scripSelectionForm.FCode,true);
            // Newwindow chooses Tag -2 or -1, and the form's DefaultChartPeriod gives the chart
            // period.
            if (scripSelectionForm.Newwindow)
				ShowChartFor(scripSelectionForm.FExch,scripSelectionForm.FCode,
                scripSelectionForm.FDesc,scripSelectionForm.DefaultChartPeriod,-2);
            else
                ShowChartFor(scripSelectionForm.FExch,scripSelectionForm.FCode,
                scripSelectionForm.FDesc,scripSelectionForm.DefaultChartPeriod,-1);
        }
        /// <summary>
        /// Sends a 'y' market-summary request that carries the exchange, exchange type, report type
        /// and group id; it sends nothing when the primary link is down.
        /// </summary>
        public void RequestForMarketSummary(char Exch, char ExchType, byte ReportType, byte GroupId)
        {
            LinkRecord q1 = new LinkRecord();

            try
            {
                // Returning here skips building the record, so an unlinked call has no effect and
                // logs nothing.
                if (!DataFeed.IsPrimaryLinked)
                {
                	return ;
                }

                q1.Header.MsgType = 'y';

                // As in the other records, MsgLen is the record size minus the header size.
                q1.Header.MsgLen = (ushort)(Marshal.SizeOf(typeof(LinkRecord)) - Marshal.SizeOf(typeof(THeaderRecord)));

                q1.Code = Exch;

                q1.Suffix = ExchType;

                // ReportType and GroupId go into the IsPrimary and IsSecondary byte fields of
                // LinkRecord.
                q1.IsPrimary = ReportType;

                q1.IsSecondary = GroupId;

                // Errors from serializing or sending are caught below and logged, so callers never
                // see them.
                DataFeed.SendPrimary(ErrorLogger.ToBytes(q1));
            }
            catch (Exception ex)
            {
                ErrorLogger.LogError(ex);
            }
        }
    }
}
