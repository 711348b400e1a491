/*
 * Reads length-prefixed binary records from a shared byte buffer and turns them into typed
 * records, which are then cached to disk and used to refresh charts. ProcessStream peeks each
 * OrderRecord header and checks its layout with IsRecordLayoutValid. It waits until the whole
 * payload has arrived. Compressed payloads are bzip2-expanded and pushed back into the buffer for
 * the next pass. The other methods add incoming packets to buffers for other readers, parse
 * pipe-delimited master rows into PairedRecord values, and look up a symbol's token with a
 * one-entry cache.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using ColorPickerUi;
using ICSharpCode.SharpZipLib.BZip2;

namespace CalmeTra
{
    public partial class BroadCastConverterObj
    {
        #region Methods

        #region Core Processing of Data

        /// <summary>
        /// Drains closeBuffer one record at a time and returns once less than a full record
        /// remains, so the unread bytes stay buffered for the next call.
        /// </summary>
        private void ProcessStream()
        {
            // A record is never looked at until its fixed-size header is fully buffered.
            while (((closeBuffer.Available >= Marshal.SizeOf(typeof(OrderRecord)))))
            {
                byte[] recHeaderBuff = new byte[Marshal.SizeOf(typeof(OrderRecord))];
                // Peek copies the header without consuming it, so if the payload is incomplete the
                // header can be parsed again on a later call.
                closeBuffer.Peek(recHeaderBuff, Marshal.SizeOf(typeof(OrderRecord)));
                byte[] temp;
                OrderRecord header = ErrorLogger.RawMemoryToStructure<OrderRecord>(recHeaderBuff);

                // A negative Quantity, or an uncompressed header whose sizes don't fit its route,
                // makes all buffered bytes unusable. The whole buffer is discarded rather than
                // resynchronised. Compressed headers skip the layout check because their Depth and
                // Tier describe the data after expansion.
                if (header.Quantity < 0 || (header.Meta.Compression != 1 && !IsRecordLayoutValid(header)))
                {
                    closeBuffer.Reset();
                    return;
                }

                // The header plus Quantity payload bytes must all be present. For example, with a
                // 20-byte header and Quantity 300, the method needs 320 available bytes and
                // otherwise waits.
                if (closeBuffer.Available < (Marshal.SizeOf(header) + header.Quantity))
                {
                    return;
                }
                else
                {
                    // Only now is the header consumed; recHeaderBuff is then resized to Quantity
                    // so route 20 can swallow its payload into it.
                    closeBuffer.Read(recHeaderBuff, Marshal.SizeOf(header));//Remove Header from buffer
                    //Assing char array and the size
                    recHeaderBuff = new byte[header.Quantity];

                    //Check if Struct is Compressed
                    if (header.Meta.Compression == 1)
                    {
                        // The compressed payload is expanded, and the header is rewritten as
                        // uncompressed with Quantity set to the expanded length. All remaining
                        // bytes are drained, then header, expanded data and remainder are written
                        // back in that order. The next loop pass therefore parses this record as a
                        // normal uncompressed one, ahead of anything that followed it.
                        var compressedBuff = new byte[header.Quantity];
                        closeBuffer.Read(compressedBuff, header.Quantity);
                        var decompressedData = DecompressBz2(compressedBuff);

                        header.Meta.Compression = 0;
                        header.Quantity = decompressedData.Length;
                        var pendingBuff = new byte[closeBuffer.Available];
                        closeBuffer.Read(pendingBuff, pendingBuff.Length);
                        closeBuffer.WriteExpanding(ErrorLogger.ToBytes(header), Marshal.SizeOf(typeof(OrderRecord)));
                        closeBuffer.WriteExpanding(decompressedData, decompressedData.Length);
                        closeBuffer.WriteExpanding(pendingBuff, pendingBuff.Length);
                        // Both working copies are zeroed before they go out of scope.
                        Array.Clear(compressedBuff, 0, compressedBuff.Length);
                        Array.Clear(decompressedData, 0, decompressedData.Length);

                    }
                    else
                    {

                        // Decodes the payload into a fresh BarRecords array. For routes 1, 2 and
                        // 3, Tier gives the record count and each record takes Depth bytes.
                        // IsRecordLayoutValid has already checked that Depth is no larger than the
                        // target struct and that Tier times Depth fits in Quantity.
                        switch (header.Route)
                        {
                            case 3:
                                temp = new byte[Marshal.SizeOf(typeof(FlagPair))];
                                BarRecords = new CompositeRecord[header.Tier];
                                for (int i = 0; i < header.Tier; i++)
                                {
                                    closeBuffer.Read(temp, header.Depth);
                                    BarRecords[i].Flags = ErrorLogger.RawMemoryToStructure<FlagPair>(temp);
                                }

                                // Route 3 is guaranteed at least one record by the Tier check, so
                                // index 0 exists here.
                                LastDate = BarRecords[0].Flags.Rank;
                                DataFeed.SendPingToMirror();
                                break;
                            case 2:
                                temp = new byte[Marshal.SizeOf(typeof(TickRecord))];
                                BarRecords = new CompositeRecord[header.Tier];

                                for (int i = 0; i < header.Tier; i++)
                                {
                                    closeBuffer.Read(temp, header.Depth);
                                    BarRecords[i].Quote = ErrorLogger.RawMemoryToStructure<TickRecord>(temp);
                                }

                                break;
                            case 5:
                                // Route 5 has no record count in the header, so the count is
                                // derived. For example, Quantity 96 and Depth 24 give 4 records.
                                // Depth was checked to be positive, so the division cannot be by
                                // zero.
                                var length = header.Quantity / header.Depth;
                                temp = new byte[Marshal.SizeOf(typeof(SizedQuote))];
                                BarRecords = new CompositeRecord[length];

                                for (int i = 0; i < length; i++)
                                {
                                    closeBuffer.Read(temp, header.Depth);
                                    BarRecords[i].Metrics = ErrorLogger.RawMemoryToStructure<SizedQuote>(temp);
                                }
                                break;
                            case 1:
                                temp = new byte[Marshal.SizeOf(typeof(TEODDataReplyRecord))];
                                BarRecords = new CompositeRecord[header.Tier];
                                for (int i = 0; i < header.Tier; i++)
                                {
                                    closeBuffer.Read(temp, header.Depth);
                                    BarRecords[i].Price = ErrorLogger.RawMemoryToStructure<TEODDataReplyRecord>(temp);
                                }
                                break;
                            case 20:
                                // Route 20 carries no records; its Quantity bytes are read only to
                                // remove them from the buffer, and the time of arrival is noted.
                                closeBuffer.Read(recHeaderBuff, header.Quantity);
                                LastHandshakeRecTime_Charts = DateTime.Now;
                                break;
                            default:
                                // An unknown route empties the buffer, which also ends the outer
                                // loop because nothing remains available.
                                closeBuffer.Reset();
                                break;
                        }

                        // A second pass persists what was just decoded, using the BarRecords
                        // filled above.
                        switch (header.Route)
                        {
                            case 5:
                                // Only data for the exchange and scrip currently selected is
                                // written to the intraday file.
                                if (header.Meta.Code == CurrentExchange && header.Meta.Number == CurrentScripCode)
                                {
                                    string logfile = ErrorLogger._FilePath(header.Meta.Code, header.Meta.Number);
                                    FileStream sr;

                                    // An existing file is opened and positioned at its end so new
                                    // records are appended; otherwise a new file is created.
                                    if (File.Exists(logfile))
                                    {
                                        sr = new FileStream(logfile, FileMode.Open, FileAccess.ReadWrite);

                                        var position = sr.Seek(0, SeekOrigin.End);
                                    }
                                    else
                                    {
                                        sr = new FileStream(logfile, FileMode.Create, FileAccess.ReadWrite);

                                    }
                                    
                                    // The same Quantity/Depth count as in decoding, so exactly the
                                    // records just parsed are written, each trimmed to Depth
                                    // bytes.
                                    var length = header.Quantity / header.Depth;

                                    for (int i = 0; i < length; i++)
                                    {
                                        sr.Write(ErrorLogger.ToBytes(BarRecords[i].Metrics), 0, header.Depth);

                                    }

                                    sr.Close();
                                    // Clears the flag so another request can be sent, then redraws
                                    // the intraday charts from the updated file.
                                    IsHeaderSent = false;
                                    RefreshIntradayCharts(header.Meta.Code, header.Meta.Number, ChannelKey);
                                }
                                break;
                            case 1:
                                // Daily records go to a separate per-scrip file, appended the same
                                // way as intraday data, but each record is written at full struct
                                // size.
                                if (header.Meta.Code == CurrentExchange && header.Meta.Number == CurrentScripCode)
                                {
                                      string logfile = ErrorLogger._EODFilePath(header.Meta.Code, header.Meta.Number);
                                      FileStream sr;

                                      if (File.Exists(logfile))
                                      {
                                          sr = new FileStream(logfile, FileMode.Open, FileAccess.ReadWrite);

                                          var position = sr.Seek(0, SeekOrigin.End);
                                      }
                                      else
                                      {
                                          sr = new FileStream(logfile, FileMode.Create, FileAccess.ReadWrite);
                                      }

                                      for (int i = 0; i < header.Tier; i++)
                                      {
                                          sr.Write(ErrorLogger.ToBytes(BarRecords[i].Price), 0, Marshal.SizeOf(default(TEODDataReplyRecord)));
                                      }

                                      sr.Close();
                                      IsDataRequestSent = false;
                                      RefreshCharts(header.Meta.Code, header.Meta.Number, ChannelKey);
                                    }
                                    break;
                                // Route 2 records replace the segment file, after which
                                // LoadCorpAct runs.
                                case 2:
                                    WriteSegmentFile(header, BarRecords);
                                    LoadCorpAct();
                                break;
                        }
                    }

                }
            }
        }

        /// <summary>
        /// Checks that an uncompressed header's sizes fit its route before any bytes are consumed.
        /// Routes not listed, including 20, pass unchecked.
        /// </summary>
        private static bool IsRecordLayoutValid(OrderRecord header)
        {
            int recordSize;
            switch (header.Route)
            {
                case 3: recordSize = Marshal.SizeOf(typeof(FlagPair)); break;
                case 2: recordSize = Marshal.SizeOf(typeof(TickRecord)); break;
                case 1: recordSize = Marshal.SizeOf(typeof(TEODDataReplyRecord)); break;
                case 5: recordSize = Marshal.SizeOf(typeof(SizedQuote)); break;
                default: return true;
            }
            // Depth is the bytes read per record, so it must be between 1 and the size of the
            // struct it is decoded into.
            if (header.Depth <= 0 || header.Depth > recordSize) return false;
            // Route 5 derives its count from Quantity/Depth, so Tier is not checked.
            if (header.Route == 5) return true;
            // Route 3 needs at least one record because ProcessStream reads element 0; the other
            // routes accept zero.
            if (header.Tier < (header.Route == 3 ? 1 : 0)) return false;
            // The product is done in long so a large Tier times Depth cannot overflow int. For
            // example, Tier 10 and Depth 16 need Quantity of at least 160.
            return (long)header.Tier * header.Depth <= header.Quantity;
        }

        /// <summary>
        /// Rewrites FUT.SPN in the config directory with Tier tick records at full struct size.
        /// When Tier is 0 an existing file is not deleted, and it is opened and closed without any
        /// writes.
        /// </summary>
        private void WriteSegmentFile(OrderRecord header, CompositeRecord[] dataObj)
        {

            if (header.Tier > 0 && File.Exists(ConfigDirectory + @"FUT.SPN"))
            {
                File.Delete(ConfigDirectory + @"FUT.SPN");
            }

            FileStream fileOut = new FileStream(ConfigDirectory + @"FUT.SPN", FileMode.OpenOrCreate, FileAccess.ReadWrite);

            for (int i = 0; i < header.Tier; i++)
            {
                fileOut.Write(ErrorLogger.ToBytes(dataObj[i].Quote), 0, Marshal.SizeOf(typeof(TickRecord)));

            }
            fileOut.Close();
        }

        #region Data Handling methods

        /// <summary>
        /// Expands a complete bzip2 byte array in memory. The library closes both streams, and
        /// MemoryStream.ToArray still returns the contents after that.
        /// </summary>
        private byte[] DecompressBz2(byte[] data)
        {
            var inStream = new MemoryStream(data);
            var uncompressedStream = new MemoryStream();
            BZip2.Decompress(inStream, uncompressedStream, true);
            byte[] arrOut = uncompressedStream.ToArray();
            return arrOut;
        }

        /// <summary>
        /// Produces a bzip2 byte array in memory with SharpZipLib, returning the full compressed
        /// output.
        /// </summary>
        internal byte[] CompressBz2(byte[] data, int compressLevel)
        {
            var inStream = new MemoryStream(data);
            var compressedStream = new MemoryStream();
            BZip2.Compress(inStream, compressedStream, true, (int)inStream.Length);
            byte[] arrOut = compressedStream.ToArray();
            return arrOut;
        }


        /// <summary>
        /// Same in-memory bzip2 expansion as DecompressBz2, reachable from outside the class.
        /// </summary>
        internal byte[] DecompressPayload(byte[] data)
        {
            var inStream = new MemoryStream(data);
            var unCompressedStream = new MemoryStream();
            BZip2.Decompress(inStream, unCompressedStream, true);
            byte[] arrOut = unCompressedStream.ToArray();
            return arrOut;
        }

        /// <summary>
        /// Appends Packet bytes of data to priceBuffer and lets ReceiveRecordsPrimary parse
        /// whatever is complete. When isDataDirty is false, nothing is buffered and it returns null
        /// with Masters_Not_Updated.
        /// </summary>
        private IBcastCompleteRec[] ParseRawRecords(byte[] data, int Packet, out TNewErrors outValue)
        {
            outValue = TNewErrors.None;

            if (!isDataDirty)
            {
                outValue = TNewErrors.Masters_Not_Updated;
                return null;
            }
            priceBuffer.WriteExpanding(data, Packet);
            return ReceiveRecordsPrimary(out outValue);
        }

        /// <summary>
        /// Same gate as ParseRawRecords, but the packet is first decoded by PayloadDecoder. The
        /// whole decoded array goes into compressedBuffer for ReceiveRecordsSecondary.
        /// </summary>
        private IBcastCompleteRec[] ParseCompressedRecords(byte[] data, int packet, out TNewErrors outValue)
        {
            outValue = TNewErrors.None;

            if (!isDataDirty)
            {
                outValue = TNewErrors.Masters_Not_Updated;
                return null;
            }
            var _Destcomp = PayloadDecoder.Decode(data);

            compressedBuffer.WriteExpanding(_Destcomp, _Destcomp.Length);
            return ReceiveRecordsSecondary(out outValue);
            }

        #endregion

        /// <summary>
        /// Turns pipe-delimited master rows into PairedRecord values for one exchange. The first
        /// entry of splitPipes is only used as a header, and its field count sets the minimum a
        /// data row must have. The index parameters say which column holds each field.
        /// </summary>
        private List<object> ParseExchangeRows(string[] splitPipes, TNewExchangesMO exch, int iExch_SplitIndex, int iToken_SpliIndex, int iSymbol_SplitIndex, int iCPType_SplitIndex, int iInstName_SplitIndex, int iScripType_SplitIndex, int iLotSize_SplitIndex, int iInstCode_SplitIndex, int iStrikePrice_SplitIndex, int iDescription_SplitIndex)
        {
            PairedRecord aExch = default(PairedRecord);
            List<object> objList = new List<object>();
            aExch.Label = default(LabelRecord);
            aExch.Bar = default(BarRecord);

            var tempStr = splitPipes[0];
            string[] currentSplits;
            currentSplits = tempStr.Split('|');

            int i; 

            // Equity exchanges fill Label and leave Bar at default; Label.Code is set once before
            // the loop and carried into every row.
            if (exch == TNewExchangesMO.NSE || exch == TNewExchangesMO.BSE || exch == TNewExchangesMO.MCXSXEQ)
            {

                if (exch == TNewExchangesMO.NSE) aExch.Label.Code = 'N';
                else if (exch == TNewExchangesMO.BSE) aExch.Label.Code = 'B';
                else aExch.Label.Code = 'X';


                for (i = 1; i < splitPipes.Length; i++)
                {
                    var tempa = splitPipes[i];
                    string[] splitPipe;
                    splitPipe = tempa.Split('|');

                    // Short rows and rows for another exchange are skipped. A non-numeric
                    // exchange, token or lot size column makes Convert.ToInt32 throw out of the
                    // method.
                    if (splitPipe.Length < currentSplits.Length) continue;

                    if (Convert.ToInt32(splitPipe[iExch_SplitIndex]) != (int)exch) continue; // Misc mismatch

                    aExch.Label.Start = Convert.ToInt32(splitPipe[iToken_SpliIndex]);
                    aExch.Label.Group = (byte)splitPipe[iSymbol_SplitIndex].Trim().Length;//Symbol
                    aExch.Label.Text = splitPipe[iSymbol_SplitIndex].Trim().PadRight(12);
                    // Rows with an instrument name other than "null" and a CP type other than "22"
                    // get the symbol padded to 10 plus the raw CP type, with Group fixed at 12.
                    // For example, "ABC" and "CE" give "ABC       CE".
                    if (splitPipe[iInstName_SplitIndex].Trim() != @"null" && splitPipe[iCPType_SplitIndex].Trim() != @"22")
                    {
                        aExch.Label.Text = splitPipe[iSymbol_SplitIndex].Trim().PadRight(10) + splitPipe[iCPType_SplitIndex];
                        aExch.Label.Group = 12;
                    }

                    // LastId takes the instrument code only when the instrument name is "null";
                    // otherwise it is 0.
                    if (splitPipe[iInstName_SplitIndex].Trim() == @"null") aExch.LastId = Convert.ToInt32(splitPipe[iInstCode_SplitIndex]);
                    else aExch.LastId = 0;

                    aExch.FirstId = Convert.ToInt32(splitPipe[iLotSize_SplitIndex]);

                    // Adding the struct boxes a copy, so reusing aExch for the next row leaves
                    // earlier entries unchanged.
                    objList.Add(aExch);
                }
            }

            else
            {
                aExch.Bar = default(BarRecord);
                aExch.Label = default(LabelRecord);

                // Derivative exchanges fill Bar instead, with a one-letter marker per exchange;
                // any exchange not listed gets 'B', the same as BSEFO.
                if (exch == TNewExchangesMO.NSEFO)
                {
                    aExch.Bar.Marker = 'N';
                }
                else if (exch == TNewExchangesMO.NSECD)
                {
                    aExch.Bar.Marker = 'C';
                }
                else if (exch == TNewExchangesMO.MCXSXCD)
                {
                    aExch.Bar.Marker = 'X';
                }
                else if (exch == TNewExchangesMO.NCDEX)
                {
                    aExch.Bar.Marker = 'D';
                }
                else if (exch == TNewExchangesMO.MCX)
                {
                    aExch.Bar.Marker = 'M';
                }
                else if (exch == TNewExchangesMO.MCXSXFO)
                {
                    aExch.Bar.Marker = 'X';
                }
                else if (exch == TNewExchangesMO.BSEFO)
                {
                    aExch.Bar.Marker = 'B';
                }
                else
                {
                    aExch.Bar.Marker = 'B';
                }

                for (i = 1; i < splitPipes.Length; i++)
                {
                    var tempa = splitPipes[i];
                    string[] splitPipe;
                    splitPipe = tempa.Split('|');

                    if (splitPipe.Length < currentSplits.Length) continue;

                    if (Convert.ToInt32(splitPipe[iExch_SplitIndex]) != (int)exch) continue; // Misc mismatch

                    aExch.Bar.Sequence = Convert.ToInt32(splitPipe[iToken_SpliIndex]);
                    aExch.Bar.Group = (byte)splitPipe[iSymbol_SplitIndex].Trim().Length;
                    aExch.Bar.Code = splitPipe[iSymbol_SplitIndex].Trim().PadRight(12);
                    // A scrip type or CP type missing from its lookup array gives index -1, which
                    // the byte cast turns into 255 in the default unchecked context.
                    aExch.Bar.IsActive = (byte)Array.IndexOf(Constants.ArrayOFISType, splitPipe[iScripType_SplitIndex].Trim());
                    aExch.Bar.Mode = (byte)Array.IndexOf(Constants.ArrayCPType, splitPipe[iCPType_SplitIndex].Trim());
                    aExch.Bar.Count = Convert.ToInt32(splitPipe[iStrikePrice_SplitIndex]);
                    aExch.Bar.Type = (byte)splitPipe[iDescription_SplitIndex].Trim().Length;
                    aExch.Bar.Description = splitPipe[iDescription_SplitIndex].Trim().PadRight(50);
                    aExch.FirstId = Convert.ToInt32(splitPipe[iLotSize_SplitIndex]);

                    aExch.LastId = 0;

                    objList.Add(aExch);
                }
            }
            return objList;
        }

        /// <summary>
        /// Exchange of the last successful FindSymbolIndex lookup; it pairs with lastSymbol to key
        /// the cached result.
        /// </summary>
        private TNewExchangesIntellect lastSymbolExchange;

        /// <summary>
        /// Returns the Token of the first scrip in the exchange whose name matches, or -1. A repeat
        /// of the last successful key and exchange returns the cached token without scanning.
        /// Misses are not cached.
        /// </summary>
        private int FindSymbolIndex(string searchKey, TNewExchangesIntellect _Exch)
        {
            // The cache compares the key untrimmed, so " ABC" and "ABC" are separate cache entries
            // even though both match the same scrip below.
            if (searchKey == lastSymbol && _Exch == lastSymbolExchange) return cachedIndex;

            int contractCount;
            for (contractCount = 0; contractCount < Exchanges[(int)_Exch].RecordCount; contractCount++)
            {
                // Only the first Segment characters of the fixed-width name array are compared,
                // which drops its padding.
                string cStr = new string(Exchanges[(int)_Exch].ScripRecords[contractCount].ScripName, 0, Exchanges[(int)_Exch].ScripRecords[contractCount].Segment);

                if (cStr != searchKey.Trim()) continue;


                lastSymbol = searchKey;
                lastSymbolExchange = _Exch;
                cachedIndex = Exchanges[(int)_Exch].ScripRecords[contractCount].Token;
                return cachedIndex;
            }
            return -1;
        }
        #endregion
        #endregion

    }
}
