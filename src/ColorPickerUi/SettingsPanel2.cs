namespace ColorPickerUi
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    // The parameter page of the Strategy_Pro study (tab 1 of ColorPickerForm): the signal lines of the
    // two sides, the measures and options; StrategyPanel.StrategySettings holds the money and stop rules.
    class SettingsPanel2 : System.Windows.Forms.UserControl
    {
        public System.Windows.Forms.ComboBox PrimaryComboFirst;
        public System.Windows.Forms.ComboBox PrimaryComboSub;
        public System.Windows.Forms.ComboBox PrimaryComboAlt;
        public System.Windows.Forms.ComboBox PrimaryComboLow;
        public System.Windows.Forms.ComboBox PrimaryComboTop;
        public System.Windows.Forms.ComboBox PrimaryComboHigh;
        public System.Windows.Forms.ComboBox PrimaryComboMid;
        public System.Windows.Forms.ComboBox SecondaryComboFirst;
        public System.Windows.Forms.ComboBox SecondaryComboBottom;
        public System.Windows.Forms.ComboBox SecondaryComboSub;
        public System.Windows.Forms.ComboBox SecondaryComboLow;
        public System.Windows.Forms.ComboBox SecondaryComboTop;
        public System.Windows.Forms.ComboBox SecondaryComboMid;
        public System.Windows.Forms.ComboBox SecondaryComboAlt;
        public System.Windows.Forms.ComboBox MeasureComboB;
        public System.Windows.Forms.ComboBox MeasureComboA;
        public System.Windows.Forms.ComboBox OptionComboB;
        public System.Windows.Forms.ComboBox OptionComboA;
        public System.Windows.Forms.NumericUpDown MeasureUpDownHiddenB;
        public System.Windows.Forms.NumericUpDown MeasureUpDownD;
        public System.Windows.Forms.NumericUpDown MeasureUpDownC;
        public System.Windows.Forms.NumericUpDown MeasureUpDownB;
        public System.Windows.Forms.NumericUpDown MeasureUpDownHidden;
        public System.Windows.Forms.NumericUpDown MeasureUpDownA;
        public System.Windows.Forms.NumericUpDown OptionUpDownB;
        public System.Windows.Forms.NumericUpDown OptionUpDownA;
        public System.Windows.Forms.NumericUpDown OptionUpDownC;
        public System.Windows.Forms.NumericUpDown ModeUpDown;
        public System.Windows.Forms.CheckBox ShowLabels;
        public System.Windows.Forms.CheckBox ShowLines;
        public System.Windows.Forms.CheckBox ShowMarkers;
        public System.Windows.Forms.TextBox PathTextBox;
        public System.Windows.Forms.Label SecretLabel;
        public System.Windows.Forms.TextBox SecretTextBox;
        public System.Windows.Forms.Button SettingsButton;
        internal ColorPickerForm StrategyPanel;
        private System.ComponentModel.IContainer components = null;

        public SettingsPanel2(ColorPickerForm owner)
        {
            InitializeComponent();
            StrategyPanel = owner;
            this.BackColor = CalmeTra.Constants.MODULE_BACK_COLOR;
            this.ForeColor = CalmeTra.Constants.MODULE_FORE_COLOR;
            // Each box gets its caption on its left: what the first commit's back-test does with its value (the long and
            // short entry, entry filter and exit signals, stop lines and their columns of TradeSimulator.SimulateTrades2
            // and BuildChartSeries, the trade prices, and the _SystemOption settings these fields hold), in the string
            // table's words where it has them.
            Control[] boxes = { PrimaryComboFirst, PrimaryComboSub, PrimaryComboAlt, PrimaryComboLow, PrimaryComboTop, PrimaryComboHigh, PrimaryComboMid,
                SecondaryComboFirst, SecondaryComboBottom, SecondaryComboSub, SecondaryComboLow, SecondaryComboTop, SecondaryComboMid, SecondaryComboAlt,
                MeasureComboB, MeasureComboA, OptionComboB, OptionComboA, MeasureUpDownHiddenB, MeasureUpDownD, MeasureUpDownC, MeasureUpDownB,
                MeasureUpDownHidden, MeasureUpDownA, OptionUpDownB, OptionUpDownA, OptionUpDownC, ModeUpDown,
                ShowLabels, ShowLines, ShowMarkers, PathTextBox, SecretLabel, SecretTextBox, SettingsButton };
            string[] captions = { EmbeddedStringTable.ReadString(11437), "Long Entry Filter", EmbeddedStringTable.ReadString(9632), EmbeddedStringTable.ReadString(9613),
                "Long Entry Column", "Long Filter Column", "Long Exit Column", EmbeddedStringTable.ReadString(11485), "Short Entry Filter",
                EmbeddedStringTable.ReadString(9562), EmbeddedStringTable.ReadString(9685), "Short Entry Column", "Short Filter Column", "Short Exit Column",
                "Stops In", "Entry At", "Entry Price", "Exit Price", "Stop Loss", "Profit Target", "Trail Activation", "Trailing Stop",
                "Stop Buffer", "Slippage %", "Entry Delay", "Exit Delay", "Re-entry Distance", "Market Close Time" };
            for (int i = 0; i < boxes.Length; i++)
            {
                boxes[i].SetBounds(124 + 284 * (boxes[i].Left / 210), boxes[i].Top, Math.Min(boxes[i].Width, 160), boxes[i].Height);
                if (i < captions.Length)
                    Controls.Add(new Label { Text = captions[i], Location = new Point(boxes[i].Left - 116, boxes[i].Top + 3), Size = new Size(112, 18) });
            }
        }

        // PopulateControls names the same controls differently.
        public System.Windows.Forms.ComboBox FirstStudy { get { return PrimaryComboFirst; } }
        public System.Windows.Forms.ComboBox FirstField { get { return PrimaryComboSub; } }
        public System.Windows.Forms.ComboBox FirstAlign { get { return PrimaryComboAlt; } }
        public System.Windows.Forms.ComboBox FirstSpacing { get { return PrimaryComboLow; } }
        public System.Windows.Forms.ComboBox Window { get { return PrimaryComboTop; } }
        public System.Windows.Forms.ComboBox Comparison { get { return PrimaryComboHigh; } }
        public System.Windows.Forms.ComboBox Decision { get { return PrimaryComboMid; } }
        public System.Windows.Forms.ComboBox SecondStudy { get { return SecondaryComboFirst; } }
        public System.Windows.Forms.ComboBox SecondField { get { return SecondaryComboBottom; } }
        public System.Windows.Forms.ComboBox SecondChannel { get { return SecondaryComboSub; } }
        public System.Windows.Forms.ComboBox SecondSpacing { get { return SecondaryComboLow; } }
        public System.Windows.Forms.ComboBox ExpressionEntry { get { return SecondaryComboTop; } }
        public System.Windows.Forms.ComboBox DateCounter { get { return SecondaryComboMid; } }
        public System.Windows.Forms.ComboBox SecondColor { get { return SecondaryComboAlt; } }
        public System.Windows.Forms.ComboBox PriceSource { get { return MeasureComboB; } }
        public System.Windows.Forms.NumericUpDown HRel { get { return MeasureUpDownHiddenB; } }
        public System.Windows.Forms.NumericUpDown VRel { get { return MeasureUpDownD; } }
        public System.Windows.Forms.NumericUpDown PriceVit { get { return MeasureUpDownC; } }
        public System.Windows.Forms.NumericUpDown PriceVini { get { return MeasureUpDownB; } }
        public System.Windows.Forms.NumericUpDown PriceHit { get { return MeasureUpDownHidden; } }
        public System.Windows.Forms.NumericUpDown PriceHini { get { return MeasureUpDownA; } }
        public System.Windows.Forms.ComboBox LenSI { get { return MeasureComboA; } }
        public System.Windows.Forms.ComboBox ScriptSignals { get { return OptionComboB; } }
        public System.Windows.Forms.ComboBox TradeFilter { get { return OptionComboA; } }
        public System.Windows.Forms.NumericUpDown LengthInput { get { return OptionUpDownB; } }
        public System.Windows.Forms.NumericUpDown PeriodInput { get { return OptionUpDownA; } }
        public System.Windows.Forms.NumericUpDown ThresholdInput { get { return OptionUpDownC; } }
        public System.Windows.Forms.NumericUpDown Priority { get { return ModeUpDown; } }

        protected override void Dispose(bool disposing)
        {
            if(disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        private void InitializeComponent()
        {
            this.PrimaryComboFirst = new System.Windows.Forms.ComboBox();
            this.PrimaryComboSub = new System.Windows.Forms.ComboBox();
            this.PrimaryComboAlt = new System.Windows.Forms.ComboBox();
            this.PrimaryComboLow = new System.Windows.Forms.ComboBox();
            this.PrimaryComboTop = new System.Windows.Forms.ComboBox();
            this.PrimaryComboHigh = new System.Windows.Forms.ComboBox();
            this.PrimaryComboMid = new System.Windows.Forms.ComboBox();
            this.SecondaryComboFirst = new System.Windows.Forms.ComboBox();
            this.SecondaryComboBottom = new System.Windows.Forms.ComboBox();
            this.SecondaryComboSub = new System.Windows.Forms.ComboBox();
            this.SecondaryComboLow = new System.Windows.Forms.ComboBox();
            this.SecondaryComboTop = new System.Windows.Forms.ComboBox();
            this.SecondaryComboMid = new System.Windows.Forms.ComboBox();
            this.SecondaryComboAlt = new System.Windows.Forms.ComboBox();
            this.MeasureComboB = new System.Windows.Forms.ComboBox();
            this.MeasureComboA = new System.Windows.Forms.ComboBox();
            this.OptionComboB = new System.Windows.Forms.ComboBox();
            this.OptionComboA = new System.Windows.Forms.ComboBox();
            this.MeasureUpDownHiddenB = new System.Windows.Forms.NumericUpDown();
            this.MeasureUpDownD = new System.Windows.Forms.NumericUpDown();
            this.MeasureUpDownC = new System.Windows.Forms.NumericUpDown();
            this.MeasureUpDownB = new System.Windows.Forms.NumericUpDown();
            this.MeasureUpDownHidden = new System.Windows.Forms.NumericUpDown();
            this.MeasureUpDownA = new System.Windows.Forms.NumericUpDown();
            this.OptionUpDownB = new System.Windows.Forms.NumericUpDown();
            this.OptionUpDownA = new System.Windows.Forms.NumericUpDown();
            this.OptionUpDownC = new System.Windows.Forms.NumericUpDown();
            this.ModeUpDown = new System.Windows.Forms.NumericUpDown();
            this.ShowLabels = new System.Windows.Forms.CheckBox();
            this.ShowLines = new System.Windows.Forms.CheckBox();
            this.ShowMarkers = new System.Windows.Forms.CheckBox();
            this.PathTextBox = new System.Windows.Forms.TextBox();
            this.SecretLabel = new System.Windows.Forms.Label();
            this.SecretTextBox = new System.Windows.Forms.TextBox();
            this.SettingsButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // PrimaryComboFirst
            // 
            this.PrimaryComboFirst.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.PrimaryComboFirst.Location = new System.Drawing.Point(8, 8);
            this.PrimaryComboFirst.Name = "PrimaryComboFirst";
            this.PrimaryComboFirst.Size = new System.Drawing.Size(200, 21);
            this.PrimaryComboFirst.TabIndex = 0;
            // 
            // PrimaryComboSub
            // 
            this.PrimaryComboSub.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.PrimaryComboSub.Location = new System.Drawing.Point(8, 34);
            this.PrimaryComboSub.Name = "PrimaryComboSub";
            this.PrimaryComboSub.Size = new System.Drawing.Size(200, 21);
            this.PrimaryComboSub.TabIndex = 1;
            // 
            // PrimaryComboAlt
            // 
            this.PrimaryComboAlt.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.PrimaryComboAlt.Location = new System.Drawing.Point(8, 60);
            this.PrimaryComboAlt.Name = "PrimaryComboAlt";
            this.PrimaryComboAlt.Size = new System.Drawing.Size(200, 21);
            this.PrimaryComboAlt.TabIndex = 2;
            // 
            // PrimaryComboLow
            // 
            this.PrimaryComboLow.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.PrimaryComboLow.Location = new System.Drawing.Point(8, 86);
            this.PrimaryComboLow.Name = "PrimaryComboLow";
            this.PrimaryComboLow.Size = new System.Drawing.Size(200, 21);
            this.PrimaryComboLow.TabIndex = 3;
            // 
            // PrimaryComboTop
            // 
            this.PrimaryComboTop.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.PrimaryComboTop.Items.AddRange(new object[] { "High", "Low", "Close" });
            this.PrimaryComboTop.Location = new System.Drawing.Point(8, 112);
            this.PrimaryComboTop.Name = "PrimaryComboTop";
            this.PrimaryComboTop.Size = new System.Drawing.Size(200, 21);
            this.PrimaryComboTop.TabIndex = 4;
            // 
            // PrimaryComboHigh
            // 
            this.PrimaryComboHigh.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.PrimaryComboHigh.Items.AddRange(new object[] { "High", "Low", "Close" });
            this.PrimaryComboHigh.Location = new System.Drawing.Point(8, 138);
            this.PrimaryComboHigh.Name = "PrimaryComboHigh";
            this.PrimaryComboHigh.Size = new System.Drawing.Size(200, 21);
            this.PrimaryComboHigh.TabIndex = 5;
            // 
            // PrimaryComboMid
            // 
            this.PrimaryComboMid.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.PrimaryComboMid.Items.AddRange(new object[] { "High", "Low", "Close" });
            this.PrimaryComboMid.Location = new System.Drawing.Point(8, 164);
            this.PrimaryComboMid.Name = "PrimaryComboMid";
            this.PrimaryComboMid.Size = new System.Drawing.Size(200, 21);
            this.PrimaryComboMid.TabIndex = 6;
            // 
            // SecondaryComboFirst
            // 
            this.SecondaryComboFirst.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.SecondaryComboFirst.Location = new System.Drawing.Point(8, 190);
            this.SecondaryComboFirst.Name = "SecondaryComboFirst";
            this.SecondaryComboFirst.Size = new System.Drawing.Size(200, 21);
            this.SecondaryComboFirst.TabIndex = 7;
            // 
            // SecondaryComboBottom
            // 
            this.SecondaryComboBottom.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.SecondaryComboBottom.Location = new System.Drawing.Point(8, 216);
            this.SecondaryComboBottom.Name = "SecondaryComboBottom";
            this.SecondaryComboBottom.Size = new System.Drawing.Size(200, 21);
            this.SecondaryComboBottom.TabIndex = 8;
            // 
            // SecondaryComboSub
            // 
            this.SecondaryComboSub.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.SecondaryComboSub.Location = new System.Drawing.Point(8, 242);
            this.SecondaryComboSub.Name = "SecondaryComboSub";
            this.SecondaryComboSub.Size = new System.Drawing.Size(200, 21);
            this.SecondaryComboSub.TabIndex = 9;
            // 
            // SecondaryComboLow
            // 
            this.SecondaryComboLow.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.SecondaryComboLow.Location = new System.Drawing.Point(8, 268);
            this.SecondaryComboLow.Name = "SecondaryComboLow";
            this.SecondaryComboLow.Size = new System.Drawing.Size(200, 21);
            this.SecondaryComboLow.TabIndex = 10;
            // 
            // SecondaryComboTop
            // 
            this.SecondaryComboTop.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.SecondaryComboTop.Items.AddRange(new object[] { "High", "Low", "Close" });
            this.SecondaryComboTop.Location = new System.Drawing.Point(8, 294);
            this.SecondaryComboTop.Name = "SecondaryComboTop";
            this.SecondaryComboTop.Size = new System.Drawing.Size(200, 21);
            this.SecondaryComboTop.TabIndex = 11;
            // 
            // SecondaryComboMid
            // 
            this.SecondaryComboMid.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.SecondaryComboMid.Items.AddRange(new object[] { "High", "Low", "Close" });
            this.SecondaryComboMid.Location = new System.Drawing.Point(218, 8);
            this.SecondaryComboMid.Name = "SecondaryComboMid";
            this.SecondaryComboMid.Size = new System.Drawing.Size(200, 21);
            this.SecondaryComboMid.TabIndex = 12;
            // 
            // SecondaryComboAlt
            // 
            this.SecondaryComboAlt.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.SecondaryComboAlt.Items.AddRange(new object[] { "High", "Low", "Close" });
            this.SecondaryComboAlt.Location = new System.Drawing.Point(218, 34);
            this.SecondaryComboAlt.Name = "SecondaryComboAlt";
            this.SecondaryComboAlt.Size = new System.Drawing.Size(200, 21);
            this.SecondaryComboAlt.TabIndex = 13;
            // 
            // MeasureComboB
            // 
            this.MeasureComboB.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.MeasureComboB.Items.AddRange(new object[] { "Rs", "%" });
            this.MeasureComboB.Location = new System.Drawing.Point(218, 60);
            this.MeasureComboB.Name = "MeasureComboB";
            this.MeasureComboB.Size = new System.Drawing.Size(200, 21);
            this.MeasureComboB.TabIndex = 14;
            // 
            // MeasureComboA
            // 
            this.MeasureComboA.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.MeasureComboA.Items.AddRange(new object[] { "Close", "Signal Rate" });
            this.MeasureComboA.Location = new System.Drawing.Point(218, 86);
            this.MeasureComboA.Name = "MeasureComboA";
            this.MeasureComboA.Size = new System.Drawing.Size(200, 21);
            this.MeasureComboA.TabIndex = 15;
            // 
            // OptionComboB
            // 
            this.OptionComboB.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.OptionComboB.Location = new System.Drawing.Point(218, 112);
            this.OptionComboB.Name = "OptionComboB";
            this.OptionComboB.Size = new System.Drawing.Size(200, 21);
            this.OptionComboB.TabIndex = 16;
            // 
            // OptionComboA
            // 
            this.OptionComboA.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.OptionComboA.Location = new System.Drawing.Point(218, 138);
            this.OptionComboA.Name = "OptionComboA";
            this.OptionComboA.Size = new System.Drawing.Size(200, 21);
            this.OptionComboA.TabIndex = 17;
            // 
            // MeasureUpDownHiddenB
            // 
            this.MeasureUpDownHiddenB.DecimalPlaces = 2;
            this.MeasureUpDownHiddenB.Maximum = new decimal(new int[] { 100000, 0, 0, 0 });
            this.MeasureUpDownHiddenB.Location = new System.Drawing.Point(218, 164);
            this.MeasureUpDownHiddenB.Name = "MeasureUpDownHiddenB";
            this.MeasureUpDownHiddenB.Size = new System.Drawing.Size(200, 21);
            this.MeasureUpDownHiddenB.TabIndex = 18;
            // 
            // MeasureUpDownD
            // 
            this.MeasureUpDownD.DecimalPlaces = 2;
            this.MeasureUpDownD.Maximum = new decimal(new int[] { 100000, 0, 0, 0 });
            this.MeasureUpDownD.Location = new System.Drawing.Point(218, 190);
            this.MeasureUpDownD.Name = "MeasureUpDownD";
            this.MeasureUpDownD.Size = new System.Drawing.Size(200, 21);
            this.MeasureUpDownD.TabIndex = 19;
            // 
            // MeasureUpDownC
            // 
            this.MeasureUpDownC.DecimalPlaces = 2;
            this.MeasureUpDownC.Maximum = new decimal(new int[] { 100000, 0, 0, 0 });
            this.MeasureUpDownC.Location = new System.Drawing.Point(218, 216);
            this.MeasureUpDownC.Name = "MeasureUpDownC";
            this.MeasureUpDownC.Size = new System.Drawing.Size(200, 21);
            this.MeasureUpDownC.TabIndex = 20;
            // 
            // MeasureUpDownB
            // 
            this.MeasureUpDownB.DecimalPlaces = 2;
            this.MeasureUpDownB.Maximum = new decimal(new int[] { 100000, 0, 0, 0 });
            this.MeasureUpDownB.Location = new System.Drawing.Point(218, 242);
            this.MeasureUpDownB.Name = "MeasureUpDownB";
            this.MeasureUpDownB.Size = new System.Drawing.Size(200, 21);
            this.MeasureUpDownB.TabIndex = 21;
            // 
            // MeasureUpDownHidden
            // 
            this.MeasureUpDownHidden.DecimalPlaces = 2;
            this.MeasureUpDownHidden.Maximum = new decimal(new int[] { 100000, 0, 0, 0 });
            this.MeasureUpDownHidden.Location = new System.Drawing.Point(218, 268);
            this.MeasureUpDownHidden.Name = "MeasureUpDownHidden";
            this.MeasureUpDownHidden.Size = new System.Drawing.Size(200, 21);
            this.MeasureUpDownHidden.TabIndex = 22;
            // 
            // MeasureUpDownA
            // 
            this.MeasureUpDownA.DecimalPlaces = 2;
            this.MeasureUpDownA.Maximum = new decimal(new int[] { 100000, 0, 0, 0 });
            this.MeasureUpDownA.Location = new System.Drawing.Point(218, 294);
            this.MeasureUpDownA.Name = "MeasureUpDownA";
            this.MeasureUpDownA.Size = new System.Drawing.Size(200, 21);
            this.MeasureUpDownA.TabIndex = 23;
            // 
            // OptionUpDownB
            // 
            this.OptionUpDownB.DecimalPlaces = 2;
            this.OptionUpDownB.Maximum = new decimal(new int[] { 100000, 0, 0, 0 });
            this.OptionUpDownB.Location = new System.Drawing.Point(428, 8);
            this.OptionUpDownB.Name = "OptionUpDownB";
            this.OptionUpDownB.Size = new System.Drawing.Size(200, 21);
            this.OptionUpDownB.TabIndex = 24;
            // 
            // OptionUpDownA
            // 
            this.OptionUpDownA.DecimalPlaces = 2;
            this.OptionUpDownA.Maximum = new decimal(new int[] { 100000, 0, 0, 0 });
            this.OptionUpDownA.Location = new System.Drawing.Point(428, 34);
            this.OptionUpDownA.Name = "OptionUpDownA";
            this.OptionUpDownA.Size = new System.Drawing.Size(200, 21);
            this.OptionUpDownA.TabIndex = 25;
            // 
            // OptionUpDownC
            // 
            this.OptionUpDownC.DecimalPlaces = 2;
            this.OptionUpDownC.Maximum = new decimal(new int[] { 100000, 0, 0, 0 });
            this.OptionUpDownC.Location = new System.Drawing.Point(428, 60);
            this.OptionUpDownC.Name = "OptionUpDownC";
            this.OptionUpDownC.Size = new System.Drawing.Size(200, 21);
            this.OptionUpDownC.TabIndex = 26;
            // 
            // ModeUpDown
            // 
            this.ModeUpDown.DecimalPlaces = 2;
            this.ModeUpDown.Maximum = new decimal(new int[] { 100000, 0, 0, 0 });
            this.ModeUpDown.Location = new System.Drawing.Point(428, 86);
            this.ModeUpDown.Name = "ModeUpDown";
            this.ModeUpDown.Size = new System.Drawing.Size(200, 21);
            this.ModeUpDown.TabIndex = 27;
            // 
            // ShowLabels
            // 
            this.ShowLabels.Text = "Re-entry";
            this.ShowLabels.Location = new System.Drawing.Point(428, 112);
            this.ShowLabels.Name = "ShowLabels";
            this.ShowLabels.Size = new System.Drawing.Size(200, 21);
            this.ShowLabels.TabIndex = 28;
            // 
            // ShowLines
            // 
            this.ShowLines.Text = "Re-entry in Points";
            this.ShowLines.Location = new System.Drawing.Point(428, 138);
            this.ShowLines.Name = "ShowLines";
            this.ShowLines.Size = new System.Drawing.Size(200, 21);
            this.ShowLines.TabIndex = 29;
            // 
            // ShowMarkers
            // 
            this.ShowMarkers.Text = "Result in %";
            this.ShowMarkers.Location = new System.Drawing.Point(428, 164);
            this.ShowMarkers.Name = "ShowMarkers";
            this.ShowMarkers.Size = new System.Drawing.Size(200, 21);
            this.ShowMarkers.TabIndex = 30;
            // 
            // PathTextBox
            // 
            this.PathTextBox.Visible = false;
            this.PathTextBox.Location = new System.Drawing.Point(428, 190);
            this.PathTextBox.Name = "PathTextBox";
            this.PathTextBox.Size = new System.Drawing.Size(200, 21);
            this.PathTextBox.TabIndex = 31;
            // 
            // SecretLabel
            // 
            this.SecretLabel.Text = "";
            this.SecretLabel.Visible = false;
            this.SecretLabel.Location = new System.Drawing.Point(428, 216);
            this.SecretLabel.Name = "SecretLabel";
            this.SecretLabel.Size = new System.Drawing.Size(200, 21);
            this.SecretLabel.TabIndex = 32;
            // 
            // SecretTextBox
            // 
            this.SecretTextBox.Visible = false;
            this.SecretTextBox.Location = new System.Drawing.Point(428, 242);
            this.SecretTextBox.Name = "SecretTextBox";
            this.SecretTextBox.Size = new System.Drawing.Size(200, 21);
            this.SecretTextBox.TabIndex = 33;
            // 
            // SettingsButton: money, stops and rules (FormStrategySettings)
            // 
            this.SettingsButton.Location = new System.Drawing.Point(428, 190);
            this.SettingsButton.Name = "SettingsButton";
            this.SettingsButton.Size = new System.Drawing.Size(120, 23);
            this.SettingsButton.TabIndex = 34;
            this.SettingsButton.Text = "Strategy Settings";
            this.SettingsButton.Click += new System.EventHandler(this.SettingsButton_Click);
            // 
            // SettingsPanel2
            // 
            this.Controls.Add(this.PrimaryComboFirst);
            this.Controls.Add(this.PrimaryComboSub);
            this.Controls.Add(this.PrimaryComboAlt);
            this.Controls.Add(this.PrimaryComboLow);
            this.Controls.Add(this.PrimaryComboTop);
            this.Controls.Add(this.PrimaryComboHigh);
            this.Controls.Add(this.PrimaryComboMid);
            this.Controls.Add(this.SecondaryComboFirst);
            this.Controls.Add(this.SecondaryComboBottom);
            this.Controls.Add(this.SecondaryComboSub);
            this.Controls.Add(this.SecondaryComboLow);
            this.Controls.Add(this.SecondaryComboTop);
            this.Controls.Add(this.SecondaryComboMid);
            this.Controls.Add(this.SecondaryComboAlt);
            this.Controls.Add(this.MeasureComboB);
            this.Controls.Add(this.MeasureComboA);
            this.Controls.Add(this.OptionComboB);
            this.Controls.Add(this.OptionComboA);
            this.Controls.Add(this.MeasureUpDownHiddenB);
            this.Controls.Add(this.MeasureUpDownD);
            this.Controls.Add(this.MeasureUpDownC);
            this.Controls.Add(this.MeasureUpDownB);
            this.Controls.Add(this.MeasureUpDownHidden);
            this.Controls.Add(this.MeasureUpDownA);
            this.Controls.Add(this.OptionUpDownB);
            this.Controls.Add(this.OptionUpDownA);
            this.Controls.Add(this.OptionUpDownC);
            this.Controls.Add(this.ModeUpDown);
            this.Controls.Add(this.ShowLabels);
            this.Controls.Add(this.ShowLines);
            this.Controls.Add(this.ShowMarkers);
            this.Controls.Add(this.PathTextBox);
            this.Controls.Add(this.SecretLabel);
            this.Controls.Add(this.SecretTextBox);
            this.Controls.Add(this.SettingsButton);
            this.Name = "SettingsPanel2";
            this.Size = new System.Drawing.Size(860, 330);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        private void SettingsButton_Click(object sender, System.EventArgs e)
        {
            StrategyPanel.StrategySettings.Show();
            StrategyPanel.StrategySettings.BringToFront();
        }
    }
}
