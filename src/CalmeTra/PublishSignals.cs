/*
 * A dockable WinForms panel that turns incoming market broadcast records into signal messages and
 * sends them through the shared BroadCastConverterObj, along with ticker messages typed by hand.
 * The public constructor registers BCastCompleteRecArrived with that object and makes the panel
 * its SignalPublisher. The panel closes itself on load until that callback has seen a record with
 * Route 101 and Venue 'P'. Records reach the internal IndirectDataOut, which DataOut also calls
 * for each record of a batch once btnReloadScrips_Click connects, and each record is tested
 * against the checked Publish boxes using prices held in ExchSegment. Each passing signal is
 * packed by FireExchSegMessage into a CodeRecord header followed by an ExtendedBlock and sent with
 * SendWhenLoggedIn; btnNseReloadScrips_Click builds the same pair from the NSE Ticker controls.
 */
namespace CalmeTra
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Linq;
	using System.Windows.Forms;
	using System.Runtime.InteropServices;
	using WeifenLuo.WinFormsUI.Docking;
	using ColorPickerUi;
	using System.Diagnostics;
	
	public class PublishSignals : DockContent
	{
		private IContainer components = null;
		private Button btnReloadScrips;
		private GroupBox grpBseEquity;
		private StatusStrip statusStrip2;
		private ToolStripStatusLabel tssBytesSent;
		private ToolStripStatusLabel tssBytesReceived;
		private CheckBox chkAllIndexBse;
		private CheckBox chkAllMinorIndexBse;
		private CheckBox chkAllGainersBse;
		private CheckBox chkAllAHighBse;
		private CheckBox chkAllLGainersBse;
		private CheckBox chkALowBse;
		private CheckBox chkAllNormalBse;
		private CheckBox chkAllFnOBse;
		private CheckBox chkAllMOverviewBse;
		private CheckBox chkAllAverageBse;
		private CheckBox chkAllCircuitBse;
		private CheckBox chkAllContributorsBse;
		private CheckBox chkAllBetaBse;
		private GroupBox grpNseEquity;
		private Label button1;
		private TextBox txtNseTickerPort;
		private ComboBox cboNseTickerExchange;
		private GroupBox grpNseTicker;
		private RadioButton rbNseTickerAddSym;
		private RadioButton rbNseTickerClearAll;
		private RadioButton rbNseTickerRemoveSym;
		private ComboBox cboNseTickerMarket;
		private Button btnNseReloadScrips;
		private Label lblNseTickerID;
		private TextBox txtNseTickerID;
		private TextBox txtNseTickerMessage;
		private Button btnNseTickerBanner;
		private Label lblNseTickerExchange;
		private Label lblNseTickerMarket;
		private TextBox txtNseTickerVal;
		private TextBox txtNseTickerTimeStamp;
		private TextBox txtNseTickerPacketVersion;
		private TextBox txtNseTickerTCPIP;
		/// <summary>
		/// Shared converter: supplies the Exchanges array, the ClientInfo user fields copied into
		/// every outgoing header, and SendWhenLoggedIn for every message this panel sends.
		/// </summary>
		private BroadCastConverterObj BCastObj;
		/// <summary>
		/// Reference instant for the Timestamp field: outgoing blocks carry the whole seconds
		/// elapsed since this value, rounded to nearest by Convert.ToInt32.
		/// </summary>
		private DateTime _dtMarketTickerStartTime = new DateTime(1980,1,1,0,0,0);
		private List<SessionRecord> _TradableInstruments = new List<SessionRecord>();
		private frmGroupSelect fGroupSel;
		/// <summary>
		/// Stays false until BCastCompleteRecArrived sees a qualifying record; PublishSignals_Load
		/// checks it, and nothing in this class sets it back to false.
		/// </summary>
		private bool _bFiltered = false;
		/// <summary>
		/// The same array as BCastObj.Exchanges, indexed by ErrorLogger.GetExchangeIndex; the
		/// Ritten flags on its ScripRecords are written here, so the changes show through BCastObj
		/// as well.
		/// </summary>
		private BroadcastConverter[] ExchSegment;
		/// <summary>
		/// The two F&amp;O tests in the public IndirectDataOut fire only when the exchange index is
		/// one of these three values.
		/// </summary>
		private int[] intExchIndexes = new int[3] { 0, 2, 7 };

		#region GroupSelect
		/// <summary>
		/// Unlike the public constructor, this one reuses a given group selector, fills no exchange
		/// list, registers no subscription and applies no colors, so PublishSignals_Load will close
		/// it unless _bFiltered becomes true some other way.
		/// </summary>
		private PublishSignals(BroadCastConverterObj BCast, frmGroupSelect fGS)
		{
			InitializeComponent();
			BCastObj = BCast;
			ExchSegment = BCast.Exchanges;
			fGroupSel = fGS;
		}
		#endregion
		
		public PublishSignals(BroadCastConverterObj BCastObj)
		{
			InitializeComponent();

			//Fill Exchange Combo box for Ticker
			foreach (TNewExchangesIntellect ni in Enum.GetValues(typeof(TNewExchangesIntellect)))
			{
				// These two values never reach the combo; the remaining items must stay exact enum
				// names because btnNseReloadScrips_Click turns the selected text back into the
				// enum with Enum.Parse.
				if ((ni == TNewExchangesIntellect.None) || (ni == TNewExchangesIntellect.NSESLBM))
				{
					continue;
				}
				cboNseTickerExchange.Items.Add(ni.ToString());
			}

			//Get a hook to Application Main-form
			this.BCastObj = BCastObj;
			ExchSegment = BCastObj.Exchanges;
			fGroupSel = new frmGroupSelect(BCastObj);
			// The handler is what sets _bFiltered, so it must be registered before the panel is
			// shown or the Load check will always close the panel.
			BatchReplyHandler brh = new BatchReplyHandler(BCastCompleteRecArrived);
			this.BCastObj.AddSubscription(brh);
			this.BCastObj.SignalPublisher = this;
			//Set ColorTheme
			this.BackColor = Constants.MODULE_BACK_COLOR;
			this.ForeColor = Constants.MODULE_FORE_COLOR;
			this.grpBseEquity.BackColor = Constants.MODULE_BACK_COLOR;
			this.grpBseEquity.ForeColor = Constants.MODULE_FORE_COLOR;
		}
		
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer-style layout. The radio buttons' TabIndex values (ClearAll 0, RemSys 1, AddSym
		/// 2) are read back as the command choice, and the four loose textboxes start with captions
		/// ("TCPIP", "Ver", "TimeStamp", "Value") that btnReloadScrips_Click must see replaced
		/// before it connects.
		/// </summary>
		private void InitializeComponent()
		{
			this.btnReloadScrips = new System.Windows.Forms.Button();
			this.grpBseEquity = new System.Windows.Forms.GroupBox();
			this.chkAllCircuitBse = new System.Windows.Forms.CheckBox();
			this.chkAllContributorsBse = new System.Windows.Forms.CheckBox();
			this.chkAllBetaBse = new System.Windows.Forms.CheckBox();
			this.chkAllIndexBse = new System.Windows.Forms.CheckBox();
			this.chkAllMinorIndexBse = new System.Windows.Forms.CheckBox();
			this.chkAllGainersBse = new System.Windows.Forms.CheckBox();
			this.chkAllAHighBse = new System.Windows.Forms.CheckBox();
			this.chkAllLGainersBse = new System.Windows.Forms.CheckBox();
			this.chkALowBse = new System.Windows.Forms.CheckBox();
			this.chkAllNormalBse = new System.Windows.Forms.CheckBox();
			this.chkAllFnOBse = new System.Windows.Forms.CheckBox();
			this.chkAllMOverviewBse = new System.Windows.Forms.CheckBox();
			this.chkAllAverageBse = new System.Windows.Forms.CheckBox();
			this.statusStrip2 = new System.Windows.Forms.StatusStrip();
			this.tssBytesSent = new System.Windows.Forms.ToolStripStatusLabel();
			this.tssBytesReceived = new System.Windows.Forms.ToolStripStatusLabel();
			this.grpNseEquity = new System.Windows.Forms.GroupBox();
			this.button1 = new System.Windows.Forms.Label();
			this.txtNseTickerPort = new System.Windows.Forms.TextBox();
			this.cboNseTickerExchange = new System.Windows.Forms.ComboBox();
			this.grpNseTicker = new System.Windows.Forms.GroupBox();
			this.rbNseTickerAddSym = new System.Windows.Forms.RadioButton();
			this.rbNseTickerClearAll = new System.Windows.Forms.RadioButton();
			this.rbNseTickerRemoveSym = new System.Windows.Forms.RadioButton();
			this.cboNseTickerMarket = new System.Windows.Forms.ComboBox();
			this.btnNseReloadScrips = new System.Windows.Forms.Button();
			this.lblNseTickerID = new System.Windows.Forms.Label();
			this.txtNseTickerID = new System.Windows.Forms.TextBox();
			this.txtNseTickerMessage = new System.Windows.Forms.TextBox();
			this.btnNseTickerBanner = new System.Windows.Forms.Button();
			this.lblNseTickerExchange = new System.Windows.Forms.Label();
			this.lblNseTickerMarket = new System.Windows.Forms.Label();
			this.txtNseTickerVal = new System.Windows.Forms.TextBox();
			this.txtNseTickerTimeStamp = new System.Windows.Forms.TextBox();
			this.txtNseTickerPacketVersion = new System.Windows.Forms.TextBox();
			this.txtNseTickerTCPIP = new System.Windows.Forms.TextBox();
			this.grpBseEquity.SuspendLayout();
			this.statusStrip2.SuspendLayout();
			this.grpNseEquity.SuspendLayout();
			this.grpNseTicker.SuspendLayout();
			this.SuspendLayout();
			// 
			// btnReloadScrips
			// 
			this.btnReloadScrips.Location = new System.Drawing.Point(197, 5);
			this.btnReloadScrips.Name = "btnReloadScrips";
			this.btnReloadScrips.Size = new System.Drawing.Size(58, 23);
			this.btnReloadScrips.TabIndex = 0;
			this.btnReloadScrips.Text = "Reload";
			this.btnReloadScrips.UseVisualStyleBackColor = true;
			this.btnReloadScrips.Visible = false;
			this.btnReloadScrips.Click += new System.EventHandler(this.btnReloadScrips_Click);
			// 
			// grpBseEquity
			// 
			this.grpBseEquity.Controls.Add(this.chkAllCircuitBse);
			this.grpBseEquity.Controls.Add(this.chkAllContributorsBse);
			this.grpBseEquity.Controls.Add(this.chkAllBetaBse);
			this.grpBseEquity.Controls.Add(this.chkAllIndexBse);
			this.grpBseEquity.Controls.Add(this.chkAllMinorIndexBse);
			this.grpBseEquity.Controls.Add(this.chkAllGainersBse);
			this.grpBseEquity.Controls.Add(this.chkAllAHighBse);
			this.grpBseEquity.Controls.Add(this.chkAllLGainersBse);
			this.grpBseEquity.Controls.Add(this.chkALowBse);
			this.grpBseEquity.Controls.Add(this.chkAllNormalBse);
			this.grpBseEquity.Controls.Add(this.chkAllFnOBse);
			this.grpBseEquity.Controls.Add(this.chkAllMOverviewBse);
			this.grpBseEquity.Controls.Add(this.chkAllAverageBse);
			this.grpBseEquity.Location = new System.Drawing.Point(4, 52);
			this.grpBseEquity.Name = "grpBseEquity";
			this.grpBseEquity.Size = new System.Drawing.Size(316, 136);
			this.grpBseEquity.TabIndex = 3;
			this.grpBseEquity.TabStop = false;
			this.grpBseEquity.Text = "Publish";
			// 
			// chkAllCircuitBse
			// 
			this.chkAllCircuitBse.AutoSize = true;
			this.chkAllCircuitBse.ForeColor = System.Drawing.Color.Transparent;
			this.chkAllCircuitBse.Location = new System.Drawing.Point(108, 111);
			this.chkAllCircuitBse.Name = "chkAllCircuitBse";
			this.chkAllCircuitBse.Size = new System.Drawing.Size(177, 21);
			this.chkAllCircuitBse.TabIndex = 3;
			this.chkAllCircuitBse.Text = "Check for Circuit Info. (BSE)";
			this.chkAllCircuitBse.UseVisualStyleBackColor = true;
			// 
			// chkAllContributorsBse
			// 
			this.chkAllContributorsBse.AutoSize = true;
			this.chkAllContributorsBse.ForeColor = System.Drawing.Color.Transparent;
			this.chkAllContributorsBse.Location = new System.Drawing.Point(6, 111);
			this.chkAllContributorsBse.Name = "chkAllContributorsBse";
			this.chkAllContributorsBse.Size = new System.Drawing.Size(129, 21);
			this.chkAllContributorsBse.TabIndex = 43;
			this.chkAllContributorsBse.Text = "Contributors (BSE)";
			this.chkAllContributorsBse.UseVisualStyleBackColor = true;
			// 
			// chkAllBetaBse
			// 
			this.chkAllBetaBse.AutoSize = true;
			this.chkAllBetaBse.ForeColor = System.Drawing.Color.Transparent;
			this.chkAllBetaBse.Location = new System.Drawing.Point(203, 65);
			this.chkAllBetaBse.Name = "chkAllBetaBse";
			this.chkAllBetaBse.Size = new System.Drawing.Size(137, 21);
			this.chkAllBetaBse.TabIndex = 42;
			this.chkAllBetaBse.Text = "Beta Sensex (BSE)";
			this.chkAllBetaBse.UseVisualStyleBackColor = true;
			// 
			// chkAllIndexBse
			// 
			this.chkAllIndexBse.AutoSize = true;
			this.chkAllIndexBse.ForeColor = System.Drawing.Color.Transparent;
			this.chkAllIndexBse.Location = new System.Drawing.Point(203, 42);
			this.chkAllIndexBse.Name = "chkAllIndexBse";
			this.chkAllIndexBse.Size = new System.Drawing.Size(88, 21);
			this.chkAllIndexBse.TabIndex = 6;
			this.chkAllIndexBse.Text = "Index (BSE)";
			this.chkAllIndexBse.UseVisualStyleBackColor = true;
			// 
			// chkAllMinorIndexBse
			// 
			this.chkAllMinorIndexBse.AutoSize = true;
			this.chkAllMinorIndexBse.ForeColor = System.Drawing.Color.Transparent;
			this.chkAllMinorIndexBse.Location = new System.Drawing.Point(108, 42);
			this.chkAllMinorIndexBse.Name = "chkAllMinorIndexBse";
			this.chkAllMinorIndexBse.Size = new System.Drawing.Size(102, 21);
			this.chkAllMinorIndexBse.TabIndex = 5;
			this.chkAllMinorIndexBse.Text = "Minor Index";
			this.chkAllMinorIndexBse.UseVisualStyleBackColor = true;
			// 
			// chkAllGainersBse
			// 
			this.chkAllGainersBse.AutoSize = true;
			this.chkAllGainersBse.ForeColor = System.Drawing.Color.Transparent;
			this.chkAllGainersBse.Location = new System.Drawing.Point(108, 88);
			this.chkAllGainersBse.Name = "chkAllGainersBse";
			this.chkAllGainersBse.Size = new System.Drawing.Size(133, 21);
			this.chkAllGainersBse.TabIndex = 25;
			this.chkAllGainersBse.Text = "Check for Gainers";
			this.chkAllGainersBse.UseVisualStyleBackColor = true;
			// 
			// chkAllAHighBse
			// 
			this.chkAllAHighBse.AutoSize = true;
			this.chkAllAHighBse.ForeColor = System.Drawing.Color.Transparent;
			this.chkAllAHighBse.Location = new System.Drawing.Point(203, 20);
			this.chkAllAHighBse.Name = "chkAllAHighBse";
			this.chkAllAHighBse.Size = new System.Drawing.Size(89, 21);
			this.chkAllAHighBse.TabIndex = 4;
			this.chkAllAHighBse.Text = "AHigh(BSE)";
			this.chkAllAHighBse.UseVisualStyleBackColor = true;
			// 
			// chkAllLGainersBse
			// 
			this.chkAllLGainersBse.AutoSize = true;
			this.chkAllLGainersBse.ForeColor = System.Drawing.Color.Transparent;
			this.chkAllLGainersBse.Location = new System.Drawing.Point(108, 65);
			this.chkAllLGainersBse.Name = "chkAllLGainersBse";
			this.chkAllLGainersBse.Size = new System.Drawing.Size(116, 21);
			this.chkAllLGainersBse.TabIndex = 24;
			this.chkAllLGainersBse.Text = "Check for Losers";
			this.chkAllLGainersBse.UseVisualStyleBackColor = true;
			// 
			// chkALowBse
			// 
			this.chkALowBse.AutoSize = true;
			this.chkALowBse.ForeColor = System.Drawing.Color.Transparent;
			this.chkALowBse.Location = new System.Drawing.Point(6, 88);
			this.chkALowBse.Name = "chkALowBse";
			this.chkALowBse.Size = new System.Drawing.Size(96, 21);
			this.chkALowBse.TabIndex = 23;
			this.chkALowBse.Text = "Check ALow";
			this.chkALowBse.UseVisualStyleBackColor = true;
			// 
			// chkAllNormalBse
			// 
			this.chkAllNormalBse.AutoSize = true;
			this.chkAllNormalBse.ForeColor = System.Drawing.Color.Transparent;
			this.chkAllNormalBse.Location = new System.Drawing.Point(108, 20);
			this.chkAllNormalBse.Name = "chkAllNormalBse";
			this.chkAllNormalBse.Size = new System.Drawing.Size(105, 21);
			this.chkAllNormalBse.TabIndex = 2;
			this.chkAllNormalBse.Text = "Normal(BSE)";
			this.chkAllNormalBse.UseVisualStyleBackColor = true;
			// 
			// chkAllFnOBse
			// 
			this.chkAllFnOBse.AutoSize = true;
			this.chkAllFnOBse.ForeColor = System.Drawing.Color.Transparent;
			this.chkAllFnOBse.Location = new System.Drawing.Point(7, 65);
			this.chkAllFnOBse.Name = "chkAllFnOBse";
			this.chkAllFnOBse.Size = new System.Drawing.Size(79, 21);
			this.chkAllFnOBse.TabIndex = 22;
			this.chkAllFnOBse.Text = "Check F&O";
			this.chkAllFnOBse.UseVisualStyleBackColor = true;
			// 
			// chkAllMOverviewBse
			// 
			this.chkAllMOverviewBse.AutoSize = true;
			this.chkAllMOverviewBse.ForeColor = System.Drawing.Color.Transparent;
			this.chkAllMOverviewBse.Location = new System.Drawing.Point(7, 42);
			this.chkAllMOverviewBse.Name = "chkAllMOverviewBse";
			this.chkAllMOverviewBse.Size = new System.Drawing.Size(99, 21);
			this.chkAllMOverviewBse.TabIndex = 1;
			this.chkAllMOverviewBse.Text = "Overview(BSE)";
			this.chkAllMOverviewBse.UseVisualStyleBackColor = true;
			// 
			// chkAllAverageBse
			// 
			this.chkAllAverageBse.AutoSize = true;
			this.chkAllAverageBse.ForeColor = System.Drawing.Color.Transparent;
			this.chkAllAverageBse.Location = new System.Drawing.Point(7, 20);
			this.chkAllAverageBse.Name = "chkAllAverageBse";
			this.chkAllAverageBse.Size = new System.Drawing.Size(103, 21);
			this.chkAllAverageBse.TabIndex = 0;
			this.chkAllAverageBse.Text = "Average(BSE)";
			this.chkAllAverageBse.UseVisualStyleBackColor = true;
			// 
			// statusStrip2
			// 
			this.statusStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tssBytesSent,
            this.tssBytesReceived});
			this.statusStrip2.Location = new System.Drawing.Point(0, 327);
			this.statusStrip2.Name = "statusStrip2";
			this.statusStrip2.Size = new System.Drawing.Size(331, 29);
			this.statusStrip2.TabIndex = 7;
			this.statusStrip2.Text = "statusStrip2";
			// 
			// tssBytesSent
			// 
			this.tssBytesSent.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.All;
			this.tssBytesSent.BorderStyle = System.Windows.Forms.Border3DStyle.Bump;
			this.tssBytesSent.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tssBytesSent.Name = "tssBytesSent";
			this.tssBytesSent.Size = new System.Drawing.Size(4, 24);
			this.tssBytesSent.Text = "Scrips Loaded";
			// 
			// tssBytesReceived
			// 
			this.tssBytesReceived.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.All;
			this.tssBytesReceived.BorderStyle = System.Windows.Forms.Border3DStyle.Bump;
			this.tssBytesReceived.Name = "tssBytesReceived";
			this.tssBytesReceived.Size = new System.Drawing.Size(21, 24);
			this.tssBytesReceived.Text = "0";
			// 
			// grpNseEquity
			// 
			this.grpNseEquity.Controls.Add(this.button1);
			this.grpNseEquity.Controls.Add(this.txtNseTickerPort);
			this.grpNseEquity.Controls.Add(this.lblNseTickerID);
			this.grpNseEquity.Controls.Add(this.txtNseTickerID);
			this.grpNseEquity.Controls.Add(this.cboNseTickerExchange);
			this.grpNseEquity.Controls.Add(this.grpNseTicker);
			this.grpNseEquity.Controls.Add(this.btnNseReloadScrips);
			this.grpNseEquity.Controls.Add(this.txtNseTickerMessage);
			this.grpNseEquity.Controls.Add(this.cboNseTickerMarket);
			this.grpNseEquity.Location = new System.Drawing.Point(4, 187);
			this.grpNseEquity.Name = "grpNseEquity";
			this.grpNseEquity.Size = new System.Drawing.Size(316, 137);
			this.grpNseEquity.TabIndex = 44;
			this.grpNseEquity.TabStop = false;
			this.grpNseEquity.Text = "NSE Ticker";
			// 
			// button1
			// 
			this.button1.AutoSize = true;
			this.button1.Location = new System.Drawing.Point(254, 59);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(42, 17);
			this.button1.TabIndex = 53;
			this.button1.Text = "TCPIP";
			// 
			// txtNseTickerPort
			// 
			this.txtNseTickerPort.Location = new System.Drawing.Point(253, 75);
			this.txtNseTickerPort.Name = "txtNseTickerPort";
			this.txtNseTickerPort.Size = new System.Drawing.Size(48, 23);
			this.txtNseTickerPort.TabIndex = 51;
			this.txtNseTickerPort.Text = "7800";
			this.txtNseTickerPort.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.txtNseTickerPort.Leave += new System.EventHandler(this.txtNsePort_Leave);
			// 
			// cboNseTickerExchange
			// 
			this.cboNseTickerExchange.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboNseTickerExchange.FormattingEnabled = true;
			this.cboNseTickerExchange.Location = new System.Drawing.Point(125, 28);
			this.cboNseTickerExchange.Name = "cboNseTickerExchange";
			this.cboNseTickerExchange.Size = new System.Drawing.Size(80, 25);
			this.cboNseTickerExchange.TabIndex = 48;
			// 
			// grpNseTicker
			// 
			this.grpNseTicker.Controls.Add(this.rbNseTickerAddSym);
			this.grpNseTicker.Controls.Add(this.rbNseTickerClearAll);
			this.grpNseTicker.Controls.Add(this.rbNseTickerRemoveSym);
			this.grpNseTicker.Location = new System.Drawing.Point(6, 55);
			this.grpNseTicker.Name = "grpNseTicker";
			this.grpNseTicker.Size = new System.Drawing.Size(95, 75);
			this.grpNseTicker.TabIndex = 46;
			this.grpNseTicker.TabStop = false;
			// 
			// rbNseTickerAddSym
			// 
			this.rbNseTickerAddSym.AutoSize = true;
			this.rbNseTickerAddSym.Location = new System.Drawing.Point(9, 52);
			this.rbNseTickerAddSym.Name = "rbNseTickerAddSym";
			this.rbNseTickerAddSym.Size = new System.Drawing.Size(80, 21);
			this.rbNseTickerAddSym.TabIndex = 2;
			this.rbNseTickerAddSym.TabStop = true;
			this.rbNseTickerAddSym.Text = "AddSym";
			this.rbNseTickerAddSym.UseVisualStyleBackColor = true;
			// 
			// rbNseTickerClearAll
			// 
			this.rbNseTickerClearAll.AutoSize = true;
			this.rbNseTickerClearAll.Location = new System.Drawing.Point(9, 12);
			this.rbNseTickerClearAll.Name = "rbNseTickerClearAll";
			this.rbNseTickerClearAll.Size = new System.Drawing.Size(90, 21);
			this.rbNseTickerClearAll.TabIndex = 0;
			this.rbNseTickerClearAll.TabStop = true;
			this.rbNseTickerClearAll.Text = "ClearAll";
			this.rbNseTickerClearAll.UseVisualStyleBackColor = true;
			// 
			// rbNseTickerRemoveSym
			// 
			this.rbNseTickerRemoveSym.AutoSize = true;
			this.rbNseTickerRemoveSym.Location = new System.Drawing.Point(9, 32);
			this.rbNseTickerRemoveSym.Name = "rbNseTickerRemoveSym";
			this.rbNseTickerRemoveSym.Size = new System.Drawing.Size(66, 21);
			this.rbNseTickerRemoveSym.TabIndex = 1;
			this.rbNseTickerRemoveSym.TabStop = true;
			this.rbNseTickerRemoveSym.Text = "RemSys";
			this.rbNseTickerRemoveSym.UseVisualStyleBackColor = true;
			// 
			// cboNseTickerMarket
			// 
			this.cboNseTickerMarket.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboNseTickerMarket.FormattingEnabled = true;
			this.cboNseTickerMarket.Items.AddRange(new object[] {
            "All",
            "NSE_EQ",
            "NSE_FUT",
            "NSE_OPT"});
			this.cboNseTickerMarket.Location = new System.Drawing.Point(8, 28);
			this.cboNseTickerMarket.Name = "cboNseTickerMarket";
			this.cboNseTickerMarket.Size = new System.Drawing.Size(112, 25);
			this.cboNseTickerMarket.TabIndex = 0;
			// 
			// btnNseReloadScrips
			// 
			this.btnNseReloadScrips.Location = new System.Drawing.Point(253, 107);
			this.btnNseReloadScrips.Name = "btnNseReloadScrips";
			this.btnNseReloadScrips.Size = new System.Drawing.Size(55, 23);
			this.btnNseReloadScrips.TabIndex = 45;
			this.btnNseReloadScrips.Text = "Reload";
			this.btnNseReloadScrips.UseVisualStyleBackColor = true;
			this.btnNseReloadScrips.Click += new System.EventHandler(this.btnNseReloadScrips_Click);
			// 
			// lblNseTickerID
			// 
			this.lblNseTickerID.AutoSize = true;
			this.lblNseTickerID.Location = new System.Drawing.Point(212, 31);
			this.lblNseTickerID.Name = "lblNseTickerID";
			this.lblNseTickerID.Size = new System.Drawing.Size(45, 17);
			this.lblNseTickerID.TabIndex = 50;
			this.lblNseTickerID.Text = "SigID";
			// 
			// txtNseTickerID
			// 
			this.txtNseTickerID.Location = new System.Drawing.Point(253, 29);
			this.txtNseTickerID.Name = "txtNseTickerID";
			this.txtNseTickerID.Size = new System.Drawing.Size(48, 23);
			this.txtNseTickerID.TabIndex = 49;
			this.txtNseTickerID.Text = "3";
			this.txtNseTickerID.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.txtNseTickerID.Leave += new System.EventHandler(this.txtNseID_Leave);
			// 
			// txtNseTickerMessage
			// 
			this.txtNseTickerMessage.Location = new System.Drawing.Point(107, 63);
			this.txtNseTickerMessage.Multiline = true;
			this.txtNseTickerMessage.Name = "txtNseTickerMessage";
			this.txtNseTickerMessage.Size = new System.Drawing.Size(137, 67);
			this.txtNseTickerMessage.TabIndex = 1;
			// 
			// btnNseTickerBanner
			// 
			this.btnNseTickerBanner.Location = new System.Drawing.Point(261, 5);
			this.btnNseTickerBanner.Name = "btnNseTickerBanner";
			this.btnNseTickerBanner.Size = new System.Drawing.Size(59, 23);
			this.btnNseTickerBanner.TabIndex = 6;
			this.btnNseTickerBanner.Text = "Banner";
			this.btnNseTickerBanner.UseVisualStyleBackColor = true;
			this.btnNseTickerBanner.Visible = false;
			// 
			// lblNseTickerExchange
			// 
			this.lblNseTickerExchange.AutoSize = true;
			this.lblNseTickerExchange.Location = new System.Drawing.Point(1, 30);
			this.lblNseTickerExchange.Name = "lblNseTickerExchange";
			this.lblNseTickerExchange.Size = new System.Drawing.Size(91, 17);
			this.lblNseTickerExchange.TabIndex = 66;
			this.lblNseTickerExchange.Text = "Exchange";
			// 
			// lblNseTickerMarket
			// 
			this.lblNseTickerMarket.AutoSize = true;
			this.lblNseTickerMarket.Location = new System.Drawing.Point(1, 5);
			this.lblNseTickerMarket.Name = "lblNseTickerMarket";
			this.lblNseTickerMarket.Size = new System.Drawing.Size(119, 17);
			this.lblNseTickerMarket.TabIndex = 65;
			this.lblNseTickerMarket.Text = "Market";
			// 
			// txtNseTickerVal
			// 
			this.txtNseTickerVal.Location = new System.Drawing.Point(168, 26);
			this.txtNseTickerVal.Name = "txtNseTickerVal";
			this.txtNseTickerVal.Size = new System.Drawing.Size(38, 23);
			this.txtNseTickerVal.TabIndex = 64;
			this.txtNseTickerVal.Text = "Value";
			// 
			// txtNseTickerTimeStamp
			// 
			this.txtNseTickerTimeStamp.Location = new System.Drawing.Point(91, 26);
			this.txtNseTickerTimeStamp.Name = "txtNseTickerTimeStamp";
			this.txtNseTickerTimeStamp.Size = new System.Drawing.Size(77, 23);
			this.txtNseTickerTimeStamp.TabIndex = 63;
			this.txtNseTickerTimeStamp.Text = "TimeStamp";
			// 
			// txtNseTickerPacketVersion
			// 
			this.txtNseTickerPacketVersion.Location = new System.Drawing.Point(168, 2);
			this.txtNseTickerPacketVersion.Name = "txtNseTickerPacketVersion";
			this.txtNseTickerPacketVersion.Size = new System.Drawing.Size(39, 23);
			this.txtNseTickerPacketVersion.TabIndex = 62;
			this.txtNseTickerPacketVersion.Text = "Ver";
			// 
			// txtNseTickerTCPIP
			// 
			this.txtNseTickerTCPIP.Location = new System.Drawing.Point(91, 2);
			this.txtNseTickerTCPIP.Name = "txtNseTickerTCPIP";
			this.txtNseTickerTCPIP.Size = new System.Drawing.Size(77, 23);
			this.txtNseTickerTCPIP.TabIndex = 61;
			this.txtNseTickerTCPIP.Text = "TCPIP";
			// 
			// PublishSignals
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 17F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(331, 356);
			this.Controls.Add(this.lblNseTickerExchange);
			this.Controls.Add(this.lblNseTickerMarket);
			this.Controls.Add(this.txtNseTickerVal);
			this.Controls.Add(this.txtNseTickerTimeStamp);
			this.Controls.Add(this.txtNseTickerPacketVersion);
			this.Controls.Add(this.txtNseTickerTCPIP);
			this.Controls.Add(this.statusStrip2);
			this.Controls.Add(this.btnNseTickerBanner);
			this.Controls.Add(this.grpNseEquity);
			this.Controls.Add(this.grpBseEquity);
			this.Controls.Add(this.btnReloadScrips);
			this.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Name = "PublishSignals";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "PublishSignals";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.PublishSignals_FormClosing);
			this.Load += new System.EventHandler(this.PublishSignals_Load);
			this.grpBseEquity.ResumeLayout(false);
			this.grpBseEquity.PerformLayout();
			this.statusStrip2.ResumeLayout(false);
			this.statusStrip2.PerformLayout();
			this.grpNseEquity.ResumeLayout(false);
			this.grpNseEquity.PerformLayout();
			this.grpNseTicker.ResumeLayout(false);
			this.grpNseTicker.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		/// <summary>
		/// DockPanel layout persistence key: the full type name and the caption joined by a comma,
		/// e.g. "CalmeTra.PublishSignals,PublishSignals".
		/// </summary>
		protected override string GetPersistString()
		{
			return GetType().ToString() + "," + this.Text;
		}

		private void PublishSignals_Load(object sender, EventArgs e)
		{
			// The panel is usable only after a qualifying subscription record has arrived; before
			// that the user is warned and the panel shuts.
			if (!_bFiltered)
			{
				var Err = MessageBox.Show("Please Select Required Subscription Groups","Warning", 
					MessageBoxButtons.OK, MessageBoxIcon.Warning);
				
				// The close is posted with BeginInvoke so it runs after this Load handler returns.
				// Because PublishSignals_FormClosing cancels any close not caused by the MDI
				// parent, it ends up hiding the panel.
				BeginInvoke(new MethodInvoker(Close));
				return;
			}
			// Defaults: ClearAll (command 63 in btnNseReloadScrips_Click), market "NSE_EQ" and the
			// first exchange in the list, so Enum.Parse there has a non-empty name.
			rbNseTickerClearAll.Checked = true;
			cboNseTickerMarket.SelectedIndex = 1;
			cboNseTickerExchange.SelectedIndex = 0;
		}

		private void PublishSignals_FormClosing(object sender, FormClosingEventArgs e)
		{
			// When the MDI parent is closing, the close proceeds and the form is really disposed.
			if (e.CloseReason == CloseReason.MdiFormClosing)
			{
				return;
			}
			// Any other close is cancelled and the panel is only hidden, so its subscription and
			// state survive and it can be shown again.
			e.Cancel = true;
			Hide();
		}

		/// <summary>
		/// Checks whether the record carries an index scrip code of NSE or BSE
		/// </summary>
		/// <param name="bcr"></param>
		/// <returns></returns>
		internal bool IsIndexScrip(IBcastCompleteRec bcr)
		{
			//NSE
			if (bcr.ExchChar == 'N')
			{
				//Now check ScripCode
				if (bcr.ScripCode >= 26000 && bcr.ScripCode <= 26099)
				{
					return true;
				}
			}
			//BSE
			if (bcr.ExchChar == 'B')
			{
				//Now check ScripCode
				if (bcr.ScripCode >= 999901 && bcr.ScripCode <= 999999)
				{
					return true;
				}
			}
			// Both ranges are inclusive. Example: 'N' with 26050 returns true above, while 'B'
			// with 26050 matches neither range and returns false.
			return false;
		}
				
		/// <summary>
		/// BroadCast Record arrived in Form
		/// </summary>
		/// <param name="uIndex">ExchSegment Index</param>
		/// <param name="Index">ScripRecords Index</param>
		private void IndirectDataOut(int uIndex, int Index)
		{
			// Same tests as the public overload but without the ZJunk3 and lookup steps. Here
			// Percentage has no zero guard, the F&O tests compare PriceChange crossing Rho and
			// Theta, and Normal and Circuit ignore exchange status. The early return lists eleven
			// boxes.
			if ((chkAllContributorsBse.Checked == false) &&
				(chkAllIndexBse.Checked == false) &&
				(chkAllMinorIndexBse.Checked == false) &&
				(chkAllAHighBse.Checked == false) &&
				(chkAllGainersBse.Checked == false) &&
				(chkAllLGainersBse.Checked == false) &&
				(chkAllNormalBse.Checked == false) &&
				(chkAllMOverviewBse.Checked == false) &&
				(chkAllAverageBse.Checked == false) &&
				(chkAllBetaBse.Checked == false) &&
				(chkAllCircuitBse.Checked == false))
			{
				return;
			}

			string strMessage;
			double Percentage;

			// Typical price (PrevDayClose + FinalDayClose + LastPrice) / 3, rounded to two places,
			// e.g. 100, 110 and 105 give 105.00.
			Percentage = Math.Round(((ExchSegment[uIndex].ScripRecords[Index].PrevDayClose +
				ExchSegment[uIndex].ScripRecords[Index].FinalDayClose + ExchSegment[uIndex].ScripRecords[Index].LastPrice) / 3F), 2);
			//Test For AHigh !
			if ((chkAllFnOBse.Checked) && (ExchSegment[uIndex].ScripRecords[Index].AHigh) && (!ExchSegment[uIndex].ScripRecords[Index].RittenAHigh))
			{
				// Each signal's text is a tag, a colon and the reference value; the Ritten flag
				// set after sending keeps this signal from firing again for the record while it
				// stays set.
				strMessage = "AHigh" + ":" + ExchSegment[uIndex].ScripRecords[Index].PrevDayClose;
				FireExchSegMessage(ExchSegment[uIndex].ExchangeChar, ExchSegment[uIndex].ScripRecords[Index].ScripCode, ExchSegment[uIndex].ScripRecords[Index].AveragePrice, strMessage, "AHigh");

				ExchSegment[uIndex].ScripRecords[Index].RittenAHigh = true;
			}

			//Test For ALow !
			if ((chkALowBse.Checked) && (ExchSegment[uIndex].ScripRecords[Index].ALow) && (!ExchSegment[uIndex].ScripRecords[Index].RittenALow))
			{
				strMessage = "ALow" + ":" + ExchSegment[uIndex].ScripRecords[Index].FinalDayClose.ToString();
				FireExchSegMessage(ExchSegment[uIndex].ExchangeChar, ExchSegment[uIndex].ScripRecords[Index].ScripCode, ExchSegment[uIndex].ScripRecords[Index].AveragePrice, strMessage, "ALow");

				ExchSegment[uIndex].ScripRecords[Index].RittenALow = true;
			}
			
			//Test Gainers !
			if ((chkAllLGainersBse.Checked) && (ExchSegment[uIndex].ScripRecords[Index].AHigh) && (!ExchSegment[uIndex].ScripRecords[Index].RittenGainers) &&
				(ExchSegment[uIndex].ScripRecords[Index].PriceChange > ExchSegment[uIndex].ScripRecords[Index].PrevDayClose) &&
				(ExchSegment[uIndex].ScripRecords[Index].AveragePrice < ExchSegment[uIndex].ScripRecords[Index].PrevDayClose))
			{
				strMessage = "Gainers" + ":" + ExchSegment[uIndex].ScripRecords[Index].PrevDayClose.ToString();
				FireExchSegMessage(ExchSegment[uIndex].ExchangeChar, ExchSegment[uIndex].ScripRecords[Index].ScripCode, ExchSegment[uIndex].ScripRecords[Index].AveragePrice, strMessage, "Gainers");

				ExchSegment[uIndex].ScripRecords[Index].RittenGainers = true;
			}

			//Test Losers !
			if ((chkAllGainersBse.Checked) && (ExchSegment[uIndex].ScripRecords[Index].ALow) && (!ExchSegment[uIndex].ScripRecords[Index].RittenLosers) &&
				(ExchSegment[uIndex].ScripRecords[Index].PriceChange < ExchSegment[uIndex].ScripRecords[Index].FinalDayClose) &&
				(ExchSegment[uIndex].ScripRecords[Index].AveragePrice > ExchSegment[uIndex].ScripRecords[Index].FinalDayClose))
			{
				strMessage = "Losers" + ":" + ExchSegment[uIndex].ScripRecords[Index].FinalDayClose.ToString();
				FireExchSegMessage(ExchSegment[uIndex].ExchangeChar, ExchSegment[uIndex].ScripRecords[Index].ScripCode, ExchSegment[uIndex].ScripRecords[Index].AveragePrice, strMessage, "Losers");

				ExchSegment[uIndex].ScripRecords[Index].RittenLosers = true;
			}

			//Crossed above the upper level ?
			if ((chkAllAverageBse.Checked) && (ExchSegment[uIndex].ScripRecords[Index].PriceChange != 0) &&
				(ExchSegment[uIndex].ScripRecords[Index].AveragePrice > ExchSegment[uIndex].ScripRecords[Index].Rho) &&
				(ExchSegment[uIndex].ScripRecords[Index].PriceChange < ExchSegment[uIndex].ScripRecords[Index].Rho))
			{
				// Unlike the public overload, this fires on every record that meets the condition;
				// there is no once-only flag.
				strMessage = "F&O Gainers" + ":" + ExchSegment[uIndex].ScripRecords[Index].Rho.ToString();
				FireExchSegMessage(ExchSegment[uIndex].ExchangeChar, ExchSegment[uIndex].ScripRecords[Index].ScripCode, ExchSegment[uIndex].ScripRecords[Index].AveragePrice, strMessage, "F&O");
			}

			//Crossed below the lower level ?
			if ((chkAllMOverviewBse.Checked) && (ExchSegment[uIndex].ScripRecords[Index].PriceChange != 0) &&
				(ExchSegment[uIndex].ScripRecords[Index].AveragePrice < ExchSegment[uIndex].ScripRecords[Index].Theta) &&
				(ExchSegment[uIndex].ScripRecords[Index].PriceChange > ExchSegment[uIndex].ScripRecords[Index].Theta))
			{
				strMessage = "F&O Losers" + ":" + ExchSegment[uIndex].ScripRecords[Index].Theta.ToString();
				FireExchSegMessage(ExchSegment[uIndex].ExchangeChar, ExchSegment[uIndex].ScripRecords[Index].ScripCode, ExchSegment[uIndex].ScripRecords[Index].AveragePrice, strMessage, "F&O");
			}
			
			//Crossed above the average ?
			if ((chkAllNormalBse.Checked) && (ExchSegment[uIndex].ScripRecords[Index].PriceChange != 0) &&
				(Percentage > ExchSegment[uIndex].ScripRecords[Index].PriceChange) && (Percentage < ExchSegment[uIndex].ScripRecords[Index].AveragePrice))
			{
				strMessage = "Beta/Sensex" + ":" + Percentage.ToString();
				FireExchSegMessage(ExchSegment[uIndex].ExchangeChar, ExchSegment[uIndex].ScripRecords[Index].ScripCode, ExchSegment[uIndex].ScripRecords[Index].AveragePrice, strMessage, "BetaSensex");
			}

			//Crossed below the average ?
			if ((chkAllMinorIndexBse.Checked) && (ExchSegment[uIndex].ScripRecords[Index].PriceChange != 0) &&
				(Percentage < ExchSegment[uIndex].ScripRecords[Index].PriceChange) && (Percentage > ExchSegment[uIndex].ScripRecords[Index].AveragePrice))
			{
				strMessage = "Beta/Sensex" + ":" + Percentage.ToString();
				FireExchSegMessage(ExchSegment[uIndex].ExchangeChar, ExchSegment[uIndex].ScripRecords[Index].ScripCode, ExchSegment[uIndex].ScripRecords[Index].AveragePrice, strMessage, "BetaSensex");
			}
			
			//Volume above the average volume ?
			if ((chkAllCircuitBse.Checked) && (!ExchSegment[uIndex].ScripRecords[Index].RittenContributors) &&
				(ExchSegment[uIndex].ScripRecords[Index].BidOffer.Counter > ExchSegment[uIndex].ScripRecords[Index].AverageVolume))
			{
				// Convert.ToInt64 rounds to nearest, so an AverageVolume of 1234.6 appears as
				// "Contributor:1235".
				strMessage = "Contributor" + ":" +  System.Convert.ToInt64(ExchSegment[uIndex].ScripRecords[Index].AverageVolume).ToString();
				FireExchSegMessage(ExchSegment[uIndex].ExchangeChar, ExchSegment[uIndex].ScripRecords[Index].ScripCode, ExchSegment[uIndex].ScripRecords[Index].AveragePrice, strMessage,"Contributors");
				ExchSegment[uIndex].ScripRecords[Index].RittenContributors = true;
			}

			//Crossed above PrevDayClose ?
			if ((chkAllBetaBse.Checked) && (ExchSegment[uIndex].ScripRecords[Index].PriceChange != 0) &&
				(ExchSegment[uIndex].ScripRecords[Index].AveragePrice > ExchSegment[uIndex].ScripRecords[Index].PrevDayClose) &&
				(ExchSegment[uIndex].ScripRecords[Index].PriceChange < ExchSegment[uIndex].ScripRecords[Index].PrevDayClose))
			{
				strMessage = "Average" + ":" + ExchSegment[uIndex].ScripRecords[Index].PrevDayClose.ToString();
				FireExchSegMessage(ExchSegment[uIndex].ExchangeChar, ExchSegment[uIndex].ScripRecords[Index].ScripCode, ExchSegment[uIndex].ScripRecords[Index].AveragePrice, strMessage, "Average");
			}

			//Crossed below FinalDayClose ?
			if ((chkAllContributorsBse.Checked) && (ExchSegment[uIndex].ScripRecords[Index].PriceChange != 0) &&
				(ExchSegment[uIndex].ScripRecords[Index].AveragePrice < ExchSegment[uIndex].ScripRecords[Index].FinalDayClose) &&
				(ExchSegment[uIndex].ScripRecords[Index].PriceChange > ExchSegment[uIndex].ScripRecords[Index].FinalDayClose))
			{
				strMessage = "Overview" + ":" + ExchSegment[uIndex].ScripRecords[Index].FinalDayClose.ToString();
				FireExchSegMessage(ExchSegment[uIndex].ExchangeChar, ExchSegment[uIndex].ScripRecords[Index].ScripCode, ExchSegment[uIndex].ScripRecords[Index].AveragePrice, strMessage, "Overview");
			}

			//No buyers ?
			if ((chkAllAHighBse.Checked) && (ExchSegment[uIndex].ScripRecords[Index].Depth[0].RawCounter == 0F))
			{
				// Depth[0] is read unguarded, so the record must carry at least one depth entry.
				strMessage = "Normal";
				FireExchSegMessage(ExchSegment[uIndex].ExchangeChar, ExchSegment[uIndex].ScripRecords[Index].ScripCode, ExchSegment[uIndex].ScripRecords[Index].AveragePrice, strMessage, "Normal");
			}

			//No sellers ?
			if ((chkAllIndexBse.Checked) && (ExchSegment[uIndex].ScripRecords[Index].Depth[0].RawOffset == 0F))
			{
				strMessage = "Circuit";
				FireExchSegMessage(ExchSegment[uIndex].ExchangeChar, ExchSegment[uIndex].ScripRecords[Index].ScripCode, ExchSegment[uIndex].ScripRecords[Index].AveragePrice, strMessage, "Circuit");
			}
		}

		/// <summary>
		/// Entry point for a single broadcast record: it finds the matching ScripRecord, then runs
		/// each enabled test against that record's stored prices and sends one message per test
		/// that passes.
		/// </summary>
		internal void IndirectDataOut(IBcastCompleteRec bcr)
		{
			int uIndex;
			int Index;

			// Only records tagged 'A' are evaluated; every other record is dropped before any
			// lookup.
			if (bcr.ZJunk3 != 'A') return;

			// The exchange index comes from the record's exchange character and scrip code and is
			// used directly to index ExchSegment.
			uIndex = ErrorLogger.GetExchangeIndex(bcr.ExchChar, bcr.ScripCode);
			// FindScripIndex yields -1 for an unknown scrip, which the next line turns into an
			// early return.
			Index = ExchSegment[uIndex].FindScripIndex(bcr.ScripCode);
			
			//If scrip is not found in ExchSegment, this will be -1
			if (Index < 0) return;
			
			// Nothing to publish when none of these eleven boxes is checked, which avoids the
			// price work below on every tick.
			if ((chkAllContributorsBse.Checked == false) &&
				(chkAllIndexBse.Checked == false) &&
				(chkAllAverageBse.Checked == false) &&
				(chkAllMOverviewBse.Checked == false) &&
				(chkAllNormalBse.Checked == false) &&
				(chkAllAHighBse.Checked == false) &&
				(chkAllGainersBse.Checked == false) &&
				(chkAllLGainersBse.Checked == false) &&
				(chkAllBetaBse.Checked == false) &&
				(chkAllMinorIndexBse.Checked == false) &&
				(chkAllCircuitBse.Checked == false))
			{
				return;
			}
			string strCompMessage;
			double Percentage;

			// Percentage is computed only when all three prices are positive; otherwise it is 0,
			// and both Beta/Sensex tests require a non-zero value, so a record missing any price
			// never fires them.
			if ((ExchSegment[uIndex].ScripRecords[Index].PrevDayClose > 0F) && (ExchSegment[uIndex].ScripRecords[Index].FinalDayClose > 0F) && (ExchSegment[uIndex].ScripRecords[Index].LastPrice > 0F))
			{
				Percentage = Math.Round((float)((ExchSegment[uIndex].ScripRecords[Index].PrevDayClose + ExchSegment[uIndex].ScripRecords[Index].FinalDayClose + ExchSegment[uIndex].ScripRecords[Index].LastPrice) / 3F), 2);
			}
			else
			{
				Percentage = 0;
			}

			//Test For AHigh !
			if ((chkAllFnOBse.Checked) && (ExchSegment[uIndex].ScripRecords[Index].AHigh) && (!ExchSegment[uIndex].ScripRecords[Index].RittenAHigh))
			{
				// PrevDayClose is appended with default float formatting, so 101.5 gives
				// "AHigh:101.5".
				strCompMessage = "AHigh" + ":" + ExchSegment[uIndex].ScripRecords[Index].PrevDayClose;
				FireExchSegMessage(ExchSegment[uIndex].ExchangeChar, ExchSegment[uIndex].ScripRecords[Index].ScripCode, ExchSegment[uIndex].ScripRecords[Index].AveragePrice, strCompMessage, "AHigh");
				ExchSegment[uIndex].ScripRecords[Index].RittenAHigh = true;
			}

			//Test For ALow !
			if ((chkALowBse.Checked) && (ExchSegment[uIndex].ScripRecords[Index].ALow) && (!ExchSegment[uIndex].ScripRecords[Index].RittenALow))
			{
				strCompMessage = "ALow" + ":" + ExchSegment[uIndex].ScripRecords[Index].FinalDayClose;
				FireExchSegMessage(ExchSegment[uIndex].ExchangeChar, ExchSegment[uIndex].ScripRecords[Index].ScripCode, ExchSegment[uIndex].ScripRecords[Index].AveragePrice, strCompMessage, "ALow");
				ExchSegment[uIndex].ScripRecords[Index].RittenALow = true;
			}
			
			//Test Gainers !
			if ((chkAllLGainersBse.Checked) && (ExchSegment[uIndex].ScripRecords[Index].AHigh) && (!ExchSegment[uIndex].ScripRecords[Index].RittenGainers) &&
				(ExchSegment[uIndex].ScripRecords[Index].PriceChange > ExchSegment[uIndex].ScripRecords[Index].PrevDayClose) &&
				(ExchSegment[uIndex].ScripRecords[Index].AveragePrice < ExchSegment[uIndex].ScripRecords[Index].PrevDayClose))
			{
				// Fires only when the record is flagged AHigh, PriceChange is above PrevDayClose
				// and AveragePrice is below it; the Ritten flag then blocks repeats.
				strCompMessage = "Gainers" + ":" + ExchSegment[uIndex].ScripRecords[Index].PrevDayClose;
				FireExchSegMessage(ExchSegment[uIndex].ExchangeChar, ExchSegment[uIndex].ScripRecords[Index].ScripCode, ExchSegment[uIndex].ScripRecords[Index].AveragePrice, strCompMessage, "Gainers");
				ExchSegment[uIndex].ScripRecords[Index].RittenGainers = true;
			}

			//Test Losers !
			if ((chkAllGainersBse.Checked) && (ExchSegment[uIndex].ScripRecords[Index].ALow) && (!ExchSegment[uIndex].ScripRecords[Index].RittenLosers) &&
				(ExchSegment[uIndex].ScripRecords[Index].PriceChange < ExchSegment[uIndex].ScripRecords[Index].FinalDayClose) &&
				(ExchSegment[uIndex].ScripRecords[Index].AveragePrice > ExchSegment[uIndex].ScripRecords[Index].FinalDayClose))
			{
				strCompMessage = "Losers" + ":" + ExchSegment[uIndex].ScripRecords[Index].FinalDayClose;
				FireExchSegMessage(ExchSegment[uIndex].ExchangeChar, ExchSegment[uIndex].ScripRecords[Index].ScripCode, ExchSegment[uIndex].ScripRecords[Index].AveragePrice, strCompMessage, "Losers");
				ExchSegment[uIndex].ScripRecords[Index].RittenLosers = true;
			}

			//Day high reached the upper level ?
			if ((chkAllAverageBse.Checked) &&
				(ExchSegment[uIndex].ScripRecords[Index].BidOffer.RollValue >= ExchSegment[uIndex].ScripRecords[Index].Rho) &&
				(ExchSegment[uIndex].ScripRecords[Index].AveragePrice != ExchSegment[uIndex].ScripRecords[Index].BidOffer.YawValue) &&
				(ExchSegment[uIndex].ScripRecords[Index].Rho != 0F) &&
				(System.Array.IndexOf<int>(intExchIndexes, uIndex) > -1) && (!IsIndexScrip(bcr)) && (bcr.ZJunk3 != 'G'))
			{
				// Fires when the BidOffer roll value has reached a non-zero Rho while AveragePrice
				// differs from the yaw value, only for exchange indexes 0, 2 or 7 and never for
				// scrip codes that IsIndexScrip accepts.
				strCompMessage = "F&O Gainers" + ":" + ExchSegment[uIndex].ScripRecords[Index].Rho;
				FireExchSegMessage(ExchSegment[uIndex].ExchangeChar, ExchSegment[uIndex].ScripRecords[Index].ScripCode, ExchSegment[uIndex].ScripRecords[Index].AveragePrice, strCompMessage, "F&O");
			}

			//Day low reached the lower level ?
			if ((chkAllMOverviewBse.Checked) &&
				(ExchSegment[uIndex].ScripRecords[Index].BidOffer.YawValue <= ExchSegment[uIndex].ScripRecords[Index].Theta) &&
				(ExchSegment[uIndex].ScripRecords[Index].AveragePrice != ExchSegment[uIndex].ScripRecords[Index].BidOffer.RollValue) &&
				(ExchSegment[uIndex].ScripRecords[Index].Theta != 0F) &&
				(System.Array.IndexOf<int>(intExchIndexes, uIndex) > -1) && (!IsIndexScrip(bcr)) && (bcr.ZJunk3 != 'G'))
			{
				// Mirror of the Rho test: the yaw value at or below a non-zero Theta, with
				// AveragePrice differing from the roll value.
				strCompMessage = "F&O Losers" + ":" + ExchSegment[uIndex].ScripRecords[Index].Theta;
				FireExchSegMessage(ExchSegment[uIndex].ExchangeChar, ExchSegment[uIndex].ScripRecords[Index].ScripCode, ExchSegment[uIndex].ScripRecords[Index].AveragePrice, strCompMessage, "F&O");
			}

			//Crossed above the average ?
			if ((chkAllNormalBse.Checked) && (ExchSegment[uIndex].ScripRecords[Index].PriceChange != 0) && (Percentage != 0F) &&
				(Percentage > ExchSegment[uIndex].ScripRecords[Index].PriceChange) && (Percentage < ExchSegment[uIndex].ScripRecords[Index].AveragePrice))
			{
				// Example: PriceChange 104, Percentage 105 and AveragePrice 106 satisfy
				// PriceChange < Percentage < AveragePrice and send "Beta/Sensex:105"; the next
				// test needs the reverse order.
				strCompMessage = "Beta/Sensex" + ":" + Percentage;
				FireExchSegMessage(ExchSegment[uIndex].ExchangeChar, ExchSegment[uIndex].ScripRecords[Index].ScripCode, ExchSegment[uIndex].ScripRecords[Index].AveragePrice, strCompMessage, "BetaSensex");
			}

			//Crossed below the average ?
			if ((chkAllMinorIndexBse.Checked) && (ExchSegment[uIndex].ScripRecords[Index].PriceChange != 0) && (Percentage != 0F) &&
				(Percentage < ExchSegment[uIndex].ScripRecords[Index].PriceChange) && (Percentage > ExchSegment[uIndex].ScripRecords[Index].AveragePrice))
			{
				strCompMessage = "Beta/Sensex" + ":" + Percentage;
				FireExchSegMessage(ExchSegment[uIndex].ExchangeChar, ExchSegment[uIndex].ScripRecords[Index].ScripCode, ExchSegment[uIndex].ScripRecords[Index].AveragePrice, strCompMessage, "BetaSensex");
			}

			//Volume above the average volume ?
			if ((chkAllCircuitBse.Checked) && (!ExchSegment[uIndex].ScripRecords[Index].RittenContributors) &&
				(ExchSegment[uIndex].ScripRecords[Index].BidOffer.Counter > ExchSegment[uIndex].ScripRecords[Index].AverageVolume))
			{
				// Sent once per record while RittenContributors stays set, even though
				// BidOffer.Counter may keep exceeding AverageVolume.
				strCompMessage = "Contributor" + ":" + System.Convert.ToInt64(ExchSegment[uIndex].ScripRecords[Index].AverageVolume).ToString();
				FireExchSegMessage(ExchSegment[uIndex].ExchangeChar, ExchSegment[uIndex].ScripRecords[Index].ScripCode, ExchSegment[uIndex].ScripRecords[Index].AveragePrice, strCompMessage, "Contributors");
				ExchSegment[uIndex].ScripRecords[Index].RittenContributors = true;
			}

			//Crossed above PrevDayClose ?
			if ((chkAllBetaBse.Checked) && (ExchSegment[uIndex].ScripRecords[Index].PriceChange != 0) &&
				(ExchSegment[uIndex].ScripRecords[Index].AveragePrice > ExchSegment[uIndex].ScripRecords[Index].PrevDayClose) &&
				(ExchSegment[uIndex].ScripRecords[Index].PriceChange < ExchSegment[uIndex].ScripRecords[Index].PrevDayClose))
			{
				// Fires on each qualifying record with no once-only flag, so repeated ticks in the
				// same state send repeated messages.
				strCompMessage = "Average" + ":" + ExchSegment[uIndex].ScripRecords[Index].PrevDayClose;
				FireExchSegMessage(ExchSegment[uIndex].ExchangeChar, ExchSegment[uIndex].ScripRecords[Index].ScripCode, ExchSegment[uIndex].ScripRecords[Index].AveragePrice, strCompMessage, "Average");
			}

			//Crossed below FinalDayClose ?
			if ((chkAllContributorsBse.Checked) && (ExchSegment[uIndex].ScripRecords[Index].PriceChange != 0) &&
				(ExchSegment[uIndex].ScripRecords[Index].AveragePrice < ExchSegment[uIndex].ScripRecords[Index].FinalDayClose) &&
				(ExchSegment[uIndex].ScripRecords[Index].PriceChange > ExchSegment[uIndex].ScripRecords[Index].FinalDayClose))
			{
				strCompMessage = "Overview" + ":" + ExchSegment[uIndex].ScripRecords[Index].FinalDayClose;
				FireExchSegMessage(ExchSegment[uIndex].ExchangeChar, ExchSegment[uIndex].ScripRecords[Index].ScripCode, ExchSegment[uIndex].ScripRecords[Index].AveragePrice, strCompMessage, "Overview");
			}

			//No buyers while the exchange is open ?
			if ((chkAllAHighBse.Checked) && 
				(ExchSegment[uIndex].ScripRecords[Index].Depth[0].RawCounter == 0F) && 
				(ExchSegment[uIndex].ExchangeStatus == TNewExchangeStatus.nesOpen))
			{
				// An empty first bid depth counts only while the segment is open, so closed-market
				// records with empty depth send nothing.
				strCompMessage = "Normal";
				FireExchSegMessage(ExchSegment[uIndex].ExchangeChar, ExchSegment[uIndex].ScripRecords[Index].ScripCode, ExchSegment[uIndex].ScripRecords[Index].AveragePrice, strCompMessage, "Normal");
			}

			//No sellers while the exchange is open ?
			if ((chkAllIndexBse.Checked) && 
				(ExchSegment[uIndex].ScripRecords[Index].Depth[0].RawOffset == 0F) && 
				(ExchSegment[uIndex].ExchangeStatus == TNewExchangeStatus.nesOpen))
			{
				strCompMessage = "Circuit";
				FireExchSegMessage(ExchSegment[uIndex].ExchangeChar, ExchSegment[uIndex].ScripRecords[Index].ScripCode, ExchSegment[uIndex].ScripRecords[Index].AveragePrice, strCompMessage, "Circuit");
			}
		}

		private void btnNseTickerBanner_Click(object sender, EventArgs e)
		{
		}

		private void btnNseTickerClearAll_Click(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Builds and sends one hand-typed ticker command: the checked radio button picks the
		/// command code, and the exchange, SigID, Port, market and message fields fill the block.
		/// </summary>
		private void btnNseReloadScrips_Click(object sender, EventArgs e)
		{
			#region Local Var
			int iChecked;
			string sExchange;
			byte btExchange;
			CodeRecord Header;
			ExtendedBlock Obj;
			byte[] abtHeader, abtBlock;
			List<byte> BufLs;
			#endregion

			// -1 means no radio button is checked; PublishSignals_Load checks ClearAll, so this
			// normally returns 0, 1 or 2.
			iChecked = GetCheckedTabIndexFromGroupBox(grpNseTicker);
			if (iChecked == -1) return;

			// Empty text and these fixed strings are refused before anything is built.
			if ((txtNseTickerMessage.Text == "") ||
				(txtNseTickerMessage.Text == "MESSAGE_PLACEHOLDER_1") ||
				(txtNseTickerMessage.Text == "MESSAGE_PLACEHOLDER_2") ||
				(txtNseTickerMessage.Text == "MESSAGE_PLACEHOLDER_3") ||
				(txtNseTickerMessage.Text == "MESSAGE_PLACEHOLDER_4"))
			{
				MessageBox.Show("Please enter a valid message !", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}

			Header = default(CodeRecord);
			Obj = default(ExtendedBlock);
			sExchange = cboNseTickerExchange.Text;
			// The combo text is parsed back to the enum and narrowed to a byte, so this relies on
			// the items filled by the constructor.
			btExchange = (byte)(TNewExchangesIntellect)Enum.Parse(typeof(TNewExchangesIntellect), sExchange);
			Header.Side = 12;
			Header.Symbol = BCastObj.ClientInfo.FEUserID;
			Header.Enabled = BCastObj.ClientInfo.FEUserIDLength;
			Header.Rank = (ushort)Marshal.SizeOf(typeof(ExtendedBlock));
			// TabIndex to command code: ClearAll 0 gives 63, RemSys 1 gives 64, AddSym 2 gives 65;
			// changing a radio button's TabIndex changes the code sent.
			switch (iChecked)
			{
				case 0:
					Header.Priority = 63;
					break;
				case 1:
					Header.Priority = 64;
					break;
				case 2:
					Header.Priority = 65;
					break;
			}

			Obj.Code = btExchange;
			int iSigID;
			float fScale;
			// Both fields are re-parsed here because the Leave handlers only clear bad text; a
			// cleared field fails TryParse and stops the send.
			if (!Int32.TryParse(txtNseTickerID.Text, out iSigID) || !Single.TryParse(txtNseTickerPort.Text, out fScale))
			{
				MessageBox.Show("SigID and Port should be valid numerics !", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			Obj.Index = iSigID;
			Obj.Scale = fScale;
			Obj.Flag1 = 0;
			// Whole seconds since _dtMarketTickerStartTime, the same stamp FireExchSegMessage
			// uses.
			Obj.Timestamp = Convert.ToInt32((DateTime.Now - _dtMarketTickerStartTime).TotalSeconds);
			// Fixed-width character fields: Comment, Account and Reference padded to 20, Notes to
			// 250. Flag2, Phase and Mode get the padded lengths, IsOpen the unpadded length of
			// "admin". A message longer than 255 characters makes Convert.ToByte throw
			// OverflowException.
			Obj.Comment = "Ticker".PadRight(20).ToCharArray();
			Obj.Flag2 = Convert.ToByte(Obj.Comment.Length);
			Obj.Account = "admin".PadRight(20).ToCharArray();
			Obj.IsOpen = Convert.ToByte("admin".Length);
			Obj.Reference = cboNseTickerMarket.Text.PadRight(20).ToCharArray();
			Obj.Phase = Convert.ToByte(Obj.Reference.Length);
			Obj.Notes = txtNseTickerMessage.Text.PadRight(250).ToCharArray();
			Obj.Mode = Convert.ToByte(Obj.Notes.Length);

			// Wire layout is the serialized header followed directly by the serialized block;
			// Header.Rank already holds the block's marshalled size.
			abtHeader = ErrorLogger.ToBytes(Header);
			abtBlock = ErrorLogger.ToBytes(Obj);
			BufLs = new List<byte>();
			BufLs.AddRange(abtHeader);
			BufLs.AddRange(abtBlock);

			BCastObj.SendWhenLoggedIn(BufLs.ToArray());
			// The message box is cleared only after the send call returns, so a throw before this
			// point leaves the text for another try.
			txtNseTickerMessage.Clear();
		}

		/// <summary>
		/// Builds a client-info request with fixed user values and asks BCastObj to connect,
		/// passing DataOut as the callback for incoming record batches.
		/// </summary>
		private void btnReloadScrips_Click(object sender, EventArgs e)
		{
			DataOutDelegate dod;
			string UserID = "user4";
			IClientInfoToIQSRecord ciTIQS;
			ciTIQS = new IClientInfoToIQSRecord();
			ciTIQS.AllowTotalBuySellQty = 1;
			ciTIQS.AllScripsBseCash = 1;
			ciTIQS.AllScripsNseCash = 1;
			ciTIQS.AllScripsNseDeriv = 1;
			ciTIQS.FEUserID  = UserID.PadRight(15).ToCharArray();
			ciTIQS.FEUserIDLength = (byte)UserID.Length;
			ciTIQS.FEUserName = UserID.PadRight(30).ToCharArray();
			ciTIQS.FEUserNameLength = (byte)UserID.Length;
			ciTIQS.GetAllBO  = 30;
			ciTIQS.Header.MsgType = 'Q';
			// MsgLen counts only the bytes after the header: the marshalled size of the whole
			// record minus that of THeaderRecord.
			ciTIQS.Header.MsgLen = (ushort)(Marshal.SizeOf(typeof(IClientInfoToIQSRecord)) - Marshal.SizeOf(typeof(THeaderRecord)));
			ciTIQS.Junk = new byte[43];
			ciTIQS.RequiredBseEquity = 0;
			ciTIQS.RequiredNseCurrency = 0;
			ciTIQS.RequiredNseDeriv = 0;
			ciTIQS.RequiredNseEquity = 0;
			ciTIQS.RequiredNseSLBM = 0;
			ciTIQS.Version = "User4.0.0.0".PadRight(10).ToCharArray();
			ciTIQS.VersionLength = (byte)10;
			dod = new DataOutDelegate(this.DataOut);

			int nPort = 0, iTickerPort = 0;
			
			// The connection is attempted only when all four loose textboxes are filled and the
			// version and value fields parse as Int32; their initial captions "Ver" and "Value" do
			// not parse, so nothing happens until they are edited.
			if (
				(txtNseTickerTCPIP.Text != "") &&
				(txtNseTickerPacketVersion.Text != "") &&
				Int32.TryParse(txtNseTickerPacketVersion.Text, out nPort) &&
				(txtNseTickerTimeStamp.Text != "") &&
				(txtNseTickerVal.Text != "") &&
				(Int32.TryParse(txtNseTickerVal.Text, out iTickerPort)) 
			)
			{
				BCastObj.McastConnectToIQS(txtNseTickerTCPIP.Text, nPort, dod, txtNseTickerTimeStamp.Text, iTickerPort, ciTIQS);
			}
		}

		/// <summary>
		/// Callback for record batches: adds the batch size to the count shown in tssBytesReceived,
		/// then evaluates each record in order with IndirectDataOut.
		/// </summary>
		private void DataOut(IBcastCompleteRec[] bcr, TNewErrors ntError)
		{
			try
			{
				// A non-zero error code or a null batch is ignored without touching the counter.
				if ((int)ntError != 0 || bcr == null  )
				{
					return;
				}
				
				// The running total lives only in the label text, which starts as "0"; an int
				// overflow or unparsable text throws and lands in the catch below.
				int qBytesReceived = Convert.ToInt32(this.tssBytesReceived.Text);
				qBytesReceived += bcr.Length;
				tssBytesReceived.Text = qBytesReceived.ToString();
				for (int qIndex = 0; qIndex < bcr.Length; qIndex++)
				{
					this.IndirectDataOut(bcr[qIndex]);
				}
			}
			catch (Exception ex)
			{
				// Any failure in the batch, including one from IndirectDataOut, stops the
				// remaining records and shows only the stack trace.
				var QRet = MessageBox.Show(ex.StackTrace);
			}
		}
		
		/// <summary>
		/// Packs one computed signal as command 66: a header carrying the user fields from
		/// BCastObj.ClientInfo, then a block holding the exchange character as a byte, the scrip
		/// code, the value, the type tag and the message text.
		/// </summary>
		private void FireExchSegMessage(char cExchCode, int nScripCode, float fValue, string sMessage, string sType)
		{
			#region Local Var
			CodeRecord Header;
			ExtendedBlock Obj;
			byte[] abtHeader, abtBlock;
			List<byte> BufLs;
			#endregion

			Header = default(CodeRecord);
			Obj = default(ExtendedBlock);
			Header.Side = 12;
			Header.Symbol = BCastObj.ClientInfo.FEUserID;
			Header.Enabled = BCastObj.ClientInfo.FEUserIDLength;
			Header.Rank = (ushort)Marshal.SizeOf(typeof(ExtendedBlock));
			Header.Priority = 66;

			// The exchange character is cast to a byte, so 'N' goes out as 78; characters above
			// 255 would lose their high bits.
			Obj.Code = (byte)cExchCode;
			Obj.Index = nScripCode;
			Obj.Flag1 = 0;
			Obj.Scale = fValue;
			Obj.Comment = sType.PadRight(20).ToCharArray();
			// Flag2 and Mode get padded lengths (20 and 250 for short text), while IsOpen and
			// Phase get the unpadded lengths 5 and 3.
			Obj.Flag2 = Convert.ToByte(Obj.Comment.Length);
			Obj.Account = "user4".PadRight(20).ToCharArray();
			Obj.IsOpen = Convert.ToByte("user4".Length);
			Obj.Timestamp = Convert.ToInt32((DateTime.Now - _dtMarketTickerStartTime).TotalSeconds);
			Obj.Reference = "All".PadRight(20).ToCharArray();
			Obj.Phase = Convert.ToByte("All".Length);
			Obj.Notes = sMessage.PadRight(250).ToCharArray();
			Obj.Mode = Convert.ToByte(Obj.Notes.Length);

			// Same header-then-block layout as btnNseReloadScrips_Click, so both message kinds
			// share one framing.
			abtHeader = ErrorLogger.ToBytes(Header);
			abtBlock = ErrorLogger.ToBytes(Obj);
			BufLs = new List<byte>();
			BufLs.AddRange(abtHeader);
			BufLs.AddRange(abtBlock);

			BCastObj.SendWhenLoggedIn(BufLs.ToArray());
		}

		/// <summary>
		/// Subscription callback: only a record with Route 101 and Venue 'P' counts; any other
		/// record is ignored and leaves _bFiltered as it was.
		/// </summary>
		private void BCastCompleteRecArrived(OrderRecord completeRec, CompositeRecord[] exchangeSessions)
		{
			byte ContentType = completeRec.Route;
			if (ContentType != 101)
			{
				return;
			}
			if (completeRec.Venue != 'P')
			{
				return;
			}
			// Once set, the next PublishSignals_Load keeps the panel open.
			this._bFiltered = true;
		}
		
		/// <summary>
		/// Checks whether the text parses as a number.
		/// </summary>
		/// <param name="strSomething"></param>
		/// <returns></returns>
		private static bool IsIntNotAlpha(string strSomething)
		{
			float f;
			bool val;
			// Accepts any text float.TryParse accepts, so "7800" and "3.5" pass while "" and "abc"
			// fail; a SigID like "3.5" passes here but later fails Int32.TryParse in
			// btnNseReloadScrips_Click.
			val = float.TryParse(strSomething, out f);
			return ((val));
		}

		/// <summary>
		/// Returns the TabIndex of the checked radio button directly inside the group box, or -1
		/// when none is checked.
		/// </summary>
		private static int GetCheckedTabIndexFromGroupBox(GroupBox obj)
		{
			// SingleOrDefault throws if more than one button is checked; buttons sharing one
			// container normally uncheck each other, which keeps this to at most one.
			RadioButton rbChecked = obj.Controls.OfType<RadioButton>().SingleOrDefault(x => x.Checked);
			return (rbChecked == null) ? -1 : rbChecked.TabIndex;
		}

		private void txtNsePort_Leave(object sender, EventArgs e)
		{
			// Validation runs when focus leaves the field; bad text is reported and cleared.
			if (!IsIntNotAlpha(txtNseTickerPort.Text))
			{
				//Uh, its Text and not numeric, so throw error and clear the textbox
				var QRes = System.Windows.Forms.MessageBox.Show("Port should be a valid numeric !", "User", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				// The empty field then fails the Single.TryParse in btnNseReloadScrips_Click, so
				// nothing is sent until a number is entered.
				txtNseTickerPort.Clear();
				return;
			}
		}

		private void txtNseID_Leave(object sender, EventArgs e)
		{
			// Same check as for the port field; the cleared SigID blocks sending until a value
			// that Int32.TryParse accepts is entered.
			if (!IsIntNotAlpha(txtNseTickerID.Text))
			{
				//Uh, its Text and not numeric, so throw error and clear the textbox
				var QRes = System.Windows.Forms.MessageBox.Show("SigID should be a valid numeric !", "User", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				txtNseTickerID.Clear();
				return;
			}
		}
	} 
}
