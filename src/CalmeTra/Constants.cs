/*
 * Holds process-wide settings for the front end. Compile-time constants cover the exchange count,
 * ports, index code ranges, message base numbers, request codes and UI strings, and static fields
 * hold colors, fonts and label arrays. Const values are copied into each calling assembly at
 * compile time, so changing one needs its users rebuilt, and reading one never runs this class's
 * static initialization. The static fields are set in declaration order when the type is first
 * initialized: the three label arrays through EmbeddedStringTable.ReadString, the colors through
 * ColorTranslator.FromHtml, and the fonts by construction. ArrayOFISType begins with an empty
 * string, so its 13 read labels sit at indices 1 through 13.
 */
using System;
using System.Drawing;
using ColorPickerUi;

namespace CalmeTra
{
    /// <summary>
    /// This class contains all constants used in the XTS front end modules.
    /// </summary>
    public class Constants
    {
        #region Fields

        #region
        public const int MaxExch = 12;
        public const int MAX_BID_OFFER        = 5;
        /// <summary>
        /// CTCL_Port, IML_Port and IQS_TCP_PORT are 18301, 18401 and 18001, each at least 100
        /// apart, so none of these TCP ports collide.
        /// </summary>
        public const int CTCL_Port = 18301;
        public const int IML_Port = 18401;
        public const int IQS_TCP_PORT = 18001;
        /// <summary>
        /// The group value is an IPv4 multicast group, so receivers join it rather than connect to
        /// it, and its port differs from IQS_UDP_PORT.
        /// </summary>
        public const string IQS_MCAST_GROUP = "227.2.2.6";
        public const int IQS_MCAST_PORT = 2703;
        public const int IQS_UDP_PORT = 2709;
        public const int IQS_OnlyOptions_Port = 45004;
        /// <summary>
        /// Index code ranges are start and end pairs; the NSE cash pair 26000 to 26099 spans 100
        /// codes when both ends count.
        /// </summary>
        public const int NseCashIndexCodeStart               = 26000;
        public const int NseCashIndexCodeEnd                 = 26099;
        /// <summary>
        /// The MCXSX, NSE derivative and BSE derivative pairs all hold the same value for start and
        /// end, so each pair spans a single code when both ends count.
        /// </summary>
        public const int MCXSXIndexCodeStart = 999999999;
        public const int MCXSXIndexCodeEnd = 999999999;
        public const int NseDerivIndexCodeStart              = 999999999;
        public const int NseDerivIndexCodeEnd                = 999999999;
        /// <summary>
        /// The BSE cash pair 999901 to 999999 spans 99 codes counting both ends.
        /// </summary>
        public const int BseCashIndexCodeStart = 999901;
        public const int BseCashIndexCodeEnd = 999999;
        public const int BseDerivIndexCodeStart              = 999999999;
        public const int BseDerivIndexCodeEnd                = 999999999;

        // Adding for done for NCDEX -- START -- [02NOV2006]
        public const int NCDEXIndexCodeStart                 =   777701;
        /// <summary>
        /// The NSE commodity derivative pair below holds the same two values as this NCDEX pair, so
        /// a code from 777701 to 777799 falls in both ranges.
        /// </summary>
        public const int NCDEXIndexCodeEnd                   =   777799;
        /// <summary>
        /// MCX codes 323 to 331 give 9 codes when both ends count.
        /// </summary>
        public const int MCXIndexCodeStart = 323;
        public const int MCXIndexCodeEnd = 331;
        public const int MAXCHARTS = 6;
        // Adding for done for NCDEX -- END -- [02NOV2006]

        // Adding new constants - START -- [05 JULY 2006, NAPLES 1.13] 
        public const int NseCommodityDerivIndexCodeStart     =   777701;
        public const int NseCommodityDerivIndexCodeEnd       =   777799;
        // Adding new constants - START -- [05 JULY 2006, NAPLES 1.13] 

        public const int NseCashMsgBaseNo                    = 888800;
        /// <summary>
        /// Message base numbers rise in steps of 20, from 888800 for NSE cash to 889020 for BSE
        /// currency, leaving 20 values before the next base; a new segment after 889020 would keep
        /// the pattern at 889040.
        /// </summary>
        public const int NseDerivMsgBaseNo                   = 888820;
        public const int BseCashMsgBaseNo                    = 888840;
        // --------- MSG RECORD NOS
        public const int NseCurrDerivMsgBaseNo               = 888860;
        // Adding for NCDEX Commodity -- START -- [02NOV2006]
        public const int NseCommodityMsgBaseNo               = 888880;
        public const int MCXCommodityMsgBaseNo               = 888900;
        // Adding for NCDEX Commodity -- START -- [02NOV2006]

