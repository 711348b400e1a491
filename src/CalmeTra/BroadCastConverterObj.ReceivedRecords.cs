using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using ColorPickerUi;

namespace CalmeTra
{
    public partial class BroadCastConverterObj
    {
        #region msg parse

        private void ProcessReceivedRecord()
        {
            while (openBuffer.Available >= Marshal.SizeOf(typeof(OrderRecord)))
            {
                byte[] HeaderData = new byte[Marshal.SizeOf(typeof(OrderRecord))];

                openBuffer.Peek(HeaderData, Marshal.SizeOf(typeof(OrderRecord)));

                OrderRecord tMsgHeader = ErrorLogger.RawMemoryToStructure<OrderRecord>(HeaderData);

                if (openBuffer.Available < Marshal.SizeOf(tMsgHeader) + tMsgHeader.Quantity)
                    break;

                //清除已讀出header的部分
                openBuffer.Read(HeaderData, Marshal.SizeOf(tMsgHeader));

                if (tMsgHeader.Meta.Compression == 1)
                {
                    byte[] ZipData = new byte[tMsgHeader.Quantity];
                    openBuffer.Read(ZipData, tMsgHeader.Quantity);
                    byte[] CmdData = DecompressBz2(ZipData);

                    tMsgHeader.Meta.Compression = 0;
                    tMsgHeader.Quantity = CmdData.Length;
                    byte[] PendingData = new byte[openBuffer.Available];
                    openBuffer.Read(PendingData, PendingData.Length);
                    openBuffer.WriteExpanding(ErrorLogger.ToBytes(tMsgHeader), Marshal.SizeOf(typeof(OrderRecord)));
                    openBuffer.WriteExpanding(CmdData, CmdData.Length);
                    openBuffer.WriteExpanding(PendingData, PendingData.Length);
                    Array.Clear(ZipData, 0, ZipData.Length);
                    Array.Clear(CmdData, 0, CmdData.Length);
                    continue;
                }

                switch (tMsgHeader.Route)
                {
                    case 1:
                        {
                            byte[] temp = new byte[Marshal.SizeOf(typeof(TEODDataReplyRecord))];
                            BarRecords = new CompositeRecord[(int)tMsgHeader.Tier];
                            for (int i = 0; i < tMsgHeader.Tier; i++)
                            {
                                openBuffer.Read(temp, tMsgHeader.Depth);
                                BarRecords[i].Price = ErrorLogger.RawMemoryToStructure<TEODDataReplyRecord>(temp);
                            }
                        }
                        break;
                    case 2:
                        {
                            byte[] temp = new byte[Marshal.SizeOf(typeof(TickRecord))];
                            BarRecords = new CompositeRecord[(int)tMsgHeader.Tier];
                            for (int i = 0; i < tMsgHeader.Tier; i++)
                            {
                                openBuffer.Read(temp, tMsgHeader.Depth);
                                BarRecords[i].Quote = ErrorLogger.RawMemoryToStructure<TickRecord>(temp);
                            }
                        }
                        break;
                    case 3:
                        {
                            byte[] temp = new byte[Marshal.SizeOf(typeof(FlagPair))];
                            BarRecords = new CompositeRecord[(int)tMsgHeader.Tier];
                            for (int i = 0; i < tMsgHeader.Tier; i++)
                            {
                                openBuffer.Read(temp, tMsgHeader.Depth);
                                BarRecords[i].Flags = ErrorLogger.RawMemoryToStructure<FlagPair>(temp);
                            }
                            if (tMsgHeader.Tier > 0)
                                LastDate = BarRecords[0].Flags.Rank;
                        }
                        break;
                    case 5:
                        {
                            byte[] temp = new byte[Marshal.SizeOf(typeof(SizedQuote))];
                            BarRecords = new CompositeRecord[(int)tMsgHeader.Tier];
                            for (int i = 0; i < tMsgHeader.Tier; i++)
                            {
                                openBuffer.Read(temp, tMsgHeader.Depth);
                                BarRecords[i].Metrics = ErrorLogger.RawMemoryToStructure<SizedQuote>(temp);
                            }
                        }
                        break;
                    case 20:
                        {
                            byte[] temp = new byte[Marshal.SizeOf(typeof(TEODHandshakeRecord))];
                            openBuffer.Read(temp, Marshal.SizeOf(typeof(TEODHandshakeRecord)));
                            LastHandshakeRecTime = DateTime.Now;
                            break;
                        }
                    case 101:
                        {
                            byte[] temp = new byte[Marshal.SizeOf(typeof(SubscriptionRecord))];
                            openBuffer.Read(temp, Marshal.SizeOf(typeof(SubscriptionRecord)));
                            CompositeRecord[] a = new CompositeRecord[1];
                            a[0].Header = ErrorLogger.RawMemoryToStructure<SubscriptionRecord>(temp);
                            for (int k = 0; k < QuoteRecords.Length; k++)
                            {
                                if (QuoteRecords[k] != null)
                                    try { QuoteRecords[k](tMsgHeader, a); }
                                    catch (Exception e) { ErrorLogger.LogError(e); }
                            }
                            DataFeed.Refresh();
                        }
                        break;
                    case 102:
                        {
                            byte[] temp = new byte[Marshal.SizeOf(typeof(NameRecord2))];
                            CompositeRecord[] a = new CompositeRecord[(int)tMsgHeader.Tier];
                            for (int i = 0; i < tMsgHeader.Tier; i++)
                            {
                                openBuffer.Read(temp, Marshal.SizeOf(typeof(NameRecord2)));
                                a[i].Name = ErrorLogger.RawMemoryToStructure<NameRecord2>(temp);
                                switch (a[i].Name.Id)
                                {
                                    case 100:
                                        AlertCount = a[i].Name.Tag;
                                        break;
                                    case 101:
                                        BarCount = a[i].Name.Tag;
                                        break;
                                    case 102:
                                        SeriesCount = a[i].Name.Tag;
                                        break;
                                    case 103:
                                        TickCount = a[i].Name.Tag;
                                        break;
                                    case 104:
                                        QuoteCount = a[i].Name.Tag;
                                        break;
                                    case 105:
                                        TradeCount = a[i].Name.Tag;
                                        break;
                                    case 106:
                                        OrderCount = a[i].Name.Tag;
                                        break;
                                }
                            }
                            for (int k = 0; k < QuoteRecords.Length; k++)
                            {
                                if (QuoteRecords[k] != null)
                                    try { QuoteRecords[k](tMsgHeader, a); }
                                    catch (Exception e) { ErrorLogger.LogError(e); }
                            }
                        }
                        break;
                    case 61:
                        for (int i = 0; i < tMsgHeader.Tier; i++)
                        {
                            byte[] temp = new byte[Marshal.SizeOf(typeof(SessionRecord))];
                            openBuffer.Read(temp, Marshal.SizeOf(typeof(SessionRecord)));
                        }
                        break;
                    case 62:
                        {
                            byte[] temp = new byte[Marshal.SizeOf(typeof(ExtendedBlock))];
                            openBuffer.Read(temp, Marshal.SizeOf(typeof(ExtendedBlock)));
                            ExtendedBlock block = ErrorLogger.RawMemoryToStructure<ExtendedBlock>(temp);
                            CompositeRecord[] a = new CompositeRecord[1];
                            a[0].Extended = block;
                            for (int k = 0; k < QuoteRecords.Length; k++)
                            {
                                if (QuoteRecords[k] != null)
                                    try { QuoteRecords[k](tMsgHeader, a); }
                                    catch (Exception e) { ErrorLogger.LogError(e); }
                            }
                            string msg = block.Flag1.ToString() + EmbeddedStringTable.ReadString(339) + block.Code.ToString() + EmbeddedStringTable.ReadString(339) + block.Index.ToString() + EmbeddedStringTable.ReadString(339) + new string(block.Comment, 0, (int)block.Flag2).Trim() + EmbeddedStringTable.ReadString(339) + block.Scale.ToString() + EmbeddedStringTable.ReadString(339) + new string(block.Notes, 0, (int)block.Mode).Trim();
                            //20060605 AWACS訊號記錄
                            File.AppendAllText(EmbeddedStringTable.ReadString(75401), EmbeddedStringTable.ReadString(30457) + msg + EmbeddedStringTable.ReadString(75426) + DateTime.Now);
                            if (MsgOut != null)
                                MsgOut(TNewMsgTypeOut.AWACS_MESSAGE, msg);
                        }
                        break;
                    case 63:
                    case 64:
                    case 65:
                        {
                            byte[] temp = new byte[(int)tMsgHeader.Depth];
                            CompositeRecord[] a = new CompositeRecord[(int)tMsgHeader.Tier];
                            for (int i = 0; i < tMsgHeader.Tier; i++)
                            {
                                openBuffer.Read(temp, tMsgHeader.Depth);
                                a[i].TradeSignal = ErrorLogger.RawMemoryToStructure<LanmeNixSignalRecord>(temp);
                            }
                            for (int k = 0; k < QuoteRecords.Length; k++)
                            {
                                if (QuoteRecords[k] != null)
                                    try { QuoteRecords[k](tMsgHeader, a); }
                                    catch (Exception e) { ErrorLogger.LogError(e); }
                            }
                        }
                        break;
                    case 66:
                        {
                            byte[] temp = new byte[Marshal.SizeOf(typeof(ExtendedBlock))];
                            openBuffer.Read(temp, Marshal.SizeOf(typeof(ExtendedBlock)));
                            CompositeRecord[] a = new CompositeRecord[1];
                            a[0].Extended = ErrorLogger.RawMemoryToStructure<ExtendedBlock>(temp);
                            for (int k = 0; k < QuoteRecords.Length; k++)
                            {
                                if (QuoteRecords[k] != null)
                                    try { QuoteRecords[k].BeginInvoke(tMsgHeader, a, null, null); }
                                    catch (Exception e) { ErrorLogger.LogError(e); }
                            }
                        }
                        break;
                    case 67:
                        {
                            byte[] temp = new byte[(int)tMsgHeader.Depth];
                            CompositeRecord[] a = new CompositeRecord[(int)tMsgHeader.Tier];
                            for (int i = 0; i < tMsgHeader.Tier; i++)
                            {
                                openBuffer.Read(temp, tMsgHeader.Depth);
                                a[i].Extended = ErrorLogger.RawMemoryToStructure<ExtendedBlock>(temp);
                            }
                            for (int k = 0; k < QuoteRecords.Length; k++)
                            {
                                if (QuoteRecords[k] != null)
                                    try { QuoteRecords[k](tMsgHeader, a); }
                                    catch (Exception e) { ErrorLogger.LogError(e); }
                            }
                        }
                        break;
                    case 68:
                        try
                        {
                            byte[] temp = new byte[(int)tMsgHeader.Depth];
                            CompositeRecord[] a = new CompositeRecord[(int)tMsgHeader.Tier];
                            for (int i = 0; i < tMsgHeader.Tier; i++)
                            {
                                openBuffer.Read(temp, tMsgHeader.Depth);
                                a[i].TradeSignal = ErrorLogger.RawMemoryToStructure<LanmeNixSignalRecord>(temp);
                            }
                            for (int k = 0; k < QuoteRecords.Length; k++)
                            {
                                if (QuoteRecords[k] != null)
                                    try { QuoteRecords[k](tMsgHeader, a); }
                                    catch (Exception e) { ErrorLogger.LogError(e); }
                            }
                            TrackedObjects.Add(tMsgHeader);
                            TrackedObjects.Add(a);
                        }
                        catch (Exception e) { ErrorLogger.LogError(e); }
                        break;
                    case 69:
                        {
                            byte[] FileName = new byte[20];
                            openBuffer.Read(FileName, 20);
                            string s = Path.GetFileName(Encoding.ASCII.GetString(FileName).TrimEnd('\0'));
                            int SizeOfFile = tMsgHeader.Quantity - 20;
                            byte[] FileData = new byte[SizeOfFile];
                            openBuffer.Read(FileData, SizeOfFile);
                            FileStream aFile = new FileStream(PluginDirectory + s, FileMode.Create, FileAccess.Write);
                            aFile.Write(FileData, 0, SizeOfFile);
                            aFile.Close();
                            break;
                        }
                    case 74:
                        try
                        {
                            byte[] temp = new byte[(int)tMsgHeader.Depth];
                            CompositeRecord[] a = new CompositeRecord[(int)tMsgHeader.Tier];
                            for (int i = 0; i < tMsgHeader.Tier; i++)
                            {
                                openBuffer.Read(temp, tMsgHeader.Depth);
                                a[i].Marker = ErrorLogger.RawMemoryToStructure<IndexedFlag>(temp);
                                byte[] comment = new byte[(int)a[i].Marker.Flag];
                                openBuffer.Read(comment, a[i].Marker.Flag);
                                a[i].Comment = Encoding.ASCII.GetString(comment);
                            }
                            for (int k = 0; k < QuoteRecords.Length; k++)
                            {
                                if (QuoteRecords[k] != null)
                                    try { QuoteRecords[k](tMsgHeader, a); }
                                    catch (Exception e) { ErrorLogger.LogError(e); }
                            }
                        }
                        catch (Exception e) { ErrorLogger.LogError(e); }
                        break;
                    default:
                        openBuffer.Reset();
                        break;
                }

                switch (tMsgHeader.Route)
                {
                    case 5:
                        if (tMsgHeader.Meta.Code == CurrentExchange && tMsgHeader.Meta.Number == CurrentScripCode)
                        {
                            string path = ErrorLogger._FilePath(tMsgHeader.Meta.Code, tMsgHeader.Meta.Number);
                            FileStream aFile;
                            if (File.Exists(path))
                            {
                                aFile = new FileStream(path, FileMode.Open, FileAccess.ReadWrite);
                                aFile.Seek(0L, SeekOrigin.End);
                            }
                            else
                            {
                                aFile = new FileStream(path, FileMode.Create, FileAccess.ReadWrite);
                            }
                            for (int i = 0; i < tMsgHeader.Tier; i++)
                                aFile.Write(ErrorLogger.ToBytes(BarRecords[i].Metrics), 0, Marshal.SizeOf(typeof(RawQuote)));
                            aFile.Close();
                            RefreshIntradayCharts(tMsgHeader.Meta.Code, tMsgHeader.Meta.Number, ChannelKey);
                        }
                        break;
                    case 1:
                        if (tMsgHeader.Meta.Code == CurrentExchange && tMsgHeader.Meta.Number == CurrentScripCode)
                        {
                            string path = ErrorLogger._EODFilePath(tMsgHeader.Meta.Code, tMsgHeader.Meta.Number);
                            FileStream aFile;
                            if (File.Exists(path))
                            {
                                aFile = new FileStream(path, FileMode.Open, FileAccess.ReadWrite);
                                aFile.Seek(0L, SeekOrigin.End);
                            }
                            else
                            {
                                aFile = new FileStream(path, FileMode.Create, FileAccess.ReadWrite);
                            }
                            for (int i = 0; i < tMsgHeader.Tier; i++)
                                aFile.Write(ErrorLogger.ToBytes(BarRecords[i].Price), 0, Marshal.SizeOf(typeof(TEODDataReplyRecord)));
                            aFile.Close();
                            RefreshCharts(tMsgHeader.Meta.Code, tMsgHeader.Meta.Number, ChannelKey);
                        }
                        break;
                    case 2:
                        for (int i = 0; i < tMsgHeader.Tier; i++)
                            UpsertCorpAct(BarRecords[i].Quote);
                        SaveCorpActs();
                        break;
                }
            }
        }

        #endregion
    }
}
