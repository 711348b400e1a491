/*
 * Shows a four-tab dialog (Money, Duration, Stops, Rules) for trading-strategy parameters and
 * keeps each setting in a public control field. The values stay on the controls between showings,
 * because closing, Ok and Cancel all hide the form instead of disposing it. CheckedChanged
 * handlers turn dependent inputs on and off, and some also change other check boxes. Save As
 * writes every setting as a key under the "Strategy Settings" section of an INI file with the .ega
 * extension. Open reads the same keys back, and the order of that read matters because setting
 * Checked fires those handlers.
 */
using System;
using System.Collections.Generic;
namespace CalmeTra {
    /// <summary>
    /// Settings form; the constructor must run InitializeComponent before anything touches a
    /// control field, since every field stays null until then.
    /// </summary>
    public class FormStrategySettings : System.Windows.Forms.Form {
        /// <summary>
        /// Public control fields whose Value, Checked or SelectedIndex are the settings themselves;
        /// SaveSettings and LoadSettings map each one to a key of the same name.
        /// </summary>
        public System.Windows.Forms.DateTimePicker startdate;
        public System.Windows.Forms.DateTimePicker enddate;
        public System.Windows.Forms.NumericUpDown Short_Postn_Size;
        public System.Windows.Forms.NumericUpDown Long_Postn_Size;
        public System.Windows.Forms.GroupBox Round;
        public System.Windows.Forms.GroupBox Stop_After;
        public System.Windows.Forms.CheckBox ChkBoxAddPL;
        public System.Windows.Forms.Label label2;
        public System.Windows.Forms.NumericUpDown Rnd_Trip_Transactn_Cost;
        public System.Windows.Forms.Label label1;
        public System.Windows.Forms.NumericUpDown Short_Postn_Risk;
        public System.Windows.Forms.NumericUpDown Long_Postn_Risk;
        public System.Windows.Forms.Label Short_Posn_Risk;
        public System.Windows.Forms.Label Short_Posn_Size;
        public System.Windows.Forms.Label Long_Posn_Risk;
        public System.Windows.Forms.Label Long_Posn_Size;
        public System.Windows.Forms.GroupBox groupBox1;
        public System.Windows.Forms.NumericUpDown Quantity_Lots;
        public System.Windows.Forms.Label label4;
        public System.Windows.Forms.TabControl StrategyControl;
        public System.Windows.Forms.TabPage Money;
        public System.Windows.Forms.TabPage Duration;
        public System.Windows.Forms.TabPage Stops;
        public System.Windows.Forms.TabPage Rules;
        public System.Windows.Forms.CheckBox Cosec_Loss_Trade;
        public System.Windows.Forms.CheckBox Net_Loss;
        public System.Windows.Forms.NumericUpDown Qty_Near;
        public System.Windows.Forms.NumericUpDown Money_Near;
        public System.Windows.Forms.Label label3;
        public System.Windows.Forms.CheckBox Quantity_nearest;
        public System.Windows.Forms.NumericUpDown StopAfterNoTrades;
        public System.Windows.Forms.NumericUpDown NetLoss;
        public System.Windows.Forms.RadioButton Fixed_Posn_Risk;
        public System.Windows.Forms.RadioButton Fixd_Posn_Size;
        public System.Windows.Forms.Button button_Ok;
        public System.Windows.Forms.Button button_Cancel;
        public System.Windows.Forms.RadioButton Fixed_Quantity;
        public System.Windows.Forms.NumericUpDown StartBar;
        public System.Windows.Forms.NumericUpDown EndBar;
        public System.Windows.Forms.GroupBox end_grpbox;
        public System.Windows.Forms.RadioButton endBar_radioButton;
        public System.Windows.Forms.RadioButton endDate_radioButton;
        public System.Windows.Forms.GroupBox start_groupBox;
        public System.Windows.Forms.RadioButton Startdate_radioButton;
        public System.Windows.Forms.RadioButton startbar_radioButton;
        public System.Windows.Forms.CheckBox Ignoreindicator_checkBox;
        public System.Windows.Forms.CheckBox startstoptrail_checkBox;
        public System.Windows.Forms.NumericUpDown BreakevenStop;
        public System.Windows.Forms.NumericUpDown BreakevenTrigger;
        public System.Windows.Forms.Label brkstop_label;
        public System.Windows.Forms.Label BrkTrigger_label;
        public System.Windows.Forms.CheckBox brkEven_checkBox;
        public System.Windows.Forms.CheckBox afterstoptargethit_checkBox;
        public System.Windows.Forms.CheckBox ignoreOppSig_checkBox;
        public System.Windows.Forms.CheckBox Mentalstop;
        public System.Windows.Forms.CheckBox conservativetrail_checkBox;
        public System.Windows.Forms.ComboBox Pricelow_comboBox;
        public System.Windows.Forms.ComboBox PriceHigh_comboBox;
        public System.Windows.Forms.Label Pricelow_label;
        public System.Windows.Forms.Label PriceHigh_label;
        public System.Windows.Forms.Label ChkStops_label;
        public System.Windows.Forms.GroupBox groupBox2;
        public System.Windows.Forms.RadioButton signalrate;
        public System.Windows.Forms.RadioButton entryrate;
        public System.Windows.Forms.GroupBox satsettings_groupBox;
        public System.Windows.Forms.DateTimePicker dateTimePicker3;
        public System.Windows.Forms.CheckBox satclose_checkBox;
        public System.Windows.Forms.DateTimePicker dateTimePicker2;
        public System.Windows.Forms.CheckBox sataftr_checkBox;
        public System.Windows.Forms.DateTimePicker dateTimePicker1;
        public System.Windows.Forms.CheckBox satbfr_checkBox;
        public System.Windows.Forms.DateTimePicker closeat_Time;
        public System.Windows.Forms.DateTimePicker nonewposaftr_Time;
        public System.Windows.Forms.DateTimePicker nonewposbfr_Time;
        public System.Windows.Forms.CheckBox ignoresat_checkBox;
        public System.Windows.Forms.CheckBox closePos_checkBox;
        public System.Windows.Forms.CheckBox nonewposaftr_checkBox;
        public System.Windows.Forms.CheckBox nonewposbefr_checkBox;
        public System.Windows.Forms.NumericUpDown MaxHoldBars;
        public System.Windows.Forms.Label label5;
        public System.Windows.Forms.CheckBox Agressivestop_checkBox;
        /// <summary>
        /// These group boxes, buttons and the open dialog are private because only this class's
        /// designer code and handlers use them.
        /// </summary>
        private System.Windows.Forms.GroupBox timing_groupBox;
        public System.Windows.Forms.DateTimePicker CloseAt_Date;
        private System.Windows.Forms.GroupBox daily_groupBox;
        public System.Windows.Forms.CheckBox CloseAllPos_Daily;
        private System.Windows.Forms.Button button_SaveAs;
        private System.Windows.Forms.Button button_Open;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        /// <summary>
        /// Designer-owned component container; Dispose releases it only when it is non-null.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Builds the controls, then overrides designer defaults; every line after
        /// InitializeComponent depends on the controls it creates.
        /// </summary>
        public FormStrategySettings() {
            InitializeComponent();
            // SelectedIndex 2 picks the third of the three items added in InitializeComponent
            // ("Stop + LmtTk3"); it must follow InitializeComponent because the item lists are
            // empty before then.
            PriceHigh_comboBox.SelectedIndex = 2;
            Pricelow_comboBox.SelectedIndex = 2;
            // Replaces the designer's fixed FromArgb(0, 102, 102) background with the shared
            // module colours, so the designer colours only show until this point.
            this.BackColor = Constants.MODULE_BACK_COLOR;
            this.ForeColor = Constants.MODULE_FORE_COLOR;
            // Indices 0 to 3 are Money, Duration, Stops and Rules, in the order they were added to
            // StrategyControl; adding, removing or reordering pages changes which page each line
            // colours.
            StrategyControl.TabPages[0].BackColor = Constants.MODULE_BACK_COLOR;
            StrategyControl.TabPages[0].ForeColor = Constants.MODULE_FORE_COLOR;
            StrategyControl.TabPages[1].BackColor = Constants.MODULE_BACK_COLOR;
            StrategyControl.TabPages[1].ForeColor = Constants.MODULE_FORE_COLOR;
            StrategyControl.TabPages[2].BackColor = Constants.MODULE_BACK_COLOR;
            StrategyControl.TabPages[2].ForeColor = Constants.MODULE_FORE_COLOR;
            StrategyControl.TabPages[3].BackColor = Constants.MODULE_BACK_COLOR;
            StrategyControl.TabPages[3].ForeColor = Constants.MODULE_FORE_COLOR;
            // The designer gives the four buttons ButtonFace; these lines restyle them to match
            // the form.
            button_Ok.BackColor = Constants.MODULE_BACK_COLOR;
            button_Ok.ForeColor = Constants.MODULE_FORE_COLOR;
            button_SaveAs.BackColor = Constants.MODULE_BACK_COLOR;
            button_SaveAs.ForeColor = Constants.MODULE_FORE_COLOR;
            button_Cancel.BackColor = Constants.MODULE_BACK_COLOR;
            button_Cancel.ForeColor = Constants.MODULE_FORE_COLOR;
            button_Open.BackColor = Constants.MODULE_BACK_COLOR;
            button_Open.ForeColor = Constants.MODULE_FORE_COLOR;
        }
        /// <summary>
        /// Standard designer dispose: releases the component container only on an explicit dispose,
        /// then lets the base Form release its controls.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Creates every control, sets its properties and nests it, between SuspendLayout/BeginInit
        /// and ResumeLayout/EndInit so layout and range checks run once at the end. Several
        /// defaults matter elsewhere. The size, risk and quantity inputs start disabled, and no
        /// radio in groupBox1 starts checked, so all of them stay disabled until a radio is picked.
        /// The breakeven inputs start disabled. Some controls and groups start hidden. In each
        /// decimal int array the fourth int holds sign and scale: 131072 is scale 2, so
        /// {100,0,0,131072} is 1.00; the sign bit makes NetLoss default to -15.
        /// </summary>
        private void InitializeComponent() {
            this.StrategyControl = new System.Windows.Forms.TabControl();
            this.Money = new System.Windows.Forms.TabPage();
            this.Quantity_Lots = new System.Windows.Forms.NumericUpDown();
            this.label4 = new System.Windows.Forms.Label();
            this.Round = new System.Windows.Forms.GroupBox();
            this.Qty_Near = new System.Windows.Forms.NumericUpDown();
            this.Money_Near = new System.Windows.Forms.NumericUpDown();
            this.label3 = new System.Windows.Forms.Label();
            this.Quantity_nearest = new System.Windows.Forms.CheckBox();
            this.Stop_After = new System.Windows.Forms.GroupBox();
            this.StopAfterNoTrades = new System.Windows.Forms.NumericUpDown();
            this.NetLoss = new System.Windows.Forms.NumericUpDown();
            this.Cosec_Loss_Trade = new System.Windows.Forms.CheckBox();
            this.Net_Loss = new System.Windows.Forms.CheckBox();
            this.ChkBoxAddPL = new System.Windows.Forms.CheckBox();
            this.label2 = new System.Windows.Forms.Label();
            this.Rnd_Trip_Transactn_Cost = new System.Windows.Forms.NumericUpDown();
            this.label1 = new System.Windows.Forms.Label();
            this.Short_Postn_Risk = new System.Windows.Forms.NumericUpDown();
            this.Short_Postn_Size = new System.Windows.Forms.NumericUpDown();
            this.Long_Postn_Risk = new System.Windows.Forms.NumericUpDown();
            this.Long_Postn_Size = new System.Windows.Forms.NumericUpDown();
            this.Short_Posn_Risk = new System.Windows.Forms.Label();
            this.Short_Posn_Size = new System.Windows.Forms.Label();
            this.Long_Posn_Risk = new System.Windows.Forms.Label();
            this.Long_Posn_Size = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.Fixed_Quantity = new System.Windows.Forms.RadioButton();
            this.Fixed_Posn_Risk = new System.Windows.Forms.RadioButton();
            this.Fixd_Posn_Size = new System.Windows.Forms.RadioButton();
            this.Duration = new System.Windows.Forms.TabPage();
            this.MaxHoldBars = new System.Windows.Forms.NumericUpDown();
            this.label5 = new System.Windows.Forms.Label();
            this.enddate = new System.Windows.Forms.DateTimePicker();
            this.startdate = new System.Windows.Forms.DateTimePicker();
            this.StartBar = new System.Windows.Forms.NumericUpDown();
            this.EndBar = new System.Windows.Forms.NumericUpDown();
            this.end_grpbox = new System.Windows.Forms.GroupBox();
            this.endBar_radioButton = new System.Windows.Forms.RadioButton();
            this.endDate_radioButton = new System.Windows.Forms.RadioButton();
            this.start_groupBox = new System.Windows.Forms.GroupBox();
            this.Startdate_radioButton = new System.Windows.Forms.RadioButton();
            this.startbar_radioButton = new System.Windows.Forms.RadioButton();
            this.Stops = new System.Windows.Forms.TabPage();
            this.Agressivestop_checkBox = new System.Windows.Forms.CheckBox();
            this.Ignoreindicator_checkBox = new System.Windows.Forms.CheckBox();
            this.startstoptrail_checkBox = new System.Windows.Forms.CheckBox();
            this.BreakevenStop = new System.Windows.Forms.NumericUpDown();
            this.BreakevenTrigger = new System.Windows.Forms.NumericUpDown();
            this.brkstop_label = new System.Windows.Forms.Label();
            this.BrkTrigger_label = new System.Windows.Forms.Label();
            this.brkEven_checkBox = new System.Windows.Forms.CheckBox();
            this.afterstoptargethit_checkBox = new System.Windows.Forms.CheckBox();
            this.ignoreOppSig_checkBox = new System.Windows.Forms.CheckBox();
            this.Mentalstop = new System.Windows.Forms.CheckBox();
            this.conservativetrail_checkBox = new System.Windows.Forms.CheckBox();
            this.Pricelow_comboBox = new System.Windows.Forms.ComboBox();
            this.PriceHigh_comboBox = new System.Windows.Forms.ComboBox();
            this.Pricelow_label = new System.Windows.Forms.Label();
            this.PriceHigh_label = new System.Windows.Forms.Label();
            this.ChkStops_label = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.signalrate = new System.Windows.Forms.RadioButton();
            this.entryrate = new System.Windows.Forms.RadioButton();
            this.Rules = new System.Windows.Forms.TabPage();
            this.daily_groupBox = new System.Windows.Forms.GroupBox();
            this.CloseAt_Date = new System.Windows.Forms.DateTimePicker();
            this.CloseAllPos_Daily = new System.Windows.Forms.CheckBox();
            this.timing_groupBox = new System.Windows.Forms.GroupBox();
            this.closeat_Time = new System.Windows.Forms.DateTimePicker();
            this.nonewposaftr_Time = new System.Windows.Forms.DateTimePicker();
            this.nonewposbfr_Time = new System.Windows.Forms.DateTimePicker();
            this.closePos_checkBox = new System.Windows.Forms.CheckBox();
            this.nonewposaftr_checkBox = new System.Windows.Forms.CheckBox();
            this.nonewposbefr_checkBox = new System.Windows.Forms.CheckBox();
            this.satsettings_groupBox = new System.Windows.Forms.GroupBox();
            this.dateTimePicker3 = new System.Windows.Forms.DateTimePicker();
            this.satclose_checkBox = new System.Windows.Forms.CheckBox();
            this.dateTimePicker2 = new System.Windows.Forms.DateTimePicker();
            this.sataftr_checkBox = new System.Windows.Forms.CheckBox();
            this.dateTimePicker1 = new System.Windows.Forms.DateTimePicker();
            this.satbfr_checkBox = new System.Windows.Forms.CheckBox();
            this.ignoresat_checkBox = new System.Windows.Forms.CheckBox();
            this.button_Ok = new System.Windows.Forms.Button();
            this.button_Cancel = new System.Windows.Forms.Button();
            this.button_SaveAs = new System.Windows.Forms.Button();
            this.button_Open = new System.Windows.Forms.Button();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.StrategyControl.SuspendLayout();
            this.Money.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Quantity_Lots)).BeginInit();
            this.Round.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Qty_Near)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Money_Near)).BeginInit();
            this.Stop_After.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.StopAfterNoTrades)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.NetLoss)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Rnd_Trip_Transactn_Cost)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Short_Postn_Risk)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Short_Postn_Size)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Long_Postn_Risk)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Long_Postn_Size)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.Duration.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.MaxHoldBars)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.StartBar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.EndBar)).BeginInit();
            this.end_grpbox.SuspendLayout();
            this.start_groupBox.SuspendLayout();
            this.Stops.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.BreakevenStop)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.BreakevenTrigger)).BeginInit();
            this.groupBox2.SuspendLayout();
            this.Rules.SuspendLayout();
            this.daily_groupBox.SuspendLayout();
            this.timing_groupBox.SuspendLayout();
            this.satsettings_groupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // StrategyControl
            //
            this.StrategyControl.Controls.Add((this.Money));
            this.StrategyControl.Controls.Add((this.Duration));
            this.StrategyControl.Controls.Add((this.Stops));
            this.StrategyControl.Controls.Add((this.Rules));
            this.StrategyControl.Location = new System.Drawing.Point(2, 3);
            this.StrategyControl.Name = "StrategyControl";
            this.StrategyControl.SelectedIndex = 0;
            this.StrategyControl.Size = new System.Drawing.Size(492, 510);
            this.StrategyControl.TabIndex = 0;
            // 
            // Money
            // 
            this.Money.BackColor = System.Drawing.Color.FromArgb(0, 102, 102);
            this.Money.Controls.Add((this.Quantity_Lots));
            this.Money.Controls.Add((this.label4));
            this.Money.Controls.Add((this.Round));
            this.Money.Controls.Add((this.Stop_After));
            this.Money.Controls.Add((this.ChkBoxAddPL));
            this.Money.Controls.Add((this.label2));
            this.Money.Controls.Add((this.Rnd_Trip_Transactn_Cost));
            this.Money.Controls.Add((this.label1));
            this.Money.Controls.Add((this.Short_Postn_Risk));
            this.Money.Controls.Add((this.Short_Postn_Size));
            this.Money.Controls.Add((this.Long_Postn_Risk));
            this.Money.Controls.Add((this.Long_Postn_Size));
            this.Money.Controls.Add((this.Short_Posn_Risk));
            this.Money.Controls.Add((this.Short_Posn_Size));
            this.Money.Controls.Add((this.Long_Posn_Risk));
            this.Money.Controls.Add((this.Long_Posn_Size));
            this.Money.Controls.Add((this.groupBox1));
            this.Money.Location = new System.Drawing.Point(4, 22);
            this.Money.Name = "Money";
            this.Money.Padding = new System.Windows.Forms.Padding(3);
            this.Money.Size = new System.Drawing.Size(484, 484);
            this.Money.TabIndex = 0;
            this.Money.Text = "Money";
            // 
            // Quantity_Lots
            // 
            this.Quantity_Lots.Enabled = false;
            this.Quantity_Lots.ForeColor = System.Drawing.Color.Black;
            this.Quantity_Lots.Location = new System.Drawing.Point(115, 181);
            this.Quantity_Lots.Name = "Quantity_Lots";
            this.Quantity_Lots.Size = new System.Drawing.Size(70, 20);
            this.Quantity_Lots.TabIndex = 18;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.ForeColor = System.Drawing.Color.White;
            this.label4.Location = new System.Drawing.Point(12, 181);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(86, 13);
            this.label4.TabIndex = 17;
            this.label4.Text = "Fixed Quantity";
            // 
            // Round
            //
            this.Round.Controls.Add((this.Qty_Near));
            this.Round.Controls.Add((this.Money_Near));
            this.Round.Controls.Add((this.label3));
            this.Round.Controls.Add((this.Quantity_nearest));
            this.Round.ForeColor = System.Drawing.Color.White;
            this.Round.Location = new System.Drawing.Point(23, 336);
            this.Round.Name = "Round";
            this.Round.Size = new System.Drawing.Size(259, 72);
            this.Round.TabIndex = 14;
            this.Round.TabStop = false;
            this.Round.Text = "Round";
            // 
            // Qty_Near
            //
            this.Qty_Near.Location = new System.Drawing.Point(144, 19);
            this.Qty_Near.Name = "Qty_Near";
            this.Qty_Near.Size = new System.Drawing.Size(70, 20);
            this.Qty_Near.TabIndex = 19;
            this.Qty_Near.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // Money_Near
            //
            this.Money_Near.DecimalPlaces = 4;
            this.Money_Near.Location = new System.Drawing.Point(144, 42);
            this.Money_Near.Name = "Money_Near";
            this.Money_Near.Size = new System.Drawing.Size(70, 20);
            this.Money_Near.TabIndex = 20;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(13, 44);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(95, 13);
            this.label3.TabIndex = 17;
            this.label3.Text = "Money Nearest";
            // 
            // Quantity_nearest
            //
            this.Quantity_nearest.AutoSize = true;
            this.Quantity_nearest.Checked = true;
            this.Quantity_nearest.CheckState = System.Windows.Forms.CheckState.Checked;
            this.Quantity_nearest.Location = new System.Drawing.Point(12, 22);
            this.Quantity_nearest.Name = "Quantity_nearest";
            this.Quantity_nearest.Size = new System.Drawing.Size(121, 17);
            this.Quantity_nearest.TabIndex = 17;
            this.Quantity_nearest.Text = "Quantity Nearest";
            this.Quantity_nearest.UseVisualStyleBackColor = true;
            // 
            // Stop_After
            //
            this.Stop_After.Controls.Add((this.StopAfterNoTrades));
            this.Stop_After.Controls.Add((this.NetLoss));
            this.Stop_After.Controls.Add((this.Cosec_Loss_Trade));
            this.Stop_After.Controls.Add((this.Net_Loss));
            this.Stop_After.ForeColor = System.Drawing.Color.White;
            this.Stop_After.Location = new System.Drawing.Point(23, 257);
            this.Stop_After.Name = "Stop_After";
            this.Stop_After.Size = new System.Drawing.Size(303, 73);
            this.Stop_After.TabIndex = 13;
            this.Stop_After.TabStop = false;
            this.Stop_After.Text = "Stop Trading After";
            // 
            // StopAfterNoTrades
            //
            this.StopAfterNoTrades.Location = new System.Drawing.Point(208, 41);
            this.StopAfterNoTrades.Name = "StopAfterNoTrades";
            this.StopAfterNoTrades.Size = new System.Drawing.Size(70, 20);
            this.StopAfterNoTrades.TabIndex = 18;
            this.StopAfterNoTrades.Value = new decimal(new int[] { 5, 0, 0, 0 });
            // 
            // NetLoss
            //
            this.NetLoss.Location = new System.Drawing.Point(109, 13);
            this.NetLoss.Maximum = new decimal(new int[] { 1410065408, 2, 0, 0 });
            this.NetLoss.Minimum = new decimal(new int[] { 1410065408, 2, 0, -2147483648 });
            this.NetLoss.Name = "NetLoss";
            this.NetLoss.Size = new System.Drawing.Size(70, 20);
            this.NetLoss.TabIndex = 17;
            this.NetLoss.Value = new decimal(new int[] { 15, 0, 0, -2147483648 });
            // 
            // Cosec_Loss_Trade
            //
            this.Cosec_Loss_Trade.AutoSize = true;
            this.Cosec_Loss_Trade.ForeColor = System.Drawing.Color.White;
            this.Cosec_Loss_Trade.Location = new System.Drawing.Point(11, 41);
            this.Cosec_Loss_Trade.Name = "Cosec_Loss_Trade";
            this.Cosec_Loss_Trade.Size = new System.Drawing.Size(178, 17);
            this.Cosec_Loss_Trade.TabIndex = 16;
            this.Cosec_Loss_Trade.Text = "Consecutive Loss Trade(s)";
            this.Cosec_Loss_Trade.UseVisualStyleBackColor = true;
            // 
            // Net_Loss
            //
            this.Net_Loss.AutoSize = true;
            this.Net_Loss.ForeColor = System.Drawing.Color.White;
            this.Net_Loss.Location = new System.Drawing.Point(11, 16);
            this.Net_Loss.Name = "Net_Loss";
            this.Net_Loss.Size = new System.Drawing.Size(76, 17);
            this.Net_Loss.TabIndex = 15;
            this.Net_Loss.Text = "Net Loss";
            this.Net_Loss.UseVisualStyleBackColor = true;
            // 
            // ChkBoxAddPL
            //
            this.ChkBoxAddPL.AutoSize = true;
            this.ChkBoxAddPL.ForeColor = System.Drawing.Color.White;
            this.ChkBoxAddPL.Location = new System.Drawing.Point(27, 234);
            this.ChkBoxAddPL.Name = "ChkBoxAddPL";
            this.ChkBoxAddPL.Size = new System.Drawing.Size(177, 17);
            this.ChkBoxAddPL.TabIndex = 12;
            this.ChkBoxAddPL.Text = "Add Float PL to cash in hand";
            this.ChkBoxAddPL.UseVisualStyleBackColor = true;
            // 
            // label2
            //
            this.label2.AutoSize = true;
            this.label2.ForeColor = System.Drawing.Color.White;
            this.label2.Location = new System.Drawing.Point(240, 211);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(91, 13);
            this.label2.TabIndex = 11;
            this.label2.Text = "Round Trip Lots";
            // 
            // Rnd_Trip_Transactn_Cost
            //
            this.Rnd_Trip_Transactn_Cost.DecimalPlaces = 2;
            this.Rnd_Trip_Transactn_Cost.ForeColor = System.Drawing.Color.Black;
            this.Rnd_Trip_Transactn_Cost.Location = new System.Drawing.Point(164, 204);
            this.Rnd_Trip_Transactn_Cost.Name = "Rnd_Trip_Transactn_Cost";
            this.Rnd_Trip_Transactn_Cost.Size = new System.Drawing.Size(70, 20);
            this.Rnd_Trip_Transactn_Cost.TabIndex = 10;
            // 
            // label1
            //
            this.label1.AutoSize = true;
            this.label1.ForeColor = System.Drawing.Color.White;
            this.label1.Location = new System.Drawing.Point(12, 207);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(143, 13);
            this.label1.TabIndex = 9;
            this.label1.Text = "Round Trips Transaction Cost";
            // 
            // Short_Postn_Risk
            //
            this.Short_Postn_Risk.Enabled = false;
            this.Short_Postn_Risk.ForeColor = System.Drawing.Color.Black;
            this.Short_Postn_Risk.Location = new System.Drawing.Point(115, 159);
            this.Short_Postn_Risk.Maximum = new decimal(new int[] { 1410065408, 2, 0, 0 });
            this.Short_Postn_Risk.Name = "Short_Postn_Risk";
            this.Short_Postn_Risk.Size = new System.Drawing.Size(70, 20);
            this.Short_Postn_Risk.TabIndex = 8;
            this.Short_Postn_Risk.Value = new decimal(new int[] { 1500, 0, 0, 0 });
            // 
            // Short_Postn_Size
            //
            this.Short_Postn_Size.Enabled = false;
            this.Short_Postn_Size.ForeColor = System.Drawing.Color.Black;
            this.Short_Postn_Size.Location = new System.Drawing.Point(115, 137);
            this.Short_Postn_Size.Maximum = new decimal(new int[] { 1410065408, 2, 0, 0 });
            this.Short_Postn_Size.Name = "Short_Postn_Size";
            this.Short_Postn_Size.Size = new System.Drawing.Size(70, 20);
            this.Short_Postn_Size.TabIndex = 7;
            this.Short_Postn_Size.Value = new decimal(new int[] { 100000, 0, 0, 0 });
            // 
            // Long_Postn_Risk
            //
            this.Long_Postn_Risk.Enabled = false;
            this.Long_Postn_Risk.ForeColor = System.Drawing.Color.Black;
            this.Long_Postn_Risk.Location = new System.Drawing.Point(115, 114);
            this.Long_Postn_Risk.Maximum = new decimal(new int[] { 1215752192, 23, 0, 0 });
            this.Long_Postn_Risk.Name = "Long_Postn_Risk";
            this.Long_Postn_Risk.Size = new System.Drawing.Size(70, 20);
            this.Long_Postn_Risk.TabIndex = 6;
            this.Long_Postn_Risk.Value = new decimal(new int[] { 1500, 0, 0, 0 });
            // 
            // Long_Postn_Size
            //
            this.Long_Postn_Size.Enabled = false;
            this.Long_Postn_Size.ForeColor = System.Drawing.Color.Black;
            this.Long_Postn_Size.Location = new System.Drawing.Point(115, 91);
            this.Long_Postn_Size.Maximum = new decimal(new int[] { 100000000, 0, 0, 0 });
            this.Long_Postn_Size.Name = "Long_Postn_Size";
            this.Long_Postn_Size.Size = new System.Drawing.Size(70, 20);
            this.Long_Postn_Size.TabIndex = 5;
            this.Long_Postn_Size.Value = new decimal(new int[] { 100000, 0, 0, 0 });
            // 
            // Short_Posn_Risk
            //
            this.Short_Posn_Risk.AutoSize = true;
            this.Short_Posn_Risk.ForeColor = System.Drawing.Color.White;
            this.Short_Posn_Risk.Location = new System.Drawing.Point(12, 159);
            this.Short_Posn_Risk.Name = "Short_Posn_Risk";
            this.Short_Posn_Risk.Size = new System.Drawing.Size(96, 13);
            this.Short_Posn_Risk.TabIndex = 4;
            this.Short_Posn_Risk.Text = "Short Position Risk";
            // 
            // Short_Posn_Size
            //
            this.Short_Posn_Size.AutoSize = true;
            this.Short_Posn_Size.ForeColor = System.Drawing.Color.White;
            this.Short_Posn_Size.Location = new System.Drawing.Point(12, 137);
            this.Short_Posn_Size.Name = "Short_Posn_Size";
            this.Short_Posn_Size.Size = new System.Drawing.Size(95, 13);
            this.Short_Posn_Size.TabIndex = 3;
            this.Short_Posn_Size.Text = "Short Position Size";
            // 
            // Long_Posn_Risk
            //
            this.Long_Posn_Risk.AutoSize = true;
            this.Long_Posn_Risk.ForeColor = System.Drawing.Color.White;
            this.Long_Posn_Risk.Location = new System.Drawing.Point(12, 116);
            this.Long_Posn_Risk.Name = "Long_Posn_Risk";
            this.Long_Posn_Risk.Size = new System.Drawing.Size(95, 13);
            this.Long_Posn_Risk.TabIndex = 2;
            this.Long_Posn_Risk.Text = "Long Posn Risk";
            // 
            // Long_Posn_Size
            //
            this.Long_Posn_Size.AutoSize = true;
            this.Long_Posn_Size.ForeColor = System.Drawing.Color.White;
            this.Long_Posn_Size.Location = new System.Drawing.Point(12, 94);
            this.Long_Posn_Size.Name = "Long_Posn_Size";
            this.Long_Posn_Size.Size = new System.Drawing.Size(94, 13);
            this.Long_Posn_Size.TabIndex = 1;
            this.Long_Posn_Size.Text = "Long Position Size";
            // 
            // groupBox1
            //
            this.groupBox1.Controls.Add((this.Fixed_Quantity));
            this.groupBox1.Controls.Add((this.Fixed_Posn_Risk));
            this.groupBox1.Controls.Add((this.Fixd_Posn_Size));
            this.groupBox1.ForeColor = System.Drawing.Color.White;
            this.groupBox1.Location = new System.Drawing.Point(14, 3);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(175, 80);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            // 
            // Fixed_Quantity
            //
            this.Fixed_Quantity.AutoSize = true;
            this.Fixed_Quantity.Location = new System.Drawing.Point(6, 58);
            this.Fixed_Quantity.Name = "Fixed_Quantity";
            this.Fixed_Quantity.Size = new System.Drawing.Size(132, 17);
            this.Fixed_Quantity.TabIndex = 2;
            this.Fixed_Quantity.Text = "Fixed Quantity";
            this.Fixed_Quantity.UseVisualStyleBackColor = true;
            this.Fixed_Quantity.CheckedChanged += (this.Fixed_Quantity_CheckedChanged);
            // 
            // Fixed_Posn_Risk
            //
            this.Fixed_Posn_Risk.AutoSize = true;
            this.Fixed_Posn_Risk.Location = new System.Drawing.Point(6, 37);
            this.Fixed_Posn_Risk.Name = "Fixed_Posn_Risk";
            this.Fixed_Posn_Risk.Size = new System.Drawing.Size(114, 17);
            this.Fixed_Posn_Risk.TabIndex = 1;
            this.Fixed_Posn_Risk.Text = "Fixed Position Risk";
            this.Fixed_Posn_Risk.UseVisualStyleBackColor = true;
            this.Fixed_Posn_Risk.CheckedChanged += (this.Fixed_Posn_Risk_CheckedChanged);
            // 
            // Fixd_Posn_Size
            //
            this.Fixd_Posn_Size.AutoSize = true;
            this.Fixd_Posn_Size.Location = new System.Drawing.Point(6, 13);
            this.Fixd_Posn_Size.Name = "Fixd_Posn_Size";
            this.Fixd_Posn_Size.Size = new System.Drawing.Size(113, 17);
            this.Fixd_Posn_Size.TabIndex = 0;
            this.Fixd_Posn_Size.Text = "Fixed Posn Size";
            this.Fixd_Posn_Size.UseVisualStyleBackColor = true;
            this.Fixd_Posn_Size.CheckedChanged += (this.Fixd_Posn_Size_CheckedChanged);
            // 
            // Duration
            // 
            this.Duration.BackColor = System.Drawing.Color.FromArgb(0, 102, 102);
            this.Duration.Controls.Add((this.MaxHoldBars));
            this.Duration.Controls.Add((this.label5));
            this.Duration.Controls.Add((this.enddate));
            this.Duration.Controls.Add((this.startdate));
            this.Duration.Controls.Add((this.StartBar));
            this.Duration.Controls.Add((this.EndBar));
            this.Duration.Controls.Add((this.end_grpbox));
            this.Duration.Controls.Add((this.start_groupBox));
            this.Duration.Location = new System.Drawing.Point(4, 22);
            this.Duration.Name = "Duration";
            this.Duration.Padding = new System.Windows.Forms.Padding(3);
            this.Duration.Size = new System.Drawing.Size(484, 484);
            this.Duration.TabIndex = 1;
            this.Duration.Text = "Duration";
            // 
            // MaxHoldBars
            //
            this.MaxHoldBars.ForeColor = System.Drawing.Color.Black;
            this.MaxHoldBars.Location = new System.Drawing.Point(124, 208);
            this.MaxHoldBars.Maximum = new decimal(new int[] { 100000000, 0, 0, 0 });
            this.MaxHoldBars.Name = "MaxHoldBars";
            this.MaxHoldBars.Size = new System.Drawing.Size(70, 20);
            this.MaxHoldBars.TabIndex = 9;
            this.MaxHoldBars.Value = new decimal(new int[] { 1000000, 0, 0, 0 });
            // 
            // label5
            //
            this.label5.AutoSize = true;
            this.label5.ForeColor = System.Drawing.Color.White;
            this.label5.Location = new System.Drawing.Point(21, 211);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(90, 13);
            this.label5.TabIndex = 8;
            this.label5.Text = "Terminate After Bar";
            // 
            // enddate
            // 
            this.enddate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.enddate.Location = new System.Drawing.Point(225, 156);
            this.enddate.Name = "enddate";
            this.enddate.Size = new System.Drawing.Size(92, 20);
            this.enddate.TabIndex = 7;
            // 
            // startdate
            // 
            this.startdate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.startdate.Location = new System.Drawing.Point(225, 64);
            this.startdate.Name = "startdate";
            this.startdate.Size = new System.Drawing.Size(92, 20);
            this.startdate.TabIndex = 6;
            // 
            // StartBar
            //
            this.StartBar.Location = new System.Drawing.Point(227, 37);
            this.StartBar.Maximum = new decimal(new int[] { 1316134912, 2328, 0, 0 });
            this.StartBar.Minimum = new decimal(new int[] { 1215752192, 23, 0, -2147483648 });
            this.StartBar.Name = "StartBar";
            this.StartBar.Size = new System.Drawing.Size(64, 20);
            this.StartBar.TabIndex = 5;
            this.StartBar.Value = new decimal(new int[] { 1000000, 0, 0, -2147483648 });
            // 
            // EndBar
            //
            this.EndBar.Location = new System.Drawing.Point(226, 130);
            this.EndBar.Name = "EndBar";
            this.EndBar.Size = new System.Drawing.Size(64, 20);
            this.EndBar.TabIndex = 4;
            // 
            // end_grpbox
            //
            this.end_grpbox.Controls.Add((this.endBar_radioButton));
            this.end_grpbox.Controls.Add((this.endDate_radioButton));
            this.end_grpbox.ForeColor = System.Drawing.Color.White;
            this.end_grpbox.Location = new System.Drawing.Point(21, 111);
            this.end_grpbox.Name = "end_grpbox";
            this.end_grpbox.Size = new System.Drawing.Size(172, 65);
            this.end_grpbox.TabIndex = 1;
            this.end_grpbox.TabStop = false;
            // 
            // endBar_radioButton
            //
            this.endBar_radioButton.AutoSize = true;
            this.endBar_radioButton.Checked = true;
            this.endBar_radioButton.Location = new System.Drawing.Point(13, 19);
            this.endBar_radioButton.Name = "endBar_radioButton";
            this.endBar_radioButton.Size = new System.Drawing.Size(60, 17);
            this.endBar_radioButton.TabIndex = 0;
            this.endBar_radioButton.TabStop = true;
            this.endBar_radioButton.Text = "EndBar";
            this.endBar_radioButton.UseVisualStyleBackColor = true;
            // 
            // endDate_radioButton
            //
            this.endDate_radioButton.AutoSize = true;
            this.endDate_radioButton.Location = new System.Drawing.Point(13, 42);
            this.endDate_radioButton.Name = "endDate_radioButton";
            this.endDate_radioButton.Size = new System.Drawing.Size(67, 17);
            this.endDate_radioButton.TabIndex = 1;
            this.endDate_radioButton.Text = "End Date";
            this.endDate_radioButton.UseVisualStyleBackColor = true;
            // 
            // start_groupBox
            //
            this.start_groupBox.Controls.Add((this.Startdate_radioButton));
            this.start_groupBox.Controls.Add((this.startbar_radioButton));
            this.start_groupBox.ForeColor = System.Drawing.Color.White;
            this.start_groupBox.Location = new System.Drawing.Point(18, 21);
            this.start_groupBox.Name = "start_groupBox";
            this.start_groupBox.Size = new System.Drawing.Size(176, 63);
            this.start_groupBox.TabIndex = 0;
            this.start_groupBox.TabStop = false;
            // 
            // Startdate_radioButton
            //
            this.Startdate_radioButton.AutoSize = true;
            this.Startdate_radioButton.Location = new System.Drawing.Point(16, 42);
            this.Startdate_radioButton.Name = "Startdate_radioButton";
            this.Startdate_radioButton.Size = new System.Drawing.Size(70, 17);
            this.Startdate_radioButton.TabIndex = 1;
            this.Startdate_radioButton.Text = "Start  Date";
            this.Startdate_radioButton.UseVisualStyleBackColor = true;
            // 
            // startbar_radioButton
            //
            this.startbar_radioButton.AutoSize = true;
            this.startbar_radioButton.Checked = true;
            this.startbar_radioButton.Location = new System.Drawing.Point(16, 17);
            this.startbar_radioButton.Name = "startbar_radioButton";
            this.startbar_radioButton.Size = new System.Drawing.Size(63, 17);
            this.startbar_radioButton.TabIndex = 0;
            this.startbar_radioButton.TabStop = true;
            this.startbar_radioButton.Text = "StartBar";
            this.startbar_radioButton.UseVisualStyleBackColor = true;
            // 
            // Stops
            // 
            this.Stops.BackColor = System.Drawing.Color.FromArgb(0, 102, 102);
            this.Stops.Controls.Add((this.Agressivestop_checkBox));
            this.Stops.Controls.Add((this.Ignoreindicator_checkBox));
            this.Stops.Controls.Add((this.startstoptrail_checkBox));
            this.Stops.Controls.Add((this.BreakevenStop));
            this.Stops.Controls.Add((this.BreakevenTrigger));
            this.Stops.Controls.Add((this.brkstop_label));
            this.Stops.Controls.Add((this.BrkTrigger_label));
            this.Stops.Controls.Add((this.brkEven_checkBox));
            this.Stops.Controls.Add((this.afterstoptargethit_checkBox));
            this.Stops.Controls.Add((this.ignoreOppSig_checkBox));
            this.Stops.Controls.Add((this.Mentalstop));
            this.Stops.Controls.Add((this.conservativetrail_checkBox));
            this.Stops.Controls.Add((this.Pricelow_comboBox));
            this.Stops.Controls.Add((this.PriceHigh_comboBox));
            this.Stops.Controls.Add((this.Pricelow_label));
            this.Stops.Controls.Add((this.PriceHigh_label));
            this.Stops.Controls.Add((this.ChkStops_label));
            this.Stops.Controls.Add((this.groupBox2));
            this.Stops.Location = new System.Drawing.Point(4, 22);
            this.Stops.Name = "Stops";
            this.Stops.Size = new System.Drawing.Size(484, 484);
            this.Stops.TabIndex = 2;
            this.Stops.Text = "Stops";
            // 
            // Agressivestop_checkBox
            //
            this.Agressivestop_checkBox.AutoSize = true;
            this.Agressivestop_checkBox.ForeColor = System.Drawing.Color.White;
            this.Agressivestop_checkBox.Location = new System.Drawing.Point(18, 347);
            this.Agressivestop_checkBox.Name = "Agressivestop_checkBox";
            this.Agressivestop_checkBox.Size = new System.Drawing.Size(97, 17);
            this.Agressivestop_checkBox.TabIndex = 18;
            this.Agressivestop_checkBox.Text = "Aggressive Stop";
            this.Agressivestop_checkBox.UseVisualStyleBackColor = true;
            this.Agressivestop_checkBox.Visible = false;
            // 
            // Ignoreindicator_checkBox
            //
            this.Ignoreindicator_checkBox.AutoSize = true;
            this.Ignoreindicator_checkBox.Enabled = false;
            this.Ignoreindicator_checkBox.ForeColor = System.Drawing.Color.White;
            this.Ignoreindicator_checkBox.Location = new System.Drawing.Point(17, 323);
            this.Ignoreindicator_checkBox.Name = "Ignoreindicator_checkBox";
            this.Ignoreindicator_checkBox.Size = new System.Drawing.Size(259, 17);
            this.Ignoreindicator_checkBox.TabIndex = 17;
            this.Ignoreindicator_checkBox.Text = "Only Breakeven stop selected as indicator stops";
            this.Ignoreindicator_checkBox.UseVisualStyleBackColor = true;
            // 
            // startstoptrail_checkBox
            //
            this.startstoptrail_checkBox.AutoSize = true;
            this.startstoptrail_checkBox.Enabled = false;
            this.startstoptrail_checkBox.ForeColor = System.Drawing.Color.White;
            this.startstoptrail_checkBox.Location = new System.Drawing.Point(17, 300);
            this.startstoptrail_checkBox.Name = "startstoptrail_checkBox";
            this.startstoptrail_checkBox.Size = new System.Drawing.Size(225, 17);
            this.startstoptrail_checkBox.TabIndex = 16;
            this.startstoptrail_checkBox.Text = "At post-breakeven stage start indicator trailing";
            this.startstoptrail_checkBox.UseVisualStyleBackColor = true;
            // 
            // BreakevenStop
            //
            this.BreakevenStop.DecimalPlaces = 2;
            this.BreakevenStop.Enabled = false;
            this.BreakevenStop.ForeColor = System.Drawing.Color.Black;
            this.BreakevenStop.Location = new System.Drawing.Point(131, 275);
            this.BreakevenStop.Maximum = new decimal(new int[] { 1316134912, 2328, 0, 0 });
            this.BreakevenStop.Name = "BreakevenStop";
            this.BreakevenStop.Size = new System.Drawing.Size(81, 20);
            this.BreakevenStop.TabIndex = 15;
            this.BreakevenStop.Value = new decimal(new int[] { 100, 0, 0, 131072 });
            // 
            // BreakevenTrigger
            //
            this.BreakevenTrigger.DecimalPlaces = 2;
            this.BreakevenTrigger.Enabled = false;
            this.BreakevenTrigger.ForeColor = System.Drawing.Color.Black;
            this.BreakevenTrigger.Increment = new decimal(new int[] { 1, 0, 0, 131072 });
            this.BreakevenTrigger.Location = new System.Drawing.Point(131, 246);
            this.BreakevenTrigger.Maximum = new decimal(new int[] { 1316134912, 2328, 0, 0 });
            this.BreakevenTrigger.Name = "BreakevenTrigger";
            this.BreakevenTrigger.Size = new System.Drawing.Size(81, 20);
            this.BreakevenTrigger.TabIndex = 14;
            this.BreakevenTrigger.Value = new decimal(new int[] { 100, 0, 0, 131072 });
            // 
            // brkstop_label
            //
            this.brkstop_label.AutoSize = true;
            this.brkstop_label.ForeColor = System.Drawing.Color.White;
            this.brkstop_label.Location = new System.Drawing.Point(17, 272);
            this.brkstop_label.Name = "brkstop_label";
            this.brkstop_label.Size = new System.Drawing.Size(84, 13);
            this.brkstop_label.TabIndex = 13;
            this.brkstop_label.Text = "Breakeven Stop";
            // 
            // BrkTrigger_label
            //
            this.BrkTrigger_label.AutoSize = true;
            this.BrkTrigger_label.ForeColor = System.Drawing.Color.White;
            this.BrkTrigger_label.Location = new System.Drawing.Point(18, 246);
            this.BrkTrigger_label.Name = "BrkTrigger_label";
            this.BrkTrigger_label.Size = new System.Drawing.Size(95, 13);
            this.BrkTrigger_label.TabIndex = 12;
            this.BrkTrigger_label.Text = "Breakeven Trigger";
            // 
            // brkEven_checkBox
            //
            this.brkEven_checkBox.AutoSize = true;
            this.brkEven_checkBox.ForeColor = System.Drawing.Color.White;
            this.brkEven_checkBox.Location = new System.Drawing.Point(17, 221);
            this.brkEven_checkBox.Name = "brkEven_checkBox";
            this.brkEven_checkBox.Size = new System.Drawing.Size(235, 17);
            this.brkEven_checkBox.TabIndex = 11;
            this.brkEven_checkBox.Text = "At breakeven trade stop is in place immediately";
            this.brkEven_checkBox.UseVisualStyleBackColor = true;
            this.brkEven_checkBox.CheckedChanged += (this.brkEven_checkBox_CheckedChanged);
            // 
            // afterstoptargethit_checkBox
            //
            this.afterstoptargethit_checkBox.AutoSize = true;
            this.afterstoptargethit_checkBox.ForeColor = System.Drawing.Color.White;
            this.afterstoptargethit_checkBox.Location = new System.Drawing.Point(17, 198);
            this.afterstoptargethit_checkBox.Name = "afterstoptargethit_checkBox";
            this.afterstoptargethit_checkBox.Size = new System.Drawing.Size(349, 17);
            this.afterstoptargethit_checkBox.TabIndex = 10;
            this.afterstoptargethit_checkBox.Text = "Once stop or target is hit then wait for next signal to trade";
            this.afterstoptargethit_checkBox.UseVisualStyleBackColor = true;
            // 
            // ignoreOppSig_checkBox
            //
            this.ignoreOppSig_checkBox.AutoSize = true;
            this.ignoreOppSig_checkBox.ForeColor = System.Drawing.Color.White;
            this.ignoreOppSig_checkBox.Location = new System.Drawing.Point(16, 175);
            this.ignoreOppSig_checkBox.Name = "ignoreOppSig_checkBox";
            this.ignoreOppSig_checkBox.Size = new System.Drawing.Size(234, 17);
            this.ignoreOppSig_checkBox.TabIndex = 9;
            this.ignoreOppSig_checkBox.Text = "Ignore Opposite Signal Before Profit  Target";
            this.ignoreOppSig_checkBox.UseVisualStyleBackColor = true;
            this.ignoreOppSig_checkBox.CheckedChanged += (this.ignoreOppSig_checkBox_CheckedChanged);
            // 
            // Mentalstop
            //
            this.Mentalstop.AutoSize = true;
            this.Mentalstop.ForeColor = System.Drawing.Color.White;
            this.Mentalstop.Location = new System.Drawing.Point(19, 390);
            this.Mentalstop.Name = "Mentalstop";
            this.Mentalstop.Size = new System.Drawing.Size(83, 17);
            this.Mentalstop.TabIndex = 8;
            this.Mentalstop.Text = "Mental Stop";
            this.Mentalstop.UseVisualStyleBackColor = true;
            this.Mentalstop.Visible = false;
            // 
            // conservativetrail_checkBox
            //
            this.conservativetrail_checkBox.AutoSize = true;
            this.conservativetrail_checkBox.ForeColor = System.Drawing.Color.White;
            this.conservativetrail_checkBox.Location = new System.Drawing.Point(18, 368);
            this.conservativetrail_checkBox.Name = "conservativetrail_checkBox";
            this.conservativetrail_checkBox.Size = new System.Drawing.Size(109, 17);
            this.conservativetrail_checkBox.TabIndex = 6;
            this.conservativetrail_checkBox.Text = "Conservative Trail";
            this.conservativetrail_checkBox.UseVisualStyleBackColor = true;
            this.conservativetrail_checkBox.Visible = false;
            // 
            // Pricelow_comboBox
            //
            this.Pricelow_comboBox.ForeColor = System.Drawing.Color.Black;
            this.Pricelow_comboBox.FormattingEnabled = true;
            this.Pricelow_comboBox.Items.AddRange(new object[] { "Stop + LmtTk1 ", "Stop + LmtTk2", "Stop + LmtTk3" });
            this.Pricelow_comboBox.Location = new System.Drawing.Point(118, 136);
            this.Pricelow_comboBox.Name = "Pricelow_comboBox";
            this.Pricelow_comboBox.Size = new System.Drawing.Size(121, 21);
            this.Pricelow_comboBox.TabIndex = 5;
            // 
            // PriceHigh_comboBox
            //
            this.PriceHigh_comboBox.ForeColor = System.Drawing.Color.Black;
            this.PriceHigh_comboBox.FormattingEnabled = true;
            this.PriceHigh_comboBox.Items.AddRange(new object[] { "Stop + LmtTk1 ", "Stop + LmtTk2", "Stop + LmtTk3" });
            this.PriceHigh_comboBox.Location = new System.Drawing.Point(118, 105);
            this.PriceHigh_comboBox.Name = "PriceHigh_comboBox";
            this.PriceHigh_comboBox.Size = new System.Drawing.Size(121, 21);
            this.PriceHigh_comboBox.TabIndex = 4;
            // 
            // Pricelow_label
            //
            this.Pricelow_label.AutoSize = true;
            this.Pricelow_label.ForeColor = System.Drawing.Color.White;
            this.Pricelow_label.Location = new System.Drawing.Point(13, 136);
            this.Pricelow_label.Name = "Pricelow_label";
            this.Pricelow_label.Size = new System.Drawing.Size(80, 13);
            this.Pricelow_label.TabIndex = 3;
            this.Pricelow_label.Text = "Price Low Exit";
            // 
            // PriceHigh_label
            //
            this.PriceHigh_label.AutoSize = true;
            this.PriceHigh_label.ForeColor = System.Drawing.Color.White;
            this.PriceHigh_label.Location = new System.Drawing.Point(13, 108);
            this.PriceHigh_label.Name = "PriceHigh_label";
            this.PriceHigh_label.Size = new System.Drawing.Size(82, 13);
            this.PriceHigh_label.TabIndex = 2;
            this.PriceHigh_label.Text = "Price High Exit";
            // 
            // ChkStops_label
            //
            this.ChkStops_label.AutoSize = true;
            this.ChkStops_label.ForeColor = System.Drawing.Color.White;
            this.ChkStops_label.Location = new System.Drawing.Point(13, 85);
            this.ChkStops_label.Name = "ChkStops_label";
            this.ChkStops_label.Size = new System.Drawing.Size(84, 13);
            this.ChkStops_label.TabIndex = 1;
            this.ChkStops_label.Text = "Stops Trigger";
            // 
            // groupBox2
            //
            this.groupBox2.Controls.Add((this.signalrate));
            this.groupBox2.Controls.Add((this.entryrate));
            this.groupBox2.ForeColor = System.Drawing.Color.White;
            this.groupBox2.Location = new System.Drawing.Point(16, 12);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(311, 68);
            this.groupBox2.TabIndex = 0;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Settings For The Trading Signals";
            // 
            // signalrate
            //
            this.signalrate.AutoSize = true;
            this.signalrate.Location = new System.Drawing.Point(26, 43);
            this.signalrate.Name = "signalrate";
            this.signalrate.Size = new System.Drawing.Size(77, 17);
            this.signalrate.TabIndex = 1;
            this.signalrate.Text = "Execute the limit prices once the Signal Rate is met";
            this.signalrate.UseVisualStyleBackColor = true;
            // 
            // entryrate
            //
            this.entryrate.AutoSize = true;
            this.entryrate.Checked = true;
            this.entryrate.Location = new System.Drawing.Point(26, 20);
            this.entryrate.Name = "entryrate";
            this.entryrate.Size = new System.Drawing.Size(72, 17);
            this.entryrate.TabIndex = 0;
            this.entryrate.TabStop = true;
            this.entryrate.Text = "Execute the limit prices once the Entry Rate is met";
            this.entryrate.UseVisualStyleBackColor = true;
            // 
            // Rules 
            // 
            this.Rules.BackColor = System.Drawing.Color.FromArgb(0, 102, 102);
            this.Rules.Controls.Add((this.daily_groupBox));
            this.Rules.Controls.Add((this.timing_groupBox));
            this.Rules.Controls.Add((this.satsettings_groupBox));
            this.Rules.Controls.Add((this.ignoresat_checkBox));
            this.Rules.Location = new System.Drawing.Point(4, 22);
            this.Rules.Name = "Rules";
            this.Rules.Size = new System.Drawing.Size(484, 484);
            this.Rules.TabIndex = 3;
            this.Rules.Text = "Rules";
            // 
            // daily_groupBox
            //
            this.daily_groupBox.Controls.Add((this.CloseAt_Date));
            this.daily_groupBox.Controls.Add((this.CloseAllPos_Daily));
            this.daily_groupBox.ForeColor = System.Drawing.Color.White;
            this.daily_groupBox.Location = new System.Drawing.Point(14, 192);
            this.daily_groupBox.Name = "daily_groupBox";
            this.daily_groupBox.Size = new System.Drawing.Size(316, 55);
            this.daily_groupBox.TabIndex = 11;
            this.daily_groupBox.TabStop = false;
            this.daily_groupBox.Text = "Daily Specific Settings";
            this.daily_groupBox.Visible = false;
            // 
            // CloseAt_Date
            // 
            this.CloseAt_Date.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.CloseAt_Date.Location = new System.Drawing.Point(178, 22);
            this.CloseAt_Date.Name = "CloseAt_Date";
            this.CloseAt_Date.Size = new System.Drawing.Size(120, 20);
            this.CloseAt_Date.TabIndex = 9;
            // 
            // CloseAllPos_Daily
            //
            this.CloseAllPos_Daily.AutoSize = true;
            this.CloseAllPos_Daily.ForeColor = System.Drawing.Color.White;
            this.CloseAllPos_Daily.Location = new System.Drawing.Point(17, 24);
            this.CloseAllPos_Daily.Name = "CloseAllPos_Daily";
            this.CloseAllPos_Daily.Size = new System.Drawing.Size(121, 17);
            this.CloseAllPos_Daily.TabIndex = 10;
            this.CloseAllPos_Daily.Text = "Close all positions at";
            this.CloseAllPos_Daily.UseVisualStyleBackColor = true;
            // 
            // timing_groupBox
            //
            this.timing_groupBox.Controls.Add((this.closeat_Time));
            this.timing_groupBox.Controls.Add((this.nonewposaftr_Time));
            this.timing_groupBox.Controls.Add((this.nonewposbfr_Time));
            this.timing_groupBox.Controls.Add((this.closePos_checkBox));
            this.timing_groupBox.Controls.Add((this.nonewposaftr_checkBox));
            this.timing_groupBox.Controls.Add((this.nonewposbefr_checkBox));
            this.timing_groupBox.ForeColor = System.Drawing.Color.White;
            this.timing_groupBox.Location = new System.Drawing.Point(16, 18);
            this.timing_groupBox.Name = "timing_groupBox";
            this.timing_groupBox.Size = new System.Drawing.Size(314, 128);
            this.timing_groupBox.TabIndex = 8;
            this.timing_groupBox.TabStop = false;
            this.timing_groupBox.Text = "Timing Specific Settings";
            // 
            // closeat_Time
            //
            this.closeat_Time.Format = System.Windows.Forms.DateTimePickerFormat.Time;
            this.closeat_Time.Location = new System.Drawing.Point(176, 93);
            this.closeat_Time.Name = "closeat_Time";
            this.closeat_Time.Size = new System.Drawing.Size(121, 20);
            this.closeat_Time.TabIndex = 6;
            this.closeat_Time.Value = new System.DateTime(2014, 6, 12, 15, 15, 0, 0);
            // 
            // nonewposaftr_Time
            //
            this.nonewposaftr_Time.Format = System.Windows.Forms.DateTimePickerFormat.Time;
            this.nonewposaftr_Time.Location = new System.Drawing.Point(176, 59);
            this.nonewposaftr_Time.Name = "nonewposaftr_Time";
            this.nonewposaftr_Time.Size = new System.Drawing.Size(121, 20);
            this.nonewposaftr_Time.TabIndex = 5;
            this.nonewposaftr_Time.Value = new System.DateTime(2014, 6, 12, 15, 0, 0, 0);
            // 
            // nonewposbfr_Time
            //
            this.nonewposbfr_Time.Format = System.Windows.Forms.DateTimePickerFormat.Time;
            this.nonewposbfr_Time.Location = new System.Drawing.Point(176, 26);
            this.nonewposbfr_Time.Name = "nonewposbfr_Time";
            this.nonewposbfr_Time.Size = new System.Drawing.Size(121, 20);
            this.nonewposbfr_Time.TabIndex = 4;
            this.nonewposbfr_Time.Value = new System.DateTime(2014, 6, 12, 9, 45, 0, 0);
            // 
            // closePos_checkBox
            //
            this.closePos_checkBox.AutoSize = true;
            this.closePos_checkBox.ForeColor = System.Drawing.Color.White;
            this.closePos_checkBox.Location = new System.Drawing.Point(15, 93);
            this.closePos_checkBox.Name = "closePos_checkBox";
            this.closePos_checkBox.Size = new System.Drawing.Size(119, 17);
            this.closePos_checkBox.TabIndex = 2;
            this.closePos_checkBox.Text = "Close all Positions at";
            this.closePos_checkBox.UseVisualStyleBackColor = true;
            // 
            // nonewposaftr_checkBox
            //
            this.nonewposaftr_checkBox.AutoSize = true;
            this.nonewposaftr_checkBox.ForeColor = System.Drawing.Color.White;
            this.nonewposaftr_checkBox.Location = new System.Drawing.Point(15, 59);
            this.nonewposaftr_checkBox.Name = "nonewposaftr_checkBox";
            this.nonewposaftr_checkBox.Size = new System.Drawing.Size(130, 17);
            this.nonewposaftr_checkBox.TabIndex = 1;
            this.nonewposaftr_checkBox.Text = "No new Positions After";
            this.nonewposaftr_checkBox.UseVisualStyleBackColor = true;
            // 
            // nonewposbefr_checkBox
            //
            this.nonewposbefr_checkBox.AutoSize = true;
            this.nonewposbefr_checkBox.ForeColor = System.Drawing.Color.White;
            this.nonewposbefr_checkBox.Location = new System.Drawing.Point(15, 26);
            this.nonewposbefr_checkBox.Name = "nonewposbefr_checkBox";
            this.nonewposbefr_checkBox.Size = new System.Drawing.Size(139, 17);
            this.nonewposbefr_checkBox.TabIndex = 0;
            this.nonewposbefr_checkBox.Text = "No new Positions Before";
            this.nonewposbefr_checkBox.UseVisualStyleBackColor = true;
            // 
            // satsettings_groupBox
            //
            this.satsettings_groupBox.Controls.Add((this.dateTimePicker3));
            this.satsettings_groupBox.Controls.Add((this.satclose_checkBox));
            this.satsettings_groupBox.Controls.Add((this.dateTimePicker2));
            this.satsettings_groupBox.Controls.Add((this.sataftr_checkBox));
            this.satsettings_groupBox.Controls.Add((this.dateTimePicker1));
            this.satsettings_groupBox.Controls.Add((this.satbfr_checkBox));
            this.satsettings_groupBox.ForeColor = System.Drawing.Color.White;
            this.satsettings_groupBox.Location = new System.Drawing.Point(14, 262);
            this.satsettings_groupBox.Name = "satsettings_groupBox";
            this.satsettings_groupBox.Size = new System.Drawing.Size(316, 139);
            this.satsettings_groupBox.TabIndex = 7;
            this.satsettings_groupBox.TabStop = false;
            this.satsettings_groupBox.Text = "Specific Settings for Saturday";
            this.satsettings_groupBox.Visible = false;
            // 
            // dateTimePicker3
            //
            this.dateTimePicker3.Format = System.Windows.Forms.DateTimePickerFormat.Time;
            this.dateTimePicker3.Location = new System.Drawing.Point(162, 98);
            this.dateTimePicker3.Name = "dateTimePicker3";
            this.dateTimePicker3.Size = new System.Drawing.Size(121, 20);
            this.dateTimePicker3.TabIndex = 8;
            // 
            // satclose_checkBox
            //
            this.satclose_checkBox.AutoSize = true;
            this.satclose_checkBox.Location = new System.Drawing.Point(6, 98);
            this.satclose_checkBox.Name = "satclose_checkBox";
            this.satclose_checkBox.Size = new System.Drawing.Size(119, 17);
            this.satclose_checkBox.TabIndex = 8;
            this.satclose_checkBox.Text = "Close all Positions at";
            this.satclose_checkBox.UseVisualStyleBackColor = true;
            // 
            // dateTimePicker2
            //
            this.dateTimePicker2.Format = System.Windows.Forms.DateTimePickerFormat.Time;
            this.dateTimePicker2.Location = new System.Drawing.Point(162, 62);
            this.dateTimePicker2.Name = "dateTimePicker2";
            this.dateTimePicker2.Size = new System.Drawing.Size(121, 20);
            this.dateTimePicker2.TabIndex = 8;
            // 
            // sataftr_checkBox
            //
            this.sataftr_checkBox.AutoSize = true;
            this.sataftr_checkBox.Location = new System.Drawing.Point(6, 65);
            this.sataftr_checkBox.Name = "sataftr_checkBox";
            this.sataftr_checkBox.Size = new System.Drawing.Size(130, 17);
            this.sataftr_checkBox.TabIndex = 8;
            this.sataftr_checkBox.Text = "No new Positions After";
            this.sataftr_checkBox.UseVisualStyleBackColor = true;
            // 
            // dateTimePicker1
            //
            this.dateTimePicker1.Format = System.Windows.Forms.DateTimePickerFormat.Time;
            this.dateTimePicker1.Location = new System.Drawing.Point(162, 28);
            this.dateTimePicker1.Name = "dateTimePicker1";
            this.dateTimePicker1.Size = new System.Drawing.Size(121, 20);
            this.dateTimePicker1.TabIndex = 8;
            // 
            // satbfr_checkBox
            //
            this.satbfr_checkBox.AutoSize = true;
            this.satbfr_checkBox.Location = new System.Drawing.Point(6, 28);
            this.satbfr_checkBox.Name = "satbfr_checkBox";
            this.satbfr_checkBox.Size = new System.Drawing.Size(139, 17);
            this.satbfr_checkBox.TabIndex = 8;
            this.satbfr_checkBox.Text = "No new Positions Before";
            this.satbfr_checkBox.UseVisualStyleBackColor = true;
            // 
            // ignoresat_checkBox
            //
            this.ignoresat_checkBox.AutoSize = true;
            this.ignoresat_checkBox.ForeColor = System.Drawing.Color.White;
            this.ignoresat_checkBox.Location = new System.Drawing.Point(20, 418);
            this.ignoresat_checkBox.Name = "ignoresat_checkBox";
            this.ignoresat_checkBox.Size = new System.Drawing.Size(101, 17);
            this.ignoresat_checkBox.TabIndex = 3;
            this.ignoresat_checkBox.Text = "Saturday Specific";
            this.ignoresat_checkBox.UseVisualStyleBackColor = true;
            this.ignoresat_checkBox.Visible = false;
            // 
            // button_Ok
            //
            this.button_Ok.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.button_Ok.Location = new System.Drawing.Point(40, 523);
            this.button_Ok.Name = "button_Ok";
            this.button_Ok.Size = new System.Drawing.Size(71, 29);
            this.button_Ok.TabIndex = 1;
            this.button_Ok.Text = "Ok";
            this.button_Ok.UseVisualStyleBackColor = true;
            this.button_Ok.Click += (this.button_Ok_Click);
            // 
            // button_Cancel
            //
            this.button_Cancel.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.button_Cancel.Location = new System.Drawing.Point(322, 523);
            this.button_Cancel.Name = "button_Cancel";
            this.button_Cancel.Size = new System.Drawing.Size(71, 29);
            this.button_Cancel.TabIndex = 2;
            this.button_Cancel.Text = "Cancel";
            this.button_Cancel.UseVisualStyleBackColor = true;
            this.button_Cancel.Click += (this.button_Cancel_Click);
            // 
            // button_SaveAs
            //
            this.button_SaveAs.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.button_SaveAs.Location = new System.Drawing.Point(137, 523);
            this.button_SaveAs.Name = "button_SaveAs";
            this.button_SaveAs.Size = new System.Drawing.Size(71, 29);
            this.button_SaveAs.TabIndex = 3;
            this.button_SaveAs.Text = "Save As...";
            this.button_SaveAs.UseVisualStyleBackColor = true;
            this.button_SaveAs.Click += (this.button_SaveAs_Click);
            // 
            // button_Open
            //
            this.button_Open.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.button_Open.Location = new System.Drawing.Point(236, 523);
            this.button_Open.Name = "button_Open";
            this.button_Open.Size = new System.Drawing.Size(71, 29);
            this.button_Open.TabIndex = 4;
            this.button_Open.Text = "Open";
            this.button_Open.UseVisualStyleBackColor = true;
            this.button_Open.Click += (this.button_Open_Click);
            // 
            // openFileDialog1
            //
            this.openFileDialog1.FileName = "openFileDialog1";
            // 
            // FormStrategySettings
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(0, 102, 102);
            this.ClientSize = new System.Drawing.Size(492, 566);
            this.Controls.Add((this.button_SaveAs));
            this.Controls.Add((this.button_Cancel));
            this.Controls.Add((this.button_Open));
            this.Controls.Add((this.button_Ok));
            this.Controls.Add((this.StrategyControl));
            this.Name = "FormStrategySettings";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "Strategy Settings";
            this.FormClosing += (this.FormStrategySettings_FormClosing);
            this.StrategyControl.ResumeLayout(false);
            this.Money.ResumeLayout(false);
            this.Money.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Quantity_Lots)).EndInit();
            this.Round.ResumeLayout(false);
            this.Round.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Qty_Near)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Money_Near)).EndInit();
            this.Stop_After.ResumeLayout(false);
            this.Stop_After.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.StopAfterNoTrades)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.NetLoss)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Rnd_Trip_Transactn_Cost)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Short_Postn_Risk)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Short_Postn_Size)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Long_Postn_Risk)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Long_Postn_Size)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.Duration.ResumeLayout(false);
            this.Duration.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.MaxHoldBars)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.StartBar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.EndBar)).EndInit();
            this.end_grpbox.ResumeLayout(false);
            this.end_grpbox.PerformLayout();
            this.start_groupBox.ResumeLayout(false);
            this.start_groupBox.PerformLayout();
            this.Stops.ResumeLayout(false);
            this.Stops.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.BreakevenStop)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.BreakevenTrigger)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.Rules.ResumeLayout(false);
            this.Rules.PerformLayout();
            this.daily_groupBox.ResumeLayout(false);
            this.daily_groupBox.PerformLayout();
            this.timing_groupBox.ResumeLayout(false);
            this.timing_groupBox.PerformLayout();
            this.satsettings_groupBox.ResumeLayout(false);
            this.satsettings_groupBox.PerformLayout();
            this.ResumeLayout(false);
            
        }
        /// <summary>
        /// Cancels every close request and hides instead, so the form object and all its control
        /// values survive and the same instance can be shown again.
        /// </summary>
        private void FormStrategySettings_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e) {
                e.Cancel = true;
                this.Hide();
        }
        /// <summary>
        /// Only hides the form; no DialogResult is set, and the control values are already the live
        /// settings.
        /// </summary>
        private void button_Ok_Click(object sender, System.EventArgs e) {
            this.Hide();
        }
        /// <summary>
        /// A RadioButton raises CheckedChanged both when it becomes checked and when a sibling in
        /// groupBox1 takes the check, so the else branch disables the risk inputs whenever another
        /// sizing mode is picked.
        /// </summary>
        private void Fixed_Posn_Risk_CheckedChanged(object sender, System.EventArgs e) {
            if (Fixed_Posn_Risk.Checked) {
                Long_Postn_Risk.Enabled = true;
                Short_Postn_Risk.Enabled = true;
            }
            else {
                Long_Postn_Risk.Enabled = false;
                Short_Postn_Risk.Enabled = false;
            }
        }
        /// <summary>
        /// Gates the four breakeven-related controls on this box; unchecking only disables them and
        /// leaves their values and check states as they were.
        /// </summary>
        private void brkEven_checkBox_CheckedChanged(object sender, System.EventArgs e) {
            if (brkEven_checkBox.Checked) {
                BreakevenTrigger.Enabled = true;
                BreakevenStop.Enabled = true;
                startstoptrail_checkBox.Enabled = true;
                Ignoreindicator_checkBox.Enabled = true;
            }
            else {
                BreakevenTrigger.Enabled = false;
                BreakevenStop.Enabled = false;
                startstoptrail_checkBox.Enabled = false;
                Ignoreindicator_checkBox.Enabled = false;
            }
        }
        /// <summary>
        /// Behaves exactly like Ok: it hides the form and leaves any edits in the controls.
        /// </summary>
        private void button_Cancel_Click(object sender, System.EventArgs e) {
            this.Hide();
        }
        /// <summary>
        /// Unlike the breakeven handler, turning this off also clears afterstoptargethit_checkBox.
        /// This handler runs only on a change, so the starting enabled state of that box comes from
        /// the designer, where it is enabled.
        /// </summary>
        private void ignoreOppSig_checkBox_CheckedChanged(object sender, System.EventArgs e) {
            if (ignoreOppSig_checkBox.Checked) {
                afterstoptargethit_checkBox.Enabled = true;
            }
            else {
                afterstoptargethit_checkBox.Enabled = false;
                afterstoptargethit_checkBox.Checked = false;
            }

        }
        /// <summary>
        /// Asks for a target file and passes SaveSettings a name without the extension, because
        /// SaveSettings always appends ".ega".
        /// </summary>
        private void button_SaveAs_Click(object sender, System.EventArgs e) {
            string path = "";
            System.Windows.Forms.SaveFileDialog saveDialog = new System.Windows.Forms.SaveFileDialog();
            saveDialog.Title = "Save As...";
            saveDialog.Filter = "Strategy Settings|*.ega";
            saveDialog.FilterIndex = 1;
            // Both the save and open dialogs start in this same directory.
            saveDialog.InitialDirectory = BroadCastConverterObj.ImageDirectory;
            saveDialog.FileName = "Settings";

            // The dialog is modal; on any result other than OK nothing is written.
            System.Windows.Forms.DialogResult result = saveDialog.ShowDialog();
            if (result == System.Windows.Forms.DialogResult.OK) {
                path = saveDialog.FileName;
                // Example: "D:\s\Run1.ega" has its last four characters cut off to give
                // "D:\s\Run1", which is then saved as "D:\s\Run1.ega". "D:\s\Run1" goes through
                // unchanged and gets the extension added. The check is case-sensitive, so
                // "Run1.EGA" becomes "Run1.EGA.ega".
                if (saveDialog.FileName.EndsWith(".ega")) {
                    path = saveDialog.FileName.Substring(0, saveDialog.FileName.Length - 4);

                    SaveSettings(path);
                }
                else
                    SaveSettings(saveDialog.FileName);
            }
        }
        /// <summary>
        /// Reuses the designer's OpenFileDialog and resets its title, filter, directory and file
        /// name on every click, so an earlier choice does not carry over.
        /// </summary>
        private void button_Open_Click(object sender, System.EventArgs e) {
            openFileDialog1.Title = "Open Settings";
            openFileDialog1.Filter = "Strategy Settings|*.ega";
            openFileDialog1.FilterIndex = 1;
            openFileDialog1.InitialDirectory = BroadCastConverterObj.ImageDirectory;
            openFileDialog1.FileName = "Settings";

            System.Windows.Forms.DialogResult result = openFileDialog1.ShowDialog();
            if (result == System.Windows.Forms.DialogResult.OK) {
                // The selected name goes through as chosen, extension included, because
                // LoadSettings does not append ".ega".
                LoadSettings(openFileDialog1.FileName);
            }
        }
        /// <summary>
        /// Writes every setting as a string under one section, keyed by control name. Each radio
        /// group is stored as the value GetSingleRadioIndex returns for it, and LoadSettings passes
        /// that value back to CheckRadioByIndex.
        /// </summary>
        private void SaveSettings(string fileName) {
            // The ".ega" suffix is always added here, which is why button_SaveAs_Click strips it
            // first.
            Ini.IniFile ini = new Ini.IniFile(fileName + ".ega");
            ini.IniWriteValue("Strategy Settings", "groupBox1", ColorPickerUi.ColorPickerForm.GetSingleRadioIndex(groupBox1).ToString());
            ini.IniWriteValue("Strategy Settings", "Long_Postn_Size", Long_Postn_Size.Value.ToString());
            ini.IniWriteValue("Strategy Settings", "Long_Postn_Risk", Long_Postn_Risk.Value.ToString());
            ini.IniWriteValue("Strategy Settings", "Short_Postn_Size", Short_Postn_Size.Value.ToString());
            ini.IniWriteValue("Strategy Settings", "Short_Postn_Risk", Short_Postn_Risk.Value.ToString());
            ini.IniWriteValue("Strategy Settings", "Quantity_Lots", Quantity_Lots.Value.ToString());
            ini.IniWriteValue("Strategy Settings", "Rnd_Trip_Transactn_Cost", Rnd_Trip_Transactn_Cost.Value.ToString());
            // bool.ToString writes "True" or "False", which Convert.ToBoolean parses back on load.
            ini.IniWriteValue("Strategy Settings", "ChkBoxAddPL", ChkBoxAddPL.Checked.ToString());
            ini.IniWriteValue("Strategy Settings", "Net_Loss", Net_Loss.Checked.ToString());
            ini.IniWriteValue("Strategy Settings", "NetLoss", NetLoss.Value.ToString());
            ini.IniWriteValue("Strategy Settings", "Cosec_Loss_Trade", Cosec_Loss_Trade.Checked.ToString());
            ini.IniWriteValue("Strategy Settings", "StopAfterNoTrades", StopAfterNoTrades.Value.ToString());
            ini.IniWriteValue("Strategy Settings", "Quantity_nearest", Quantity_nearest.Checked.ToString());
            ini.IniWriteValue("Strategy Settings", "Qty_Near", Qty_Near.Value.ToString());
            ini.IniWriteValue("Strategy Settings", "Money_Near", Money_Near.Value.ToString());
            ini.IniWriteValue("Strategy Settings", "start_groupBox", ColorPickerUi.ColorPickerForm.GetSingleRadioIndex(start_groupBox).ToString());
            ini.IniWriteValue("Strategy Settings", "StartBar", StartBar.Value.ToString());
            // Dates and decimals are formatted with the current culture, and LoadSettings parses
            // them the same way. A file read under a different culture may therefore fail to
            // convert: for example, a decimal saved as "1,00" cannot be read where "." is the
            // separator.
            ini.IniWriteValue("Strategy Settings", "startdate", startdate.Value.ToString());
            ini.IniWriteValue("Strategy Settings", "end_grpbox", ColorPickerUi.ColorPickerForm.GetSingleRadioIndex(end_grpbox).ToString());
            ini.IniWriteValue("Strategy Settings", "EndBar", EndBar.Value.ToString());
            ini.IniWriteValue("Strategy Settings", "enddate", enddate.Value.ToString());
            ini.IniWriteValue("Strategy Settings", "MaxHoldBars", MaxHoldBars.Value.ToString());
            ini.IniWriteValue("Strategy Settings", "groupBox2", ColorPickerUi.ColorPickerForm.GetSingleRadioIndex(groupBox2).ToString());
            // SelectedIndex can be -1 when no item is selected; that value is saved as is, and
            // setting it on load clears the selection.
            ini.IniWriteValue("Strategy Settings", "PriceHigh_comboBox", PriceHigh_comboBox.SelectedIndex.ToString());
            ini.IniWriteValue("Strategy Settings", "Pricelow_comboBox", Pricelow_comboBox.SelectedIndex.ToString());
            ini.IniWriteValue("Strategy Settings", "conservativetrail_checkBox", conservativetrail_checkBox.Checked.ToString());
            ini.IniWriteValue("Strategy Settings", "Mentalstop", Mentalstop.Checked.ToString());
            ini.IniWriteValue("Strategy Settings", "ignoreOppSig_checkBox", ignoreOppSig_checkBox.Checked.ToString());
            ini.IniWriteValue("Strategy Settings", "afterstoptargethit_checkBox", afterstoptargethit_checkBox.Checked.ToString());
            ini.IniWriteValue("Strategy Settings", "brkEven_checkBox", brkEven_checkBox.Checked.ToString());
            ini.IniWriteValue("Strategy Settings", "BreakevenTrigger", BreakevenTrigger.Value.ToString());
            ini.IniWriteValue("Strategy Settings", "BreakevenStop", BreakevenStop.Value.ToString());
            ini.IniWriteValue("Strategy Settings", "startstoptrail_checkBox", startstoptrail_checkBox.Checked.ToString());
            ini.IniWriteValue("Strategy Settings", "Ignoreindicator_checkBox", Ignoreindicator_checkBox.Checked.ToString());
            ini.IniWriteValue("Strategy Settings", "Agressivestop_checkBox", Agressivestop_checkBox.Checked.ToString());
            ini.IniWriteValue("Strategy Settings", "nonewposbefr_checkBox", nonewposbefr_checkBox.Checked.ToString());
            ini.IniWriteValue("Strategy Settings", "nonewposbfr_Time", nonewposbfr_Time.Value.ToString());
            ini.IniWriteValue("Strategy Settings", "nonewposaftr_checkBox", nonewposaftr_checkBox.Checked.ToString());
            ini.IniWriteValue("Strategy Settings", "nonewposaftr_Time", nonewposaftr_Time.Value.ToString());
            ini.IniWriteValue("Strategy Settings", "closePos_checkBox", closePos_checkBox.Checked.ToString());
            ini.IniWriteValue("Strategy Settings", "closeat_Time", closeat_Time.Value.ToString());
            ini.IniWriteValue("Strategy Settings", "ignoresat_checkBox", ignoresat_checkBox.Checked.ToString());
            ini.IniWriteValue("Strategy Settings", "satbfr_checkBox", satbfr_checkBox.Checked.ToString());
            ini.IniWriteValue("Strategy Settings", "dateTimePicker1", dateTimePicker1.Value.ToString());
            ini.IniWriteValue("Strategy Settings", "sataftr_checkBox", sataftr_checkBox.Checked.ToString());
            ini.IniWriteValue("Strategy Settings", "dateTimePicker2", dateTimePicker2.Value.ToString());
            ini.IniWriteValue("Strategy Settings", "satclose_checkBox", satclose_checkBox.Checked.ToString());
            ini.IniWriteValue("Strategy Settings", "dateTimePicker3", dateTimePicker3.Value.ToString());
            ini.IniWriteValue("Strategy Settings", "CloseAllPos_Daily", CloseAllPos_Daily.Checked.ToString());
            ini.IniWriteValue("Strategy Settings", "CloseAt_Date", CloseAt_Date.Value.ToString());
        }
        /// <summary>
        /// Loads only when the file exists, and does nothing otherwise. Each converted value must
        /// lie within its control's Minimum and Maximum, or the NumericUpDown setter throws. EndBar
        /// and Qty_Near keep the default 0 to 100 range. A conversion failure or range error
        /// part-way through leaves the earlier controls already changed.
        /// </summary>
        private void LoadSettings(string fileName) {
            Ini.IniFile ini = new Ini.IniFile(fileName);
            if (System.IO.File.Exists(fileName)) {
                // groupBox1 is restored first. If this checks Fixed_Quantity, its handler sets
                // Quantity_nearest, and the saved Quantity_nearest value read further down then
                // overrides that.
                ColorPickerUi.ColorPickerForm.CheckRadioByIndex(groupBox1, System.Convert.ToInt32(ini.IniReadValue("Strategy Settings", "groupBox1")));
                // Whole-number controls are read with ToInt32; a saved value with a fractional
                // part would fail to convert here.
                Long_Postn_Size.Value = System.Convert.ToInt32(ini.IniReadValue("Strategy Settings", "Long_Postn_Size"));
                Long_Postn_Risk.Value = System.Convert.ToInt32(ini.IniReadValue("Strategy Settings", "Long_Postn_Risk"));
                Short_Postn_Size.Value = System.Convert.ToInt32(ini.IniReadValue("Strategy Settings", "Short_Postn_Size"));
                Short_Postn_Risk.Value = System.Convert.ToInt32(ini.IniReadValue("Strategy Settings", "Short_Postn_Risk"));
                Quantity_Lots.Value = System.Convert.ToInt32(ini.IniReadValue("Strategy Settings", "Quantity_Lots"));
                // Controls with decimal places are read with ToDecimal so the fraction survives,
                // e.g. a saved "1.25" stays 1.25.
                Rnd_Trip_Transactn_Cost.Value = System.Convert.ToDecimal(ini.IniReadValue("Strategy Settings", "Rnd_Trip_Transactn_Cost"));
                ChkBoxAddPL.Checked = System.Convert.ToBoolean(ini.IniReadValue("Strategy Settings", "ChkBoxAddPL"));
                Net_Loss.Checked = System.Convert.ToBoolean(ini.IniReadValue("Strategy Settings", "Net_Loss"));
                NetLoss.Value = System.Convert.ToInt32(ini.IniReadValue("Strategy Settings", "NetLoss"));
                Cosec_Loss_Trade.Checked = System.Convert.ToBoolean(ini.IniReadValue("Strategy Settings", "Cosec_Loss_Trade"));
                StopAfterNoTrades.Value = System.Convert.ToInt32(ini.IniReadValue("Strategy Settings", "StopAfterNoTrades"));
                Quantity_nearest.Checked = System.Convert.ToBoolean(ini.IniReadValue("Strategy Settings", "Quantity_nearest"));
                Qty_Near.Value = System.Convert.ToInt32(ini.IniReadValue("Strategy Settings", "Qty_Near"));
                Money_Near.Value = System.Convert.ToDecimal(ini.IniReadValue("Strategy Settings", "Money_Near"));
                ColorPickerUi.ColorPickerForm.CheckRadioByIndex(start_groupBox, System.Convert.ToInt32(ini.IniReadValue("Strategy Settings", "start_groupBox")));
                StartBar.Value = System.Convert.ToInt32(ini.IniReadValue("Strategy Settings", "StartBar"));
                startdate.Value = System.Convert.ToDateTime(ini.IniReadValue("Strategy Settings", "startdate"));
                ColorPickerUi.ColorPickerForm.CheckRadioByIndex(end_grpbox, System.Convert.ToInt32(ini.IniReadValue("Strategy Settings", "end_grpbox")));
                EndBar.Value = System.Convert.ToInt32(ini.IniReadValue("Strategy Settings", "EndBar"));
                enddate.Value = System.Convert.ToDateTime(ini.IniReadValue("Strategy Settings", "enddate"));
                MaxHoldBars.Value = System.Convert.ToInt32(ini.IniReadValue("Strategy Settings", "MaxHoldBars"));
                ColorPickerUi.ColorPickerForm.CheckRadioByIndex(groupBox2, System.Convert.ToInt32(ini.IniReadValue("Strategy Settings", "groupBox2")));
                PriceHigh_comboBox.SelectedIndex = System.Convert.ToInt32(ini.IniReadValue("Strategy Settings", "PriceHigh_comboBox"));
                Pricelow_comboBox.SelectedIndex = System.Convert.ToInt32(ini.IniReadValue("Strategy Settings", "Pricelow_comboBox"));
                conservativetrail_checkBox.Checked = System.Convert.ToBoolean(ini.IniReadValue("Strategy Settings", "conservativetrail_checkBox"));
                Mentalstop.Checked = System.Convert.ToBoolean(ini.IniReadValue("Strategy Settings", "Mentalstop"));
                // ignoreOppSig_checkBox must come before afterstoptargethit_checkBox: loading
                // False here clears the second box through the handler, and the next line then
                // restores its saved value.
                ignoreOppSig_checkBox.Checked = System.Convert.ToBoolean(ini.IniReadValue("Strategy Settings", "ignoreOppSig_checkBox"));
                afterstoptargethit_checkBox.Checked = System.Convert.ToBoolean(ini.IniReadValue("Strategy Settings", "afterstoptargethit_checkBox"));
                // Setting this fires brkEven_checkBox_CheckedChanged, so the breakeven inputs'
                // enabled state follows the loaded value; their values load afterwards, and
                // assigning Value works even on a disabled control.
                brkEven_checkBox.Checked = System.Convert.ToBoolean(ini.IniReadValue("Strategy Settings", "brkEven_checkBox"));
                Agressivestop_checkBox.Checked = System.Convert.ToBoolean(ini.IniReadValue("Strategy Settings", "Agressivestop_checkBox"));
                BreakevenTrigger.Value = System.Convert.ToDecimal(ini.IniReadValue("Strategy Settings", "BreakevenTrigger"));
                BreakevenStop.Value = System.Convert.ToDecimal(ini.IniReadValue("Strategy Settings", "BreakevenStop"));
                startstoptrail_checkBox.Checked = System.Convert.ToBoolean(ini.IniReadValue("Strategy Settings", "startstoptrail_checkBox"));
                Ignoreindicator_checkBox.Checked = System.Convert.ToBoolean(ini.IniReadValue("Strategy Settings", "Ignoreindicator_checkBox"));
                nonewposbefr_checkBox.Checked = System.Convert.ToBoolean(ini.IniReadValue("Strategy Settings", "nonewposbefr_checkBox"));
                nonewposbfr_Time.Value = System.Convert.ToDateTime(ini.IniReadValue("Strategy Settings", "nonewposbfr_Time"));
                nonewposaftr_checkBox.Checked = System.Convert.ToBoolean(ini.IniReadValue("Strategy Settings", "nonewposaftr_checkBox"));
                nonewposaftr_Time.Value = System.Convert.ToDateTime(ini.IniReadValue("Strategy Settings", "nonewposaftr_Time"));
                closePos_checkBox.Checked = System.Convert.ToBoolean(ini.IniReadValue("Strategy Settings", "closePos_checkBox"));
                closeat_Time.Value = System.Convert.ToDateTime(ini.IniReadValue("Strategy Settings", "closeat_Time"));
                ignoresat_checkBox.Checked = System.Convert.ToBoolean(ini.IniReadValue("Strategy Settings", "ignoresat_checkBox"));
                satbfr_checkBox.Checked = System.Convert.ToBoolean(ini.IniReadValue("Strategy Settings", "satbfr_checkBox"));
                dateTimePicker1.Value = System.Convert.ToDateTime(ini.IniReadValue("Strategy Settings", "dateTimePicker1"));
                sataftr_checkBox.Checked = System.Convert.ToBoolean(ini.IniReadValue("Strategy Settings", "sataftr_checkBox"));
                dateTimePicker2.Value = System.Convert.ToDateTime(ini.IniReadValue("Strategy Settings", "dateTimePicker2"));
                satclose_checkBox.Checked = System.Convert.ToBoolean(ini.IniReadValue("Strategy Settings", "satclose_checkBox"));
                dateTimePicker3.Value = System.Convert.ToDateTime(ini.IniReadValue("Strategy Settings", "dateTimePicker3"));
            }
        }
        /// <summary>
        /// Same pattern as the risk handler: unchecking happens whenever another radio in groupBox1
        /// is chosen, which disables both position-size inputs.
        /// </summary>
        private void Fixd_Posn_Size_CheckedChanged(object sender, System.EventArgs e) {
            if (Fixd_Posn_Size.Checked) {
                Long_Postn_Size.Enabled = true;
                Short_Postn_Size.Enabled = true;
            }
            else {
                Long_Postn_Size.Enabled = false;
                Short_Postn_Size.Enabled = false;
            }

        }
        /// <summary>
        /// Fixed quantity and quantity rounding are tied together. Choosing this radio enables
        /// Quantity_Lots, disables Qty_Near and unchecks Quantity_nearest. Choosing another sizing
        /// radio reverses all three and rechecks Quantity_nearest, overwriting whatever the user
        /// had set.
        /// </summary>
        private void Fixed_Quantity_CheckedChanged(object sender, System.EventArgs e) {
            if (Fixed_Quantity.Checked) {
                Quantity_Lots.Enabled = true;
                Qty_Near.Enabled = false;
                Quantity_nearest.Checked = false;
            }
            else {
                Qty_Near.Enabled = true;
                Quantity_nearest.Checked = true;
                Quantity_Lots.Enabled = false;
            }
        }
    }
}
