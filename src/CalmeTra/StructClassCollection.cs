/*
 * Declares shared enums, a delegate and fixed-layout records for exchanges, feed errors, exchange
 * status, outgoing message kinds, chart and study kinds, and the RpnParser token and operator
 * kinds. None of the types holds behaviour or state. The structs use Pack = 1, so their marshalled
 * form has no padding between fields. That lets each record be read from or written to a byte
 * stream field by field, in declaration order. The exchange enums carry one-letter Description
 * attributes, and the study values are numbered in thousand-blocks that line up with the category
 * enum.
 */
using System;
using System.Runtime.InteropServices;
using nsoftware.IPWorks;

namespace CalmeTra
{
    /// <summary>
    /// Several members share a Description letter: NSE and NSEFO both give "N", BSE and BSEFO both
    /// give "B", and MCXSXEQ and MCXSXFO both give "X". Looking a member up by its letter can
    /// therefore match more than one member, and only the numeric value tells them apart.
    /// </summary>
    public enum TNewExchangesIntellect
    {
        [System.ComponentModel.Description("")]
        None = -1,
        [System.ComponentModel.Description("N")]
        NSE = 0,
        [System.ComponentModel.Description("N")]
        NSEFO = 1,
        [System.ComponentModel.Description("B")]
        BSE = 2,
        [System.ComponentModel.Description("C")]
        NSECD = 3,
        [System.ComponentModel.Description("D")]
        NCDEX = 4,
        [System.ComponentModel.Description("M")]
        MCX = 5,
        [System.ComponentModel.Description("S")]
        NSESLBM = 6,
        [System.ComponentModel.Description("X")]
        MCXSXEQ = 7,//MCXSXEQ and MCXSXFO are same 
        [System.ComponentModel.Description("X")]
        MCXSXFO = 8,
        [System.ComponentModel.Description("F")]
        MCXSXCD = 9,
        [System.ComponentModel.Description("B")]
        BSEFO = 10,
        [System.ComponentModel.Description("E")]
        BSECD = 11
    }

    /// <summary>
    /// The names match TNewExchangesIntellect but the numbers differ from BSE on: BSE is 1 here and
    /// 2 there. Casting between the two enums through int therefore mismatches. For example,
    /// TNewExchangesIntellect.BSE (2) cast to this type gives NSEFO, so convert between them by
    /// name.
    /// </summary>
    public enum TNewExchangesMO
    {
        [System.ComponentModel.Description("")]
        None = -1,
        [System.ComponentModel.Description("N")]
        NSE = 0,
        [System.ComponentModel.Description("B")]
        BSE = 1,
        [System.ComponentModel.Description("N")]
        NSEFO = 2,
        [System.ComponentModel.Description("C")]
        NSECD = 3,
        [System.ComponentModel.Description("F")]
        MCXSXCD = 4,
        [System.ComponentModel.Description("D")]
        NCDEX = 5,
        [System.ComponentModel.Description("M")]
        MCX = 6,
        [System.ComponentModel.Description("X")]
        MCXSXEQ = 7, //MCXSXEQ and MCXSXFO are same 
        [System.ComponentModel.Description("X")]
        MCXSXFO = 8,
        [System.ComponentModel.Description("B")]
        BSEFO = 9,
        [System.ComponentModel.Description("E")]
        BSECD = 10
    }

    /// <summary>
    /// None is zero, so a default-initialised TNewErrors value reads as no error.
    /// </summary>
    public enum TNewErrors
    {
        None = 0,
        Valid_Master_Not_Available = 1,
        Masters_Not_Updated = 2,
        Scrip_Code_Not_Found = 3,
        Bad_Volume = 4,
        Bad_Time = 5,
        Bad_Data = 6,
        Heart_Beat_Required = 7
    }


    /// <summary>
    /// nesNone is zero, so default(TNewExchangeStatus) and an unset field both read as nesNone.
    /// </summary>
    public enum TNewExchangeStatus
    {
        /// <summary> Represents the NONE state. </summary>
        nesNone = 0,

