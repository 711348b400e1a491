/*
 * A settings side panel for the color picker form. The constructor builds three group boxes of
 * labeled drop-down lists and number boxes through the designer method, then recolors the panel
 * with the module's shared colors. The input controls are public fields, so the owning form reads
 * and fills them directly, and the panel keeps no values of its own. Its one behaviour is the
 * display button, which reaches the strategy settings dialog through the owner passed to the
 * constructor.
 */
namespace ColorPickerUi
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms;

    class SettingsPanel: System.Windows.Forms.UserControl
    {
        public System.Windows.Forms.GroupBox DisplayGroup;
        public System.Windows.Forms.ComboBox ThirdModeCombo;
        public System.Windows.Forms.ComboBox FirstModeCombo;
        public System.Windows.Forms.ComboBox SecondModeCombo;
        public System.Windows.Forms.ComboBox FirstTypeCombo;
        public System.Windows.Forms.Label StatusLabel;
        public System.Windows.Forms.Label DeviceNameLabel;
        public System.Windows.Forms.NumericUpDown DecimalValueBox;
        public System.Windows.Forms.Label SleepTimeLabel;
        public System.Windows.Forms.NumericUpDown SecondValueBox;
        public System.Windows.Forms.NumericUpDown FirstValueBox;
        public System.Windows.Forms.ComboBox LowerChoiceCombo;
        public System.Windows.Forms.ComboBox UpperChoiceCombo;
        public System.Windows.Forms.Label PeriodLabel;
        public System.Windows.Forms.Label ModeLabel;
        public System.Windows.Forms.Label RepeatCountLabel;
        public System.Windows.Forms.Label DestinationLabel;
        public System.Windows.Forms.GroupBox OptionsGroup;
        public System.Windows.Forms.ComboBox OptionCombo;
        public System.Windows.Forms.Label AnalysisMethodLabel;
        public System.Windows.Forms.NumericUpDown ElevenValueBox;
        public System.Windows.Forms.NumericUpDown TenValueBox;
        public System.Windows.Forms.ComboBox SourceCombo;
        public System.Windows.Forms.Label ChannelLabel;
        public System.Windows.Forms.NumericUpDown NineValueBox;
        public System.Windows.Forms.NumericUpDown EightValueBox;
        public System.Windows.Forms.NumericUpDown SevenValueBox;
        public System.Windows.Forms.NumericUpDown SixValueBox;
        public System.Windows.Forms.Label FrequencyTopLabel;
        public System.Windows.Forms.Label StartFrequencyLabel;
        public System.Windows.Forms.Label AngleThresholdLabel;
        public System.Windows.Forms.Label PointCountLabel;
        public System.Windows.Forms.Label StageCountLabel;
        public System.Windows.Forms.Label PopulationLabel;
        public System.Windows.Forms.Button ApplyButton;
        public System.Windows.Forms.ComboBox TargetCombo;
        public System.Windows.Forms.Label ImageSelectLabel;
        public System.Windows.Forms.GroupBox StatusGroup;
        public System.Windows.Forms.Label GreenBar;
        public System.Windows.Forms.Label RedBar;
        private System.Windows.Forms.Label OpacityLabel;
        public System.Windows.Forms.CheckBox EnableCheck;
        /// <summary>
        /// Owner form, kept for the display button handler to reach its dialog.
        /// </summary>
        private ColorPickerForm colorPicker;
        /// <summary>
        /// Stays null because the designer method adds no components that need a container, so the
        /// Dispose guard skips it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        public SettingsPanel(ColorPickerForm owner)
        {
            InitializeComponent();
            colorPicker = owner;
            // Runs after InitializeComponent so these colors replace the fixed RGB background the
            // designer sets; swapping the order would leave the designer color in place.
            this.BackColor = CalmeTra.Constants.MODULE_BACK_COLOR;
            this.ForeColor = CalmeTra.Constants.MODULE_FORE_COLOR;
        }

        protected override void Dispose(bool disposing)
        {
            // Components are released only on Dispose(true); on the finalizer path (false) they
            // are left alone.
            if(disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Layout is suspended around setup so it runs once at the end. DecimalValueBox starts at
        /// 0.05: in the decimal bits {5,0,0,131072}, the flags word 131072 = 2 &lt;&lt; 16 gives
        /// scale 2, so 5 / 10^2. The number boxes keep NumericUpDown's default 0–100 range, so the
        /// preset values 3 to 14 fit.
        /// </summary>
        private void InitializeComponent()
        {
            this.DisplayGroup = new System.Windows.Forms.GroupBox();
            this.DecimalValueBox = new System.Windows.Forms.NumericUpDown();
            this.SleepTimeLabel = new System.Windows.Forms.Label();
            this.SecondValueBox = new System.Windows.Forms.NumericUpDown();
            this.FirstValueBox = new System.Windows.Forms.NumericUpDown();
            this.LowerChoiceCombo = new System.Windows.Forms.ComboBox();
            this.UpperChoiceCombo = new System.Windows.Forms.ComboBox();
            this.PeriodLabel = new System.Windows.Forms.Label();
            this.ModeLabel = new System.Windows.Forms.Label();
            this.RepeatCountLabel = new System.Windows.Forms.Label();
            this.DestinationLabel = new System.Windows.Forms.Label();
            this.ThirdModeCombo = new System.Windows.Forms.ComboBox();
            this.FirstModeCombo = new System.Windows.Forms.ComboBox();
            this.SecondModeCombo = new System.Windows.Forms.ComboBox();
            this.FirstTypeCombo = new System.Windows.Forms.ComboBox();
            this.StatusLabel = new System.Windows.Forms.Label();
            this.DeviceNameLabel = new System.Windows.Forms.Label();
            this.OptionsGroup = new System.Windows.Forms.GroupBox();
            this.EnableCheck = new System.Windows.Forms.CheckBox();
            this.OptionCombo = new System.Windows.Forms.ComboBox();
            this.AnalysisMethodLabel = new System.Windows.Forms.Label();
            this.ElevenValueBox = new System.Windows.Forms.NumericUpDown();
            this.TenValueBox = new System.Windows.Forms.NumericUpDown();
            this.SourceCombo = new System.Windows.Forms.ComboBox();
            this.ChannelLabel = new System.Windows.Forms.Label();
            this.NineValueBox = new System.Windows.Forms.NumericUpDown();
            this.EightValueBox = new System.Windows.Forms.NumericUpDown();
            this.SevenValueBox = new System.Windows.Forms.NumericUpDown();
            this.SixValueBox = new System.Windows.Forms.NumericUpDown();
            this.FrequencyTopLabel = new System.Windows.Forms.Label();
            this.StartFrequencyLabel = new System.Windows.Forms.Label();
            this.AngleThresholdLabel = new System.Windows.Forms.Label();
            this.PointCountLabel = new System.Windows.Forms.Label();
            this.StageCountLabel = new System.Windows.Forms.Label();
            this.PopulationLabel = new System.Windows.Forms.Label();
            this.ApplyButton = new System.Windows.Forms.Button();
            this.TargetCombo = new System.Windows.Forms.ComboBox();
            this.ImageSelectLabel = new System.Windows.Forms.Label();
            this.StatusGroup = new System.Windows.Forms.GroupBox();
            this.RedBar = new System.Windows.Forms.Label();
            this.GreenBar = new System.Windows.Forms.Label();
            this.OpacityLabel = new System.Windows.Forms.Label();
            this.DisplayGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DecimalValueBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.SecondValueBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.FirstValueBox)).BeginInit();
            this.OptionsGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ElevenValueBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TenValueBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.NineValueBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.EightValueBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.SevenValueBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.SixValueBox)).BeginInit();
            this.StatusGroup.SuspendLayout();
            this.SuspendLayout();
            // 
            // DisplayGroup
            // 
            this.DisplayGroup.Controls.Add(this.DecimalValueBox);
            this.DisplayGroup.Controls.Add(this.SleepTimeLabel);
            this.DisplayGroup.Controls.Add(this.SecondValueBox);
            this.DisplayGroup.Controls.Add(this.FirstValueBox);
            this.DisplayGroup.Controls.Add(this.LowerChoiceCombo);
            this.DisplayGroup.Controls.Add(this.UpperChoiceCombo);
            this.DisplayGroup.Controls.Add(this.PeriodLabel);
            this.DisplayGroup.Controls.Add(this.ModeLabel);
            this.DisplayGroup.Controls.Add(this.RepeatCountLabel);
            this.DisplayGroup.Controls.Add(this.DestinationLabel);
            this.DisplayGroup.Controls.Add(this.ThirdModeCombo);
            this.DisplayGroup.Controls.Add(this.FirstModeCombo);
            this.DisplayGroup.Controls.Add(this.SecondModeCombo);
            this.DisplayGroup.Controls.Add(this.FirstTypeCombo);
            this.DisplayGroup.Controls.Add(this.StatusLabel);
            this.DisplayGroup.Controls.Add(this.DeviceNameLabel);
            this.DisplayGroup.ForeColor = System.Drawing.Color.White;
            this.DisplayGroup.Location = new System.Drawing.Point(10, 6);
            this.DisplayGroup.Name = "DisplayGroup";
            this.DisplayGroup.Size = new System.Drawing.Size(330, 162);
            this.DisplayGroup.TabIndex = 2;
            this.DisplayGroup.TabStop = false;
            this.DisplayGroup.Text = "デバイス";
            // 
            // DecimalValueBox
            // 
            this.DecimalValueBox.DecimalPlaces = 2;
            this.DecimalValueBox.Location = new System.Drawing.Point(261, 136);
            this.DecimalValueBox.Name = "DecimalValueBox";
            this.DecimalValueBox.Size = new System.Drawing.Size(58, 20);
            this.DecimalValueBox.TabIndex = 35;
            this.DecimalValueBox.Value = new decimal(new int[] {
            5,
            0,
            0,
            131072});
            // 
            // SleepTimeLabel
            // 
            this.SleepTimeLabel.AutoSize = true;
            this.SleepTimeLabel.Location = new System.Drawing.Point(199, 138);
            this.SleepTimeLabel.Name = "SleepTimeLabel";
            this.SleepTimeLabel.Size = new System.Drawing.Size(56, 13);
            this.SleepTimeLabel.TabIndex = 34;
            this.SleepTimeLabel.Text = "休眠時間";
            // 
            // SecondValueBox
            // 
            this.SecondValueBox.Location = new System.Drawing.Point(81, 135);
            this.SecondValueBox.Name = "SecondValueBox";
            this.SecondValueBox.Size = new System.Drawing.Size(58, 20);
            this.SecondValueBox.TabIndex = 33;
            // 
            // FirstValueBox
            // 
            this.FirstValueBox.Location = new System.Drawing.Point(82, 89);
            this.FirstValueBox.Name = "FirstValueBox";
            this.FirstValueBox.Size = new System.Drawing.Size(58, 20);
            this.FirstValueBox.TabIndex = 32;
            // 
            // LowerChoiceCombo
            // 
            this.LowerChoiceCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.LowerChoiceCombo.FormattingEnabled = true;
            this.LowerChoiceCombo.Location = new System.Drawing.Point(82, 110);
            this.LowerChoiceCombo.Name = "LowerChoiceCombo";
            this.LowerChoiceCombo.Size = new System.Drawing.Size(138, 21);
            this.LowerChoiceCombo.TabIndex = 29;
            // 
            // UpperChoiceCombo
            // 
            this.UpperChoiceCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.UpperChoiceCombo.FormattingEnabled = true;
            this.UpperChoiceCombo.Location = new System.Drawing.Point(82, 65);
            this.UpperChoiceCombo.Name = "UpperChoiceCombo";
            this.UpperChoiceCombo.Size = new System.Drawing.Size(138, 21);
            this.UpperChoiceCombo.TabIndex = 28;
            // 
            // PeriodLabel
            // 
            this.PeriodLabel.AutoSize = true;
            this.PeriodLabel.Location = new System.Drawing.Point(2, 134);
            this.PeriodLabel.Name = "PeriodLabel";
            this.PeriodLabel.Size = new System.Drawing.Size(54, 13);
            this.PeriodLabel.TabIndex = 27;
            this.PeriodLabel.Text = "周期(ms)";
            // 
            // ModeLabel
            // 
            this.ModeLabel.AutoSize = true;
            this.ModeLabel.Location = new System.Drawing.Point(2, 110);
            this.ModeLabel.Name = "ModeLabel";
            this.ModeLabel.Size = new System.Drawing.Size(47, 13);
            this.ModeLabel.TabIndex = 26;
            this.ModeLabel.Text = "モード：";
            // 
            // RepeatCountLabel
            // 
            this.RepeatCountLabel.AutoSize = true;
            this.RepeatCountLabel.Location = new System.Drawing.Point(2, 88);
            this.RepeatCountLabel.Name = "RepeatCountLabel";
            this.RepeatCountLabel.Size = new System.Drawing.Size(64, 13);
            this.RepeatCountLabel.TabIndex = 25;
            this.RepeatCountLabel.Text = "繰り返し数：";
            // 
            // DestinationLabel
            // 
            this.DestinationLabel.AutoSize = true;
            this.DestinationLabel.Location = new System.Drawing.Point(2, 66);
            this.DestinationLabel.Name = "DestinationLabel";
            this.DestinationLabel.Size = new System.Drawing.Size(54, 13);
            this.DestinationLabel.TabIndex = 24;
            this.DestinationLabel.Text = "送信先　：";
            // 
            // ThirdModeCombo
            // 
            this.ThirdModeCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ThirdModeCombo.FormattingEnabled = true;
            this.ThirdModeCombo.Items.AddRange(new object[] {
            "CN1 P",
            "CN3 P",
            "CN4 P"});
            this.ThirdModeCombo.Location = new System.Drawing.Point(226, 42);
            this.ThirdModeCombo.Name = "ThirdModeCombo";
            this.ThirdModeCombo.Size = new System.Drawing.Size(93, 21);
            this.ThirdModeCombo.TabIndex = 7;
            // 
            // FirstModeCombo
            // 
            this.FirstModeCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.FirstModeCombo.FormattingEnabled = true;
            this.FirstModeCombo.Location = new System.Drawing.Point(82, 42);
            this.FirstModeCombo.Name = "FirstModeCombo";
            this.FirstModeCombo.Size = new System.Drawing.Size(138, 21);
            this.FirstModeCombo.TabIndex = 5;
            // 
            // SecondModeCombo
            // 
            this.SecondModeCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.SecondModeCombo.FormattingEnabled = true;
            this.SecondModeCombo.Items.AddRange(new object[] {
            "CN1 P",
            "CN3 P",
            "CN4 P"});
            this.SecondModeCombo.Location = new System.Drawing.Point(226, 19);
            this.SecondModeCombo.Name = "SecondModeCombo";
            this.SecondModeCombo.Size = new System.Drawing.Size(93, 21);
            this.SecondModeCombo.TabIndex = 4;
            // 
            // FirstTypeCombo
            // 
            this.FirstTypeCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.FirstTypeCombo.FormattingEnabled = true;
            this.FirstTypeCombo.Location = new System.Drawing.Point(82, 19);
            this.FirstTypeCombo.Name = "FirstTypeCombo";
            this.FirstTypeCombo.Size = new System.Drawing.Size(138, 21);
            this.FirstTypeCombo.TabIndex = 3;
            // 
            // StatusLabel
            // 
            this.StatusLabel.AutoSize = true;
            this.StatusLabel.Location = new System.Drawing.Point(2, 44);
            this.StatusLabel.Name = "StatusLabel";
            this.StatusLabel.Size = new System.Drawing.Size(64, 13);
            this.StatusLabel.TabIndex = 1;
            this.StatusLabel.Text = "ステータス　：";
            // 
            // DeviceNameLabel
            // 
            this.DeviceNameLabel.AutoSize = true;
            this.DeviceNameLabel.Location = new System.Drawing.Point(2, 22);
            this.DeviceNameLabel.Name = "DeviceNameLabel";
            this.DeviceNameLabel.Size = new System.Drawing.Size(66, 13);
            this.DeviceNameLabel.TabIndex = 0;
            this.DeviceNameLabel.Text = "デバイス名：";
            // 
            // OptionsGroup
            // 
            this.OptionsGroup.Controls.Add(this.EnableCheck);
            this.OptionsGroup.Controls.Add(this.OptionCombo);
            this.OptionsGroup.Controls.Add(this.AnalysisMethodLabel);
            this.OptionsGroup.Controls.Add(this.ElevenValueBox);
            this.OptionsGroup.Controls.Add(this.TenValueBox);
            this.OptionsGroup.Controls.Add(this.SourceCombo);
            this.OptionsGroup.Controls.Add(this.ChannelLabel);
            this.OptionsGroup.Controls.Add(this.NineValueBox);
            this.OptionsGroup.Controls.Add(this.EightValueBox);
            this.OptionsGroup.Controls.Add(this.SevenValueBox);
            this.OptionsGroup.Controls.Add(this.SixValueBox);
            this.OptionsGroup.Controls.Add(this.FrequencyTopLabel);
            this.OptionsGroup.Controls.Add(this.StartFrequencyLabel);
            this.OptionsGroup.Controls.Add(this.AngleThresholdLabel);
            this.OptionsGroup.Controls.Add(this.PointCountLabel);
            this.OptionsGroup.Controls.Add(this.StageCountLabel);
            this.OptionsGroup.Controls.Add(this.PopulationLabel);
            this.OptionsGroup.ForeColor = System.Drawing.Color.White;
            this.OptionsGroup.Location = new System.Drawing.Point(10, 172);
            this.OptionsGroup.Name = "OptionsGroup";
            this.OptionsGroup.Size = new System.Drawing.Size(328, 142);
            this.OptionsGroup.TabIndex = 27;
            this.OptionsGroup.TabStop = false;
            this.OptionsGroup.Text = "解析";
            // 
            // EnableCheck
            // 
            this.EnableCheck.AutoSize = true;
            this.EnableCheck.Location = new System.Drawing.Point(224, 20);
            this.EnableCheck.Name = "EnableCheck";
            this.EnableCheck.Size = new System.Drawing.Size(93, 17);
            this.EnableCheck.TabIndex = 43;
            this.EnableCheck.Text = "アップロード";
            this.EnableCheck.UseVisualStyleBackColor = true;
            // 
            // OptionCombo
            // 
            this.OptionCombo.FormattingEnabled = true;
            this.OptionCombo.Items.AddRange(new object[] {
            "Eigen Value"});
            this.OptionCombo.Location = new System.Drawing.Point(82, 109);
            this.OptionCombo.Name = "OptionCombo";
            this.OptionCombo.Size = new System.Drawing.Size(160, 21);
            this.OptionCombo.TabIndex = 42;
            // 
            // AnalysisMethodLabel
            // 
            this.AnalysisMethodLabel.AutoSize = true;
            this.AnalysisMethodLabel.Location = new System.Drawing.Point(2, 110);
            this.AnalysisMethodLabel.Name = "AnalysisMethodLabel";
            this.AnalysisMethodLabel.Size = new System.Drawing.Size(58, 13);
            this.AnalysisMethodLabel.TabIndex = 41;
            this.AnalysisMethodLabel.Text = "分析方法";
            // 
            // ElevenValueBox
            // 
            this.ElevenValueBox.Location = new System.Drawing.Point(258, 87);
            this.ElevenValueBox.Name = "ElevenValueBox";
            this.ElevenValueBox.Size = new System.Drawing.Size(61, 20);
            this.ElevenValueBox.TabIndex = 11;
            this.ElevenValueBox.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
            // 
            // TenValueBox
            // 
            this.TenValueBox.Location = new System.Drawing.Point(82, 87);
            this.TenValueBox.Name = "TenValueBox";
            this.TenValueBox.Size = new System.Drawing.Size(61, 20);
            this.TenValueBox.TabIndex = 10;
            // 
            // SourceCombo
            // 
            this.SourceCombo.FormattingEnabled = true;
            this.SourceCombo.Items.AddRange(new object[] {
            "CN1 P",
            "CN1 P R",
            "CN1 R"});
            this.SourceCombo.Location = new System.Drawing.Point(82, 16);
            this.SourceCombo.Name = "SourceCombo";
            this.SourceCombo.Size = new System.Drawing.Size(134, 21);
            this.SourceCombo.TabIndex = 28;
            // 
            // ChannelLabel
            // 
            this.ChannelLabel.AutoSize = true;
            this.ChannelLabel.Location = new System.Drawing.Point(2, 18);
            this.ChannelLabel.Name = "ChannelLabel";
            this.ChannelLabel.Size = new System.Drawing.Size(56, 13);
            this.ChannelLabel.TabIndex = 27;
            this.ChannelLabel.Text = "チャネル：";
            // 
            // NineValueBox
            // 
            this.NineValueBox.Location = new System.Drawing.Point(258, 64);
            this.NineValueBox.Name = "NineValueBox";
            this.NineValueBox.Size = new System.Drawing.Size(61, 20);
            this.NineValueBox.TabIndex = 9;
            this.NineValueBox.Value = new decimal(new int[] {
            6,
            0,
            0,
            0});
            // 
            // EightValueBox
            // 
            this.EightValueBox.Location = new System.Drawing.Point(82, 65);
            this.EightValueBox.Name = "EightValueBox";
            this.EightValueBox.Size = new System.Drawing.Size(61, 20);
            this.EightValueBox.TabIndex = 8;
            this.EightValueBox.Value = new decimal(new int[] {
            3,
            0,
            0,
            0});
            // 
            // SevenValueBox
            // 
            this.SevenValueBox.Location = new System.Drawing.Point(258, 43);
            this.SevenValueBox.Name = "SevenValueBox";
            this.SevenValueBox.Size = new System.Drawing.Size(61, 20);
            this.SevenValueBox.TabIndex = 7;
            this.SevenValueBox.Value = new decimal(new int[] {
            5,
            0,
            0,
            0});
            // 
            // SixValueBox
            // 
            this.SixValueBox.Location = new System.Drawing.Point(82, 43);
            this.SixValueBox.Name = "SixValueBox";
            this.SixValueBox.Size = new System.Drawing.Size(61, 20);
            this.SixValueBox.TabIndex = 6;
            this.SixValueBox.Value = new decimal(new int[] {
            14,
            0,
            0,
            0});
            // 
            // FrequencyTopLabel
            // 
            this.FrequencyTopLabel.AutoSize = true;
            this.FrequencyTopLabel.Location = new System.Drawing.Point(188, 89);
            this.FrequencyTopLabel.Name = "FrequencyTopLabel";
            this.FrequencyTopLabel.Size = new System.Drawing.Size(65, 13);
            this.FrequencyTopLabel.TabIndex = 5;
            this.FrequencyTopLabel.Text = "周波数top数";
            // 
            // StartFrequencyLabel
            // 
            this.StartFrequencyLabel.AutoSize = true;
            this.StartFrequencyLabel.Location = new System.Drawing.Point(2, 89);
            this.StartFrequencyLabel.Name = "StartFrequencyLabel";
            this.StartFrequencyLabel.Size = new System.Drawing.Size(50, 13);
            this.StartFrequencyLabel.TabIndex = 4;
            this.StartFrequencyLabel.Text = "start（Hz）";
            // 
            // AngleThresholdLabel
            // 
            this.AngleThresholdLabel.AutoSize = true;
            this.AngleThresholdLabel.Location = new System.Drawing.Point(188, 66);
            this.AngleThresholdLabel.Name = "AngleThresholdLabel";
            this.AngleThresholdLabel.Size = new System.Drawing.Size(52, 13);
            this.AngleThresholdLabel.TabIndex = 3;
            this.AngleThresholdLabel.Text = "角の閾値";
            // 
            // PointCountLabel
            // 
            this.PointCountLabel.AutoSize = true;
            this.PointCountLabel.Location = new System.Drawing.Point(2, 67);
            this.PointCountLabel.Name = "PointCountLabel";
            this.PointCountLabel.Size = new System.Drawing.Size(63, 13);
            this.PointCountLabel.TabIndex = 2;
            this.PointCountLabel.Text = "Num of pts";
            // 
            // StageCountLabel
            // 
            this.StageCountLabel.AutoSize = true;
            this.StageCountLabel.Location = new System.Drawing.Point(188, 46);
            this.StageCountLabel.Name = "StageCountLabel";
            this.StageCountLabel.Size = new System.Drawing.Size(56, 13);
            this.StageCountLabel.TabIndex = 1;
            this.StageCountLabel.Text = "結合の段数";
            // 
            // PopulationLabel
            // 
            this.PopulationLabel.AutoSize = true;
            this.PopulationLabel.Location = new System.Drawing.Point(2, 44);
            this.PopulationLabel.Name = "PopulationLabel";
            this.PopulationLabel.Size = new System.Drawing.Size(69, 13);
            this.PopulationLabel.TabIndex = 0;
            this.PopulationLabel.Text = "population　:";
            // 
            // ApplyButton
            // 
            this.ApplyButton.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.ApplyButton.ForeColor = System.Drawing.Color.Black;
            this.ApplyButton.Location = new System.Drawing.Point(242, 15);
            this.ApplyButton.Name = "ApplyButton";
            this.ApplyButton.Size = new System.Drawing.Size(75, 23);
            this.ApplyButton.TabIndex = 51;
            this.ApplyButton.Text = "表示";
            this.ApplyButton.UseVisualStyleBackColor = false;
            this.ApplyButton.Click += new System.EventHandler(this.ApplyButton_Click);
            // 
            // TargetCombo
            // 
            this.TargetCombo.FormattingEnabled = true;
            this.TargetCombo.Location = new System.Drawing.Point(82, 15);
            this.TargetCombo.Name = "TargetCombo";
            this.TargetCombo.Size = new System.Drawing.Size(141, 21);
            this.TargetCombo.TabIndex = 50;
            // 
            // ImageSelectLabel
            // 
            this.ImageSelectLabel.AutoSize = true;
            this.ImageSelectLabel.Location = new System.Drawing.Point(2, 21);
            this.ImageSelectLabel.Name = "ImageSelectLabel";
            this.ImageSelectLabel.Size = new System.Drawing.Size(51, 13);
            this.ImageSelectLabel.TabIndex = 49;
            this.ImageSelectLabel.Text = "画像選択";
            // 
            // StatusGroup
            // 
            this.StatusGroup.Controls.Add(this.RedBar);
            this.StatusGroup.Controls.Add(this.GreenBar);
            this.StatusGroup.Controls.Add(this.OpacityLabel);
            this.StatusGroup.Controls.Add(this.ApplyButton);
            this.StatusGroup.Controls.Add(this.TargetCombo);
            this.StatusGroup.Controls.Add(this.ImageSelectLabel);
            this.StatusGroup.ForeColor = System.Drawing.Color.White;
            this.StatusGroup.Location = new System.Drawing.Point(10, 317);
            this.StatusGroup.Name = "StatusGroup";
            this.StatusGroup.Size = new System.Drawing.Size(328, 73);
            this.StatusGroup.TabIndex = 57;
            this.StatusGroup.TabStop = false;
            this.StatusGroup.Text = "表示";
            // 
            // RedBar
            // 
            this.RedBar.BackColor = System.Drawing.Color.Red;
            this.RedBar.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.RedBar.Location = new System.Drawing.Point(185, 47);
            this.RedBar.Name = "RedBar";
            this.RedBar.Size = new System.Drawing.Size(100, 10);
            this.RedBar.TabIndex = 59;
            this.RedBar.Tag = "1";
            // 
            // GreenBar
            // 
            this.GreenBar.BackColor = System.Drawing.Color.GreenYellow;
            this.GreenBar.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.GreenBar.Location = new System.Drawing.Point(82, 47);
            this.GreenBar.Name = "GreenBar";
            this.GreenBar.Size = new System.Drawing.Size(100, 10);
            this.GreenBar.TabIndex = 58;
            this.GreenBar.Tag = "1";
            // 
            // OpacityLabel
            // 
            this.OpacityLabel.AutoSize = true;
            this.OpacityLabel.ForeColor = System.Drawing.Color.White;
            this.OpacityLabel.Location = new System.Drawing.Point(2, 44);
            this.OpacityLabel.Name = "OpacityLabel";
            this.OpacityLabel.Size = new System.Drawing.Size(59, 13);
            this.OpacityLabel.TabIndex = 60;
            this.OpacityLabel.Text = "透過率(%)";
            // 
            // SettingsPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(102)))), ((int)(((byte)(102)))));
            this.Controls.Add(this.StatusGroup);
            this.Controls.Add(this.OptionsGroup);
            this.Controls.Add(this.DisplayGroup);
            this.Name = "SettingsPanel";
            this.Size = new System.Drawing.Size(352, 529);
            this.DisplayGroup.ResumeLayout(false);
            this.DisplayGroup.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DecimalValueBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.SecondValueBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.FirstValueBox)).EndInit();
            this.OptionsGroup.ResumeLayout(false);
            this.OptionsGroup.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ElevenValueBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.TenValueBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.NineValueBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.EightValueBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.SevenValueBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.SixValueBox)).EndInit();
            this.StatusGroup.ResumeLayout(false);
            this.StatusGroup.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion
        /// <summary>
        /// Opens the owner's strategy settings dialog modally; ShowDialog blocks until the user
        /// closes it.
        /// </summary>
        private void ApplyButton_Click(object sender, System.EventArgs e)
        {
            System.Windows.Forms.DialogResult result = colorPicker.StrategySettings.ShowDialog();
        }
    }
}
