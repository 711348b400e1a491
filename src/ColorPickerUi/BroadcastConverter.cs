/*
 * Keeps a per-scrip market picture for one exchange feed and turns each incoming broadcast packet
 * into a complete quote record. One of the two Initialize overloads must run first. It loads the
 * master either from a binary file or from a caller's list, places the records in ascending code
 * order to match the sortedCodes array, and builds groups from each record's Ticks bitmask.
 * ProcessBroadcast then finds the scrip by binary search on sortedCodes, updates that record
 * according to the packet's selector character, and copies the record's state into a new
 * IBcastCompleteRec. PublishMarketSummary and BuildMarketSummary rank traded records by turnover
 * and percent change, and the WriteSnapshotReport overloads write the records to text files whose
 * names start with the master file path.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using CalmeTra;

namespace ColorPickerUi
{
    /// <summary>
    /// Holds all state for one feed. ScripRecords, sortedCodes and the last-search cache are shared
    /// by every method, so the loaders must finish before any lookup, quote build or report runs.
    /// </summary>
    class BroadcastConverter
    {
        public int StartToken;
        public int EndToken;
        /// <summary>
        /// One-entry cache for FindScripIndex. A repeated code returns the stored index without
        /// searching again, and a failed (negative) result is cached too.
        /// </summary>
        int lastSearchedCode = -1;
        int lastSearchedIndex = -1;
        int[] recentCodes = new int[20];
        public int[] SelectedIndexes = new int[0];
        public int ReceivedCount;
        public int BufferSize;
        public int RecordCount;
        public int BufferStartIndex;
        public int BufferCapacity;
        public int PendingCount;
        public int TotalReceived;
        public int SpareCounter;
        public int SnapshotCount;
        public int PriceCeiling;
        public int MaxSequenceLimit;
        public int ProcessedCount;

        /// <summary>
        /// Ascending list of every scrip code in the master. Position i here is the code of
        /// ScripRecords[i], which is what lets a binary search on this array index ScripRecords
        /// directly.
        /// </summary>
        private int[] sortedCodes;

        public char ExchangeChar;
        public char RecordType;
        public byte StatusCode;
        public bool SnapshotPending;
        public bool IncludeDerivatives;
        public bool IncludeCurrency;
        public bool FilterByChangeSequence;
        public bool TradeDataChanged;
        public bool ChartDataChanged;

        /// <summary>
        /// Size in bytes of one master record of the type being read. The file length is divided by
        /// it to get RecordCount.
        /// </summary>
        int recordSize;
        /// <summary>
        /// Value of PendingCount at the last PublishMarketSummary run. Publishing is skipped until
        /// PendingCount moves past it.
        /// </summary>
        int lastPublishedCount;
        /// <summary>
        /// Origin for the second counts held in Volume when report lines print a trade time.
        /// </summary>
        DateTime baseDate = new DateTime(1980, 01, 01, 00, 00, 00);
        string exchangeName;
        string broadcastVersion;
        string filePath;
        /// <summary>
        /// News text being put together across 'J' and 'K' packets. It is handed out and cleared on
        /// an 'L' packet.
        /// </summary>
        string exchangeMessage;

        internal string SourceKind;
        /// <summary>
        /// Distinct non-zero Expiry values from the derivative master, sorted ascending by
        /// BuildValidTokens.
        /// </summary>
        public int[] ValidTokens;
        public int ValidTokenCount;
        public int PendingSequence;

        /// <summary>
        /// Set to -1 at initialization and whenever a trade-chart download finishes or is closed.
        /// </summary>
        public int PendingIndex;
        public int RetryCount;

        public BarRecord ScripMaster;
        public LabelRecord DerivativeMaster;
        public TNewExchangeStatus ExchangeStatus;
        /// <summary>
        /// Holds the most recent advance/decline figures from 'I' and 'i' packets. Every quote
        /// built afterwards copies them.
        /// </summary>
        public DoubleRecord MarketSummary;
        internal CalmeTra.TNewExchangesMO ExchangeMO;

        public TMArketSummaryIQSRecord[] TopTurnover;
        public TMArketSummaryIQSRecord[] TopPercentChange;
        public TMArketSummaryIQSRecord[] BottomPercentChange;

        /// <summary>
        /// Scratch array for PublishMarketSummary. It is sized to the qualifying records, filled,
        /// sorted twice, and emptied again at the end.
        /// </summary>
        public TMArketSummaryIQSRecord[] MarketSummaryBuffer;

        /// <summary>
        /// One entry per distinct non-zero Trades value. Each entry lists the ScripRecords indexes
        /// whose Ticks bitmask has that group's bit set.
        /// </summary>
        public MarketSummaryListRecord[] ScripGroups;
        public LegacyCompleteRecord[] ScripRecords;
        /// <summary>
        /// Ring of received packets, used with 1-based slots from 1 to BufferCapacity.
        /// </summary>
        public OverlayRecord[] MessageHistory;

        /// <summary>
        /// Sets up the converter from a master file on disk. It records the identity fields, clears
        /// the counters and the advance/decline summary, loads the master, locates the start token,
        /// and builds ScripGroups in the order each group first appears in ScripRecords.
        /// </summary>
        public void Initialize( char exchange, string sourceKind, char recordType, string fileName, int startToken, int endToken, int capacity )
        {
            ExchangeChar = exchange;
            SourceKind = sourceKind;
            RecordType = recordType;
            filePath = fileName;

            // The exchange character chooses one of four stored names, and any character other
            // than N, C, S, M or D falls to the last one.
            if ( ExchangeChar == 'N' || ExchangeChar == 'C' || ExchangeChar == 'S' )
                exchangeName = EmbeddedStringTable.ReadString( 53113 );
            else if ( ExchangeChar == 'M' )
                exchangeName = EmbeddedStringTable.ReadString( 53120 );
            else if ( ExchangeChar == 'D' )
                exchangeName = EmbeddedStringTable.ReadString( 53127 );
            else
                exchangeName = EmbeddedStringTable.ReadString( 53138 );

            // The source kind decides both the broadcast version text and, in LoadMaster, which
            // master layout is read.
            if ( SourceKind == EmbeddedStringTable.ReadString( 9806 ) )
                broadcastVersion = EmbeddedStringTable.ReadString( 53145 );
            else
                broadcastVersion = EmbeddedStringTable.ReadString( 53158 );

            // Counters and flags go back to their starting state, so calling Initialize again
            // starts the ring and the publish check from zero.
            PendingIndex = -1;
            TradeDataChanged = false;
            SnapshotPending = false;
            ExchangeStatus = TNewExchangeStatus.nesNone;
            ReceivedCount = 0;
            TotalReceived = 0;
            ProcessedCount = 0;
            PendingCount = 0;
            lastPublishedCount = 0;

            BufferCapacity = capacity;
            // One slot more than the capacity, because ProcessBroadcast increments ReceivedCount
            // before writing, so slot 0 is never used.
            Array.Resize(ref MessageHistory, BufferCapacity + 1);
            RecordCount = 0;
            // Cleared here so that ScripRecords always reflects only the master that LoadMaster
            // reads next.
            ScripRecords = null;

            MarketSummary.Id = 0;
            MarketSummary.Port1 = 0;
            MarketSummary.Port2 = 0;
            MarketSummary.Port3 = 0;
            MarketSummary.Port4 = 0;
            MarketSummary.Port5 = 0;
            MarketSummary.Open = 0.0;
            MarketSummary.High = 0.0;
            MarketSummary.Low = 0.0;
            MarketSummary.Hour = 0;
            MarketSummary.Minute = 0;
            MarketSummary.Close = 0.0;
            MarketSummary.Settlement = 0.0;

            // Must run before FindScripIndex below, because it fills sortedCodes, which the binary
            // search reads.
            LoadMaster();

            BufferSize = startToken;
            // When startToken is not in the master, Array.BinarySearch returns the bitwise
            // complement of the insertion point, a negative number. PublishMarketSummary then
            // scans no records for RecordType values other than 'D'.
            BufferStartIndex = FindScripIndex( BufferSize );
            StartToken = startToken;
            EndToken = endToken;
            SnapshotCount = 0;

            TopPercentChange = new TMArketSummaryIQSRecord[ 20 ];
            TopTurnover = new TMArketSummaryIQSRecord[ 20 ];
            BottomPercentChange = new TMArketSummaryIQSRecord[ 20 ];

            int count = 0, tCount = 0;
            ScripGroups = new MarketSummaryListRecord[ 0 ];
            // First pass: each record with a non-zero Trades value either matches an existing
            // group or appends a new one. Groups keep the order in which their values first
            // appear.
            for ( int I = 0; I < ScripRecords.Length; I++ )
            {
                if ( ScripRecords[ I ].Trades != 0 )
                {
                    for ( count = 0; count < ScripGroups.Length; ++count )
                    {
                        if ( ScripGroups[ count ].Id == ScripRecords[ I ].Trades )
                            break;
                    }
                    // A group with this Id already exists, so this record adds nothing new.
                    if ( count < ScripGroups.Length )
                        continue;

                    tCount = ScripGroups == null ? 0 : ScripGroups.Length;
                    Array.Resize( ref ScripGroups, tCount + 1 );
                    ScripGroups[ tCount ].Id = ScripRecords[ I ].Trades;
                    ScripGroups[ tCount ].Version = ScripRecords[ I ].ScripCode;
                    // The label is the first Series characters of ExpiryText, the same length that
                    // the quote's ScripName uses.
                    ScripGroups[ tCount ].Label = new String( ScripRecords[ I ].ExpiryText, 0, ScripRecords[ I ].Series );
                    ScripGroups[ tCount ].Total = ErrorLogger.GetExchangeIndex( ExchangeChar, ScripGroups[ tCount ].Version );
                    ScripGroups[ tCount ].DailySummaries = new TMArketSummaryIQSRecord[ 0 ];
                    ScripGroups[ tCount ].WeeklySummaries = new TMArketSummaryIQSRecord[ 0 ];
                    ScripGroups[ tCount ].MonthlySummaries = new TMArketSummaryIQSRecord[ 0 ];
                    ++tCount;
                }
            }
            int index = 0;
            double pow;
            int val;
            for ( int I = 0; I < ScripGroups.Length; ++I )
            {
                index = 0;
                for ( int J = 0; J < ScripRecords.Length; ++J )
                {
                    // Example: Id 3 gives val 8. Ticks 13 (binary 1101) OR 8 is still 13, so that
                    // record joins. Ticks 5 (binary 0101) OR 8 is 13, which differs from 5, so
                    // that record is skipped.
                    pow = Math.Pow( 2, ScripGroups[ I ].Id );
                    val = System.Convert.ToInt32( pow );
                    if ( ( ScripRecords[ J ].Ticks | val ) != ScripRecords[ J ].Ticks )
                        continue;
                    // Codes starts out null on a new group. Array.Resize on a null array creates
                    // one of the requested length.
                    Array.Resize( ref ScripGroups[ I ].Codes, index + 1 );
                    ScripGroups[ I ].Codes[ index ] = J;
                    ++index;
                }
            }
        }

        /// <summary>
        /// Picks the master layout: the scrip layout for the matching source kind, the MCX
        /// derivative layout for exchange 'M', and the derivative layout otherwise.
        /// </summary>
        void LoadMaster()
        {
            if ( SourceKind == EmbeddedStringTable.ReadString( 9806 ) )
                LoadScripMaster();
            else if ( ExchangeChar == 'M' )
                LoadMcxDerivFile();
            else
                LoadDerivativeMaster();
        }

        /// <summary>
        /// Reads fixed-size Scrip_Master_New records from RootDirectory plus filePath and fills
        /// ScripRecords in code order. FileMode.OpenOrCreate makes a missing file come out empty,
        /// which yields zero records.
        /// </summary>
        void LoadScripMaster()
        {
            Scrip_Master_New[] scripMaster;

            using ( FileStream fis = new FileStream( BroadCastConverterObj.RootDirectory + filePath, FileMode.OpenOrCreate, FileAccess.Read, FileShare.ReadWrite ) )
            {
                recordSize = Marshal.SizeOf( typeof( Scrip_Master_New ) );
                // Integer division drops any trailing partial record. Example: a 1000-byte file
                // with 96-byte records gives 10 records and leaves 40 bytes unread.
                RecordCount = ( int )fis.Length / recordSize;

                ScripRecords = new LegacyCompleteRecord[ RecordCount ];
                sortedCodes = new int[ RecordCount ];
                scripMaster = new Scrip_Master_New[ RecordCount ];

                for ( int I = 0; I < RecordCount; I++ )
                {
                    // Each call reads the next record from the stream's current position, so
                    // records arrive in file order.
                    scripMaster[ I ] = ErrorLogger.RawMemoryToStructure<Scrip_Master_New>( fis );
                    sortedCodes[ I ] = scripMaster[ I ].ExchangeCode;
                }
                fis.Close();
            }
            // With no records there is nothing to sort or place, and ScripRecords stays an empty
            // array.
            if ( sortedCodes.Length != 0 )
            {
                // Sorting the codes fixes each record's slot. The binary search then gives the
                // position where the record's code landed, so ScripRecords ends up in ascending
                // code order.
                Array.Sort( sortedCodes );
                int tmpSearach;
                for ( int I = 0; I < RecordCount; I++ )
                {
                    // Codes are assumed to be unique. If two records share a code, the search can
                    // return the same slot for both, and the later record overwrites the earlier
                    // one.
                    tmpSearach = Array.BinarySearch( sortedCodes, scripMaster[ I ].ExchangeCode );
                    // Runs before the copy so that counters, chart cursors (Mode and Flags at -1)
                    // and the five-level Depth array are in their starting state.
                    ResetScrip( tmpSearach );
                    ScripRecords[ tmpSearach ].Exchange = scripMaster[ I ].Exchange;
                    ScripRecords[ tmpSearach ].ScripCode = scripMaster[ I ].ExchangeCode;
                    // This layout has one name length and one name field, so Segment and Series
                    // share the length, and ScripName and ExpiryText share the characters.
                    ScripRecords[ tmpSearach ].Segment = scripMaster[ I ].NameLen;
                    ScripRecords[ tmpSearach ].ScripName = scripMaster[ I ].ScripNm;
                    ScripRecords[ tmpSearach ].Series = scripMaster[ I ].NameLen;
                    ScripRecords[ tmpSearach ].ExpiryText = scripMaster[ I ].ScripNm;
                }
            }
        }

        /// <summary>
        /// Same read-sort-place pattern as LoadScripMaster for BarRecord entries keyed by Sequence.
        /// It also copies strike, product, option type, expiry, margin, group and lot fields, then
        /// builds ValidTokens.
        /// </summary>
        void LoadDerivativeMaster()
        {
            BarRecord[] derivativeMaster;

            using ( FileStream fis = new FileStream( BroadCastConverterObj.RootDirectory + filePath, FileMode.OpenOrCreate, FileAccess.Read, FileShare.ReadWrite ) )
            {
                recordSize = Marshal.SizeOf( typeof( BarRecord ) );
                RecordCount = ( int )fis.Length / recordSize;

                ScripRecords = new LegacyCompleteRecord[ RecordCount ];
                sortedCodes = new int[ RecordCount ];
                derivativeMaster = new BarRecord[ RecordCount ];

                for ( int I = 0; I < RecordCount; I++ )
                {
                    derivativeMaster[ I ] = ErrorLogger.RawMemoryToStructure<BarRecord>( fis );
                    sortedCodes[ I ] = derivativeMaster[ I ].Sequence;
                }
                fis.Close();
            }
            if ( sortedCodes.Length != 0 )
            {
                Array.Sort( sortedCodes );
                int tmpSearach;
                for ( int I = 0; I < RecordCount; I++ )
                {
                    tmpSearach = Array.BinarySearch( sortedCodes, derivativeMaster[ I ].Sequence );
                    ResetScrip( tmpSearach );
                    ScripRecords[ tmpSearach ].Exchange = derivativeMaster[ I ].Marker;
                    ScripRecords[ tmpSearach ].ScripCode = derivativeMaster[ I ].Sequence;
                    ScripRecords[ tmpSearach ].Segment = derivativeMaster[ I ].Group;
                    ScripRecords[ tmpSearach ].ScripName = derivativeMaster[ I ].Code.ToCharArray();
                    ScripRecords[ tmpSearach ].Series = derivativeMaster[ I ].Type;
                    ScripRecords[ tmpSearach ].ExpiryText = derivativeMaster[ I ].Description.ToCharArray();
                    ScripRecords[ tmpSearach ].Strike = derivativeMaster[ I ].Tick;
                    ScripRecords[ tmpSearach ].ProductType = derivativeMaster[ I ].IsActive;
                    ScripRecords[ tmpSearach ].OptionType = derivativeMaster[ I ].Mode;
                    ScripRecords[ tmpSearach ].Expiry = derivativeMaster[ I ].Count;
                    ScripRecords[ tmpSearach ].Margin = derivativeMaster[ I ].Weight;
                    ScripRecords[ tmpSearach ].Group = derivativeMaster[ I ].Port;
                    ScripRecords[ tmpSearach ].MinLot = derivativeMaster[ I ].Timestamp;
                }
            }
            // Must come after the copy loop, because it reads the Expiry and ScripName values set
            // above.
            BuildValidTokens();
        }

        /// <summary>
        /// Same pattern again for McxDeriv_Master_Record keyed by code. It adds units, limits and
        /// dates, and it does not build ValidTokens.
        /// </summary>
        public void LoadMcxDerivFile()
        {
            McxDeriv_Master_Record[] mcxScripMaster;
            using ( FileStream fis = new FileStream( BroadCastConverterObj.RootDirectory + filePath, FileMode.OpenOrCreate, FileAccess.Read, FileShare.ReadWrite ) )
            {
                recordSize = Marshal.SizeOf( typeof( McxDeriv_Master_Record ) );
                RecordCount = ( int )fis.Length / recordSize;

                ScripRecords = new LegacyCompleteRecord[ RecordCount ];
                sortedCodes = new int[ RecordCount ];
                mcxScripMaster = new McxDeriv_Master_Record[ RecordCount ];

                for ( int I = 0; I < RecordCount; I++ )
                {
                    mcxScripMaster[ I ] = ErrorLogger.RawMemoryToStructure<McxDeriv_Master_Record>( fis );
                    sortedCodes[ I ] = mcxScripMaster[ I ].code;
                }
                fis.Close();
            }
            if ( sortedCodes.Length != 0 )
            {
                Array.Sort( sortedCodes );
                int tmpSearach;
                for ( int I = 0; I < RecordCount; I++ )
                {
                    tmpSearach = Array.BinarySearch( sortedCodes, mcxScripMaster[ I ].code );
                    ResetScrip( tmpSearach );
                    ScripRecords[ tmpSearach ].Exchange = mcxScripMaster[ I ].exch;
                    ScripRecords[ tmpSearach ].ScripCode = mcxScripMaster[ I ].code;
                    ScripRecords[ tmpSearach ].Segment = mcxScripMaster[ I ].Length;
                    ScripRecords[ tmpSearach ].ScripName = mcxScripMaster[ I ].name.ToCharArray();
                    ScripRecords[ tmpSearach ].Series = mcxScripMaster[ I ].DescLength;
                    ScripRecords[ tmpSearach ].ExpiryText = mcxScripMaster[ I ].Desc.ToCharArray();
                    ScripRecords[ tmpSearach ].Strike = mcxScripMaster[ I ].ULToken;
                    ScripRecords[ tmpSearach ].ProductType = mcxScripMaster[ I ].OFISType;
                    ScripRecords[ tmpSearach ].OptionType = mcxScripMaster[ I ].CPType;
                    ScripRecords[ tmpSearach ].Expiry = mcxScripMaster[ I ].ExpiryDate;
                    ScripRecords[ tmpSearach ].Margin = mcxScripMaster[ I ].StrikePrice;
                    ScripRecords[ tmpSearach ].Group = mcxScripMaster[ I ].CALevel;
                    ScripRecords[ tmpSearach ].MinLot = mcxScripMaster[ I ].MinimumLotQuantity;
                    // TrimEnd removes the trailing whitespace of the fixed-width units text.
                    ScripRecords[ tmpSearach ].TradeSymbol = mcxScripMaster[ I ].Units.TrimEnd();
                    ScripRecords[ tmpSearach ].Tag = mcxScripMaster[ I ].UnitLength;
                    ScripRecords[ tmpSearach ].Status = mcxScripMaster[ I ].Reserved1;
                    ScripRecords[ tmpSearach ].Industry = mcxScripMaster[ I ].Start;
                    ScripRecords[ tmpSearach ].Sector = mcxScripMaster[ I ].EndDate;
                    ScripRecords[ tmpSearach ].TotalValue = mcxScripMaster[ I ].MaxSingleQty;
                    ScripRecords[ tmpSearach ].Board = mcxScripMaster[ I ].MaxSingleValue;
                    ScripRecords[ tmpSearach ].Status = mcxScripMaster[ I ].Reserved1;
                }
            }
        }

        /// <summary>
        /// Sets up the converter from records already in memory instead of a file. The steps are
        /// the same as the other overload, except that groups are built with LINQ in ascending
        /// Trades order and ExchangeMO is kept for the quotes.
        /// </summary>
        public void Initialize( char exchange, string sourceKind, char recordType, string fileName, int startToken, int endToken, int capacity, List<object> masterRecords, CalmeTra.TNewExchangesMO exchangeMO )
        {
            ExchangeChar = exchange;
            SourceKind = sourceKind;
            RecordType = recordType;
            filePath = fileName;
            ExchangeMO = exchangeMO;

            // Unlike the file overload, 'D' shares its name with N, C and S here.
            if ( ExchangeChar == 'N' || ExchangeChar == 'C' || ExchangeChar == 'S' || ExchangeChar == 'D' )
                exchangeName = EmbeddedStringTable.ReadString( 53113 );
            else if ( ExchangeChar == 'M' )
                exchangeName = EmbeddedStringTable.ReadString( 53120 );
            else
                exchangeName = EmbeddedStringTable.ReadString( 53138 );

            if ( SourceKind == EmbeddedStringTable.ReadString( 9806 ) )
                broadcastVersion = EmbeddedStringTable.ReadString( 53145 );
            else
                broadcastVersion = EmbeddedStringTable.ReadString( 53158 );

            PendingIndex = -1;
            TradeDataChanged = false;
            SnapshotPending = false;
            ExchangeStatus = TNewExchangeStatus.nesNone;
            ReceivedCount = 0;
            TotalReceived = 0;
            ProcessedCount = 0;
            PendingCount = 0;
            lastPublishedCount = 0;

            BufferCapacity = capacity;
            Array.Resize( ref MessageHistory, BufferCapacity + 1 );
            RecordCount = 0;
            ScripRecords = null;

            MarketSummary.Id = 0;
            MarketSummary.Port1 = 0;
            MarketSummary.Port2 = 0;
            MarketSummary.Port3 = 0;
            MarketSummary.Port4 = 0;
            MarketSummary.Port5 = 0;
            MarketSummary.Open = 0.0;
            MarketSummary.High = 0.0;
            MarketSummary.Low = 0.0;
            MarketSummary.Hour = 0;
            MarketSummary.Minute = 0;
            MarketSummary.Close = 0.0;
            MarketSummary.Settlement = 0.0;

            // Every element of masterRecords must be a PairedRecord; the loaders cast each one.
            LoadMaster( masterRecords );

            BufferSize = startToken;
            BufferStartIndex = FindScripIndex( BufferSize );
            StartToken = startToken;
            EndToken = endToken;
            SnapshotCount = 0;

            TopTurnover = new TMArketSummaryIQSRecord[ 20 ];
            TopPercentChange = new TMArketSummaryIQSRecord[ 20 ];
            BottomPercentChange = new TMArketSummaryIQSRecord[ 20 ];

            int groupIndex = 0;
            // Keeps records with non-zero Trades, orders them by Trades, and takes the first
            // record of each distinct value. That record supplies the group's code and label.
            IEnumerable<LegacyCompleteRecord> groupedRecords = ScripRecords.AsEnumerable().Where( rec => rec.Trades != 0 ).OrderBy( rec => rec.Trades ).GroupBy( rec => rec.Trades ).Select( grp => grp.First() );
            // Count() runs the query once to size the array, and the foreach below runs it again.
            // Both runs yield the same sequence because ScripRecords is not changed in between.
            ScripGroups = new MarketSummaryListRecord[ groupedRecords.Count() ];
            foreach ( LegacyCompleteRecord rec in groupedRecords )
            {
                ScripGroups[ groupIndex ].Id = rec.Trades;
                ScripGroups[ groupIndex ].Version = rec.ScripCode;
                ScripGroups[ groupIndex ].Label = new String( rec.ExpiryText, 0, rec.Series );
                ScripGroups[ groupIndex ].Total = ErrorLogger.GetExchangeIndex( ExchangeChar, ScripGroups[ groupIndex ].Version );
                ScripGroups[ groupIndex ].DailySummaries = new TMArketSummaryIQSRecord[ 0 ];
                ScripGroups[ groupIndex ].WeeklySummaries = new TMArketSummaryIQSRecord[ 0 ];
                ScripGroups[ groupIndex ].MonthlySummaries = new TMArketSummaryIQSRecord[ 0 ];
                groupIndex++;
            }

            int index = 0;
            int val;
            for ( int I = 0; I < ScripGroups.Length; ++I )
            {
                index = 0;
                for ( int J = 0; J < ScripRecords.Length; ++J )
                {
                    // Same bit-membership rule as the file overload: group Id n tests bit n of
                    // Ticks.
                    val = System.Convert.ToInt32( Math.Pow( 2, ScripGroups[ I ].Id ) );
                    if ( ( ScripRecords[ J ].Ticks | val ) != ScripRecords[ J ].Ticks )
                        continue;
                    Array.Resize( ref ScripGroups[ I ].Codes, index + 1 );
                    ScripGroups[ I ].Codes[ index ] = J;
                    ++index;
                }
            }
        }

        /// <summary>
        /// Only two layouts here. The list has no separate MCX path, so exchange 'M' uses the
        /// derivative layout.
        /// </summary>
        void LoadMaster( List<object> masterRecords )
        {
            if ( SourceKind == EmbeddedStringTable.ReadString( 9806 ) )
                LoadScripMaster( masterRecords );
            else
                LoadDerivativeMaster( masterRecords );
        }

        /// <summary>
        /// Builds ScripRecords from the Label part of each PairedRecord, keyed by Label.Start,
        /// using the same sort and binary-search placement as the file loaders.
        /// </summary>
        void LoadScripMaster( List<object> masterRecords )
        {
            RecordCount = masterRecords.Count;
            sortedCodes = new int[ RecordCount ];
            ScripRecords = new LegacyCompleteRecord[ RecordCount ];

            PairedRecord master;
            for ( int I = 0; I < RecordCount; I++ )
            {
                master = ( PairedRecord )masterRecords[ I ];
                sortedCodes[ I ] = master.Label.Start;
            }
            if ( sortedCodes.Length != 0 )
            {
                Array.Sort( sortedCodes );
                int tmpSearach;
                for ( int I = 0; I < RecordCount; I++ )
                {
                    master = ( PairedRecord )masterRecords[ I ];
                    tmpSearach = Array.BinarySearch( sortedCodes, master.Label.Start );
                    ResetScrip( tmpSearach );
                    ScripRecords[ tmpSearach ].Exchange = master.Label.Code;
                    ScripRecords[ tmpSearach ].ScripCode = master.Label.Start;
                    ScripRecords[ tmpSearach ].Segment = master.Label.Group;
                    // PadRight gives a fixed minimum width (12 for the name, 50 for the
                    // description). Longer text is kept whole, not cut.
                    ScripRecords[ tmpSearach ].ScripName = master.Label.Text.PadRight( 12 ).ToCharArray();
                    ScripRecords[ tmpSearach ].Series = master.Label.Group;
                    ScripRecords[ tmpSearach ].ExpiryText = master.Label.Text.PadRight( 50 ).ToCharArray();
                    // FirstId becomes the group bitmask and LastId becomes the group Id. These two
                    // values drive ScripGroups in Initialize.
                    ScripRecords[ tmpSearach ].Ticks = master.FirstId;
                    ScripRecords[ tmpSearach ].Trades = master.LastId;
                }
            }
        }

        /// <summary>
        /// Same as the list-based scrip loader, but it reads the Bar part keyed by Sequence, copies
        /// the derivative fields, and then builds ValidTokens.
        /// </summary>
        void LoadDerivativeMaster( List<object> masterRecords )
        {
            RecordCount = masterRecords.Count;
            sortedCodes = new int[ RecordCount ];
            ScripRecords = new LegacyCompleteRecord[ RecordCount ];

            PairedRecord master;
            for ( int I = 0; I < RecordCount; I++ )
            {
                master = ( PairedRecord )masterRecords[ I ];
                sortedCodes[ I ] = master.Bar.Sequence;
            }
            if ( sortedCodes.Length != 0 )
            {
                Array.Sort( sortedCodes );
                int tmpSearach;
                for ( int I = 0; I < RecordCount; I++ )
                {
                    master = ( PairedRecord )masterRecords[ I ];
                    tmpSearach = Array.BinarySearch( sortedCodes, master.Bar.Sequence );
                    ResetScrip( tmpSearach );
                    ScripRecords[ tmpSearach ].Exchange = master.Bar.Marker;
                    ScripRecords[ tmpSearach ].ScripCode = master.Bar.Sequence;
                    ScripRecords[ tmpSearach ].Segment = master.Bar.Group;
                    ScripRecords[ tmpSearach ].ScripName = master.Bar.Code.PadRight( 12 ).ToCharArray();
                    ScripRecords[ tmpSearach ].Series = master.Bar.Type;
                    ScripRecords[ tmpSearach ].ExpiryText = master.Bar.Description.PadRight( 50 ).ToCharArray();
                    ScripRecords[ tmpSearach ].ProductType = master.Bar.IsActive;
                    ScripRecords[ tmpSearach ].OptionType = master.Bar.Mode;
                    ScripRecords[ tmpSearach ].Expiry = master.Bar.Count;
                    ScripRecords[ tmpSearach ].Ticks = master.FirstId;
                    ScripRecords[ tmpSearach ].Trades = master.LastId;
                }
            }
            BuildValidTokens();
        }

        /// <summary>
        /// Collects each distinct non-zero expiry from records whose short name is not one of four
        /// stored names, then sorts the list ascending.
        /// </summary>
        void BuildValidTokens()
        {
            ValidTokens = null;
            ValidTokenCount = 0;
            // Array.Resize on the null array creates RecordCount zeros, which is enough room even
            // if every record has its own expiry.
            Array.Resize( ref ValidTokens, RecordCount );

            for ( int I = 0; I < RecordCount; I++ )
            {
                if ( ScripRecords[ I ].ScripName == null )
                    continue;

                // The short name is the first Segment characters of ScripName.
                string scripName = new string( ScripRecords[ I ].ScripName ).Substring( 0, ScripRecords[ I ].Segment );
                if ( scripName == EmbeddedStringTable.ReadString( 53179 )
                    || scripName == EmbeddedStringTable.ReadString( 53188 )
                    || scripName == EmbeddedStringTable.ReadString( 53201 )
                    || scripName == EmbeddedStringTable.ReadString( 53216 ) )
                    continue;

                int expiry = ScripRecords[ I ].Expiry;
                // Zero is skipped before the Contains test, so the unfilled zero slots at the end
                // of the array can never count as an existing expiry.
                if ( expiry == 0 )
                    continue;
                if ( ValidTokens.Contains( expiry ) )
                    continue;

                ValidTokens[ ValidTokenCount ] = expiry;
                ValidTokenCount++;
            }
            // Trims the array to the number of slots actually filled.
            Array.Resize( ref ValidTokens, ValidTokenCount );

            // Exchange sort: whenever a later entry is not larger, the two swap. Example: [30, 10,
            // 20] becomes [10, 30, 20] and then [10, 20, 30].
            for ( int I = 0; I < ValidTokenCount; I++ )
            {
                for ( int J = I + 1; J < ValidTokenCount; J++ )
                {
                    if ( ValidTokens[ I ] < ValidTokens[ J ] )
                        continue;

                    int t = ValidTokens[ I ];
                    ValidTokens[ I ] = ValidTokens[ J ];
                    ValidTokens[ J ] = t;
                }
            }
        }

        /// <summary>
        /// Handles one packet. Selector 'Y' (status), 'y' (market summary) and 'L' (news end)
        /// return early. Every other selector needs the scrip given by LeadingInt: on a miss the
        /// result carries Scrip_Code_Not_Found; on a hit the record is updated for that selector
        /// and copied into the returned quote.
        /// </summary>
        public IBcastCompleteRec ProcessBroadcast( OverlayRecord packet, bool isReplay, byte[] rawData )
        {
            TotalReceived++;
            ReceivedCount++;

            // Wraps the ring position. Example: with capacity 100, the 101st packet is written to
            // slot 1 and overwrites the oldest entry.
            if ( ReceivedCount > BufferCapacity )
                ReceivedCount -= BufferCapacity;

            MessageHistory[ ReceivedCount ] = packet;

            // Every path returns this record with the exchange, code, time and selector filled in,
            // even the early returns.
            IBcastCompleteRec compRec = new IBcastCompleteRec();

            compRec.Exch = ExchangeMO;
            compRec.ExchChar = ExchangeChar;
            compRec.ScripCode = packet.LeadingInt;
            compRec.Time = packet.TrailingInt;
            compRec.ZJunk3 = packet.Selector;
            compRec.Error = false;
            compRec.ErrorMessage = TNewErrors.None;
            compRec.ExchMS = TNewExchangesMO.None;
            compRec.ExchMktMov = TNewExchangesMO.None;

            // Status packets change only ExchangeStatus and never touch a scrip.
            if ( packet.Selector == ( byte )'Y' )
            {
                UpdateExchangeStatus( packet );
                compRec.Exchstatus = ExchangeStatus;
                return compRec;
            }

            // Summary requests return a ranked list for the group and report type carried in the
            // packet, built by BuildMarketSummary.
            if ( packet.Selector == ( byte )'y' )
            {
                compRec.ExchMS = ExchangeMO;
                compRec.ExchTypeMS = packet.NarrowB;
                compRec.ReportType = ( TNewMSReportType )packet.NarrowC;
                compRec.GroupID = packet.NarrowD;
                compRec.MarketSummary = BuildMarketSummary( compRec.GroupID, compRec.ReportType );
                return compRec;
            }

            // Advance/decline figures are kept in MarketSummary so that later quotes repeat them.
            // Processing then goes on to the scrip lookup below, like any other packet.
            if ( packet.Selector == ( byte )'I' ||
                packet.Selector == ( byte )'i' )
            {
                MarketSummary.Port1 = packet.PortA;
                MarketSummary.Port2 = packet.PortB;
                MarketSummary.Port3 = packet.PortC;
                MarketSummary.Open = packet.PortWide;
                MarketSummary.High = packet.PortSpan;
                MarketSummary.Low = packet.PortFlagA;

                compRec.Adv = packet.PortA;
                compRec.Dec = packet.PortB;
                compRec.Same = packet.PortC;
                compRec.AdvVal = packet.PortWide;
                compRec.DecVal = packet.PortSpan;
                compRec.SameVal = packet.PortFlagA;
            }

            // News comes in pieces: 'J' starts the text, 'K' appends to it, and 'L' hands out the
            // whole message and clears it. After 'J' and 'K' the packet still goes on to the scrip
            // lookup.
            if ( packet.Selector == ( byte )'J' ||
                packet.Selector == ( byte )'K' ||
                packet.Selector == ( byte )'L' )
            {
                switch ( ( char )packet.Selector )
                {
                    case 'J':
                        {
                            exchangeMessage = "";
                            // The packet bytes are read again as a different record layout, and
                            // the text is cut to the length field that layout carries.
                            SessionRecord2 nwsType1 = ErrorLogger.RawMemoryToStructure<SessionRecord2>( ErrorLogger.ToBytes( packet ) );
                            exchangeMessage = new string( nwsType1.Token ).Substring( 0, nwsType1.Length );
                        }
                        break;

                    case 'K':
                        {
                            NestedBlock nwstype2 = ErrorLogger.RawMemoryToStructure<NestedBlock>( ErrorLogger.ToBytes( packet ) );
                            exchangeMessage += new string( nwstype2.Payload ).Substring( 0, nwstype2.Checksum );
                        }
                        break;

                    case 'L':
                        {
                            compRec.ExchangeMessage = exchangeMessage;
                            exchangeMessage = "";
                            return compRec;
                        }
                }
            }

            // Any selector not handled above needs a known scrip. A negative index means the code
            // is not in sortedCodes.
            int mainIndex = FindScripIndex( packet.LeadingInt );
            if ( mainIndex < 0 )
            {
                compRec.Error = true;
                compRec.ErrorMessage = TNewErrors.Scrip_Code_Not_Found;
                return compRec;
            }

            switch ( ( char )packet.Selector )
            {
                // Trade packet. It is refused when its time is earlier than the last trade time,
                // or when its cumulative quantity did not grow past the stored one.
                case 'A':
                    {
                        if ( packet.TrailingInt < ScripRecords[ mainIndex ].BuyCount )
                        {
                            compRec.Error = true;
                            compRec.ErrorMessage = TNewErrors.Bad_Time;
                            return compRec;
                        }
                        if ( packet.Offset <= ScripRecords[ mainIndex ].BidOffer.Counter )
                        {
                            compRec.Error = true;
                            compRec.ErrorMessage = TNewErrors.Bad_Volume;
                            return compRec;
                        }
                        ScripRecords[ mainIndex ].BidOffer.TradeCount++;

                        // Trade 1 clears the tick flag. Trade 2 stores the previous price and the
                        // move. From trade 3 on, the flag shows whether the previous move went up
                        // or down. Example: prices 100, 102, 101 give ' ', then AveragePrice 100
                        // with HighPrice 2, then 'U' with HighPrice -1.
                        switch ( ScripRecords[ mainIndex ].BidOffer.TradeCount )
                        {
                            case 1:
                                {
                                    ScripRecords[ mainIndex ].Flag = ' ';
                                    ScripRecords[ mainIndex ].AveragePrice = 0.0f;		//	Last time LTP
                                    ScripRecords[ mainIndex ].HighPrice = 0.0f;
                                }
                                break;

                            case 2:
                                {
                                    ScripRecords[ mainIndex ].Flag = ' ';
                                    ScripRecords[ mainIndex ].AveragePrice = ScripRecords[ mainIndex ].PriceChange;
                                    ScripRecords[ mainIndex ].HighPrice = ( packet.Scalar - ScripRecords[ mainIndex ].PriceChange );
                                }
                                break;

                            default:

                                // PriceChange still holds the previous trade price here; it is
                                // replaced further down.
                                if ( ScripRecords[ mainIndex ].PriceChange > ScripRecords[ mainIndex ].AveragePrice )
                                    ScripRecords[ mainIndex ].Flag = 'U';
                                else if ( ScripRecords[ mainIndex ].PriceChange < ScripRecords[ mainIndex ].AveragePrice )
                                    ScripRecords[ mainIndex ].Flag = 'D';

                                ScripRecords[ mainIndex ].AveragePrice = ScripRecords[ mainIndex ].PriceChange;
                                ScripRecords[ mainIndex ].HighPrice = packet.Scalar - ScripRecords[ mainIndex ].PriceChange;
                                break;
                        }
                        // Volume and BuyCount both keep the last trade time; the 'A' and 'H' time
                        // checks compare against them.
                        ScripRecords[ mainIndex ].Volume = packet.TrailingInt;
                        ScripRecords[ mainIndex ].BuyCount = packet.TrailingInt;
                        ScripRecords[ mainIndex ].OpenInterest = packet.Counter;
                        ScripRecords[ mainIndex ].PriceChange = packet.Scalar;
                        ScripRecords[ mainIndex ].TickCount = ScripRecords[ mainIndex ].BidOffer.Counter;
                        ScripRecords[ mainIndex ].BidOffer.LastRate = packet.Scalar;
                        ScripRecords[ mainIndex ].BidOffer.Counter = packet.Offset;
                        // Trade value is the packet's Weight multiplied by the cumulative quantity
                        // in Offset.
                        ScripRecords[ mainIndex ].BidOffer.TradeValue = packet.Weight * packet.Offset;
                        ScripRecords[ mainIndex ].LowPrice = packet.Weight;
                        ScripRecords[ mainIndex ].OpenPrice = packet.Checksum;

                        // Percent change against LastPrice, the base price from 'G' packets.
                        // Example: LastRate 105 against LastPrice 100 gives 5. A base of 0.01 or
                        // less leaves the old value.
                        if ( ScripRecords[ mainIndex ].LastPrice > 0.01f )
                            ScripRecords[ mainIndex ].Turnover = ( ( (ScripRecords[mainIndex].BidOffer.LastRate - ScripRecords[mainIndex].LastPrice)) / ScripRecords[mainIndex].LastPrice ) * 100;

                        // The chart grows in steps of 50. Starting from Mode -1 and Sequence 0,
                        // the first trade grows it to 50 and writes slot 0. When slot 49 has been
                        // written, the next trade grows it to 100.
                        if ( ScripRecords[ mainIndex ].Mode == ScripRecords[ mainIndex ].Sequence - 1 )
                        {
                            ScripRecords[ mainIndex ].Sequence += 50;
                            Array.Resize( ref ScripRecords[ mainIndex ].IntradayChart, ScripRecords[ mainIndex ].Sequence );
                        }

                        if ( ++ScripRecords[ mainIndex ].Mode < ScripRecords[ mainIndex ].Sequence )
                        {
                            ScripRecords[ mainIndex ].IntradayChart[ ScripRecords[ mainIndex ].Mode ].DtTm = packet.TrailingInt;
                            ScripRecords[ mainIndex ].IntradayChart[ ScripRecords[ mainIndex ].Mode ].Rate = packet.Scalar;
                            ScripRecords[ mainIndex ].IntradayChart[ ScripRecords[ mainIndex ].Mode ].Qty = ( UInt32 )packet.Offset;
                        }
                        break;
                    }

                // Five depth levels. Each packet replaces one level and records its time in
                // SellCount.
                case 'B':
                case 'C':
                case 'D':
                case 'E':
                case 'F':

                    ScripRecords[ mainIndex ].SellCount = packet.TrailingInt;
                    // The selector minus 'B' gives the level, so 'B' goes to Depth[0] and 'F' goes
                    // to Depth[4].
                    ScripRecords[ mainIndex ].Depth[ System.Convert.ToInt32( packet.Selector ) - System.Convert.ToInt32( ( byte )'B' ) ] = packet;

                    break;

                // Open/high/low packet. Fee and Tax take the stored high and low when present, and
                // the packet's values otherwise. They are captured before the stored values are
                // replaced.
                case 'G':
                    {
                        if ( System.Convert.ToSingle( ScripRecords[ mainIndex ].BidOffer.RollValue ) == 0.0f )
                        {
                            ScripRecords[ mainIndex ].Fee = packet.RollValue;
                        }
                        else
                        {
                            ScripRecords[ mainIndex ].Fee = ScripRecords[ mainIndex ].BidOffer.RollValue;
                        }
                        if ( System.Convert.ToSingle( ScripRecords[ mainIndex ].BidOffer.YawValue ) == 0.0f )
                        {
                            ScripRecords[ mainIndex ].Tax = packet.YawValue;
                        }
                        else

                            ScripRecords[ mainIndex ].Tax = ScripRecords[ mainIndex ].BidOffer.YawValue;

                        ScripRecords[ mainIndex ].BidOffer.PitchValue = packet.PitchValue;
                        ScripRecords[ mainIndex ].BidOffer.RollValue = packet.RollValue;
                        ScripRecords[ mainIndex ].BidOffer.YawValue = packet.YawValue;
                        // LastPrice is the base for Turnover and PointsChange in every later
                        // quote.
                        ScripRecords[ mainIndex ].LastPrice = packet.HeadingValue;
                    }
                    break;

                //  Yearly Range !!!
                case 'g':
                    {
                        // Yearly high and low, which the check after the switch can widen.
                        ScripRecords[ mainIndex ].Rho = packet.TiltValue;
                        ScripRecords[ mainIndex ].Theta = packet.TwistValue;
                    }
                    break;

                //  Intra-Day Session !!!
                case 'H':
                    {
                        // Same time rule as trades: a packet older than the last stored time is
                        // refused with Bad_Time.
                        if ( packet.TrailingInt < ScripRecords[ mainIndex ].Volume )
                        {
                            compRec.Error = true;
                            compRec.ErrorMessage = TNewErrors.Bad_Time;
                            return compRec;
                        }

                        ScripRecords[ mainIndex ].Volume = packet.TrailingInt;
                        ScripRecords[ mainIndex ].BidOffer.LastRate = packet.LiftValue;
                        ScripRecords[ mainIndex ].BidOffer.Counter = packet.LiftOffset;
                        ScripRecords[ mainIndex ].BidOffer.TradeValue = packet.LiftScale;
                        // Each accepted packet of this kind adds one to the trade count, just as a
                        // trade does.
                        ScripRecords[ mainIndex ].BidOffer.TradeCount++;
                        ScripRecords[ mainIndex ].OpenInterest = packet.LiftCount;
                        ScripRecords[ mainIndex ].PriceChange = packet.LiftValue;

                        // Same growth in steps of 50 as the trade chart above, but the quantity
                        // comes from LiftOffset.
                        if ( ScripRecords[ mainIndex ].Mode == ScripRecords[ mainIndex ].Sequence - 1 )
                        {
                            ScripRecords[ mainIndex ].Sequence += 50;
                            Array.Resize( ref ScripRecords[ mainIndex ].IntradayChart, ScripRecords[ mainIndex ].Sequence );
                        }

                        if ( ++ScripRecords[ mainIndex ].Mode < ScripRecords[ mainIndex ].Sequence )
                        {
                            ScripRecords[ mainIndex ].IntradayChart[ ScripRecords[ mainIndex ].Mode ].DtTm = packet.TrailingInt;
                            ScripRecords[ mainIndex ].IntradayChart[ ScripRecords[ mainIndex ].Mode ].Rate = packet.Scalar;
                            ScripRecords[ mainIndex ].IntradayChart[ ScripRecords[ mainIndex ].Mode ].Qty = ( UInt32 )packet.LiftOffset;
                        }
                    }
                    break;

                //  Open Interest Data !!!
                case 'X':
                    {
                        // Stores total buy and sell quantities and open-interest figures. Quotes
                        // read OpenPrice, ClosePrice and Settlement back as open interest unless
                        // RecordType is 'C'.
                        ScripRecords[ mainIndex ].SellCount = packet.TrailingInt;
                        ScripRecords[ mainIndex ].BuyTotal = packet.UnsignedA;
                        ScripRecords[ mainIndex ].SellTotal = packet.UnsignedB;
                        ScripRecords[ mainIndex ].OpenPrice = packet.BlockA;
                        ScripRecords[ mainIndex ].ClosePrice = packet.BlockB;
                        ScripRecords[ mainIndex ].Settlement = packet.BlockC;
                    }
                    break;

                //  Previous Day Trade !!!
                case 'Z':
                    {
                        // Restores the previous day's quantity, price and time into the fields
                        // that trades use.
                        ScripRecords[ mainIndex ].OpenInterest = packet.IndexBase;
                        ScripRecords[ mainIndex ].PriceChange = packet.IndexScale;
                        ScripRecords[ mainIndex ].BuyCount = packet.IndexA;
                    }
                    break;

                case 'z':
                    {
                        // Stores five values. The stored open (PitchValue) is then compared with
                        // two of them to set IsHalted or IsCallAuction. Either flag, once set,
                        // stays set.
                        ScripRecords[ mainIndex ].Volatility = packet.GainA;
                        ScripRecords[ mainIndex ].Intrinsic = packet.GainB;
                        ScripRecords[ mainIndex ].TimeValue = packet.GainC;
                        ScripRecords[ mainIndex ].Spot = packet.GainE;
                        ScripRecords[ mainIndex ].Forward = packet.GainD;

                        // When the stored PitchValue is above Intrinsic, IsHalted is set;
                        // otherwise, when it is below TimeValue, IsCallAuction is set. Either way
                        // Minute takes the packet time.
                        if ( ScripRecords[ mainIndex ].BidOffer.PitchValue > ScripRecords[ mainIndex ].Intrinsic )
                        {
                            ScripRecords[ mainIndex ].IsHalted = true;
                            ScripRecords[ mainIndex ].Minute = packet.TrailingInt;
                        }
                        else
                    if ( ScripRecords[ mainIndex ].BidOffer.PitchValue < ScripRecords[ mainIndex ].TimeValue )
                        {
                            ScripRecords[ mainIndex ].IsCallAuction = true;
                            ScripRecords[ mainIndex ].Minute = packet.TrailingInt;
                        }
                    }
                    break;

                case 'm':
                    {
                        // Stores three values and appends a range entry made of Tier and
                        // OpenPrice.
                        ScripRecords[ mainIndex ].Tier = packet.TrailingInt;
                        ScripRecords[ mainIndex ].OpenPrice = packet.WordA;
                        ScripRecords[ mainIndex ].ClosePrice = packet.WordB;
                        ScripRecords[ mainIndex ].Settlement = packet.WordC;

                        // DepthRanges grows by 10 when full. From the reset state (Spread 0,
                        // Precision 0), the first packet creates 10 slots, and the eleventh grows
                        // them to 20.
                        if ( ScripRecords[ mainIndex ].Spread >= ScripRecords[ mainIndex ].Precision )
                        {
                            ScripRecords[ mainIndex ].Precision += 10;
                            Array.Resize( ref ScripRecords[ mainIndex ].DepthRanges, ScripRecords[ mainIndex ].Precision );
                        }
                        ScripRecords[ mainIndex ].DepthRanges[ ScripRecords[ mainIndex ].Spread ].Low = ScripRecords[ mainIndex ].Tier;
                        ScripRecords[ mainIndex ].DepthRanges[ ScripRecords[ mainIndex ].Spread ].High = ScripRecords[ mainIndex ].OpenPrice;
                        ScripRecords[ mainIndex ].Spread++;
                    }
                    break;

                case 'W':
                    {
                        ScripRecords[ mainIndex ].Gamma = packet.RealB;
                        ScripRecords[ mainIndex ].Delta = packet.RealA;
                        ScripRecords[ mainIndex ].Lots = packet.RealCount;
                    }
                    break;

                // Starts a chart download. With ShortL 'D', the intraday chart is extended by
                // ShortK slots and Rank 1 sends later 't' packets there. Otherwise TradeChart is
                // sized to ShortK entries, and StatusCode -1 is the cursor before the first entry.
                case 's':
                    if ( packet.ShortL == ( byte )'D' )
                    {
                        if ( packet.ShortK > 0 )
                        {
                            ScripRecords[ mainIndex ].Rank = 1;
                            ScripRecords[ mainIndex ].Sequence += packet.ShortK;
                            Array.Resize( ref ScripRecords[ mainIndex ].IntradayChart, ScripRecords[ mainIndex ].Sequence );
                        }
                        else
                        {
                            ScripRecords[ mainIndex ].Hour = 0;
                        }
                    }
                    else
                    {
                        // Flags holds the expected entry count. A count of zero marks the download
                        // as done at once.
                        ScripRecords[ mainIndex ].StatusCode = -1;
                        ScripRecords[ mainIndex ].Flags = packet.ShortK;

                        if ( ScripRecords[ mainIndex ].Flags == 0 )
                        {
                            PendingIndex = -1;
                        }
                        Array.Resize( ref ScripRecords[ mainIndex ].TradeChart, packet.ShortK );
                    }
                    break;

                // Chart data, one or two points per packet. A second point is present only when
                // FloatFlags is positive.
                case 't':
                    if ( ScripRecords[ mainIndex ].Rank == 1 )
                    {
                        if ( ++ScripRecords[ mainIndex ].Mode < ScripRecords[ mainIndex ].Sequence )
                        {
                            ScripRecords[ mainIndex ].IntradayChart[ ScripRecords[ mainIndex ].Mode ].DtTm = packet.TrailingInt;
                            ScripRecords[ mainIndex ].IntradayChart[ ScripRecords[ mainIndex ].Mode ].Rate = packet.FloatA;
                            // Intraday quantities are running totals kept in Hour. Example: Hour 0
                            // with FloatCount 10 stores 10; a second point with FloatFlags 5 then
                            // stores 15.
                            ScripRecords[ mainIndex ].IntradayChart[ ScripRecords[ mainIndex ].Mode ].Qty = ( UInt32 )( ScripRecords[ mainIndex ].Hour + packet.FloatCount );
                            ScripRecords[ mainIndex ].Hour = ( int )ScripRecords[ mainIndex ].IntradayChart[ ScripRecords[ mainIndex ].Mode ].Qty;

                            if ( packet.FloatFlags > 0 && ScripRecords[ mainIndex ].Mode + 1 < ScripRecords[ mainIndex ].Sequence )
                            {
                                ScripRecords[ mainIndex ].Mode++;
                                ScripRecords[ mainIndex ].IntradayChart[ ScripRecords[ mainIndex ].Mode ].DtTm = packet.FloatTail;
                                ScripRecords[ mainIndex ].IntradayChart[ ScripRecords[ mainIndex ].Mode ].Rate = packet.FloatB;
                                ScripRecords[ mainIndex ].IntradayChart[ ScripRecords[ mainIndex ].Mode ].Qty = ( UInt32 )( ScripRecords[ mainIndex ].Hour + packet.FloatFlags );
                                ScripRecords[ mainIndex ].Hour = ( int )ScripRecords[ mainIndex ].IntradayChart[ ScripRecords[ mainIndex ].Mode ].Qty;
                            }
                        }
                    }
                    else
                    {
                        // The cursor moves first. When it reaches the expected count, the download
                        // is marked done and the quote returns without its price fields being
                        // filled.
                        if ( ++ScripRecords[ mainIndex ].StatusCode >= ScripRecords[ mainIndex ].Flags )
                        {
                            PendingIndex = -1;
                            return compRec;
                        }
                        ScripRecords[ mainIndex ].TradeChart[ ScripRecords[ mainIndex ].StatusCode ].DtTm = packet.TrailingInt;
                        ScripRecords[ mainIndex ].TradeChart[ ScripRecords[ mainIndex ].StatusCode ].Rate = packet.FloatA;
                        ScripRecords[ mainIndex ].TradeChart[ ScripRecords[ mainIndex ].StatusCode ].Qty = ( UInt32 )packet.FloatCount;

                        if ( packet.FloatFlags > 0 )
                        {
                            if ( ++ScripRecords[ mainIndex ].StatusCode >= ScripRecords[ mainIndex ].Flags )
                            {
                                PendingIndex = -1;
                                return compRec;
                            }
                            ScripRecords[ mainIndex ].TradeChart[ ScripRecords[ mainIndex ].StatusCode ].DtTm = packet.FloatTail;
                            ScripRecords[ mainIndex ].TradeChart[ ScripRecords[ mainIndex ].StatusCode ].Rate = packet.FloatB;
                            ScripRecords[ mainIndex ].TradeChart[ ScripRecords[ mainIndex ].StatusCode ].Qty = ( UInt32 )packet.FloatFlags;
                        }
                    }
                    break;

                case 'u':
                    if ( ScripRecords[ mainIndex ].Rank == 1 )
                    {
                        // Despite the name, this sort puts the chart in ascending time order over
                        // slots 0 to Mode.
                        SortChartByTimeDescending( ScripRecords[ mainIndex ].IntradayChart, 0, ScripRecords[ mainIndex ].Mode );
                        ScripRecords[ mainIndex ].Hour = 0;
                        // One pass over the chart: where two neighbours share a time and the first
                        // has the larger quantity, they swap. This puts lower running totals
                        // first, which a single pass does for neighbouring pairs only.
                        for ( int I = 1; I < ScripRecords[ mainIndex ].IntradayChart.Length; I++ )
                        {
                            if ( ScripRecords[ mainIndex ].IntradayChart[ I - 1 ].DtTm != ScripRecords[ mainIndex ].IntradayChart[ I ].DtTm )
                                continue;
                            if ( ScripRecords[ mainIndex ].IntradayChart[ I - 1 ].Qty <= ScripRecords[ mainIndex ].IntradayChart[ I ].Qty )
                                continue;

                            IBcastChartDataRec tem = ScripRecords[ mainIndex ].IntradayChart[ I ];
                            ScripRecords[ mainIndex ].IntradayChart[ I ] = ScripRecords[ mainIndex ].IntradayChart[ I - 1 ];
                            ScripRecords[ mainIndex ].IntradayChart[ I - 1 ] = tem;
                        }
                    }
                    else
                    {
                        PendingIndex = -1;
                        // Closes a trade-chart download. Flags is cut to the number of entries
                        // actually received, StatusCode + 1.
                        if ( ScripRecords[ mainIndex ].Flags > ScripRecords[ mainIndex ].StatusCode + 1 )
                            ScripRecords[ mainIndex ].Flags = ScripRecords[ mainIndex ].StatusCode + 1;
                    }
                    // Both flags tell the caller that chart data changed.
                    TradeDataChanged = true;
                    ChartDataChanged = true;
                    break;

                case 'p':
                    // Opens a market-movement list of ShortE entries, and Multiplier is the fill
                    // cursor for 'q' packets.
                    ScripRecords[ mainIndex ].Multiplier = 0;
                    ScripRecords[ mainIndex ].MarketMovement = new IBcastMktMovmntRec[ packet.ShortE ];
                    break;

                case 'q':
                    {
                        int divisor;
                        // Prices arrive as offsets from LongA in hundredths, or in ten-thousandths
                        // when Marker is 'C'. Example: LongA 12345 and ShortF 55 with divisor 100
                        // give Open 123.45 and High 124.00.
                        if ( packet.Marker == ( byte )'C' )
                            divisor = 10000;
                        else
                            divisor = 100;

                        ScripRecords[ mainIndex ].MarketMovement[ ScripRecords[ mainIndex ].Multiplier ].Time = packet.TrailingInt;
                        ScripRecords[ mainIndex ].MarketMovement[ ScripRecords[ mainIndex ].Multiplier ].Open = ( float )packet.LongA / ( float )divisor;
                        ScripRecords[ mainIndex ].MarketMovement[ ScripRecords[ mainIndex ].Multiplier ].High = ( float )( packet.ShortF + packet.LongA ) / ( float )divisor;
                        ScripRecords[ mainIndex ].MarketMovement[ ScripRecords[ mainIndex ].Multiplier ].Low = ( float )( packet.ShortG + packet.LongA ) / ( float )divisor;
                        ScripRecords[ mainIndex ].MarketMovement[ ScripRecords[ mainIndex ].Multiplier ].Close = ( float )( packet.ShortH + packet.LongA ) / ( float )divisor;
                        ScripRecords[ mainIndex ].MarketMovement[ ScripRecords[ mainIndex ].Multiplier ].Qty = packet.UnsignedC;
                        ScripRecords[ mainIndex ].MarketMovement[ ScripRecords[ mainIndex ].Multiplier ].ATP = ( float )( packet.ShortI + packet.LongA ) / ( float )divisor;
                        // RealD is scaled up by 100000, the same factor that turnover values are
                        // divided by elsewhere.
                        ScripRecords[ mainIndex ].MarketMovement[ ScripRecords[ mainIndex ].Multiplier ].Value = packet.RealD * 100000f;
                        ScripRecords[ mainIndex ].Multiplier++;
                    }
                    break;

                case 'r':
                    // Only marks chart data as changed; no record field moves.
                    ChartDataChanged = true;
                    break;

                default:
                    break;
            }

            // After any update, the yearly high is raised to the day's high when the day's high
            // exceeds it. The yearly low is lowered to the day's low when it is unset (zero or
            // less) or higher.
            if ( ScripRecords[ mainIndex ].BidOffer.RollValue > ScripRecords[ mainIndex ].Rho )
                ScripRecords[ mainIndex ].Rho = ScripRecords[ mainIndex ].BidOffer.RollValue;

            if ( ScripRecords[ mainIndex ].Theta <= 0.0f || ScripRecords[ mainIndex ].BidOffer.YawValue < ScripRecords[ mainIndex ].Theta )
                ScripRecords[ mainIndex ].Theta = ScripRecords[ mainIndex ].BidOffer.YawValue;

            // From here on the quote is built from the record's current state, whichever selector
            // arrived.
            compRec.LTP = ScripRecords[ mainIndex ].PriceChange;
            compRec.LTQ = ScripRecords[ mainIndex ].OpenInterest;
            compRec.CumQty = ScripRecords[ mainIndex ].BidOffer.Counter;
            compRec.ATP = ScripRecords[ mainIndex ].LowPrice;
            compRec.PercentChange = ScripRecords[ mainIndex ].Turnover;
            compRec.PointsChange = ScripRecords[ mainIndex ].BidOffer.LastRate - ScripRecords[ mainIndex ].LastPrice;

            // Without both a current and a base price there is no meaningful move, so it reports
            // 0.
            if ( ScripRecords[ mainIndex ].BidOffer.LastRate <= 0.0f || ScripRecords[ mainIndex ].LastPrice <= 0.0f)
                compRec.PointsChange = 0.0f;

            // Always five bid/offer levels, copied from the five stored depth packets.
            Array.Resize( ref compRec.BidOffer, 5 );
            for ( int J = 0; J < compRec.BidOffer.Length; J++ )
            {
                compRec.BidOffer[ J ].BidOrder = ScripRecords[ mainIndex ].Depth[ J ].RawShort;
                compRec.BidOffer[ J ].BidQty = ScripRecords[ mainIndex ].Depth[ J ].RawCounter;
                compRec.BidOffer[ J ].BidRate = ScripRecords[ mainIndex ].Depth[ J ].RawScalar;
                compRec.BidOffer[ J ].OfferOrder = ScripRecords[ mainIndex ].Depth[ J ].RawFlags;
                compRec.BidOffer[ J ].OfferQty = ScripRecords[ mainIndex ].Depth[ J ].RawOffset;
                compRec.BidOffer[ J ].OfferRate = ScripRecords[ mainIndex ].Depth[ J ].RawAngle;
            }
            compRec.Open = ScripRecords[ mainIndex ].BidOffer.PitchValue;
            compRec.High = ScripRecords[ mainIndex ].BidOffer.RollValue;
            compRec.Low = ScripRecords[ mainIndex ].BidOffer.YawValue;
            compRec.PrevDayClose = ScripRecords[ mainIndex ].LastPrice;
            compRec.YearlyHigh = ScripRecords[ mainIndex ].Rho;
            compRec.YearlyLow = ScripRecords[ mainIndex ].Theta;
            compRec.IndexValue = ScripRecords[ mainIndex ].PriceChange;
            compRec.ExchQty = ScripRecords[ mainIndex ].BidOffer.Counter;
            compRec.ExchValue = ScripRecords[ mainIndex ].BidOffer.TradeValue;
            compRec.Adv = MarketSummary.Port1;
            compRec.Dec = MarketSummary.Port2;
            compRec.Same = MarketSummary.Port3;
            // MarketSummary keeps these values as doubles, so they are cast to the quote's integer
            // fields here, with SameVal as UInt16.
            compRec.AdvVal = ( Int32 )MarketSummary.Open;
            compRec.DecVal = ( Int32 )MarketSummary.High;
            compRec.SameVal = ( UInt16 )MarketSummary.Low;
            compRec.ExchangeMessage = exchangeMessage;

            // Open interest is reported only when RecordType is not 'C'.
            if ( RecordType != 'C' )
            {
                compRec.OpenInterest = ScripRecords[ mainIndex ].OpenPrice;
                compRec.OpenInterestHigh = ScripRecords[ mainIndex ].ClosePrice;
                compRec.OpenInterestLow = ScripRecords[ mainIndex ].Settlement;
            }
            else
            {
                compRec.OpenInterest = 0;
                compRec.OpenInterestHigh = 0;
                compRec.OpenInterestLow = 0;
            }
            compRec.UpperCktLimit = ScripRecords[ mainIndex ].Delta;
            compRec.LowerCktLimit = ScripRecords[ mainIndex ].Gamma;
            compRec.FreezQty = ScripRecords[ mainIndex ].Lots;
            compRec.TotalBuyQty = ScripRecords[ mainIndex ].BuyTotal;
            compRec.TotalSellQty = ScripRecords[ mainIndex ].SellTotal;
            compRec.Exchstatus = ExchangeStatus;
            compRec.PrevDayTime = ScripRecords[ mainIndex ].BuyCount;
            compRec.PrevDayPrice = ScripRecords[ mainIndex ].PriceChange;
            compRec.PrevDayQty = ScripRecords[ mainIndex ].OpenInterest;

            // ScripName is taken from ExpiryText cut to Series characters. It is left unset when
            // the record has no text.
            if ( ScripRecords[ mainIndex ].ExpiryText != null )
                compRec.ScripName = new String( ScripRecords[ mainIndex ].ExpiryText, 0, ScripRecords[ mainIndex ].Series );

            compRec.Expiry = ScripRecords[ mainIndex ].Expiry;
            compRec.StrikePrice = ScripRecords[ mainIndex ].Margin;
            compRec.CPType = ScripRecords[ mainIndex ].OptionType;
            compRec.ULToken = ScripRecords[ mainIndex ].Strike;
            compRec.OFISType = ScripRecords[ mainIndex ].ProductType;
            compRec.MinimumLotQty = ScripRecords[ mainIndex ].MinLot;
            compRec.CALevel = ( Byte )ScripRecords[ mainIndex ].Group;
            // Arrays are reference types, so the quote shares the record's chart arrays. A later
            // Array.Resize in this method replaces the record's array and leaves the quote holding
            // the old one.
            compRec.IntraDayData = ScripRecords[ mainIndex ].TradeChart;
            compRec.TradeArray = ScripRecords[ mainIndex ].IntradayChart;
            return compRec;
        }

        /// <summary>
        /// Binary search on sortedCodes with a one-entry cache. A found code gives its ScripRecords
        /// index; a missing code gives a negative value, which callers treat as not found.
        /// </summary>
        public int FindScripIndex( int scripCode )
        {
            int tmpSearach = -1;
            if ( scripCode == lastSearchedCode )
                return lastSearchedIndex;
            else
            {
                tmpSearach = Array.BinarySearch( sortedCodes, scripCode );
                lastSearchedCode = scripCode;
                lastSearchedIndex = tmpSearach;
                return tmpSearach;
            }
        }

        /// <summary>
        /// Puts one record into its empty state before the master data is copied in. Mode and Flags
        /// start at -1 because the chart cursors are incremented before each write.
        /// </summary>
        void ResetScrip(int index)
        {
            ScripRecords[ index].BidOffer.PitchValue = 0.0f;
            ScripRecords[index].BidOffer.RollValue = 0.0f;
            ScripRecords[ index].BidOffer.YawValue = 0.0f;
            ScripRecords[ index].BidOffer.LastRate = 0.0f;
            ScripRecords[ index].BidOffer.TradeCount = 0;
            ScripRecords[ index].BidOffer.TradeValue = 0.0f;
            ScripRecords[ index].BidOffer.Counter = 0;
            ScripRecords[ index].LastPrice = 0.0f;
            ScripRecords[ index].Volume = 0;
            ScripRecords[ index].BuyCount = 0;
            ScripRecords[ index].OpenInterest = 0;
            ScripRecords[ index].PriceChange = 0.0f;
            ScripRecords[ index].SellCount = 0;
            ScripRecords[ index].HighPrice = 0.0f;
            ScripRecords[ index].LowPrice = 0.0f;
            ScripRecords[ index].Flag = ' ';
            ScripRecords[ index].AveragePrice = 0.0f;
            ScripRecords[ index].LotSize = 0;
            ScripRecords[ index].Turnover = 0.0f;
            ScripRecords[ index].StatusCode = 0;
            ScripRecords[ index].TradeChart = null;
            ScripRecords[ index].Flags = -1;
            ScripRecords[ index].Mode = -1;
            ScripRecords[ index].IntradayChart = null;
            ScripRecords[ index].Sequence = 0;
            ScripRecords[ index].Rank = 0;
            ScripRecords[ index].Hour = 0;
            ScripRecords[ index].SummaryRanges = null;
            ScripRecords[ index].BookLevel = 0;
            ScripRecords[ index].Category = 0;
            ScripRecords[ index].DepthRanges = null;
            ScripRecords[ index].Spread = 0;
            ScripRecords[ index].Precision = 0;
            // A fresh array of five default packets, one per depth level from 'B' to 'F'.
            ScripRecords[ index].Depth = new OverlayRecord[ 5 ];


            for ( int I = 1; I < 5; I++ )
            {
                ScripRecords[ index].Depth[ I ].RawCounter = 0;
                ScripRecords[ index].Depth[ I ].RawScalar = 0.0f;
                ScripRecords[ index].Depth[ I ].RawShort = 0;
                ScripRecords[ index].Depth[ I ].RawOffset = 0;
                ScripRecords[ index].Depth[ I ].RawAngle = 0.0f;
                ScripRecords[ index].Depth[ I ].RawFlags = 0;
            }
            ScripRecords[ index].BuyTotal = 0;
            ScripRecords[ index].SellTotal = 0;
            ScripRecords[ index].HighCircuit = 0.0f;
            ScripRecords[ index].LowCircuit = 0.0f;
            ScripRecords[ index].Strike = 0;
            ScripRecords[ index].ProductType = 0;
            ScripRecords[ index].OptionType = 0;
            ScripRecords[ index].Expiry = 0;
            ScripRecords[ index].Margin = 0.0f;
            ScripRecords[ index].Group = 0;
            ScripRecords[ index].MinLot = 0;
            ScripRecords[ index].OpenPrice = 0;
            ScripRecords[ index].ClosePrice = 0;
            ScripRecords[ index].Settlement = 0;
            ScripRecords[ index].Tier = 0;
            ScripRecords[ index].IsSuspended = false;
            ScripRecords[ index].Delta = 0.0f;
            ScripRecords[ index].Gamma = 0.0f;
            ScripRecords[ index].Lots = 0;
        }

        /// <summary>
        /// Sets both the enum status and the raw byte from BitsA. Packets with any selector other
        /// than 'Y' are ignored.
        /// </summary>
        void UpdateExchangeStatus(OverlayRecord packet)
        {
            if ( packet.Selector != ( byte )'Y' )
                return;

            ExchangeStatus = ( TNewExchangeStatus )packet.BitsA;
            StatusCode = packet.BitsA;
        }
        
        /// <summary>
        /// Rebuilds the top-20 turnover, top-20 gainers and bottom-20 lists from the traded
        /// records. It does nothing until PendingCount passes the count seen at the previous run,
        /// and it also stops early when no record qualifies.
        /// </summary>
        public void PublishMarketSummary()
        {
            if ( lastPublishedCount >= PendingCount )
                return;

            int maxIndex;
            // Records before the start token's slot are scanned, except that RecordType 'D' scans
            // all of them. A negative BufferStartIndex means none are scanned.
            maxIndex = BufferStartIndex;
            if ( RecordType == 'D' )
                maxIndex = RecordCount;

            int J = 0;
            // First pass counts qualifying records so that the buffer can be sized exactly. The
            // second pass must apply the same filters, or the indexes would not line up.
            for ( int I = 0; I < maxIndex; I++ )
            {
                if ( ScripRecords[ I ].BidOffer.Counter <= 0 )
                    continue;

                if ( FilterByChangeSequence && ScripRecords[ I ].BidOffer.TradeCount <= MaxSequenceLimit )
                    continue;
                if ( RecordType == 'C' && IncludeCurrency && ScripRecords[ I ].BidOffer.LastRate <= PriceCeiling )
                    continue;
                else if ( RecordType == 'D' && IncludeDerivatives && ScripRecords[ I ].OptionType > 0 )
                    continue;

                ++J;
            }

            if ( J == 0 )
                return;

            Array.Resize( ref MarketSummaryBuffer, J );
            J = 0;
            for ( int I = 0; I < maxIndex; ++I )
            {
                if ( ScripRecords[ I ].BidOffer.Counter <= 0 )
                    continue;

                if ( FilterByChangeSequence && ScripRecords[ I ].BidOffer.TradeCount <= MaxSequenceLimit )
                    continue;

                if ( RecordType == 'C' && IncludeCurrency && ScripRecords[ I ].BidOffer.LastRate <= PriceCeiling )
                    continue;
                if ( RecordType == 'D' && IncludeDerivatives && ScripRecords[ I ].OptionType > 0 )
                    continue;

                MarketSummaryBuffer[ J ].ScCode = ScripRecords[ I ].ScripCode;
                // Turnover is reported as trade value divided by 100000. Example: 2500000 becomes
                // 25.
                MarketSummaryBuffer[ J ].Turnover = ( ( float )ScripRecords[ I ].BidOffer.TradeValue ) / 100000.0f;

                if ( ScripRecords[ I ].LastPrice > 0.01f )
                    MarketSummaryBuffer[ J ].PChg = ( ( ( ScripRecords[ I ].BidOffer.LastRate - ScripRecords[ I ].LastPrice ) ) / ScripRecords[ I ].LastPrice ) * 100;
                else
                    MarketSummaryBuffer[ J ].PChg = 0.0f;

                ++J;
            }

            int records = 20;
            // J is at least 1 here because of the early return, so the range 0 to J-1 is valid.
            SortByTurnover( MarketSummaryBuffer, 0, J - 1 );
            Array.Resize( ref TopTurnover, Math.Min( records, J ) );
            // Both sorts run in descending order, so the first entries are the largest.
            for ( int I = 0; I < Math.Min( records, J ); ++I )
            {
                TopTurnover[ I ] = MarketSummaryBuffer[ I ];
            }

            SortByPercentChange( MarketSummaryBuffer, 0, J - 1 );
            Array.Resize( ref TopPercentChange, Math.Min( records, J ) );
            Array.Resize( ref BottomPercentChange, Math.Min( records, J ) );
            for ( int I = 0; I < Math.Min( records, J ); ++I )
            {
                TopPercentChange[ I ] = MarketSummaryBuffer[ I ];
            }
            int bottom = 0;
            // Walks back from the end of the descending percent list, so the biggest fall comes
            // first. Example: with J 25 it takes entries 24 down to 5; with J 3 it takes 2, 1 and
            // 0.
            for ( int topidx = J - 1; topidx >= Math.Max( 0, J - records ); topidx-- )
            {
                BottomPercentChange[ bottom ] = MarketSummaryBuffer[ topidx ];
                ++bottom;
                if ( bottom >= records )
                    break;
            }

            // Marks this PendingCount as published, so a repeated call does nothing until more
            // data is counted.
            lastPublishedCount = PendingCount;

            Array.Resize( ref MarketSummaryBuffer, 0 );
        }

        /// <summary>
        /// Recursive quicksort on PChg in descending order, using the middle element as pivot. The
        /// first and last arguments must be valid inclusive indexes with first no greater than
        /// last.
        /// </summary>
        void SortByPercentChange( TMArketSummaryIQSRecord[] summary, int first, int last )
        {
            int left = first;
            int right = last;

            int middle = ( first + last ) / 2;
            float T = summary[ middle ].PChg;

            do
            {
                // Entries above the pivot stay on the left and entries below it on the right,
                // which gives descending order.
                while ( summary[ left ].PChg > T && left < last )
                    left++;

                while ( T > summary[ right ].PChg && right > first )
                    right--;

                if ( left <= right )
                {
                    TMArketSummaryIQSRecord tem = summary[ left ];
                    summary[ left ] = summary[ right ];
                    summary[ right ] = tem;
                    left++;
                    right--;
                }
            }
            while ( left <= right );

            if ( first < right )
                SortByPercentChange( summary, first, right );
            if ( left < last )
                SortByPercentChange( summary, left, last );
        }

        /// <summary>
        /// Same quicksort as SortByPercentChange but keyed on Turnover, also in descending order.
        /// </summary>
        void SortByTurnover( TMArketSummaryIQSRecord[] summary, int first, int last )
        {
            int left = first;
            int right = last;

            int middle = ( first + last ) / 2;
            float T = summary[ middle ].Turnover;

            do
            {
                while ( summary[ left ].Turnover > T && left < last )
                    left++;

                while ( T > summary[ right ].Turnover && right > first )
                    right--;

                if ( left <= right )
                {
                    TMArketSummaryIQSRecord tem = summary[ left ];
                    summary[ left ] = summary[ right ];
                    summary[ right ] = tem;
                    left++;
                    right--;
                }
            }
            while ( left <= right );

            if ( first < right )
                SortByTurnover( summary, first, right );
            if ( left < last )
                SortByTurnover( summary, left, last );
        }

        /// <summary>
        /// Quicksort on chart time in descending order, newest first, over the inclusive range from
        /// first to last.
        /// </summary>
        public void SortChartByTime( IBcastChartDataRec[] chartData, int first, int last )
        {
            int left = first;
            int right = last;

            int middle = ( first + last ) / 2;
            int T = chartData[ middle ].DtTm;

            do
            {
                while ( chartData[ left ].DtTm > T && left < last )
                    left++;

                while ( T > chartData[ right ].DtTm && right > first )
                    right--;

                if ( left <= right )
                {
                    IBcastChartDataRec tem = chartData[ left ];
                    chartData[ left ] = chartData[ right ];
                    chartData[ right ] = tem;
                    left++;
                    right--;
                }
            }
            while ( left <= right );

            if ( first < right )
                SortChartByTime( chartData, first, right );
            if ( left < last )
                SortChartByTime( chartData, left, last );
        }

        /// <summary>
        /// Despite its name, the comparisons keep smaller times on the left, so the chart ends up
        /// in ascending time order. ProcessBroadcast relies on that order for its equal-time pass
        /// on 'u' packets.
        /// </summary>
        public static void SortChartByTimeDescending( IBcastChartDataRec[] chartData, int first, int last )
        {
            int left = first;
            int right = last;

            int middle = ( first + last ) / 2;
            int T = chartData[ middle ].DtTm;

            do
            {
                while ( chartData[ left ].DtTm < T && left < last )
                    left++;

                while ( T < chartData[ right ].DtTm && right > first )
                    right--;

                if ( left <= right )
                {
                    IBcastChartDataRec tem = chartData[ left ];
                    chartData[ left ] = chartData[ right ];
                    chartData[ right ] = tem;
                    left++;
                    right--;
                }
            }
            while ( left <= right );

            if ( first < right )
                SortChartByTimeDescending( chartData, first, right );
            if ( left < last )
                SortChartByTimeDescending( chartData, left, last );
        }

        /// <summary>
        /// Writes a header and one separated line per record: prices, volume, trade count, last
        /// trade time, limits and chart counters. Records without a trade time are skipped unless
        /// includeAll is set, and the output file overwrites any file of the same name.
        /// </summary>
        public void WriteSnapshotReport(bool includeAll )
        {
            string separator = EmbeddedStringTable.ReadString( 330 );
            string numberFormat = EmbeddedStringTable.ReadString( 9258 );
            List< String > cLines = new List< String >();
            cLines.Add( EmbeddedStringTable.ReadString( 53233 ) );
            for ( int I = 0; I < ScripRecords.Length; I++ )
            {
                if ( !includeAll )
                {
                    if ( ScripRecords[ I ].Volume == 0 )
                        continue;
                }

                String line
                    = ScripRecords[ I ].ScripCode
                    + separator
                    + new String( ScripRecords[ I ].ExpiryText ) + separator
                    + ScripRecords[ I ].BidOffer.PitchValue.ToString( numberFormat ) + separator
                    + ScripRecords[ I ].BidOffer.RollValue.ToString( numberFormat ) + separator
                    + ScripRecords[ I ].BidOffer.YawValue.ToString( numberFormat ) + separator
                    + ScripRecords[ I ].BidOffer.LastRate.ToString( numberFormat ) + separator
                    + ScripRecords[ I ].LowPrice.ToString( numberFormat ) + separator
                    + ScripRecords[ I ].BidOffer.Counter + separator
                    + ScripRecords[ I ].BidOffer.TradeCount;

                // Volume holds the last trade time in seconds, which is turned into a date by
                // adding it to baseDate.
                line = line + separator + baseDate.AddSeconds( ( double )ScripRecords[ I ].Volume ).ToString( EmbeddedStringTable.ReadString( 53511 ) );

                line = line
                    + separator + ScripRecords[ I ].Gamma
                    + separator + ScripRecords[ I ].Delta
                    + separator + ScripRecords[ I ].LastPrice
                    + separator + ScripRecords[ I ].Lots;

                // StatusCode and Flags show how far the trade-chart download got against the
                // expected count.
                line = line
                    + separator + ScripRecords[ I ].StatusCode
                    + separator + ScripRecords[ I ].Flags;

                cLines.Add( line );
            }

            System.IO.File.WriteAllLines( filePath + EmbeddedStringTable.ReadString( 31189 ), cLines );
        }

        /// <summary>
        /// Shorter report of traded records only, with code, name, last price and the move from the
        /// base price. The file name includes the current time of day, so each call writes a new
        /// file.
        /// </summary>
        public void WriteSnapshotReport()
        {
            string separator = EmbeddedStringTable.ReadString( 330 );
            List< String > cLines = new List< String >();
            cLines.Add( EmbeddedStringTable.ReadString( 53542 ) );
            for ( int I = 0; I < ScripRecords.Length; I++ )
            {
                if ( ScripRecords[ I ].Volume == 0 )
                    continue;

                String line = ScripRecords[ I ].ScripCode.ToString() + separator + new String( ScripRecords[ I ].ExpiryText );
                line = line + separator + ScripRecords[ I ].PriceChange;
                // Points change is PriceChange minus LastPrice, formatted with the same number
                // format as the detailed report.
                line = line + separator + ( ScripRecords[ I ].PriceChange - ScripRecords[ I ].LastPrice ).ToString( EmbeddedStringTable.ReadString( 9258 ) );

                cLines.Add( line );
            }
            File.WriteAllLines( filePath + EmbeddedStringTable.ReadString( 53601 ) + DateTime.Now.TimeOfDay.ToString( EmbeddedStringTable.ReadString( 53626 ) ) + EmbeddedStringTable.ReadString( 31189 ), cLines );
        }

        /// <summary>
        /// Builds a ranked list of up to 20 traded records for a summary request. It returns null
        /// when none qualify. Records with codes from StartToken to EndToken are left out, and a
        /// non-zero groupId keeps only members of that group's bit.
        /// </summary>
        TMArketSummaryIQSRecord[] BuildMarketSummary( int groupId, TNewMSReportType reportType)
        {
            TMArketSummaryIQSRecord[] marketSummary = new TMArketSummaryIQSRecord[ RecordCount ];
            int marketSummaryCount = 0;

            for ( int I = 0; I < RecordCount; ++I )
            {
                // Codes inside the inclusive start-to-end range are excluded; only codes outside
                // it are ranked.
                if ( ScripRecords[ I ].ScripCode >= StartToken && ScripRecords[ I ].ScripCode <= EndToken )
                    continue;

				double pow = Math.Pow( 2, groupId );
				int val = System.Convert.ToInt32( pow );

                // Only records with at least one trade and a positive last price take part.
                if ( ScripRecords[ I ].BidOffer.TradeCount <= 0 || ScripRecords[ I ].BidOffer.LastRate <= 0.0f )
                    continue;

                if ( groupId != 0 && ( ScripRecords[ I ].Ticks | val ) != ScripRecords[ I ].Ticks )
                    continue;

				marketSummary[ marketSummaryCount ].ScCode = ScripRecords[ I ].ScripCode;
                // PChg takes the percent change stored in Turnover by trade packets, not a value
                // computed here.
                marketSummary[ marketSummaryCount ].PChg = ScripRecords[ I ].Turnover;
                marketSummary[ marketSummaryCount ].Turnover = ( float )ScripRecords[ I ].BidOffer.TradeValue / 100000.0f;
                marketSummary[ marketSummaryCount ].LTP = ScripRecords[ I ].BidOffer.LastRate;
                ++marketSummaryCount;

            }
            Array.Resize( ref marketSummary, marketSummaryCount );
            if ( marketSummary.Length <= 0 )
                return null;

            // Exchange sort with the largest turnover first.
            if ( reportType == TNewMSReportType.Top )
            {
                for ( int I = 0; I < marketSummary.Length - 1; ++I )
                {
                    for ( int J = I + 1; J < marketSummary.Length; ++J )
                    {
                        if ( marketSummary[ I ].Turnover >= marketSummary[ J ].Turnover )
                            continue;

                        TMArketSummaryIQSRecord t;
                        t = marketSummary[ I ];
                        marketSummary[ I ] = marketSummary[ J ];
                        marketSummary[ J ] = t;
                    }
                }
            }
            else if ( reportType == TNewMSReportType.Best )
            {
                // Largest percent gain first.
                for ( int I = 0; I < marketSummary.Length - 1; ++I )
                {
                    for ( int J = I + 1; J < marketSummary.Length; ++J )
                    {
                        if ( marketSummary[ I ].PChg >= marketSummary[ J ].PChg )
                            continue;

                        TMArketSummaryIQSRecord t;
                        t = marketSummary[ I ];
                        marketSummary[ I ] = marketSummary[ J ];
                        marketSummary[ J ] = t;
                    }
                }
            }
            else
            {
                // Any other report type sorts by percent change ascending, so the biggest loser
                // comes first.
                for ( int I = 0; I < marketSummary.Length - 1; ++I )
                {
                    for ( int J = I + 1; J < marketSummary.Length; ++J )
                    {
                        if ( marketSummary[ I ].PChg < marketSummary[ J ].PChg )
                            continue;

                        TMArketSummaryIQSRecord t;
                        t = marketSummary[ I ];
                        marketSummary[ I ] = marketSummary[ J ];
                        marketSummary[ J ] = t;
                    }
                }
            }

            // Keeps at most 20 entries, the head of the chosen order.
            Array.Resize( ref marketSummary, Math.Min( 20, marketSummary.Length ) );
            return marketSummary;
        }

        /// <summary>
        /// Linear search for the code's short name, ScripName cut to Segment characters. If no
        /// record has the code, the stored default string is returned.
        /// </summary>
        internal object GetScripName( int scripCode )
        {
            string scripName = EmbeddedStringTable.ReadString( 53639 );
            for ( int I = 0; I < RecordCount; ++I )
            {
                if ( ScripRecords[ I ].ScripCode != scripCode )
                    continue;

                scripName = new string( ScripRecords[ I ].ScripName, 0, ScripRecords[ I ].Segment );
                break;
            }
            return scripName;
        }

        /// <summary>
        /// Returns the intraday chart cursor (the last written slot, -1 when empty) of the record
        /// at index. scripCode takes no part in the result.
        /// </summary>
        public int GetTradeCount( int scripCode, int index )
        {
            return ScripRecords[ index ].Mode;
        }
    }
}