        /// <summary> Represents the PREOPEN_OPEN state. </summary>
        nesOpen = 1,

        /// <summary> Represents the PREOPEN_CLOSED state. </summary>
        nesClosed = 2,

        /// <summary> Represents the POSTCLOSING state. </summary>
        nesPostClosing = 3,


        /// <summary> Represents the PREOPEN state. </summary>
        nesPreopen = 4,

        /// <summary> Represents the PREOPENMATCH state. </summary>
        nesPreopenMatch = 5,


        /// <summary> Represents the AHOPEN state. </summary>
        nesAHOpen = 6,

        /// <summary> Represents the AHCLOSED state. </summary>
        nesAHClosed = 7,


        /// <summary> Represents the PROBLEM state. </summary>
        nesProblem = 8,


        /// <summary> Represents the OPEN state. </summary>
        nesExerciseOpen = 9,

        /// <summary> Represents the CLOSED state. </summary>
        nesExerciseClosed = 10



    }

    public enum TNewMsgTypeOut
    {
        AWACS_MESSAGE = 0,
        FEATURE_NOT_ALLOWED = 1,
        BUY = 2,
        SELL = 3,
        OpenLink = 4,
        IQS = 5
    }

    public delegate void UdpOnDataAvailable(byte[] DatagramB, int Count);


