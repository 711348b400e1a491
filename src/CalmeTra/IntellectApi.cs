using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Collections.Generic;

namespace CalmeTra
{
    public delegate void DataDelegate(IBcastCompleteRec Rec);
    public delegate void ConditionDataDelegate(IBcastCompleteRec Rec);
    public delegate bool BeepDel(int freq, int Dur);
    public delegate void DataOutDelegate(IBcastCompleteRec[] Rec,TNewErrors error);
    public delegate void MsgOutDelegate(TNewMsgTypeOut Type, object Msg);
    public delegate void BytesOutDelegate(byte[] Rec);
    public delegate void BuySellDelegate(Char Exch, Int32 Code, Boolean buySellFlag, int Qty, string calledFrom);
    public delegate void IQSConnectedDisconnected(Boolean Connected);
    #region Unknown_Enum(s)

    #endregion
    #region RECORDS

    /// <summary>
    /// Last Update Date of BSE and NSE
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct LastDateRecord
    {
        public char Exch;
        public char ExchType;
        public ushort ExchDate;
    }
    /// <summary>
    /// Master of NSE and BSE Script Master
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct Scrip_Master_New
    {
        public Char Exchange;
        public Int32 ExchangeCode;
        public byte NameLen;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 12)]
        public Char[] ScripNm;
        public Byte LongLength;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 30)]
        public Char[] LongName;
        public Byte TickSize;
    }
    /// <summary>
    /// Master of MCX
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct McxDeriv_Master_Record
    {
        public Char exch;
        public Int32 code;
        public byte Length;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 12)]
        public string name;
        public Int32 ULToken;
        public byte OFISType;
        public byte CPType;
        public Int32 ExpiryDate;
        public Single StrikePrice;
        public ushort CALevel;
        public Int64 MinimumLotQuantity;
        public byte DescLength;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 50)]
        public string Desc;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 10)]
        public string Units;
        public byte UnitLength;
        public int Start; //Start time for trading
        public int EndDate; //End time for trading
        public int DelStart; //Delivery start
        public int DelEnd; //Delivery end
        public int TenderStart; //Tendering start
        public int TenderEnd; //Tendering end
        public int MaxSingleValue;
        public Int64 MaxSingleQty;
        public float Factor;
        public byte T2TIndicator; //True to True Indicator
        public Int64 BuyMargin;
        public Int64 SellMargin;
        public Byte Reserved1;
        public short Reserved2;
        public short GroupID;
        public int Reserved3;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 10)]
        public string Units1;
        public byte UnitLength1;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 10)]
        public string Units2;
        public byte UnitLength2;
    }
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct IScripInfoRec
    {

        public char Exch;
        public int Code;
        public string Name;
        public string Desc;
        public IBcastChartDataRec[] InraDayData;
        public IBcastChartDataRec[] TradesData;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct IBcastChartDataRec
    {
        /// <summary>
        /// Full Epoch Time, i.e., DDMMYYYYHHMMSS. Not Being used right now. Using time record in clBroadcastedData
        /// </summary>
        public Int32 DtTm;
        /// <summary>
        /// Rate of trade
        /// </summary>
        public Single Rate;
        /// <summary>
        /// Qty of trade
        /// </summary>
        public UInt32 Qty;
    }
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct IClientInfoToIQSRecord
    {
        /// <summary>
        /// Header of the record
        /// </summary>
        public THeaderRecord Header;
        /// <summary>
        /// Length of the FEUserIDLength field
        /// </summary>
        public byte FEUserIDLength;
        /// <summary>
        /// User Id sent by client
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 15)]
        public Char[] FEUserID;
        /// <summary>
        /// Length of FEName
        /// </summary>
        public byte FEUserNameLength;
        /// <summary>
        /// Client Name that should reflect on the NewStock Screen
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 30)]
        public Char[] FEUserName;
        /// <summary>
        /// This should be greater than zero if you want to take NSE Cash Data. Otherwise 0. <br></br> 1 = BASIC,2=INSTITUTIONAL
        /// </summary>
        public byte RequiredNseEquity;
        /// <summary>
        /// This should be greater than zero if you want to take NSE Derivative Data. Otherwise 0. <br></br> 1 = BASIC,2=INSTITUTIONAL
        /// </summary>
        public byte RequiredNseDeriv;
        /// <summary>
        /// This should be greater than zero if you want to take BSE Cash Data. Otherwise 0. <br></br> 1 = BASIC,2=INSTITUTIONAL
        /// </summary>
        public byte RequiredBseEquity;
        /// <summary>
        /// Length of Version
        /// </summary>
        public byte VersionLength;
        /// <summary>
        /// Version
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
        public Char[] Version;
        /// <summary>
        /// If you want to take all the BO Records irrespective of the Selected Exchange OR certain BO Exchange only, you need to send GETAll = 1 other wise = 0
        /// </summary>
        public byte GetAllBO;
        /// <summary>
        /// 1 if you want to take all the Script of this Exchange. Check NSE_Cash symbol list. Its it were 0, all records are those records which are being found in Symbol List
        /// </summary>
        public byte AllScripsNseCash;
        /// <summary>
        /// 1 if you want to take all the Script of this Exchange. Check NSE_Cash symbol list. Its it were 0, all records are those records which are being found in Symbol List
        /// </summary>
        public byte AllScripsNseDeriv;
        /// <summary>
        /// 1 if you want to take all the Script of this Exchange. Check NSE_Cash symbol list. Its it were 0, all records are those records which are being found in Symbol List
        /// </summary>
        public byte AllScripsBseCash;
        /// <summary>
        /// 1 if you require total buy\sell qty
        /// </summary>
        public byte AllowTotalBuySellQty;
        /// <summary>
        /// This should be greater than zero if you want to take NSE Currency Data. Otherwise 0. <br></br> 1 = BASIC,2=INSTITUTIONAL
        /// </summary>
        public byte RequiredNseCurrency;
        /// <summary>
        /// This should be greater than zero if you want to take NSE SLBM Data. Otherwise 0. <br></br> 1 = BASIC,2=INSTITUTIONAL
        /// </summary>
        public byte RequiredNseSLBM;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 43)]
        public byte[] Junk;
    }
    /// <summary>
    /// The broadcasted record coming from IQS
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct IBcastCompleteRec
    {
        /// <summary>
        /// Exchange <br></br>
        /// mxNone - Not Attribute Record
        /// mxBseCash - BSE Cash
        /// mxNseCash - NSE Cash
        /// mxNseFuture - NSE Future
        /// mxNseOption - NSE Option
        /// mxMcx - Multi Commodity Exchange
        /// </summary>
        public TNewExchangesMO Exch;
        /// <summary>
        /// Character of Exchange
        /// N -NSE Cash
        /// F - NSE Future
        /// O - NSE Option
        /// B - BSE Cash
        /// M - MCX
        /// </summary>
        public char ExchChar;
        /// <summary>
        /// Exchange Code of Code of the Script on Exchanges
        /// </summary>
        public int ScripCode;
        /// <summary>
        /// HHMMSS i.e., 135545 = 1:35:45PM
        /// </summary>
        public int Time;
        /// <summary>
        /// 1 = if there is any error of record. In that case, check ErrorMessage
        /// </summary>
        public bool Error;
        /// <summary>
        /// If there is an error of record, the structure is being repeated for current
        /// broadcasting to avoid any data errors in broadcast. 
        /// ErrorMessage specifies the current broadcasting error
        /// </summary>
        public TNewErrors ErrorMessage;
        /// <summary>
        /// Last Trade Price
        /// </summary>
        public float LTP;
        /// <summary>
        /// Last Trade Quantity<br></br>
        /// LTQ * Factor = Actual Quantity for All Exchanges.
        /// </summary>
        public int LTQ;
        /// <summary>
        /// Cumulative Quantity<br></br>
        /// CumQty * Factor = Actual Quantity for All Exchanges
        /// </summary>
        public int CumQty;
        /// <summary>
        /// Average Trade Price
        /// </summary>
        public float ATP;
        /// <summary>
        /// Percentage Change by using LTP - Previous Trade Price
        /// </summary>
        public float PercentChange;
        /// <summary>
        /// Points Change by using LTP - Previous Trade Price
        /// </summary>
        public float PointsChange;
        /// <summary>
        /// BidOffer
        /// 5 Records each of Bid and Offer
        /// </summary>
        public IBcastBidOfferRec[] BidOffer;
        /// <summary>
        /// Opening Trade Rate
        /// Applicable Only for NSE and BSE
        /// </summary>
        public float Open;
        /// <summary>
        /// High Trade Rate
        /// Applicable Only for NSE and BSE
        /// </summary>
        public float High;
        /// <summary>
        /// Low Trade rate
        /// Applicable Only for NSE and BSE
        /// </summary>
        public float Low;
        /// <summary>
        /// Previous Day's Traded Rate
        /// Applicable Only for NSE and BSE
        /// </summary>
        public float PrevDayClose;
        /// <summary>
        /// Yearly High Trade Rate
        /// Applicable Only for NSE and BSE
        /// </summary>
        public float YearlyHigh;
        /// <summary>
        /// Yearly Low Trade Rate
        /// Applicable Only for NSE and BSE
        /// </summary>
        public float YearlyLow;
        /// <summary>
        /// Current Index Value
        /// Applicable Only for BSE and NSE
        /// </summary>
        public float IndexValue;
        /// <summary>
        /// Total Exchange Quantity which includes BSE and NSE
        /// </summary>
        public int ExchQty;
        /// <summary>
        /// Total Exchange Value
        /// </summary>
        public float ExchValue;
        /// <summary>
        /// Advances in any Exchange
        /// </summary>
        public ushort Adv;
        /// <summary>
        /// Decliners of Stocks in any Exchange
        /// </summary>
        public ushort Dec;
        /// <summary>
        /// Unchanged in any Exchange
        /// </summary>
        public ushort Same;
        /// <summary>
        /// Advance Value
        /// </summary>
        public int AdvVal;
        /// <summary>
        /// Decliners Value
        /// </summary>
        public int DecVal;
        /// <summary>
        /// Unchanged Value
        /// </summary>
        public ushort SameVal;
        /// <summary>
        ///Only For NSE
        ///If IndexValue Record then Exchange Message: Last Update Time of Index 
        ///If Stock Record then Exchange Message: This column is only applicable for scrips which has resigned as constituent of benchmark index (Nifty/ Nifty Junior) from the effective date (EfectiveDate)
        /// </summary>
        public string ExchangeMessage;
        /// <summary>
        /// Open Interest
        /// </summary>
        public int OpenInterest;
        /// <summary>
        /// Open Interest High
        /// </summary>
        public int OpenInterestHigh;
        /// <summary>
        /// Open Interest Low
        /// </summary>
        public int OpenInterestLow;
        /// <summary>
        /// Upper Circuit Limit
        /// </summary>
        public float UpperCktLimit;
        /// <summary>
        ///Lower Circuit Limit
        /// </summary>
        public float LowerCktLimit;
        /// <summary>
        /// Freez Quantity
        /// </summary>
        public int FreezQty;
        /// <summary>
        /// Total Buy Quantity only for NSE (Cash, FUTURE and OPTION) AND BSE   
        /// Enable only in Request Message
        /// </summary>
        public UInt32 TotalBuyQty;
        /// <summary>
        /// Total Sell Quantity only for NSE (Cash, FUTURE and OPTION) AND BSE
        /// Enable only in Request Message
        /// </summary>
        public UInt32 TotalSellQty;
        /// <summary>
        /// For NCDEX and NSE (FUT and OPT)<br></br>
        /// sNormal, sClosed and sHalted 
        /// </summary>
        public TNewExchangeStatus Exchstatus;
        #region Previous Day Data
        /// <summary>
        /// Previous Day Data's Time
        /// </summary>
        public int PrevDayTime;
        /// <summary>
        /// Previous Day Data's Price
        /// </summary>
        public float PrevDayPrice;
        /// <summary>
        /// Previous Day Data's Quantity
        /// </summary>
        public int PrevDayQty;
        #endregion
        #region NSE CONTRACT DESCRIPTION

        /// <summary>
        /// Scrip Name
        /// </summary>
        public string ScripName;
        /// <summary>
        /// Expiry Date
        /// </summary>
        public int Expiry;
        /// <summary>
        /// Strike Price
        /// </summary>
        public float StrikePrice;

        /// <summary>
        /// NSE F & O security type
        /// Only for NSE
        /// 0 = NA
        /// 1 = Call
        /// 2 = Put<br></br>
        /// For MCX, use Expiry Date in MCX_Master_Record
        /// </summary>
        public Byte CPType;
        /// <summary>
        /// This is the Underlying token
        /// </summary>
        public Int32 ULToken;

        /// <summary>
        /// This gives the Product Type
        /// Only for MCX
        /// </summary>
        public Byte OFISType;
        /// <summary>
        /// Long
        /// </summary>
        public Int64 MinimumLotQty;
        /// <summary>
        /// CA Level for NSE and MCX
        /// </summary>
        public Byte CALevel;
        #endregion
        #region Realtime Chart
        /// <summary>
        /// Record for Last 15 Trades (only of NSE, BSE and MCX)<br></br>
        /// Enable only in Request Message for any script between 9 to 3:30
        /// </summary>
        public IBcastChartDataRec[] TradeArray;
        /// <summary>
        /// Record for Today's Trades (only of NSE, BSE and MCX)<br></br>
        /// Enable only in Request Message for any script between 9 to 3:30
        /// </summary>
        public IBcastChartDataRec[] IntraDayData;
        #endregion
        #region Market Summary
        /// <summary>
        /// 0 mxNone - Not to be used
        /// 1 mxBseCash - BSE Cash
        /// 2 mxNseCash - NSE Cash
        /// </summary>
        public TNewExchangesMO ExchMS;
        public Byte ExchTypeMS;
        public TNewMSReportType ReportType;
        public byte GroupID;
        public TMArketSummaryIQSRecord[] MarketSummary;
        #endregion
        #region Market Movement
        public TNewExchangesMO ExchMktMov;
        public IBcastMktMovmntRec[] MarketMovement;
        #endregion
        /// <summary>
        /// Junk 
        /// </summary>
        public byte ZJunk1;
        /// <summary>
        /// Junk 2 
        /// </summary>
        public byte ZJunk2;
        public byte ZJunk3;
        public byte ZJunk4;
        public byte ZJunk5;

    }
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct IBcastBidOfferRec
    {
        public float BidRate;
        public Int32 BidQty;
        public ushort BidOrder;
        public float OfferRate;
        public Int32 OfferQty;
        public ushort OfferOrder;
    }
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct IBcastMktMovmntRec
    {
        /// <summary>
        /// Bar's End Trasaction Time
        /// </summary>
        public Int32 Time;
        /// <summary>
        /// Bar's Opening Trade Price
        /// </summary>
        public Single Open;
        /// <summary>
        /// Bar's High Trade Price
        /// </summary>
        public Single High;
        /// <summary>
        /// Bar's Low Trade Price
        /// </summary>
        public Single Low;
        /// <summary>
        /// Bar's Closing Trade Price
        /// </summary>
        public Single Close;
        /// <summary>
        /// Bar Qty
        /// </summary>
        public UInt32 Qty;
        /// <summary>
        /// Bar Value
        /// </summary>
        public Single Value;
        /// <summary>
        /// Bar ATP
        /// </summary>
        public Single ATP;
    }

    #endregion
}
