/*
 * A settings dialog that edits display options of a FrmChartNew and keeps them in an INI file.
 * Most checkbox handlers copy their Checked state straight onto a chart field, and the color
 * pickers set shared Constants colors plus the chart's pens, brushes and background. On Load,
 * LoadSettings reads the INI and sets the controls, which raises those handlers and pushes the
 * stored values onto the chart. OK sets the scale type, asks the chart to reload and clear, stores
 * the candle count in Constants, hides the dialog and writes the INI. Control names, captions, INI
 * keys and chart fields use unrelated words, so follow each handler to see what a box drives.
 */
namespace ColorPickerUi
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using Ini;
    using CalmeTra;
    using System.IO;
    using TestColorPicker;

    /// <summary>
    /// Holds a reference to one chart form and changes it in place; the dialog is hidden on OK
    /// rather than closed, so the same instance can be shown again.
    /// </summary>
    internal class ChartSettingsForm : System.Windows.Forms.Form
    {
        private GroupBox groupBoxMarks;
        private GroupBox groupBoxScale;
        private Label labelChartType;
        private Label labelCount;
        private DateTimePicker datePicker;
        public CheckBox ShowDataLabels;
        public CheckBox ShowTrendLines;
        public CheckBox ShowMovingAverage;
        public CheckBox ShowAxisLabels;
        public CheckBox ShowTimeAxis;
        public CheckBox ShowVolume;
        public RadioButton RadioLinearScale;
        public CheckBox ShowGrid;
        public CheckBox ShowLegend;
        public RadioButton RadioArithmeticScale;
        private Button buttonOk;
        public CheckBox ShowHighLow;
        public CheckBox ShowOpenInterest;
        public CheckBox ShowTickSize;
        public CheckBox ShowPriceLabels;
        private Label labelBackground;
        private Label labelColors;
        private TestColorPicker.ColorPicker upColorPicker;
        private TestColorPicker.ColorPicker downColorPicker;
        private System.Windows.Forms.Label labelDataMarker;
        private TestColorPicker.ColorPicker backgroundColorPicker;
        public ComboBox ChartTypeCombo;
        internal NumericUpDown DayCount;
        public System.Windows.Forms.CheckBox ShowFloatingData;
        /// <summary>
        /// Target of every handler; assigned in the constructor and never replaced.
        /// </summary>
        private FrmChartNew chartForm;
        private System.ComponentModel.IContainer components = null;

        public ChartSettingsForm(FrmChartNew chart)
        {
            InitializeComponent();
            // Must be set before the Checked assignments below: turning ShowHighLow and ShowVolume
            // from false to true raises CheckedChanged, and those handlers write to chartForm.
            // ShowAxisLabels uses Click, so setting it here changes nothing on the chart.
            chartForm = chart;
            ShowAxisLabels.Checked = true;
            ShowHighLow.Checked = true;
            ShowVolume.Checked = true;
            DayCount.Value = 7;
            ShowLegend.Checked = false;
            ShowGrid.Checked = false;
            ShowTrendLines.Checked = false;

            this.BackColor = Constants.MODULE_BACK_COLOR;
            this.ForeColor = Constants.MODULE_FORE_COLOR;

            upColorPicker.AddStandardColors();
            downColorPicker.AddStandardColors();
            backgroundColorPicker.AddStandardColors();
        }

        /// <summary>
        /// Standard designer cleanup: disposes the components container only on an explicit
        /// dispose, then lets the base form release its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        /// <summary>
        /// Designer layout that also wires every event handler. ShowOpenInterest and ShowTickSize
        /// are disabled and have no handler, so their state is only saved and loaded.
        /// ChartTypeCombo items are in index order 0..2, which the chart-type handler and the INI
        /// value rely on. DayCount allows 0 to 100000, and the adaptive scale starts checked.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBoxMarks = new System.Windows.Forms.GroupBox();
            this.ShowFloatingData = new System.Windows.Forms.CheckBox();
            this.ShowHighLow = new System.Windows.Forms.CheckBox();
            this.ShowOpenInterest = new System.Windows.Forms.CheckBox();
            this.ShowTickSize = new System.Windows.Forms.CheckBox();
            this.ShowPriceLabels = new System.Windows.Forms.CheckBox();
            this.ShowGrid = new System.Windows.Forms.CheckBox();
            this.ShowLegend = new System.Windows.Forms.CheckBox();
            this.ShowTrendLines = new System.Windows.Forms.CheckBox();
            this.ShowMovingAverage = new System.Windows.Forms.CheckBox();
            this.ShowAxisLabels = new System.Windows.Forms.CheckBox();
            this.ShowTimeAxis = new System.Windows.Forms.CheckBox();
            this.ShowVolume = new System.Windows.Forms.CheckBox();
            this.ShowDataLabels = new System.Windows.Forms.CheckBox();
            this.groupBoxScale = new System.Windows.Forms.GroupBox();
            this.RadioArithmeticScale = new System.Windows.Forms.RadioButton();
            this.RadioLinearScale = new System.Windows.Forms.RadioButton();
            this.labelChartType = new System.Windows.Forms.Label();
            this.ChartTypeCombo = new System.Windows.Forms.ComboBox();
            this.labelCount = new System.Windows.Forms.Label();
            this.datePicker = new System.Windows.Forms.DateTimePicker();
            this.buttonOk = new System.Windows.Forms.Button();
            this.DayCount = new System.Windows.Forms.NumericUpDown();
            this.labelBackground = new System.Windows.Forms.Label();
            this.labelColors = new System.Windows.Forms.Label();
            this.labelDataMarker = new System.Windows.Forms.Label();
            this.backgroundColorPicker = new TestColorPicker.ColorPicker();
            this.downColorPicker = new TestColorPicker.ColorPicker();
            this.upColorPicker = new TestColorPicker.ColorPicker();
            this.groupBoxMarks.SuspendLayout();
            this.groupBoxScale.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DayCount)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBoxMarks
            // 
            this.groupBoxMarks.Controls.Add(this.ShowFloatingData);
            this.groupBoxMarks.Controls.Add(this.ShowHighLow);
            this.groupBoxMarks.Controls.Add(this.ShowOpenInterest);
            this.groupBoxMarks.Controls.Add(this.ShowTickSize);
            this.groupBoxMarks.Controls.Add(this.ShowPriceLabels);
            this.groupBoxMarks.Controls.Add(this.ShowGrid);
            this.groupBoxMarks.Controls.Add(this.ShowLegend);
            this.groupBoxMarks.Controls.Add(this.ShowTrendLines);
            this.groupBoxMarks.Controls.Add(this.ShowMovingAverage);
            this.groupBoxMarks.Controls.Add(this.ShowAxisLabels);
            this.groupBoxMarks.Controls.Add(this.ShowTimeAxis);
            this.groupBoxMarks.Controls.Add(this.ShowVolume);
            this.groupBoxMarks.Controls.Add(this.ShowDataLabels);
            this.groupBoxMarks.Location = new System.Drawing.Point(10, 64);
            this.groupBoxMarks.Name = "groupBoxMarks";
            this.groupBoxMarks.Size = new System.Drawing.Size(326, 185);
            this.groupBoxMarks.TabIndex = 3;
            this.groupBoxMarks.TabStop = false;
            this.groupBoxMarks.Text = "Отметки";
            // 
            // ShowFloatingData
            // 
            this.ShowFloatingData.AutoSize = true;
            this.ShowFloatingData.Location = new System.Drawing.Point(9, 162);
            this.ShowFloatingData.Name = "ShowFloatingData";
            this.ShowFloatingData.Size = new System.Drawing.Size(98, 14);
            this.ShowFloatingData.TabIndex = 15;
            this.ShowFloatingData.Text = "Отображать маркер";
            this.ShowFloatingData.UseVisualStyleBackColor = true;
            this.ShowFloatingData.Click += new System.EventHandler(this.ShowFloatingData_Click);
            // 
            // ShowHighLow
            // 
            this.ShowHighLow.AutoSize = true;
            this.ShowHighLow.Location = new System.Drawing.Point(165, 112);
            this.ShowHighLow.Name = "ShowHighLow";
            this.ShowHighLow.Size = new System.Drawing.Size(86, 14);
            this.ShowHighLow.TabIndex = 14;
            this.ShowHighLow.Text = "MA TimeFrame";
            this.ShowHighLow.UseVisualStyleBackColor = true;
            this.ShowHighLow.CheckedChanged += new System.EventHandler(this.ShowHighLow_CheckedChanged);
            // 
            // ShowOpenInterest
            // 
            this.ShowOpenInterest.AutoSize = true;
            this.ShowOpenInterest.Enabled = false;
            this.ShowOpenInterest.Location = new System.Drawing.Point(165, 89);
            this.ShowOpenInterest.Name = "ShowOpenInterest";
            this.ShowOpenInterest.Size = new System.Drawing.Size(61, 14);
            this.ShowOpenInterest.TabIndex = 13;
            this.ShowOpenInterest.Text = "Evening Session";
            this.ShowOpenInterest.UseVisualStyleBackColor = true;
            // 
            // ShowTickSize
            // 
            this.ShowTickSize.AutoSize = true;
            this.ShowTickSize.Enabled = false;
            this.ShowTickSize.Location = new System.Drawing.Point(165, 66);
            this.ShowTickSize.Name = "ShowTickSize";
            this.ShowTickSize.Size = new System.Drawing.Size(94, 14);
            this.ShowTickSize.TabIndex = 12;
            this.ShowTickSize.Text = "Days high/low";
            this.ShowTickSize.UseVisualStyleBackColor = true;
            // 
            // ShowPriceLabels
            // 
            this.ShowPriceLabels.AutoSize = true;
            this.ShowPriceLabels.Location = new System.Drawing.Point(165, 43);
            this.ShowPriceLabels.Name = "ShowPriceLabels";
            this.ShowPriceLabels.Size = new System.Drawing.Size(92, 14);
            this.ShowPriceLabels.TabIndex = 11;
            this.ShowPriceLabels.Text = "Is Weekend Hour";
            this.ShowPriceLabels.UseVisualStyleBackColor = true;
            this.ShowPriceLabels.CheckedChanged += new System.EventHandler(this.ShowPriceLabels_CheckedChanged);
            // 
            // ShowGrid
            // 
            this.ShowGrid.AutoSize = true;
            this.ShowGrid.Location = new System.Drawing.Point(9, 89);
            this.ShowGrid.Name = "ShowGrid";
            this.ShowGrid.Size = new System.Drawing.Size(94, 14);
            this.ShowGrid.TabIndex = 10;
            this.ShowGrid.Text = "Correction bars";
            this.ShowGrid.UseVisualStyleBackColor = true;
            this.ShowGrid.CheckedChanged += new System.EventHandler(this.ShowGrid_CheckedChanged);
            // 
            // ShowLegend
            // 
            this.ShowLegend.AutoSize = true;
            this.ShowLegend.Location = new System.Drawing.Point(9, 112);
            this.ShowLegend.Name = "ShowLegend";
            this.ShowLegend.Size = new System.Drawing.Size(85, 14);
            this.ShowLegend.TabIndex = 9;
            this.ShowLegend.Text = "Split day rall";
            this.ShowLegend.UseVisualStyleBackColor = true;
            this.ShowLegend.CheckedChanged += new System.EventHandler(this.ShowLegend_CheckedChanged);
            // 
            // ShowTrendLines
            // 
            this.ShowTrendLines.AutoSize = true;
            this.ShowTrendLines.Location = new System.Drawing.Point(9, 135);
            this.ShowTrendLines.Name = "ShowTrendLines";
            this.ShowTrendLines.Size = new System.Drawing.Size(86, 14);
            this.ShowTrendLines.TabIndex = 8;
            this.ShowTrendLines.Text = "Days correction";
            this.ShowTrendLines.UseVisualStyleBackColor = true;
            this.ShowTrendLines.CheckedChanged += new System.EventHandler(this.ShowTrendLines_CheckedChanged);
            // 
            // ShowMovingAverage
            // 
            this.ShowMovingAverage.AutoSize = true;
            this.ShowMovingAverage.Location = new System.Drawing.Point(165, 19);
            this.ShowMovingAverage.Name = "ShowMovingAverage";
            this.ShowMovingAverage.Size = new System.Drawing.Size(94, 14);
            this.ShowMovingAverage.TabIndex = 7;
            this.ShowMovingAverage.Text = "Time Delimeters";
            this.ShowMovingAverage.UseVisualStyleBackColor = true;
            this.ShowMovingAverage.CheckedChanged += new System.EventHandler(this.ShowMovingAverage_CheckedChanged);
            // 
            // ShowAxisLabels
            // 
            this.ShowAxisLabels.AutoSize = true;
            this.ShowAxisLabels.Location = new System.Drawing.Point(165, 135);
            this.ShowAxisLabels.Name = "ShowAxisLabels";
            this.ShowAxisLabels.Size = new System.Drawing.Size(119, 14);
            this.ShowAxisLabels.TabIndex = 6;
            this.ShowAxisLabels.Text = "Previous day last price";
            this.ShowAxisLabels.UseVisualStyleBackColor = true;
            this.ShowAxisLabels.Click += new System.EventHandler(this.ShowAxisLabels_Click);
            // 
            // ShowTimeAxis
            // 
            this.ShowTimeAxis.AutoSize = true;
            this.ShowTimeAxis.Location = new System.Drawing.Point(9, 66);
            this.ShowTimeAxis.Name = "ShowTimeAxis";
            this.ShowTimeAxis.Size = new System.Drawing.Size(104, 14);
            this.ShowTimeAxis.TabIndex = 5;
            this.ShowTimeAxis.Text = "Special days brokage";
            this.ShowTimeAxis.UseVisualStyleBackColor = true;
            this.ShowTimeAxis.CheckedChanged += new System.EventHandler(this.ShowTimeAxis_CheckedChanged);
            // 
            // ShowVolume
            // 
            this.ShowVolume.AutoSize = true;
            this.ShowVolume.Location = new System.Drawing.Point(9, 43);
            this.ShowVolume.Name = "ShowVolume";
            this.ShowVolume.Size = new System.Drawing.Size(114, 14);
            this.ShowVolume.TabIndex = 4;
            this.ShowVolume.Text = "Special days visible";
            this.ShowVolume.UseVisualStyleBackColor = true;
            this.ShowVolume.CheckedChanged += new System.EventHandler(this.ShowVolume_CheckedChanged);
            // 
            // ShowDataLabels
            // 
            this.ShowDataLabels.AutoSize = true;
            this.ShowDataLabels.Location = new System.Drawing.Point(9, 19);
            this.ShowDataLabels.Name = "ShowDataLabels";
            this.ShowDataLabels.Size = new System.Drawing.Size(94, 14);
            this.ShowDataLabels.TabIndex = 3;
            this.ShowDataLabels.Text = "Chart decorator";
            this.ShowDataLabels.UseVisualStyleBackColor = true;
            this.ShowDataLabels.CheckedChanged += new System.EventHandler(this.ShowDataLabels_CheckedChanged);
            // 
            // groupBoxScale
            // 
            this.groupBoxScale.Controls.Add(this.RadioArithmeticScale);
            this.groupBoxScale.Controls.Add(this.RadioLinearScale);
            this.groupBoxScale.Location = new System.Drawing.Point(215, 3);
            this.groupBoxScale.Name = "groupBoxScale";
            this.groupBoxScale.Size = new System.Drawing.Size(121, 56);
            this.groupBoxScale.TabIndex = 4;
            this.groupBoxScale.TabStop = false;
            this.groupBoxScale.Text = "Масштабирование";
            // 
            // RadioArithmeticScale
            // 
            this.RadioArithmeticScale.AutoSize = true;
            this.RadioArithmeticScale.Checked = true;
            this.RadioArithmeticScale.Location = new System.Drawing.Point(13, 35);
            this.RadioArithmeticScale.Name = "RadioArithmeticScale";
            this.RadioArithmeticScale.Size = new System.Drawing.Size(53, 14);
            this.RadioArithmeticScale.TabIndex = 2;
            this.RadioArithmeticScale.TabStop = true;
            this.RadioArithmeticScale.Text = "Адаптивно";
            this.RadioArithmeticScale.UseVisualStyleBackColor = true;
            // 
            // RadioLinearScale
            // 
            this.RadioLinearScale.AutoSize = true;
            this.RadioLinearScale.Location = new System.Drawing.Point(13, 15);
            this.RadioLinearScale.Name = "RadioLinearScale";
            this.RadioLinearScale.Size = new System.Drawing.Size(59, 14);
            this.RadioLinearScale.TabIndex = 0;
            this.RadioLinearScale.Text = "Логарифм.";
            this.RadioLinearScale.UseVisualStyleBackColor = true;
            // 
            // labelChartType
            // 
            this.labelChartType.AutoSize = true;
            this.labelChartType.Location = new System.Drawing.Point(30, 41);
            this.labelChartType.Name = "labelChartType";
            this.labelChartType.Size = new System.Drawing.Size(58, 13);
            this.labelChartType.TabIndex = 5;
            this.labelChartType.Text = "Свечи 5.";
            // 
            // ChartTypeCombo
            // 
            this.ChartTypeCombo.FormattingEnabled = true;
            this.ChartTypeCombo.Items.AddRange(new object[] {
            "Лин. графики",
            "Бары",
            "Свечи"});
            this.ChartTypeCombo.Location = new System.Drawing.Point(93, 38);
            this.ChartTypeCombo.Name = "ChartTypeCombo";
            this.ChartTypeCombo.Size = new System.Drawing.Size(116, 21);
            this.ChartTypeCombo.TabIndex = 6;
            this.ChartTypeCombo.SelectedIndexChanged += new System.EventHandler(this.ChartTypeCombo_SelectedIndexChanged);
            // 
            // labelCount
            // 
            this.labelCount.AutoSize = true;
            this.labelCount.Location = new System.Drawing.Point(6, 14);
            this.labelCount.Name = "labelCount";
            this.labelCount.Size = new System.Drawing.Size(82, 13);
            this.labelCount.TabIndex = 7;
            this.labelCount.Text = "Кол-во.";
            // 
            // datePicker
            // 
            this.datePicker.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.datePicker.Location = new System.Drawing.Point(93, 10);
            this.datePicker.Name = "datePicker";
            this.datePicker.Size = new System.Drawing.Size(116, 20);
            this.datePicker.TabIndex = 8;
            this.datePicker.Visible = false;
            // 
            // buttonOk
            // 
            this.buttonOk.BackColor = System.Drawing.SystemColors.ControlText;
            this.buttonOk.Location = new System.Drawing.Point(270, 285);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(75, 23);
            this.buttonOk.TabIndex = 9;
            this.buttonOk.Text = "ОК";
            this.buttonOk.UseVisualStyleBackColor = false;
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            // 
            // DayCount
            // 
            this.DayCount.Location = new System.Drawing.Point(95, 11);
            this.DayCount.Maximum = new decimal(new int[] {
            100000,
            0,
            0,
            0});
            this.DayCount.Name = "DayCount";
            this.DayCount.Size = new System.Drawing.Size(114, 20);
            this.DayCount.TabIndex = 15;
            // 
            // labelBackground
            // 
            this.labelBackground.AutoSize = true;
            this.labelBackground.Location = new System.Drawing.Point(172, 259);
            this.labelBackground.Name = "labelBackground";
            this.labelBackground.Size = new System.Drawing.Size(68, 13);
            this.labelBackground.TabIndex = 17;
            this.labelBackground.Text = "Фоны:";
            // 
            // labelColors
            // 
            this.labelColors.AutoSize = true;
            this.labelColors.Location = new System.Drawing.Point(9, 259);
            this.labelColors.Name = "labelColors";
            this.labelColors.Size = new System.Drawing.Size(54, 13);
            this.labelColors.TabIndex = 16;
            this.labelColors.Text = "Цвета:";
            // 
            // labelDataMarker
            // 
            this.labelDataMarker.AutoSize = true;
            this.labelDataMarker.Location = new System.Drawing.Point(10, 288);
            this.labelDataMarker.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelDataMarker.Name = "labelDataMarker";
            this.labelDataMarker.Size = new System.Drawing.Size(98, 13);
            this.labelDataMarker.TabIndex = 20;
            this.labelDataMarker.Text = "Данные (маркер):";
            // 
            // backgroundColorPicker
            // 
            this.backgroundColorPicker.BackColor = System.Drawing.Color.White;
            this.backgroundColorPicker.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.backgroundColorPicker.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.backgroundColorPicker.FormattingEnabled = true;
            this.backgroundColorPicker.Location = new System.Drawing.Point(112, 286);
            this.backgroundColorPicker.Margin = new System.Windows.Forms.Padding(2);
            this.backgroundColorPicker.Name = "backgroundColorPicker";
            this.backgroundColorPicker.SelectedItem = null;
            this.backgroundColorPicker.SelectedValue = System.Drawing.Color.White;
            this.backgroundColorPicker.Size = new System.Drawing.Size(119, 21);
            this.backgroundColorPicker.TabIndex = 21;
            this.backgroundColorPicker.SelectedIndexChanged += new System.EventHandler(this.backgroundColorPicker_SelectedIndexChanged);
            // 
            // downColorPicker
            // 
            this.downColorPicker.BackColor = System.Drawing.Color.White;
            this.downColorPicker.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.downColorPicker.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.downColorPicker.FormattingEnabled = true;
            this.downColorPicker.Location = new System.Drawing.Point(245, 256);
            this.downColorPicker.Name = "downColorPicker";
            this.downColorPicker.SelectedItem = null;
            this.downColorPicker.SelectedValue = System.Drawing.Color.White;
            this.downColorPicker.Size = new System.Drawing.Size(89, 21);
            this.downColorPicker.TabIndex = 19;
            this.downColorPicker.SelectedIndexChanged += new System.EventHandler(this.downColorPicker_SelectedIndexChanged);
            // 
            // upColorPicker
            // 
            this.upColorPicker.BackColor = System.Drawing.Color.White;
            this.upColorPicker.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.upColorPicker.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.upColorPicker.FormattingEnabled = true;
            this.upColorPicker.Location = new System.Drawing.Point(69, 256);
            this.upColorPicker.Name = "upColorPicker";
            this.upColorPicker.SelectedItem = null;
            this.upColorPicker.SelectedValue = System.Drawing.Color.White;
            this.upColorPicker.Size = new System.Drawing.Size(89, 21);
            this.upColorPicker.TabIndex = 18;
            this.upColorPicker.SelectedIndexChanged += new System.EventHandler(this.upColorPicker_SelectedIndexChanged);
            // 
            // ChartSettingsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(353, 312);
            this.Controls.Add(this.backgroundColorPicker);
            this.Controls.Add(this.labelDataMarker);
            this.Controls.Add(this.downColorPicker);
            this.Controls.Add(this.upColorPicker);
            this.Controls.Add(this.labelBackground);
            this.Controls.Add(this.labelColors);
            this.Controls.Add(this.DayCount);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.datePicker);
            this.Controls.Add(this.labelCount);
            this.Controls.Add(this.ChartTypeCombo);
            this.Controls.Add(this.labelChartType);
            this.Controls.Add(this.groupBoxScale);
            this.Controls.Add(this.groupBoxMarks);
            this.MinimizeBox = false;
            this.Name = "ChartSettingsForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "ChartSettingsForm";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.chartSettingsForm_FormClosing);
            this.Load += new System.EventHandler(this.ChartSettingsForm_Load);
            this.groupBoxMarks.ResumeLayout(false);
            this.groupBoxMarks.PerformLayout();
            this.groupBoxScale.ResumeLayout(false);
            this.groupBoxScale.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DayCount)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private void ChartSettingsForm_Load(object sender, System.EventArgs e)
        {

            // Runs after the constructor's defaults, so stored values override them; with no INI
            // file the defaults stay.
            LoadSettings();
            
        }
        private void chartSettingsForm_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            // Explicitly allows closing when the owner closes; for any other reason e.Cancel is
            // left as the framework set it.
            if (e.CloseReason == CloseReason.FormOwnerClosing)
            {
                e.Cancel = false;
            }
        }
       
        private void buttonOk_Click(object sender, System.EventArgs e)
        {
            int kk = 0;
            // If neither radio is checked, FScaleType keeps its previous value. It is set before
            // LoadChartSetting and ClearPanel are called.
            if (this.RadioLinearScale.Checked) { chartForm.FScaleType = 'L'; }
            else if (this.RadioArithmeticScale.Checked) { chartForm.FScaleType = 'A'; }
            chartForm.LoadChartSetting();
            chartForm.ClearPanel();
            // DayCount has no decimal places, so the value converts to a whole number, for example
            // 7m to 7.
            kk = Convert.ToInt32(DayCount.Value);
            // Only a warning: a count of 10 shows the message and is still stored as 10.
            if (kk > 7)
            {
                DialogResult result = MessageBox.Show("Слишком много точек, это может сильно замедлить быстродействие.");
            }
            Constants.USER_CHART_DAY_COUNT = kk;
            this.Hide();
            // Writes the current state of every control, including values changed by handlers
            // since Load.
            SaveSettings();
            if (this.Owner != null)
            {
                this.Owner.Focus();
            }
        }
        private void ShowAxisLabels_Click(object sender, System.EventArgs e)
        {
            if (chartForm.FChartPeriod == 'I')
            {
            }
        }

        private void ChartTypeCombo_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Maps index 0 to ChartType 3, index 1 to 2, and any other index to 4. Line and bar
            // types are refused when IDayBarSize is 0 and FChartPeriod is 'I'; candles are always
            // accepted.
            int ksj = ChartTypeCombo.SelectedIndex;
            if (ksj == 0)
            {
                if (chartForm.IDayBarSize == 0 && chartForm.FChartPeriod == 'I')
                    return;
                chartForm.ChartType = 3;
            }
            else if (ksj == 1)
            {
                if (chartForm.IDayBarSize == 0 && chartForm.FChartPeriod == 'I')
                    return;
                chartForm.ChartType = 2;
            }
            else
            {
                chartForm.ChartType = 4;
            }
        }

        /// <summary>
        /// All keys sit in section General. Booleans are written as "True" or "False" by
        /// bool.ToString, which Convert.ToBoolean in LoadSettings parses back, so each key must
        /// stay paired with the same control in both methods. The chart type is stored as
        /// SelectedIndex, so "-1" reloads as candles.
        /// </summary>
        internal void SaveSettings()
        {
            IniFile ini = new IniFile(BroadCastConverterObj.IniFolder + "./Config/C_Settings.ini");
            ini.IniWriteValue("General", "CandleCount", DayCount.Value.ToString());
            ini.IniWriteValue("General", "Stock_ChartType", ChartTypeCombo.SelectedIndex.ToString());
            ini.IniWriteValue("General", "ME_DivideDays", ShowVolume.Checked.ToString());
            ini.IniWriteValue("General", "ME_EveningSession", ShowGrid.Checked.ToString());
            ini.IniWriteValue("General", "ME_KCT", ShowTimeAxis.Checked.ToString());
            ini.IniWriteValue("General", "ME_MA", ShowLegend.Checked.ToString());
            ini.IniWriteValue("General", "ME_TF", ShowTrendLines.Checked.ToString());
            ini.IniWriteValue("General", "ME_Am", ShowAxisLabels.Checked.ToString());
            ini.IniWriteValue("General", "ME_DL", ShowMovingAverage.Checked.ToString());
            ini.IniWriteValue("General", "ME_DC", ShowPriceLabels.Checked.ToString());
            ini.IniWriteValue("General", "ME_DH", ShowTickSize.Checked.ToString());
            ini.IniWriteValue("General", "ME_SE", ShowOpenInterest.Checked.ToString());
            ini.IniWriteValue("General", "ME_MA_TF", ShowHighLow.Checked.ToString());
            ini.IniWriteValue("General", "S_SCALEL", RadioLinearScale.Checked.ToString());
            ini.IniWriteValue("General", "S_SCALEADAPT", RadioArithmeticScale.Checked.ToString());
            ini.IniWriteValue("General", "S_UPCL", upColorPicker.SelectedText.ToString());
            ini.IniWriteValue("General", "S_DWNCL", downColorPicker.SelectedText.ToString());
            ini.IniWriteValue("General", "ME_BCKGRND", backgroundColorPicker.SelectedText.ToString());
            ini.IniWriteValue("General", "ME_FLOATO", ShowFloatingData.Checked.ToString());
        }
        /// <summary>
        /// Steps run in order inside one try. If any read or conversion throws, the rest are
        /// skipped silently, and controls keep whatever was set before the failure.
        /// </summary>
        internal void LoadSettings()
        {
            try
            {
                IniFile ini = new IniFile(BroadCastConverterObj.IniFolder + "./Config/C_Settings.ini");
                if (File.Exists(BroadCastConverterObj.IniFolder + "./Config/C_Settings.ini"))
                {
                    
                        // There is no INI key for this box; it mirrors the chart's current
                        // isLoadingData instead.
                        ShowDataLabels.Checked = chartForm.isLoadingData;
                        
                        // Each assignment that changes a box raises its CheckedChanged handler,
                        // which updates the matching chart field.
                        this.ShowVolume.Checked = Convert.ToBoolean(ini.IniReadValue("General", "ME_DivideDays"));
                        this.ShowGrid.Checked = Convert.ToBoolean(ini.IniReadValue("General", "ME_EveningSession"));
                        this.ShowTimeAxis.Checked = Convert.ToBoolean(ini.IniReadValue("General", "ME_KCT"));
                        this.ShowLegend.Checked = Convert.ToBoolean(ini.IniReadValue("General", "ME_MA"));
                        this.ShowTrendLines.Checked = Convert.ToBoolean(ini.IniReadValue("General", "ME_TF"));
                        this.ShowAxisLabels.Checked = Convert.ToBoolean(ini.IniReadValue("General", "ME_Am"));
                        this.ShowMovingAverage.Checked = Convert.ToBoolean(ini.IniReadValue("General", "ME_DL"));
                        this.ShowPriceLabels.Checked = Convert.ToBoolean(ini.IniReadValue("General", "ME_DC"));
                        this.ShowTickSize.Checked = Convert.ToBoolean(ini.IniReadValue("General", "ME_DH"));
                        this.ShowOpenInterest.Checked = Convert.ToBoolean(ini.IniReadValue("General", "ME_SE"));
                        this.ShowHighLow.Checked = Convert.ToBoolean(ini.IniReadValue("General", "ME_MA_TF"));
                        this.RadioLinearScale.Checked = Convert.ToBoolean(ini.IniReadValue("General", "S_SCALEL"));
                        this.RadioArithmeticScale.Checked = Convert.ToBoolean(ini.IniReadValue("General", "S_SCALEADAPT"));

                        // A value outside 0..100000 makes NumericUpDown throw, which skips the
                        // chart type, colors and floating-data lines below.
                        DayCount.Value = Convert.ToInt32(ini.IniReadValue("General", "CandleCount"));

                        // Sets the displayed item by its text. Any stored value other than "0" or
                        // "1" falls through to candles.
                        if (Convert.ToString(ini.IniReadValue("General", "Stock_ChartType")) == "0") ChartTypeCombo.Text = "Лин. графики";
                        else if (Convert.ToString(ini.IniReadValue("General", "Stock_ChartType")) == "1") ChartTypeCombo.Text = "Бары";
                        else ChartTypeCombo.Text = "Свечи";


                        upColorPicker.SelectedText = Convert.ToString(ini.IniReadValue("General", "S_UPCL"));
                        downColorPicker.SelectedText = Convert.ToString(ini.IniReadValue("General", "S_DWNCL"));
                        backgroundColorPicker.SelectedText = Convert.ToString(ini.IniReadValue("General", "ME_BCKGRND"));

                        // ShowFloatingData reacts to Click, not CheckedChanged, so loading sets
                        // the box but leaves chartForm.floatingDataWindow untouched.
                        ShowFloatingData.Checked = Convert.ToBoolean(ini.IniReadValue("General", "ME_FLOATO"));
                    
                }

            }
            catch (Exception)
            {

            }            
        }

       

        /// <summary>
        /// This handler and the ones below copy one checkbox's Checked value onto one chart field.
        /// They run for user clicks and for programmatic changes from the constructor and
        /// LoadSettings.
        /// </summary>
        private void ShowDataLabels_CheckedChanged(object sender, System.EventArgs e)
        {
            if (ShowDataLabels.Checked)
                chartForm.isLoadingData = true;
            else
                chartForm.isLoadingData = false;
        }

        private void ShowVolume_CheckedChanged(object sender, System.EventArgs e)
        {
            if (ShowVolume.Checked)
                chartForm.isDragging3 = true;
            else
                chartForm.isDragging3 = false;
        }

        private void ShowTimeAxis_CheckedChanged(object sender, System.EventArgs e)
        {
            if (ShowTimeAxis.Checked)
                chartForm.isSyncing = true;
            else
                chartForm.isSyncing = false;
        }

        private void ShowGrid_CheckedChanged(object sender, System.EventArgs e)
        {
            if (ShowGrid.Checked)
                chartForm.isCrosshairVisible = true;
            else
                chartForm.isCrosshairVisible = false;
        }

        private void ShowLegend_CheckedChanged(object sender, System.EventArgs e)
        {
            if (ShowLegend.Checked)
                chartForm.isZoomed = true;
            else
                chartForm.isZoomed = false;
        }

        private void ShowTrendLines_CheckedChanged(object sender, System.EventArgs e)
        {
            if (ShowTrendLines.Checked)
                chartForm.isLogScale = true;
            else
                chartForm.isLogScale = false;
        }

        private void ShowMovingAverage_CheckedChanged(object sender, System.EventArgs e)
        {
            if (ShowMovingAverage.Checked)
                chartForm.ShowUpperLine = true;
            else
                chartForm.ShowUpperLine = false;

        }

        private void ShowPriceLabels_CheckedChanged(object sender, System.EventArgs e)
        {
            if (ShowPriceLabels.Checked)
                chartForm.ShowLowerLine = true;
            else
                chartForm.ShowLowerLine = false;
        }

        /// <summary>
        /// Drives isAutoScale; the constructor's default of checked sets it true before Load runs.
        /// </summary>
        private void ShowHighLow_CheckedChanged(object sender, System.EventArgs e)
        {
            if (ShowHighLow.Checked)
            {
                chartForm.isAutoScale = true;
            }
            else
            {
                chartForm.isAutoScale = false;
            }
        }

        /// <summary>
        /// Color.FromName returns a color with ARGB 0 for a name it does not know. The up color
        /// goes to the chart's downPen and downBrush.
        /// </summary>
        private void upColorPicker_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            String sas = upColorPicker.SelectedText.ToString();
            Constants.UpColor = Color.FromName(sas);
            chartForm.downPen.Color = Constants.UpColor;
            chartForm.downBrush.Color = Constants.UpColor;
        }

        /// <summary>
        /// The down color goes to the chart's downPen2 and downBrush2, separate from the up-color
        /// pair.
        /// </summary>
        private void downColorPicker_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            String sas = downColorPicker.SelectedText.ToString();
            Constants.DownColor = Color.FromName(sas);
            chartForm.downPen2.Color = Constants.DownColor;
            chartForm.downBrush2.Color = Constants.DownColor;
        }

        /// <summary>
        /// Stores the background in Constants and copies it to the chart's ColorBackGround.
        /// </summary>
        private void backgroundColorPicker_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            String sas = backgroundColorPicker.SelectedText.ToString();
            Constants.Bckgrnd = Color.FromName(sas);
            chartForm.ColorBackGround = Constants.Bckgrnd;
        }

        /// <summary>
        /// CheckBox toggles Checked before raising Click, so the state read here is already the new
        /// one.
        /// </summary>
        private void ShowFloatingData_Click(object sender, System.EventArgs e)
        {
            if (this.ShowFloatingData.Checked)
                chartForm.floatingDataWindow = true;
            else
                chartForm.floatingDataWindow = false;
        }

       
    }


}
