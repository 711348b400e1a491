/*
 * Shows a small window of period buttons and a free-entry box that switch the bar period of an
 * attached chart form. Every button sends its own caption through SelectPeriod. The text box sends
 * a typed number through its Leave handler, which Enter also triggers. Numeric input sets the
 * chart's bar size to minutes times 60. The chart's existing trade data is then regrouped locally,
 * or the converter is asked for a fresh chart, and the chart panel is redrawn. Closing only hides
 * the window, so one instance is reused until its owner closes.
 */
using System;
using System.Windows.Forms;

using CalmeTra;

namespace ColorPickerUi {
    class PeriodPickerForm : Form {
        private Button topButton1;
        private Button topButton2;
        private Button topButton4;
        private Button topButton5;
        private Button topButton6;
        private Button topButton7;
        private Button topButton8;
        private Button topButton9;

        private TextBox periodTextBox;

        private Button bottomButton1;
        private Button bottomButton2;
        private Button bottomButton3;
        private Button bottomButton4;
        private Button bottomButton5;
        private Button bottomButton6;

        private Label unitLabel;

        private Button topButton3;
        /// <summary>
        /// Every handler reads and writes this chart's period state. It is set once in the
        /// constructor, and the handlers do not check it for null.
        /// </summary>
        private FrmChartNew chartForm;
        private BroadCastConverterObj broadCastConverter;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Theme colors are set after InitializeComponent because that call creates the buttons.
        /// The text box and label get no explicit colors here.
        /// </summary>
        public PeriodPickerForm(FrmChartNew chart, BroadCastConverterObj converter) {
            InitializeComponent();
            chartForm = chart;
            broadCastConverter = converter;

            this.BackColor = Constants.MODULE_BACK_COLOR;
            this.ForeColor = Constants.MODULE_FORE_COLOR;

            topButton1.BackColor = Constants.MODULE_BACK_COLOR;
            topButton1.ForeColor = Constants.MODULE_FORE_COLOR;

            topButton2.BackColor = Constants.MODULE_BACK_COLOR;
            topButton2.ForeColor = Constants.MODULE_FORE_COLOR;

            topButton3.BackColor = Constants.MODULE_BACK_COLOR;
            topButton3.ForeColor = Constants.MODULE_FORE_COLOR;

            bottomButton1.BackColor = Constants.MODULE_BACK_COLOR;
            bottomButton1.ForeColor = Constants.MODULE_FORE_COLOR;

            topButton4.BackColor = Constants.MODULE_BACK_COLOR;
            topButton4.ForeColor = Constants.MODULE_FORE_COLOR;

            bottomButton2.BackColor = Constants.MODULE_BACK_COLOR;
            bottomButton2.ForeColor = Constants.MODULE_FORE_COLOR;

            topButton5.BackColor = Constants.MODULE_BACK_COLOR;
            topButton5.ForeColor = Constants.MODULE_FORE_COLOR;

            bottomButton3.BackColor = Constants.MODULE_BACK_COLOR;
            bottomButton3.ForeColor = Constants.MODULE_FORE_COLOR;

            bottomButton4.BackColor = Constants.MODULE_BACK_COLOR;
            bottomButton4.ForeColor = Constants.MODULE_FORE_COLOR;

            bottomButton5.BackColor = Constants.MODULE_BACK_COLOR;
            bottomButton5.ForeColor = Constants.MODULE_FORE_COLOR;

            bottomButton6.BackColor = Constants.MODULE_BACK_COLOR;
            bottomButton6.ForeColor = Constants.MODULE_FORE_COLOR;

            topButton6.BackColor = Constants.MODULE_BACK_COLOR;
            topButton6.ForeColor = Constants.MODULE_FORE_COLOR;

            topButton7.BackColor = Constants.MODULE_BACK_COLOR;
            topButton7.ForeColor = Constants.MODULE_FORE_COLOR;

            topButton8.BackColor = Constants.MODULE_BACK_COLOR;
            topButton8.ForeColor = Constants.MODULE_FORE_COLOR;

            topButton9.BackColor = Constants.MODULE_BACK_COLOR;
            topButton9.ForeColor = Constants.MODULE_FORE_COLOR;
        }