        // New Message number added for NSE SLBM New Market Type
        public const int NseSlbmMsgBaseNo = 888920;
        // Adding for MCXSX -- START -- [08 May 2008]
        public const int McxSxCashMsgBaseNo                  = 888940;
        public const int McxSxDerivMsgBaseNo                 = 888960;
        public const int McxSxCurrencyMsgBaseNo              = 888980;
        public const int BseDerivMsgBaseNo                   = 889000;
        public const int BseCurrencyMsgBaseNo                = 889020;
        // Adding for MCXSX -- END -- [08 May 2008]

        //--- Start Login Codes
        public const int STRAT_SERVER_LOGIN = 101;
        /// <summary>
        /// Login codes 101 and 102 lie clear of the chat codes 61 to 74 further down.
        /// </summary>
        public const int STRAT_SERVER_RIGHTS = 102;
        // End Login Codes

        // Strategy Charts
        public const int STRAT_SERVER_CHARTS_PORT               = 20002;

        // EOD CHARTING TYPES
        public const int EOD_DAILY_CHART                        = 1;
        /// <summary>
        /// EOD chart type codes 1, 2, 3, 5 and 9 are all distinct, though the declaration order
        /// does not follow the values: 3 comes before 2.
        /// </summary>
        public const int EOD_LAST_DATES                         = 3;
        public const int EOD_CORPACT                            = 2;
        // EOD CHARTING TYPES


        // Intra Day Charts
        public const int EOD_INTRA_CHART                        = 5;


        // Intra Day Charts Info
        public const int EOD_CALENDER_DATES                     = 9;
        public const int EOD_INTRA_DATA_LIMIT                   = 30;

        /// <summary>
        /// Chat codes 61 to 67 run consecutively; SEND_FILE_REQ at 70 and Chat_Msg_Req at 74 leave
        /// 68, 69 and 71 to 73 unused here.
        /// </summary>
        public const int CHAT_ACCORD_MSG                        = 61;
        public const int CHAT_AWACS_MSG                         = 62;
        public const int CHAT_TG_POS_MSG                        = 63;
        public const int CHAT_TG_DPTS_MSG                       = 64;
        public const int CHAT_TG_INTRA_MSG                      = 65;
        public const int CHAT_EVENTS_MSG                        = 66;
        public const int CHAT_TG_MSG                            = 67;
        public const int SEND_FILE_REQ                          = 70;

        public const int Chat_Msg_Req                            = 74;

        // 20 JUNE BEGIN

        public const String AT_MARKET = "At Market";
        /// <summary>
        /// These message texts are plain English literals, unlike the label arrays below, which are
        /// read from EmbeddedStringTable.
        /// </summary>
        public const string strMsgCaption = "Events Tracker";
        public const string strNoRecordsMsg = "No records found for the selected group.";
        public const string strSListAWSSavedsg = "Shortlisted scrips saved.";
        public const string strAWSRepAlphanumsg = "Please enter a numeric value.";
        public const string OtherSettings = ".csv";
        #endregion


        #endregion

        #region

        /// <summary>
        /// chart day count
        /// </summary>
        public static int USER_CHART_DAY_COUNT;
        public const string CORP_ACT_FILE_NAME = "CorpAct.dat";
        public const string ADD = "ADD";

        /// <summary>
        /// Contains status names for new exchnage.
        /// </summary>
        public static string[] ArrayNewExchangeStatus = new string[]
        {
            EmbeddedStringTable.ReadString(15969),
            EmbeddedStringTable.ReadString(15978),
            EmbeddedStringTable.ReadString(15987),
            EmbeddedStringTable.ReadString(16000),
            EmbeddedStringTable.ReadString(16023),
            EmbeddedStringTable.ReadString(16038),
            EmbeddedStringTable.ReadString(16065),
            EmbeddedStringTable.ReadString(16078),
            EmbeddedStringTable.ReadString(16095),
            EmbeddedStringTable.ReadString(16110),
            EmbeddedStringTable.ReadString(16135)
        };