    /// <summary>
    /// With Pack = 1 and the default Ansi character set, marshalling stores the two chars as two
    /// bytes. Marshal.StructureToPtr needs HandShakeReq to hold exactly two elements.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct TEODHandshakeRecord
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        public char[] HandShakeReq;//array[0..1] of char;
    }


    /// <summary>
    /// The marshalled size is 9 bytes: Exch at 0, ScripCode at 1, FromDate at 5 and ToDate at 7.
    /// Without Pack = 1, ScripCode would be aligned to offset 4 and the layout would no longer
    /// match a tightly packed stream.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct TEODDataRequestRecord
    {
        public char Exch; //Single
        public Int32 ScripCode; //L
        public UInt16 FromDate; //W
        public UInt16 ToDate; //W
    }


    /// <summary>
    /// Size = 22 equals the packed field total, 2 + 4 × 4 + 4, placing TradeDate at 0, Open at 2
    /// and Qty at 18. Size has to be kept in step with the fields whenever one is added or removed.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, Size = 22)]
    public struct TEODDataReplyRecord
    {
        public UInt16 TradeDate; //W
        public float Open; //F
        public float High; //F
        public float Low; //F
        public float Close; //F
        public Int32 Qty; //L
    }


    /// <summary>
    /// Marshals to three bytes: a one-byte MsgType, then a two-byte MsgLen at offset 1.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct THeaderRecord
    {
        public char MsgType; //Single
        public UInt16 MsgLen; //W
    }

    /// <summary>
    /// Four 4-byte fields with no padding, 16 bytes in all.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct TMArketSummaryIQSRecord
    {
        public Int32 ScCode; //L
        public float LTP; //F
        public float Turnover; //F
        public float PChg; //F
    }

    /// <summary>
    /// The marshalled size is 49 bytes: 1 + 4 + 1 + 4 × 4 + 1 + 20 + 4 + 1 + 1. StatusLength sits
    /// at offset 22, Status fills 23 to 42 and SignalTime starts at 43.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct LanmeNixSignalRecord
    {
        public byte Exch;
        public Int32 Code;
        public char Action;
        public float SignalRate;
        public float StopLoss;
        public float PeakPrice;
        public float EntryStopLoss;
        public byte StatusLength;
        /// <summary>
        /// Status must hold exactly 20 elements when the record is marshalled to unmanaged memory,
        /// or StructureToPtr throws. Shorter text has to be placed inside a 20-element array.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 20)]
        public char[] Status;//20*Char
        public Int32 SignalTime;
        public byte Reserved1;
        public byte Reserved2;

    }

    /// <summary>
    /// The marshalled size is 78 bytes: 1 + 1 + 50 + 1 + 20 + 1 + 4, with UID in the last four.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct StudyLocked
    {
        public byte StudyLoc;
        public byte CodeNameLength;
        /// <summary>
        /// ByValTStr reserves room for a terminating null, so at most 49 characters of CodeName
        /// survive marshalling and longer strings are cut.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 50)]
        public string CodeName;
        public byte PasswordLength;
        /// <summary>
        /// For the same reason, at most 19 characters of Password survive marshalling.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 20)]
        public string Password;
        public byte IsLocked;
        public Int32 UID;
    }

    /// <summary>
    /// The marshalled size is 39 bytes. GrCode and GrName are fixed arrays of 6 and 30 one-byte
    /// chars and must have exactly those lengths when marshalled.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct TGroupRecord
    {
        public char GrType;
        public byte GrCodeLength;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
        public char[] GrCode;//array[0..5] of byte
        public byte GrNameLength;//
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 30)]
        public char[] GrName;//array[0..29] of WideChar
    }

    /// <summary>
    /// The marshalled size is 65 bytes: Exch and ExchType take 1 byte each, Code sits at 2,
    /// NameLength at 6 and Name fills 7 to 56. GrType follows at 57, GrCodeLength at 58 and GrCode
    /// fills 59 to 64.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct TMemberRecord
    {
        public char Exch;
        public char ExchType;
        public Int32 Code; //L
        public byte NameLength;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 50)]
        public char[] Name; //array[0..49] of WideChar
        public char GrType;
        public byte GrCodeLength;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
        public char[] GrCode;//array[0..5] of byte 
    }

    public enum TNewMSReportType
    {
        Top = 0,
        Best = 1,
        Worst = 2,
        Nifty_Gainers = 3,
        Nifty_Looser = 4,
        Sensex_Gainers = 5,
        Sensex_Looser = 6
    }

    /// <summary>
    /// The members after None take consecutive implicit values, from Point_High = 1 to Strategy =
    /// 13. Inserting a member shifts every value after it, which matters wherever these numbers are
    /// stored.
    /// </summary>
    internal enum chartTypes1
    {
        None = 0,
        Point_High,
        Point_Low,
        Point_Close,
        Point_Open,
        Arrow_High,
        Arrow_Low,
        Arrow_Close,
        Arrow_Open,
        Signals,
        Point_chart,
        Span_chart,
        Line_chart,
        Strategy
    }

    /// <summary>
    /// The values are grouped in thousand-blocks that match TNewStudiesCategories, and every study
    /// lies in the block of one category. value / 1000 * 1000 therefore gives a study's category;
    /// for example, Trix 20006 gives 20000, Momentum. No study falls in the Misc block, 26000.
    /// </summary>
    internal enum TNewStudies
    {
        None = 0,
        Average_Adaptive = 10001,
        Average = 10002,
        Average_Chande_Vidya = 10003,
        Average_Triangular = 10004,
        Average_Wilder_Smoothening = 10005,
        Average_Traded_Price = 10007,
        Two_Averages = 11001,
        Three_Averages = 11002,
        Double_Exponential_Moving_Average = 11003,
        ATR_Band = 12001,
        Average_Band = 12002,
        Band_Bollinger = 12003,
        Band_Percentage = 12004,
        High_Low_Band = 12005,
        Keltner_Channel = 12006,
        Linear_Regression = 12007,
        Percent_Band = 12008,
        Equal_To_Lines = 13001,
        Binary_Operations = 13002,
        Above_Line = 13003,
        Above_Level = 13004,
        Below_Line = 13005,
        Below_Level = 13006,
        Cut_Line_Up = 13007,
        Cut_Level_Up = 13008,
        Cut_Line_Down = 13009,
        Cut_Level_Down = 13010,
        Move_Up = 13011,
        Move_Down = 13012,
        Days_High = 13013,
        Days_Low = 13014,
        Average_of_Lines = 14001,
        Cumm_Avg_Of_Line = 14002,
        Cumm_Sum_Of_Line = 14003,
        Diff_Of_Lines = 14004,
        Highest_Of_Lines = 14005,
        Line_Absolute = 14006,
        Line_Addition = 14007,
        Line_Division = 14008,
        Line_Multiple = 14009,
        Line_Raise_To = 14010,
        Line_Subtraction = 14011,
        Lowest_Of_Lines = 14012,
        Multiply_Of_Lines = 14013,
        Pcnt_Change_of_Line_Extended = 14014,
        Ratio_Of_Lines = 14015,
        Sum_Of_Lines = 14016,
        Carry_Forward_Rate = 14017,
        Carry_Backward_Rate = 14018,
        Line_Performance = 14019,
        Composite_Line = 14020,
        Percentage_of_Line = 14021,
        Two_Lines = 14022,
        Sum_of_Lines10 = 14023,
        Level_Lines = 14024,
        Max_of_Lines10 = 14025,
        Min_of_Lines10 = 14026,
        Shift_of_Line = 14027,
        Range_Highest = 15001,
        Range_Lowest = 15002,
        Range_Up_Count = 15003,
        Range_Down_Count = 15004,
        Range_Prcnt_Up_Lowest = 15005,
        Range_Prcnt_Down_Highest = 15006,
        Period_Percent_Range = 15007,
        Summation_between_Dates = 15008,
        Highest_between_Dates = 15009,
        Lowest_between_Dates = 15010,
        Avg_Directional_Movement = 16001,
        Directional_Movement_Index_Rating = 16002,
        Chande_Range_Action_Verification_Index = 16003,
        Chande_Momentum_Oscillator = 20001,
        Commodity_Channel_Index = 20002,
        Q_Stick = 20003,
        Rate_of_Change_Abs = 20004,
        Rate_of_Change_Percent = 20005,
        Trix = 20006,
        William_PercentR = 21001,
        Relative_Strength_Index = 21002,
        Stochastics = 21003,
        Relative_Momentum_Index = 21004,
        Relative_Strength_Index_Cutler = 21005,
        RSI_Up_Down_Average = 21006,
        Money_Flow_Index = 21007,
        Dynamic_Momentum_Index = 21008,
        Directional_Trend_Index = 21009,
        MACD_Histogram = 23001,
        MACD = 23002,
        Aroon_Oscillator = 23003,
        Aroon = 23004,
        Super_Trend = 24001,
        Heikin_Ashi = 24002,
        Volume_Weighted_Average_Price = 24003,
        Another_Period_Data_Point = 24004,
        Super_Trend_Buy_Sell_Lines = 24005,
        Ichimoku_Cloud = 25001,
        Swing = 27001,
        Gann_Swing = 27002,
        Swing_Gann = 27003,
        Prev_Swing_Top = 27004,
        Prev_Swing_Bottom = 27005,
        Parabolic_SAR = 27006,
        Anding_of_Signals = 28001,
        Oring_Signals = 28002,
        Signal_Crossover = 28003,
        Signal_Last = 28004,
        Signal_Reentry = 28005,
        Signal_Overbought_Sold = 28006,
        Not_Of_Signal = 28007,
        Signal_Bollinger_Fast = 29001,
        Signal_Bollinger_Slow = 29002,
        Island_Reversal = 29003,
        Average_CrossOver = 29004,
        Signal_MACD_Crossing_Average = 29005,
        Signal_MACD_Crossing_Zero = 29006,
        Signal_Two_Avg_Crossover = 29007,
        Signal_Key_Reveral = 29008,
        Signal_Key_Reveral_Major = 29009,
        Signal_Parabolic_SAR = 29010,
        Signal_Range_Breakout = 29011,
        Signal_RSI_Cutting_Avg = 29012,
        Signal_RSI_Over_Bought_Sell = 29013,
        Signal_SuperTrend = 29014,
        Is_SuperTrend_Bearish = 29015,
        Is_SuperTrend_Bullish = 29016,
        Saudagar_ATT = 29017,
        Signal_Runaway_Gap = 29018,
        Signal_Stoch_Crossing_Average = 29019,
        Signal_Stoch_Over_Bought_Sell = 29020,
        Signal_Swing_Reversal = 29021,
        RSquared = 30001,
        Noise_Percent_Free_Rate = 30002,
        Last_Signal_To_Rate = 31001,
        Last_Two_Singals_To_Rate = 31002,
        Highest_Rate_Bet_2_Signals = 31003,
        Lowest_Rate_Bet_2_Signals = 31004,
        Volatility_Trail_StopLoss_in_Rs = 31005,
        Volatility_Trail_Stoploss_in_Pcnt = 31006,
        Strategy_Basic = 32001,
        Strategy_Pro = 32002,
        XavierTGS = 32003,
        ATR = 33001,
        ATR_Percent = 33002,
        Historical_Volatility = 33003,
        Value_Traded = 34002,
        On_Balance_Volume = 34003
    }
    /// <summary>
    /// Each category value is a multiple of 1000 that marks the start of its block of TNewStudies
    /// values.
    /// </summary>
    internal enum TNewStudiesCategories
    {
        Average = 10000,
        Averages_Section = 11000,
        Band = 12000,
        Condition = 13000,
        Numerical_Operations = 14000,
        Statistical_Operations = 15000,
        Directional_Movement = 16000,
        Momentum = 20000,
        OBOS = 21000,
        Oscillator = 23000,
        Price = 24000,
        Price_Section = 25000,
        Misc = 26000,
        Swings_Section = 27000,
        Signals = 28000,
        Standard_Signals = 29000,
        Statistics = 30000,
        Starategy_Analysis = 31000,
        Strategy_Testing = 32000,
        Volatility = 33000,
        Volume = 34000
    }
}