        protected override void Dispose(bool disposing) {
            if(disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            topButton1 = new Button();
            topButton2 = new Button();
            topButton4 = new Button();
            topButton5 = new Button();
            topButton6 = new Button();
            topButton7 = new Button();
            topButton8 = new Button();
            topButton9 = new Button();
            periodTextBox = new TextBox();
            bottomButton1 = new Button();
            bottomButton2 = new Button();
            bottomButton3 = new Button();
            bottomButton4 = new Button();
            bottomButton5 = new Button();
            bottomButton6 = new Button();

            unitLabel = new Label();
            topButton3 = new Button();
            SuspendLayout();
// topButton1
            topButton1.Location = new System.Drawing.Point(-1, 1);
            topButton1.Name = EmbeddedStringTable.ReadString(16505);
            topButton1.Size = new System.Drawing.Size(25, 29);
            topButton1.TabIndex = 0;
            topButton1.Text = EmbeddedStringTable.ReadString(10790);
            topButton1.UseVisualStyleBackColor = true;
            topButton1.Click += new EventHandler(PeriodButton_Click);
// topButton2
            topButton2.Location = new System.Drawing.Point(24, 1);
            topButton2.Name = EmbeddedStringTable.ReadString(16520);
            topButton2.Size = new System.Drawing.Size(26, 29);
            topButton2.TabIndex = 1;
            topButton2.Text = EmbeddedStringTable.ReadString(10677);
            topButton2.UseVisualStyleBackColor = true;
            topButton2.Click += new EventHandler(PeriodButton_Click);
// topButton4
            topButton4.Location = new System.Drawing.Point(76, 1);
            topButton4.Name = EmbeddedStringTable.ReadString(16535);
            topButton4.Size = new System.Drawing.Size(26, 29);
            topButton4.TabIndex = 2;
            topButton4.Text = EmbeddedStringTable.ReadString(16550);
            topButton4.UseVisualStyleBackColor = true;
            topButton4.Click += new EventHandler(PeriodButton_Click);
// topButton5
            topButton5.Location = new System.Drawing.Point(102, 1);
            topButton5.Name = EmbeddedStringTable.ReadString(16553);
            topButton5.Size = new System.Drawing.Size(26, 29);
            topButton5.TabIndex = 3;
            topButton5.Text = EmbeddedStringTable.ReadString(16568);
            topButton5.UseVisualStyleBackColor = true;
            topButton5.Click += new EventHandler(PeriodButton_Click);
// topButton6
            topButton6.Location = new System.Drawing.Point(128, 1);
            topButton6.Name = EmbeddedStringTable.ReadString(16571);
            topButton6.Size = new System.Drawing.Size(27, 29);
            topButton6.TabIndex = 4;
            topButton6.Text = EmbeddedStringTable.ReadString(16588);
            topButton6.UseVisualStyleBackColor = true;
            topButton6.Click += new EventHandler(PeriodButton_Click);
// topButton7
            topButton7.Location = new System.Drawing.Point(155, 1);
            topButton7.Name = EmbeddedStringTable.ReadString(16593);
            topButton7.Size = new System.Drawing.Size(27, 29);
            topButton7.TabIndex = 5;
            topButton7.Text = EmbeddedStringTable.ReadString(16610);
            topButton7.UseVisualStyleBackColor = true;
            topButton7.Click += new EventHandler(PeriodButton_Click);
// topButton8
            topButton8.Location = new System.Drawing.Point(182, 1);
            topButton8.Name = EmbeddedStringTable.ReadString(16615);
            topButton8.Size = new System.Drawing.Size(27, 29);
            topButton8.TabIndex = 6;
            topButton8.Text = EmbeddedStringTable.ReadString(16632);
            topButton8.UseVisualStyleBackColor = true;
            topButton8.Click += new EventHandler(PeriodButton_Click);
// topButton9
            topButton9.Location = new System.Drawing.Point(209, 1);
            topButton9.Name = EmbeddedStringTable.ReadString(16637);
            topButton9.Size = new System.Drawing.Size(27, 29);
            topButton9.TabIndex = 7;
            topButton9.Text = EmbeddedStringTable.ReadString(16654);
            topButton9.UseVisualStyleBackColor = true;
            topButton9.Click += new EventHandler(PeriodButton_Click);
// periodTextBox
            periodTextBox.Location = new System.Drawing.Point(239, 6);
            periodTextBox.Name = EmbeddedStringTable.ReadString(16659);
            periodTextBox.Size = new System.Drawing.Size(48, 20);
            periodTextBox.TabIndex = 8;
            periodTextBox.KeyDown += new KeyEventHandler(PeriodTextBox_KeyDown);
            periodTextBox.Leave += new EventHandler(PeriodTextBox_Leave);
// bottomButton1
            bottomButton1.Location = new System.Drawing.Point(-1, 28);
            bottomButton1.Name = EmbeddedStringTable.ReadString(16688);
            bottomButton1.Size = new System.Drawing.Size(25, 29);
            bottomButton1.TabIndex = 9;
            bottomButton1.Text = EmbeddedStringTable.ReadString(9006);
            bottomButton1.UseVisualStyleBackColor = true;
            bottomButton1.Click += new EventHandler(PeriodButton_Click);
// bottomButton2
            bottomButton2.Location = new System.Drawing.Point(24, 28);
            bottomButton2.Name = EmbeddedStringTable.ReadString(16703);
            bottomButton2.Size = new System.Drawing.Size(25, 29);
            bottomButton2.TabIndex = 10;
            bottomButton2.Text = EmbeddedStringTable.ReadString(9009);
            bottomButton2.UseVisualStyleBackColor = true;
            bottomButton2.Click += new EventHandler(PeriodButton_Click);
// bottomButton3
            bottomButton3.Location = new System.Drawing.Point(49, 28);
            bottomButton3.Name = EmbeddedStringTable.ReadString(16718);
            bottomButton3.Size = new System.Drawing.Size(25, 29);
            bottomButton3.TabIndex = 11;
            bottomButton3.Text = EmbeddedStringTable.ReadString(9012);
            bottomButton3.UseVisualStyleBackColor = true;
            bottomButton3.Click += new EventHandler(PeriodButton_Click);
// bottomButton4
            bottomButton4.Location = new System.Drawing.Point(74, 28);
            bottomButton4.Name = EmbeddedStringTable.ReadString(16733);
            bottomButton4.Size = new System.Drawing.Size(25, 29);
            bottomButton4.TabIndex = 12;
            bottomButton4.Text = EmbeddedStringTable.ReadString(9015);
            bottomButton4.UseVisualStyleBackColor = true;
            bottomButton4.Click += new EventHandler(PeriodButton_Click);
// bottomButton5
            bottomButton5.Location = new System.Drawing.Point(99, 28);
            bottomButton5.Name = EmbeddedStringTable.ReadString(16748);
            bottomButton5.Size = new System.Drawing.Size(25, 29);
            bottomButton5.TabIndex = 13;
            bottomButton5.Text = EmbeddedStringTable.ReadString(9033);
            bottomButton5.UseVisualStyleBackColor = true;
            bottomButton5.Click += new EventHandler(PeriodButton_Click);
// bottomButton6
            bottomButton6.Location = new System.Drawing.Point(124, 28);
            bottomButton6.Name = EmbeddedStringTable.ReadString(16763);
            bottomButton6.Size = new System.Drawing.Size(25, 29);
            bottomButton6.TabIndex = 14;
            bottomButton6.Text = EmbeddedStringTable.ReadString(9018);
            bottomButton6.UseVisualStyleBackColor = true;
            bottomButton6.Click += new EventHandler(PeriodButton_Click);
// unitLabel
            unitLabel.AutoSize = true;
            unitLabel.Location = new System.Drawing.Point(289, 10);
            unitLabel.Name = EmbeddedStringTable.ReadString(451);
            unitLabel.Size = new System.Drawing.Size(29, 13);
            unitLabel.TabIndex = 15;
            unitLabel.Text = EmbeddedStringTable.ReadString(16778);
// topButton3
            topButton3.Location = new System.Drawing.Point(50, 1);
            topButton3.Name = EmbeddedStringTable.ReadString(16787);
            topButton3.Size = new System.Drawing.Size(26, 29);
            topButton3.TabIndex = 16;
            topButton3.Text = EmbeddedStringTable.ReadString(16802);
            topButton3.UseVisualStyleBackColor = true;
            topButton3.Click += new EventHandler(PeriodButton_Click);
// PeriodPickerForm
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(316, 58);
            Controls.Add(bottomButton3);
            Controls.Add(topButton3);
            Controls.Add(unitLabel);
            Controls.Add(bottomButton6);
            Controls.Add(bottomButton5);
            Controls.Add(bottomButton4);
            Controls.Add(bottomButton2);
            Controls.Add(bottomButton1);
            Controls.Add(periodTextBox);
            Controls.Add(topButton9);
            Controls.Add(topButton8);
            Controls.Add(topButton7);
            Controls.Add(topButton6);
            Controls.Add(topButton5);
            Controls.Add(topButton4);
            Controls.Add(topButton2);
            Controls.Add(topButton1);
            MaximizeBox = false;
            MinimizeBox = false;
            Name = EmbeddedStringTable.ReadString(16805);
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = EmbeddedStringTable.ReadString(16836);
            FormClosing += new FormClosingEventHandler(PeriodPickerForm_FormClosing);
            ResumeLayout(false);
            PerformLayout();
        }

        /// <summary>
        /// The clicked button's caption is the period value, so changing a button's Text changes
        /// what it selects. The window hides after each pick.
        /// </summary>
        private void PeriodButton_Click(object sender, EventArgs e) {
            string period = ((Button)sender).Text;
            SelectPeriod(period);
            Hide();
        }

        private void PeriodPickerForm_FormClosing(object sender, FormClosingEventArgs e) {
            // Any close other than the owner closing is turned into a hide, so the instance and
            // its controls stay alive for the next use. Focus goes back to the owner window if one
            // is set.
            if(e.CloseReason != CloseReason.FormOwnerClosing) {
                e.Cancel = true;
                Hide();
                if(Owner != null) {
                    Owner.Select();
                }
            } else {
                e.Cancel = false;
            }
        }

        private void PeriodTextBox_Leave(object sender, EventArgs e) {
            Hide();
            float enteredValue;
            // Text that does not parse leaves the chart unchanged, but the window is already
            // hidden.
            if(!float.TryParse(periodTextBox.Text, out enteredValue)) {
                return;
            }
            // Fractions are truncated and anything below one is raised to one. For example, "2.7"
            // gives 2 and a bar size of 120, while "0" or "-3" gives 1 and a bar size of 60.
            int ua = (int)Math.Max(1, Math.Truncate(enteredValue));
            chartForm.IDayBarSize = (ushort)(ua * 60);
            if(ua > 0) {
                chartForm.FChartPeriod = '7';
                // When trade data is already loaded, the bars are rebuilt in place from it.
                // Otherwise chartRequested is set and a new chart is requested with period code
                // '7'.
                if(chartForm.tradeMarkers != null && chartForm.tradeMarkers.Length > 0) {
                    chartForm.AggregateWeeklyBars(chartForm.FChartPeriod);
                    chartForm.BasicsMinMax();
                    chartForm.chartPanel.Invalidate();
                } else {
                    chartForm.chartRequested = true;
                    broadCastConverter.ShowChartFor(chartForm.FExch, chartForm.FCode, chartForm.FName, '7', -1);
                    chartForm.chartPanel.Invalidate();
                }
            } else if(ua == 0) {
                chartForm.chartRequested = true;
                chartForm.FChartPeriod = 'I';
                broadCastConverter.ShowChartFor(chartForm.FExch, chartForm.FCode, chartForm.FName, 'I', -1);
                chartForm.chartPanel.Invalidate();
            }
        }

        private void PeriodTextBox_KeyDown(object sender, KeyEventArgs e) {
            // Enter applies the typed value the same way as leaving the box does.
            if(e.KeyCode == Keys.Return) {
                PeriodTextBox_Leave(sender, e);
            }
        }

        public void SelectPeriod(string period) {
            int minutes;
            // A numeric caption is treated as a bar length in minutes. For "15" the bar size
            // becomes 900 and the period code becomes '7'.
            bool parsed = int.TryParse(period, out minutes);
            if(parsed) {
                chartForm.IDayBarSize = (ushort)(minutes * 60);
                if(minutes > 0) {
                    chartForm.FChartPeriod = '7';
                    if(chartForm.tradeMarkers != null && chartForm.tradeMarkers.Length > 0) {
                        // Here the regrouping gets the caption's first character, not
                        // FChartPeriod. For "15" that character is '1'.
                        chartForm.AggregateWeeklyBars(period[0]);
                        chartForm.BasicsMinMax();
                        chartForm.chartPanel.Invalidate();
                    } else {
                        chartForm.chartRequested = true;
                        broadCastConverter.ShowChartFor(chartForm.FExch, chartForm.FCode, chartForm.FName, '7', -1);
                        chartForm.chartPanel.Invalidate();
                    }
                } else if(minutes == 0) {
                    chartForm.chartRequested = true;
                    chartForm.FChartPeriod = 'I';
                    broadCastConverter.ShowChartFor(chartForm.FExch, chartForm.FCode, chartForm.FName, 'I', -1);
                    chartForm.chartPanel.Invalidate();
                }
            } else {
                // A caption that is not a number is not a minute count. Its first character goes
                // straight to the converter as the period code.
                chartForm.chartRequested = true;
                broadCastConverter.ShowChartFor(chartForm.FExch, chartForm.FCode, chartForm.FName, period[0], -1);
                chartForm.chartPanel.Invalidate();
            }
        }
    }
}
