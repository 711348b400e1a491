/*
 * Holds the shared runtime state for the broadcast-data side of the application: connection flags,
 * record arrays, counters, tracker and form references, and folder paths. The static path fields
 * join Application.StartupPath with entries read from ColorPickerUi.EmbeddedStringTable. Static
 * initializers run before any constructor, so these paths are already set when the constructor
 * creates the folders on disk. The constructor builds the relay form with a reference back to this
 * object and sets up a one-second heartbeat timer. It then fills the hardware ID buffer from a
 * native INI read, creates the folders, and loads exchange, record, group and member data through
 * RecordStore.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using WeifenLuo.WinFormsUI.Docking;
using System.Drawing;

namespace CalmeTra
{
    public partial class BroadCastConverterObj
    {
        internal string ClientId;
        internal string AccountId;
        internal ColorPickerUi.BroadcastConverter[] Exchanges;
        internal IClientInfoToIQSRecord ClientInfo;
        private DataOutDelegate DataOutHandler;
        private DataOutDelegate DataOutHandlerAlt;
        internal ColorPickerUi.IqsRelayForm DataFeed;
        private string ChannelKey;
        internal ColorPickerUi.BatchReplyHandler[] QuoteRecords;
        internal bool IsConnected;
        internal int ReconnectCount;
        internal int CurrentScripCode;
        internal ColorPickerUi.OverlayRecord2[] OrderRecords;
        internal FormStrategySettings StrategySettingsForm;
        internal FormStrategyDisplay StrategyDisplayForm;
        private ColorPickerUi.CompositeRecord[] BarRecords;
        private ushort LastDate;
        private ushort LastFromDate;
        private char CurrentExchange;
        public DockPanel dockPanel;
        public MsgOutDelegate MsgOut;

        internal MarketMovement MovementTracker;
        internal EventsTracker EventTracker;
        internal Condition_Tracker ConditionTracker;
        internal PublishSignals SignalPublisher;
        internal frmPriceAlerts PriceAlertForm;
        internal StrategyForm StrategyWindow;
        internal LanmeNixSignalTracker LanmeNixTracker;
        internal FrmChatBox ChatWindow;
        internal ColorPickerUi.RecordStore groupManager;
        internal int SeriesCount;
        internal int BarCount;
        internal int TickCount;
        internal int QuoteCount;
        internal int OrderCount;
        internal int AlertCount;
        internal int TradeCount;

        #region Public Vars

        public bool ChartIsMdi;
        public Control MdiParent = null;

        #endregion Public Vars

        #region Private Vars

        private int callbackCount;
        private bool isRunning;
        private System.Timers.Timer refreshTimer;
        private int retryDelay;

        #endregion Private Vars

        public int StudyTag = 0;

        #region Protected Vars

        public int SSPort1ByteCnt;
        public int SSPort2ByteCnt;
        public int BCastByteCnt;

        public byte Width;
        public byte SeriesWidth; // data in string array streaming mode;

        #endregion Protected Vars

        public System.DateTime lastiqstime;
        private int maxCorpActKey;
        private FormScripSelection scripSelectionForm;
        private System.Text.StringBuilder hardwareIdBuilder;
        public int LastDataTime;
        public bool WithPointer = false;
        internal bool IsStreaming = false;
        internal int DataRequestCount = 0;
        internal int BarIndex = 0;
        internal bool IsPaused = false;
        internal bool IsLoaded = false;
        internal bool IsLive = false;
        internal bool m_bExtendedHours = false;
        private bool IsDataRequestSent = false;
        private bool IsHeaderSent = false;
        private bool isDataDirty = false;
        private bool isMulticast = false;

        #region Current Command Chart Setups

        public List<string> ChartIni = new List<string>();
        public char FCurrentSelectedChartPeriod = 'I';

        #endregion Current Command Chart Setups

        #region Socket Vars

        /// <summary>
        /// Period codes are case-sensitive, so 'G' and 'g', 'I' and 'i', 'Y' and 'y', and 'Z' and
        /// 'z' are separate entries, 28 in all; the default FCurrentSelectedChartPeriod 'I' is one
        /// of them.
        /// </summary>
        private char[] periodLetters = { 'A', 'B', 'C', 'D', 'E', 'F', 'G', 'g', 'H', 'I', 'J', 'K', 'L', 'i', 'm',
                                        'p', 'q', 'r', 's', 't', 'u', 'W', 'X', 'Y', 'y', 'Z', 'z', '1' };

        /// <summary>
        /// Marshal.SizeOf gives the marshaled, unmanaged size of OverlayRecord, which can differ
        /// from its managed size; it is computed once per instance.
        /// </summary>
        private int recordSize = System.Runtime.InteropServices.Marshal.SizeOf(typeof(ColorPickerUi.OverlayRecord));
        private int cachedIndex = -1;
        private ColorPickerUi.RingBuffer priceBuffer = new ColorPickerUi.RingBuffer(1);
        private ColorPickerUi.RingBuffer compressedBuffer = new ColorPickerUi.RingBuffer(1);
        private ColorPickerUi.RingBuffer openBuffer = new ColorPickerUi.RingBuffer(1);
        private ColorPickerUi.RingBuffer closeBuffer = new ColorPickerUi.RingBuffer(1);
        private string lastSymbol = "";

        /// <summary>
        /// Read from the string table when the instance is created; being public, it can be
        /// reassigned afterwards.
        /// </summary>
        public string StratServerIP = ColorPickerUi.EmbeddedStringTable.ReadString(75440);
        public int StratServerPort1 = 21001;
        public int StratServerPort2 = 21002;

        public string IQSIP = ColorPickerUi.EmbeddedStringTable.ReadString(75469);
        private int iqsPort = 18001;

        internal System.Collections.Generic.List<FrmChartNew> ChartForms = new System.Collections.Generic.List<FrmChartNew>();
        /// <summary>
        /// Rectangle is a struct, so all six slots start as Rectangle.Empty until bounds are
        /// stored.
        /// </summary>
        private Rectangle[] chartBounds = new Rectangle[6];
        private DateTime BaseDate = new DateTime(1980, 01, 01);
        internal ColorPickerUi.TickRecord[] FilteredCorpActs = new ColorPickerUi.TickRecord[1];
        internal List<object> TrackedObjects = new List<object>();
        internal List<EventsTracker> EventTrackers = new List<EventsTracker>();
        internal List<Condition_Tracker> ConditionTrackers = new List<Condition_Tracker>();
        public System.DateTime LastHandshakeRecTime = System.DateTime.Now;
        /// <summary>
        /// Both handshake times start at the moment the instance is created rather than at
        /// DateTime's default value.
        /// </summary>
        public System.DateTime LastHandshakeRecTime_Charts = System.DateTime.Now;

        #endregion

        public FrmChartNew FormChart = null;

        #region Constructor

        public BroadCastConverterObj()
        {
            // Created first and given this instance, so the relay form can reach the fields of
            // this object; its WithPointer is copied only at the end of the constructor.
            DataFeed = new ColorPickerUi.IqsRelayForm(this);
            // Starts as an empty array rather than null, so a loop over QuoteRecords runs zero
            // times before any quotes are stored.
            QuoteRecords = new ColorPickerUi.BatchReplyHandler[0];
            OrderRecords = new ColorPickerUi.OverlayRecord2[100];
            StrategySettingsForm = new FormStrategySettings();
            StrategyDisplayForm = new FormStrategyDisplay();

            callbackCount = 1;
            // The timer is not started here, so OnHeartbeatTick runs every 1000 ms only once it is
            // enabled. System.Timers.Timer raises Elapsed on a thread-pool thread, so any control
            // access from the handler must be marshaled to the UI thread.
            refreshTimer = new System.Timers.Timer();
            refreshTimer.Interval = 1000;
            refreshTimer.Elapsed += new System.Timers.ElapsedEventHandler(OnHeartbeatTick);

            // The capacity of 100 matches the size passed to ReadIniString below; change both
            // together.
            hardwareIdBuilder = new System.Text.StringBuilder(100);
            int cnt = ColorPickerUi.NativeIni.ReadIniString(ColorPickerUi.EmbeddedStringTable.ReadString(75488), hardwareIdBuilder, 100);

            // Directory.CreateDirectory leaves existing folders alone and creates missing parents,
            // so this loop can run on every start. Only these thirteen paths are created here; the
            // other directory fields are not in the list.
            foreach (string folder in new string[] { DataDirectory, LogDirectory, ConfigDirectory, CacheDirectory, IniFolder, ExportDirectory, ReportDirectory, ImageDirectory, PluginDirectory, ThemeDirectory, AlertDirectory, UpdateDirectory, LayoutDirectory })
            {
                System.IO.Directory.CreateDirectory(folder);
            }
            groupManager = new ColorPickerUi.RecordStore();
            groupManager.LoadExchangeTable();
            // LoadAllRecords runs only when this file under RootDirectory is missing. When the
            // file exists, the exchange table is still loaded, but only groups and members are
            // read from files.
            if (!System.IO.File.Exists(RootDirectory + ColorPickerUi.EmbeddedStringTable.ReadString(75519)))
            {
                groupManager.LoadAllRecords();
            }
            groupManager.ReadGroupsFromFiles();
            groupManager.ReadMembersFromFiles();

            // Copies the current value once, which is false from its initializer. Because bool is
            // a value type, later changes to this.WithPointer do not reach DataFeed.
            DataFeed.WithPointer = this.WithPointer;
        }

        /// <summary>
        /// Static, so one single-slot array is shared by every instance, unlike the per-instance
        /// FilteredCorpActs.
        /// </summary>
        private static ColorPickerUi.TickRecord[] corpActs = new ColorPickerUi.TickRecord[1];

        /// <summary>
        /// Static initializers run in declaration order, so AppDirectory is set before the paths
        /// below that append to it, and RootDirectory is set before GroupFileName and
        /// MemberFileName.
        /// </summary>
        internal static string AppDirectory = Application.StartupPath + ColorPickerUi.EmbeddedStringTable.ReadString(75544);
        internal static string DataDirectory = AppDirectory + ColorPickerUi.EmbeddedStringTable.ReadString(75565);
        internal static string LogDirectory = AppDirectory + ColorPickerUi.EmbeddedStringTable.ReadString(75586);
        internal static string ConfigDirectory = AppDirectory + ColorPickerUi.EmbeddedStringTable.ReadString(75599);
        /// <summary>
        /// Several fields reuse one string-table entry and so resolve to the same folder. Cache,
        /// Snapshot and Strategy share one entry; IniFolder, Backup, Template and History share
        /// another; Report, Script and Study share a third; Plugin and Error share a fourth.
        /// </summary>
        internal static string CacheDirectory = AppDirectory + ColorPickerUi.EmbeddedStringTable.ReadString(74902);
        internal static string IniFolder = AppDirectory + ColorPickerUi.EmbeddedStringTable.ReadString(74741);
        internal static string BackupDirectory = AppDirectory + ColorPickerUi.EmbeddedStringTable.ReadString(74741);
        internal static string ExportDirectory = AppDirectory + ColorPickerUi.EmbeddedStringTable.ReadString(75618);
        internal static string ReportDirectory = AppDirectory + ColorPickerUi.EmbeddedStringTable.ReadString(75643);
        internal static string ImageDirectory = AppDirectory + ColorPickerUi.EmbeddedStringTable.ReadString(75662);
        internal static string PluginDirectory = AppDirectory + ColorPickerUi.EmbeddedStringTable.ReadString(75697);
        internal static string ThemeDirectory = AppDirectory + ColorPickerUi.EmbeddedStringTable.ReadString(75712);
        internal static string SnapshotDirectory = AppDirectory + ColorPickerUi.EmbeddedStringTable.ReadString(74902);
        internal static string TemplateDirectory = AppDirectory + ColorPickerUi.EmbeddedStringTable.ReadString(74741);
        internal static string ScriptDirectory = AppDirectory + ColorPickerUi.EmbeddedStringTable.ReadString(75643);
        internal static string StudyDirectory = AppDirectory + ColorPickerUi.EmbeddedStringTable.ReadString(75643);
        internal static string AlertDirectory = AppDirectory + ColorPickerUi.EmbeddedStringTable.ReadString(74758);
        internal static string StrategyDirectory = AppDirectory + ColorPickerUi.EmbeddedStringTable.ReadString(74902);
        internal static string HistoryDirectory = AppDirectory + ColorPickerUi.EmbeddedStringTable.ReadString(74741);
        internal static string ErrorDirectory = AppDirectory + ColorPickerUi.EmbeddedStringTable.ReadString(75697);
        internal static string UpdateDirectory = AppDirectory + ColorPickerUi.EmbeddedStringTable.ReadString(75729);
        internal static string LayoutDirectory = AppDirectory + ColorPickerUi.EmbeddedStringTable.ReadString(75742);
        /// <summary>
        /// Builds on Application.StartupPath directly rather than on AppDirectory; the group and
        /// member file paths below append to it.
        /// </summary>
        internal static string RootDirectory = Application.StartupPath + ColorPickerUi.EmbeddedStringTable.ReadString(18352);
        internal static string GroupFileName = RootDirectory + ColorPickerUi.EmbeddedStringTable.ReadString(73700);
        internal static string MemberFileName = RootDirectory + ColorPickerUi.EmbeddedStringTable.ReadString(73872);

        #endregion Constructor

        #region Public Methods

        /// <summary>
        /// Returns the builder itself, not a copy of its text, so a caller that appends to or
        /// clears it changes what every later caller sees.
        /// </summary>
        public StringBuilder GetHardWareIDProperty
        {
            get
            {
                return hardwareIdBuilder;
            }

        }

        #endregion Public Methods
    }
}
