/*
 * Provides a window form that receives signal batches and broadcast records from a shared
 * BroadCastConverterObj and holds the trading state and controls used to show them. The
 * constructor builds the controls, subscribes ProcessSignalBatch to the converter, forces window
 * handles to exist, runs dttblini and sets up the taskbar notifier. It then binds
 * ProcessBroadcastRecord to feedClient and registers the form on the converter as LanmeNixTracker.
 * Finally it appends a separator line to a dated rule log and replays a batch that the converter
 * stored in TrackedObjects before this form existed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ColorPickerUi;
using System.IO;


namespace CalmeTra
{
    public partial class LanmeNixSignalTracker : Form
    {
        /// <summary>
        /// Shared by every instance and raised once per constructor call; the shown code never
        /// lowers it, so it counts forms created rather than forms open.
        /// </summary>
        static int instanceCount = 0;
        /// <summary>
        /// Both colours are parsed once from HTML hex strings and shared by all instances.
        /// </summary>
        static Color activeColor = ColorTranslator.FromHtml("#009900");
        static Color downColor = ColorTranslator.FromHtml("#ff0000");
        /// <summary>
        /// Holds the NativeBeeper singleton instance, shared across all forms.
        /// </summary>
        static NativeBeeper defaultMode = NativeBeeper.Instance;
        List<string> activeStatuses = new List<string> { "Identify", "KalkiOption_New", "KalkiOption_New", "TGSignalLastUpdateAll", "TGSignalLastUpdateAll_Advance", "TGSignalLastUpdateAll_Swing", "TGSignalLastUpdateAll_Positional", "VN_", "KV_", "ML_BL", "M_BL", "BL_KL", "ML_KL" };
        private BroadCastConverterObj broadCastConverter;
        /// <summary>
        /// Set from BCastObj.Exchanges in the constructor, so it refers to the same array the
        /// converter exposes.
        /// </summary>
        private BroadcastConverter[] TradeSymbols;
        /// <summary>
        /// Fixed reference moment of midnight on 1 January 1980, with an unspecified DateTimeKind.
        /// </summary>
        private DateTime baseTime = new DateTime(1980, 1, 1, 0, 0, 0);
        bool highlightEnabled = true;
        bool isPaused = false;
        bool isTrading = false;
        bool isSoundEnabled = false;
        bool isAlertShown = false;
        bool isLoaded = false;
        bool historyCollapsed = true;
        bool detailCollapsed = true;
        bool fourthSectionOpen = true;
        bool chartCollapsed = true;
        bool isOrderPending = false;
        bool isSquaredOff = false;
        bool isReconnecting = false;
        bool isClosing = false;
        int savedUpperHeight = 0;
        int errorCount = 0;
        int pendingCount = 0;
        int hitCount = 0;
        int cancelCount = 0;
        int alertCounter = 0;
        int skipCount = 0;
        int eventCount = 0;
        /// <summary>
        /// Stays null until the constructor binds it to ProcessBroadcastRecord.
        /// </summary>
        internal CompleteRecordDelegate feedClient;
        private double entryPrice;
        private double targetPrice;
        private double stopPrice;
        private double trailPrice;
        private double lastPrice;
        private double averagePrice;
        int lotSize;
        int maxOrders;
        int orderCount;
        int retryLimit;
        int pageSize;
        int rowLimit;
        int refreshSeconds;
        int selectedIndex;
        int lastSignalIndex;

        /// <summary>
        /// Both values are read from the primary screen's working area when the instance is built,
        /// so later display changes are not picked up.
        /// </summary>
        int baseLayoutHeight = Screen.PrimaryScreen.WorkingArea.Width;
        int screenHeight = Screen.PrimaryScreen.WorkingArea.Height;
        int layoutOffset = 0;
        int calculatedQuantity = 0;
        List<string> logLines = new List<string>();
        /// <summary>
        /// Pairs of a char and an int; this list and the next three all start empty.
        /// </summary>
        List<Tuple<char, int>> activeSignalKeys = new List<Tuple<char, int>>();
        List<Tuple<char, int>> activeKeys = new List<Tuple<char, int>>();
        List<Tuple<char, int>> activeSignals = new List<Tuple<char, int>>();
        List<Tuple<char, int>> pendingLevels = new List<Tuple<char, int>>();
        /// <summary>
        /// Each entry holds three chars, an int and two DateTime values.
        /// </summary>
        List<Tuple<char, char, char, int, DateTime, DateTime>> positionHistory = new List<Tuple<char, char, char, int, DateTime, DateTime>>();
        List<char> separators = new List<char>();
        List<string> pendingMessages = new List<string>();
        List<string> dailyLogLines = new List<string>();
        /// <summary>
        /// Six flags declared in one statement, all starting false.
        /// </summary>
        bool isDirty = false,isActiveSignal=false,isKnownSymbol=false,alreadySignalled=false, isDisconnected = false, isBusy = false;
        string notificationText = "";
        /// <summary>
        /// Two-element array whose entries start as the null character.
        /// </summary>
        char[] delimiterChars = new char[2];
        List<string> symbolNames = new List<string>();
        int blinkCounter = 0;
        bool flashing = false;
        /// <summary>
        /// Delay values in seconds: 15 for this one and 10 for displayDurationSeconds.
        /// </summary>
        int alertDelaySeconds = 15;
        int displayDurationSeconds = 10;
        List<int> orderIds = new List<int> { };
        private IContainer components = null;

        private Panel topPanel;
        private TabControl mainTabs;
        private TabPage signalsTab;
        private TabPage positionalTab;
        private Panel settingsPanel;
        private SplitContainer mainSplit;
        private Panel headerPanel;
        private CheckBox autoTradeCheck;
        private Panel buttonPanel;
        private Button btnRefresh;
        private Button ActionButton;
        private Button btnReset;
        private Button btnApply;
        private GroupBox QuantityGroup;
        private GroupBox RiskGroup;
        private Label statusLabel;
        private CheckBox NotifyCheckBox;
        private CheckBox SoundCheckBox;
        private CheckBox RiskCheckBox;
        private Panel DetailPanel;
        private Panel gridPanel;
        private Button DetailToggle;
        private Button btnFirstSectionTwo;
        private Button btnFirstSectionThree;
        private Splitter DetailSplitter;
        private Panel HistoryPanel;
        private Panel footerRightPanel;
        private Button btnSecondSectionOne;
        private Button HistoryToggle;
        private Button btnSecondSectionThree;
        private Splitter HistorySplitter;
        private Panel ChartPanel;
        private Panel logHostPanel;
        private Button btnThirdSectionOne;
        private Button ChartToggle;
        private Button btnThirdSectionThree;
        private Splitter ChartSplitter;
        private Panel signalsPanel;
        private DataGridView dgvMirrorA;
        private Panel LogPanel;
        private Panel optionsPanel;
        private Button applyButton;
        private Button LogToggle;
        private Button helpButton;
        private Panel actionPanel;
        private Button btnFourthSectionThree;
        private Button btnFourthSectionFour;
        private Button btnFourthSectionFive;
        private Panel rightPanel;
        private Label TickerLabel;
        private Timer filterTimer;
        private Button btnCancel;
        private ToolTip toolTip;
        private Label AlertLabel;
        private DataGridView historyGrid;
        private DataGridView dgvSecondary;
        private DataGridView dgvArchive;
        private GroupBox qtyGroup;
        private RadioButton rdModeOne;
        private RadioButton investModeRadio;
        private Button HeaderButton;
        private PictureBox logoPicture;
        private PictureBox chartPicture;
        private PictureBox iconPicture;
        private PictureBox bannerPicture;
        private PictureBox headerPicture;
        private Label IndicatorLabel;
        private Label InfoLabel;
        private Label stockTotalLabel;
        private Label indexTotalLabel;
        private Label derivativeTotalLabel;
        private Label headerLabel;
        private RadioButton marketRadio;
        private NumericUpDown numStopLoss;
        private NumericUpDown investAmountUpDown;
        private RadioButton limitRadio;
        private RadioButton marketOrderRadio;
        private GroupBox grpShortOptions;
        private Button btnSettings;
        private CheckBox autoStartCheck;
        private Label indexValueLabel;
        private Label indexCountLabel;
        private Label clockLabel;
        private Label balanceLabel;
        private Label marginLabel;
        private Label exposureLabel;
        private Label dayPnlLabel;
        private Label openPnlLabel;
        private Label maxLossLabel;
        private PictureBox buyIconPicture;
        private PictureBox sellIconPicture;
        private PictureBox alertIconPicture;
        private PictureBox soundIconPicture;
        private PictureBox refreshIconPicture;
        private PictureBox exitIconPicture;
        private PictureBox helpIconPicture;
        private PictureBox settingsIconPicture;
        private PictureBox closeIconPicture;
        public NumericUpDown numQtyonInvest;
        public CheckBox chk_Short_Sig;
        public CheckBox chk_Long_Sig;
        public CheckBox chk_Lomg_Short;
        public CheckBox chk_LimitRate;
        public NumericUpDown num_LimitRate;
        public CheckBox chk_ShwQuantity;
        public RadioButton rdQtyonRisk;
        public RadioButton rdQtyonInvest;
        public NumericUpDown numQtyonRisk;
        public RadioButton rd_CurrentMonth;
        public NumericUpDown numCurrentMonth;
        public DataGridView dgv_Positional;


        #region Status & Inputs
        /// <summary>
        /// Starts empty so a first comparison against it sees no earlier notification.
        /// </summary>
        string lastNotification = "";
        public string Status;
        public string ScripName;
        public int SrcipCode;
        public int PeakPrice;
        public int EntryStopLoss;
        public int EntryRate;
        public int Entrytime;
        public int StopLoss;
        public char Exchange;
        public char Action;
        #endregion
        /// <summary>
        /// Built by the field initializer before the constructor body runs; the constructor then
        /// sets its background and a 200 by 100 content area inset 3 pixels.
        /// </summary>
        FrmTaskbarNotifier taskbarNotifier = new FrmTaskbarNotifier();

        #region Forms UI Controls

        /// <summary>
        /// Takes the converter that supplies both the exchange array and the signal batches this
        /// form reacts to.
        /// </summary>
        public LanmeNixSignalTracker(BroadCastConverterObj BCastObj)
        {
            // Any exception from any step below is logged and swallowed, so the form can be left
            // partly set up, for example subscribed but not yet registered as LanmeNixTracker.
            try
            {
                // Counted before InitializeComponent, so an instance whose setup later fails still
                // raises the count.
                instanceCount++;
                InitializeComponent();
                broadCastConverter = BCastObj;
                TradeSymbols = BCastObj.Exchanges;
                // Subscribing before the handle exists means the converter can call
                // ProcessSignalBatch as soon as AddSubscription returns.
                BatchReplyHandler replyHandler = new BatchReplyHandler(ProcessSignalBatch);
                broadCastConverter.AddSubscription(replyHandler);
                ApplyTheme();
                WireScrollHandlers();
                // Separator characters come from one embedded string entry, split into individual
                // chars.
                separators.AddRange(EmbeddedStringTable.ReadString(64102).ToCharArray());
                // Creating the handles now, before the form is shown, lets code that needs a
                // handle, such as Invoke or BeginInvoke, work on this form and its controls right
                // away.
                this.CreateHandle();
                // Only direct children of the form are visited; CreateControl also creates their
                // visible child controls.
                for (int i = 0; i < this.Controls.Count; i++)
                {
                    EnsureControlCreated(this.Controls[i]);
                }
                dttblini();
                Control.CheckForIllegalCrossThreadCalls = false;
                taskbarNotifier.SetBackgroundBitmap(Resources2.searchactive001, Color.FromArgb(255, 153, 3));
                taskbarNotifier.ContentRectangle = new Rectangle(3, 3, 200, 100);

                // feedClient is assigned before the form registers itself, so the converter never
                // sees this form with a null delegate.
                feedClient = new CompleteRecordDelegate(ProcessBroadcastRecord);
                broadCastConverter.LanmeNixTracker = this;
                // A line of asterisks marks where this form's entries start in the shared daily
                // rule log.
                dailyLogLines.Add("*********************************************************************************************************");
                // The file name carries today's date as day-month-year, so all forms opened on the
                // same day append to one file, and AppendAllLines creates it if it does not exist.
                System.IO.File.AppendAllLines(BroadCastConverterObj.LayoutDirectory + "Application_PTMA_RuleLog_" + DateTime.Today.ToString("dd-MM-yyyy") + ".txt", dailyLogLines);
                // Cleared so the next append does not write the separator again.
                dailyLogLines.Clear();

                // A stored batch is replayed only when at least two objects are waiting: the first
                // is cast to OrderRecord and the second to CompositeRecord[], and a wrong type
                // throws into the catch below.
                if (broadCastConverter.TrackedObjects.Count >= 2)
                    ProcessSignalBatch((OrderRecord)broadCastConverter.TrackedObjects[0], (CompositeRecord[])broadCastConverter.TrackedObjects[1]);
                    
                // Runs whether or not a replay happened, so objects left with a count under two
                // are discarded unprocessed.
                broadCastConverter.TrackedObjects.Clear();  // Prevent memory overflow
                

            }
            catch (Exception ex) { ErrorLogger.LogError(ex); }
        }


        // Create Handle For Control
        void EnsureControlCreated(Control con)
        {
            // Checking IsHandleCreated first makes repeated calls on the same control harmless.
            if (!con.IsHandleCreated) con.CreateControl();
        }


        #endregion
    }
}
