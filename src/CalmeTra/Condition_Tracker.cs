using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using System.Globalization;
using Ini;
using WeifenLuo.WinFormsUI.Docking;
using RpnParser;
using ColorPickerUi;

namespace CalmeTra
{
    /// <summary>
    /// Each instance adds itself to BDCast.ConditionTrackers in the constructor and removes itself
    /// in Condition_Tracker_FormClosed; ConditionTracker_Load closes the window again when that
    /// list holds more entries than BDCast.SeriesCount.
    /// </summary>
    public class Condition_Tracker : DockContent
    {
        #region Controls

        /// <summary>
        /// InitializeComponent leaves this null, so the check in Dispose skips it and only
        /// base.Dispose runs.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private Panel panelMain;
        private DataGridViewTextBoxColumn colName;
        private DataGridViewTextBoxColumn colCode;
        private DataGridViewTextBoxColumn colLtt;
        private DataGridViewTextBoxColumn colLtp;
        private DataGridViewTextBoxColumn colLtq;
        private DataGridViewTextBoxColumn colChange;
        private DataGridViewTextBoxColumn colLtv;
        private DataGridViewTextBoxColumn colAtv;
        /// <summary>
        /// While unticked, NewTick adds no rows but still records the identity of each tick it
        /// reaches, so duplicate skipping continues.
        /// </summary>
        private CheckBox chkStart;
        private Button btnClear;
        /// <summary>
        /// Minimum quantity, read with Convert.ToInt32 on every tick; empty text or text with a '.'
        /// makes the conversion throw, and NewTick logs the exception and drops that tick.
        /// </summary>
        public TextBox AdvEditQty;
        /// <summary>
        /// Minimum value, compared with Value in NewTick, which is ltp * qty / 100000 truncated to
        /// a whole number.
        /// </summary>
        public TextBox AdvEditValue;
        private GroupBox grpAndOr;
        public RadioButton RadioButtonOr;
        public RadioButton RadioButtonAnd;
        public Label label1;
        /// <summary>
        /// Hidden in InitializeComponent; in this class its three check boxes are touched only by
        /// the save and load handlers, and NewTick never reads them.
        /// </summary>
        private GroupBox grpExchanges;
        public CheckBox CheckBoxBse;
        public CheckBox CheckBoxNseCash;
        public CheckBox CheckBoxDerive;
        private Label lblTo;
        private Button btngensel;
        private Button btnValidate;
        /// <summary>
        /// Condition text; when chkConditions is ticked, a tick is shown only if this evaluates to
        /// something other than "0".
        /// </summary>
        public TextBox txtCondition;
        private Button btnExpr2;
        /// <summary>
        /// Second expression; its 0/1 result goes into the tenth grid column and does not filter
        /// rows.
        /// </summary>
        public TextBox txtExpr2;
        private Button btnExpr1;
        /// <summary>
        /// First expression; its 0/1 result goes into the ninth grid column and does not filter
        /// rows.
        /// </summary>
        public TextBox txtExpr1;
        private Label lblSaveAs;
        private Button btnSaveSelection;
        public TextBox txtSaveCondition;
        public TextBox txtPCloseFrom;
        public TextBox txtPCloseTo;
        public Panel panel1;
        public CheckBox chkConditions;
        public CheckBox chkPclose;
        public CheckBox chkExpr2;
        public CheckBox chkExpr1;
        private SaveFileDialog SaveFileDialog1;
        /// <summary>
        /// Result grid holding the ten columns that dttblini adds; NewTick inserts each match at
        /// row 0 and trims the list once it reaches 15000 rows.
        /// </summary>
        public DataGridView ASGTickQuery;
        private Button btnLoadSelection;
        private OpenFileDialog OpenFileDialog1;
        private Label lblValue;
        private Label lblQty;
        private Button btnExpand;
        private Panel panelToggle;
        private Button btnFields;
        /// <summary>
        /// Shows "Valid Exp" or "Invalid Exp" for the condition; chkStart_Click refuses to start
        /// only when it holds exactly "Invalid Exp".
        /// </summary>
        private Label lblConditionColsed;
        /// <summary>
        /// Validity label for txtExpr2, set by btnValidateExp2_Click and cleared by
        /// txtExpr2_KeyPress.
        /// </summary>
        private Label lblVOl3;
        /// <summary>
        /// Validity label for txtExpr1, set by btnValidateExp1_Click and cleared by
        /// txtExpr1_KeyPress.
        /// </summary>
        private Label lblVOl2;

        #endregion

        #region Member Variables and Constructor

        public bool visible = false;
        private bool collapse;
        private bool Update = false;
        /// <summary>
        /// True while panel1 is shown; btnExpand_Click flips it after swapping the arrow image.
        /// </summary>
        private bool expanded = true;
        /// <summary>
        /// exch, scode and lastTradeTime hold the exchange char, scrip code and BuyCount of the
        /// last tick that reached the end of NewTick; a new tick equal in all three is skipped.
        /// </summary>
        private char exch;
        private int scode;
        private int lastTradeTime;
        /// <summary>
        /// Index into sc of the tick being processed; GetOperand reads it, so NewTick must set it
        /// before any Evaluate call.
        /// </summary>
        private int indxsc = 0;
        /// <summary>
        /// Index into sc[indxsc].ScripRecords of the tick being processed; -1 from FindScripIndex
        /// makes NewTick return, and GetOperand reads it the same way as indxsc.
        /// </summary>
        private int tday;
        /// <summary>
        /// Group picker; after it closes, ShowAlertData reads the static frmGroupSelect.FType,
        /// FGrCode and FGrName.
        /// </summary>
        private frmGroupSelect dlg;
        private FieldSelectForm fieldSelect;
        private BroadCastConverterObj BDCast;
        private BroadcastConverter[] sc;
        /// <summary>
        /// Base time for the LTT column: BuyCount is added as seconds, so a BuyCount of 3600 prints
        /// as "01/01/1980 01:00:00".
        /// </summary>
        private DateTime Timer = new DateTime(1980, 1, 1, 0, 0, 0);
        /// <summary>
        /// Shown again by Condition_Tracker_FormClosed when SeriesCount is 0, and given Mode 4 when
        /// ConditionTracker_Load refuses to open.
        /// </summary>
        private Subscription Sub;
        private char c;

        /// <summary>
        /// _grpcode, _grpname and type identify the last group picked; they are written to and read
        /// back from the INI file.
        /// </summary>
        private string _grpcode = null;
        private string _grpname = null;
        private string type = null;

        /// <summary>
        /// Field names from FieldSelectForm; the validate buttons count how many parsed identifiers
        /// and functions appear here, and Contains is case-sensitive.
        /// </summary>
        List<string> lst = new List<string>();
        /// <summary>
        /// Tuple equality compares both items, so Contains in NewTick matches any pair with the
        /// same exchange char and scrip index, not just the same object.
        /// </summary>
        List<Tuple<char, int>> exchScrcodes = new List<Tuple<char, int>>();
        /// <summary>
        /// One slot per letter a..z for expression variables; GetOperand reads a slot and
        /// PerformAssignOperation writes one, and nothing here resets them, so values carry from
        /// tick to tick.
        /// </summary>
        double[] XAssignIntervar = new double[26];
        /// <summary>
        /// Holds the RPN list most recently parsed in NewTick; each enabled text box is parsed
        /// again on every tick, so edits take effect on the next tick.
        /// </summary>
        List<RpnParser.RpnElement> XReg = null;
        char[] RandomGrpSymbol = new char[0];
        /// <summary>
        /// Public delegate bound to NewTick by the constructor.
        /// </summary>
        public ConditionDataDelegate Data;

        /// <summary>
        /// InitializeComponent has to run first because FieldSelectForm receives this form and
        /// dttblini adds columns to ASGTickQuery. Setting BDCast.ConditionTracker makes the newest
        /// instance the one that field refers to, while the ConditionTrackers list keeps every open
        /// one.
        /// </summary>
        public Condition_Tracker(BroadCastConverterObj Bdcast)
        {
            // Static count of constructed instances; nothing in this class decreases it.
            cnt++;
            InitializeComponent();
            fieldSelect = new FieldSelectForm(this);

            BDCast = Bdcast;
            sc = Bdcast.Exchanges;
            dlg = new frmGroupSelect(Bdcast);
            BDCast.ConditionTracker = this;

            // Gives the grid its ten columns; the col* fields built in InitializeComponent are
            // never added to ASGTickQuery, so these are the only columns.
            dttblini();

            BDCast.ConditionTrackers.Add(this);
            Sub = new Subscription(Bdcast);
            Data = new ConditionDataDelegate(NewTick);

            // Names from AdvSelInstName are stored lower-cased and names from AdvDExpInstName as
            // they are, so the validators only accept identifiers typed in those exact cases.
            foreach (var item in fieldSelect.AdvSelInstName.Items)
            {
                string s = (string)item;
                lst.Add(s.ToLower());
            }
            foreach (var item in fieldSelect.AdvDExpInstName.Items)
            {
                string s = (string)item;
                lst.Add(s);
            }

            #region -- Set colour, font  --

            // Applies the shared theme from Constants over the styles set in InitializeComponent,
            // which is why this must come after that call.
            ASGTickQuery.AlternatingRowsDefaultCellStyle.BackColor = Constants.MODULE_BACK_COLOR;
            ASGTickQuery.RowsDefaultCellStyle.BackColor = Constants.MODULE_BACK_2_COLOR;
            ASGTickQuery.RowsDefaultCellStyle.ForeColor = Constants.MODULE_FORE_COLOR;
            ASGTickQuery.Font = Constants.FONT_TYPE;
            ASGTickQuery.ColumnHeadersDefaultCellStyle.Font = Constants.FONT_TYPE_HEADER;
            ASGTickQuery.ColumnHeadersDefaultCellStyle.BackColor = Constants.MODULE_BACK_2_COLOR;
            ASGTickQuery.ColumnHeadersDefaultCellStyle.ForeColor = Constants.MODULE_FORE_COLOR;
            ASGTickQuery.DefaultCellStyle.SelectionForeColor = Constants.SELECTED_ITEM_COLOR;
            ASGTickQuery.DefaultCellStyle.SelectionBackColor = Constants.SELECTED_ITEM_BACKCOLOR;
            ASGTickQuery.BackgroundColor = Constants.MODULE_BACK_COLOR;
            ASGTickQuery.ReadOnly = true;
            ASGTickQuery.AllowUserToResizeRows = false;
            ASGTickQuery.MultiSelect = false;

            panel1.BackColor = Constants.MODULE_BACK_COLOR;
            panel1.ForeColor = Constants.MODULE_FORE_COLOR;

            this.btnSaveSelection.BackColor = Constants.MODULE_BACK_COLOR;
            this.btnSaveSelection.ForeColor = Constants.MODULE_FORE_COLOR;

            this.btnClear.BackColor = Constants.MODULE_BACK_COLOR;
            this.btnClear.ForeColor = Constants.MODULE_FORE_COLOR;

            this.btnLoadSelection.BackColor = Constants.MODULE_BACK_COLOR;
            this.btnLoadSelection.ForeColor = Constants.MODULE_FORE_COLOR;

            this.btngensel.BackColor = Constants.MODULE_BACK_COLOR;
            this.btngensel.ForeColor = Constants.MODULE_FORE_COLOR;

            this.btnValidate.BackColor = Constants.MODULE_BACK_COLOR;
            this.btnValidate.ForeColor = Constants.MODULE_FORE_COLOR;

            this.btnExpr1.BackColor = Constants.MODULE_BACK_COLOR;
            this.btnExpr1.ForeColor = Constants.MODULE_FORE_COLOR;

            this.btnExpr2.BackColor = Constants.MODULE_BACK_COLOR;
            this.btnExpr2.ForeColor = Constants.MODULE_FORE_COLOR;

            this.btnFields.BackColor = Constants.MODULE_BACK_COLOR;
            this.btnFields.ForeColor = Constants.MODULE_FORE_COLOR;
            #endregion
        }
        static int cnt = 0;
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Designer

