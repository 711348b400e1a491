/*
 * A trading chart window that is set up in its constructor from a shared broadcast converter and
 * an optional Intellect.ini file, and is then driven by form, mouse, key and paint events. The
 * constructor reads colours, chart style and border settings from the ini file, or falls back to
 * fixed defaults when the file is absent. It takes shared exchange, strategy and order data from
 * the converter and creates the helper forms. It then sizes the per-study and per-series arrays
 * and wires the paint and mouse handlers. Later code depends on this order: the options panel must
 * exist before the ini values are applied to its combo box, and its saved settings load before the
 * floating-data flag is read.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using ColorPickerUi;

namespace CalmeTra
{
    public partial class FrmChartNew : Form
    {
        /// <summary>
        /// The char parameter ChartType is the chart period and is stored in FChartPeriod further
        /// down. Inside this body, this.ChartType refers to the byte field for the drawing style,
        /// which the parameter hides.
        /// </summary>
        public FrmChartNew(char ChartType, BroadCastConverterObj bc)
        {
            InitializeComponent();

            // The options panel is created first so the chart-type branch below can set its combo
            // box.
            optionsPanel = new ChartSettingsForm(this);
            optionsPanel.Owner = this;
            Ini.IniFile IntellectReadServer = new Ini.IniFile(BroadCastConverterObj.IniFolder + @"\Intellect.ini");

            if (System.IO.File.Exists(BroadCastConverterObj.IniFolder + @"\Intellect.ini"))
            {
                // The Up and Down colour branches only write to the pens and brushes when falling
                // back to the default. These pens were already built by field initialisers, which
                // run before this body, from whatever the Constants colours held at that time.
                if (Convert.ToString(IntellectReadServer.IniReadValue("Trade", "UpColor")) != "")
                {
                    Constants.UpColor = Color.FromName(Convert.ToString(IntellectReadServer.IniReadValue("Trade", "UpColor")));
                }
                else
                {
                    Constants.UpColor = Color.Lime;
                    downPen.Color = Constants.UpColor;
                    downBrush.Color = Constants.UpColor;
                }
                if (Convert.ToString(IntellectReadServer.IniReadValue("Trade", "DownColor")) != "")
                {
                    Constants.DownColor = Color.FromName(Convert.ToString(IntellectReadServer.IniReadValue("Trade", "DownColor")));
                }
                else
                {
                    Constants.DownColor = Color.Red;
                    downPen2.Color = Constants.DownColor;
                    downBrush2.Color = Constants.DownColor;
                }
                if (Convert.ToString(IntellectReadServer.IniReadValue("Trade", "Background")) != "")
                {
                    Constants.Bckgrnd = Color.FromName(Convert.ToString(IntellectReadServer.IniReadValue("Trade", "Background")));
                }
                else
                {
                    Constants.Bckgrnd = Color.Black;
                    ColorBackGround = Constants.Bckgrnd;
                }

                // Chart style mapping: an empty value gives 3 and leaves the combo box alone.
                // "OHLC" gives 3 and combo index 0, and "Business Elbow" gives GetChartType(1)
                // with index 1. Any other text gives GetChartType(2) with index 2. When the ini
                // file is missing, the field keeps its initial value of 1.
                if (Convert.ToString(IntellectReadServer.IniReadValue("Trade", "ChartType")) == "")
                {
                    this.ChartType = 3;
                }
                else
                {
                    if (Convert.ToString(IntellectReadServer.IniReadValue("Trade", "ChartType")) == "OHLC")
                    {
                        this.ChartType = 3;
                        optionsPanel.ChartTypeCombo.SelectedIndex = 0;
                    }
                    else
                    {
                        if (Convert.ToString(IntellectReadServer.IniReadValue("Trade", "ChartType")) == "Business Elbow")
                        {
                            this.ChartType = GetChartType(1);
                            optionsPanel.ChartTypeCombo.SelectedIndex = 1;
                        }
                        else
                        {
                            this.ChartType = GetChartType(2);
                            optionsPanel.ChartTypeCombo.SelectedIndex = 2;
                        }
                    }
                }
            }
            else
            {
                Constants.UpColor = Color.Lime;
                downPen.Color = Constants.UpColor;
                downBrush.Color = Constants.UpColor;
                Constants.DownColor = Color.Red;
                downPen2.Color = Constants.DownColor;
                downBrush2.Color = Constants.DownColor;
                Constants.Bckgrnd = Color.Black;
                ColorBackGround = Constants.Bckgrnd;

            }
            this.GotFocus+=new EventHandler(OnChartGotFocus);
            
            broadCastConverter = bc;

            // These objects are taken from the converter that was passed in, not created here, so
            // they are shared with anything else that holds the same converter.
            Exchanges = broadCastConverter.Exchanges;
            strategySettingsForm = broadCastConverter.StrategySettingsForm;
            strategyDisplayForm = broadCastConverter.StrategyDisplayForm;
            series = broadCastConverter.OrderRecords;

            createGroupForm = new frmCreateGroupTrader(bc);
            saveToGroupForm = new FrmSaveToGroup(broadCastConverter);
            groupSelectForm = new frmGroupSelect(broadCastConverter);
            FChartPeriod = ChartType;
            IDayBarSize = 0;
            // Period '7' is the only one given a bar size, 60. Every other period keeps 0.
            if (FChartPeriod == '7') IDayBarSize = 60;
            BarCapacity = 250000;
            maxRecords = 10000;
            chartPanel = new CanvasPanel();
            this.Controls.Add(chartPanel);
            chartPanel.Paint += new PaintEventHandler(OnPaint);
            // The axes array length comes from studyCount, which its field initialiser has already
            // set to 5 before this body runs. The loop below fills every slot so no element stays
            // null.
            axes = new ElementState[studyCount];
            Indicators = new GroupFlags[150];
            ChartData = new ColorPickerForm(this);
            chartAxisPainter = new ElementSelectForm(this);
            Indicator = new ChartTableForm(this, ChartData);
            Series = new PackedRecord[150];
            chartScale = new ValueEntryForm();
            chartCursorTracker = new ItemSelectionForm();
            chartForm = new ChartDataExportForm(this);
            for (Int32 i = 0; i < studyCount; i++)
            {
                axes[i] = new ElementState();
            }
            // Periods 'I' and '7' get no period context menu and set FMaxRHSBarTick to 10. All
            // other periods build the menu, which sets it to 0.
            if (!(FChartPeriod == 'I') && !(FChartPeriod == '7'))
                BuildChartContextMenu();
            else
                FMaxRHSBarTick = 10;

            InitializeContextMenu();
            this.MouseWheel += HandleChartMouseWheel;
            chartPanel.MouseDown += HandleChartMouseDown;
            chartPanel.MouseMove += HandleChartMouseMove;
            chartPanel.MouseUp += HandleChartMouseUp;

            // The first two series slots are marked before any data is loaded.
            Series[0].Flag10 = true;
            Series[1].Flag10 = true;
            Series[0].Byte87 = 80;
            Series[1].Byte87 = 76;
            flFirstTime = true;
            studyManager = new StudyManager(this);
            studyManager.Owner = this;

            armForm = new frmARM();
            armForm.Owner = this;
            chartSettingsForm = new PeriodPickerForm(this, broadCastConverter);
            chartSettingsForm.Owner = this;
            chartLegend = new ChartInfoForm(this);

            // Saved panel settings load before the live-mode cap on DayCount is applied and before
            // LoadChartSetting runs.
            optionsPanel.LoadSettings();

            if (bc.IsLive == true)
            {
                optionsPanel.DayCount.Maximum = 30;
            }
            LoadChartSetting();
            scripSelectionForm = new FormScripSelection(broadCastConverter);


            Ini.IniFile IntellectReadServer1 = new Ini.IniFile(BroadCastConverterObj.IniFolder + @"\Intellect.ini");


            // ShowBorder is applied only when the file exists and the value is non-empty.
            // Convert.ToBoolean throws a FormatException for any text other than "True" or
            // "False", ignoring case and surrounding spaces.
            if (System.IO.File.Exists(BroadCastConverterObj.IniFolder + @"\Intellect.ini"))
            {
                String showBorder = Convert.ToString(IntellectReadServer1.IniReadValue("Trade", "ShowBorder"));
                if (showBorder != "")
                    optionsPanel.ShowDataLabels.Checked = Convert.ToBoolean(showBorder);
            }
            // This reads the checkbox after LoadSettings, so the flag follows the saved state.
            if (optionsPanel.ShowFloatingData.Checked == true)
            {

                floatingDataWindow = true;

            }

            firstTime = true;
        }

        private IContainer components = null;
        Boolean isLoaded = true;
        public bool floatingDataWindow = false;
        /// <summary>
        /// These captions are static, so they are decoded once for the class and shared by every
        /// chart window.
        /// </summary>
        private static String captionUp = EmbeddedStringTable.DecodeString(9562);
        private static String captionDown = EmbeddedStringTable.DecodeString(9632);
        private static String captionOpen = EmbeddedStringTable.DecodeString(9583);
        private static String captionHigh = EmbeddedStringTable.DecodeString(14465);
        private static String captionLow = EmbeddedStringTable.DecodeString(9604);
        private static String captionClose = EmbeddedStringTable.DecodeString(9613);
        private static String captionVolume = EmbeddedStringTable.DecodeString(9685);
        private static String captionOpenInterest = EmbeddedStringTable.DecodeString(9651);
        private static String captionTime = EmbeddedStringTable.DecodeString(9668);
        private static String captionDate = EmbeddedStringTable.DecodeString(14476);
        public char FScaleType = 'A';

        int maxVisibleBars = 7000;
        int currentBarIndex = 0;
        int rightMargin = 50;

        internal Boolean isDragging3 = false;
        internal Boolean isZoomed = false;
        internal Boolean isCrosshairVisible = false;
        internal Boolean isLogScale = false;
        internal Boolean ShowLowerLine = false;
        internal Boolean ShowUpperLine = false;
        internal Boolean isLegendVisible = false;
        internal Boolean isAutoScale = false;

        internal SensorSample[] Bars = new SensorSample[0];
        public String PrevColor = EmbeddedStringTable.DecodeString(9417);

        public int FirstVisibleRecord = 0;
        public int PeriodDisplayHeight = 16;
        public int IntradayExtraHeader = 16;
        public int CaptionHeight = 16;
        public int FNextRHSBarTick = -1;
        public int SGSeparatorHeight = 2;
        public int SGHeadingHeight = 16;
        public int PriceSGSize = 2;

        public float xMin = -1;
        Pen gridPen = new Pen(Color.Silver);
        PointF[] polygonPoints = new PointF[4];

        int studyCount = 5;

        int selectedIndex = -1;

        List<int> fiboSequence = new List<int>();

        /// <summary>
        /// Indicators starts empty and is replaced in the constructor by a 150-element array.
        /// </summary>
        internal GroupFlags[] Indicators = new GroupFlags[0];
        internal ChartMarker[] markers = new ChartMarker[0];
        TickRecord[] Annotations = new TickRecord[0];


        int maxTicks = 150;
        float[] tickSteps = { 1, 2, 2.5f, 5, 7.5f, 10 };
        public byte ChartType = 1;

        String lastDirectory = null;
        TabbedHostForm viewState = new TabbedHostForm();
        /// <summary>
        /// The "down" pens and brushes with suffix 2 carry the Down colour, while the ones without
        /// a suffix carry the Up colour.
        /// </summary>
        internal Pen downPen2 = new Pen(Constants.DownColor, 1);
        internal SolidBrush downBrush2 = new SolidBrush(Constants.DownColor);

        internal Pen downPen = new Pen(Constants.UpColor, 1);
        internal SolidBrush downBrush = new SolidBrush(Constants.UpColor);
        Pen gridLinePen = new Pen(Color.WhiteSmoke, 1);
        SolidBrush gridLineBrush = new SolidBrush(Color.WhiteSmoke);
        SolidBrush textBrush = new SolidBrush(Color.Silver);
        public Color ColorBackGround = Color.Black;

        Boolean isMouseDown = false;

        int mouseDownX = 0;
        int mouseDownY = 0;
        internal Boolean isBusy = false;
        internal Boolean chartRequested = false;
        DateTime BaseDate = new DateTime(1980, 01, 01);
        int SessionStartSeconds = 33300;
        int selectedIndex2 = -1;
        int gridRows = 4;
        int gridColumns = 5;
        Font labelFont = new Font("Verdana", 7F, FontStyle.Regular, GraphicsUnit.Point, Convert.ToByte(0));
        Boolean isPriceLocked = false;
        Boolean CarryOverBar = false;
        int LastSessionIndex = -1;
        public bool firstTime = true;

        /// <summary>
        /// Creates the hover label and the hidden prompt label, the file and colour dialogs, and
        /// hooks the form's load, close, key and resize handlers. The label's click, hover and
        /// leave events are routed to the chart's own methods.
        /// </summary>
        private void InitializeComponent()
        {
            this.labelChartType = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.colorDialog = new System.Windows.Forms.ColorDialog();
            this.SuspendLayout();
            // 
            // labelChartType
            // 
            this.labelChartType.AutoSize = true;
            this.labelChartType.BackColor = System.Drawing.Color.Black;
            this.labelChartType.ForeColor = System.Drawing.Color.Silver;
            this.labelChartType.Location = new System.Drawing.Point(321, 173);
            this.labelChartType.Name = "labelChartType";
            this.labelChartType.Size = new System.Drawing.Size(22, 16);
            this.labelChartType.TabIndex = 1;
            this.labelChartType.Text = "...";
            this.labelChartType.Click += new System.EventHandler(this.ShowChartWindow);
            this.labelChartType.MouseLeave += new System.EventHandler(this.HideHoverLabel);
            this.labelChartType.MouseHover += new System.EventHandler(this.ShowHoverLabel);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.Black;
            this.label1.ForeColor = System.Drawing.Color.Silver;
            this.label1.Location = new System.Drawing.Point(3, 78);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(176, 16);
            this.label1.TabIndex = 2;
            this.label1.Text = "Select Security From Drop Down";
            this.label1.Visible = false;
            // 
            // openFileDialog
            // 
            this.openFileDialog.FileName = "openFileDialog1";
            // 
            // colorDialog
            // 
            this.colorDialog.Color = System.Drawing.Color.White;
            // 
            // FrmChartNew
            // 
            this.ClientSize = new System.Drawing.Size(489, 190);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.labelChartType);
            this.Font = new System.Drawing.Font("Book Antiqua", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "FrmChartNew";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OnFormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.OnChartFormClosed);
            this.Load += new System.EventHandler(this.HandleChartEvent);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.HandleChartKeyDown);
            this.Resize += new System.EventHandler(this.HandleResize);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Standard form disposal: the designer container is disposed only when disposing is true
        /// and the container exists, then the base form cleans up its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region "User Function"
        /// <summary>
        /// Clears one series slot by filling Title with 50 spaces and Code with 20 spaces and
        /// zeroing three byte fields. A negative index does nothing. An index at or beyond the
        /// array length, 150 after construction, throws IndexOutOfRangeException.
        /// </summary>
        internal void ResetScripSlot(int Count)
        {
            if (Count < 0)
                return;
            Series[Count].Title = ("".PadRight(50)).ToCharArray();
            Series[Count].Byte170 = 0;
            Series[Count].Code = ("".PadRight(20)).ToCharArray();
            Series[Count].Byte221 = 0;
            Series[Count].Byte242 = 0;
        }

        #endregion

        /// <summary>
        /// Builds the period menu attached to the chart-type label, with six items added in this
        /// order: exit, weekly, monthly, intraday, close and settings. InitializeMenuItems must run
        /// first so these items exist before they are added.
        /// </summary>
        private void BuildChartContextMenu()
        {
            FMaxRHSBarTick = 0;
            chartContextMenu2 = new ContextMenuStrip();
            InitializeMenuItems();
            labelChartType.ContextMenuStrip = chartContextMenu2;
            int myMenu = chartContextMenu2.Items.Add(exitMenuItem);
            int myMenu1 = chartContextMenu2.Items.Add(menuWeeklyPeriod);
            int myMenu2 = chartContextMenu2.Items.Add(menuMonthlyPeriod);
            int myMenu3 = chartContextMenu2.Items.Add(menuIntradayPeriod);
            int myMenu4 = chartContextMenu2.Items.Add(closeMenuItem);
            int myMenu5 = chartContextMenu2.Items.Add(menuSettings);


        }

        /// <summary>
        /// Whenever this window gains focus, it copies its code and period onto the shared
        /// converter, so the converter's values always reflect the most recently focused chart.
        /// </summary>
        void OnChartGotFocus(object sender, EventArgs e)
        {
            broadCastConverter.ReconnectCount = FCode;
            broadCastConverter.FCurrentSelectedChartPeriod= FChartPeriod;
        }
    }
}