namespace RpnParser
{
    /// <summary>
    /// The implicit values run from Null = 0 to Assignment = 13, so Null is what an uninitialised
    /// ElementType holds.
    /// </summary>
    public enum ElementType
    {
        Null,
        Literal,
        HexLiteral,
        UCLiteral,
        Identifier,
        Constant,
        Function,
        Argument,
        GroupStart,
        GroupEnd,
        Operator,
        CondTrue,
        CondFalse,
        Assignment
    }

    public enum OperatorGroup
    {
        Unknown,
        Arithmetic,
        Comparison,
        Logical,
        Bitwise,
        Conditional,
        Assignment,
        StructField
    }

    /// <summary>
    /// Each value is the character code of one symbol, so an OperatorType casts to and from a
    /// single char, and Unknown is the null char. Operators with no one-character ASCII symbol use
    /// Latin-1 characters. AssignMinus is written as the escape U+00AD because that character is a
    /// soft hyphen that does not show in source.
    /// </summary>
    public enum OperatorType
    {
        Unknown = 0,
        BitwiseAnd = '&',
        BitwiseOr = '|',
        BitwiseXor = '^',
        LogicalAnd = '¦',
        LogicalOr = 'ü',
        LogicalNot = 'Þ',
        Negation = '¡',
        CompEqual = '=',
        CompNotEqual = '!',
        CompGreater = '>',
        CompGreaterEqual = '¾',
        CompLessThan = '<',
        CompLessThanEqual = '¼',
        Plus = '+',
        Minus = '-',
        Multiply = '*',
        Divide = '/',
        Remainder = '\\',
        IntegerDivide = '%',
        Exponent = 'ÿ',
        CondTrue = '?',
        CondFalse = ':',
        AssignEqual = 'º',
        AssignPlus = '«',
        AssignMinus = '\u00AD',
        AssignMultiply = 'ª',
        AssignDivide = '¯',
        AssignIntegerDivide = '¥',
        AssignRemainder = 'Ü',
    }

    /// <summary>
    /// NA is 0, so an unset association reads as NA.
    /// </summary>
    public enum Association
    {
        NA, Left, Right
    }
}