        /// <summary>
        /// Creates the controls, sets layout and initial values (Or selected, the three exchange
        /// boxes ticked, numeric boxes at "0" or "0.00") and connects every click, key-press, sort,
        /// load and close handler used below.
        /// </summary>
        private void InitializeComponent()
        {
            DataGridViewCellStyle headerStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle cellStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle nameStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle codeStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle lttStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle ltpStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle ltqStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle changeStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle ltvStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle atvStyle = new DataGridViewCellStyle();
            this.panelMain = new Panel();
            this.ASGTickQuery = new DataGridView();
            this.panelToggle = new Panel();
            this.btnExpand = new Button();
            this.panel1 = new Panel();
            this.lblVOl3 = new Label();
            this.lblVOl2 = new Label();
            this.lblConditionColsed = new Label();
            this.btnFields = new Button();
            this.lblValue = new Label();
            this.lblQty = new Label();
            this.btnLoadSelection = new Button();
            this.btngensel = new Button();
            this.btnSaveSelection = new Button();
            this.btnClear = new Button();
            this.chkStart = new CheckBox();
            this.txtSaveCondition = new TextBox();
            this.lblSaveAs = new Label();
            this.btnExpr2 = new Button();
            this.txtExpr2 = new TextBox();
            this.chkExpr2 = new CheckBox();
            this.btnExpr1 = new Button();
            this.txtExpr1 = new TextBox();
            this.chkExpr1 = new CheckBox();
            this.btnValidate = new Button();
            this.txtCondition = new TextBox();
            this.chkConditions = new CheckBox();
            this.chkPclose = new CheckBox();
            this.lblTo = new Label();
            this.grpExchanges = new GroupBox();
            this.CheckBoxBse = new CheckBox();
            this.CheckBoxNseCash = new CheckBox();
            this.CheckBoxDerive = new CheckBox();
            this.txtPCloseTo = new TextBox();
            this.txtPCloseFrom = new TextBox();
            this.label1 = new Label();
            this.grpAndOr = new GroupBox();
            this.RadioButtonOr = new RadioButton();
            this.RadioButtonAnd = new RadioButton();
            this.AdvEditValue = new TextBox();
            this.AdvEditQty = new TextBox();
            this.colName = new DataGridViewTextBoxColumn();
            this.colCode = new DataGridViewTextBoxColumn();
            this.colLtt = new DataGridViewTextBoxColumn();
            this.colLtp = new DataGridViewTextBoxColumn();
            this.colLtq = new DataGridViewTextBoxColumn();
            this.colChange = new DataGridViewTextBoxColumn();
            this.colLtv = new DataGridViewTextBoxColumn();
            this.colAtv = new DataGridViewTextBoxColumn();
            this.SaveFileDialog1 = new SaveFileDialog();
            this.OpenFileDialog1 = new OpenFileDialog();
            this.panelMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ASGTickQuery)).BeginInit();
            this.panelToggle.SuspendLayout();
            this.panel1.SuspendLayout();
            this.grpExchanges.SuspendLayout();
            this.grpAndOr.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelMain
            // 
            this.panelMain.Controls.Add(this.ASGTickQuery);
            this.panelMain.Controls.Add(this.panelToggle);
            this.panelMain.Controls.Add(this.panel1);
            this.panelMain.Dock = DockStyle.Fill;
            this.panelMain.ForeColor = SystemColors.ControlText;
            this.panelMain.Location = new Point(0, 0);
            this.panelMain.Name = "panelMain";
            this.panelMain.Size = new Size(788, 488);
            this.panelMain.TabIndex = 2;
            // 
            // ASGTickQuery
            // 
            this.ASGTickQuery.AllowUserToAddRows = false;
            this.ASGTickQuery.BackgroundColor = SystemColors.ControlText;
            headerStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            headerStyle.BackColor = SystemColors.Control;
            headerStyle.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            headerStyle.ForeColor = SystemColors.WindowText;
            headerStyle.SelectionBackColor = SystemColors.Highlight;
            headerStyle.SelectionForeColor = SystemColors.HighlightText;
            headerStyle.WrapMode = DataGridViewTriState.True;
            this.ASGTickQuery.ColumnHeadersDefaultCellStyle = headerStyle;
            this.ASGTickQuery.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            cellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            cellStyle.BackColor = SystemColors.Window;
            cellStyle.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            cellStyle.ForeColor = SystemColors.ControlText;
            cellStyle.SelectionBackColor = Color.Transparent;
            cellStyle.SelectionForeColor = Color.Transparent;
            cellStyle.WrapMode = DataGridViewTriState.False;
            this.ASGTickQuery.DefaultCellStyle = cellStyle;
            this.ASGTickQuery.Dock = DockStyle.Fill;
            this.ASGTickQuery.EnableHeadersVisualStyles = false;
            this.ASGTickQuery.Location = new Point(0, 173);
            this.ASGTickQuery.Name = "ASGTickQuery";
            this.ASGTickQuery.RowHeadersVisible = false;
            this.ASGTickQuery.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.ASGTickQuery.Size = new Size(788, 315);
            this.ASGTickQuery.TabIndex = 0;
            this.ASGTickQuery.SortCompare += new DataGridViewSortCompareEventHandler(this.ASGTickQuery_SortCompare);
            // 
            // panelToggle
            // 
            this.panelToggle.Controls.Add(this.btnExpand);
            this.panelToggle.Dock = DockStyle.Top;
            this.panelToggle.Location = new Point(0, 152);
            this.panelToggle.Margin = new Padding(0);
            this.panelToggle.Name = "panelToggle";
            this.panelToggle.Size = new Size(788, 21);
            this.panelToggle.TabIndex = 2;
            // 
            // btnExpand
            // 
            this.btnExpand.Dock = DockStyle.Top;
            this.btnExpand.Image = Resources2.Exp_Up;
            this.btnExpand.Location = new Point(0, 0);
            this.btnExpand.Margin = new Padding(0);
            this.btnExpand.Name = "btnExpand";
            this.btnExpand.Size = new Size(788, 18);
            this.btnExpand.TabIndex = 1;
            this.btnExpand.UseVisualStyleBackColor = true;
            this.btnExpand.Click += new EventHandler(this.btnExpand_Click);
            // 
            // panel1
            // 
            this.panel1.BackColor = SystemColors.Control;
            this.panel1.Controls.Add(this.lblVOl3);
            this.panel1.Controls.Add(this.lblVOl2);
            this.panel1.Controls.Add(this.lblConditionColsed);
            this.panel1.Controls.Add(this.btnFields);
            this.panel1.Controls.Add(this.lblValue);
            this.panel1.Controls.Add(this.lblQty);
            this.panel1.Controls.Add(this.btnLoadSelection);
            this.panel1.Controls.Add(this.btngensel);
            this.panel1.Controls.Add(this.btnSaveSelection);
            this.panel1.Controls.Add(this.btnClear);
            this.panel1.Controls.Add(this.chkStart);
            this.panel1.Controls.Add(this.txtSaveCondition);
            this.panel1.Controls.Add(this.lblSaveAs);
            this.panel1.Controls.Add(this.btnExpr2);
            this.panel1.Controls.Add(this.txtExpr2);
            this.panel1.Controls.Add(this.chkExpr2);
            this.panel1.Controls.Add(this.btnExpr1);
            this.panel1.Controls.Add(this.txtExpr1);
            this.panel1.Controls.Add(this.chkExpr1);
            this.panel1.Controls.Add(this.btnValidate);
            this.panel1.Controls.Add(this.txtCondition);
            this.panel1.Controls.Add(this.chkConditions);
            this.panel1.Controls.Add(this.chkPclose);
            this.panel1.Controls.Add(this.lblTo);
            this.panel1.Controls.Add(this.grpExchanges);
            this.panel1.Controls.Add(this.txtPCloseTo);
            this.panel1.Controls.Add(this.txtPCloseFrom);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.grpAndOr);
            this.panel1.Controls.Add(this.AdvEditValue);
            this.panel1.Controls.Add(this.AdvEditQty);
            this.panel1.Dock = DockStyle.Top;
            this.panel1.Location = new Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(788, 152);
            this.panel1.TabIndex = 1;
            // 
            // lblVOl3
            // 
            this.lblVOl3.AutoSize = true;
            this.lblVOl3.Location = new Point(380, 131);
            this.lblVOl3.Name = "lblVOl3";
            this.lblVOl3.Size = new Size(0, 13);
            this.lblVOl3.TabIndex = 41;
            // 
            // lblVOl2
            // 
            this.lblVOl2.AutoSize = true;
            this.lblVOl2.Location = new Point(380, 104);
            this.lblVOl2.Name = "lblVOl2";
            this.lblVOl2.Size = new Size(0, 13);
            this.lblVOl2.TabIndex = 40;
            // 
            // lblConditionColsed
            // 
            this.lblConditionColsed.AutoSize = true;
            this.lblConditionColsed.Location = new Point(380, 75);
            this.lblConditionColsed.Name = "lblConditionColsed";
            this.lblConditionColsed.Size = new Size(0, 13);
            this.lblConditionColsed.TabIndex = 39;
            // 
            // btnFields
            // 
            this.btnFields.BackColor = SystemColors.ButtonFace;
            this.btnFields.Location = new Point(646, 102);
            this.btnFields.Name = "btnFields";
            this.btnFields.Size = new Size(57, 23);
            this.btnFields.TabIndex = 38;
            this.btnFields.Text = "Fields";
            this.btnFields.UseVisualStyleBackColor = false;
            this.btnFields.Click += new EventHandler(this.btnFields_Click);
            // 
            // lblValue
            // 
            this.lblValue.AutoSize = true;
            this.lblValue.Location = new Point(240, 18);
            this.lblValue.Name = "lblValue";
            this.lblValue.Size = new Size(34, 13);
            this.lblValue.TabIndex = 35;
            this.lblValue.Text = "Value";
            // 
            // lblQty
            // 
            this.lblQty.AutoSize = true;
            this.lblQty.Location = new Point(31, 16);
            this.lblQty.Name = "lblQty";
            this.lblQty.Size = new Size(23, 13);
            this.lblQty.TabIndex = 34;
            this.lblQty.Text = "LTV";
            // 
            // btnLoadSelection
            // 
            this.btnLoadSelection.Location = new Point(505, 102);
            this.btnLoadSelection.Name = "btnLoadSelection";
            this.btnLoadSelection.Size = new Size(63, 23);
            this.btnLoadSelection.TabIndex = 33;
            this.btnLoadSelection.Text = "Load";
            this.btnLoadSelection.UseVisualStyleBackColor = true;
            this.btnLoadSelection.Click += new EventHandler(this.btnLoadSelection_Click);
            // 
            // btngensel
            // 
            this.btngensel.Location = new Point(434, 102);
            this.btngensel.Name = "btngensel";
            this.btngensel.Size = new Size(65, 23);
            this.btngensel.TabIndex = 17;
            this.btngensel.Text = "Group";
            this.btngensel.UseVisualStyleBackColor = true;
            this.btngensel.Click += new EventHandler(this.btngensel_Click);
            // 
            // btnSaveSelection
            // 
            this.btnSaveSelection.Location = new Point(621, 74);
            this.btnSaveSelection.Name = "btnSaveSelection";
            this.btnSaveSelection.Size = new Size(98, 23);
            this.btnSaveSelection.TabIndex = 32;
            this.btnSaveSelection.Text = "Save Selection";
            this.btnSaveSelection.UseVisualStyleBackColor = true;
            this.btnSaveSelection.Click += new EventHandler(this.btnSaveSelection_Click);
            // 
            // btnClear
            // 
            this.btnClear.BackColor = SystemColors.ButtonFace;
            this.btnClear.Location = new Point(583, 102);
            this.btnClear.Name = "btnClear";
            this.btnClear.Size = new Size(57, 23);
            this.btnClear.TabIndex = 7;
            this.btnClear.Text = "Clear";
            this.btnClear.UseVisualStyleBackColor = false;
            this.btnClear.Click += new EventHandler(this.BtnClear_Click);
            // 
            // chkStart
            // 
            this.chkStart.AutoSize = true;
            this.chkStart.Location = new Point(434, 131);
            this.chkStart.Name = "chkStart";
            this.chkStart.Size = new Size(95, 17);
            this.chkStart.TabIndex = 15;
            this.chkStart.Text = "Start Tracking";
            this.chkStart.UseVisualStyleBackColor = true;
            this.chkStart.Click += new EventHandler(this.chkStart_Click);
            // 
            // txtSaveCondition
            // 
            this.txtSaveCondition.Location = new Point(499, 74);
            this.txtSaveCondition.Name = "txtSaveCondition";
            this.txtSaveCondition.Size = new Size(116, 20);
            this.txtSaveCondition.TabIndex = 29;
            // 
            // lblSaveAs
            // 
            this.lblSaveAs.AutoSize = true;
            this.lblSaveAs.Location = new Point(426, 77);
            this.lblSaveAs.Name = "lblSaveAs";
            this.lblSaveAs.Size = new Size(68, 13);
            this.lblSaveAs.TabIndex = 28;
            this.lblSaveAs.Text = "Save As";
            // 
            // btnExpr2
            // 
            this.btnExpr2.Location = new Point(326, 127);
            this.btnExpr2.Name = "btnExpr2";
            this.btnExpr2.Size = new Size(54, 21);
            this.btnExpr2.TabIndex = 26;
            this.btnExpr2.Text = "Validate";
            this.btnExpr2.UseVisualStyleBackColor = true;
            this.btnExpr2.Click += new EventHandler(this.btnValidateExp2_Click);
            // 
            // txtExpr2
            // 
            this.txtExpr2.Location = new Point(103, 127);
            this.txtExpr2.Multiline = true;
            this.txtExpr2.Name = "txtExpr2";
            this.txtExpr2.Size = new Size(217, 20);
            this.txtExpr2.TabIndex = 25;
            this.txtExpr2.KeyPress += new KeyPressEventHandler(this.txtExpr2_KeyPress);
            // 
            // chkExpr2
            // 
            this.chkExpr2.AutoSize = true;
            this.chkExpr2.Location = new Point(14, 129);
            this.chkExpr2.Name = "chkExpr2";
            this.chkExpr2.Size = new Size(86, 17);
            this.chkExpr2.TabIndex = 24;
            this.chkExpr2.Text = "Expression 2";
            this.chkExpr2.UseVisualStyleBackColor = true;
            // 
            // btnExpr1
            // 
            this.btnExpr1.Location = new Point(326, 100);
            this.btnExpr1.Name = "btnExpr1";
            this.btnExpr1.Size = new Size(54, 21);
            this.btnExpr1.TabIndex = 23;
            this.btnExpr1.Text = "Validate";
            this.btnExpr1.UseVisualStyleBackColor = true;
            this.btnExpr1.Click += new EventHandler(this.btnValidateExp1_Click);
            // 
            // txtExpr1
            // 
            this.txtExpr1.Location = new Point(103, 100);
            this.txtExpr1.Multiline = true;
            this.txtExpr1.Name = "txtExpr1";
            this.txtExpr1.Size = new Size(217, 20);
            this.txtExpr1.TabIndex = 22;
            this.txtExpr1.KeyPress += new KeyPressEventHandler(this.txtExpr1_KeyPress);
            // 
            // chkExpr1
            // 
            this.chkExpr1.AutoSize = true;
            this.chkExpr1.Location = new Point(14, 102);
            this.chkExpr1.Name = "chkExpr1";
            this.chkExpr1.Size = new Size(86, 17);
            this.chkExpr1.TabIndex = 21;
            this.chkExpr1.Text = "Expression 1";
            this.chkExpr1.UseVisualStyleBackColor = true;
            // 
            // btnValidate
            // 
            this.btnValidate.Location = new Point(326, 71);
            this.btnValidate.Name = "btnValidate";
            this.btnValidate.Size = new Size(54, 21);
            this.btnValidate.TabIndex = 20;
            this.btnValidate.Text = "Validate";
            this.btnValidate.UseVisualStyleBackColor = true;
            this.btnValidate.Click += new EventHandler(this.btnValidateCondition_Click);
            // 
            // txtCondition
            // 
            this.txtCondition.Location = new Point(103, 71);
            this.txtCondition.Multiline = true;
            this.txtCondition.Name = "txtCondition";
            this.txtCondition.Size = new Size(217, 20);
            this.txtCondition.TabIndex = 19;
            this.txtCondition.KeyPress += new KeyPressEventHandler(this.txtCondition_KeyPress);
            // 
            // chkConditions
            // 
            this.chkConditions.AutoSize = true;
            this.chkConditions.Location = new Point(14, 73);
            this.chkConditions.Name = "chkConditions";
            this.chkConditions.Size = new Size(76, 17);
            this.chkConditions.TabIndex = 18;
            this.chkConditions.Text = "Condition";
            this.chkConditions.UseVisualStyleBackColor = true;
            // 
            // chkPclose
            // 
            this.chkPclose.AutoSize = true;
            this.chkPclose.Location = new Point(376, 17);
            this.chkPclose.Name = "chkPclose";
            this.chkPclose.Size = new Size(100, 17);
            this.chkPclose.TabIndex = 17;
            this.chkPclose.Text = "PClose From";
            this.chkPclose.UseVisualStyleBackColor = true;
            // 
            // lblTo
            // 
            this.lblTo.AutoSize = true;
            this.lblTo.Location = new Point(552, 18);
            this.lblTo.Name = "lblTo";
            this.lblTo.Size = new Size(23, 13);
            this.lblTo.TabIndex = 3;
            this.lblTo.Text = "To";
            // 
            // grpExchanges
            // 
            this.grpExchanges.Controls.Add(this.CheckBoxBse);
            this.grpExchanges.Controls.Add(this.CheckBoxNseCash);
            this.grpExchanges.Controls.Add(this.CheckBoxDerive);
            this.grpExchanges.Location = new Point(7, 35);
            this.grpExchanges.Name = "grpExchanges";
            this.grpExchanges.Size = new Size(643, 32);
            this.grpExchanges.TabIndex = 16;
            this.grpExchanges.TabStop = false;
            this.grpExchanges.Visible = false;
            // 
            // CheckBoxBse
            // 
            this.CheckBoxBse.AutoSize = true;
            this.CheckBoxBse.Checked = true;
            this.CheckBoxBse.CheckState = CheckState.Checked;
            this.CheckBoxBse.Location = new Point(164, 11);
            this.CheckBoxBse.Name = "CheckBoxBse";
            this.CheckBoxBse.Size = new Size(71, 17);
            this.CheckBoxBse.TabIndex = 4;
            this.CheckBoxBse.Text = "BSE";
            this.CheckBoxBse.UseVisualStyleBackColor = true;
            // 
            // CheckBoxNseCash
            // 
            this.CheckBoxNseCash.AutoSize = true;
            this.CheckBoxNseCash.Checked = true;
            this.CheckBoxNseCash.CheckState = CheckState.Checked;
            this.CheckBoxNseCash.Location = new Point(8, 10);
            this.CheckBoxNseCash.Name = "CheckBoxNseCash";
            this.CheckBoxNseCash.Size = new Size(72, 17);
            this.CheckBoxNseCash.TabIndex = 2;
            this.CheckBoxNseCash.Text = "NSE Cash";
            this.CheckBoxNseCash.UseVisualStyleBackColor = true;
            // 
            // CheckBoxDerive
            // 
            this.CheckBoxDerive.AutoSize = true;
            this.CheckBoxDerive.Checked = true;
            this.CheckBoxDerive.CheckState = CheckState.Checked;
            this.CheckBoxDerive.Location = new Point(85, 11);
            this.CheckBoxDerive.Name = "CheckBoxDerive";
            this.CheckBoxDerive.Size = new Size(73, 17);
            this.CheckBoxDerive.TabIndex = 3;
            this.CheckBoxDerive.Text = "Derivative";
            this.CheckBoxDerive.UseVisualStyleBackColor = true;
            // 
            // txtPCloseTo
            // 
            this.txtPCloseTo.Location = new Point(579, 15);
            this.txtPCloseTo.Name = "txtPCloseTo";
            this.txtPCloseTo.Size = new Size(69, 20);
            this.txtPCloseTo.TabIndex = 8;
            this.txtPCloseTo.Text = "0";
            this.txtPCloseTo.KeyPress += new KeyPressEventHandler(this.NumericTextBox_KeyPress);
            // 
            // txtPCloseFrom
            // 
            this.txtPCloseFrom.Location = new Point(477, 15);
            this.txtPCloseFrom.Name = "txtPCloseFrom";
            this.txtPCloseFrom.Size = new Size(69, 20);
            this.txtPCloseFrom.TabIndex = 7;
            this.txtPCloseFrom.Text = "0.00";
            this.txtPCloseFrom.KeyPress += new KeyPressEventHandler(this.NumericTextBox_KeyPress);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(316, 19);
            this.label1.Name = "label1";
            this.label1.Size = new Size(31, 13);
            this.label1.TabIndex = 9;
            this.label1.Text = "Lacs";
            // 
            // grpAndOr
            // 
            this.grpAndOr.Controls.Add(this.RadioButtonOr);
            this.grpAndOr.Controls.Add(this.RadioButtonAnd);
            this.grpAndOr.Location = new Point(119, 6);
            this.grpAndOr.Name = "grpAndOr";
            this.grpAndOr.Size = new Size(100, 27);
            this.grpAndOr.TabIndex = 8;
            this.grpAndOr.TabStop = false;
            // 
            // RadioButtonOr
            // 
            this.RadioButtonOr.AutoSize = true;
            this.RadioButtonOr.Checked = true;
            this.RadioButtonOr.Location = new Point(58, 7);
            this.RadioButtonOr.Name = "RadioButtonOr";
            this.RadioButtonOr.Size = new Size(36, 17);
            this.RadioButtonOr.TabIndex = 4;
            this.RadioButtonOr.TabStop = true;
            this.RadioButtonOr.Text = "Or";
            this.RadioButtonOr.UseVisualStyleBackColor = true;
            // 
            // RadioButtonAnd
            // 
            this.RadioButtonAnd.AutoSize = true;
            this.RadioButtonAnd.Location = new Point(10, 7);
            this.RadioButtonAnd.Name = "RadioButtonAnd";
            this.RadioButtonAnd.Size = new Size(44, 17);
            this.RadioButtonAnd.TabIndex = 3;
            this.RadioButtonAnd.Text = "And";
            this.RadioButtonAnd.UseVisualStyleBackColor = true;
            // 
            // AdvEditValue
            // 
            this.AdvEditValue.Location = new Point(278, 15);
            this.AdvEditValue.Name = "AdvEditValue";
            this.AdvEditValue.Size = new Size(37, 20);
            this.AdvEditValue.TabIndex = 6;
            this.AdvEditValue.Text = "0";
            this.AdvEditValue.TextAlign = HorizontalAlignment.Right;
            this.AdvEditValue.KeyPress += new KeyPressEventHandler(this.NumericTextBox_KeyPress);
            // 
            // AdvEditQty
            // 
            this.AdvEditQty.Location = new Point(59, 13);
            this.AdvEditQty.Name = "AdvEditQty";
            this.AdvEditQty.Size = new Size(53, 20);
            this.AdvEditQty.TabIndex = 1;
            this.AdvEditQty.Text = "0";
            this.AdvEditQty.TextAlign = HorizontalAlignment.Right;
            this.AdvEditQty.KeyPress += new KeyPressEventHandler(this.NumericTextBox_KeyPress);
            // 
            // colName
            // 
            nameStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            this.colName.DefaultCellStyle = nameStyle;
            this.colName.HeaderText = "Name";
            this.colName.Name = "colName";
            // 
            // colCode
            // 
            codeStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            this.colCode.DefaultCellStyle = codeStyle;
            this.colCode.HeaderText = "Code";
            this.colCode.Name = "colCode";
            // 
            // colLtt
            // 
            lttStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            this.colLtt.DefaultCellStyle = lttStyle;
            this.colLtt.HeaderText = "LTT";
            this.colLtt.Name = "colLtt";
            // 
            // colLtp
            // 
            ltpStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            this.colLtp.DefaultCellStyle = ltpStyle;
            this.colLtp.HeaderText = "LTP";
            this.colLtp.Name = "colLtp";
            // 
            // colLtq
            // 
            ltqStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            ltqStyle.Format = "0.00";
            this.colLtq.DefaultCellStyle = ltqStyle;
            this.colLtq.HeaderText = "LTQ";
            this.colLtq.Name = "colLtq";
            // 
            // colChange
            // 
            changeStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            changeStyle.Format = "0.00";
            this.colChange.DefaultCellStyle = changeStyle;
            this.colChange.HeaderText = "%Chg";
            this.colChange.Name = "colChange";
            // 
            // colLtv
            // 
            ltvStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            this.colLtv.DefaultCellStyle = ltvStyle;
            this.colLtv.HeaderText = "LTV";
            this.colLtv.Name = "colLtv";
            // 
            // colAtv
            // 
            atvStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            atvStyle.Format = "0.00";
            this.colAtv.DefaultCellStyle = atvStyle;
            this.colAtv.HeaderText = "ATV";
            this.colAtv.Name = "colAtv";
            // 
            // OpenFileDialog1
            // 
            this.OpenFileDialog1.FileName = "openFileDialog1";
            // 
            // Condition_Tracker
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(788, 488);
            this.Controls.Add(this.panelMain);
            this.DoubleBuffered = true;
            this.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.KeyPreview = true;
            this.MinimumSize = new Size(680, 515);
            this.Name = "Condition_Tracker";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "Condition Tracker";
            this.FormClosed += new FormClosedEventHandler(this.Condition_Tracker_FormClosed);
            this.Load += new EventHandler(this.ConditionTracker_Load);
            this.panelMain.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ASGTickQuery)).EndInit();
            this.panelToggle.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.grpExchanges.ResumeLayout(false);
            this.grpExchanges.PerformLayout();
            this.grpAndOr.ResumeLayout(false);
            this.grpAndOr.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        #region Grid Utilities

        /// <summary>
        /// Sets a row count, clears the rows, assigns values to row 0 and passes a width string to
        /// SetColumnWidth; any exception on the way goes to ErrorLogger instead of propagating.
        /// </summary>
        void ResetGrid()
        {
            try
            {
                ASGTickQuery.RowCount = 2;
                ASGTickQuery.Rows.Clear();

                ASGTickQuery[0, 0].Value = "";
                ASGTickQuery[1, 0].Value = 0;
                ASGTickQuery[2, 0].Value = "";
                ASGTickQuery[3, 0].Value = "";
                ASGTickQuery[4, 0].Value = 0.00;
                ASGTickQuery[5, 0].Value = 0.00;
                ASGTickQuery[6, 0].Value = 0;
                ASGTickQuery[7, 0].Value = "0.00";
                ASGTickQuery[8, 0].Value = "";
                ASGTickQuery[9, 0].Value = "";
                string Str1 = ",57,80,80,80,80,80,80,80,80,80";
                SetColumnWidth(Str1);
            }
            catch (Exception ex)
            {
                ErrorLogger.LogError(ex);
            }
        }

        /// <summary>
        /// DockPanel stores this string to rebuild the layout, for example
        /// "CalmeTra.Condition_Tracker,Condition Tracker - X" after group X is chosen, since
        /// ShowAlertData changes Text.
        /// </summary>
        protected override string GetPersistString()
        {
            return this.GetType().ToString() + "," + this.Text;
        }

        /// <summary>
        /// Expects exactly ten '|'-separated integers, one per column; an empty string or any other
        /// count leaves widths unchanged. A width of 5 or less hides the column, so
        /// "3|57|80|80|80|80|80|80|80|80" hides the first column and sizes the rest.
        /// </summary>
        public void SetColumnWidth(string Str1)
        {
            try
            {
                List<string> ValueList = new List<string>();
                if (Str1 == "") return;
                string[] Values = Str1.Split(new Char[] { '|' });
                ValueList.AddRange(Values);

                if (ValueList.Count != 10) return;
                for (int count = 0; count < this.ASGTickQuery.ColumnCount; count++)
                {
                    // A part that is not an integer makes Convert.ToInt32 throw; the catch logs
                    // it, and columns already sized keep their new widths.
                    this.ASGTickQuery.Columns[count].Width = Convert.ToInt32(ValueList[count]);
                    if (this.ASGTickQuery.Columns[count].Width <= 5)
                    {
                        this.ASGTickQuery.Columns[count].Visible = false;
                    }
                }
                ValueList.Clear();
            }
            catch (Exception ex)
            {
                ErrorLogger.LogError(ex);
            }
        }

        /// <summary>
        /// Column order fixes the indexes used elsewhere: NewTick fills the row by position from
        /// its Data array, and ASGTickQuery_SortCompare picks numeric or date comparison by index.
        /// Any exception while adding is swallowed.
        /// </summary>
        public void dttblini()
        {
            try
            {
                DataGridViewTextBoxColumn col1 = new DataGridViewTextBoxColumn();
                col1.HeaderText = "Name";

                DataGridViewTextBoxColumn col2 = new DataGridViewTextBoxColumn();
                col2.HeaderText = "Code";

                DataGridViewTextBoxColumn col3 = new DataGridViewTextBoxColumn();
                col3.HeaderText = "LTT";

                DataGridViewTextBoxColumn col4 = new DataGridViewTextBoxColumn();
                col4.HeaderText = "LTP";

                DataGridViewTextBoxColumn col5 = new DataGridViewTextBoxColumn();
                col5.HeaderText = "LTQ";

                DataGridViewTextBoxColumn col6 = new DataGridViewTextBoxColumn();
                col6.HeaderText = "%Chg";

                DataGridViewTextBoxColumn col7 = new DataGridViewTextBoxColumn();
                col7.HeaderText = "LTV";

                DataGridViewTextBoxColumn col8 = new DataGridViewTextBoxColumn();
                col8.HeaderText = "ATV";

                DataGridViewTextBoxColumn col9 = new DataGridViewTextBoxColumn();
                col9.HeaderText = "Exp1";

                DataGridViewTextBoxColumn col10 = new DataGridViewTextBoxColumn();
                col10.HeaderText = "Exp2";

                this.ASGTickQuery.Columns.AddRange(new DataGridViewColumn[] { col1, col2, col3, col4, col5, col6, col7, col8, col9, col10 });
            }
            catch
            {

            }
        }

        #endregion

        #region Comparator Functions

        /// <summary>
        /// When either cell is empty the handler returns without setting Handled, so the grid's
        /// default text comparison applies. Columns 1 and 4 to 9 compare as numbers, so "9" sorts
        /// before "10"; column 2 compares as a dd/MM/yyyy HH:mm:ss time; columns 0 and 3 keep the
        /// default text order.
        /// </summary>
        private void ASGTickQuery_SortCompare(object sender, DataGridViewSortCompareEventArgs e)
        {
            if (e.CellValue1.ToString() == "" || e.CellValue2.ToString() == "") return;

            if (e.Column.Index == 1 || e.Column.Index >= 4 && e.Column.Index <= 9)
            {
                if (double.Parse(e.CellValue1.ToString()) > double.Parse(e.CellValue2.ToString()))
                {
                    e.SortResult = 1;
                }
                else if (double.Parse(e.CellValue1.ToString()) < double.Parse(e.CellValue2.ToString()))
                {
                    e.SortResult = -1;
                }
                else
                {
                    e.SortResult = 0;
                }

                // Handled must be set or the grid ignores SortResult and uses its own comparison.
                e.Handled = true;
            }

            if (e.Column.Index == 2)
            {
                if (DateTime.ParseExact(e.CellValue1.ToString(), "dd/MM/yyyy HH:mm:ss", CultureInfo.CurrentCulture) > DateTime.ParseExact(e.CellValue2.ToString(), "dd/MM/yyyy HH:mm:ss", CultureInfo.CurrentCulture))
                {
                    e.SortResult = 1;
                }
                else if (DateTime.ParseExact(e.CellValue1.ToString(), "dd/MM/yyyy HH:mm:ss", CultureInfo.CurrentCulture) < DateTime.ParseExact(e.CellValue2.ToString(), "dd/MM/yyyy HH:mm:ss", CultureInfo.CurrentCulture))
                {
                    e.SortResult = -1;
                }
                else
                {
                    e.SortResult = 0;
                }

                e.Handled = true;
            }
        }

        #endregion

        #region -- Reset Exploder --
        /// <summary>
        /// Removes every row; the group, the filters and the duplicate-tick state are kept.
        /// </summary>
        private void BtnClear_Click(object sender, EventArgs e)
        {
            ASGTickQuery.Rows.Clear();
        }
        #endregion
        /// <summary>
        /// Handles one broadcast record. After the lookups and group check it filters by
        /// thresholds, previous close and condition, builds ten cell strings and inserts them at
        /// row 0. Any exception, such as bad number text in a box or an error thrown from Evaluate,
        /// is logged and the tick is dropped.
        /// </summary>
        public void NewTick(IBcastCompleteRec Rec)
        {
            try
            {
                if (Rec.ZJunk3 != 65) return;
                // Stored in fields instead of locals because GetOperand, reached through Evaluate
                // below, reads the current scrip through indxsc and tday.
                indxsc = ErrorLogger.GetExchangeIndex(Rec.ExchChar, Rec.ScripCode);
                tday = sc[indxsc].FindScripIndex(Rec.ScripCode);
                if (tday < 0) return;

                // exchScrcodes holds scrip indexes, not codes, so the lookup uses tday; while no
                // group has been chosen the list is empty and every record stops here.
                if (!exchScrcodes.Contains(new Tuple<char, int>(Rec.ExchChar, tday))) return;

                // Both flags stay 0 when their expression box is unticked, so the Exp1 and Exp2
                // columns then show "0".
                int a = 0, b = 0;

                if (chkStart.Checked == true)
                {
                    // Skips a tick identical in exchange, scrip code and BuyCount to the last one
                    // that reached the bottom of this method; ticks rejected by a filter do not
                    // update that state.
                    if (exch == sc[indxsc].ExchangeChar && scode == sc[indxsc].ScripRecords[tday].ScripCode && lastTradeTime == sc[indxsc].ScripRecords[tday].BuyCount) return;
                    int qty;
                    float ltp = sc[indxsc].ScripRecords[tday].PriceChange;

                    // Exchange 'B' takes BuyTotal as quantity. Elsewhere BuyTotal is used when
                    // BidOffer.TradeCount is 1, otherwise Counter minus OpenInterest, e.g. Counter
                    // 5000 and OpenInterest 4200 give 800.
                    if (sc[indxsc].ExchangeChar == 'B')
                    {
                        qty = (int)sc[indxsc].ScripRecords[tday].BuyTotal;
                    }
                    else
                    {
                        qty = sc[indxsc].ScripRecords[tday].BidOffer.TradeCount == 1 ? (int)sc[indxsc].ScripRecords[tday].BuyTotal : sc[indxsc].ScripRecords[tday].BidOffer.Counter - sc[indxsc].ScripRecords[tday].OpenInterest;
                    }

                    // With ltp 250.5 and qty 800 the product is 200400, divided by 100000 gives
                    // 2.004, truncated to 2; a product beyond the int range makes Convert.ToInt32
                    // throw and the tick is dropped.
                    long Value = Convert.ToInt32(Math.Truncate((double)(ltp * qty / 100000f)));
                    MathParser Parser = new MathParser();

                    // In And mode a quantity below AdvEditQty ends the tick at once; the And
                    // branch below repeats this quantity test together with the value test.
                    if (!RadioButtonOr.Checked && !((qty >= Convert.ToInt32(AdvEditQty.Text)))) return;

                    // Or needs either threshold and And needs both; with qty 800, AdvEditQty 1000,
                    // Value 2 and AdvEditValue 1 the tick passes under Or and fails under And.
                    if (RadioButtonOr.Checked == true)
                    {
                        if (!(qty >= Convert.ToInt32(AdvEditQty.Text) || Value >= Convert.ToInt32(AdvEditValue.Text)))
                        {
                            return;
                        }
                    }
                    else if (RadioButtonAnd.Checked == true)
                    {
                        if (!(qty >= Convert.ToInt32(AdvEditQty.Text) && Value >= Convert.ToInt32(AdvEditValue.Text)))
                        {
                            return;
                        }
                    }

                    // The previous close must lie strictly between the two boxes; empty boxes are
                    // refilled with "0.00" and "0" first, and with those two values no price can
                    // pass.
                    if (chkPclose.Checked == true)
                    {
                        float pc = sc[indxsc].ScripRecords[tday].LastPrice;
                        if (string.IsNullOrEmpty(txtPCloseFrom.Text)) txtPCloseFrom.Text = "0.00";
                        if (string.IsNullOrEmpty(txtPCloseTo.Text)) txtPCloseTo.Text = "0";
                        if (!(Convert.ToSingle(txtPCloseFrom.Text) < Convert.ToSingle(pc) && Convert.ToSingle(pc) < Convert.ToSingle(txtPCloseTo.Text))) return;
                    }

                    // The text is upper-cased before parsing so identifiers match the upper-case
                    // names in GetOperand; a result whose StrValue is "0" rejects the tick.
                    if (chkConditions.Checked == true)
                    {
                        if (string.IsNullOrEmpty(txtCondition.Text.ToUpper())) return;
                        XReg = RpnParser.Parser.ParseExpression(Parser, txtCondition.Text.ToUpper());

                        var ret2 = Evaluate(XReg);
                        if (ret2.StrValue == "0") return;
                    }

                    // Expression 1 only sets the Exp1 flag, but empty text while its box is ticked
                    // still ends the tick without a row.
                    if (chkExpr1.Checked == true)
                    {
                        if (string.IsNullOrEmpty(txtExpr1.Text.ToUpper())) return;
                        XReg = RpnParser.Parser.ParseExpression(Parser, txtExpr1.Text.ToUpper());

                        var ret2 = Evaluate(XReg);
                        if (ret2.StrValue != "0") a = 1; else a = 0;
                    }

                    // Same rule as Expression 1, giving the Exp2 flag b.
                    if (chkExpr2.Checked == true)
                    {
                        if (string.IsNullOrEmpty(txtExpr2.Text.ToUpper())) return;
                        XReg = RpnParser.Parser.ParseExpression(Parser, txtExpr2.Text.ToUpper());

                        var ret2 = Evaluate(XReg);
                        if (ret2.StrValue != "0") b = 1; else b = 0;
                    }

                    string c1, c2, c3, c4, cc3, c5, c7, c8, c9, c10;

                    c1 = sc[indxsc].ExchangeChar.ToString();
                    c2 = sc[indxsc].ScripRecords[tday].ScripCode.ToString();
                    // BuyCount is taken as seconds after 1980-01-01 and printed in the format
                    // ASGTickQuery_SortCompare parses for column 2.
                    c3 = Timer.AddSeconds(sc[indxsc].ScripRecords[tday].BuyCount).ToString("dd/MM/yyyy HH:mm:ss");

                    // Takes the first Series characters of ExpiryText; a count larger than the
                    // array makes the string constructor throw.
                    cc3 = new string(sc[indxsc].ScripRecords[tday].ExpiryText, 0, (int)sc[indxsc].ScripRecords[tday].Series);

                    c4 = Convert.ToDouble(sc[indxsc].ScripRecords[tday].Turnover).ToString("0.00");
                    c5 = Convert.ToDouble(ltp).ToString("0.00");
                    c7 = qty.ToString();
                    // Unlike Value this is computed in double and not truncated, so 250.5 * 800 /
                    // 100000 shows as "2.00".
                    c8 = Convert.ToDouble(ltp * qty / 100000d).ToString("0.00");
                    c9 = a.ToString();
                    c10 = b.ToString();
                    // Cells are placed by position in dttblini's column order, so column 4
                    // receives c5 and column 5 receives c4.
                    string[] Data = { c1, c2, c3, cc3, c5, c4, c7, c8, c9, c10 };

                    // Setting RowCount lower removes rows from the end; since new rows go in at
                    // index 0, the oldest are dropped, cutting 15000 rows back to 10000.
                    if (this.ASGTickQuery.Rows.Count >= 15000)
                    {
                        this.ASGTickQuery.RowCount = 10000;
                    }

                    // Only the insert itself is marshalled to the grid's thread through Invoke;
                    // the colour and alignment lines after it run on whichever thread called
                    // NewTick.
                    ASGTickQuery.Invoke(new Action(() => ASGTickQuery.Rows.Insert(0, Data)));
                    // Colours column 4 from the number in column 5: above 0.01 gives green, below
                    // -0.01 red, anything between white, so "0.50" is green and "0.00" white.
                    float val = Convert.ToSingle(ASGTickQuery[5, 0].Value);
                    if (val > 0.01)
                    {
                        ASGTickQuery[4, 0].Style.ForeColor = Color.LimeGreen;
                    }
                    else if (val < -0.01)
                    {
                        ASGTickQuery[4, 0].Style.ForeColor = Color.Red;
                    }
                    else
                        ASGTickQuery[4, 0].Style.ForeColor = Color.White;

                    // Column alignments are set again on every inserted row; columns 0 and 3 keep
                    // their default alignment.
                    ASGTickQuery.Columns[1].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                    ASGTickQuery.Columns[2].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                    ASGTickQuery.Columns[4].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                    ASGTickQuery.Columns[5].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                    ASGTickQuery.Columns[6].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                    ASGTickQuery.Columns[7].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                    ASGTickQuery.Columns[8].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                    ASGTickQuery.Columns[9].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                }

                // Recorded even when chkStart is unticked, so the duplicate check at the top
                // already holds when tracking starts.
                exch = sc[indxsc].ExchangeChar;

                scode = sc[indxsc].ScripRecords[tday].ScripCode;
                lastTradeTime = sc[indxsc].ScripRecords[tday].BuyCount;
            }
            catch (Exception ex)
            {
                ErrorLogger.LogError(ex);
            }
        }

        #region -- Form Load --

        /// <summary>
        /// With SeriesCount 2, a third tracker makes ConditionTrackers.Count 3, which is greater
        /// than 2, so the window closes. BeginInvoke defers Close until Load has returned.
        /// </summary>
        private void ConditionTracker_Load(object sender, EventArgs e)
        {
            if ((BDCast.SeriesCount == 0) || (BDCast.ConditionTrackers.Count > BDCast.SeriesCount))
            {
                Sub.Mode = 4;
                BeginInvoke(new MethodInvoker(Close));
                return;
            }
            else
            {
                // Resets the last-tick identity so the first tick is compared against a blank
                // exchange char, code 0 and BuyCount 0.
                Update = false;
                collapse = true;
                exch = ' ';
                scode = 0;
                lastTradeTime = 0;
            }
        }
        #endregion

        /// <summary>
        /// Removing this instance keeps the list count checked in ConditionTracker_Load equal to
        /// the open trackers; with SeriesCount 0 the Subscription window is shown in the same dock
        /// panel.
        /// </summary>
        private void Condition_Tracker_FormClosed(object sender, FormClosedEventArgs e)
        {
            BDCast.ConditionTrackers.Remove(this);
            if (BDCast.SeriesCount == 0)
            {
                if (Sub.Visible)
                {
                    Sub.Focus();
                }
                Sub.Show(DockPanel);
            }
        }

        #region -- Process Cmd Key--
        /// <summary>
        /// Escape closes the window; returning false tells the form the key was not handled, so
        /// every key, Escape included, still goes through normal processing.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == (Keys.Escape))
            {
                Close();
            }
            return false;
        }
        #endregion

        #region -- Evaluate Condition -- 
        /// <summary>
        /// Runs an RPN list on an operand stack. Each element produces `current`, which is pushed
        /// at the bottom of the loop, so a well-formed list leaves exactly one result. For "LTP
        /// &gt; 100" the list LTP, 100, &gt; pushes the price and 100, then pops both and pushes
        /// 1.0 or 0.0.
        /// </summary>
        private RpnOperand Evaluate(List<RpnParser.RpnElement> regpnList)
        {
            Stack<RpnOperand> operand = new Stack<RpnOperand>();
            RpnOperand current = null;

            for (int i = 0; i < regpnList.Count; i++)
            {
                RpnParser.RpnElement current_element = regpnList[i];

                switch (current_element.ElementType)
                {
                    case RpnParser.ElementType.Literal:
                    case RpnParser.ElementType.Constant:
                        // Literals and constants are wrapped directly; named identifiers go to
                        // GetOperand for a live field or a letter variable.
                        current = new RpnOperand((RpnParser.RpnToken)current_element);
                        break;

                    case RpnParser.ElementType.Identifier:
                        current = GetOperand((RpnParser.RpnToken)current_element);
                        break;

                    case RpnParser.ElementType.Operator:
                        RpnParser.RpnOperator Op = (RpnParser.RpnOperator)current_element;
                        RpnOperand OpRight = null;
                        RpnOperand OpLeft = null;
                        // A monadic operator such as unary minus pops one value and uses 0.0 as
                        // the left side, so "-5" becomes 0 - 5.
                        if (Op.IsMonadic && operand.Count >= 1)
                        {
                            OpLeft = new RpnOperand(0.0);
                            OpRight = operand.Pop();
                        }
                        else if (operand.Count >= 2)
                        {
                            OpRight = operand.Pop();
                            OpLeft = operand.Pop();
                        }
                        // ReportError always throws, so a missing operand ends evaluation here and
                        // nothing is pushed.
                        if (OpLeft == null)
                            ReportError("Missing operand for operator", current_element.StrValue);
                        else
                            current = PerformOperation(Op, OpLeft, OpRight);
                        break;

                    case RpnParser.ElementType.CondTrue:
                    case RpnParser.ElementType.CondFalse:
                        RpnParser.RpnOperator CondOp = (RpnParser.RpnOperator)current_element;

                        // This count check runs for both jump kinds and throws before the Pop
                        // below can hit an empty stack.
                        if (operand.Count < 1) ReportError("Missing operand for operator", current_element.StrValue);
                        if (CondOp.OpType == RpnParser.OperatorType.CondTrue)
                        {
                            RpnOperand OpCondRight = operand.Pop();
                            // CondTrue pops its test value and jumps only when it is 0.0;
                            // CondFalse always jumps. Setting i to CondGoto - 1 means the loop's
                            // i++ lands on CondGoto itself.
                            if (OpCondRight.NumValue == 0.0)
                                i = CondOp.CondGoto - 1;
                        }
                        else
                            i = CondOp.CondGoto - 1;
                        // Jump elements produce no value, so continue skips the push at the bottom
                        // of the loop.
                        continue;

                    case RpnParser.ElementType.Function:
                        RpnParser.RpnFunction Func = (RpnParser.RpnFunction)current_element;

                        if (operand.Count >= Func.ArgCount)
                        {
                            RpnOperand[] FuncArgs = new RpnOperand[Func.ArgCount];
                            // Filled from the last slot down because the stack holds the last
                            // argument on top, which leaves FuncArgs[0] as the leftmost argument.
                            for (int FArg = Func.ArgCount - 1; FArg >= 0; FArg--)
                            {
                                FuncArgs[FArg] = operand.Pop();
                            }
                            current = PerformFunction(Func, FuncArgs);
                        }
                        else
                            ReportError("Missing Function Argument", current_element.StrValue);
                        break;

                    case RpnParser.ElementType.Assignment:
                        // Needs two operands: the variable on the left and the value on the right.
                        if (operand.Count > 1)
                        {
                            RpnOperand RightOp = operand.Pop();
                            RpnOperand LeftOp = operand.Pop();
                            current = PerformAssignOperation((RpnParser.RpnOperator)current_element, LeftOp, RightOp);
                        }
                        else
                            ReportError("Missing operand(s) for operator", current_element.StrValue);
                        break;
                }
                operand.Push(current);
            }

            // Leftover values on the stack, such as from "1 2" with no operator, make ReportError
            // throw.
            if (operand.Count != 1)
                ReportError("Extra operand(s) found in code block:", "");
            return operand.Pop();
        }

        #endregion


        #region Support Functions...
        /// <summary>
        /// Never returns; it builds a message such as Missing operand for operator "+" and throws
        /// it as an ApplicationException.
        /// </summary>
        private void ReportError(string errtype, string errtext)
        {
            string buff = string.Format("{0} \"{1}\"", errtype, errtext);
            throw new ApplicationException(buff);
        }

        /// <summary>
        /// Maps a name to a field of the scrip at sc[indxsc].ScripRecords[tday], converted to text
        /// before being wrapped. A qualified token is looked up as "Qualifier.Name", for example
        /// "SNAPQUOTE.BUYRATE", and matching is exact and case-sensitive, which is why NewTick
        /// upper-cases the text first.
        /// </summary>
        private RpnOperand GetOperand(RpnParser.RpnToken optoken)
        {
            string keyname = optoken.StrValue;
            if (optoken.IsQualified)
                keyname = optoken.Qualifier + '.' + keyname;

            RpnOperand OpObject = null;


            switch (keyname)
            {
                case "O":
                    {
                        var QtyInString = Convert.ToString(sc[indxsc].ScripRecords[tday].BidOffer.PitchValue);
                        OpObject = new RpnOperand(QtyInString);
                        break;
                    }
                case "LTP":
                    {
                        var QtyInString = Convert.ToString(sc[indxsc].ScripRecords[tday].PriceChange);
                        OpObject = new RpnOperand(QtyInString);
                        break;

                    }
                case "BUYQTY":
                    {
                        var QtyInString = Convert.ToString((int)sc[indxsc].ScripRecords[tday].BuyTotal);
                        OpObject = new RpnOperand(QtyInString);
                        break;

                    }
                case "SELLQTY":
                    {
                        var QtyInString = Convert.ToString(sc[indxsc].ScripRecords[tday].SellTotal);
                        OpObject = new RpnOperand(QtyInString);
                        break;

                    }
                case "ATV":
                    {
                        var QtyInString = Convert.ToString(sc[indxsc].ScripRecords[tday].BidOffer.Counter);
                        OpObject = new RpnOperand(QtyInString);
                        break;

                    }
                case "LTQ":
                    {
                        var QtyInString = Convert.ToString(sc[indxsc].ScripRecords[tday].OpenInterest);
                        OpObject = new RpnOperand(QtyInString);
                        break;

                    }

                case "LTT":
                    {
                        var QtyInString = Convert.ToString(sc[indxsc].ScripRecords[tday].BuyCount);
                        OpObject = new RpnOperand(QtyInString);
                        break;

                    }

                case "AVGPRICE":
                    {
                        var QtyInString = Convert.ToString(sc[indxsc].ScripRecords[tday].LowPrice);
                        OpObject = new RpnOperand(QtyInString);
                        break;

                    }

                case "PCLOSE":
                    {
                        var QtyInString = Convert.ToString(sc[indxsc].ScripRecords[tday].LastPrice);
                        OpObject = new RpnOperand(QtyInString);
                        break;
                    }

                case "HLOC.HIGH":
                    {
                        var QtyInString = Convert.ToString(sc[indxsc].ScripRecords[tday].BidOffer.RollValue);
                        OpObject = new RpnOperand(QtyInString);
                        break;
                    }

                case "HLOC.LOW":
                    {
                        var QtyInString = Convert.ToString(sc[indxsc].ScripRecords[tday].BidOffer.YawValue);
                        OpObject = new RpnOperand(QtyInString);
                        break;
                    }

                case "SNAPQUOTE.BUYRATE":
                    {
                        // The SNAPQUOTE.* names read fields of Depth[0], the first entry of the
                        // scrip's depth array.
                        var QtyInString = Convert.ToString(sc[indxsc].ScripRecords[tday].Depth[0].RawScalar);
                        OpObject = new RpnOperand(QtyInString);
                        break;
                    }

                case "SNAPQUOTE.SELLRATE":
                    {
                        var QtyInString = Convert.ToString(sc[indxsc].ScripRecords[tday].Depth[0].RawAngle);
                        OpObject = new RpnOperand(QtyInString);
                        break;
                    }

                case "SNAPQUOTE.BUYORDQTY":
                    {
                        var QtyInString = Convert.ToString(sc[indxsc].ScripRecords[tday].Depth[0].RawCounter);
                        OpObject = new RpnOperand(QtyInString);
                        break;
                    }

                case "SNAPQUOTE.SELLORDQTY":
                    {
                        var QtyInString = Convert.ToString(sc[indxsc].ScripRecords[tday].Depth[0].RawOffset);
                        OpObject = new RpnOperand(QtyInString);
                        break;
                    }

                case "SNAPQUOTE.BUYNOOFORD":
                    {
                        var QtyInString = Convert.ToString(sc[indxsc].ScripRecords[tday].Depth[0].RawShort);
                        OpObject = new RpnOperand(QtyInString);
                        break;
                    }

                case "SNAPQUOTE.SELLNOOFORD":
                    {
                        var QtyInString = Convert.ToString(sc[indxsc].ScripRecords[tday].Depth[0].RawFlags);
                        OpObject = new RpnOperand(QtyInString);
                        break;
                    }

                case "OPENINTEREST":
                    {
                        var QtyInString = Convert.ToString(sc[indxsc].ScripRecords[tday].OpenPrice);
                        OpObject = new RpnOperand(QtyInString);
                        break;
                    }

                case "YHIGH":
                    {
                        var QtyInString = Convert.ToString(sc[indxsc].ScripRecords[tday].Rho);
                        OpObject = new RpnOperand(QtyInString);
                        break;
                    }

                case "YLOW":
                    {
                        var QtyInString = Convert.ToString(sc[indxsc].ScripRecords[tday].Theta);
                        OpObject = new RpnOperand(QtyInString);
                        break;
                    }


                case "CASHDELVOL":
                    {
                        // Sums three MarketSummary ports of the whole exchange at sc[indxsc]
                        // instead of a field of the single scrip.
                        var QtyInString = Convert.ToString(sc[indxsc].MarketSummary.Port1 + sc[indxsc].MarketSummary.Port2 + sc[indxsc].MarketSummary.Port3);
                        OpObject = new RpnOperand(QtyInString);
                        break;
                    }


                case "CASHAVGDELPERC":
                    {
                        var QtyInString = Convert.ToString(sc[indxsc].ScripRecords[tday].nZTick);
                        OpObject = new RpnOperand(QtyInString);
                        break;
                    }


                default:
                    {
                        // A one-letter name that is not a field reads its variable slot without
                        // regard to case, so "x" or "X" reads XAssignIntervar[23]; any other
                        // unknown name yields 0.0.
                        char vc = keyname.Length == 1 ? char.ToLower(keyname[0]) : ' ';
                        OpObject = new RpnOperand((vc >= 'a' && vc <= 'z') ? XAssignIntervar[vc - 'a'] : 0.0);
                        break;
                    }
            }

            // Set on every operand so PerformAssignOperation can find which letter slot the left
            // side names.
            OpObject.FieldName = keyname;

            return OpObject;
        }

        /// <summary>
        /// Updates a letter variable and returns its new value. With x holding 2, "x += 5" stores
        /// and returns 7. Any operator type not listed, such as a plain assignment, leaves val as
        /// the right-hand value and stores that.
        /// </summary>
        private RpnOperand PerformAssignOperation(RpnParser.RpnOperator NumOp, RpnOperand LOp, RpnOperand ROp)
        {
            // The slot comes from the first character of the left operand's name; a name starting
            // with anything other than a..z gives an index outside 0..25, and the array access
            // throws.
            char id = LOp.FieldName.ToLower()[0];
            int pos = id - (int)'a';
            double val = ROp.NumValue;
            double xval = XAssignIntervar[pos];

            switch (NumOp.OpType)
            {
                case RpnParser.OperatorType.AssignPlus:
                    val = xval + val;
                    break;
                case RpnParser.OperatorType.AssignMinus:
                    val = xval - val;
                    break;
                case RpnParser.OperatorType.AssignMultiply:
                    val = xval * val;
                    break;
                case RpnParser.OperatorType.AssignDivide:
                    val = xval / val;
                    break;

                // Only the divisor is truncated and the quotient is kept whole: 7 with divisor 2.9
                // divides by 2 and stores 3.5.
                case RpnParser.OperatorType.AssignIntegerDivide:
                    val = xval / (int)val;
                    break;

                case RpnParser.OperatorType.AssignRemainder:
                    val = xval % val;
                    break;
            }

            XAssignIntervar[pos] = val;
            return new RpnOperand(val);
        }

        /// <summary>
        /// Dispatches by operator group; an operator from any other group throws instead of
        /// returning null.
        /// </summary>
        private RpnOperand PerformOperation(RpnParser.RpnOperator NumOp, RpnOperand LOp, RpnOperand ROp)
        {
            RpnOperand Result = null;
            switch (NumOp.OpGroup)
            {
                case RpnParser.OperatorGroup.Arithmetic:
                    Result = PerformArithmetic(NumOp, LOp, ROp);
                    break;

                case RpnParser.OperatorGroup.Bitwise:
                    Result = PerformBitwise(NumOp, LOp, ROp);
                    break;

                case RpnParser.OperatorGroup.Comparison:
                    Result = PerformComparison(NumOp, LOp, ROp);
                    break;

                case RpnParser.OperatorGroup.Logical:
                    Result = PerformLogical(NumOp, LOp, ROp);
                    break;

                default:
                    throw new ApplicationException("Cannot perform operation: " + NumOp.ToString());
            }
            return Result;
        }
        private RpnOperand PerformArithmetic(RpnParser.RpnOperator op, RpnOperand leftOp, RpnOperand rightOp)
        {
            //Perform arithmetic operations and return a result operand
            //This also supports non-numeric "addition" (really concatenation)
            bool vStrOp = false;
            string vResult = "";
            double dResult = 0.0;
            double a = leftOp.NumValue;
            double b = rightOp.NumValue;

            //Handle NaN - it's okay for addition only.
            if (double.IsNaN(a) || double.IsNaN(b))
            {
                // A NaN operand is allowed only with Plus, which then joins the two StrValue
                // texts; every other operator throws.
                if (op.OpType == OperatorType.Plus)
                    vStrOp = true;
                else
                    throw new ApplicationException("Cannot use " + op.StrValue);
            }

            switch (op.OpType)
            {
                case RpnParser.OperatorType.Plus:
                    if (vStrOp)
                        vResult = leftOp.StrValue + rightOp.StrValue;
                    else
                        dResult = leftOp.NumValue + rightOp.NumValue;
                    break;
                case RpnParser.OperatorType.Minus:
                    dResult = leftOp.NumValue - rightOp.NumValue;
                    break;
                case RpnParser.OperatorType.Multiply:
                    dResult = leftOp.NumValue * rightOp.NumValue;
                    break;
                // Division follows double rules, so a zero divisor gives infinity or NaN instead
                // of throwing. IntegerDivide truncates toward zero: -7 by 2 gives -3.5, truncated
                // to -3.
                case RpnParser.OperatorType.IntegerDivide:
                case RpnParser.OperatorType.Divide:
                    dResult = leftOp.NumValue / rightOp.NumValue;
                    if (op.OpType == RpnParser.OperatorType.IntegerDivide)
                        dResult = Math.Truncate(dResult);
                    break;
                // The double remainder keeps the sign of the left operand: -7 % 3 gives -1.
                case RpnParser.OperatorType.Remainder:
                    dResult = leftOp.NumValue % rightOp.NumValue;
                    break;
            }

            RpnOperand result;
            if (vStrOp)
                result = new RpnOperand(vResult);
            else
                result = new RpnOperand(dResult);
            return result;
        }

        private RpnOperand PerformComparison(RpnParser.RpnOperator NumOp, RpnOperand LeftOp, RpnOperand RightOp)
        {
            //Perform comparison operations and return a result operand
            double vResult = 0.0;
            bool vBoolResult = false;

            // Chooses by operator text, so only these six spellings compare; any other text leaves
            // the result false. Equality is an exact double comparison.
            switch (NumOp.StrValue)
            {
                case ">":
                    vBoolResult = LeftOp.NumValue > RightOp.NumValue;
                    break;
                case ">=":
                    vBoolResult = LeftOp.NumValue >= RightOp.NumValue;
                    break;
                case "<":
                    vBoolResult = LeftOp.NumValue < RightOp.NumValue;
                    break;
                case "<=":
                    vBoolResult = LeftOp.NumValue <= RightOp.NumValue;
                    break;
                case "!=":
                    vBoolResult = LeftOp.NumValue != RightOp.NumValue;
                    break;
                case "=":
                    {
                        if (LeftOp.NumValue == RightOp.NumValue)
                            vBoolResult = true;
                        else
                            vBoolResult = false;
                        break;
                    }
            }
            // Comparisons return 1.0 or 0.0, the same values PerformLogical treats as true and
            // false, so "A > 1 AND B < 2" chains.
            if (vBoolResult)
            {
                vResult = 1.0;
            }
            else
                vResult = 0.0;
            return new RpnOperand(vResult);
        }
        private RpnOperand PerformBitwise(RpnParser.RpnOperator NumOp, RpnOperand LeftOp, RpnOperand RightOp)
        {
            //Perform bitwise operations and return a result operand
            double vResult = 0.0;
            long LVal;
            long RVal;
            long NumValue = 0;

            double a = LeftOp.NumValue;
            double b = RightOp.NumValue;

            double t;

            //Handle NaN
            if (double.IsNaN(a) || double.IsNaN(b))
            {
                throw new ApplicationException("Cannot use bitwise operators with non-integer numbers");
            }

            // Round, then step down by one if rounding went up, gives the floor: 2.7 becomes 2,
            // 2.5 becomes 2, -2.3 becomes -3.
            t = Math.Round(a);
            if (t > a)
                a = t - 1.0;
            else
                a = t;
            t = Math.Round(b);
            if (t > b)
                b = t - 1.0;
            else
                b = t;

            // Values outside the long range, or infinity, make Convert.ToInt64 throw.
            LVal = Convert.ToInt64(a);
            RVal = Convert.ToInt64(b);

            switch (NumOp.OpType)
            {
                case RpnParser.OperatorType.BitwiseAnd:
                    NumValue = LVal & RVal;
                    break;
                case RpnParser.OperatorType.BitwiseOr:
                    NumValue = LVal | RVal;
                    break;
                case RpnParser.OperatorType.BitwiseXor:
                    NumValue = LVal ^ RVal;
                    break;
            }

            vResult = Convert.ToDouble(NumValue);
            return new RpnOperand(vResult);
        }
        private RpnOperand PerformLogical(RpnParser.RpnOperator NumOp, RpnOperand LeftOp, RpnOperand RightOp)
        {
            //Perform logical operations and return a result operand
            bool vRight;
            bool vLeft;
            double vResult = 0.0;

            vLeft = vRight = false;
            // Only exactly 1.0 counts as true, so a side of 5 or -1 is false and "(LTP > 100) AND
            // 5" gives 0.
            if (RightOp.NumValue == 1.0)
                vRight = true;
            if (LeftOp.NumValue == 1.0)
                vLeft = true;

            switch (NumOp.OpType)
            {
                case RpnParser.OperatorType.LogicalAnd:
                    if (vLeft && vRight)
                        vResult = 1.0;
                    break;
                case RpnParser.OperatorType.LogicalOr:
                    if (vLeft || vRight)
                        vResult = 1.0;
                    break;
            }

            return new RpnOperand(vResult);
        }
        /// <summary>
        /// Evaluates the three built-in functions by exact name: MYMIN and MYMAX take two arguments
        /// and MYSIN one, in radians. An unknown name throws at once; a wrong argument count throws
        /// after the switch with the count that was given.
        /// </summary>
        private RpnOperand PerformFunction(RpnParser.RpnFunction Fn, RpnOperand[] FnArgs)
        {
            //Function Evaluation
            double vResult = 0.0;
            bool skip = false;
            switch (Fn.Name)
            {
                case "MYMIN":
                    if (FnArgs.Length != 2)
                        skip = true;
                    else
                        vResult = Math.Min(FnArgs[0].NumValue, FnArgs[1].NumValue);
                    break;

                case "MYMAX":
                    if (FnArgs.Length != 2)
                        skip = true;
                    else
                        vResult = Math.Max(FnArgs[0].NumValue, FnArgs[1].NumValue);
                    break;

                case "MYSIN":
                    if (FnArgs.Length != 1)
                        skip = true;
                    else
                    {
                        vResult = Math.Sin(FnArgs[0].NumValue);
                        // Rounding to 10 places turns sin(pi), about 1.22e-16, into 0.
                        vResult = Math.Round(vResult, 10);
                    }

                    break;

                default:
                    throw new ApplicationException("Unknown function: " + Fn.Name);
            }

            if (skip)
            {
                var buff = string.Format("Incorrect number of arguments for function {0}: Given {1}",
                    Fn.Name, FnArgs.Length);
                throw new ApplicationException(buff);
            }

            return new RpnOperand(vResult);
        }

        #endregion

        #region Selective
        private void btnValidateCondition_Click(object sender, EventArgs e)
        {
            // Does nothing for blank text, so the label and check box keep their current state.
            if (!String.IsNullOrEmpty(txtCondition.Text) && !String.IsNullOrWhiteSpace(txtCondition.Text))
            {
                MathParser Parser = new MathParser();

                // Parses the text as typed, while NewTick parses it upper-cased; a null result
                // means parsing failed.
                List<RpnParser.RpnElement> Reg = RpnParser.Parser.ParseExpression(Parser, txtCondition.Text);

                if (Reg == null)
                {
                    lblConditionColsed.Text = "Invalid Exp";
                    chkConditions.Checked = false;
                }
                else
                {
                    int sumMat = 0, sumLast = 0, sumNotFound = 0;
                    // sumLast counts identifiers found in lst, sumMat functions found in lst, and
                    // sumNotFound every identifier. The text is valid only if every identifier is
                    // in lst, they outnumber listed functions, and there are at least two: "a > b"
                    // with both in lst passes, while one known identifier compared with a number
                    // fails.
                    foreach (var RpnElement in Reg)
                    {
                        if (RpnElement.ElementType.ToString() == "Identifier" && lst.Contains(RpnElement.StrValue)) sumLast++;
                        if (RpnElement.ElementType.ToString() == "Function" && lst.Contains(RpnElement.StrValue)) sumMat++;
                        if (RpnElement.ElementType.ToString() == "Identifier") sumNotFound++;
                    }
                    // On failure the condition box is unticked, so NewTick stops applying the
                    // condition.
                    if ((sumLast > sumMat && sumLast >= sumNotFound) && sumLast > 1)
                        lblConditionColsed.Text = "Valid Exp";
                    else
                    {
                        lblConditionColsed.Text = "Invalid Exp";
                        chkConditions.Checked = false;
                    }
                }
            }
        }

        /// <summary>
        /// Same validation rules as btnValidateCondition_Click, applied to txtExpr1 and reporting
        /// through lblVOl2 and chkExpr1.
        /// </summary>
        private void btnValidateExp1_Click(object sender, EventArgs e)
        {
            if (!String.IsNullOrEmpty(txtExpr1.Text) && !String.IsNullOrWhiteSpace(txtExpr1.Text))
            {
                MathParser Parser = new MathParser();

                List<RpnParser.RpnElement> Reg = RpnParser.Parser.ParseExpression(Parser, txtExpr1.Text);

                if (Reg == null)
                {
                    lblVOl2.Text = "Invalid Exp";
                    chkExpr1.Checked = false;
                }
                else
                {
                    int sumMat = 0, sumLast = 0, sumNotFound = 0;
                    foreach (var RpnElement in Reg)
                    {
                        if (RpnElement.ElementType.ToString() == "Identifier" && lst.Contains(RpnElement.StrValue)) sumLast++;
                        if (RpnElement.ElementType.ToString() == "Function" && lst.Contains(RpnElement.StrValue)) sumMat++;
                        if (RpnElement.ElementType.ToString() == "Identifier") sumNotFound++;
                    }
                    if ((sumLast > sumMat && sumLast >= sumNotFound) && sumLast > 1)
                        lblVOl2.Text = "Valid Exp";
                    else
                    {
                        lblVOl2.Text = "Invalid Exp";
                        chkExpr1.Checked = false;
                    }
                }
            }
        }
        /// <summary>
        /// Same validation rules as btnValidateCondition_Click, applied to txtExpr2 and reporting
        /// through lblVOl3 and chkExpr2.
        /// </summary>
        private void btnValidateExp2_Click(object sender, EventArgs e)
        {
            if (!String.IsNullOrEmpty(txtExpr2.Text) && !String.IsNullOrWhiteSpace(txtExpr2.Text))
            {
                MathParser Parser = new MathParser();

                List<RpnParser.RpnElement> Reg = RpnParser.Parser.ParseExpression(Parser, txtExpr2.Text);

                if (Reg == null)
                {
                    lblVOl3.Text = "Invalid Exp";
                    chkExpr2.Checked = false;
                }
                else
                {
                    int sumMat = 0, sumLast = 0, sumNotFound = 0;
                    foreach (var RpnElement in Reg)
                    {
                        if (RpnElement.ElementType.ToString() == "Identifier" && lst.Contains(RpnElement.StrValue)) sumLast++;
                        if (RpnElement.ElementType.ToString() == "Function" && lst.Contains(RpnElement.StrValue)) sumMat++;
                        if (RpnElement.ElementType.ToString() == "Identifier") sumNotFound++;
                    }
                    if ((sumLast > sumMat && sumLast >= sumNotFound) && sumLast > 1)
                        lblVOl3.Text = "Valid Exp";
                    else
                    {
                        lblVOl3.Text = "Invalid Exp";
                        chkExpr2.Checked = false;
                    }
                }
            }
        }

        /// <summary>
        /// Writes every filter setting into the "Condition_Tracker" section of the chosen INI file,
        /// with txtSaveCondition as the suggested name. Check boxes are stored as "True"/"False",
        /// which btnLoadSelection_Click turns back with Convert.ToBoolean.
        /// </summary>
        private void btnSaveSelection_Click(object sender, EventArgs e)
        {

            string filename = txtSaveCondition.Text;

            SaveFileDialog1.InitialDirectory = Convert.ToString(BroadCastConverterObj.BackupDirectory);
            SaveFileDialog1.Filter = "Layout files (*.ini)|*.ini";
            SaveFileDialog1.Title = "Save Layout File";
            SaveFileDialog1.FileName = filename;

            if (SaveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                IniFile Condition_Tracker_Configuration = new IniFile(SaveFileDialog1.FileName);
                Condition_Tracker_Configuration.IniWriteValue("Condition_Tracker", "AdvEditQty", AdvEditQty.Text);
                Condition_Tracker_Configuration.IniWriteValue("Condition_Tracker", "AdvEditValue", AdvEditValue.Text);
                Condition_Tracker_Configuration.IniWriteValue("Condition_Tracker", "RadioButtonAnd", RadioButtonAnd.Checked.ToString());
                Condition_Tracker_Configuration.IniWriteValue("Condition_Tracker", "RadioButtonOr", RadioButtonOr.Checked.ToString());

                // Key names differ from control names here ("checkBox1" for chkPclose, "dlFrom"
                // and "dlToPClose" for the range), and the load handler reads the same keys.
                Condition_Tracker_Configuration.IniWriteValue("Condition_Tracker", "checkBox1", chkPclose.Checked.ToString());
                Condition_Tracker_Configuration.IniWriteValue("Condition_Tracker", "dlFrom", txtPCloseFrom.Text);
                Condition_Tracker_Configuration.IniWriteValue("Condition_Tracker", "dlToPClose", txtPCloseTo.Text);
                Condition_Tracker_Configuration.IniWriteValue("Condition_Tracker", "dlToPClose", txtPCloseTo.Text);

                Condition_Tracker_Configuration.IniWriteValue("Condition_Tracker", "CheckBoxNseCash", CheckBoxNseCash.Checked.ToString());
                Condition_Tracker_Configuration.IniWriteValue("Condition_Tracker", "CheckBoxDerive", CheckBoxDerive.Checked.ToString());
                Condition_Tracker_Configuration.IniWriteValue("Condition_Tracker", "CheckBoxDerive", CheckBoxBse.Checked.ToString());
                Condition_Tracker_Configuration.IniWriteValue("Condition_Tracker", "CheckBoxDerive", CheckBoxDerive.Checked.ToString());

                Condition_Tracker_Configuration.IniWriteValue("Condition_Tracker", "CheckBox2", chkConditions.Checked.ToString());
                Condition_Tracker_Configuration.IniWriteValue("Condition_Tracker", "txtCondition", txtCondition.Text);

                Condition_Tracker_Configuration.IniWriteValue("Condition_Tracker", "checkExpr1", chkExpr1.Checked.ToString());
                Condition_Tracker_Configuration.IniWriteValue("Condition_Tracker", "txtExpr1", txtExpr1.Text);

                Condition_Tracker_Configuration.IniWriteValue("Condition_Tracker", "checkExpr2", chkExpr2.Checked.ToString());
                Condition_Tracker_Configuration.IniWriteValue("Condition_Tracker", "txtExpr2", txtExpr2.Text);


                // Stores the group identity; btnLoadSelection_Click restores these three fields
                // but does not call ShowAlertData, so a load leaves the tracked scrip list as it
                // was.
                Condition_Tracker_Configuration.IniWriteValue("Condition_Tracker", "_grpname", _grpname);
                Condition_Tracker_Configuration.IniWriteValue("Condition_Tracker", "type", type);
                Condition_Tracker_Configuration.IniWriteValue("Condition_Tracker", "_grpcode", _grpcode);
            }
        }

        /// <summary>
        /// Reads the same keys btnSaveSelection_Click writes. A value that Convert.ToBoolean cannot
        /// read throws out of this handler, and the fields assigned before it keep their new
        /// values.
        /// </summary>
        private void btnLoadSelection_Click(object sender, EventArgs e)
        {
            OpenFileDialog1.InitialDirectory = Convert.ToString(BroadCastConverterObj.BackupDirectory);
            OpenFileDialog1.Filter = "Layout files (*.ini)|*.ini";
            OpenFileDialog1.Title = "Load Settings File";
            OpenFileDialog1.FileName = "";

            if (OpenFileDialog1.ShowDialog() == DialogResult.OK)
            {
                IniFile Condition_Tracker_Configuration = new IniFile(OpenFileDialog1.FileName);
                AdvEditQty.Text = Condition_Tracker_Configuration.IniReadValue("Condition_Tracker", "AdvEditQty");
                AdvEditValue.Text = Condition_Tracker_Configuration.IniReadValue("Condition_Tracker", "AdvEditValue");
                // Both radio buttons share grpAndOr, so checking one clears the other; And is set
                // first and Or second, so Or's stored value decides when both read true.
                RadioButtonAnd.Checked = Convert.ToBoolean(Condition_Tracker_Configuration.IniReadValue("Condition_Tracker", "RadioButtonAnd"));
                RadioButtonOr.Checked = Convert.ToBoolean(Condition_Tracker_Configuration.IniReadValue("Condition_Tracker", "RadioButtonOr"));

                chkPclose.Checked = Convert.ToBoolean(Condition_Tracker_Configuration.IniReadValue("Condition_Tracker", "checkBox1"));
                txtPCloseFrom.Text = Condition_Tracker_Configuration.IniReadValue("Condition_Tracker", "dlFrom");
                txtPCloseTo.Text = Condition_Tracker_Configuration.IniReadValue("Condition_Tracker", "dlToPClose");
                txtPCloseTo.Text = Condition_Tracker_Configuration.IniReadValue("Condition_Tracker", "dlToPClose");
                CheckBoxNseCash.Checked = Convert.ToBoolean(Condition_Tracker_Configuration.IniReadValue("Condition_Tracker", "CheckBoxNseCash"));
                CheckBoxDerive.Checked = Convert.ToBoolean(Condition_Tracker_Configuration.IniReadValue("Condition_Tracker", "CheckBoxDerive"));
                CheckBoxBse.Checked = Convert.ToBoolean(Condition_Tracker_Configuration.IniReadValue("Condition_Tracker", "CheckBoxDerive"));
                CheckBoxDerive.Checked = Convert.ToBoolean(Condition_Tracker_Configuration.IniReadValue("Condition_Tracker", "CheckBoxDerive"));

                chkConditions.Checked = Convert.ToBoolean(Condition_Tracker_Configuration.IniReadValue("Condition_Tracker", "CheckBox2"));
                // Assigning Text does not raise KeyPress, so the validity labels keep whatever
                // they showed before the load.
                txtCondition.Text = Condition_Tracker_Configuration.IniReadValue("Condition_Tracker", "txtCondition");
                chkExpr1.Checked = Convert.ToBoolean(Condition_Tracker_Configuration.IniReadValue("Condition_Tracker", "checkExpr1"));
                txtExpr1.Text = Condition_Tracker_Configuration.IniReadValue("Condition_Tracker", "txtExpr1");

                chkExpr2.Checked = Convert.ToBoolean(Condition_Tracker_Configuration.IniReadValue("Condition_Tracker", "checkExpr2"));
                txtExpr2.Text = Condition_Tracker_Configuration.IniReadValue("Condition_Tracker", "txtExpr2");

                _grpname = Condition_Tracker_Configuration.IniReadValue("Condition_Tracker", "_grpname");
                type = Condition_Tracker_Configuration.IniReadValue("Condition_Tracker", "type");
                _grpcode = Condition_Tracker_Configuration.IniReadValue("Condition_Tracker", "_grpcode");
            }
        }

        /// <summary>
        /// Shared by the four numeric boxes; only typed characters are screened, letting through
        /// control keys, digits and any number of '.' characters.
        /// </summary>
        private void NumericTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (!char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar) && e.KeyChar != '.')
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Hiding panel1 lets the grid, docked to fill, take the freed height.
        /// </summary>
        private void btnExpand_Click(object sender, EventArgs e)
        {
            if (expanded)
            {
                btnExpand.Image = Resources2.Exp_Down;
                panel1.Visible = false;
            }
            else
            {
                btnExpand.Image = Resources2.Exp_Up;
                panel1.Visible = true;
            }
            expanded = !expanded;
        }

        /// <summary>
        /// Reuses the single FieldSelectForm created in the constructor, owned by this window,
        /// instead of opening a new one each time.
        /// </summary>
        private void btnFields_Click(object sender, EventArgs e)
        {
            if (!fieldSelect.Visible)
            {
                fieldSelect.Show(this);
            }
            else
                fieldSelect.BringToFront();
        }

        /// <summary>
        /// Any key typed in the condition unticks it and clears the label, so NewTick stops using
        /// the condition until the box is ticked again; ticking it again does not run validation.
        /// </summary>
        private void txtCondition_KeyPress(object sender, KeyPressEventArgs e)
        {
            chkConditions.Checked = false;
            lblConditionColsed.ResetText();
        }

        private void txtExpr1_KeyPress(object sender, KeyPressEventArgs e)
        {
            chkExpr1.Checked = false;
            lblVOl2.ResetText();
        }

        private void txtExpr2_KeyPress(object sender, KeyPressEventArgs e)
        {
            chkExpr2.Checked = false;
            lblVOl3.ResetText();
        }

        /// <summary>
        /// Runs after the click has already toggled chkStart, on ticking and unticking alike. Each
        /// ticked filter box needs non-blank text and a label other than "Invalid Exp"; a blank
        /// label, as after typing, passes.
        /// </summary>
        private void chkStart_Click(object sender, EventArgs e)
        {
            if (chkConditions.Checked)
            {
                if (string.IsNullOrEmpty(txtCondition.Text) || string.IsNullOrWhiteSpace(txtCondition.Text))
                {
                    chkStart.Checked = false;
                    MessageBox.Show("Expression is empty");
                    return;
                }
                if (lblConditionColsed.Text == "Invalid Exp")
                {
                    chkStart.Checked = false;
                    MessageBox.Show("Expression is invalid");
                    return;
                }
            }

            if (chkExpr1.Checked)
            {
                if (string.IsNullOrEmpty(txtExpr1.Text) || string.IsNullOrWhiteSpace(txtExpr1.Text))
                {
                    chkStart.Checked = false;
                    MessageBox.Show("Expression is empty");
                    return;
                }
                if (lblVOl2.Text == "Invalid Exp")
                {
                    chkStart.Checked = false;
                    MessageBox.Show("Expression is invalid");
                    return;
                }
            }

            // Last check, so it uses else-if in place of return; either failure still unticks
            // chkStart.
            if (chkExpr2.Checked)
            {
                if (string.IsNullOrEmpty(txtExpr2.Text) || string.IsNullOrWhiteSpace(txtExpr2.Text))
                {
                    chkStart.Checked = false;
                    MessageBox.Show("Expression is empty");
                }
                else if (lblVOl3.Text == "Invalid Exp")
                {
                    chkStart.Checked = false;
                    MessageBox.Show("Expression is invalid");
                }
            }
        }
        #endregion

        #region ToolBar Button
        /// <summary>
        /// Clears the tracked list before the dialog; the dialog result is not checked, so
        /// ShowAlertData reads the static FType, FGrCode and FGrName as they are after the dialog
        /// closes.
        /// </summary>
        private void btngensel_Click(object sender, EventArgs e)
        {
            exchScrcodes.Clear();
            System.Windows.Forms.DialogResult RetVal = dlg.ShowDialog(this);
            ShowAlertData((char)frmGroupSelect.FType, frmGroupSelect.FGrCode, false);
        }
        /// <summary>
        /// Rebuilds exchScrcodes for the chosen group, asks BDCast for each member's data through
        /// SendScripCodeToIQSIfSelective, and records the group's type, code and name for saving.
        /// </summary>
        private void ShowAlertData(char FType, string GrCode, bool AddSwitch)
        {
            int idx = 0, scripIndex;
            bool recAdded = false;

            this.Text = "Condition Tracker - " + frmGroupSelect.FGrName;

            type = FType.ToString();
            _grpcode = GrCode;
            _grpname = frmGroupSelect.FGrName;

            // Type "N" takes its members from BDCast.GrpMemShortlistMemberOnTypeCode; every other
            // type searches the exchanges' ScripGroups.
            if (type == "N")
            {
                TMemberRecord[] Members = BDCast.GrpMemShortlistMemberOnTypeCode((char)frmGroupSelect.FType, frmGroupSelect.FGrCode);
                for (int i = 0; i < Members.Length; i++)
                {
                    idx = ErrorLogger.GetExchangeIndex(Members[i].Exch, Members[i].Code);
                    scripIndex = sc[idx].FindScripIndex(Members[i].Code);

                    // The pair stores the scrip index from FindScripIndex, the same value NewTick
                    // gets as tday, so Contains can match it.
                    exchScrcodes.Add(new Tuple<char, int>(Convert.ToChar(Members[i].Exch), scripIndex));
                    BDCast.SendScripCodeToIQSIfSelective(Convert.ToChar(Members[i].Exch), Convert.ToInt32(Members[i].Code), true);

                }
            }

            else
            {
                for (int i = 0; i < sc.Length; i++)
                {
                    // Exchanges with no groups are skipped.
                    if (sc[i].ScripGroups == null || sc[i].ScripGroups.Length <= 0) continue;

                    for (int j = 0; j < sc[i].ScripGroups.Length; j++)
                    {
                        // A group is skipped only when both its label and its Id differ, so
                        // matching either the name or the code selects it.
                        if (sc[i].ScripGroups[j].Label != frmGroupSelect.FGrName &&
                            Convert.ToString(sc[i].ScripGroups[j].Id) != _grpcode) continue;

                        // The matched group's Total is used below as the index into sc for the
                        // subscription call, while the stored pair takes its exchange char from
                        // sc[i].
                        idx = sc[i].ScripGroups[j].Total;
                        // A matched group with no Codes shows a message and ends the method,
                        // leaving exchScrcodes empty because btngensel_Click cleared it.
                        if (sc[i].ScripGroups[j].Codes == null)
                        {
                            System.Windows.Forms.MessageBox.Show("Shortlisted Scrips not Defined", "NSEPlus", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                            return;
                        }

                        for (int k = 0; k < sc[i].ScripGroups[j].Codes.Length; k++)
                        {
                            scripIndex = sc[i].ScripGroups[j].Codes[k];
                            // Codes holds scrip indexes; negative entries are skipped.
                            if (scripIndex < 0) continue;
                            exchScrcodes.Add(new Tuple<char, int>(Convert.ToChar(sc[i].ExchangeChar), scripIndex));
                            c = sc[i].ExchangeChar;
                            BDCast.SendScripCodeToIQSIfSelective(sc[idx].ScripRecords[scripIndex].Exchange, sc[idx].ScripRecords[scripIndex].ScripCode, true);
                        }
                        // Stops at the first matching group, including in the outer loop over
                        // exchanges.
                        recAdded = true;
                        break;
                    }
                    if (recAdded) break;
                }
            }
        }
        /// <summary>
        /// Runs the same group search as ShowAlertData but only sends subscriptions, without
        /// filling exchScrcodes. It writes the shared indxsc and tday fields that NewTick and
        /// GetOperand also use, and logs any exception.
        /// </summary>
        private void NSECPat(char FType, string GrCode)
        {
            try
            {
                string GrName = frmGroupSelect.FGrName;

                this.Text = "Condition Tracker - " + GrName;
                _grpcode = frmGroupSelect.FGrCode;
                _grpname = frmGroupSelect.FGrName;
                type = frmGroupSelect.FType.ToString();

                for (int g = 0; g < sc.Length; g++)
                {
                    if (sc[g].ScripGroups == null || sc[g].ScripGroups.Length <= 0) continue;
                    for (int p = 0; p < sc[g].ScripGroups.Length; p++)
                    {
                        // Matches on label or Id like ShowAlertData, then uses the group's Total
                        // as the index into sc.
                        if (sc[g].ScripGroups[p].Label != frmGroupSelect.FGrName && Convert.ToString(sc[g].ScripGroups[p].Id) != _grpcode) continue;
                        indxsc = sc[g].ScripGroups[p].Total;
                        if (sc[g].ScripGroups[p].Codes == null)
                        {
                            System.Windows.Forms.DialogResult Confirmdr = System.Windows.Forms.MessageBox.Show("Shortlisted Scrips not Defined", "NSEPlus", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                            return;
                        }
                        for (int k = 0; k < sc[g].ScripGroups[p].Codes.Length; k++)
                        {
                            // Each code is used as an index into sc[indxsc].ScripRecords; negative
                            // codes are skipped, and the method returns after the first matching
                            // group.
                            tday = sc[g].ScripGroups[p].Codes[k];
                            if (tday < 0) continue;
                            BDCast.SendScripCodeToIQSIfSelective(sc[indxsc].ScripRecords[tday].Exchange, sc[indxsc].ScripRecords[tday].ScripCode, true);
                        }
                        return;
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorLogger.LogError(ex);
            }
        }
        #endregion
    }

}
