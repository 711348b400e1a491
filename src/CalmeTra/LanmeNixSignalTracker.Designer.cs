using ColorPickerUi;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace CalmeTra
{
    public partial class LanmeNixSignalTracker : Form
    {
        // The form's designer code (lost with the first commit): the controls the pieces use, laid out and wired.
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.topPanel = new Panel();
            this.headerPanel = new Panel();
            this.btnRefresh = new Button();
            this.ActionButton = new Button();
            this.HeaderButton = new Button();
            this.btnReset = new Button();
            this.btnSettings = new Button();
            this.autoTradeCheck = new CheckBox();
            this.NotifyCheckBox = new CheckBox();
            this.SoundCheckBox = new CheckBox();
            this.IndicatorLabel = new Label();
            this.AlertLabel = new Label();
            this.TickerLabel = new Label();
            this.mainTabs = new TabControl();
            this.signalsTab = new TabPage();
            this.positionalTab = new TabPage();
            this.signalsPanel = new Panel();
            this.dgvMirrorA = new DataGridView();
            this.DetailPanel = new Panel();
            this.gridPanel = new Panel();
            this.headerLabel = new Label();
            this.exposureLabel = new Label();
            this.marginLabel = new Label();
            this.DetailToggle = new Button();
            this.btnFirstSectionTwo = new Button();
            this.btnFirstSectionThree = new Button();
            this.dgv_Positional = new DataGridView();
            this.DetailSplitter = new Splitter();
            this.HistoryPanel = new Panel();
            this.footerRightPanel = new Panel();
            this.derivativeTotalLabel = new Label();
            this.balanceLabel = new Label();
            this.clockLabel = new Label();
            this.HistoryToggle = new Button();
            this.btnSecondSectionThree = new Button();
            this.btnSecondSectionOne = new Button();
            this.dgvSecondary = new DataGridView();
            this.HistorySplitter = new Splitter();
            this.ChartPanel = new Panel();
            this.logHostPanel = new Panel();
            this.indexTotalLabel = new Label();
            this.indexCountLabel = new Label();
            this.indexValueLabel = new Label();
            this.ChartToggle = new Button();
            this.btnThirdSectionThree = new Button();
            this.btnThirdSectionOne = new Button();
            this.dgvArchive = new DataGridView();
            this.ChartSplitter = new Splitter();
            this.LogPanel = new Panel();
            this.actionPanel = new Panel();
            this.stockTotalLabel = new Label();
            this.InfoLabel = new Label();
            this.LogToggle = new Button();
            this.btnFourthSectionFour = new Button();
            this.btnFourthSectionFive = new Button();
            this.applyButton = new Button();
            this.btnFourthSectionThree = new Button();
            this.historyGrid = new DataGridView();
            this.settingsPanel = new Panel();
            this.mainSplit = new SplitContainer();
            this.optionsPanel = new Panel();
            this.RiskCheckBox = new CheckBox();
            this.RiskGroup = new GroupBox();
            this.chk_Long_Sig = new CheckBox();
            this.chk_Short_Sig = new CheckBox();
            this.chk_LimitRate = new CheckBox();
            this.num_LimitRate = new NumericUpDown();
            this.chk_Lomg_Short = new CheckBox();
            this.grpShortOptions = new GroupBox();
            this.marketRadio = new RadioButton();
            this.limitRadio = new RadioButton();
            this.marketOrderRadio = new RadioButton();
            this.numStopLoss = new NumericUpDown();
            this.investAmountUpDown = new NumericUpDown();
            this.qtyGroup = new GroupBox();
            this.rdModeOne = new RadioButton();
            this.investModeRadio = new RadioButton();
            this.buttonPanel = new Panel();
            this.chk_ShwQuantity = new CheckBox();
            this.QuantityGroup = new GroupBox();
            this.rdQtyonRisk = new RadioButton();
            this.numQtyonRisk = new NumericUpDown();
            this.rdQtyonInvest = new RadioButton();
            this.numQtyonInvest = new NumericUpDown();
            this.rd_CurrentMonth = new RadioButton();
            this.numCurrentMonth = new NumericUpDown();
            this.btnApply = new Button();
            this.btnCancel = new Button();
            this.helpButton = new Button();
            this.filterTimer = new Timer(this.components);
            this.toolTip = new ToolTip(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.dgvMirrorA)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgv_Positional)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvSecondary)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvArchive)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.historyGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.num_LimitRate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numStopLoss)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.investAmountUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numQtyonRisk)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numQtyonInvest)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numCurrentMonth)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mainSplit)).BeginInit();
            this.mainSplit.Panel1.SuspendLayout();
            this.mainSplit.Panel2.SuspendLayout();
            this.mainTabs.SuspendLayout();
            this.signalsPanel.SuspendLayout();
            this.settingsPanel.SuspendLayout();
            this.SuspendLayout();
            // topPanel
            this.topPanel.Controls.Add(this.headerPanel);
            this.topPanel.Dock = DockStyle.Top;
            this.topPanel.Name = "topPanel";
            this.topPanel.Size = new Size(1000, 30);
            // headerPanel
            this.headerPanel.Controls.Add(this.TickerLabel);
            this.headerPanel.Controls.Add(this.AlertLabel);
            this.headerPanel.Controls.Add(this.IndicatorLabel);
            this.headerPanel.Controls.Add(this.SoundCheckBox);
            this.headerPanel.Controls.Add(this.NotifyCheckBox);
            this.headerPanel.Controls.Add(this.autoTradeCheck);
            this.headerPanel.Controls.Add(this.btnSettings);
            this.headerPanel.Controls.Add(this.btnReset);
            this.headerPanel.Controls.Add(this.HeaderButton);
            this.headerPanel.Controls.Add(this.ActionButton);
            this.headerPanel.Controls.Add(this.btnRefresh);
            this.headerPanel.Dock = DockStyle.Fill;
            this.headerPanel.Name = "headerPanel";
            this.headerPanel.Size = new Size(1000, 30);
            // btnRefresh
            this.btnRefresh.Location = new Point(3, 3);
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Size = new Size(70, 24);
            this.btnRefresh.Text = "Clear All";
            this.btnRefresh.FlatStyle = FlatStyle.Flat;
            this.btnRefresh.Click += new EventHandler(this.ResetAll);
            // ActionButton
            this.ActionButton.Location = new Point(77, 3);
            this.ActionButton.Name = "ActionButton";
            this.ActionButton.Size = new Size(110, 24);
            this.ActionButton.Text = "Reset Weekly P/L";
            this.ActionButton.FlatStyle = FlatStyle.Flat;
            this.ActionButton.Click += new EventHandler(this.OnSendSignalClick);
            // HeaderButton
            this.HeaderButton.Location = new Point(191, 3);
            this.HeaderButton.Name = "HeaderButton";
            this.HeaderButton.Size = new Size(70, 24);
            this.HeaderButton.Text = "Heartbeat";
            this.HeaderButton.FlatStyle = FlatStyle.Flat;
            this.HeaderButton.Click += new EventHandler(this.OnSendHeartbeatClick);
            // btnReset
            this.btnReset.Location = new Point(265, 3);
            this.btnReset.Name = "btnReset";
            this.btnReset.Size = new Size(70, 24);
            this.btnReset.Text = "Defaults";
            this.btnReset.FlatStyle = FlatStyle.Flat;
            this.btnReset.Click += new EventHandler(this.ShowStatusMessage);
            // btnSettings
            this.btnSettings.Location = new Point(339, 3);
            this.btnSettings.Name = "btnSettings";
            this.btnSettings.Size = new Size(70, 24);
            this.btnSettings.Text = "Settings";
            this.btnSettings.FlatStyle = FlatStyle.Flat;
            this.btnSettings.Click += new EventHandler(this.OnNoOpClick);
            // autoTradeCheck
            this.autoTradeCheck.Location = new Point(413, 6);
            this.autoTradeCheck.Name = "autoTradeCheck";
            this.autoTradeCheck.Size = new Size(90, 18);
            this.autoTradeCheck.Text = "Active Only";
            // NotifyCheckBox
            this.NotifyCheckBox.Location = new Point(507, 6);
            this.NotifyCheckBox.Name = "NotifyCheckBox";
            this.NotifyCheckBox.Size = new Size(65, 18);
            this.NotifyCheckBox.Text = "Notify";
            // SoundCheckBox
            this.SoundCheckBox.Location = new Point(576, 6);
            this.SoundCheckBox.Name = "SoundCheckBox";
            this.SoundCheckBox.Size = new Size(60, 18);
            this.SoundCheckBox.Text = "Sound";
            // IndicatorLabel
            this.IndicatorLabel.Location = new Point(640, 8);
            this.IndicatorLabel.Name = "IndicatorLabel";
            this.IndicatorLabel.Size = new Size(14, 14);
            this.IndicatorLabel.BorderStyle = BorderStyle.FixedSingle;
            // AlertLabel
            this.AlertLabel.Location = new Point(660, 8);
            this.AlertLabel.Name = "AlertLabel";
            this.AlertLabel.Size = new Size(160, 14);
            this.AlertLabel.ForeColor = Color.Yellow;
            this.AlertLabel.Visible = false;
            // TickerLabel
            this.TickerLabel.Location = new Point(826, 8);
            this.TickerLabel.Name = "TickerLabel";
            this.TickerLabel.Size = new Size(171, 14);
            this.TickerLabel.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.TickerLabel.ForeColor = Color.White;
            // mainTabs
            this.mainTabs.Controls.Add(this.signalsTab);
            this.mainTabs.Controls.Add(this.positionalTab);
            this.mainTabs.Dock = DockStyle.Fill;
            this.mainTabs.Location = new Point(0, 30);
            this.mainTabs.Name = "mainTabs";
            this.mainTabs.Size = new Size(1000, 670);
            // signalsTab
            this.signalsTab.Controls.Add(this.signalsPanel);
            this.signalsTab.Location = new Point(4, 22);
            this.signalsTab.Name = "signalsTab";
            this.signalsTab.Size = new Size(992, 644);
            this.signalsTab.Text = "Signals";
            this.signalsTab.Padding = new Padding(0);
            // positionalTab
            this.positionalTab.Controls.Add(this.settingsPanel);
            this.positionalTab.Location = new Point(4, 22);
            this.positionalTab.Name = "positionalTab";
            this.positionalTab.Size = new Size(992, 644);
            this.positionalTab.Text = "Settings";
            // signalsPanel
            this.signalsPanel.Controls.Add(this.LogPanel);
            this.signalsPanel.Controls.Add(this.ChartSplitter);
            this.signalsPanel.Controls.Add(this.ChartPanel);
            this.signalsPanel.Controls.Add(this.HistorySplitter);
            this.signalsPanel.Controls.Add(this.HistoryPanel);
            this.signalsPanel.Controls.Add(this.DetailSplitter);
            this.signalsPanel.Controls.Add(this.DetailPanel);
            this.signalsPanel.Controls.Add(this.dgvMirrorA);
            this.signalsPanel.Dock = DockStyle.Fill;
            this.signalsPanel.Name = "signalsPanel";
            this.signalsPanel.Size = new Size(992, 644);
            // dgvMirrorA
            this.dgvMirrorA.Dock = DockStyle.Top;
            this.dgvMirrorA.Name = "dgvMirrorA";
            this.dgvMirrorA.Size = new Size(992, 40);
            this.dgvMirrorA.AllowUserToAddRows = false;
            this.dgvMirrorA.AllowUserToDeleteRows = false;
            this.dgvMirrorA.RowHeadersVisible = false;
            this.dgvMirrorA.ScrollBars = ScrollBars.Horizontal;
            // DetailPanel
            this.DetailPanel.Controls.Add(this.dgv_Positional);
            this.DetailPanel.Controls.Add(this.gridPanel);
            this.DetailPanel.Dock = DockStyle.Top;
            this.DetailPanel.Name = "DetailPanel";
            this.DetailPanel.Size = new Size(992, 131);
            this.DetailPanel.Resize += new EventHandler(this.OnFirstSectionResize);
            // gridPanel
            this.gridPanel.Controls.Add(this.btnFirstSectionThree);
            this.gridPanel.Controls.Add(this.btnFirstSectionTwo);
            this.gridPanel.Controls.Add(this.DetailToggle);
            this.gridPanel.Controls.Add(this.headerLabel);
            this.gridPanel.Controls.Add(this.exposureLabel);
            this.gridPanel.Controls.Add(this.marginLabel);
            this.gridPanel.Dock = DockStyle.Top;
            this.gridPanel.Name = "gridPanel";
            this.gridPanel.Size = new Size(992, 24);
            this.gridPanel.BackColor = Constants.MODULE_BACK_2_COLOR;
            // headerLabel
            this.headerLabel.Location = new Point(3, 5);
            this.headerLabel.Name = "headerLabel";
            this.headerLabel.Size = new Size(40, 14);
            this.headerLabel.Text = "0";
            this.headerLabel.ForeColor = Color.White;
            // exposureLabel
            this.exposureLabel.Location = new Point(50, 5);
            this.exposureLabel.Name = "exposureLabel";
            this.exposureLabel.Size = new Size(90, 14);
            this.exposureLabel.Text = "points";
            this.exposureLabel.ForeColor = Color.White;
            // marginLabel
            this.marginLabel.Location = new Point(145, 5);
            this.marginLabel.Name = "marginLabel";
            this.marginLabel.Size = new Size(90, 14);
            this.marginLabel.Text = "points";
            this.marginLabel.ForeColor = Color.White;
            // DetailToggle
            this.DetailToggle.Dock = DockStyle.Right;
            this.DetailToggle.Name = "DetailToggle";
            this.DetailToggle.Size = new Size(28, 24);
            this.DetailToggle.Text = "-";
            this.DetailToggle.FlatStyle = FlatStyle.Flat;
            this.DetailToggle.ForeColor = Color.White;
            this.DetailToggle.Click += new EventHandler(this.ToggleDetail);
            this.DetailToggle.Image = Resources2.arrow_up_0001;
            this.DetailToggle.ImageAlign = ContentAlignment.MiddleLeft;
            // btnFirstSectionTwo
            this.btnFirstSectionTwo.Dock = DockStyle.Right;
            this.btnFirstSectionTwo.Name = "btnFirstSectionTwo";
            this.btnFirstSectionTwo.Size = new Size(28, 24);
            this.btnFirstSectionTwo.Text = "[ ]";
            this.btnFirstSectionTwo.FlatStyle = FlatStyle.Flat;
            this.btnFirstSectionTwo.ForeColor = Color.White;
            this.btnFirstSectionTwo.Click += new EventHandler(this.ToggleFirstPanel);
            // btnFirstSectionThree
            this.btnFirstSectionThree.Dock = DockStyle.Right;
            this.btnFirstSectionThree.Name = "btnFirstSectionThree";
            this.btnFirstSectionThree.Size = new Size(28, 24);
            this.btnFirstSectionThree.Text = "X";
            this.btnFirstSectionThree.FlatStyle = FlatStyle.Flat;
            this.btnFirstSectionThree.ForeColor = Color.White;
            this.btnFirstSectionThree.Click += new EventHandler(this.ClearPositionalRows);
            // dgv_Positional
            this.dgv_Positional.Dock = DockStyle.Fill;
            this.dgv_Positional.Name = "dgv_Positional";
            this.dgv_Positional.Size = new Size(992, 107);
            this.dgv_Positional.AllowUserToAddRows = false;
            this.dgv_Positional.AllowUserToDeleteRows = false;
            this.dgv_Positional.RowHeadersVisible = false;
            this.dgv_Positional.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dgv_Positional.CellClick += new DataGridViewCellEventHandler(this.OnOrderGridCellClick);
            this.dgv_Positional.CellClick += new DataGridViewCellEventHandler(this.OnPositionalCellClick);
            this.dgv_Positional.SortCompare += new DataGridViewSortCompareEventHandler(this.OnGridSortCompare);
            this.dgv_Positional.DataError += new DataGridViewDataErrorEventHandler(this.OnGridDataError);
            // DetailSplitter
            this.DetailSplitter.Dock = DockStyle.Top;
            this.DetailSplitter.Name = "DetailSplitter";
            this.DetailSplitter.Size = new Size(992, 3);
            // HistoryPanel
            this.HistoryPanel.Controls.Add(this.dgvSecondary);
            this.HistoryPanel.Controls.Add(this.footerRightPanel);
            this.HistoryPanel.Dock = DockStyle.Top;
            this.HistoryPanel.Name = "HistoryPanel";
            this.HistoryPanel.Size = new Size(992, 131);
            this.HistoryPanel.Resize += new EventHandler(this.OnSecondSectionResize);
            // footerRightPanel
            this.footerRightPanel.Controls.Add(this.btnSecondSectionOne);
            this.footerRightPanel.Controls.Add(this.btnSecondSectionThree);
            this.footerRightPanel.Controls.Add(this.HistoryToggle);
            this.footerRightPanel.Controls.Add(this.derivativeTotalLabel);
            this.footerRightPanel.Controls.Add(this.balanceLabel);
            this.footerRightPanel.Controls.Add(this.clockLabel);
            this.footerRightPanel.Dock = DockStyle.Top;
            this.footerRightPanel.Name = "footerRightPanel";
            this.footerRightPanel.Size = new Size(992, 24);
            this.footerRightPanel.BackColor = Constants.MODULE_BACK_2_COLOR;
            // derivativeTotalLabel
            this.derivativeTotalLabel.Location = new Point(3, 5);
            this.derivativeTotalLabel.Name = "derivativeTotalLabel";
            this.derivativeTotalLabel.Size = new Size(40, 14);
            this.derivativeTotalLabel.Text = "0";
            this.derivativeTotalLabel.ForeColor = Color.White;
            // balanceLabel
            this.balanceLabel.Location = new Point(50, 5);
            this.balanceLabel.Name = "balanceLabel";
            this.balanceLabel.Size = new Size(90, 14);
            this.balanceLabel.Text = "points";
            this.balanceLabel.ForeColor = Color.White;
            // clockLabel
            this.clockLabel.Location = new Point(145, 5);
            this.clockLabel.Name = "clockLabel";
            this.clockLabel.Size = new Size(90, 14);
            this.clockLabel.Text = "points";
            this.clockLabel.ForeColor = Color.White;
            // HistoryToggle
            this.HistoryToggle.Dock = DockStyle.Right;
            this.HistoryToggle.Name = "HistoryToggle";
            this.HistoryToggle.Size = new Size(28, 24);
            this.HistoryToggle.Text = "-";
            this.HistoryToggle.FlatStyle = FlatStyle.Flat;
            this.HistoryToggle.ForeColor = Color.White;
            this.HistoryToggle.Click += new EventHandler(this.ToggleHistory);
            this.HistoryToggle.Image = Resources2.arrow_up_0001;
            this.HistoryToggle.ImageAlign = ContentAlignment.MiddleLeft;
            // btnSecondSectionThree
            this.btnSecondSectionThree.Dock = DockStyle.Right;
            this.btnSecondSectionThree.Name = "btnSecondSectionThree";
            this.btnSecondSectionThree.Size = new Size(28, 24);
            this.btnSecondSectionThree.Text = "[ ]";
            this.btnSecondSectionThree.FlatStyle = FlatStyle.Flat;
            this.btnSecondSectionThree.ForeColor = Color.White;
            this.btnSecondSectionThree.Click += new EventHandler(this.ToggleSecondPanel);
            // btnSecondSectionOne
            this.btnSecondSectionOne.Dock = DockStyle.Right;
            this.btnSecondSectionOne.Name = "btnSecondSectionOne";
            this.btnSecondSectionOne.Size = new Size(28, 24);
            this.btnSecondSectionOne.Text = "X";
            this.btnSecondSectionOne.FlatStyle = FlatStyle.Flat;
            this.btnSecondSectionOne.ForeColor = Color.White;
            this.btnSecondSectionOne.Click += new EventHandler(this.RefreshDerivatives);
            // dgvSecondary
            this.dgvSecondary.Dock = DockStyle.Fill;
            this.dgvSecondary.Name = "dgvSecondary";
            this.dgvSecondary.Size = new Size(992, 107);
            this.dgvSecondary.AllowUserToAddRows = false;
            this.dgvSecondary.AllowUserToDeleteRows = false;
            this.dgvSecondary.RowHeadersVisible = false;
            this.dgvSecondary.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dgvSecondary.CellClick += new DataGridViewCellEventHandler(this.OnOrderGridCellClick);
            this.dgvSecondary.CellClick += new DataGridViewCellEventHandler(this.OnMirrorBCellClick);
            this.dgvSecondary.SortCompare += new DataGridViewSortCompareEventHandler(this.OnGridSortCompare);
            this.dgvSecondary.DataError += new DataGridViewDataErrorEventHandler(this.OnGridDataError);
            // HistorySplitter
            this.HistorySplitter.Dock = DockStyle.Top;
            this.HistorySplitter.Name = "HistorySplitter";
            this.HistorySplitter.Size = new Size(992, 3);
            // ChartPanel
            this.ChartPanel.Controls.Add(this.dgvArchive);
            this.ChartPanel.Controls.Add(this.logHostPanel);
            this.ChartPanel.Dock = DockStyle.Top;
            this.ChartPanel.Name = "ChartPanel";
            this.ChartPanel.Size = new Size(992, 131);
            this.ChartPanel.Resize += new EventHandler(this.OnThirdSectionResize);
            // logHostPanel
            this.logHostPanel.Controls.Add(this.btnThirdSectionOne);
            this.logHostPanel.Controls.Add(this.btnThirdSectionThree);
            this.logHostPanel.Controls.Add(this.ChartToggle);
            this.logHostPanel.Controls.Add(this.indexTotalLabel);
            this.logHostPanel.Controls.Add(this.indexCountLabel);
            this.logHostPanel.Controls.Add(this.indexValueLabel);
            this.logHostPanel.Dock = DockStyle.Top;
            this.logHostPanel.Name = "logHostPanel";
            this.logHostPanel.Size = new Size(992, 24);
            this.logHostPanel.BackColor = Constants.MODULE_BACK_2_COLOR;
            // indexTotalLabel
            this.indexTotalLabel.Location = new Point(3, 5);
            this.indexTotalLabel.Name = "indexTotalLabel";
            this.indexTotalLabel.Size = new Size(40, 14);
            this.indexTotalLabel.Text = "0";
            this.indexTotalLabel.ForeColor = Color.White;
            // indexCountLabel
            this.indexCountLabel.Location = new Point(50, 5);
            this.indexCountLabel.Name = "indexCountLabel";
            this.indexCountLabel.Size = new Size(90, 14);
            this.indexCountLabel.Text = "points";
            this.indexCountLabel.ForeColor = Color.White;
            // indexValueLabel
            this.indexValueLabel.Location = new Point(145, 5);
            this.indexValueLabel.Name = "indexValueLabel";
            this.indexValueLabel.Size = new Size(90, 14);
            this.indexValueLabel.Text = "points";
            this.indexValueLabel.ForeColor = Color.White;
            // ChartToggle
            this.ChartToggle.Dock = DockStyle.Right;
            this.ChartToggle.Name = "ChartToggle";
            this.ChartToggle.Size = new Size(28, 24);
            this.ChartToggle.Text = "-";
            this.ChartToggle.FlatStyle = FlatStyle.Flat;
            this.ChartToggle.ForeColor = Color.White;
            this.ChartToggle.Click += new EventHandler(this.ToggleChart);
            this.ChartToggle.Image = Resources2.arrow_up_0001;
            this.ChartToggle.ImageAlign = ContentAlignment.MiddleLeft;
            // btnThirdSectionThree
            this.btnThirdSectionThree.Dock = DockStyle.Right;
            this.btnThirdSectionThree.Name = "btnThirdSectionThree";
            this.btnThirdSectionThree.Size = new Size(28, 24);
            this.btnThirdSectionThree.Text = "[ ]";
            this.btnThirdSectionThree.FlatStyle = FlatStyle.Flat;
            this.btnThirdSectionThree.ForeColor = Color.White;
            this.btnThirdSectionThree.Click += new EventHandler(this.ToggleThirdPanel);
            // btnThirdSectionOne
            this.btnThirdSectionOne.Dock = DockStyle.Right;
            this.btnThirdSectionOne.Name = "btnThirdSectionOne";
            this.btnThirdSectionOne.Size = new Size(28, 24);
            this.btnThirdSectionOne.Text = "X";
            this.btnThirdSectionOne.FlatStyle = FlatStyle.Flat;
            this.btnThirdSectionOne.ForeColor = Color.White;
            this.btnThirdSectionOne.Click += new EventHandler(this.RefreshIndexes);
            // dgvArchive
            this.dgvArchive.Dock = DockStyle.Fill;
            this.dgvArchive.Name = "dgvArchive";
            this.dgvArchive.Size = new Size(992, 107);
            this.dgvArchive.AllowUserToAddRows = false;
            this.dgvArchive.AllowUserToDeleteRows = false;
            this.dgvArchive.RowHeadersVisible = false;
            this.dgvArchive.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dgvArchive.CellClick += new DataGridViewCellEventHandler(this.OnOrderGridCellClick);
            this.dgvArchive.CellClick += new DataGridViewCellEventHandler(this.OnMirrorCCellClick);
            this.dgvArchive.SortCompare += new DataGridViewSortCompareEventHandler(this.OnGridSortCompare);
            this.dgvArchive.DataError += new DataGridViewDataErrorEventHandler(this.OnGridDataError);
            // ChartSplitter
            this.ChartSplitter.Dock = DockStyle.Top;
            this.ChartSplitter.Name = "ChartSplitter";
            this.ChartSplitter.Size = new Size(992, 3);
            // LogPanel
            this.LogPanel.Controls.Add(this.historyGrid);
            this.LogPanel.Controls.Add(this.actionPanel);
            this.LogPanel.Dock = DockStyle.Fill;
            this.LogPanel.Name = "LogPanel";
            this.LogPanel.Size = new Size(992, 126);
            this.LogPanel.Resize += new EventHandler(this.OnFourthSectionResize);
            // actionPanel
            this.actionPanel.Controls.Add(this.btnFourthSectionThree);
            this.actionPanel.Controls.Add(this.applyButton);
            this.actionPanel.Controls.Add(this.btnFourthSectionFive);
            this.actionPanel.Controls.Add(this.btnFourthSectionFour);
            this.actionPanel.Controls.Add(this.LogToggle);
            this.actionPanel.Controls.Add(this.stockTotalLabel);
            this.actionPanel.Controls.Add(this.InfoLabel);
            this.actionPanel.Dock = DockStyle.Top;
            this.actionPanel.Name = "actionPanel";
            this.actionPanel.Size = new Size(992, 24);
            this.actionPanel.BackColor = Constants.MODULE_BACK_2_COLOR;
            // stockTotalLabel
            this.stockTotalLabel.Location = new Point(3, 5);
            this.stockTotalLabel.Name = "stockTotalLabel";
            this.stockTotalLabel.Size = new Size(40, 14);
            this.stockTotalLabel.Text = "0";
            this.stockTotalLabel.ForeColor = Color.White;
            // InfoLabel
            this.InfoLabel.Location = new Point(50, 5);
            this.InfoLabel.Name = "InfoLabel";
            this.InfoLabel.Size = new Size(700, 14);
            this.InfoLabel.Text = "";
            this.InfoLabel.ForeColor = Color.White;
            // LogToggle
            this.LogToggle.Dock = DockStyle.Right;
            this.LogToggle.Name = "LogToggle";
            this.LogToggle.Size = new Size(28, 24);
            this.LogToggle.Text = "-";
            this.LogToggle.FlatStyle = FlatStyle.Flat;
            this.LogToggle.ForeColor = Color.White;
            this.LogToggle.Click += new EventHandler(this.ToggleLog);
            this.LogToggle.Image = Resources2.arrow_up_0001;
            this.LogToggle.ImageAlign = ContentAlignment.MiddleLeft;
            // btnFourthSectionFour
            this.btnFourthSectionFour.Dock = DockStyle.Right;
            this.btnFourthSectionFour.Name = "btnFourthSectionFour";
            this.btnFourthSectionFour.Size = new Size(28, 24);
            this.btnFourthSectionFour.Text = "[ ]";
            this.btnFourthSectionFour.FlatStyle = FlatStyle.Flat;
            this.btnFourthSectionFour.ForeColor = Color.White;
            this.btnFourthSectionFour.Click += new EventHandler(this.ToggleFourthPanel);
            this.btnFourthSectionFour.Image = Resources2.arrow_up_0001;
            this.btnFourthSectionFour.ImageAlign = ContentAlignment.MiddleLeft;
            // btnFourthSectionFive
            this.btnFourthSectionFive.Dock = DockStyle.Right;
            this.btnFourthSectionFive.Name = "btnFourthSectionFive";
            this.btnFourthSectionFive.Size = new Size(28, 24);
            this.btnFourthSectionFive.Text = "R";
            this.btnFourthSectionFive.FlatStyle = FlatStyle.Flat;
            this.btnFourthSectionFive.ForeColor = Color.White;
            this.btnFourthSectionFive.Click += new EventHandler(this.ResetPanelState);
            // applyButton
            this.applyButton.Dock = DockStyle.Right;
            this.applyButton.Name = "applyButton";
            this.applyButton.Size = new Size(28, 24);
            this.applyButton.Text = "X";
            this.applyButton.FlatStyle = FlatStyle.Flat;
            this.applyButton.ForeColor = Color.White;
            this.applyButton.Click += new EventHandler(this.RefreshStocks);
            // btnFourthSectionThree
            this.btnFourthSectionThree.Dock = DockStyle.Right;
            this.btnFourthSectionThree.Name = "btnFourthSectionThree";
            this.btnFourthSectionThree.Size = new Size(28, 24);
            this.btnFourthSectionThree.Text = "C";
            this.btnFourthSectionThree.FlatStyle = FlatStyle.Flat;
            this.btnFourthSectionThree.ForeColor = Color.White;
            this.btnFourthSectionThree.Click += new EventHandler(this.ClearMessage);
            // historyGrid
            this.historyGrid.Dock = DockStyle.Fill;
            this.historyGrid.Name = "historyGrid";
            this.historyGrid.Size = new Size(992, 107);
            this.historyGrid.AllowUserToAddRows = false;
            this.historyGrid.AllowUserToDeleteRows = false;
            this.historyGrid.RowHeadersVisible = false;
            this.historyGrid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.historyGrid.SortCompare += new DataGridViewSortCompareEventHandler(this.OnGridSortCompare);
            this.historyGrid.DataError += new DataGridViewDataErrorEventHandler(this.OnGridDataError);
            // settingsPanel
            this.settingsPanel.Controls.Add(this.mainSplit);
            this.settingsPanel.Dock = DockStyle.Fill;
            this.settingsPanel.Name = "settingsPanel";
            this.settingsPanel.Size = new Size(992, 644);
            // mainSplit
            this.mainSplit.Panel1.Controls.Add(this.optionsPanel);
            this.mainSplit.Panel2.Controls.Add(this.buttonPanel);
            this.mainSplit.Dock = DockStyle.Fill;
            this.mainSplit.Name = "mainSplit";
            this.mainSplit.Size = new Size(992, 644);
            this.mainSplit.SplitterDistance = 480;
            // optionsPanel
            this.optionsPanel.Controls.Add(this.qtyGroup);
            this.optionsPanel.Controls.Add(this.RiskGroup);
            this.optionsPanel.Controls.Add(this.RiskCheckBox);
            this.optionsPanel.Dock = DockStyle.Fill;
            this.optionsPanel.Name = "optionsPanel";
            this.optionsPanel.Size = new Size(480, 644);
            // RiskCheckBox
            this.RiskCheckBox.Location = new Point(10, 10);
            this.RiskCheckBox.Name = "RiskCheckBox";
            this.RiskCheckBox.Size = new Size(200, 18);
            this.RiskCheckBox.Text = "Place orders from the grids";
            this.RiskCheckBox.CheckedChanged += new EventHandler(this.RiskCheckChanged);
            // RiskGroup
            this.RiskGroup.Controls.Add(this.grpShortOptions);
            this.RiskGroup.Controls.Add(this.chk_Lomg_Short);
            this.RiskGroup.Controls.Add(this.num_LimitRate);
            this.RiskGroup.Controls.Add(this.chk_LimitRate);
            this.RiskGroup.Controls.Add(this.chk_Short_Sig);
            this.RiskGroup.Controls.Add(this.chk_Long_Sig);
            this.RiskGroup.Location = new Point(10, 34);
            this.RiskGroup.Name = "RiskGroup";
            this.RiskGroup.Size = new Size(450, 250);
            this.RiskGroup.Text = "Orders";
            this.RiskGroup.TabStop = false;
            // chk_Long_Sig
            this.chk_Long_Sig.Location = new Point(12, 22);
            this.chk_Long_Sig.Name = "chk_Long_Sig";
            this.chk_Long_Sig.Size = new Size(140, 18);
            this.chk_Long_Sig.Text = "Buy signals";
            // chk_Short_Sig
            this.chk_Short_Sig.Location = new Point(160, 22);
            this.chk_Short_Sig.Name = "chk_Short_Sig";
            this.chk_Short_Sig.Size = new Size(140, 18);
            this.chk_Short_Sig.Text = "Sell signals";
            // chk_LimitRate
            this.chk_LimitRate.Location = new Point(12, 50);
            this.chk_LimitRate.Name = "chk_LimitRate";
            this.chk_LimitRate.Size = new Size(140, 18);
            this.chk_LimitRate.Text = "Limit rate (%)";
            // num_LimitRate
            this.num_LimitRate.Location = new Point(160, 48);
            this.num_LimitRate.Name = "num_LimitRate";
            this.num_LimitRate.Size = new Size(80, 20);
            this.num_LimitRate.DecimalPlaces = 2;
            this.num_LimitRate.Increment = new decimal(new int[] { 5, 0, 0, 131072 });
            this.num_LimitRate.Minimum = new decimal(new int[] { 100, 0, 0, -2147352576 });
            // chk_Lomg_Short
            this.chk_Lomg_Short.Location = new Point(12, 78);
            this.chk_Lomg_Short.Name = "chk_Lomg_Short";
            this.chk_Lomg_Short.Size = new Size(140, 18);
            this.chk_Lomg_Short.Text = "Order type";
            this.chk_Lomg_Short.CheckedChanged += new EventHandler(this.OnShortCheckChanged);
            // grpShortOptions
            this.grpShortOptions.Controls.Add(this.investAmountUpDown);
            this.grpShortOptions.Controls.Add(this.numStopLoss);
            this.grpShortOptions.Controls.Add(this.marketOrderRadio);
            this.grpShortOptions.Controls.Add(this.limitRadio);
            this.grpShortOptions.Controls.Add(this.marketRadio);
            this.grpShortOptions.Location = new Point(12, 100);
            this.grpShortOptions.Name = "grpShortOptions";
            this.grpShortOptions.Size = new Size(420, 140);
            this.grpShortOptions.Text = "Order type";
            this.grpShortOptions.Enabled = false;
            this.grpShortOptions.TabStop = false;
            // marketRadio
            this.marketRadio.Location = new Point(12, 22);
            this.marketRadio.Name = "marketRadio";
            this.marketRadio.Size = new Size(120, 18);
            this.marketRadio.Text = "Market";
            // limitRadio
            this.limitRadio.Location = new Point(12, 46);
            this.limitRadio.Name = "limitRadio";
            this.limitRadio.Size = new Size(120, 18);
            this.limitRadio.Text = "Limit";
            // marketOrderRadio
            this.marketOrderRadio.Location = new Point(12, 70);
            this.marketOrderRadio.Name = "marketOrderRadio";
            this.marketOrderRadio.Size = new Size(120, 18);
            this.marketOrderRadio.Text = "Stop loss";
            // numStopLoss
            this.numStopLoss.Location = new Point(140, 68);
            this.numStopLoss.Name = "numStopLoss";
            this.numStopLoss.Size = new Size(100, 20);
            this.numStopLoss.Maximum = new decimal(new int[] { 100000000, 0, 0, 0 });
            // investAmountUpDown
            this.investAmountUpDown.Location = new Point(140, 96);
            this.investAmountUpDown.Name = "investAmountUpDown";
            this.investAmountUpDown.Size = new Size(100, 20);
            this.investAmountUpDown.Maximum = new decimal(new int[] { 100000000, 0, 0, 0 });
            // qtyGroup
            this.qtyGroup.Controls.Add(this.investModeRadio);
            this.qtyGroup.Controls.Add(this.rdModeOne);
            this.qtyGroup.Location = new Point(10, 290);
            this.qtyGroup.Name = "qtyGroup";
            this.qtyGroup.Size = new Size(450, 50);
            this.qtyGroup.Text = "Product";
            this.qtyGroup.TabStop = false;
            // rdModeOne
            this.rdModeOne.Location = new Point(12, 20);
            this.rdModeOne.Name = "rdModeOne";
            this.rdModeOne.Size = new Size(120, 18);
            this.rdModeOne.Text = "Intraday";
            // investModeRadio
            this.investModeRadio.Location = new Point(160, 20);
            this.investModeRadio.Name = "investModeRadio";
            this.investModeRadio.Size = new Size(120, 18);
            this.investModeRadio.Text = "Delivery";
            // buttonPanel
            this.buttonPanel.Controls.Add(this.helpButton);
            this.buttonPanel.Controls.Add(this.btnCancel);
            this.buttonPanel.Controls.Add(this.btnApply);
            this.buttonPanel.Controls.Add(this.QuantityGroup);
            this.buttonPanel.Controls.Add(this.chk_ShwQuantity);
            this.buttonPanel.Dock = DockStyle.Fill;
            this.buttonPanel.Name = "buttonPanel";
            this.buttonPanel.Size = new Size(508, 644);
            // chk_ShwQuantity
            this.chk_ShwQuantity.Location = new Point(10, 10);
            this.chk_ShwQuantity.Name = "chk_ShwQuantity";
            this.chk_ShwQuantity.Size = new Size(200, 18);
            this.chk_ShwQuantity.Text = "Send quantity";
            this.chk_ShwQuantity.CheckedChanged += new EventHandler(this.QuantityCheckChanged);
            // QuantityGroup
            this.QuantityGroup.Controls.Add(this.numCurrentMonth);
            this.QuantityGroup.Controls.Add(this.rd_CurrentMonth);
            this.QuantityGroup.Controls.Add(this.numQtyonInvest);
            this.QuantityGroup.Controls.Add(this.rdQtyonInvest);
            this.QuantityGroup.Controls.Add(this.numQtyonRisk);
            this.QuantityGroup.Controls.Add(this.rdQtyonRisk);
            this.QuantityGroup.Location = new Point(10, 34);
            this.QuantityGroup.Name = "QuantityGroup";
            this.QuantityGroup.Size = new Size(450, 110);
            this.QuantityGroup.Text = "Quantity";
            this.QuantityGroup.Enabled = false;
            this.QuantityGroup.TabStop = false;
            // rdQtyonRisk
            this.rdQtyonRisk.Location = new Point(12, 22);
            this.rdQtyonRisk.Name = "rdQtyonRisk";
            this.rdQtyonRisk.Size = new Size(140, 18);
            this.rdQtyonRisk.Text = "Quantity";
            // numQtyonRisk
            this.numQtyonRisk.Location = new Point(160, 20);
            this.numQtyonRisk.Name = "numQtyonRisk";
            this.numQtyonRisk.Size = new Size(100, 20);
            this.numQtyonRisk.Maximum = new decimal(new int[] { 100000000, 0, 0, 0 });
            // rdQtyonInvest
            this.rdQtyonInvest.Location = new Point(12, 50);
            this.rdQtyonInvest.Name = "rdQtyonInvest";
            this.rdQtyonInvest.Size = new Size(140, 18);
            this.rdQtyonInvest.Text = "Invest amount";
            // numQtyonInvest
            this.numQtyonInvest.Location = new Point(160, 48);
            this.numQtyonInvest.Name = "numQtyonInvest";
            this.numQtyonInvest.Size = new Size(100, 20);
            this.numQtyonInvest.Maximum = new decimal(new int[] { 100000000, 0, 0, 0 });
            // rd_CurrentMonth
            this.rd_CurrentMonth.Location = new Point(12, 78);
            this.rd_CurrentMonth.Name = "rd_CurrentMonth";
            this.rd_CurrentMonth.Size = new Size(140, 18);
            this.rd_CurrentMonth.Text = "Lots";
            // numCurrentMonth
            this.numCurrentMonth.Location = new Point(160, 76);
            this.numCurrentMonth.Name = "numCurrentMonth";
            this.numCurrentMonth.Size = new Size(100, 20);
            this.numCurrentMonth.Maximum = new decimal(new int[] { 100000000, 0, 0, 0 });
            // btnApply
            this.btnApply.Location = new Point(10, 160);
            this.btnApply.Name = "btnApply";
            this.btnApply.Size = new Size(75, 24);
            this.btnApply.Text = "Save";
            this.btnApply.Click += new EventHandler(this.OnSettingsChanged);
            // btnCancel
            this.btnCancel.Location = new Point(95, 160);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 24);
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new EventHandler(this.OnNoOpClick);
            // helpButton
            this.helpButton.Location = new Point(180, 160);
            this.helpButton.Name = "helpButton";
            this.helpButton.Size = new Size(75, 24);
            this.helpButton.Text = "Help";
            this.helpButton.Click += new EventHandler(this.OnAboutClick);
            // filterTimer
            this.filterTimer.Interval = 1000;
            this.filterTimer.Tick += new EventHandler(this.OnFilterTick);
            this.filterTimer.Tick += new EventHandler(this.OnTimerTick);
            // LanmeNixSignalTracker
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(1000, 700);
            this.Controls.Add(this.mainTabs);
            this.Controls.Add(this.topPanel);
            this.Name = "LanmeNixSignalTracker";
            this.Text = "LanmeNix Signal Tracker";
            this.FormClosing += new FormClosingEventHandler(this.HandleFormClosing);
            this.Load += new EventHandler(this.OnFormLoad);
            this.VisibleChanged += new EventHandler(this.HandleVisibleChanged);
            ((System.ComponentModel.ISupportInitialize)(this.dgvMirrorA)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgv_Positional)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvSecondary)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvArchive)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.historyGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.num_LimitRate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numStopLoss)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.investAmountUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numQtyonRisk)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numQtyonInvest)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numCurrentMonth)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mainSplit)).EndInit();
            this.mainSplit.Panel1.ResumeLayout(false);
            this.mainSplit.Panel2.ResumeLayout(false);
            this.mainTabs.ResumeLayout(false);
            this.signalsPanel.ResumeLayout(false);
            this.settingsPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
