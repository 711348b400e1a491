/*
 * Housekeeping for the broadcast converter. It finds underlying tokens by name and drains
 * fixed-size records from two receive buffers, sending each record to its exchange's processor. A
 * timer tick sends handshakes and reconnects links on tick-count multiples. Corporate-action
 * records are kept in an in-memory array with matching file load, save, upsert and filter
 * routines. The rest are smaller helpers: stamping chosen .ul files with a compressed hardware-id
 * block, requesting calendar dates, reading one ini value, and thin wrappers over groupManager.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ColorPickerUi;

namespace CalmeTra
{

    public partial class BroadCastConverterObj
    {
        #region GetULTokenCode only FUT OPT

        /// <summary>
        /// Scans the exchange's records in order and returns the Strike of the first record that
        /// passes IsUnderlyingToken and whose root (the first Segment characters of ScripName)
        /// appears anywhere in Name. It returns -1 when none qualifies. Matching is by containment,
        /// so a short root listed earlier can win over a longer, closer one listed later.
        /// </summary>
        public int GetULTokenCode(string Name, TNewExchangesIntellect Exch)
        {
            int Index = -1;
            string tmpeCodeRoot;
            for (int i = 0; i < Exchanges[(int)Exch].RecordCount; i++)
            {
                // Segment serves as the character count of the root taken from the start of the
                // ScripName array.
                tmpeCodeRoot = new string(Exchanges[(int)Exch].ScripRecords[i].ScripName, 0, (int)Exchanges[(int)Exch].ScripRecords[i].Segment);
                if (Name.Contains(tmpeCodeRoot))
                {
                    if (ErrorLogger.IsUnderlyingToken(Exchanges[(int)Exch].ScripRecords[i].Strike))
                    {
                        Index = Exchanges[(int)Exch].ScripRecords[i].Strike;
                        return Index;
                    }
                }
            }

            return -1;
        }
        #endregion

        #region Handlebuffer

        /// <summary>
        /// Drains every complete record from priceBuffer and leaves any partial tail for a later
        /// call. Selector '1' is answered with a header-only reply. Selectors p, q, s, t, J and K
        /// are processed for their side effects only, and every other record's processed result is
        /// collected. Returns null when no record is collected, or on an unknown selector, which
        /// also discards records gathered earlier in the call.
        /// </summary>
        private IBcastCompleteRec[] ReceiveRecordsPrimary(out TNewErrors ErrCode)
        {
            int Index, RecCount;
            OverlayRecord TruncRec;
            byte[] tmpBuffer = new byte[recordSize];
            IBcastCompleteRec[] IMsgs = null;
            THeaderRecord HRec;
            RecCount = 0;
            ErrCode = TNewErrors.None;
            // Reads only whole records, so each overlay sees exactly recordSize bytes.
            while (priceBuffer.Available >= recordSize)
            {
                priceBuffer.Read(tmpBuffer, recordSize);

                TruncRec = ErrorLogger.RawMemoryToStructure<OverlayRecord>(tmpBuffer);

                // Validation comes first, and Reset empties the buffer so the next call starts
                // with no leftover bytes.
                if (!periodLetters.Contains((char)TruncRec.Selector))
                {
                    ErrCode = TNewErrors.Bad_Data;
                    priceBuffer.Reset();
                    return null;
                }

                if (TruncRec.Selector == '1')
                {
                    HRec.MsgType = '1';

                    // A zero MsgLen sends the header with no body.
                    HRec.MsgLen = 0;
                    DataFeed.SendPrimary(ErrorLogger.ToBytes(HRec));
                }

                else
                {
                    Index = ErrorLogger.GetExchangeIndex((char)TruncRec.Marker, TruncRec.LeadingInt);
                    // PendingCount acts as a high-water mark: it only grows, never shrinks.
                    if (TruncRec.TrailingInt > Exchanges[Index].PendingCount)
                        Exchanges[Index].PendingCount = TruncRec.TrailingInt;
                    if (TruncRec.Selector == 'p' || TruncRec.Selector == 'q' || TruncRec.Selector == 's' || TruncRec.Selector == 't'
                        || TruncRec.Selector == 'J' || TruncRec.Selector == 'K')
                    {
                        Exchanges[Index].ProcessBroadcast(TruncRec, false, tmpBuffer);
                    }
                    else
                    {
                        RecCount++;
                        // The array grows by one per collected record, so its length always equals
                        // RecCount; Array.Resize on null creates the first element.
                        Array.Resize<IBcastCompleteRec>(ref IMsgs, RecCount);
                        IMsgs[RecCount - 1] = Exchanges[Index].ProcessBroadcast(TruncRec, false, tmpBuffer);
                    }
                }
            }
            return IMsgs;
        }

        /// <summary>
        /// Same flow as ReceiveRecordsPrimary, but it reads compressedBuffer and stamps lastiqstime
        /// when it sees a '1' record. The reply to '1' also goes through DataFeed.SendPrimary.
        /// </summary>
        private IBcastCompleteRec[] ReceiveRecordsSecondary(out TNewErrors ErrCode)
        {
            int Index, RecCount;
            OverlayRecord TruncRec;
            byte[] tmpBuffer = new byte[recordSize];
            IBcastCompleteRec[] IMsgs = null;

            THeaderRecord HRec;
            RecCount = 0;
            ErrCode = TNewErrors.None;

            while (compressedBuffer.Available >= recordSize)
            {
                compressedBuffer.Read(tmpBuffer, recordSize);

                TruncRec = ErrorLogger.RawMemoryToStructure<OverlayRecord>(tmpBuffer);
                if (!periodLetters.Contains((char)TruncRec.Selector))
                {
                    ErrCode = TNewErrors.Bad_Data;
                    compressedBuffer.Reset();
                    return null;
                }
                if (TruncRec.Selector == '1')
                {
                    lastiqstime = DateTime.Now;
                    HRec.MsgType = '1';

                    HRec.MsgLen = 0;

                    DataFeed.SendPrimary(ErrorLogger.ToBytes(HRec));
                }
                else
                {
                    Index = ErrorLogger.GetExchangeIndex((char)TruncRec.Marker, TruncRec.LeadingInt);
                    if (TruncRec.TrailingInt > Exchanges[Index].PendingCount)
                        Exchanges[Index].PendingCount = TruncRec.TrailingInt;

                    if (TruncRec.Selector == 'p' || TruncRec.Selector == 'q' || TruncRec.Selector == 's' || TruncRec.Selector == 't'
                        || TruncRec.Selector == 'J' || TruncRec.Selector == 'K')
                    {
                        Exchanges[Index].ProcessBroadcast(TruncRec, false, tmpBuffer);
                    }
                    else
                    {
                        RecCount++;
                        Array.Resize<IBcastCompleteRec>(ref IMsgs, RecCount);
                        IMsgs[RecCount - 1] = Exchanges[Index].ProcessBroadcast(TruncRec, false, tmpBuffer);
                    }
                }

            }
            return IMsgs;
        }

        /// <summary>
        /// Each tick increments retryDelay, and each action runs on its own multiple of that count.
        /// Every 15th tick sends the handshake; every 30th checks handshake staleness and the
        /// primary link; every 7th checks callback activity. For example, tick 210 is a multiple of
        /// 7, 15 and 30, so all branches run, while tick 30 runs only the 15 and 30 branches.
        /// </summary>
        private void OnHeartbeatTick(object sender, System.EventArgs e)
        {
            retryDelay++;

            bool bFlag;
            CodeRecord Rec1;
            TEODHandshakeRecord HRec;
            List<byte> MsgList;
            int i;

            if (retryDelay % 15 == 0)
            {
                Rec1 = default(CodeRecord);
                HRec = default(TEODHandshakeRecord);
                MsgList = new List<byte>();

                // Rank holds the byte size of the TEODHandshakeRecord appended right after this
                // record in MsgList.
                Rec1.Symbol = ClientInfo.FEUserID;
                Rec1.Enabled = ClientInfo.FEUserIDLength;
                Rec1.Priority = 20;
                Rec1.Rank = (UInt16)Marshal.SizeOf(typeof(TEODHandshakeRecord));
                // A two-character literal padded to width 2 stays two characters, filling the
                // two-char field.
                HRec.HandShakeReq = "ND".PadRight(2).ToCharArray();

                MsgList.AddRange(ErrorLogger.ToBytes(Rec1));
                MsgList.AddRange(ErrorLogger.ToBytes(HRec));

                // The same byte sequence is sent separately on each link that is connected; with
                // neither connected nothing is sent.
                if (DataFeed.IsIqsConnected)
                    SendWhenLoggedIn(MsgList.ToArray());

                if (DataFeed.IsMirrorConnected)
                    SendWhenConnected(MsgList.ToArray());
            }
            if (retryDelay % 30 == 0)
            {
                // Each strategy server has its own timestamp, so one is reconnected only when its
                // own last handshake is more than 60 seconds old.
                if ((DateTime.Now - LastHandshakeRecTime).TotalSeconds > 60)
                {
                    ConnectPrimaryServer(StratServerIP, StratServerPort1, new BytesOutDelegate(OnStrat1Bytes));
                }

                if ((DateTime.Now - LastHandshakeRecTime_Charts).TotalSeconds > 60)
                {
                    ConnectSecondaryServer(StratServerIP, StratServerPort2, new BytesOutDelegate(OnStrat2Bytes));
                }
            }

            if (retryDelay % 30 == 0)
            {
                if (!IsLive)
                {
                    if (!DataFeed.IsPrimaryLinked)
                    {
                        // isRunning and MsgType 'q' are set before ConnectPrimary, which receives
                        // ClientInfo with that header.
                        isRunning = true;
                        ClientInfo.Header.MsgType = 'q';

                        DataFeed.ConnectPrimary(IQSIP, iqsPort, ClientInfo, new BytesOutDelegate(ProcessBroadcastPacket),
                            new IQSConnectedDisconnected(HandleConnectionTick));
                    }
                }
            }

            // If callbacks arrived since the last check, the counter is only reset. Otherwise the
            // tick ends unless at least one of the first twelve exchanges is open. The multicast
            // check then runs only if the tick did not end.
            if (retryDelay % 7 == 0)
            {
                if (callbackCount > 0)
                    callbackCount = 0;
                else
                {
                    callbackCount = 0;

                    bFlag = false;
                    // Assumes Exchanges holds at least twelve entries.
                    for (i = 0; i < 12; i++)
                        if (Exchanges[i].ExchangeStatus == TNewExchangeStatus.nesOpen)
                        {
                            bFlag = true;
                            break;
                        }
                    // Returning here also skips the multicast check below.
                    if (!bFlag)
                        return;

                    isRunning = true;
                    ClientInfo.Header.MsgType = 'q';
                }

                if (isMulticast && !DataFeed.IsPrimaryLinked)
                {
                    bFlag = false;
                    for (i = 0; i < 12; i++)
                        if (Exchanges[i].ExchangeStatus == TNewExchangeStatus.nesOpen)
                        {
                            bFlag = true;
                            break;
                        }
                    if (!bFlag)
                        return;

                    isRunning = true;
                    ClientInfo.Header.MsgType = 'q';
                }
            }
        }

        /// <summary>
        /// Upserts by the composite key Code, Number, Bid and Side. The first match is overwritten;
        /// otherwise the record is appended at index n. Exceptions are logged and swallowed, so
        /// callers see no failure.
        /// </summary>
        private void UpsertCorpAct(TickRecord CorpActRec)
        {
            try
            {
                int i, n;
                int Index = -1;
                n = corpActs.Length;
                for (i = 0; i < n; i++)
                {
                    if (corpActs[i].Code == CorpActRec.Code && corpActs[i].Number == CorpActRec.Number
                        && corpActs[i].Bid == CorpActRec.Bid && corpActs[i].Side == CorpActRec.Side)
                    {
                        Index = i;
                        break;
                    }
                }
                if (Index == -1)
                {
                    Array.Resize<TickRecord>(ref corpActs, n + 1);
                    Index = n;
                }
                corpActs[Index] = CorpActRec;
            }
            catch (Exception ex)
            {
                ErrorLogger.LogError(ex);
            }
        }

        /// <summary>
        /// Opens or creates the file and reads whole TickRecord-sized blocks, ignoring trailing
        /// bytes. For example, a 250-byte file with a 100-byte record size loads 2 records.
        /// maxCorpActKey ends as the largest Total seen, or 0 for an empty file.
        /// </summary>
        public void LoadCorpAct()
        {
            try
            {
                Int32 n;

                string fName = Constants.CORP_ACT_FILE_NAME;
                FileStream fs = new FileStream(ConfigDirectory + fName, FileMode.OpenOrCreate, FileAccess.ReadWrite);
                maxCorpActKey = 0;
                n = (Int32)(fs.Length / Marshal.SizeOf(typeof(TickRecord)));
                Array.Resize<TickRecord>(ref corpActs, n);
                byte[] Buffer = new byte[Marshal.SizeOf(typeof(TickRecord))];

                for (int i = 0; i < n; i++)
                {
                    int k = fs.Read(Buffer, 0, Marshal.SizeOf(typeof(TickRecord)));

                    corpActs[i] = ErrorLogger.RawMemoryToStructure<TickRecord>(Buffer);

                    if (maxCorpActKey < corpActs[i].Total)
                    {
                        maxCorpActKey = corpActs[i].Total;
                    }

                }
                fs.Close();
            }
            catch (Exception ex)
            {
                ErrorLogger.LogError(ex);
            }
        }

        /// <summary>
        /// Writes each record from the file's start with the same size LoadCorpAct divides by. It
        /// has no try/catch, so IO exceptions reach the caller.
        /// </summary>
        private void SaveCorpActs()
        {
            int i, n, RecSize;
            FileStream fs = new FileStream(ConfigDirectory + Constants.CORP_ACT_FILE_NAME, FileMode.OpenOrCreate, FileAccess.ReadWrite);
            BinaryWriter bw = new BinaryWriter(fs);
            RecSize = Marshal.SizeOf(typeof(TickRecord));
            n = corpActs.Length;
            for (i = 0; i < n; i++)
            {
                bw.Write(ErrorLogger.ToBytes(corpActs[i]), 0, RecSize);
                bw.Flush();
            }
            bw.Close();
            fs.Close();
        }

        /// <summary>
        /// Uses two passes, counting matches and then copying them, so FilteredCorpActs has the
        /// exact length and keeps the source order. It is an empty array when nothing matches Code
        /// and Number.
        /// </summary>
        internal void FilterCorpActs(char Code, int Number)
        {
            int i, n;
            int Count = 0;
            int Pos;
            FilteredCorpActs = new TickRecord[0];
            n = corpActs.Length;
            for (i = 0; i < n; i++)
            {
                if (corpActs[i].Code == Code && corpActs[i].Number == Number)
                    Count++;
            }
            Array.Resize<TickRecord>(ref FilteredCorpActs, Count);
            Pos = 0;
            for (i = 0; i < n; i++)
            {
                if (corpActs[i].Code == Code && corpActs[i].Number == Number)
                {
                    FilteredCorpActs[Pos] = corpActs[i];
                    Pos++;
                }
            }
        }

        /// <summary>
        /// For each chosen file, reads the full content, then rewrites from offset 0 a 4-byte
        /// length, the bz2-compressed ASCII hardware id, and the original bytes. For example, 100
        /// bytes of content with a 40-byte compressed id becomes 4 + 40 + 100 = 144 bytes. A
        /// missing or empty file stops the loop, so later files stay untouched.
        /// </summary>
        public void LoadStudiesOnLoadingUtility()
        {
            string initialDirectory = PluginDirectory;
            OpenFileDialog openFileDlg = new OpenFileDialog();
            openFileDlg.DefaultExt = (".ul");
            openFileDlg.InitialDirectory = initialDirectory;
            openFileDlg.Multiselect = true;
            openFileDlg.FileName = ("*.ul");
            openFileDlg.Title = ("Load Study File");
            openFileDlg.Filter = "UL files (*.ul)|*.ul|All files (*.*)|*.*";
            openFileDlg.FilterIndex = 1;
            initialDirectory = openFileDlg.InitialDirectory;
            // Cancel leaves every file unchanged.
            if (openFileDlg.ShowDialog() == DialogResult.Cancel)
                return;
            string[] files = openFileDlg.FileNames;
            string fileName;

            for (int i = 0; i < files.Length; i++)
            {
                fileName = files[i].ToString();
                if (!File.Exists(fileName))
                    return;

                FileStream fs = new FileStream(fileName, FileMode.OpenOrCreate, FileAccess.ReadWrite);


                if (fs.Length <= 0)
                    return;
                byte[] Buffer = new byte[(Int32)fs.Length];
                int j = fs.Read(Buffer, 0, (Int32)fs.Length);
                byte[] specificData = CompressBz2(System.Text.Encoding.ASCII.GetBytes(GetHardWareIDProperty.ToString()), GetHardWareIDProperty.Length);
                fs.Position = 0;
                // BitConverter.GetBytes(int) yields four bytes in the machine's byte order.
                fs.Write(System.BitConverter.GetBytes(specificData.Length), 0, 4);
                fs.Write(specificData, 0, specificData.Length);
                // The new content is always longer than the old, so no old bytes remain past the
                // end.
                fs.Write(Buffer, 0, Buffer.Length);
                fs.Close();
            }
        }
        #endregion

        #region CalenderTSF
        /// <summary>
        /// Sends a one-character record 'A' with message code 9, sized by Marshal.SizeOf. It does
        /// nothing when the mirror link is down.
        /// </summary>
        public void GetCalenderDates()
        {
            CharCell outStartOfDataRec;
            outStartOfDataRec.Symbol = 'A';
            byte[] tmparr = ErrorLogger.ToBytes(outStartOfDataRec);
            if (DataFeed.IsMirrorConnected)
                SendMessage(9, (UInt16)Marshal.SizeOf(outStartOfDataRec), tmparr);

        }
        #endregion

        #region COnstruct Chart Ignore Dates

        /// <summary>
        /// USER_CHART_DAY_COUNT changes only when CorpAct.ini exists. Convert.ToInt32 turns a null
        /// string into 0 and throws FormatException on text that is not an integer.
        /// </summary>
        internal void LoadIniSettings()
        {
            string FilePath = IniFolder + "CorpAct.ini";
            Ini.IniFile INI = new Ini.IniFile(FilePath);
            if (File.Exists(IniFolder + "CorpAct.ini"))
            {
                CalmeTra.Constants.USER_CHART_DAY_COUNT = Convert.ToInt32(INI.IniReadValue("ClientSettings", "DaysCounted"));
            }

        }

        #endregion

        #region Groups and Members

        /// <summary>
        /// Returns whatever FindGroupByName yields; the -1 initialiser is always overwritten.
        /// </summary>
        public int GrpMemLocateGroupOnName(char GrType, string GrName)
        {
            int Index = -1;
            Index = groupManager.FindGroupByName(GrType, GrName);
            return Index;
        }

        public string GrpMemGetNextGroup(char GrType)
        {
            string GrCode = "";
            GrCode = groupManager.NextFreeCode(GrType);
            return GrCode;
        }

        /// <summary>
        /// The destination length comes from CountMembers and the copy length from the array
        /// GetMembersByType returns, so the two must agree. Array.Copy throws ArgumentException if
        /// the returned array is longer than the destination.
        /// </summary>
        public TMemberRecord[] GrpMemShortlistMemberOnTypeCode(char GrType, string GrCode)
        {
            TMemberRecord[] Members = new TMemberRecord[groupManager.CountMembers(GrType, GrCode)];
            Array.Copy(groupManager.GetMembersByType(GrType, GrCode), Members, groupManager.GetMembersByType(GrType, GrCode).Length);
            return Members;
        }

        /// <summary>
        /// Only calls RemoveMembersOfGroup with the whole record; nothing is persisted until
        /// GrpMemSaveGroup or GrpMemSaveMember runs.
        /// </summary>
        public void GrpMemDeleteGroup(TGroupRecord GrRec)
        {
            groupManager.RemoveMembersOfGroup(GrRec);
        }

        /// <summary>
        /// Persists groups to GroupFileName through groupManager.
        /// </summary>
        public void GrpMemSaveGroup()
        {
            groupManager.SaveUserGroups(GroupFileName);
        }

        /// <summary>
        /// Persists members to MemberFileName, separately from groups, so both saves are needed
        /// after changes to both.
        /// </summary>
        public void GrpMemSaveMember()
        {
            groupManager.SaveUserMembers(MemberFileName);
        }

        #endregion

    }
}
