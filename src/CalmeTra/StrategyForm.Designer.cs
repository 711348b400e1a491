using AppResources = ColorPickerUi;
namespace CalmeTra
{
    using System;
    using System.Windows.Forms;
    using WeifenLuo.WinFormsUI.Docking;
    using System.ComponentModel;
    using System.Drawing;
    public partial class StrategyForm : DockContent
    {

        void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle8 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle9 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle10 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle11 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle12 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle13 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle14 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle15 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle16 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle17 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle18 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle19 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle20 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle21 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle22 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle23 = new System.Windows.Forms.DataGridViewCellStyle();
            this.SignalTab = new System.Windows.Forms.TabPage();
            this.HistoryPrintButton = new System.Windows.Forms.Button();
            this.HistoryArchiveCheck = new System.Windows.Forms.CheckBox();
            this.HistoryExportButton = new System.Windows.Forms.Button();
            this.CountLabel = new System.Windows.Forms.Label();
            this.SummaryExportButton = new System.Windows.Forms.Button();
            this.AutoScrollCheck = new System.Windows.Forms.CheckBox();
            this.AlertCountLabel = new System.Windows.Forms.Label();
            this.limitTextBox = new System.Windows.Forms.TextBox();
            this.SelectAll = new System.Windows.Forms.CheckBox();
            this.ModeGroup = new System.Windows.Forms.GroupBox();
            this.LiveModeOption = new System.Windows.Forms.RadioButton();
            this.SimulationModeOption = new System.Windows.Forms.RadioButton();
            this.LoadProgress = new System.Windows.Forms.ProgressBar();
            this.PauseButton = new System.Windows.Forms.Button();
            this.ClearButton = new System.Windows.Forms.Button();
            this.RefreshButton = new System.Windows.Forms.Button();
            this.StartButton = new System.Windows.Forms.Button();
            this.StopButton = new System.Windows.Forms.Button();
            this.SelectionGrid = new System.Windows.Forms.DataGridView();
            this.DetailAmountColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DetailFeeColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DetailTaxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DetailNetColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DetailGrossColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.quantityColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DetailQuantityColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.StatusColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DetailSelectColumn = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.DetailActionColumn = new System.Windows.Forms.DataGridViewButtonColumn();
            this.FilterGroup = new System.Windows.Forms.GroupBox();
            this.FilterAllOption = new System.Windows.Forms.RadioButton();
            this.FilterActiveOption = new System.Windows.Forms.RadioButton();
            this.SearchBox = new System.Windows.Forms.TextBox();
            this.BrowseButton = new System.Windows.Forms.Button();
            this.MainTabs = new System.Windows.Forms.TabControl();
            this.OptionsTab = new System.Windows.Forms.TabPage();
            this.GridSignalReport = new System.Windows.Forms.DataGridView();
            this.DetailOpenColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DetailCloseColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DetailHighColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DetailLowColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DetailVolumeColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DetailSpreadColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DetailMarginColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DetailLeverageColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DetailDurationColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DetailStartColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DetailEndColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DetailStatusColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DetailNoteColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DetailTagColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DetailRankColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DetailWeightColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DetailScoreColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DetailSourceColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DetailOwnerColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DetailSeqColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.priceColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DetailKeyColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DetailLabelColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DetailCodeColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DetailKindColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DetailTypeColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DetailFlagColumn = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.DetailMemoColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.nameColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DetailUpdatedColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.OptionsPanel = new System.Windows.Forms.Panel();
            this.HistoryRangeGroup = new System.Windows.Forms.GroupBox();
            this.HistoryStatusLabel = new System.Windows.Forms.Label();
            this.HistoryRefreshButton = new System.Windows.Forms.Button();
            this.ScanFilterGroup = new System.Windows.Forms.GroupBox();
            this.ShowHiddenCheck = new System.Windows.Forms.CheckBox();
            this.StopScanButton = new System.Windows.Forms.Button();
            this.AutoRefreshCheck = new System.Windows.Forms.CheckBox();
            this.ScanSettingsGroup = new System.Windows.Forms.GroupBox();
            this.AlertTitleLabel = new System.Windows.Forms.Label();
            this.ResetButton = new System.Windows.Forms.Button();
            this.ApplyButton = new System.Windows.Forms.Button();
            this.PrintButton = new System.Windows.Forms.Button();
            this.DateRangeGroup = new System.Windows.Forms.GroupBox();
            this.DatePicker = new System.Windows.Forms.DateTimePicker();
            this.DailyOption = new System.Windows.Forms.RadioButton();
            this.WeeklyOption = new System.Windows.Forms.RadioButton();
            this.MonthlyOption = new System.Windows.Forms.RadioButton();
            this.YearlyOption = new System.Windows.Forms.RadioButton();
            this.AlertRangeGroup = new System.Windows.Forms.GroupBox();
            this.AlertDailyOption = new System.Windows.Forms.RadioButton();
            this.AlertWeeklyOption = new System.Windows.Forms.RadioButton();
            this.AlertTypeBox = new System.Windows.Forms.ComboBox();
            this.AlertMonthlyOption = new System.Windows.Forms.RadioButton();
            this.ReportTab = new System.Windows.Forms.TabPage();
            this.ReportFilterGroup = new System.Windows.Forms.GroupBox();
            this.ChartGroup = new System.Windows.Forms.GroupBox();
            this.ChartNoneOption = new System.Windows.Forms.RadioButton();
            this.ChartLineOption = new System.Windows.Forms.RadioButton();
            this.ChartBarOption = new System.Windows.Forms.RadioButton();
            this.ChartCandleOption = new System.Windows.Forms.RadioButton();
            this.ReportOptionsGroup = new System.Windows.Forms.GroupBox();
            this.SaveReportButton = new System.Windows.Forms.Button();
            this.ReportNameBox = new System.Windows.Forms.TextBox();
            this.ReportSummaryGroup = new System.Windows.Forms.GroupBox();
            this.ChartSymbolBox = new System.Windows.Forms.ComboBox();
            this.ReportStatusLabel = new System.Windows.Forms.Label();
            this.LogTab = new System.Windows.Forms.TabPage();
            this.LogPanel = new System.Windows.Forms.Panel();
            this.ParamGrid = new System.Windows.Forms.DataGridView();
            this.HistoryDateColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.HistoryTimeColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.HistoryCodeColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.HistoryValueColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.HistoryProgressColumn = new CalmeTra.DataGridViewProgressColumn();
            this.HistoryActionColumn = new System.Windows.Forms.DataGridViewButtonColumn();
            this.LogToolbarPanel = new System.Windows.Forms.Panel();
            this.HistorySelectCheck = new System.Windows.Forms.CheckBox();
            this.ClearLogButton = new System.Windows.Forms.Button();
            this.AlertTab = new System.Windows.Forms.TabPage();
            this.AlertDetailBox = new System.Windows.Forms.TextBox();
            this.AlertHintLabel = new System.Windows.Forms.Label();
            this.AlertMessageBox = new System.Windows.Forms.TextBox();
            this.AlertAddButton = new System.Windows.Forms.Button();
            this.AlertRemoveButton = new System.Windows.Forms.Button();
            this.AlertTestButton = new System.Windows.Forms.Button();
            this.AlertSaveButton = new System.Windows.Forms.Button();
            this.AlertGrid = new System.Windows.Forms.DataGridView();
            this.AlertList = new System.Windows.Forms.ListBox();
            this.AlertLabel = new System.Windows.Forms.Label();
            this.AlertOnOption = new System.Windows.Forms.RadioButton();
            this.AlertOffOption = new System.Windows.Forms.RadioButton();
            this.AlertThresholdBox = new System.Windows.Forms.TextBox();
            this.AlertSymbolBox = new System.Windows.Forms.TextBox();
            this.AlertNoteBox = new System.Windows.Forms.TextBox();
            this.AlertSoundCheck = new System.Windows.Forms.CheckBox();
            this.HistoryTab = new System.Windows.Forms.TabPage();
            this.HistoryGrid = new System.Windows.Forms.DataGridView();
            this.HistoryPanel = new System.Windows.Forms.Panel();
            this.HistoryDeleteButton = new System.Windows.Forms.Button();
            this.HistoryLoadButton = new System.Windows.Forms.Button();
            this.SignalNameColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.SignalValueColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.SignalTimeColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.SignalStatusColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.SignalSourceColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.SignalTypeColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.SignalScoreColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.SignalCountColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.SignalPriceColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.SignalVolumeColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.SignalProfitColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.SignalRiskColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.SignalNoteColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.SignalExpiryColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.SignalDirectionColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.SignalRankColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ImportDialog = new System.Windows.Forms.OpenFileDialog();
            this.ExportDialog = new System.Windows.Forms.SaveFileDialog();
            this.RefreshTimer = new System.Windows.Forms.Timer(this.components);
            this.ReportWorker = new System.ComponentModel.BackgroundWorker();
            this.AlertImportDialog = new System.Windows.Forms.OpenFileDialog();
            this.AlertExportDialog = new System.Windows.Forms.SaveFileDialog();
            this.AlertPanel = new System.Windows.Forms.Panel();
            this.TotalLabel = new System.Windows.Forms.Label();
            this.SummaryLabel = new System.Windows.Forms.Label();
            this.AlertEnabledCheck = new System.Windows.Forms.CheckBox();
            this.AlertTimer = new System.Windows.Forms.Timer(this.components);
            this.ProgressColumn = new CalmeTra.DataGridViewProgressColumn();
            this.SignalTab.SuspendLayout();
            this.ModeGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.SelectionGrid)).BeginInit();
            this.FilterGroup.SuspendLayout();
            this.MainTabs.SuspendLayout();
            this.OptionsTab.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GridSignalReport)).BeginInit();
            this.OptionsPanel.SuspendLayout();
            this.HistoryRangeGroup.SuspendLayout();
            this.ScanFilterGroup.SuspendLayout();
            this.ScanSettingsGroup.SuspendLayout();
            this.DateRangeGroup.SuspendLayout();
            this.AlertRangeGroup.SuspendLayout();
            this.ReportTab.SuspendLayout();
            this.ReportFilterGroup.SuspendLayout();
            this.ChartGroup.SuspendLayout();
            this.ReportOptionsGroup.SuspendLayout();
            this.ReportSummaryGroup.SuspendLayout();
            this.LogTab.SuspendLayout();
            this.LogPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ParamGrid)).BeginInit();
            this.LogToolbarPanel.SuspendLayout();
            this.AlertTab.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.AlertGrid)).BeginInit();
            this.HistoryTab.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.HistoryGrid)).BeginInit();
            this.HistoryPanel.SuspendLayout();
            this.AlertPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // SignalTab
            // 
            this.SignalTab.BackColor = System.Drawing.SystemColors.Control;
            this.SignalTab.Controls.Add(this.HistoryPrintButton);
            this.SignalTab.Controls.Add(this.HistoryArchiveCheck);
            this.SignalTab.Controls.Add(this.HistoryExportButton);
            this.SignalTab.Controls.Add(this.CountLabel);
            this.SignalTab.Controls.Add(this.SummaryExportButton);
            this.SignalTab.Controls.Add(this.AutoScrollCheck);
            this.SignalTab.Controls.Add(this.AlertCountLabel);
            this.SignalTab.Controls.Add(this.limitTextBox);
            this.SignalTab.Controls.Add(this.SelectAll);
            this.SignalTab.Controls.Add(this.ModeGroup);
            this.SignalTab.Controls.Add(this.LoadProgress);
            this.SignalTab.Controls.Add(this.PauseButton);
            this.SignalTab.Controls.Add(this.ClearButton);
            this.SignalTab.Controls.Add(this.RefreshButton);
            this.SignalTab.Controls.Add(this.StartButton);
            this.SignalTab.Controls.Add(this.StopButton);
            this.SignalTab.Controls.Add(this.SelectionGrid);
            this.SignalTab.Controls.Add(this.FilterGroup);
            this.SignalTab.Location = new System.Drawing.Point(4, 22);
            this.SignalTab.Name = "TabSignalBuilder";
            this.SignalTab.Padding = new System.Windows.Forms.Padding(3);
            this.SignalTab.Size = new System.Drawing.Size(826, 409);
            this.SignalTab.TabIndex = 0;
            this.SignalTab.Text = "Signal Definitions";
            // 
            // HistoryPrintButton
            // 
            this.HistoryPrintButton.BackColor = System.Drawing.Color.White;
            this.HistoryPrintButton.ForeColor = System.Drawing.Color.White;
            this.HistoryPrintButton.Location = new System.Drawing.Point(80, 131);
            this.HistoryPrintButton.Name = "btnClearAll";
            this.HistoryPrintButton.Size = new System.Drawing.Size(106, 23);
            this.HistoryPrintButton.TabIndex = 5;
            this.HistoryPrintButton.Text = "Clear All";
            this.HistoryPrintButton.UseVisualStyleBackColor = false;
            this.HistoryPrintButton.Click += new System.EventHandler(this.ConfirmRunWorker);
            // 
            // HistoryArchiveCheck
            // 
            this.HistoryArchiveCheck.AutoSize = true;
            this.HistoryArchiveCheck.ForeColor = System.Drawing.Color.White;
            this.HistoryArchiveCheck.Location = new System.Drawing.Point(9, 229);
            this.HistoryArchiveCheck.Name = "chkStratTest";
            this.HistoryArchiveCheck.Size = new System.Drawing.Size(123, 17);
            this.HistoryArchiveCheck.TabIndex = 55;
            this.HistoryArchiveCheck.Text = "Plz Run Strategy";
            this.HistoryArchiveCheck.UseVisualStyleBackColor = true;
            // 
            // HistoryExportButton
            // 
            this.HistoryExportButton.BackColor = System.Drawing.Color.Black;
            this.HistoryExportButton.ForeColor = System.Drawing.Color.White;
            this.HistoryExportButton.Location = new System.Drawing.Point(201, 101);
            this.HistoryExportButton.Name = "btnTestStrategy";
            this.HistoryExportButton.Size = new System.Drawing.Size(121, 27);
            this.HistoryExportButton.TabIndex = 54;
            this.HistoryExportButton.Text = "Accept Opt\'s";
            this.HistoryExportButton.UseVisualStyleBackColor = false;
            this.HistoryExportButton.Click += new System.EventHandler(this.RebuildSignals);
            // 
            // CountLabel
            // 
            this.CountLabel.AutoSize = true;
            this.CountLabel.ForeColor = System.Drawing.Color.White;
            this.CountLabel.Location = new System.Drawing.Point(9, 164);
            this.CountLabel.Name = "lblRunningCurBars";
            this.CountLabel.Size = new System.Drawing.Size(50, 13);
            this.CountLabel.TabIndex = 53;
            this.CountLabel.Text = "label17";
            // 
            // SummaryExportButton
            // 
            this.SummaryExportButton.BackColor = System.Drawing.Color.White;
            this.SummaryExportButton.ForeColor = System.Drawing.Color.White;
            this.SummaryExportButton.Location = new System.Drawing.Point(80, 157);
            this.SummaryExportButton.Name = "btnRunRank";
            this.SummaryExportButton.Size = new System.Drawing.Size(106, 27);
            this.SummaryExportButton.TabIndex = 52;
            this.SummaryExportButton.Text = "Run-Rank";
            this.SummaryExportButton.UseVisualStyleBackColor = false;
            this.SummaryExportButton.Click += new System.EventHandler(this.ExportFiles);
            // 
            // AutoScrollCheck
            // 
            this.AutoScrollCheck.AutoSize = true;
            this.AutoScrollCheck.ForeColor = System.Drawing.Color.White;
            this.AutoScrollCheck.Location = new System.Drawing.Point(121, 19);
            this.AutoScrollCheck.Name = "lblActiveTBLRank";
            this.AutoScrollCheck.Size = new System.Drawing.Size(136, 17);
            this.AutoScrollCheck.TabIndex = 51;
            this.AutoScrollCheck.Text = "When Signal is Active";
            this.AutoScrollCheck.UseVisualStyleBackColor = true;
            this.AutoScrollCheck.Visible = false;
            // 
            // AlertCountLabel
            // 
            this.AlertCountLabel.AutoSize = true;
            this.AlertCountLabel.ForeColor = System.Drawing.Color.White;
            this.AlertCountLabel.Location = new System.Drawing.Point(12, 19);
            this.AlertCountLabel.Name = "Label28";
            this.AlertCountLabel.Size = new System.Drawing.Size(62, 13);
            this.AlertCountLabel.TabIndex = 50;
            this.AlertCountLabel.Text = "Create Rank";
            // 
            // limitTextBox
            // 
            this.limitTextBox.Location = new System.Drawing.Point(77, 17);
            this.limitTextBox.Name = "TBTestBestWhereNext";
            this.limitTextBox.Size = new System.Drawing.Size(38, 20);
            this.limitTextBox.TabIndex = 49;
            this.limitTextBox.Text = AppResources.EmbeddedStringTable.ReadString(10790);
            this.limitTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.limitTextBox.Leave += new System.EventHandler(this.OnInputValidated);
            // 
            // SelectAll
            // 
            this.SelectAll.AutoSize = true;
            this.SelectAll.ForeColor = System.Drawing.Color.White;
            this.SelectAll.Location = new System.Drawing.Point(9, 111);
            this.SelectAll.Name = "lblLog";
            this.SelectAll.Size = new System.Drawing.Size(70, 17);
            this.SelectAll.TabIndex = 48;
            this.SelectAll.Text = "Show Log";
            this.SelectAll.UseVisualStyleBackColor = true;
            this.SelectAll.CheckedChanged += new System.EventHandler(this.OnSelectAllChanged);
            // 
            // ModeGroup
            // 
            this.ModeGroup.Controls.Add(this.LiveModeOption);
            this.ModeGroup.Controls.Add(this.SimulationModeOption);
            this.ModeGroup.ForeColor = System.Drawing.Color.White;
            this.ModeGroup.Location = new System.Drawing.Point(227, 47);
            this.ModeGroup.Name = "groupBox3";
            this.ModeGroup.Size = new System.Drawing.Size(98, 41);
            this.ModeGroup.TabIndex = 47;
            this.ModeGroup.TabStop = false;
            this.ModeGroup.Text = "Opt Mode";
            this.ModeGroup.Visible = false;
            // 
            // LiveModeOption
            // 
            this.LiveModeOption.AutoSize = true;
            this.LiveModeOption.Checked = true;
            this.LiveModeOption.Location = new System.Drawing.Point(6, 16);
            this.LiveModeOption.Name = "rdoTestNext";
            this.LiveModeOption.Size = new System.Drawing.Size(75, 17);
            this.LiveModeOption.TabIndex = 48;
            this.LiveModeOption.TabStop = true;
            this.LiveModeOption.Tag = AppResources.EmbeddedStringTable.ReadString(10790);
            this.LiveModeOption.Text = "Test Best";
            this.LiveModeOption.UseVisualStyleBackColor = true;
            this.LiveModeOption.Click += new System.EventHandler(this.ConfirmRunWorker);
            // 
            // SimulationModeOption
            // 
            this.SimulationModeOption.AutoSize = true;
            this.SimulationModeOption.Location = new System.Drawing.Point(85, 15);
            this.SimulationModeOption.Name = "rdoTestLastEntry";
            this.SimulationModeOption.Size = new System.Drawing.Size(85, 17);
            this.SimulationModeOption.TabIndex = 49;
            this.SimulationModeOption.Tag = AppResources.EmbeddedStringTable.ReadString(10677);
            this.SimulationModeOption.Text = "Create Sgnl";
            this.SimulationModeOption.UseVisualStyleBackColor = true;
            this.SimulationModeOption.Click += new System.EventHandler(this.ConfirmRunWorker);
            // 
            // LoadProgress
            // 
            this.LoadProgress.Location = new System.Drawing.Point(9, 78);
            this.LoadProgress.Name = "prgRun";
            this.LoadProgress.Size = new System.Drawing.Size(212, 10);
            this.LoadProgress.TabIndex = 45;
            this.LoadProgress.Visible = false;
            // 
            // PauseButton
            // 
            this.PauseButton.BackColor = System.Drawing.Color.White;
            this.PauseButton.ForeColor = System.Drawing.Color.White;
            this.PauseButton.Location = new System.Drawing.Point(74, 43);
            this.PauseButton.Name = "BtnAddWhereSignalOR";
            this.PauseButton.Size = new System.Drawing.Size(117, 23);
            this.PauseButton.TabIndex = 44;
            this.PauseButton.Text = "Add New Signal";
            this.PauseButton.UseVisualStyleBackColor = false;
            this.PauseButton.Click += new System.EventHandler(this.LoadLastRunDate);
            // 
            // ClearButton
            // 
            this.ClearButton.BackColor = System.Drawing.Color.White;
            this.ClearButton.ForeColor = System.Drawing.Color.White;
            this.ClearButton.Location = new System.Drawing.Point(14, 295);
            this.ClearButton.Name = "btnTestSignal";
            this.ClearButton.Size = new System.Drawing.Size(54, 23);
            this.ClearButton.TabIndex = 42;
            this.ClearButton.Text = AppResources.EmbeddedStringTable.ReadString(25884);
            this.ClearButton.UseVisualStyleBackColor = false;
            this.ClearButton.Visible = false;
            this.ClearButton.Click += new System.EventHandler(this.ExportSettingsToIni);
            // 
            // RefreshButton
            // 
            this.RefreshButton.BackColor = System.Drawing.Color.White;
            this.RefreshButton.ForeColor = System.Drawing.Color.White;
            this.RefreshButton.Location = new System.Drawing.Point(9, 43);
            this.RefreshButton.Name = "btnModifySignl";
            this.RefreshButton.Size = new System.Drawing.Size(54, 23);
            this.RefreshButton.TabIndex = 40;
            this.RefreshButton.Text = AppResources.EmbeddedStringTable.ReadString(21757);
            this.RefreshButton.UseVisualStyleBackColor = false;
            this.RefreshButton.Click += new System.EventHandler(this.OnImportFilesClick);
            // 
            // StartButton
            // 
            this.StartButton.BackColor = System.Drawing.Color.White;
            this.StartButton.ForeColor = System.Drawing.Color.White;
            this.StartButton.Location = new System.Drawing.Point(141, 101);
            this.StartButton.Name = "btnRemoveSignalFromWhere";
            this.StartButton.Size = new System.Drawing.Size(45, 27);
            this.StartButton.TabIndex = 30;
            this.StartButton.Text = "Generate";
            this.StartButton.UseVisualStyleBackColor = false;
            this.StartButton.Click += new System.EventHandler(this.ApplyCheckedRowStatus);
            // 
            // StopButton
            // 
            this.StopButton.BackColor = System.Drawing.Color.White;
            this.StopButton.ForeColor = System.Drawing.Color.White;
            this.StopButton.Location = new System.Drawing.Point(80, 101);
            this.StopButton.Name = "BtnClearWhere";
            this.StopButton.Size = new System.Drawing.Size(56, 27);
            this.StopButton.TabIndex = 29;
            this.StopButton.Text = "Clear";
            this.StopButton.UseVisualStyleBackColor = false;
            this.StopButton.Click += new System.EventHandler(this.ApplyCheckedRowStatus);
            // 
            // SelectionGrid
            // 
            this.SelectionGrid.AllowDrop = true;
            this.SelectionGrid.AllowUserToAddRows = false;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.SelectionGrid.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.SelectionGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.SelectionGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.DetailAmountColumn,
            this.DetailFeeColumn,
            this.DetailTaxColumn,
            this.DetailNetColumn,
            this.DetailGrossColumn,
            this.quantityColumn,
            this.DetailQuantityColumn,
            this.StatusColumn,
            this.DetailSelectColumn,
            this.DetailActionColumn});
            this.SelectionGrid.Dock = System.Windows.Forms.DockStyle.Right;
            this.SelectionGrid.Location = new System.Drawing.Point(328, 3);
            this.SelectionGrid.Name = "GridBuildWhere";
            this.SelectionGrid.RowHeadersVisible = false;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.ControlText;
            this.SelectionGrid.RowsDefaultCellStyle = dataGridViewCellStyle2;
            this.SelectionGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.SelectionGrid.ShowCellToolTips = false;
            this.SelectionGrid.Size = new System.Drawing.Size(495, 403);
            this.SelectionGrid.TabIndex = 28;
            this.SelectionGrid.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.HandleExportClick);
            // 
            // DetailAmountColumn
            // 
            this.DetailAmountColumn.HeaderText = AppResources.EmbeddedStringTable.ReadString(32352);
            this.DetailAmountColumn.Name = AppResources.EmbeddedStringTable.ReadString(32352);
            this.DetailAmountColumn.ReadOnly = true;
            this.DetailAmountColumn.Visible = false;
            this.DetailAmountColumn.Width = 10;
            // 
            // DetailFeeColumn
            // 
            this.DetailFeeColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.DetailFeeColumn.FillWeight = 95.12772F;
            this.DetailFeeColumn.HeaderText = AppResources.EmbeddedStringTable.ReadString(33929);
            this.DetailFeeColumn.Name = "dgvColSignalName";
            this.DetailFeeColumn.ReadOnly = true;
            // 
            // DetailTaxColumn
            // 
            this.DetailTaxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.DetailTaxColumn.FillWeight = 95.12772F;
            this.DetailTaxColumn.HeaderText = AppResources.EmbeddedStringTable.ReadString(17592);
            this.DetailTaxColumn.Name = AppResources.EmbeddedStringTable.ReadString(17592);
            this.DetailTaxColumn.ReadOnly = true;
            // 
            // DetailNetColumn
            // 
            this.DetailNetColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.DetailNetColumn.FillWeight = 95.12772F;
            this.DetailNetColumn.HeaderText = AppResources.EmbeddedStringTable.ReadString(17654);
            this.DetailNetColumn.Name = AppResources.EmbeddedStringTable.ReadString(17654);
            this.DetailNetColumn.ReadOnly = true;
            // 
            // DetailGrossColumn
            // 
            this.DetailGrossColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.DetailGrossColumn.FillWeight = 124.9611F;
            this.DetailGrossColumn.HeaderText = AppResources.EmbeddedStringTable.ReadString(33789);
            this.DetailGrossColumn.Name = "dgvColTimeFrame";
            this.DetailGrossColumn.ReadOnly = true;
            // 
            // quantityColumn
            // 
            this.quantityColumn.HeaderText = AppResources.EmbeddedStringTable.ReadString(17043);
            this.quantityColumn.Name = AppResources.EmbeddedStringTable.ReadString(17043);
            this.quantityColumn.ReadOnly = true;
            this.quantityColumn.Visible = false;
            this.quantityColumn.Width = 50;
            // 
            // DetailQuantityColumn
            // 
            this.DetailQuantityColumn.HeaderText = "Cpre";
            this.DetailQuantityColumn.Name = "dgvColBarCount";
            this.DetailQuantityColumn.ReadOnly = true;
            this.DetailQuantityColumn.Visible = false;
            this.DetailQuantityColumn.Width = 50;
            // 
            // StatusColumn
            // 
            this.StatusColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.StatusColumn.HeaderText = AppResources.EmbeddedStringTable.ReadString(35865);
            this.StatusColumn.Name = AppResources.EmbeddedStringTable.ReadString(35865);
            this.StatusColumn.ReadOnly = true;
            // 
            // DetailSelectColumn
            // 
            this.DetailSelectColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.DetailSelectColumn.HeaderText = AppResources.EmbeddedStringTable.ReadString(35878);
            this.DetailSelectColumn.Name = "promoteToProduction";
            // 
            // DetailActionColumn
            // 
            this.DetailActionColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.DetailActionColumn.HeaderText = "Test";
            this.DetailActionColumn.Name = "dgvColRunTest";
            this.DetailActionColumn.Text = "run";
            this.DetailActionColumn.ToolTipText = "Test signal actuals vs prognoseos";
            this.DetailActionColumn.UseColumnTextForButtonValue = true;
            // 
            // FilterGroup
            // 
            this.FilterGroup.Controls.Add(this.FilterAllOption);
            this.FilterGroup.Controls.Add(this.FilterActiveOption);
            this.FilterGroup.Controls.Add(this.SearchBox);
            this.FilterGroup.Controls.Add(this.BrowseButton);
            this.FilterGroup.ForeColor = System.Drawing.Color.White;
            this.FilterGroup.Location = new System.Drawing.Point(9, 324);
            this.FilterGroup.Name = "groupBox4";
            this.FilterGroup.Size = new System.Drawing.Size(212, 69);
            this.FilterGroup.TabIndex = 2;
            this.FilterGroup.TabStop = false;
            this.FilterGroup.Text = AppResources.EmbeddedStringTable.ReadString(30747);
            this.FilterGroup.Visible = false;
            // 
            // FilterAllOption
            // 
            this.FilterAllOption.AutoSize = true;
            this.FilterAllOption.ForeColor = System.Drawing.Color.White;
            this.FilterAllOption.Location = new System.Drawing.Point(92, 15);
            this.FilterAllOption.Name = "radOpCreate8APlusSameBarEntSignal";
            this.FilterAllOption.Size = new System.Drawing.Size(54, 17);
            this.FilterAllOption.TabIndex = 1;
            this.FilterAllOption.Tag = AppResources.EmbeddedStringTable.ReadString(10677);
            this.FilterAllOption.Text = AppResources.EmbeddedStringTable.ReadString(36070);
            this.FilterAllOption.UseVisualStyleBackColor = true;
            // 
            // FilterActiveOption
            // 
            this.FilterActiveOption.AutoSize = true;
            this.FilterActiveOption.Checked = true;
            this.FilterActiveOption.ForeColor = System.Drawing.Color.White;
            this.FilterActiveOption.Location = new System.Drawing.Point(10, 16);
            this.FilterActiveOption.Name = "radOpCreateNew";
            this.FilterActiveOption.Size = new System.Drawing.Size(49, 17);
            this.FilterActiveOption.TabIndex = 0;
            this.FilterActiveOption.TabStop = true;
            this.FilterActiveOption.Tag = AppResources.EmbeddedStringTable.ReadString(10790);
            this.FilterActiveOption.Text = AppResources.EmbeddedStringTable.ReadString(36116);
            this.FilterActiveOption.UseVisualStyleBackColor = true;
            // 
            // SearchBox
            // 
            this.SearchBox.Enabled = false;
            this.SearchBox.Location = new System.Drawing.Point(78, 43);
            this.SearchBox.Name = "txtStrategyName";
            this.SearchBox.Size = new System.Drawing.Size(125, 20);
            this.SearchBox.TabIndex = 4;
            // 
            // BrowseButton
            // 
            this.BrowseButton.BackColor = System.Drawing.Color.White;
            this.BrowseButton.ForeColor = System.Drawing.Color.Black;
            this.BrowseButton.Location = new System.Drawing.Point(6, 41);
            this.BrowseButton.Name = "BtnSaveSignal";
            this.BrowseButton.Size = new System.Drawing.Size(64, 23);
            this.BrowseButton.TabIndex = 3;
            this.BrowseButton.Text = AppResources.EmbeddedStringTable.ReadString(35878);
            this.BrowseButton.UseVisualStyleBackColor = false;
            this.BrowseButton.Click += new System.EventHandler(this.OnSelectClick);
            // 
            // MainTabs
            // 
            this.MainTabs.Controls.Add(this.SignalTab);
            this.MainTabs.Controls.Add(this.OptionsTab);
            this.MainTabs.Controls.Add(this.ReportTab);
            this.MainTabs.Controls.Add(this.LogTab);
            this.MainTabs.Controls.Add(this.AlertTab);
            this.MainTabs.Controls.Add(this.HistoryTab);
            this.MainTabs.Dock = System.Windows.Forms.DockStyle.Fill;
            this.MainTabs.Location = new System.Drawing.Point(0, 0);
            this.MainTabs.Name = "TabsAll";
            this.MainTabs.SelectedIndex = 0;
            this.MainTabs.Size = new System.Drawing.Size(834, 435);
            this.MainTabs.TabIndex = 0;
            // 
            // OptionsTab
            // 
            this.OptionsTab.Controls.Add(this.GridSignalReport);
            this.OptionsTab.Controls.Add(this.OptionsPanel);
            this.OptionsTab.Location = new System.Drawing.Point(4, 22);
            this.OptionsTab.Name = "TabSignalRank";
            this.OptionsTab.Size = new System.Drawing.Size(826, 409);
            this.OptionsTab.TabIndex = 2;
            this.OptionsTab.Text = "Signal Qualities";
            this.OptionsTab.UseVisualStyleBackColor = true;
            // 
            // GridSignalReport
            // 
            this.GridSignalReport.AllowUserToAddRows = false;
            this.GridSignalReport.AllowUserToDeleteRows = false;
            this.GridSignalReport.AllowUserToResizeColumns = false;
            this.GridSignalReport.AllowUserToResizeRows = false;
            this.GridSignalReport.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.ColumnHeader;
            this.GridSignalReport.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.GridSignalReport.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.DetailOpenColumn,
            this.DetailCloseColumn,
            this.DetailHighColumn,
            this.DetailLowColumn,
            this.DetailVolumeColumn,
            this.DetailSpreadColumn,
            this.DetailMarginColumn,
            this.DetailLeverageColumn,
            this.DetailDurationColumn,
            this.DetailStartColumn,
            this.DetailEndColumn,
            this.DetailStatusColumn,
            this.DetailNoteColumn,
            this.DetailTagColumn,
            this.DetailRankColumn,
            this.DetailWeightColumn,
            this.DetailScoreColumn,
            this.DetailSourceColumn,
            this.DetailOwnerColumn,
            this.DetailSeqColumn,
            this.priceColumn,
            this.DetailKeyColumn,
            this.DetailLabelColumn,
            this.DetailCodeColumn,
            this.DetailKindColumn,
            this.DetailTypeColumn,
            this.DetailFlagColumn,
            this.DetailMemoColumn,
            this.nameColumn,
            this.DetailUpdatedColumn});
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.Color.Black;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.Color.White;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.GridSignalReport.DefaultCellStyle = dataGridViewCellStyle3;
            this.GridSignalReport.Dock = System.Windows.Forms.DockStyle.Fill;
            this.GridSignalReport.Location = new System.Drawing.Point(0, 83);
            this.GridSignalReport.Name = "GridSignalReport";
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle4.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle4.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle4.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.GridSignalReport.RowHeadersDefaultCellStyle = dataGridViewCellStyle4;
            this.GridSignalReport.RowHeadersVisible = false;
            this.GridSignalReport.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.GridSignalReport.Size = new System.Drawing.Size(826, 326);
            this.GridSignalReport.TabIndex = 1;
            this.GridSignalReport.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.HandleGridDataError);
            // 
            // DetailOpenColumn
            // 
            this.DetailOpenColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
            this.DetailOpenColumn.HeaderText = AppResources.EmbeddedStringTable.ReadString(17592);
            this.DetailOpenColumn.Name = "Group_Name_Opt";
            this.DetailOpenColumn.ReadOnly = true;
            this.DetailOpenColumn.Visible = false;
            // 
            // DetailCloseColumn
            // 
            this.DetailCloseColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
            this.DetailCloseColumn.HeaderText = "Signal Name";
            this.DetailCloseColumn.Name = "Signal_Name_Opt";
            this.DetailCloseColumn.ReadOnly = true;
            this.DetailCloseColumn.Width = 81;
            // 
            // DetailHighColumn
            // 
            this.DetailHighColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
            this.DetailHighColumn.HeaderText = AppResources.EmbeddedStringTable.ReadString(33789);
            this.DetailHighColumn.Name = "Wins_Opt";
            this.DetailHighColumn.ReadOnly = true;
            this.DetailHighColumn.Width = 84;
            // 
            // DetailLowColumn
            // 
            this.DetailLowColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.DetailLowColumn.DefaultCellStyle = dataGridViewCellStyle5;
            this.DetailLowColumn.FillWeight = 48.73097F;
            this.DetailLowColumn.HeaderText = "Lose";
            this.DetailLowColumn.Name = "Loses_Opt";
            this.DetailLowColumn.ReadOnly = true;
            this.DetailLowColumn.Visible = false;
            // 
            // DetailVolumeColumn
            // 
            this.DetailVolumeColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this.DetailVolumeColumn.DefaultCellStyle = dataGridViewCellStyle6;
            this.DetailVolumeColumn.FillWeight = 106.0946F;
            this.DetailVolumeColumn.HeaderText = "#Trd";
            this.DetailVolumeColumn.Name = "TtlTrades_Opt";
            this.DetailVolumeColumn.ReadOnly = true;
            this.DetailVolumeColumn.Width = 84;
            // 
            // DetailSpreadColumn
            // 
            this.DetailSpreadColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
            dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.DetailSpreadColumn.DefaultCellStyle = dataGridViewCellStyle7;
            this.DetailSpreadColumn.FillWeight = 106.0946F;
            this.DetailSpreadColumn.HeaderText = AppResources.EmbeddedStringTable.ReadString(17043);
            this.DetailSpreadColumn.Name = "Percent_Opt";
            this.DetailSpreadColumn.ReadOnly = true;
            this.DetailSpreadColumn.Visible = false;
            // 
            // DetailMarginColumn
            // 
            this.DetailMarginColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
            dataGridViewCellStyle8.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this.DetailMarginColumn.DefaultCellStyle = dataGridViewCellStyle8;
            this.DetailMarginColumn.FillWeight = 125.4626F;
            this.DetailMarginColumn.HeaderText = "Profit";
            this.DetailMarginColumn.Name = "Profit_Opt";
            this.DetailMarginColumn.ReadOnly = true;
            this.DetailMarginColumn.Width = 79;
            // 
            // DetailLeverageColumn
            // 
            this.DetailLeverageColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
            dataGridViewCellStyle9.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle9.Format = "C2";
            dataGridViewCellStyle9.NullValue = null;
            this.DetailLeverageColumn.DefaultCellStyle = dataGridViewCellStyle9;
            this.DetailLeverageColumn.FillWeight = 106.0946F;
            this.DetailLeverageColumn.HeaderText = "H-Shrs";
            this.DetailLeverageColumn.Name = "Longs_Opt";
            this.DetailLeverageColumn.ReadOnly = true;
            this.DetailLeverageColumn.Width = 79;
            // 
            // DetailDurationColumn
            // 
            this.DetailDurationColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
            dataGridViewCellStyle10.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this.DetailDurationColumn.DefaultCellStyle = dataGridViewCellStyle10;
            this.DetailDurationColumn.FillWeight = 127.6511F;
            this.DetailDurationColumn.HeaderText = "↑Winners";
            this.DetailDurationColumn.Name = "LongWins_Opt";
            this.DetailDurationColumn.ReadOnly = true;
            this.DetailDurationColumn.Width = 72;
            // 
            // DetailStartColumn
            // 
            this.DetailStartColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
            dataGridViewCellStyle11.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle11.Format = "C2";
            dataGridViewCellStyle11.NullValue = null;
            this.DetailStartColumn.DefaultCellStyle = dataGridViewCellStyle11;
            this.DetailStartColumn.FillWeight = 106.0946F;
            this.DetailStartColumn.HeaderText = "%↑";
            this.DetailStartColumn.Name = "longPercent_Opt";
            this.DetailStartColumn.ReadOnly = true;
            this.DetailStartColumn.Visible = false;
            // 
            // DetailEndColumn
            // 
            this.DetailEndColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
            dataGridViewCellStyle12.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this.DetailEndColumn.DefaultCellStyle = dataGridViewCellStyle12;
            this.DetailEndColumn.FillWeight = 106.0946F;
            this.DetailEndColumn.HeaderText = "↑Prof";
            this.DetailEndColumn.Name = "LongProfit_Opt";
            this.DetailEndColumn.ReadOnly = true;
            this.DetailEndColumn.Width = 69;
            // 
            // DetailStatusColumn
            // 
            this.DetailStatusColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
            dataGridViewCellStyle13.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle13.Format = "C2";
            dataGridViewCellStyle13.NullValue = null;
            this.DetailStatusColumn.DefaultCellStyle = dataGridViewCellStyle13;
            this.DetailStatusColumn.FillWeight = 106.0946F;
            this.DetailStatusColumn.HeaderText = "L-Shrs";
            this.DetailStatusColumn.Name = "Shorts_Opt";
            this.DetailStatusColumn.ReadOnly = true;
            this.DetailStatusColumn.Visible = false;
            // 
            // DetailNoteColumn
            // 
            this.DetailNoteColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
            dataGridViewCellStyle14.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle14.Format = "C2";
            dataGridViewCellStyle14.NullValue = null;
            this.DetailNoteColumn.DefaultCellStyle = dataGridViewCellStyle14;
            this.DetailNoteColumn.FillWeight = 106.0946F;
            this.DetailNoteColumn.HeaderText = "↓Winner";
            this.DetailNoteColumn.Name = "shortWins_Opt";
            this.DetailNoteColumn.ReadOnly = true;
            this.DetailNoteColumn.Visible = false;
            // 
            // DetailTagColumn
            // 
            this.DetailTagColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
            dataGridViewCellStyle15.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle15.Format = "C2";
            dataGridViewCellStyle15.NullValue = null;
            this.DetailTagColumn.DefaultCellStyle = dataGridViewCellStyle15;
            this.DetailTagColumn.FillWeight = 106.0946F;
            this.DetailTagColumn.HeaderText = "%↓";
            this.DetailTagColumn.Name = "shortPercent_Opt";
            this.DetailTagColumn.ReadOnly = true;
            this.DetailTagColumn.Visible = false;
            // 
            // DetailRankColumn
            // 
            this.DetailRankColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
            dataGridViewCellStyle16.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.DetailRankColumn.DefaultCellStyle = dataGridViewCellStyle16;
            this.DetailRankColumn.FillWeight = 49.39854F;
            this.DetailRankColumn.HeaderText = "↓Prof";
            this.DetailRankColumn.Name = "shortProfit_Opt";
            this.DetailRankColumn.Visible = false;
            // 
            // DetailWeightColumn
            // 
            this.DetailWeightColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
            dataGridViewCellStyle17.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle17.Format = "C2";
            dataGridViewCellStyle17.NullValue = null;
            this.DetailWeightColumn.DefaultCellStyle = dataGridViewCellStyle17;
            this.DetailWeightColumn.HeaderText = "UpVal";
            this.DetailWeightColumn.Name = "LongHighShares_Opt";
            this.DetailWeightColumn.ReadOnly = true;
            this.DetailWeightColumn.Visible = false;
            // 
            // DetailScoreColumn
            // 
            this.DetailScoreColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
            dataGridViewCellStyle18.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle18.Format = "C2";
            dataGridViewCellStyle18.NullValue = null;
            this.DetailScoreColumn.DefaultCellStyle = dataGridViewCellStyle18;
            this.DetailScoreColumn.HeaderText = "Entropy";
            this.DetailScoreColumn.Name = "ShortLowShares_Opt";
            this.DetailScoreColumn.ReadOnly = true;
            this.DetailScoreColumn.Visible = false;
            // 
            // DetailSourceColumn
            // 
            this.DetailSourceColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
            dataGridViewCellStyle19.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle19.Format = "C2";
            dataGridViewCellStyle19.NullValue = null;
            this.DetailSourceColumn.DefaultCellStyle = dataGridViewCellStyle19;
            this.DetailSourceColumn.HeaderText = AppResources.EmbeddedStringTable.ReadString(36764);
            this.DetailSourceColumn.Name = AppResources.EmbeddedStringTable.ReadString(36781);
            this.DetailSourceColumn.ReadOnly = true;
            this.DetailSourceColumn.Visible = false;
            // 
            // DetailOwnerColumn
            // 
            this.DetailOwnerColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
            dataGridViewCellStyle20.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle20.Format = "C2";
            dataGridViewCellStyle20.NullValue = null;
            this.DetailOwnerColumn.DefaultCellStyle = dataGridViewCellStyle20;
            this.DetailOwnerColumn.HeaderText = AppResources.EmbeddedStringTable.ReadString(36802);
            this.DetailOwnerColumn.Name = AppResources.EmbeddedStringTable.ReadString(36825);
            this.DetailOwnerColumn.ReadOnly = true;
            this.DetailOwnerColumn.Visible = false;
            // 
            // DetailSeqColumn
            // 
            this.DetailSeqColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
            dataGridViewCellStyle21.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle21.NullValue = null;
            this.DetailSeqColumn.DefaultCellStyle = dataGridViewCellStyle21;
            this.DetailSeqColumn.HeaderText = AppResources.EmbeddedStringTable.ReadString(33929);
            this.DetailSeqColumn.Name = "ISActiveove_Opt";
            this.DetailSeqColumn.ReadOnly = true;
            this.DetailSeqColumn.Width = 71;
            // 
            // priceColumn
            // 
            this.priceColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
            this.priceColumn.HeaderText = AppResources.EmbeddedStringTable.ReadString(33912);
            this.priceColumn.Name = AppResources.EmbeddedStringTable.ReadString(33912);
            this.priceColumn.ReadOnly = true;
            this.priceColumn.Width = 76;
            // 
            // DetailKeyColumn
            // 
            this.DetailKeyColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
            this.DetailKeyColumn.HeaderText = "QualRank";
            this.DetailKeyColumn.Name = "StratQual_Opt";
            this.DetailKeyColumn.ReadOnly = true;
            this.DetailKeyColumn.Width = 77;
            // 
            // DetailLabelColumn
            // 
            this.DetailLabelColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
            dataGridViewCellStyle22.Format = "C2";
            this.DetailLabelColumn.DefaultCellStyle = dataGridViewCellStyle22;
            this.DetailLabelColumn.HeaderText = AppResources.EmbeddedStringTable.ReadString(36911);
            this.DetailLabelColumn.Name = AppResources.EmbeddedStringTable.ReadString(36911);
            this.DetailLabelColumn.ReadOnly = true;
            this.DetailLabelColumn.Width = 55;
            // 
            // DetailCodeColumn
            // 
            this.DetailCodeColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
            this.DetailCodeColumn.HeaderText = AppResources.EmbeddedStringTable.ReadString(36918);
            this.DetailCodeColumn.Name = AppResources.EmbeddedStringTable.ReadString(36918);
            this.DetailCodeColumn.ReadOnly = true;
            this.DetailCodeColumn.Width = 81;
            // 
            // DetailKindColumn
            // 
            this.DetailKindColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
            this.DetailKindColumn.HeaderText = AppResources.EmbeddedStringTable.ReadString(36937);
            this.DetailKindColumn.Name = AppResources.EmbeddedStringTable.ReadString(36937);
            this.DetailKindColumn.ReadOnly = true;
            this.DetailKindColumn.Visible = false;
            // 
            // DetailTypeColumn
            // 
            this.DetailTypeColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
            this.DetailTypeColumn.HeaderText = AppResources.EmbeddedStringTable.ReadString(36958);
            this.DetailTypeColumn.Name = AppResources.EmbeddedStringTable.ReadString(36975);
            this.DetailTypeColumn.ReadOnly = true;
            this.DetailTypeColumn.Visible = false;
            // 
            // DetailFlagColumn
            // 
            this.DetailFlagColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
            this.DetailFlagColumn.HeaderText = AppResources.EmbeddedStringTable.ReadString(18828);
            this.DetailFlagColumn.Name = AppResources.EmbeddedStringTable.ReadString(36988);
            this.DetailFlagColumn.Width = 39;
            // 
            // DetailMemoColumn
            // 
            this.DetailMemoColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
            this.DetailMemoColumn.HeaderText = AppResources.EmbeddedStringTable.ReadString(37009);
            this.DetailMemoColumn.Name = AppResources.EmbeddedStringTable.ReadString(37026);
            this.DetailMemoColumn.ReadOnly = true;
            this.DetailMemoColumn.Visible = false;
            // 
            // nameColumn
            // 
            this.nameColumn.HeaderText = AppResources.EmbeddedStringTable.ReadString(37049);
            this.nameColumn.Name = AppResources.EmbeddedStringTable.ReadString(37049);
            this.nameColumn.Visible = false;
            this.nameColumn.Width = 74;
            // 
            // DetailUpdatedColumn
            // 
            this.DetailUpdatedColumn.HeaderText = AppResources.EmbeddedStringTable.ReadString(37068);
            this.DetailUpdatedColumn.Name = AppResources.EmbeddedStringTable.ReadString(37068);
            this.DetailUpdatedColumn.Visible = false;
            this.DetailUpdatedColumn.Width = 84;
            // 
            // OptionsPanel
            // 
            this.OptionsPanel.Controls.Add(this.HistoryRangeGroup);
            this.OptionsPanel.Controls.Add(this.ScanFilterGroup);
            this.OptionsPanel.Controls.Add(this.AutoRefreshCheck);
            this.OptionsPanel.Controls.Add(this.ScanSettingsGroup);
            this.OptionsPanel.Controls.Add(this.DateRangeGroup);
            this.OptionsPanel.Controls.Add(this.AlertRangeGroup);
            this.OptionsPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.OptionsPanel.ForeColor = System.Drawing.Color.DarkGreen;
            this.OptionsPanel.Location = new System.Drawing.Point(0, 0);
            this.OptionsPanel.Name = "pnl";
            this.OptionsPanel.Size = new System.Drawing.Size(826, 83);
            this.OptionsPanel.TabIndex = 0;
            // 
            // HistoryRangeGroup
            // 
            this.HistoryRangeGroup.Controls.Add(this.HistoryStatusLabel);
            this.HistoryRangeGroup.Controls.Add(this.HistoryRefreshButton);
            this.HistoryRangeGroup.ForeColor = System.Drawing.Color.White;
            this.HistoryRangeGroup.Location = new System.Drawing.Point(636, 3);
            this.HistoryRangeGroup.Name = "panel29";
            this.HistoryRangeGroup.Size = new System.Drawing.Size(184, 74);
            this.HistoryRangeGroup.TabIndex = 56;
            this.HistoryRangeGroup.TabStop = false;
            this.HistoryRangeGroup.Text = "Trend Gain";
            // 
            // HistoryStatusLabel
            // 
            this.HistoryStatusLabel.AutoSize = true;
            this.HistoryStatusLabel.ForeColor = System.Drawing.Color.White;
            this.HistoryStatusLabel.Location = new System.Drawing.Point(12, 18);
            this.HistoryStatusLabel.Name = "Label38";
            this.HistoryStatusLabel.Size = new System.Drawing.Size(107, 13);
            this.HistoryStatusLabel.TabIndex = 53;
            this.HistoryStatusLabel.Text = "Apex:(+Tp, -Sl, Win)";
            // 
            // HistoryRefreshButton
            // 
            this.HistoryRefreshButton.ForeColor = System.Drawing.Color.White;
            this.HistoryRefreshButton.Location = new System.Drawing.Point(49, 40);
            this.HistoryRefreshButton.Name = "btnVerifyBinaryEdge";
            this.HistoryRefreshButton.Size = new System.Drawing.Size(87, 23);
            this.HistoryRefreshButton.TabIndex = 51;
            this.HistoryRefreshButton.Text = "Calc Peak";
            this.HistoryRefreshButton.UseVisualStyleBackColor = true;
            this.HistoryRefreshButton.Click += new System.EventHandler(this.SendStopSignal);
            // 
            // ScanFilterGroup
            // 
            this.ScanFilterGroup.Controls.Add(this.ShowHiddenCheck);
            this.ScanFilterGroup.Controls.Add(this.StopScanButton);
            this.ScanFilterGroup.ForeColor = System.Drawing.Color.White;
            this.ScanFilterGroup.Location = new System.Drawing.Point(461, 3);
            this.ScanFilterGroup.Name = "eWeightGroup";
            this.ScanFilterGroup.Size = new System.Drawing.Size(169, 72);
            this.ScanFilterGroup.TabIndex = 55;
            this.ScanFilterGroup.TabStop = false;
            this.ScanFilterGroup.Text = "Entropy Weight";
            // 
            // ShowHiddenCheck
            // 
            this.ShowHiddenCheck.AutoSize = true;
            this.ShowHiddenCheck.Checked = true;
            this.ShowHiddenCheck.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ShowHiddenCheck.ForeColor = System.Drawing.Color.White;
            this.ShowHiddenCheck.Location = new System.Drawing.Point(15, 31);
            this.ShowHiddenCheck.Name = "rdo20BarEwght";
            this.ShowHiddenCheck.Size = new System.Drawing.Size(134, 17);
            this.ShowHiddenCheck.TabIndex = 53;
            this.ShowHiddenCheck.Text = "20 Hr Away signal Wght";
            this.ShowHiddenCheck.UseVisualStyleBackColor = true;
            // 
            // StopScanButton
            // 
            this.StopScanButton.ForeColor = System.Drawing.Color.White;
            this.StopScanButton.Location = new System.Drawing.Point(34, 27);
            this.StopScanButton.Name = "rdo10BarEwght";
            this.StopScanButton.Size = new System.Drawing.Size(101, 23);
            this.StopScanButton.TabIndex = 49;
            this.StopScanButton.Text = "10 HrAway Wght";
            this.StopScanButton.UseVisualStyleBackColor = true;
            this.StopScanButton.Visible = false;
            this.StopScanButton.Click += new System.EventHandler(this.ProcessPendingItems);
            // 
            // AutoRefreshCheck
            // 
            this.AutoRefreshCheck.AutoSize = true;
            this.AutoRefreshCheck.ForeColor = System.Drawing.Color.White;
            this.AutoRefreshCheck.Location = new System.Drawing.Point(235, 46);
            this.AutoRefreshCheck.Name = "rdo2DayAwaySignalWght";
            this.AutoRefreshCheck.Size = new System.Drawing.Size(105, 17);
            this.AutoRefreshCheck.TabIndex = 47;
            this.AutoRefreshCheck.Text = "2Day Away Sgnl";
            this.AutoRefreshCheck.UseVisualStyleBackColor = true;
            this.AutoRefreshCheck.CheckedChanged += new System.EventHandler(this.ExportButtonClick);
            // 
            // ScanSettingsGroup
            // 
            this.ScanSettingsGroup.Controls.Add(this.AlertTitleLabel);
            this.ScanSettingsGroup.Controls.Add(this.ResetButton);
            this.ScanSettingsGroup.Controls.Add(this.ApplyButton);
            this.ScanSettingsGroup.Controls.Add(this.PrintButton);
            this.ScanSettingsGroup.ForeColor = System.Drawing.Color.White;
            this.ScanSettingsGroup.Location = new System.Drawing.Point(229, 3);
            this.ScanSettingsGroup.Name = "group20";
            this.ScanSettingsGroup.Size = new System.Drawing.Size(225, 72);
            this.ScanSettingsGroup.TabIndex = 54;
            this.ScanSettingsGroup.TabStop = false;
            this.ScanSettingsGroup.Text = "Filters Active Signal";
            // 
            // AlertTitleLabel
            // 
            this.AlertTitleLabel.AutoSize = true;
            this.AlertTitleLabel.ForeColor = System.Drawing.Color.White;
            this.AlertTitleLabel.Location = new System.Drawing.Point(8, 21);
            this.AlertTitleLabel.Name = "chkNeg8ADetector";
            this.AlertTitleLabel.Size = new System.Drawing.Size(87, 13);
            this.AlertTitleLabel.TabIndex = 52;
            this.AlertTitleLabel.Text = "Filters Negation";
            // 
            // ResetButton
            // 
            this.ResetButton.ForeColor = System.Drawing.Color.White;
            this.ResetButton.Location = new System.Drawing.Point(159, 12);
            this.ResetButton.Name = "btn8ADeektev2";
            this.ResetButton.Size = new System.Drawing.Size(57, 23);
            this.ResetButton.TabIndex = 50;
            this.ResetButton.Text = "Load";
            this.ResetButton.UseVisualStyleBackColor = true;
            this.ResetButton.Visible = false;
            this.ResetButton.Click += new System.EventHandler(this.WriteLogFile);
            // 
            // ApplyButton
            // 
            this.ApplyButton.ForeColor = System.Drawing.Color.White;
            this.ApplyButton.Location = new System.Drawing.Point(164, 40);
            this.ApplyButton.Name = "chkOnlyActive";
            this.ApplyButton.Size = new System.Drawing.Size(52, 23);
            this.ApplyButton.TabIndex = 2;
            this.ApplyButton.Text = "Only";
            this.ApplyButton.UseVisualStyleBackColor = true;
            this.ApplyButton.Click += new System.EventHandler(this.ClearSignalReport);
            // 
            // PrintButton
            // 
            this.PrintButton.ForeColor = System.Drawing.Color.White;
            this.PrintButton.Location = new System.Drawing.Point(111, 40);
            this.PrintButton.Name = AppResources.EmbeddedStringTable.ReadString(37654);
            this.PrintButton.Size = new System.Drawing.Size(46, 23);
            this.PrintButton.TabIndex = 48;
            this.PrintButton.Text = AppResources.EmbeddedStringTable.ReadString(37681);
            this.PrintButton.UseVisualStyleBackColor = true;
            this.PrintButton.Click += new System.EventHandler(this.ClearGridRows);
            // 
            // DateRangeGroup
            // 
            this.DateRangeGroup.Controls.Add(this.DatePicker);
            this.DateRangeGroup.Controls.Add(this.DailyOption);
            this.DateRangeGroup.Controls.Add(this.WeeklyOption);
            this.DateRangeGroup.Controls.Add(this.MonthlyOption);
            this.DateRangeGroup.Controls.Add(this.YearlyOption);
            this.DateRangeGroup.ForeColor = System.Drawing.Color.White;
            this.DateRangeGroup.Location = new System.Drawing.Point(8, 3);
            this.DateRangeGroup.Name = "group8";
            this.DateRangeGroup.Size = new System.Drawing.Size(214, 72);
            this.DateRangeGroup.TabIndex = 5;
            this.DateRangeGroup.TabStop = false;
            this.DateRangeGroup.Text = "Market Pair Select";
            // 
            // DatePicker
            // 
            this.DatePicker.Enabled = false;
            this.DatePicker.Location = new System.Drawing.Point(6, 43);
            this.DatePicker.Name = "dateFilter";
            this.DatePicker.Size = new System.Drawing.Size(200, 20);
            this.DatePicker.TabIndex = 4;
            // 
            // DailyOption
            // 
            this.DailyOption.AutoSize = true;
            this.DailyOption.ForeColor = System.Drawing.Color.White;
            this.DailyOption.Location = new System.Drawing.Point(154, 16);
            this.DailyOption.Name = "rdoOpPar";
            this.DailyOption.Size = new System.Drawing.Size(48, 17);
            this.DailyOption.TabIndex = 3;
            this.DailyOption.Tag = AppResources.EmbeddedStringTable.ReadString(16550);
            this.DailyOption.Text = "Both";
            this.DailyOption.UseVisualStyleBackColor = true;
            this.DailyOption.Click += new System.EventHandler(this.OnModeRadioChanged);
            // 
            // WeeklyOption
            // 
            this.WeeklyOption.AutoSize = true;
            this.WeeklyOption.Checked = true;
            this.WeeklyOption.ForeColor = System.Drawing.Color.White;
            this.WeeklyOption.Location = new System.Drawing.Point(48, 16);
            this.WeeklyOption.Name = "rdoLP";
            this.WeeklyOption.Size = new System.Drawing.Size(55, 17);
            this.WeeklyOption.TabIndex = 1;
            this.WeeklyOption.TabStop = true;
            this.WeeklyOption.Tag = AppResources.EmbeddedStringTable.ReadString(10677);
            this.WeeklyOption.Text = "8A&urb;";
            this.WeeklyOption.UseVisualStyleBackColor = true;
            this.WeeklyOption.Click += new System.EventHandler(this.OnModeRadioChanged);
            // 
            // MonthlyOption
            // 
            this.MonthlyOption.AutoSize = true;
            this.MonthlyOption.ForeColor = System.Drawing.Color.White;
            this.MonthlyOption.Location = new System.Drawing.Point(109, 16);
            this.MonthlyOption.Name = "rdoHP";
            this.MonthlyOption.Size = new System.Drawing.Size(39, 17);
            this.MonthlyOption.TabIndex = 2;
            this.MonthlyOption.Tag = "20%";
            this.MonthlyOption.Text = "Fx";
            this.MonthlyOption.UseVisualStyleBackColor = true;
            this.MonthlyOption.Click += new System.EventHandler(this.OnModeRadioChanged);
            // 
            // YearlyOption
            // 
            this.YearlyOption.AutoSize = true;
            this.YearlyOption.ForeColor = System.Drawing.Color.White;
            this.YearlyOption.Location = new System.Drawing.Point(6, 16);
            this.YearlyOption.Name = "radCloseAbove8ASPy";
            this.YearlyOption.Size = new System.Drawing.Size(36, 17);
            this.YearlyOption.TabIndex = 0;
            this.YearlyOption.Tag = AppResources.EmbeddedStringTable.ReadString(10790);
            this.YearlyOption.Text = "All";
            this.YearlyOption.UseVisualStyleBackColor = true;
            this.YearlyOption.Click += new System.EventHandler(this.OnModeRadioChanged);
            // 
            // AlertRangeGroup
            // 
            this.AlertRangeGroup.Controls.Add(this.AlertDailyOption);
            this.AlertRangeGroup.Controls.Add(this.AlertWeeklyOption);
            this.AlertRangeGroup.Controls.Add(this.AlertTypeBox);
            this.AlertRangeGroup.Controls.Add(this.AlertMonthlyOption);
            this.AlertRangeGroup.ForeColor = System.Drawing.Color.White;
            this.AlertRangeGroup.Location = new System.Drawing.Point(8, 3);
            this.AlertRangeGroup.Name = "groupFilterSelect";
            this.AlertRangeGroup.Size = new System.Drawing.Size(176, 72);
            this.AlertRangeGroup.TabIndex = 3;
            this.AlertRangeGroup.TabStop = false;
            this.AlertRangeGroup.Text = AppResources.EmbeddedStringTable.ReadString(30747);
            this.AlertRangeGroup.Visible = false;
            // 
            // AlertDailyOption
            // 
            this.AlertDailyOption.AutoSize = true;
            this.AlertDailyOption.Checked = true;
            this.AlertDailyOption.ForeColor = System.Drawing.Color.White;
            this.AlertDailyOption.Location = new System.Drawing.Point(6, 16);
            this.AlertDailyOption.Name = "radCloseRank";
            this.AlertDailyOption.Size = new System.Drawing.Size(36, 17);
            this.AlertDailyOption.TabIndex = 3;
            this.AlertDailyOption.TabStop = true;
            this.AlertDailyOption.Tag = AppResources.EmbeddedStringTable.ReadString(16550);
            this.AlertDailyOption.Text = "All";
            this.AlertDailyOption.UseVisualStyleBackColor = true;
            this.AlertDailyOption.Click += new System.EventHandler(this.OnFilterRadioChanged);
            // 
            // AlertWeeklyOption
            // 
            this.AlertWeeklyOption.AutoSize = true;
            this.AlertWeeklyOption.ForeColor = System.Drawing.Color.White;
            this.AlertWeeklyOption.Location = new System.Drawing.Point(111, 16);
            this.AlertWeeklyOption.Name = "radRunLog";
            this.AlertWeeklyOption.Size = new System.Drawing.Size(54, 17);
            this.AlertWeeklyOption.TabIndex = 1;
            this.AlertWeeklyOption.Tag = AppResources.EmbeddedStringTable.ReadString(10677);
            this.AlertWeeklyOption.Text = AppResources.EmbeddedStringTable.ReadString(36070);
            this.AlertWeeklyOption.UseVisualStyleBackColor = true;
            this.AlertWeeklyOption.Click += new System.EventHandler(this.OnFilterRadioChanged);
            // 
            // AlertTypeBox
            // 
            this.AlertTypeBox.Enabled = false;
            this.AlertTypeBox.Location = new System.Drawing.Point(6, 43);
            this.AlertTypeBox.Name = "CBrankTimeline";
            this.AlertTypeBox.Size = new System.Drawing.Size(159, 21);
            this.AlertTypeBox.TabIndex = 4;
            // 
            // AlertMonthlyOption
            // 
            this.AlertMonthlyOption.AutoSize = true;
            this.AlertMonthlyOption.ForeColor = System.Drawing.Color.White;
            this.AlertMonthlyOption.Location = new System.Drawing.Point(55, 16);
            this.AlertMonthlyOption.Name = "rdo1B";
            this.AlertMonthlyOption.Size = new System.Drawing.Size(49, 17);
            this.AlertMonthlyOption.TabIndex = 0;
            this.AlertMonthlyOption.Tag = AppResources.EmbeddedStringTable.ReadString(10790);
            this.AlertMonthlyOption.Text = AppResources.EmbeddedStringTable.ReadString(36116);
            this.AlertMonthlyOption.UseVisualStyleBackColor = true;
            this.AlertMonthlyOption.Click += new System.EventHandler(this.OnFilterRadioChanged);
            // 
            // ReportTab
            // 
            this.ReportTab.Controls.Add(this.ReportFilterGroup);
            this.ReportTab.Location = new System.Drawing.Point(4, 22);
            this.ReportTab.Name = AppResources.EmbeddedStringTable.ReadString(20095);
            this.ReportTab.Size = new System.Drawing.Size(826, 409);
            this.ReportTab.TabIndex = 3;
            this.ReportTab.Text = AppResources.EmbeddedStringTable.ReadString(37895);
            this.ReportTab.UseVisualStyleBackColor = true;
            // 
            // ReportFilterGroup
            // 
            this.ReportFilterGroup.Controls.Add(this.ChartGroup);
            this.ReportFilterGroup.Controls.Add(this.ReportOptionsGroup);
            this.ReportFilterGroup.Controls.Add(this.ReportSummaryGroup);
            this.ReportFilterGroup.ForeColor = System.Drawing.Color.White;
            this.ReportFilterGroup.Location = new System.Drawing.Point(8, 3);
            this.ReportFilterGroup.Name = AppResources.EmbeddedStringTable.ReadString(37932);
            this.ReportFilterGroup.Size = new System.Drawing.Size(231, 269);
            this.ReportFilterGroup.TabIndex = 49;
            this.ReportFilterGroup.TabStop = false;
            this.ReportFilterGroup.Text = AppResources.EmbeddedStringTable.ReadString(37947);
            // 
            // ChartGroup
            // 
            this.ChartGroup.Controls.Add(this.ChartNoneOption);
            this.ChartGroup.Controls.Add(this.ChartLineOption);
            this.ChartGroup.Controls.Add(this.ChartBarOption);
            this.ChartGroup.Controls.Add(this.ChartCandleOption);
            this.ChartGroup.Location = new System.Drawing.Point(13, 19);
            this.ChartGroup.Name = AppResources.EmbeddedStringTable.ReadString(37986);
            this.ChartGroup.Size = new System.Drawing.Size(197, 66);
            this.ChartGroup.TabIndex = 50;
            this.ChartGroup.TabStop = false;
            this.ChartGroup.Text = AppResources.EmbeddedStringTable.ReadString(38009);
            // 
            // ChartNoneOption
            // 
            this.ChartNoneOption.AutoSize = true;
            this.ChartNoneOption.Location = new System.Drawing.Point(105, 42);
            this.ChartNoneOption.Name = AppResources.EmbeddedStringTable.ReadString(38052);
            this.ChartNoneOption.Size = new System.Drawing.Size(36, 17);
            this.ChartNoneOption.TabIndex = 3;
            this.ChartNoneOption.TabStop = true;
            this.ChartNoneOption.Text = "All";
            this.ChartNoneOption.UseVisualStyleBackColor = true;
            // 
            // ChartLineOption
            // 
            this.ChartLineOption.AutoSize = true;
            this.ChartLineOption.Location = new System.Drawing.Point(6, 19);
            this.ChartLineOption.Name = AppResources.EmbeddedStringTable.ReadString(38067);
            this.ChartLineOption.Size = new System.Drawing.Size(70, 17);
            this.ChartLineOption.TabIndex = 0;
            this.ChartLineOption.TabStop = true;
            this.ChartLineOption.Text = AppResources.EmbeddedStringTable.ReadString(38082);
            this.ChartLineOption.UseVisualStyleBackColor = true;
            // 
            // ChartBarOption
            // 
            this.ChartBarOption.AutoSize = true;
            this.ChartBarOption.Location = new System.Drawing.Point(6, 42);
            this.ChartBarOption.Name = AppResources.EmbeddedStringTable.ReadString(38103);
            this.ChartBarOption.Size = new System.Drawing.Size(54, 17);
            this.ChartBarOption.TabIndex = 1;
            this.ChartBarOption.TabStop = true;
            this.ChartBarOption.Text = AppResources.EmbeddedStringTable.ReadString(2194);
            this.ChartBarOption.UseVisualStyleBackColor = true;
            // 
            // ChartCandleOption
            // 
            this.ChartCandleOption.AutoSize = true;
            this.ChartCandleOption.Location = new System.Drawing.Point(105, 19);
            this.ChartCandleOption.Name = AppResources.EmbeddedStringTable.ReadString(38120);
            this.ChartCandleOption.Size = new System.Drawing.Size(63, 17);
            this.ChartCandleOption.TabIndex = 2;
            this.ChartCandleOption.TabStop = true;
            this.ChartCandleOption.Text = AppResources.EmbeddedStringTable.ReadString(21427);
            this.ChartCandleOption.UseVisualStyleBackColor = true;
            // 
            // ReportOptionsGroup
            // 
            this.ReportOptionsGroup.Controls.Add(this.SaveReportButton);
            this.ReportOptionsGroup.Controls.Add(this.ReportNameBox);
            this.ReportOptionsGroup.Location = new System.Drawing.Point(13, 91);
            this.ReportOptionsGroup.Name = AppResources.EmbeddedStringTable.ReadString(38139);
            this.ReportOptionsGroup.Size = new System.Drawing.Size(200, 156);
            this.ReportOptionsGroup.TabIndex = 50;
            this.ReportOptionsGroup.TabStop = false;
            this.ReportOptionsGroup.Text = AppResources.EmbeddedStringTable.ReadString(38158);
            // 
            // SaveReportButton
            // 
            this.SaveReportButton.Location = new System.Drawing.Point(65, 123);
            this.SaveReportButton.Name = AppResources.EmbeddedStringTable.ReadString(14998);
            this.SaveReportButton.Size = new System.Drawing.Size(55, 23);
            this.SaveReportButton.TabIndex = 46;
            this.SaveReportButton.Text = AppResources.EmbeddedStringTable.ReadString(15027);
            this.SaveReportButton.UseVisualStyleBackColor = true;
            this.SaveReportButton.Click += new System.EventHandler(this.OnSaveClick);
            // 
            // ReportNameBox
            // 
            this.ReportNameBox.Location = new System.Drawing.Point(9, 29);
            this.ReportNameBox.Multiline = true;
            this.ReportNameBox.Name = AppResources.EmbeddedStringTable.ReadString(15042);
            this.ReportNameBox.Size = new System.Drawing.Size(179, 85);
            this.ReportNameBox.TabIndex = 6;
            // 
            // ReportSummaryGroup
            // 
            this.ReportSummaryGroup.Controls.Add(this.ChartSymbolBox);
            this.ReportSummaryGroup.Controls.Add(this.ReportStatusLabel);
            this.ReportSummaryGroup.Location = new System.Drawing.Point(13, 19);
            this.ReportSummaryGroup.Name = AppResources.EmbeddedStringTable.ReadString(22332);
            this.ReportSummaryGroup.Size = new System.Drawing.Size(197, 53);
            this.ReportSummaryGroup.TabIndex = 50;
            this.ReportSummaryGroup.TabStop = false;
            this.ReportSummaryGroup.Text = AppResources.EmbeddedStringTable.ReadString(15084);
            // 
            // ChartSymbolBox
            // 
            this.ChartSymbolBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ChartSymbolBox.FormattingEnabled = true;
            this.ChartSymbolBox.Items.AddRange(new object[] {
            "SPX (^GSPC)",
            "Gold (CMDTAST.US)",
            "U.S. Dollar Index (DX-Y.NYB)",
            "Stability (TMF'121)"});
            this.ChartSymbolBox.Location = new System.Drawing.Point(72, 19);
            this.ChartSymbolBox.Name = "cboSecondPair";
            this.ChartSymbolBox.Size = new System.Drawing.Size(112, 21);
            this.ChartSymbolBox.TabIndex = 51;
            // 
            // ReportStatusLabel
            // 
            this.ReportStatusLabel.AutoSize = true;
            this.ReportStatusLabel.Location = new System.Drawing.Point(6, 22);
            this.ReportStatusLabel.Name = AppResources.EmbeddedStringTable.ReadString(63);
            this.ReportStatusLabel.Size = new System.Drawing.Size(60, 13);
            this.ReportStatusLabel.TabIndex = 50;
            this.ReportStatusLabel.Text = AppResources.EmbeddedStringTable.ReadString(38263);
            // 
            // LogTab
            // 
            this.LogTab.Controls.Add(this.LogPanel);
            this.LogTab.Location = new System.Drawing.Point(4, 22);
            this.LogTab.Name = "TabDataManager";
            this.LogTab.Size = new System.Drawing.Size(826, 409);
            this.LogTab.TabIndex = 4;
            this.LogTab.Text = "Data Filter";
            this.LogTab.UseVisualStyleBackColor = true;
            // 
            // LogPanel
            // 
            this.LogPanel.Controls.Add(this.ParamGrid);
            this.LogPanel.Controls.Add(this.LogToolbarPanel);
            this.LogPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LogPanel.Location = new System.Drawing.Point(0, 0);
            this.LogPanel.Name = "panelTabBuildFiles";
            this.LogPanel.Size = new System.Drawing.Size(826, 409);
            this.LogPanel.TabIndex = 1;
            // 
            // ParamGrid
            // 
            this.ParamGrid.AllowUserToAddRows = false;
            this.ParamGrid.AllowUserToResizeRows = false;
            this.ParamGrid.ColumnHeadersHeight = 25;
            this.ParamGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.HistoryDateColumn,
            this.HistoryTimeColumn,
            this.HistoryCodeColumn,
            this.HistoryValueColumn,
            this.HistoryProgressColumn,
            this.HistoryActionColumn});
            this.ParamGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ParamGrid.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnKeystroke;
            this.ParamGrid.Location = new System.Drawing.Point(0, 59);
            this.ParamGrid.Name = "GridDataSources";
            this.ParamGrid.RowHeadersVisible = false;
            this.ParamGrid.Size = new System.Drawing.Size(826, 350);
            this.ParamGrid.TabIndex = 2;
            this.ParamGrid.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.CopyParamSettings);
            this.ParamGrid.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.HandleGridCellClick);
            // 
            // HistoryDateColumn
            // 
            this.HistoryDateColumn.HeaderText = "Code";
            this.HistoryDateColumn.Name = "ColumnSourceCode";
            this.HistoryDateColumn.ReadOnly = true;
            this.HistoryDateColumn.Visible = false;
            // 
            // HistoryTimeColumn
            // 
            dataGridViewCellStyle23.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this.HistoryTimeColumn.DefaultCellStyle = dataGridViewCellStyle23;
            this.HistoryTimeColumn.HeaderText = "Source";
            this.HistoryTimeColumn.Name = "ColumnSource";
            this.HistoryTimeColumn.ReadOnly = true;
            // 
            // HistoryCodeColumn
            // 
            this.HistoryCodeColumn.HeaderText = "Description";
            this.HistoryCodeColumn.Name = "ColumnDescription";
            this.HistoryCodeColumn.ReadOnly = true;
            // 
            // HistoryValueColumn
            // 
            this.HistoryValueColumn.HeaderText = "FileLocation";
            this.HistoryValueColumn.Name = "ColumnFileLocation";
            // 
            // HistoryProgressColumn
            // 
            this.HistoryProgressColumn.HeaderText = "P";
            this.HistoryProgressColumn.Name = "ColumnProgress";
            this.HistoryProgressColumn.ProgressBarColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            this.HistoryProgressColumn.ReadOnly = true;
            this.HistoryProgressColumn.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            // 
            // HistoryActionColumn
            // 
            this.HistoryActionColumn.HeaderText = "Hide";
            this.HistoryActionColumn.Name = "ColumnHide";
            this.HistoryActionColumn.ReadOnly = true;
            // 
            // LogToolbarPanel
            // 
            this.LogToolbarPanel.Controls.Add(this.HistorySelectCheck);
            this.LogToolbarPanel.Controls.Add(this.ClearLogButton);
            this.LogToolbarPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.LogToolbarPanel.Location = new System.Drawing.Point(0, 0);
            this.LogToolbarPanel.Name = AppResources.EmbeddedStringTable.ReadString(21679);
            this.LogToolbarPanel.Size = new System.Drawing.Size(826, 59);
            this.LogToolbarPanel.TabIndex = 0;
            // 
            // HistorySelectCheck
            // 
            this.HistorySelectCheck.AutoSize = true;
            this.HistorySelectCheck.Location = new System.Drawing.Point(8, 39);
            this.HistorySelectCheck.Name = AppResources.EmbeddedStringTable.ReadString(38467);
            this.HistorySelectCheck.Size = new System.Drawing.Size(39, 17);
            this.HistorySelectCheck.TabIndex = 1;
            this.HistorySelectCheck.Text = AppResources.EmbeddedStringTable.ReadString(38486);
            this.HistorySelectCheck.UseVisualStyleBackColor = true;
            this.HistorySelectCheck.Visible = false;
            // 
            // ClearLogButton
            // 
            this.ClearLogButton.Location = new System.Drawing.Point(8, 10);
            this.ClearLogButton.Name = AppResources.EmbeddedStringTable.ReadString(38491);
            this.ClearLogButton.Size = new System.Drawing.Size(75, 23);
            this.ClearLogButton.TabIndex = 0;
            this.ClearLogButton.Text = AppResources.EmbeddedStringTable.ReadString(38512);
            this.ClearLogButton.UseVisualStyleBackColor = true;
            this.ClearLogButton.Click += new System.EventHandler(this.ExportStudiesClick);
            // 
            // AlertTab
            // 
            this.AlertTab.Controls.Add(this.AlertDetailBox);
            this.AlertTab.Controls.Add(this.AlertHintLabel);
            this.AlertTab.Controls.Add(this.AlertMessageBox);
            this.AlertTab.Controls.Add(this.AlertAddButton);
            this.AlertTab.Controls.Add(this.AlertRemoveButton);
            this.AlertTab.Controls.Add(this.AlertTestButton);
            this.AlertTab.Controls.Add(this.AlertSaveButton);
            this.AlertTab.Controls.Add(this.AlertGrid);
            this.AlertTab.Controls.Add(this.AlertList);
            this.AlertTab.Controls.Add(this.AlertLabel);
            this.AlertTab.Controls.Add(this.AlertOnOption);
            this.AlertTab.Controls.Add(this.AlertOffOption);
            this.AlertTab.Controls.Add(this.AlertThresholdBox);
            this.AlertTab.Controls.Add(this.AlertSymbolBox);
            this.AlertTab.Controls.Add(this.AlertNoteBox);
            this.AlertTab.Controls.Add(this.AlertSoundCheck);
            this.AlertTab.Location = new System.Drawing.Point(4, 22);
            this.AlertTab.Name = AppResources.EmbeddedStringTable.ReadString(38527);
            this.AlertTab.Size = new System.Drawing.Size(826, 409);
            this.AlertTab.TabIndex = 6;
            this.AlertTab.Text = AppResources.EmbeddedStringTable.ReadString(38544);
            this.AlertTab.UseVisualStyleBackColor = true;
            // 
            // AlertDetailBox
            // 
            this.AlertDetailBox.Location = new System.Drawing.Point(235, 54);
            this.AlertDetailBox.Name = AppResources.EmbeddedStringTable.ReadString(38563);
            this.AlertDetailBox.Size = new System.Drawing.Size(444, 20);
            this.AlertDetailBox.TabIndex = 22;
            // 
            // AlertHintLabel
            // 
            this.AlertHintLabel.AutoSize = true;
            this.AlertHintLabel.Location = new System.Drawing.Point(158, 57);
            this.AlertHintLabel.Name = AppResources.EmbeddedStringTable.ReadString(38594);
            this.AlertHintLabel.Size = new System.Drawing.Size(67, 13);
            this.AlertHintLabel.TabIndex = 21;
            this.AlertHintLabel.Text = AppResources.EmbeddedStringTable.ReadString(38611);
            // 
            // AlertMessageBox
            // 
            this.AlertMessageBox.BackColor = System.Drawing.SystemColors.WindowText;
            this.AlertMessageBox.ForeColor = System.Drawing.Color.Black;
            this.AlertMessageBox.Location = new System.Drawing.Point(64, 347);
            this.AlertMessageBox.Multiline = true;
            this.AlertMessageBox.Name = AppResources.EmbeddedStringTable.ReadString(38632);
            this.AlertMessageBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.AlertMessageBox.Size = new System.Drawing.Size(630, 41);
            this.AlertMessageBox.TabIndex = 20;
            // 
            // AlertAddButton
            // 
            this.AlertAddButton.Location = new System.Drawing.Point(433, 317);
            this.AlertAddButton.Name = AppResources.EmbeddedStringTable.ReadString(25884);
            this.AlertAddButton.Size = new System.Drawing.Size(75, 23);
            this.AlertAddButton.TabIndex = 19;
            this.AlertAddButton.Text = AppResources.EmbeddedStringTable.ReadString(25884);
            this.AlertAddButton.UseVisualStyleBackColor = true;
            this.AlertAddButton.Click += new System.EventHandler(this.OnExportClick);
            // 
            // AlertRemoveButton
            // 
            this.AlertRemoveButton.Location = new System.Drawing.Point(352, 317);
            this.AlertRemoveButton.Name = AppResources.EmbeddedStringTable.ReadString(21757);
            this.AlertRemoveButton.Size = new System.Drawing.Size(75, 23);
            this.AlertRemoveButton.TabIndex = 18;
            this.AlertRemoveButton.Text = AppResources.EmbeddedStringTable.ReadString(21757);
            this.AlertRemoveButton.UseVisualStyleBackColor = true;
            this.AlertRemoveButton.Click += new System.EventHandler(this.OnImportClick);
            // 
            // AlertTestButton
            // 
            this.AlertTestButton.Location = new System.Drawing.Point(271, 317);
            this.AlertTestButton.Name = AppResources.EmbeddedStringTable.ReadString(1932);
            this.AlertTestButton.Size = new System.Drawing.Size(75, 23);
            this.AlertTestButton.TabIndex = 17;
            this.AlertTestButton.Text = AppResources.EmbeddedStringTable.ReadString(1932);
            this.AlertTestButton.UseVisualStyleBackColor = true;
            this.AlertTestButton.Click += new System.EventHandler(this.OnRemoveRowClick);
            // 
            // AlertSaveButton
            // 
            this.AlertSaveButton.Location = new System.Drawing.Point(190, 317);
            this.AlertSaveButton.Name = AppResources.EmbeddedStringTable.ReadString(9904);
            this.AlertSaveButton.Size = new System.Drawing.Size(75, 23);
            this.AlertSaveButton.TabIndex = 16;
            this.AlertSaveButton.Text = AppResources.EmbeddedStringTable.ReadString(9904);
            this.AlertSaveButton.UseVisualStyleBackColor = true;
            this.AlertSaveButton.Click += new System.EventHandler(this.OnAddRowClick);
            // 
            // AlertGrid
            // 
            this.AlertGrid.AllowUserToAddRows = false;
            this.AlertGrid.AllowUserToResizeRows = false;
            this.AlertGrid.ColumnHeadersHeight = 20;
            this.AlertGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.AlertGrid.EnableHeadersVisualStyles = false;
            this.AlertGrid.Location = new System.Drawing.Point(64, 129);
            this.AlertGrid.Name = "btnManualPromote2";
            this.AlertGrid.RowHeadersVisible = false;
            this.AlertGrid.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.AutoSizeToAllHeaders;
            this.AlertGrid.Size = new System.Drawing.Size(478, 178);
            this.AlertGrid.TabIndex = 15;
            // 
            // AlertList
            // 
            this.AlertList.FormattingEnabled = true;
            this.AlertList.Items.AddRange(new object[] {
            AppResources.EmbeddedStringTable.ReadString(33929),
            "Signal Name",
            AppResources.EmbeddedStringTable.ReadString(33789),
            "#Trd",
            AppResources.EmbeddedStringTable.ReadString(33827),
            "H-Shrs",
            AppResources.EmbeddedStringTable.ReadString(33865),
            "%↑",
            "↑Prof",
            AppResources.EmbeddedStringTable.ReadString(33912)});
            this.AlertList.Location = new System.Drawing.Point(548, 129);
            this.AlertList.Name = AppResources.EmbeddedStringTable.ReadString(38672);
            this.AlertList.Size = new System.Drawing.Size(135, 173);
            this.AlertList.TabIndex = 14;
            this.AlertList.DoubleClick += new System.EventHandler(this.OnAppendSelectedClick);
            // 
            // AlertLabel
            // 
            this.AlertLabel.AutoSize = true;
            this.AlertLabel.Location = new System.Drawing.Point(158, 28);
            this.AlertLabel.Name = AppResources.EmbeddedStringTable.ReadString(38689);
            this.AlertLabel.Size = new System.Drawing.Size(58, 13);
            this.AlertLabel.TabIndex = 12;
            this.AlertLabel.Text = AppResources.EmbeddedStringTable.ReadString(38702);
            // 
            // AlertOnOption
            // 
            this.AlertOnOption.AutoSize = true;
            this.AlertOnOption.Location = new System.Drawing.Point(79, 105);
            this.AlertOnOption.Name = AppResources.EmbeddedStringTable.ReadString(38719);
            this.AlertOnOption.Size = new System.Drawing.Size(92, 17);
            this.AlertOnOption.TabIndex = 11;
            this.AlertOnOption.TabStop = true;
            this.AlertOnOption.Text = AppResources.EmbeddedStringTable.ReadString(38750);
            this.AlertOnOption.UseVisualStyleBackColor = true;
            this.AlertOnOption.CheckedChanged += new System.EventHandler(this.OnModeChanged);
            // 
            // AlertOffOption
            // 
            this.AlertOffOption.AutoSize = true;
            this.AlertOffOption.Location = new System.Drawing.Point(79, 82);
            this.AlertOffOption.Name = AppResources.EmbeddedStringTable.ReadString(38781);
            this.AlertOffOption.Size = new System.Drawing.Size(99, 17);
            this.AlertOffOption.TabIndex = 10;
            this.AlertOffOption.TabStop = true;
            this.AlertOffOption.Text = AppResources.EmbeddedStringTable.ReadString(38814);
            this.AlertOffOption.UseVisualStyleBackColor = true;
            this.AlertOffOption.CheckedChanged += new System.EventHandler(this.OnModeChanged);
            // 
            // AlertThresholdBox
            // 
            this.AlertThresholdBox.Enabled = false;
            this.AlertThresholdBox.Location = new System.Drawing.Point(184, 105);
            this.AlertThresholdBox.Name = AppResources.EmbeddedStringTable.ReadString(38847);
            this.AlertThresholdBox.Size = new System.Drawing.Size(497, 20);
            this.AlertThresholdBox.TabIndex = 9;
            this.AlertThresholdBox.Text = AppResources.EmbeddedStringTable.ReadString(38870);
            this.AlertThresholdBox.Click += new System.EventHandler(this.OnParseTokensClick);
            this.AlertThresholdBox.KeyUp += new System.Windows.Forms.KeyEventHandler(this.OnSearchKeyDown);
            // 
            // AlertSymbolBox
            // 
            this.AlertSymbolBox.Enabled = false;
            this.AlertSymbolBox.Location = new System.Drawing.Point(184, 79);
            this.AlertSymbolBox.Name = AppResources.EmbeddedStringTable.ReadString(38891);
            this.AlertSymbolBox.Size = new System.Drawing.Size(495, 20);
            this.AlertSymbolBox.TabIndex = 8;
            this.AlertSymbolBox.Text = AppResources.EmbeddedStringTable.ReadString(38870);
            this.AlertSymbolBox.Click += new System.EventHandler(this.OnParseTokensClick);
            this.AlertSymbolBox.KeyUp += new System.Windows.Forms.KeyEventHandler(this.OnSearchKeyDown);
            // 
            // AlertNoteBox
            // 
            this.AlertNoteBox.Location = new System.Drawing.Point(235, 27);
            this.AlertNoteBox.Name = AppResources.EmbeddedStringTable.ReadString(38916);
            this.AlertNoteBox.Size = new System.Drawing.Size(444, 20);
            this.AlertNoteBox.TabIndex = 7;
            this.AlertNoteBox.Text = AppResources.EmbeddedStringTable.ReadString(38937);
            // 
            // AlertSoundCheck
            // 
            this.AlertSoundCheck.AutoSize = true;
            this.AlertSoundCheck.Location = new System.Drawing.Point(8, 8);
            this.AlertSoundCheck.Name = AppResources.EmbeddedStringTable.ReadString(39083);
            this.AlertSoundCheck.Size = new System.Drawing.Size(154, 17);
            this.AlertSoundCheck.TabIndex = 4;
            this.AlertSoundCheck.Text = AppResources.EmbeddedStringTable.ReadString(39094);
            this.AlertSoundCheck.UseVisualStyleBackColor = true;
            // 
            // HistoryTab
            // 
            this.HistoryTab.Controls.Add(this.HistoryGrid);
            this.HistoryTab.Controls.Add(this.HistoryPanel);
            this.HistoryTab.Location = new System.Drawing.Point(4, 22);
            this.HistoryTab.Name = AppResources.EmbeddedStringTable.ReadString(39145);
            this.HistoryTab.Size = new System.Drawing.Size(826, 409);
            this.HistoryTab.TabIndex = 7;
            this.HistoryTab.Text = AppResources.EmbeddedStringTable.ReadString(39162);
            this.HistoryTab.UseVisualStyleBackColor = true;
            // 
            // HistoryGrid
            // 
            this.HistoryGrid.AllowUserToAddRows = false;
            this.HistoryGrid.AllowUserToResizeRows = false;
            this.HistoryGrid.ColumnHeadersHeight = 20;
            this.HistoryGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.HistoryGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.HistoryGrid.EnableHeadersVisualStyles = false;
            this.HistoryGrid.Location = new System.Drawing.Point(0, 28);
            this.HistoryGrid.Name = AppResources.EmbeddedStringTable.ReadString(39201);
            this.HistoryGrid.RowHeadersVisible = false;
            this.HistoryGrid.Size = new System.Drawing.Size(826, 381);
            this.HistoryGrid.TabIndex = 4;
            this.HistoryGrid.SortCompare += new System.Windows.Forms.DataGridViewSortCompareEventHandler(this.CompareIntColumn);
            // 
            // HistoryPanel
            // 
            this.HistoryPanel.Controls.Add(this.HistoryDeleteButton);
            this.HistoryPanel.Controls.Add(this.HistoryLoadButton);
            this.HistoryPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.HistoryPanel.Location = new System.Drawing.Point(0, 0);
            this.HistoryPanel.Name = AppResources.EmbeddedStringTable.ReadString(39234);
            this.HistoryPanel.Size = new System.Drawing.Size(826, 28);
            this.HistoryPanel.TabIndex = 6;
            // 
            // HistoryDeleteButton
            // 
            this.HistoryDeleteButton.Location = new System.Drawing.Point(14, 3);
            this.HistoryDeleteButton.Name = AppResources.EmbeddedStringTable.ReadString(39247);
            this.HistoryDeleteButton.Size = new System.Drawing.Size(75, 23);
            this.HistoryDeleteButton.TabIndex = 3;
            this.HistoryDeleteButton.Text = AppResources.EmbeddedStringTable.ReadString(39270);
            this.HistoryDeleteButton.UseVisualStyleBackColor = true;
            this.HistoryDeleteButton.Click += new System.EventHandler(this.OnOpenCsvClick);
            // 
            // HistoryLoadButton
            // 
            this.HistoryLoadButton.Location = new System.Drawing.Point(114, 3);
            this.HistoryLoadButton.Name = AppResources.EmbeddedStringTable.ReadString(39293);
            this.HistoryLoadButton.Size = new System.Drawing.Size(75, 23);
            this.HistoryLoadButton.TabIndex = 5;
            this.HistoryLoadButton.Text = AppResources.EmbeddedStringTable.ReadString(39316);
            this.HistoryLoadButton.UseVisualStyleBackColor = true;
            this.HistoryLoadButton.Click += new System.EventHandler(this.OnSaveCsvClick);
            // 
            // SignalNameColumn
            // 
            this.SignalNameColumn.HeaderText = AppResources.EmbeddedStringTable.ReadString(32352);
            this.SignalNameColumn.Name = AppResources.EmbeddedStringTable.ReadString(17601);
            this.SignalNameColumn.Visible = false;
            this.SignalNameColumn.Width = 10;
            // 
            // SignalValueColumn
            // 
            this.SignalValueColumn.HeaderText = AppResources.EmbeddedStringTable.ReadString(39337);
            this.SignalValueColumn.Name = AppResources.EmbeddedStringTable.ReadString(17663);
            this.SignalValueColumn.Width = 150;
            // 
            // SignalTimeColumn
            // 
            this.SignalTimeColumn.HeaderText = AppResources.EmbeddedStringTable.ReadString(17592);
            this.SignalTimeColumn.Name = AppResources.EmbeddedStringTable.ReadString(17725);
            this.SignalTimeColumn.Width = 35;
            // 
            // SignalStatusColumn
            // 
            this.SignalStatusColumn.HeaderText = AppResources.EmbeddedStringTable.ReadString(17654);
            this.SignalStatusColumn.Name = AppResources.EmbeddedStringTable.ReadString(17778);
            this.SignalStatusColumn.Width = 60;
            // 
            // SignalSourceColumn
            // 
            this.SignalSourceColumn.HeaderText = AppResources.EmbeddedStringTable.ReadString(33789);
            this.SignalSourceColumn.Name = AppResources.EmbeddedStringTable.ReadString(17831);
            this.SignalSourceColumn.Width = 65;
            // 
            // SignalTypeColumn
            // 
            this.SignalTypeColumn.HeaderText = AppResources.EmbeddedStringTable.ReadString(17043);
            this.SignalTypeColumn.Name = AppResources.EmbeddedStringTable.ReadString(17895);
            this.SignalTypeColumn.Width = 50;
            // 
            // SignalScoreColumn
            // 
            this.SignalScoreColumn.HeaderText = "Cpre";
            this.SignalScoreColumn.Name = AppResources.EmbeddedStringTable.ReadString(17957);
            this.SignalScoreColumn.Width = 50;
            // 
            // SignalCountColumn
            // 
            this.SignalCountColumn.HeaderText = AppResources.EmbeddedStringTable.ReadString(35865);
            this.SignalCountColumn.Name = AppResources.EmbeddedStringTable.ReadString(18025);
            // 
            // SignalPriceColumn
            // 
            this.SignalPriceColumn.HeaderText = AppResources.EmbeddedStringTable.ReadString(17592);
            this.SignalPriceColumn.Name = AppResources.EmbeddedStringTable.ReadString(27649);
            this.SignalPriceColumn.Width = 40;
            // 
            // SignalVolumeColumn
            // 
            this.SignalVolumeColumn.HeaderText = AppResources.EmbeddedStringTable.ReadString(17654);
            this.SignalVolumeColumn.Name = AppResources.EmbeddedStringTable.ReadString(27702);
            this.SignalVolumeColumn.Width = 80;
            // 
            // SignalProfitColumn
            // 
            this.SignalProfitColumn.HeaderText = AppResources.EmbeddedStringTable.ReadString(21366);
            this.SignalProfitColumn.Name = AppResources.EmbeddedStringTable.ReadString(27790);
            this.SignalProfitColumn.Width = 130;
            // 
            // SignalRiskColumn
            // 
            this.SignalRiskColumn.HeaderText = AppResources.EmbeddedStringTable.ReadString(17034);
            this.SignalRiskColumn.Name = AppResources.EmbeddedStringTable.ReadString(27845);
            this.SignalRiskColumn.Width = 70;
            // 
            // SignalNoteColumn
            // 
            this.SignalNoteColumn.HeaderText = AppResources.EmbeddedStringTable.ReadString(17043);
            this.SignalNoteColumn.Name = AppResources.EmbeddedStringTable.ReadString(27927);
            this.SignalNoteColumn.Width = 60;
            // 
            // SignalExpiryColumn
            // 
            this.SignalExpiryColumn.HeaderText = AppResources.EmbeddedStringTable.ReadString(39362);
            this.SignalExpiryColumn.Name = AppResources.EmbeddedStringTable.ReadString(27982);
            this.SignalExpiryColumn.Width = 80;
            // 
            // SignalDirectionColumn
            // 
            this.SignalDirectionColumn.HeaderText = AppResources.EmbeddedStringTable.ReadString(39375);
            this.SignalDirectionColumn.Name = AppResources.EmbeddedStringTable.ReadString(28037);
            this.SignalDirectionColumn.Width = 230;
            // 
            // SignalRankColumn
            // 
            this.SignalRankColumn.HeaderText = AppResources.EmbeddedStringTable.ReadString(17948);
            this.SignalRankColumn.Name = AppResources.EmbeddedStringTable.ReadString(28123);
            // 
            // ImportDialog
            // 
            this.ImportDialog.FileName = "openFileDialog1";
            this.ImportDialog.Multiselect = true;
            // 
            // RefreshTimer
            // 
            this.RefreshTimer.Tick += new System.EventHandler(this.UpdateProgress);
            // 
            // AlertImportDialog
            // 
            this.AlertImportDialog.FileName = "openFileDialog1";
            // 
            // AlertPanel
            // 
            this.AlertPanel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.AlertPanel.Controls.Add(this.TotalLabel);
            this.AlertPanel.Controls.Add(this.SummaryLabel);
            this.AlertPanel.Controls.Add(this.AlertEnabledCheck);
            this.AlertPanel.Location = new System.Drawing.Point(691, 2);
            this.AlertPanel.Name = "panel30";
            this.AlertPanel.Size = new System.Drawing.Size(137, 17);
            this.AlertPanel.TabIndex = 1;
            // 
            // TotalLabel
            // 
            this.TotalLabel.Dock = System.Windows.Forms.DockStyle.Left;
            this.TotalLabel.Location = new System.Drawing.Point(0, 0);
            this.TotalLabel.Name = "Label20";
            this.TotalLabel.Size = new System.Drawing.Size(85, 17);
            this.TotalLabel.TabIndex = 2;
            this.TotalLabel.Text = "Duplicate Double-Check";
            // 
            // SummaryLabel
            // 
            this.SummaryLabel.Dock = System.Windows.Forms.DockStyle.Right;
            this.SummaryLabel.Location = new System.Drawing.Point(92, 0);
            this.SummaryLabel.Name = "Label26";
            this.SummaryLabel.Size = new System.Drawing.Size(30, 17);
            this.SummaryLabel.TabIndex = 1;
            this.SummaryLabel.Text = "Remove Header Lines";
            // 
            // AlertEnabledCheck
            // 
            this.AlertEnabledCheck.AutoSize = true;
            this.AlertEnabledCheck.Dock = System.Windows.Forms.DockStyle.Right;
            this.AlertEnabledCheck.Location = new System.Drawing.Point(122, 0);
            this.AlertEnabledCheck.Name = "chkReadHeader";
            this.AlertEnabledCheck.Size = new System.Drawing.Size(15, 17);
            this.AlertEnabledCheck.TabIndex = 0;
            this.AlertEnabledCheck.UseVisualStyleBackColor = true;
            this.AlertEnabledCheck.Visible = false;
            // 
            // AlertTimer
            // 
            this.AlertTimer.Enabled = true;
            this.AlertTimer.Interval = 5000;
            this.AlertTimer.Tick += new System.EventHandler(this.UpdateStatusColors);
            // 
            // ProgressColumn
            // 
            this.ProgressColumn.HeaderText = "P";
            this.ProgressColumn.Name = AppResources.EmbeddedStringTable.ReadString(39507);
            this.ProgressColumn.ProgressBarColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            this.ProgressColumn.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.ProgressColumn.Width = 54;
            // 
            // StrategyForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(834, 435);
            this.Controls.Add(this.AlertPanel);
            this.Controls.Add(this.MainTabs);
            this.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "StrategyForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "Building Signals";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OnFormClosing);
            this.SignalTab.ResumeLayout(false);
            this.SignalTab.PerformLayout();
            this.ModeGroup.ResumeLayout(false);
            this.ModeGroup.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.SelectionGrid)).EndInit();
            this.FilterGroup.ResumeLayout(false);
            this.FilterGroup.PerformLayout();
            this.MainTabs.ResumeLayout(false);
            this.OptionsTab.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.GridSignalReport)).EndInit();
            this.OptionsPanel.ResumeLayout(false);
            this.OptionsPanel.PerformLayout();
            this.HistoryRangeGroup.ResumeLayout(false);
            this.HistoryRangeGroup.PerformLayout();
            this.ScanFilterGroup.ResumeLayout(false);
            this.ScanFilterGroup.PerformLayout();
            this.ScanSettingsGroup.ResumeLayout(false);
            this.ScanSettingsGroup.PerformLayout();
            this.DateRangeGroup.ResumeLayout(false);
            this.DateRangeGroup.PerformLayout();
            this.AlertRangeGroup.ResumeLayout(false);
            this.AlertRangeGroup.PerformLayout();
            this.ReportTab.ResumeLayout(false);
            this.ReportFilterGroup.ResumeLayout(false);
            this.ChartGroup.ResumeLayout(false);
            this.ChartGroup.PerformLayout();
            this.ReportOptionsGroup.ResumeLayout(false);
            this.ReportOptionsGroup.PerformLayout();
            this.ReportSummaryGroup.ResumeLayout(false);
            this.ReportSummaryGroup.PerformLayout();
            this.LogTab.ResumeLayout(false);
            this.LogPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ParamGrid)).EndInit();
            this.LogToolbarPanel.ResumeLayout(false);
            this.LogToolbarPanel.PerformLayout();
            this.AlertTab.ResumeLayout(false);
            this.AlertTab.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.AlertGrid)).EndInit();
            this.HistoryTab.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.HistoryGrid)).EndInit();
            this.HistoryPanel.ResumeLayout(false);
            this.AlertPanel.ResumeLayout(false);
            this.AlertPanel.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
