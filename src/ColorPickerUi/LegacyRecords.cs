/*
 * Declares plain data carriers for legacy market records: a callback type that receives one
 * complete record, a two-valued activation flag, and a set of structs. None of these types hold
 * any behaviour. Their only job is to fix the field order and packing that marshaling sees.
 * Because every struct uses sequential layout with Pack = 1, no padding goes between fields. The
 * offset of each field is therefore the sum of the marshaled sizes of the fields declared before
 * it. Some structs nest others from this file, such as the RangeRecord arrays inside
 * LegacyCompleteRecord.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using CalmeTra;

namespace ColorPickerUi
{
    /// <summary>
    /// Callback shape for handing over one complete record; it returns nothing, so any result of
    /// handling the record has to be kept by the handler.
    /// </summary>
    internal delegate void CompleteRecordDelegate(IBcastCompleteRec Rec);

    /// <summary>
    /// Both values are set explicitly, so a cast to or from int gives 0 for inactive and 1 for
    /// active even if the members are reordered.
    /// </summary>
    internal enum ActivationState
    {
        Inactive = 0,
        Active = 1,
    }

    /// <summary>
    /// Field order here is the marshaled order, so inserting, removing or moving any field shifts
    /// the offset of every field after it.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    internal struct LegacyCompleteRecord
    {
        /// <summary>
        /// Under the default ANSI character set of StructLayout a char field marshals as one byte,
        /// so Exchange sits at offset 0 and ScripCode starts at offset 1, with no padding because
        /// of Pack = 1.
        /// </summary>
        public char Exchange;
        public int ScripCode;
        public int Token;
        public byte Segment;
        /// <summary>
        /// This array field carries no MarshalAs size, so its length is not fixed by the
        /// declaration; it is whatever array the field is given.
        /// </summary>
        public char[] ScripName;
        public byte Series;
        public char[] ExpiryText;
        public float LastPrice;
        public MotionRecord BidOffer;
        public int Volume;
        public int OpenInterest;
        public float PriceChange;
        public int BuyCount;
        public int SellCount;
        public float HighPrice;
        public float LowPrice;
        public char Flag;
        public float AveragePrice;
        public int LotSize;
        public int TickCount;
        public float Turnover;
        public IBcastChartDataRec[] TradeChart;
        public IBcastChartDataRec[] IntradayChart;
        public IBcastMktMovmntRec[] MarketMovement;
        public RangeRecord[] SummaryRanges;
        public RangeRecord[] DepthRanges;
        public int StatusCode;
        public int Flags;
        public int Mode;
        public int Sequence;
        public int BookLevel;
        public int Category;
        public int Spread;
        public int Precision;
        public int Multiplier;
        public uint BuyTotal;
        public uint SellTotal;
        public OverlayRecord[] Depth;
        public float HighCircuit;
        public float LowCircuit;
        public int Strike;
        public byte ProductType;
        public byte OptionType;
        public int Expiry;
        public float Margin;
        public ushort Group;
        public long MinLot;
        public int OpenPrice;
        public int ClosePrice;
        public int Settlement;
        public int Tier;
        /// <summary>
        /// A bool field marshals by default as a four-byte value, not one byte, which must be
        /// counted when working out the offsets of later fields.
        /// </summary>
        public bool IsActive;
        public bool IsSuspended;
        public float Delta;
        public float Gamma;
        public bool IsTradable;
        public int Lots;
        public bool IsIndex;
        public float Bid1;
        public float Ask1;
        public float Bid2;
        public float Ask2;
        public float Bid3;
        public int Bid1Qty;
        public int Ask1Qty;
        public float WeekHigh;
        public float WeekLow;
        public float Vwap;
        public float Beta;
        public float Yield;
        public float Premium;
        public int DayCount;
        public int MaxQty;
        public float Accrual;
        public byte Rank;
        public int Hour;
        public int Minute;
        public bool IsHalted;
        public bool IsCallAuction;
        public float Spot;
        public float Forward;
        public float Intrinsic;
        public float TimeValue;
        public float Volatility;
        public float Rho;
        public float Theta;
        public int Ticks;
        public int Trades;
        public float Vega;
        public float DividendYield;
        public float Accrued;
        public int Sessions;
        public bool IsPending;
        public bool IsExpired;
        public bool IsMarketMaker;
        public bool IsSpecial;
        public bool IsDerivative;
        public int Board;
        public long TotalValue;
        public int Industry;
        public int Sector;
        /// <summary>
        /// Marshaled as an inline buffer of 10 characters that includes the terminating null, so at
        /// most 9 characters of the symbol survive marshaling.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 10)]
        public string TradeSymbol;
        public byte Tag;
        public byte Status;
        public float Fee;
        public float Tax;
        // prior session high / low, average daily volume (not in the feed)
        public float PrevDayClose;
        public float FinalDayClose;
        public float AverageVolume;
        public float nZTick;
        public bool AHigh;
        public bool ALow;
        public bool RittenAHigh;
        public bool RittenALow;
        public bool RittenGainers;
        public bool RittenLosers;
        public bool RittenContributors;
        public float StopLossValue;
        public float TargetValue;
    }

    /// <summary>
    /// Most flags in this struct are bytes rather than bools, so each takes exactly one byte in the
    /// packed layout.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    internal struct LegacyQuoteRecord
    {
        public byte Code;
        /// <summary>
        /// Open follows the one-byte Code directly, so it starts at offset 1 rather than at the
        /// offset 4 that default alignment would give.
        /// </summary>
        public float Open;
        public float High;
        public float Low;
        public float Close;
        public float AverageTrade;
        public int Count;
        public int Quantity;
        public float BidRate;
        public float OfferRate;
        public int BidQty;
        public int OfferQty;
        public int Timestamp;
        public byte Side;
        public byte Kind;
        public byte Level;
        public int OrderId;
        public int ExecId;
        public byte Flag1;
        public byte Flag2;
        public byte Flag3;
        public int Reference;
        public byte Channel;
        public byte Route;
        public byte Venue;
        public byte Qualifier;
        public float Bid;
        public float Offer;
        public byte IsOpening;
        public byte IsClosing;
        public byte IsBlock;
        public int FillCount;
        public int Sequence;
        public byte Exchange;
        public float Price;
        public float StopPrice;
        public int Version;
        public float Limit;
        public byte IsMarket;
        public byte IsIoc;
        public byte IsFok;
        public byte IsDay;
        public byte IsGtc;
        public byte IsStop;
        public byte IsHidden;
        public byte IsIceberg;
        public byte IsPostOnly;
        public byte IsReduce;
        public byte IsAuction;
        public int Retries;
        public int Latency;
        public int Priority;
        public int Weight;
        public byte Bucket;
        public byte Lane;
        public byte Pool;
        public float Tolerance;
    }

    /// <summary>
    /// Segment is a one-byte char placed after the four-byte Code, so it sits at offset 4, Series
    /// at offset 5 and Flags at offset 6.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    internal struct ScripDetailRecord
    {
        public int Code;
        public char Segment;
        public byte Series;
        public RunState Flags;
        public PackedRecord ExchangeInfo;
        public OptionalItem[] OrderBooks;
        public byte Status;
        public ProductSeries[] Trades;
        public WorkerState Settlement;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    internal struct SessionRecord2
    {
        public KeyRange Session;
        public byte Length;
        /// <summary>
        /// Token is an inline block of exactly 19 characters, one byte each under the ANSI default,
        /// so Length and Token together take 20 bytes after Session.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 19)]
        public char[] Token;
    }

    /// <summary>
    /// Packed size is 1 + 4 + 1 = 6 bytes; with default alignment ScripCode would move to offset 4
    /// and the size would grow.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    internal struct ShortHeaderRecord
    {
        public char Exchange;
        public int ScripCode;
        public byte Series;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    internal struct StringListRecord
    {
        public int Major;
        public int Minor;
        public List<string> Labels;
        public string Name;
    }

    /// <summary>
    /// Offsets, traced with one-byte chars and no padding: Exchange 0, Token 1, Bid 5, Series 7,
    /// Ask 8, Last 10, Quantity 12, Change 14, Sequence 18, giving 22 bytes in total.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    internal struct TickRecord2
    {
        public char Exchange;
        public int Token;
        public ushort Bid;
        public char Series;
        public ushort Ask;
        public ushort Last;
        public ushort Quantity;
        public float Change;
        public int Sequence;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    internal struct PriceLadderRecord
    {
        public PriceLevelRecord Bid;
        public PriceLevelRecord Offer;
        public PriceLevelRecord BidDeep;
        public PriceLevelRecord OfferDeep;
        public int Levels;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    internal struct HeaderedStatusRecord
    {
        public THeaderRecord Header;
        public char Exchange;
        public int Code;
        public int Count;
    }

    /// <summary>
    /// Two ints in the order Low, High, for 8 bytes; nothing in the struct requires Low to be at
    /// most High.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    internal struct RangeRecord
    {
        public int Low;
        public int High;
    }

    /// <summary>
    /// Kind takes one byte, so FirstValue lands at offset 1 and SecondValue at offset 5, giving 9
    /// bytes in all.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    internal struct TimedRecord2
    {
        public byte Kind;
        public int FirstValue;
        public int SecondValue;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    internal struct MarketSummaryListRecord
    {
        public int Id;
        public int Version;
        public string Label;
        public int Total;
        public int[] Codes;
        public TMArketSummaryIQSRecord[] DailySummaries;
        public TMArketSummaryIQSRecord[] WeeklySummaries;
        public TMArketSummaryIQSRecord[] MonthlySummaries;
    }

    /// <summary>
    /// The five leading floats take 20 bytes, so the first price level, Bid, starts at offset 20.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    internal struct PriceBandRecord
    {
        public float Open;
        public float High;
        public float Low;
        public float Close;
        public float Average;
        public PriceLevelRecord Bid;
        public PriceLevelRecord Offer;
        public PriceLevelRecord Bid2;
        public PriceLevelRecord Offer2;
        public PriceLevelRecord Bid3;
        public PriceLevelRecord Offer3;
        public PriceLevelRecord Bid4;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    internal struct CharHeaderRecord
    {
        /// <summary>
        /// The header comes first, so Exchange, Series, Code and Status are all offset by its
        /// marshaled size; both chars are one byte each.
        /// </summary>
        public THeaderRecord Header;
        public char Exchange;
        public char Series;
        public int Code;
        public byte Status;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    internal struct ContractRecord
    {
        public string Symbol;
        public string Isin;
        public string Description;
        public int Lot;
        public int Tick;
        public long MaxQty;
        public double Open;
        public double High;
        public double Low;
        public double Close;
        public double Bid;
        public double Ask;
        public double LastTrade;
        public double VwapValue;
        public double Notional;
        public double Margin;
        public double Fee;
        public double Tax;
        public double Rate;
        public double Yield;
        public double Premium;
        public DateTime ListingDate;
        public DateTime ExpiryDate;
        public DateTime LastTradeDate;
    }

    /// <summary>
    /// Six ints for 24 bytes, Attempts at offset 0 through Cycles at offset 20; the struct keeps no
    /// relation between the counts, such as successes plus failures equalling attempts.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    internal struct CounterRecord
    {
        public int Attempts;
        public int Successes;
        public int Failures;
        public int Resets;
        public int Timeouts;
        public int Cycles;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    internal struct DepthLadderRecord
    {
        /// <summary>
        /// Fields alternate bid then offer for levels one to five, so swapping any two lines would
        /// swap sides or levels in the marshaled data.
        /// </summary>
        public PriceLevelRecord Bid1;
        public PriceLevelRecord Offer1;
        public PriceLevelRecord Bid2;
        public PriceLevelRecord Offer2;
        public PriceLevelRecord Bid3;
        public PriceLevelRecord Offer3;
        public PriceLevelRecord Bid4;
        public PriceLevelRecord Offer4;
        public PriceLevelRecord Bid5;
        public PriceLevelRecord Offer5;
    }
}