        /// <summary>
        /// Contains status names for new exchnage.
        /// </summary>
        public static string[] ArrayOFISType = new string[]
        {
            "",
            EmbeddedStringTable.ReadString(16164),
            EmbeddedStringTable.ReadString(16177),
            EmbeddedStringTable.ReadString(16190),
            EmbeddedStringTable.ReadString(16203),
            EmbeddedStringTable.ReadString(16216),
            EmbeddedStringTable.ReadString(16229),
            EmbeddedStringTable.ReadString(16242),
            EmbeddedStringTable.ReadString(16255),
            EmbeddedStringTable.ReadString(16268),
            EmbeddedStringTable.ReadString(16281),
            EmbeddedStringTable.ReadString(16294),
            EmbeddedStringTable.ReadString(16307),
            EmbeddedStringTable.ReadString(16320)
        };

        /// <summary>
        /// Inverted Buy/Sell
        /// </summary>
        public static string[] ArrayCPType = new string[]
        {
            EmbeddedStringTable.ReadString(16333),
            EmbeddedStringTable.ReadString(16338),
            EmbeddedStringTable.ReadString(16343),
            EmbeddedStringTable.ReadString(16348),
            EmbeddedStringTable.ReadString(16353)
        };
        /// <summary>
        /// FromHtml parses each hex string during type initialization; the three-digit form #fff is
        /// expanded by doubling each digit, giving the same color as #ffffff.
        /// </summary>
        public static Color MODULE_BACK_COLOR = ColorTranslator.FromHtml("#3b99c8");
        public static Color MODULE_BACK_2_COLOR = ColorTranslator.FromHtml("#082140");
        public static Color MODULE_FORE_COLOR = ColorTranslator.FromHtml("#fff");
        public static Color SELECTED_ITEM_COLOR = ColorTranslator.FromHtml("#004f07");
        public static Color SELECTED_ITEM_BACKCOLOR = ColorTranslator.FromHtml("#ec9707");
        //For future modification using this font type
        public static System.Drawing.Font FONT_TYPE = new Font("Verdana", 9);
        /// <summary>
        /// Each Font is created once and shared by every caller, so disposing one would leave all
        /// other users holding a disposed font.
        /// </summary>
        public static System.Drawing.Font FONT_TYPE_HEADER = new Font("Verdana", 10);
        //For future modification using this color
        public static Color MODULE_BACK_COLOR_NEW = Color.Maroon;
        public static Color GridHeaderColor = ColorTranslator.FromHtml("#a2e8ff");
        public static Color GridHeaderFont = Color.Maroon;
        /// <summary>
        /// fnt is 8.25 point bold Microsoft Sans Serif, unlike the two Verdana fonts above.
        /// </summary>
        public static Font fnt = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold);
        #endregion

        #region Properties

        /// <summary>
        /// The backing field is public, so code can write it directly or through UpColor, and both
        /// reach the same storage; until something assigns it, reads return default(Color), which
        /// equals Color.Empty.
        /// </summary>
        public static Color _UpColor;
        /// <summary>
        /// Color which used for UpStocks
        /// </summary>
        public static Color UpColor
        {
            get { return Constants._UpColor; }
            set { Constants._UpColor = value; }
        }

        /// <summary>
        /// Same arrangement as _UpColor: a public field behind a pass-through property, reading
        /// Color.Empty until assigned.
        /// </summary>
        public static Color _DownColor;
        /// <summary>
        /// Color which used for DownColor
        /// </summary>
        public static Color DownColor
        {
            get { return Constants._DownColor; }
            set { Constants._DownColor = value; }
        }

        /// <summary>
        /// Like the two fields above, Bckgrnd holds Color.Empty until a caller sets it.
        /// </summary>
        public static Color _Bckgrnd;
        /// <summary>
        /// Background color of application
        /// </summary>
        public static Color Bckgrnd
        {
            get { return Constants._Bckgrnd; }
            set { Constants._Bckgrnd = value; }
        }
        #endregion

        /// <summary>
        /// Both log names end in an underscore and carry no file extension.
        /// </summary>
        public const string NATIVE_PIVOTLOG_FILE = "PivotLog_";
        public const string NATIVE_RALLYBARLOG_FILE = "RallyBarLog_";
        public const string CANCEL_BUTTON = "Cancel";
        public const string WARNING = "Warning";
    }
}
