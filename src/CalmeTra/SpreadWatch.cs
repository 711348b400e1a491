/*
 * Shows a grid of spreads for a group of scrips. For each cash scrip it finds the futures records
 * for three expiries, and on refresh it works out five price differences between those legs. A
 * group comes either through frmGroupSelect and RecordStore (LoadGroup) or from an INI file
 * written by btnSave_Click (LoadSettings, then LoadSavedGroup). Both paths fill spreadRows in step
 * with the dgvSpread rows and call FillFutureLegs to find the futures records in exchanges[1].
 * btnRefresh_Click then reads current values from exchanges[0] and exchanges[1] through the stored
 * record indexes, so a group must be loaded before a refresh shows anything. When the converter's
 * TickCount is zero, the form closes itself on load and hands over to a Subscription form;
 * otherwise a user close only hides it.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using Ini;
using System.Drawing;

using ColorPickerUi;

namespace CalmeTra
{
    /// <summary>
    /// Form that holds the spread state for one group. Each load keeps spreadRows[i] describing
    /// dgvSpread row i, and btnRefresh_Click relies on this when it writes cells by the same index.
    /// </summary>
    public class SpreadWatch : Form
    {
        /// <summary>
        /// Base for every expiry value: ExpiryDate and OtherExpiryDate hold whole seconds that are
        /// added to this DateTime before formatting or day counting in btnRefresh_Click.
        /// </summary>
        private DateTime baseDate = new DateTime(1980, 1, 1, 0, 0, 0);

        /// <summary>
        /// Source of the exchange table and of TickCount; a TickCount of zero makes Load,
        /// FormClosing and FormClosed take their subscription path.
        /// </summary>
        private BroadCastConverterObj broadcastConverter;
        /// <summary>
        /// Turns a selected group into MemberResults, one exchange char and code per member, for
        /// LoadGroup.
        /// </summary>
        private RecordStore groupManager;
        /// <summary>
        /// Created once per form and reused by btnSelectGroup_Click; the chosen group is read back
        /// through the static FType, FGrCode and FGrName of frmGroupSelect.
        /// </summary>
        private frmGroupSelect groupSelectForm;
        /// <summary>
        /// Taken from the converter at construction. This form reads index 0 for the cash price of
        /// each row and index 1 for every futures leg, so both entries must exist before a refresh
        /// or a futures lookup.
        /// </summary>
        private BroadcastConverter[] exchanges;
        /// <summary>
        /// Number of rows LoadGroup kept after dropping the members whose code was not found.
        /// </summary>
        private int recordCount;

        /// <summary>
        /// Group identity kept for btnSave_Click. groupType holds the character code of the group
        /// type: a type char of 'G' is stored as 71 and written to the INI file as the text 71.
        /// </summary>
        private byte groupType;
        private string groupCode;
        private string groupName;

        /// <summary>
        /// Form shown instead of this one when TickCount is zero; SpreadWatch_Load sets its Mode
        /// before this form closes.
        /// </summary>
        private Subscription subscription;

        private Label lblFilter;
        private ComboBox cmbFilter;
        private GroupBox grpSettings;
        private GroupBox grpDisplay;
        private CheckBox chkSymbol;
        private CheckBox chkDaysToExpiry;
        private GroupBox grpGroup;
        private Label lblTo;
        private TextBox txtMax;
        private TextBox txtMin;
        private CheckBox chkRange;
        private GroupBox grpSpreads;

        private CheckBox chkSpread5;
        private CheckBox chkSpread4;
        private CheckBox chkSpread3;
        private CheckBox chkSpread2;
        private CheckBox chkSpread1;
        private CheckBox chkPrices;
        private CheckBox chkExpiryDate;
        private Button btnRefresh;
        private DataGridView dgvSpread;
        private DataGridViewTextBoxColumn extraColumn1;
        private DataGridViewTextBoxColumn extraColumn2;
        private DataGridViewTextBoxColumn extraColumn3;
        private DataGridViewTextBoxColumn extraColumn4;
        private DataGridViewTextBoxColumn extraColumn5;
        private DataGridViewTextBoxColumn extraColumn6;
        private DataGridViewTextBoxColumn extraColumn7;
        private DataGridViewTextBoxColumn extraColumn8;
        private TextBox txtGroupName;
        private Button btnSelectGroup;
        private DataGridViewTextBoxColumn extraColumn9;
        private DataGridViewTextBoxColumn extraColumn10;
        private DataGridViewTextBoxColumn extraColumn11;
        private DataGridViewTextBoxColumn extraColumn12;
        private DataGridViewTextBoxColumn extraColumn13;
        private DataGridViewTextBoxColumn extraColumn14;
        private DataGridViewTextBoxColumn extraColumn15;
        private DataGridViewTextBoxColumn extraColumn16;
        private DataGridViewTextBoxColumn extraColumn17;
        private DataGridViewTextBoxColumn extraColumn18;
        private Button btnSave;
        private Button btnOpen;
        private SaveFileDialog saveFileDialog;
        private OpenFileDialog openFileDialog;
        private Panel pnlToggle;
        private Button btnToggle;
        private Label lblInfo3;
        private Label lblInfo2;
        private Label lblInfo1;
        private ToolTip toolTip;
        private DataGridViewTextBoxColumn colExchange;
        private DataGridViewTextBoxColumn colCode;
        private DataGridViewTextBoxColumn colSymbol;
        private DataGridViewTextBoxColumn colCashPrice;
        private DataGridViewTextBoxColumn colNearPrice;
        private DataGridViewTextBoxColumn colNextPrice;
        private DataGridViewTextBoxColumn colFarPrice;
        private DataGridViewTextBoxColumn colSpread1;
        private DataGridViewTextBoxColumn colSpread2;
        private DataGridViewTextBoxColumn colSpread3;
        private DataGridViewTextBoxColumn colSpread4;
        private DataGridViewTextBoxColumn colSpread5;
        private DataGridViewTextBoxColumn colNearExpiry;
        private DataGridViewTextBoxColumn colNextExpiry;
        private DataGridViewTextBoxColumn colFarExpiry;
        private DataGridViewTextBoxColumn colNearDays;
        private DataGridViewTextBoxColumn colNextDays;
        private DataGridViewTextBoxColumn colFarDays;

        /// <summary>
        /// Tracks whether grpSettings is shown. It starts true to match InitializeComponent, where
        /// grpSettings is visible and btnToggle shows Exp_Up.
        /// </summary>
        private bool isExpanded = true;

        /// <summary>
        /// One element per loaded grid row, in the same order. It starts empty, so btnRefresh_Click
        /// does nothing before a group is loaded.
        /// </summary>
        private ScripRow[] spreadRows = new SpreadWatch.ScripRow[0];

        /// <summary>
        /// Container created in InitializeComponent that owns the ToolTip; Dispose releases it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Order matters here. InitializeComponent must run before ApplyTheme, which uses the
        /// controls it creates. Both run before the converter fields are set, so neither may depend
        /// on broadcastConverter or exchanges.
        /// </summary>
        public SpreadWatch(BroadCastConverterObj BCastObj)
        {
            // Static, so it counts every construction of this form in the process.
            instanceCount++;
            InitializeComponent();
            ApplyTheme();
            broadcastConverter = BCastObj;
            exchanges = BCastObj.Exchanges;
            groupSelectForm = new frmGroupSelect(BCastObj);

            subscription = new Subscription(BCastObj);
            groupManager = new RecordStore();
        }

        /// <summary>
        /// Fore colour for spread cells whose value is greater than zero; it is parsed once from an
        /// HTML colour string when the type is first used.
        /// </summary>
        private static System.Drawing.Color positiveColor = System.Drawing.ColorTranslator.FromHtml(EmbeddedStringTable.ReadString(28311));
        /// <summary>
        /// Fore colour for spread cells that are zero or negative, because btnRefresh_Click tests
        /// Spread &gt; 0 and sends every other value here.
        /// </summary>
        private static System.Drawing.Color negativeColor = System.Drawing.ColorTranslator.FromHtml(EmbeddedStringTable.ReadString(28326));
        /// <summary>
        /// Column names in grid order, matching the Name set on each col* column in
        /// InitializeComponent: 0 exchange, 1 code, 2 symbol, 3 to 6 cash, near, next and far
        /// prices, 7 to 11 the five spreads, 12 to 14 the three expiry dates, 15 to 17 the days to
        /// each expiry. Cells and column visibility are reached through these names, so reordering
        /// this array or the columns breaks every lookup.
        /// </summary>
        private static string[] columnNames = new string[] { EmbeddedStringTable.ReadString(26784), EmbeddedStringTable.ReadString(26818), EmbeddedStringTable.ReadString(26837), EmbeddedStringTable.ReadString(26878), EmbeddedStringTable.ReadString(26918), EmbeddedStringTable.ReadString(26958), EmbeddedStringTable.ReadString(26992), EmbeddedStringTable.ReadString(27042), EmbeddedStringTable.ReadString(27094), EmbeddedStringTable.ReadString(27142), EmbeddedStringTable.ReadString(27188), EmbeddedStringTable.ReadString(27236), EmbeddedStringTable.ReadString(27274), EmbeddedStringTable.ReadString(27322), EmbeddedStringTable.ReadString(27364), EmbeddedStringTable.ReadString(27422), EmbeddedStringTable.ReadString(27478), EmbeddedStringTable.ReadString(27528) };
        private static int instanceCount = 0;

        /// <summary>
        /// With no ticks, Close is posted through BeginInvoke instead of being called, so it runs
        /// after Load returns, and the rest of the setup is skipped. Otherwise the filter list gets
        /// its single entry, and the display and spread boxes stay disabled until btnRefresh_Click
        /// enables them.
        /// </summary>
        private void SpreadWatch_Load(object sender, EventArgs e)
        {
            if (broadcastConverter.TickCount == 0)
            {
                subscription.Mode = 3;
                this.BeginInvoke((MethodInvoker)Close);
                return;
            }
            chkRange.Checked = false;
            this.cmbFilter.Items.Add(EmbeddedStringTable.ReadString(24942));
            this.cmbFilter.SelectedIndex = 0;
            this.grpDisplay.Enabled = false;
            this.grpSpreads.Enabled = false;
            this.txtGroupName.ReadOnly = true;
            // The range controls are hidden here as well as in InitializeComponent, so the user
            // cannot click them; chkRange_CheckedChanged is reached only when LoadSettings changes
            // chkRange.
            this.chkRange.Visible = false;
            this.txtMin.Visible = false;
            this.txtMax.Visible = false;
            this.lblTo.Visible = false;
        }

        /// <summary>
        /// Acts only in the no-tick case. The subscription form is brought forward if it is already
        /// visible, otherwise shown; Show is called on both branches.
        /// </summary>
        private void SpreadWatch_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (broadcastConverter.TickCount == 0)
            {
                if (this.subscription.Visible)
                {
                    this.subscription.Focus();
                    this.subscription.Show();
                    return;
                }
                this.subscription.Show();
            }
        }

        /// <summary>
        /// Escape asks for Close, which goes through SpreadWatch_FormClosing and so usually only
        /// hides the form. Returning false lets every key, Escape included, continue through normal
        /// processing.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.Escape)
            {
                Close();
            }
            return false;
        }

        /// <summary>
        /// Runs after InitializeComponent and overrides parts of its styling, such as the header
        /// colours and font. Rows loaded later get a black background and white text on each cell
        /// style, which takes precedence over the row and alternating-row colours set here.
        /// </summary>
        private void ApplyTheme()
        {
            this.BackColor = Constants.MODULE_BACK_COLOR_NEW;
            this.grpSettings.ForeColor = Constants.MODULE_FORE_COLOR;
            this.grpSettings.Font = Constants.FONT_TYPE_HEADER;
            this.grpGroup.ForeColor = Constants.MODULE_FORE_COLOR;
            this.grpGroup.Font = Constants.FONT_TYPE;
            this.grpSpreads.ForeColor = Constants.MODULE_FORE_COLOR;
            this.grpSpreads.Font = Constants.FONT_TYPE_HEADER;
            this.grpDisplay.ForeColor = Constants.MODULE_FORE_COLOR;
            this.grpDisplay.Font = Constants.FONT_TYPE_HEADER;
            this.lblInfo1.ForeColor = Constants.MODULE_FORE_COLOR;
            this.lblInfo1.Font = Constants.FONT_TYPE;
            this.lblInfo2.ForeColor = Constants.MODULE_FORE_COLOR;
            this.lblInfo2.Font = Constants.FONT_TYPE;
            this.lblInfo3.ForeColor = Constants.MODULE_FORE_COLOR;
            this.lblInfo3.Font = Constants.FONT_TYPE;
            this.lblTo.ForeColor = Constants.MODULE_FORE_COLOR;
            this.lblTo.Font = Constants.FONT_TYPE;
            this.lblFilter.ForeColor = Constants.MODULE_FORE_COLOR;
            this.lblFilter.Font = Constants.FONT_TYPE;
            this.btnSave.BackColor = Constants.MODULE_BACK_COLOR_NEW;
            this.btnSave.ForeColor = Constants.MODULE_FORE_COLOR;
            this.btnOpen.ForeColor = Constants.MODULE_FORE_COLOR;
            this.btnOpen.BackColor = Constants.MODULE_BACK_COLOR_NEW;
            this.btnRefresh.ForeColor = Constants.MODULE_FORE_COLOR;
            this.btnRefresh.BackColor = Constants.MODULE_BACK_COLOR_NEW;
            this.btnSelectGroup.ForeColor = Constants.MODULE_FORE_COLOR;
            this.btnSelectGroup.BackColor = Constants.MODULE_BACK_COLOR_NEW;
            this.chkSpread1.ForeColor = Constants.MODULE_FORE_COLOR;
            this.chkSpread3.ForeColor = Constants.MODULE_FORE_COLOR;
            this.chkSpread5.ForeColor = Constants.MODULE_FORE_COLOR;
            this.chkSpread2.ForeColor = Constants.MODULE_FORE_COLOR;
            this.chkSpread4.ForeColor = Constants.MODULE_FORE_COLOR;
            this.chkSymbol.ForeColor = Constants.MODULE_FORE_COLOR;
            this.chkPrices.ForeColor = Constants.MODULE_FORE_COLOR;
            this.chkExpiryDate.ForeColor = Constants.MODULE_FORE_COLOR;
            this.chkDaysToExpiry.ForeColor = Constants.MODULE_FORE_COLOR;
            this.chkRange.ForeColor = Constants.MODULE_FORE_COLOR;
            this.chkSpread1.Font = Constants.FONT_TYPE;
            this.chkSpread3.Font = Constants.FONT_TYPE;
            this.chkSpread5.Font = Constants.FONT_TYPE;
            this.chkSpread2.Font = Constants.FONT_TYPE;
            this.chkSpread4.Font = Constants.FONT_TYPE;
            this.chkSymbol.Font = Constants.FONT_TYPE;
            this.chkPrices.Font = Constants.FONT_TYPE;
            this.chkExpiryDate.Font = Constants.FONT_TYPE;
            this.chkDaysToExpiry.Font = Constants.FONT_TYPE;
            this.chkRange.Font = Constants.FONT_TYPE;
            this.dgvSpread.AlternatingRowsDefaultCellStyle.BackColor = Constants.MODULE_BACK_COLOR;
            this.dgvSpread.RowsDefaultCellStyle.BackColor = Constants.MODULE_BACK_2_COLOR;
            this.dgvSpread.RowsDefaultCellStyle.ForeColor = Constants.MODULE_FORE_COLOR;
            this.dgvSpread.Font = Constants.FONT_TYPE;
            this.dgvSpread.ColumnHeadersDefaultCellStyle.Font = Constants.fnt;
            this.dgvSpread.ColumnHeadersDefaultCellStyle.BackColor = Constants.GridHeaderColor;
            this.dgvSpread.ColumnHeadersDefaultCellStyle.ForeColor = Constants.GridHeaderFont;
            this.dgvSpread.DefaultCellStyle.SelectionForeColor = Constants.SELECTED_ITEM_COLOR;
            this.dgvSpread.DefaultCellStyle.SelectionBackColor = Constants.SELECTED_ITEM_BACKCOLOR;
            this.dgvSpread.BackgroundColor = Constants.MODULE_BACK_COLOR;
            // The grid is display only: no editing, no blank new row and single selection. This
            // keeps the row count equal to what the load methods create.
            this.dgvSpread.ReadOnly = true;
            this.dgvSpread.AllowUserToAddRows = false;
            this.dgvSpread.AllowUserToResizeRows = false;
            this.dgvSpread.MultiSelect = false;
        }

        /// <summary>
        /// The dialog result is not checked. LoadGroup always runs with the static FType and
        /// FGrCode of frmGroupSelect as they stand after the dialog closes, and updateName true
        /// copies FGrName into txtGroupName.
        /// </summary>
        private void btnSelectGroup_Click(object sender, EventArgs e)
        {
            DialogResult dialogResult = this.groupSelectForm.ShowDialog(this);
            LoadGroup((char)frmGroupSelect.FType, frmGroupSelect.FGrCode, true);
        }

        /// <summary>
        /// Recomputes every loaded row from current record values and enables the display and
        /// spread boxes. Each spread is the Price minus the OtherPrice of its pair.
        /// </summary>
        private void btnRefresh_Click(object sender, EventArgs e)
        {
            this.grpDisplay.Enabled = true;
            this.grpSpreads.Enabled = true;
            // num is the cash exchange index and num2 the futures exchange index into exchanges.
            int num = 0;
            int num2 = 1;
            int i = 0;
            while (i < this.spreadRows.Length)
            {
                // Four record reads per row (cash, near, next, far) feed all ten price slots; each
                // value is copied into every pair that uses it.
                this.spreadRows[i].CashNear.Price = this.exchanges[num].ScripRecords[this.spreadRows[i].CashNear.Index].PriceChange;
                this.spreadRows[i].CashNext.Price = this.spreadRows[i].CashNear.Price;
                // If FillFutureLegs matched no record for a leg, its index is whatever the struct
                // held, 0 for a fresh row, so record 0 of exchange 1 is read.
                this.spreadRows[i].NearNext.Price = this.exchanges[num2].ScripRecords[this.spreadRows[i].NearNext.Index].PriceChange;
                this.spreadRows[i].CashNear.OtherPrice = this.spreadRows[i].NearNext.Price;
                this.spreadRows[i].NearFar.Price = this.spreadRows[i].NearNext.Price;
                this.spreadRows[i].NextFar.Price = this.exchanges[num2].ScripRecords[this.spreadRows[i].NextFar.Index].PriceChange;
                this.spreadRows[i].CashNext.OtherPrice = this.spreadRows[i].NextFar.Price;
                this.spreadRows[i].NearNext.OtherPrice = this.spreadRows[i].NextFar.Price;
                this.spreadRows[i].NextFar.OtherPrice = this.exchanges[num2].ScripRecords[this.spreadRows[i].NextFar.OtherIndex].PriceChange;
                this.spreadRows[i].NearFar.OtherPrice = this.spreadRows[i].NextFar.OtherPrice;
                // Worked example: cash 100, near 102, next 104.5 and far 107 give CashNear -2,
                // CashNext -4.5, NearNext -2.5, NearFar -5 and NextFar -2.5.
                this.spreadRows[i].CashNear.Spread = this.spreadRows[i].CashNear.Price - this.spreadRows[i].CashNear.OtherPrice;
                this.spreadRows[i].CashNext.Spread = this.spreadRows[i].CashNext.Price - this.spreadRows[i].CashNext.OtherPrice;
                this.spreadRows[i].NearNext.Spread = this.spreadRows[i].NearNext.Price - this.spreadRows[i].NearNext.OtherPrice;
                this.spreadRows[i].NearFar.Spread = this.spreadRows[i].NearFar.Price - this.spreadRows[i].NearFar.OtherPrice;
                this.spreadRows[i].NextFar.Spread = this.spreadRows[i].NextFar.Price - this.spreadRows[i].NextFar.OtherPrice;
                // Price columns 3 to 6 show cash, near, next and far. CashNear.OtherPrice,
                // CashNext.OtherPrice and NextFar.OtherPrice are used because they hold those
                // values after the copies above.
                this.dgvSpread[SpreadWatch.columnNames[3], i].Value = this.spreadRows[i].CashNear.Price;
                this.dgvSpread[SpreadWatch.columnNames[4], i].Value = this.spreadRows[i].CashNear.OtherPrice;
                this.dgvSpread[SpreadWatch.columnNames[5], i].Value = this.spreadRows[i].CashNext.OtherPrice;
                this.dgvSpread[SpreadWatch.columnNames[6], i].Value = this.spreadRows[i].NextFar.OtherPrice;
                // Spread columns 7 to 11 follow the order CashNear, CashNext, NearNext, NearFar,
                // NextFar, which is also the order chkSpread1 to chkSpread5 toggle.
                this.dgvSpread[SpreadWatch.columnNames[7], i].Value = this.spreadRows[i].CashNear.Spread;
                this.dgvSpread[SpreadWatch.columnNames[8], i].Value = this.spreadRows[i].CashNext.Spread;
                this.dgvSpread[SpreadWatch.columnNames[9], i].Value = this.spreadRows[i].NearNext.Spread;
                this.dgvSpread[SpreadWatch.columnNames[10], i].Value = this.spreadRows[i].NearFar.Spread;
                this.dgvSpread[SpreadWatch.columnNames[11], i].Value = this.spreadRows[i].NextFar.Spread;
                // A spread of exactly zero takes negativeColor because the test is strictly
                // greater than zero. The colour is set on each refresh, replacing the white fore
                // colour applied at load.
                if (this.spreadRows[i].CashNear.Spread > 0f)
                {
                    this.dgvSpread[SpreadWatch.columnNames[7], i].Style.ForeColor = SpreadWatch.positiveColor;
                }
                else
                {
                    this.dgvSpread[SpreadWatch.columnNames[7], i].Style.ForeColor = SpreadWatch.negativeColor;
                }
                if (this.spreadRows[i].CashNext.Spread > 0f)
                {
                    this.dgvSpread[SpreadWatch.columnNames[8], i].Style.ForeColor = SpreadWatch.positiveColor;
                }
                else
                {
                    this.dgvSpread[SpreadWatch.columnNames[8], i].Style.ForeColor = SpreadWatch.negativeColor;
                }
                if (this.spreadRows[i].NearNext.Spread > 0f)
                {
                    this.dgvSpread[SpreadWatch.columnNames[9], i].Style.ForeColor = SpreadWatch.positiveColor;
                }
                else
                {
                    this.dgvSpread[SpreadWatch.columnNames[9], i].Style.ForeColor = SpreadWatch.negativeColor;
                }
                if (this.spreadRows[i].NearFar.Spread > 0f)
                {
                    this.dgvSpread[SpreadWatch.columnNames[10], i].Style.ForeColor = SpreadWatch.positiveColor;
                }
                else
                {
                    this.dgvSpread[SpreadWatch.columnNames[10], i].Style.ForeColor = SpreadWatch.negativeColor;
                }
                if (this.spreadRows[i].NextFar.Spread > 0f)
                {
                    this.dgvSpread[SpreadWatch.columnNames[11], i].Style.ForeColor = SpreadWatch.positiveColor;
                }
                else
                {
                    this.dgvSpread[SpreadWatch.columnNames[11], i].Style.ForeColor = SpreadWatch.negativeColor;
                }
                // Expiry dates: near from NearNext.ExpiryDate, next from NearNext.OtherExpiryDate
                // and far from NextFar.OtherExpiryDate, each as seconds after baseDate. A leg left
                // at 0 shows baseDate itself.
                this.dgvSpread[SpreadWatch.columnNames[12], i].Value = this.baseDate.AddSeconds((double)this.spreadRows[i].NearNext.ExpiryDate).ToString(EmbeddedStringTable.ReadString(24959));
                this.dgvSpread[SpreadWatch.columnNames[13], i].Value = this.baseDate.AddSeconds((double)this.spreadRows[i].NearNext.OtherExpiryDate).ToString(EmbeddedStringTable.ReadString(24959));
                this.dgvSpread[SpreadWatch.columnNames[14], i].Value = this.baseDate.AddSeconds((double)this.spreadRows[i].NextFar.OtherExpiryDate).ToString(EmbeddedStringTable.ReadString(24959));
                // Days to expiry round up against the current local time: an expiry 2.25 days
                // ahead shows 3, and one 1.5 days past shows -1. These values change between
                // refreshes even when prices do not.
                this.dgvSpread[SpreadWatch.columnNames[15], i].Value = Math.Ceiling(this.baseDate.AddSeconds((double)this.spreadRows[i].NearNext.ExpiryDate).Subtract(DateTime.Now).TotalDays);
                this.dgvSpread[SpreadWatch.columnNames[16], i].Value = Math.Ceiling(this.baseDate.AddSeconds((double)this.spreadRows[i].NearNext.OtherExpiryDate).Subtract(DateTime.Now).TotalDays);
                this.dgvSpread[SpreadWatch.columnNames[17], i].Value = Math.Ceiling(this.baseDate.AddSeconds((double)this.spreadRows[i].NextFar.OtherExpiryDate).Subtract(DateTime.Now).TotalDays);
                i++;
            }
        }

        /// <summary>
        /// Collapses or expands the settings area. The panel docked at the top with the toggle
        /// button stays, and dgvSpread, docked Fill, takes the freed space.
        /// </summary>
        private void btnToggle_Click(object sender, EventArgs e)
        {
            if (this.isExpanded)
            {
                this.btnToggle.Image = Resources2.Exp_Down;
                this.grpSettings.Visible = false;
            }
            else
            {
                this.btnToggle.Image = Resources2.Exp_Up;
                this.grpSettings.Visible = true;
            }
            this.isExpanded = !this.isExpanded;
        }

        /// <summary>
        /// Loads the group picked in frmGroupSelect. RecordStore filters members by type and code;
        /// each member whose code is found in its exchange becomes a row, and members not found are
        /// skipped without leaving a gap. When the group has no members, nothing changes and the
        /// previous rows stay. Any exception is logged through ErrorLogger and swallowed, which can
        /// leave a partly filled grid.
        /// </summary>
        private void LoadGroup(char type, string code, bool updateName)
        {
            try
            {
                // Mode 1 is the only mode for which FillFutureLegs fills futures legs.
                int num = 1;
                this.groupManager.FilterMembersByGroup(type, code);
                if (this.groupManager.MemberResults.Length > 0)
                {
                    if (updateName)
                    {
                        this.txtGroupName.Text = frmGroupSelect.FGrName;
                    }
                    // Convert.ToByte on a char takes its character code and throws
                    // OverflowException above 255, which the catch below handles.
                    this.groupType = Convert.ToByte(type);
                    this.groupCode = code;
                    this.groupName = frmGroupSelect.FGrName;
                    // RowCount starts at the member count as an upper bound, so cells can be
                    // written at row num2 - 1 during the loop; it is cut back to the kept count
                    // after the loop.
                    this.dgvSpread.RowCount = this.groupManager.MemberResults.Length;
                    int num2 = 0;
                    for (int i = 0; i < this.groupManager.MemberResults.Length; i++)
                    {
                        int key = ErrorLogger.GetExchangeIndex(this.groupManager.MemberResults[i].Exch, this.groupManager.MemberResults[i].Code);
                        // num3 is the record index of the member within exchanges[key], or
                        // negative when FindScripIndex does not find the code; negative results
                        // are skipped.
                        int num3 = this.exchanges[key].FindScripIndex(this.groupManager.MemberResults[i].Code);
                        if (num3 >= 0)
                        {
                            num2++;
                            // spreadRows is not reset before this loop. Resizing to num2 keeps the
                            // elements already held up to that length, so a reused slot keeps any
                            // field the assignments below do not overwrite, while a newly added
                            // slot starts at default values.
                            Array.Resize<ScripRow>(ref this.spreadRows, num2);
                            // Each kept cash code is passed to SendScripCodeToIQSIfSelective with
                            // true; FillFutureLegs makes the same call for each futures leg it
                            // matches.
                            this.broadcastConverter.SendScripCodeToIQSIfSelective(this.groupManager.MemberResults[i].Exch, this.groupManager.MemberResults[i].Code, true);
                            this.dgvSpread[SpreadWatch.columnNames[0], num2 - 1].Value = this.groupManager.MemberResults[i].Exch;
                            this.dgvSpread[SpreadWatch.columnNames[1], num2 - 1].Value = this.groupManager.MemberResults[i].Code;
                            // ScripName is a char array. The string is trimmed of leading and
                            // trailing whitespace, and the trimmed Symbol is what FillFutureLegs
                            // compares against futures names.
                            this.dgvSpread[SpreadWatch.columnNames[2], num2 - 1].Value = new string(this.exchanges[key].ScripRecords[num3].ScripName).Trim();
                            this.spreadRows[num2 - 1].Symbol = new string(this.exchanges[key].ScripRecords[num3].ScripName).Trim();
                            // CashNear and CashNext share the cash leg as their first side;
                            // FillFutureLegs supplies the second side of each.
                            this.spreadRows[num2 - 1].CashNear.ExchangeChar = this.groupManager.MemberResults[i].Exch;
                            this.spreadRows[num2 - 1].CashNear.Code = this.groupManager.MemberResults[i].Code;
                            this.spreadRows[num2 - 1].CashNear.Index = num3;
                            this.spreadRows[num2 - 1].CashNext.ExchangeChar = this.groupManager.MemberResults[i].Exch;
                            this.spreadRows[num2 - 1].CashNext.Code = this.groupManager.MemberResults[i].Code;
                            this.spreadRows[num2 - 1].CashNext.Index = num3;
                            this.spreadRows[num2 - 1].Pair.Exchange = this.groupManager.MemberResults[i].Exch;
                            this.spreadRows[num2 - 1].Pair.Code = this.groupManager.MemberResults[i].Code;
                            this.spreadRows[num2 - 1].Pair.Index = num3;
                            // Passes the row index num2 - 1, so FillFutureLegs writes into the
                            // slot just added.
                            this.FillFutureLegs(this.groupManager.MemberResults[i].Exch, this.groupManager.MemberResults[i].Code, num, num2 - 1, this.spreadRows[num2 - 1].Symbol);
                            // Cell-level colours set here override RowsDefaultCellStyle and
                            // AlternatingRowsDefaultCellStyle for every column of the row.
                            for (int j = 0; j < this.dgvSpread.Columns.Count; j++)
                            {
                                this.dgvSpread.Rows[num2 - 1].Cells[j].Style.BackColor = Color.Black;
                                this.dgvSpread.Rows[num2 - 1].Cells[j].Style.ForeColor = Color.White;
                            }
                        }
                    }
                    // Example: 5 members of which 2 are not found leave recordCount at 3 and trim
                    // the 5 rows set earlier to 3.
                    this.recordCount = num2;
                    this.dgvSpread.RowCount = num2;
                }
            }
            catch (Exception exception)
            {
                ErrorLogger.LogError(exception);
            }
        }

        /// <summary>
        /// Rebuilds the rows for a group restored by LoadSettings, reading membership from the
        /// ScripGroups of each exchange instead of from RecordStore. Unlike LoadGroup, it clears
        /// the grid and spreadRows first, adds grid rows one at a time and has no exception
        /// handling.
        /// </summary>
        private void LoadSavedGroup(char type, string code, bool updateName)
        {
            int num = 1;
            if (updateName)
            {
                this.txtGroupName.Text = frmGroupSelect.FGrName;
            }
            this.groupType = Convert.ToByte(type);
            this.groupCode = code;
            // groupName is taken from frmGroupSelect.FGrName here, replacing the value
            // LoadSettings read. txtGroupName is left unchanged when updateName is false, and
            // btnSave_Click reads the name back from txtGroupName.
            this.groupName = frmGroupSelect.FGrName;
            this.dgvSpread.Rows.Clear();
            this.spreadRows = new SpreadWatch.ScripRow[0];
            int num2 = 0;
            int i = 0;
            // Every exchange is searched, so a group that matches in several exchanges adds rows
            // from each, in exchange order.
            while (i < this.exchanges.Length)
            {
                if (this.exchanges[i].ScripGroups != null && this.exchanges[i].ScripGroups.Length > 0)
                {
                    int j = 0;
                    while (j < this.exchanges[i].ScripGroups.Length)
                    {
                        // A group matches by label against frmGroupSelect.FGrName, or by Id
                        // against groupCode compared as text; Id 12 matches a saved code of "12"
                        // but not "012".
                        if (this.exchanges[i].ScripGroups[j].Label == frmGroupSelect.FGrName || Convert.ToString(this.exchanges[i].ScripGroups[j].Id) == this.groupCode)
                        {
                            int num3 = i;
                            // A matched group with null Codes shows a message and stops the whole
                            // load, leaving only the rows added from earlier exchanges.
                            if (this.exchanges[i].ScripGroups[j].Codes == null)
                            {
                                MessageBox.Show(EmbeddedStringTable.ReadString(23748), EmbeddedStringTable.ReadString(2443), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                return;
                            }
                            for (int k = 0; k < this.exchanges[i].ScripGroups[j].Codes.Length; k++)
                            {
                                // Codes holds record indexes into the ScripRecords of this
                                // exchange, not scrip codes; negative entries are skipped.
                                int num4 = this.exchanges[i].ScripGroups[j].Codes[k];
                                if (num4 >= 0)
                                {
                                    num2++;
                                    Array.Resize<ScripRow>(ref this.spreadRows, num2);
                                    // Exchange and code come from the record itself; the rest of
                                    // the row setup mirrors LoadGroup, with num4 as the record
                                    // index.
                                    this.broadcastConverter.SendScripCodeToIQSIfSelective(this.exchanges[num3].ScripRecords[num4].Exchange, this.exchanges[num3].ScripRecords[num4].ScripCode, true);
                                    this.dgvSpread.Rows.Add();
                                    this.dgvSpread[SpreadWatch.columnNames[0], num2 - 1].Value = this.exchanges[num3].ScripRecords[num4].Exchange;
                                    this.dgvSpread[SpreadWatch.columnNames[1], num2 - 1].Value = this.exchanges[num3].ScripRecords[num4].ScripCode;
                                    this.dgvSpread[SpreadWatch.columnNames[2], num2 - 1].Value = new string(this.exchanges[num3].ScripRecords[num4].ScripName).Trim();
                                    this.spreadRows[num2 - 1].Symbol = new string(this.exchanges[num3].ScripRecords[num4].ScripName).Trim();
                                    this.spreadRows[num2 - 1].CashNear.ExchangeChar = this.exchanges[num3].ScripRecords[num4].Exchange;
                                    this.spreadRows[num2 - 1].CashNear.Code = this.exchanges[num3].ScripRecords[num4].ScripCode;
                                    this.spreadRows[num2 - 1].CashNear.Index = num4;
                                    this.spreadRows[num2 - 1].CashNext.ExchangeChar = this.exchanges[num3].ScripRecords[num4].Exchange;
                                    this.spreadRows[num2 - 1].CashNext.Code = this.exchanges[num3].ScripRecords[num4].ScripCode;
                                    this.spreadRows[num2 - 1].CashNext.Index = num4;
                                    this.spreadRows[num2 - 1].Pair.Exchange = this.exchanges[num3].ScripRecords[num4].Exchange;
                                    this.spreadRows[num2 - 1].Pair.Code = this.exchanges[num3].ScripRecords[num4].ScripCode;
                                    this.spreadRows[num2 - 1].Pair.Index = num4;
                                    this.FillFutureLegs(this.exchanges[num3].ScripRecords[num4].Exchange, this.exchanges[num3].ScripRecords[num4].ScripCode, num, num2 - 1, this.spreadRows[num2 - 1].Symbol);
                                    for (int l = 0; l < this.dgvSpread.Columns.Count; l++)
                                    {
                                        this.dgvSpread.Rows[num2 - 1].Cells[l].Style.BackColor = Color.Black;
                                        this.dgvSpread.Rows[num2 - 1].Cells[l].Style.ForeColor = Color.White;
                                    }
                                }
                            }
                            // Only the first matching group in each exchange is used; the break
                            // leaves the group loop, and the outer loop moves to the next
                            // exchange.
                            break;
                        }
                        j++;
                    }
                }
                i++;
            }
        }

        /// <summary>
        /// Finds the futures records for the symbol of one row in exchanges[1] and stores their
        /// indexes, codes and expiries in the pairs of that row. It acts only for exchange 'N' with
        /// mode 1; any other call returns without changes. Expiries are classed as near, next and
        /// far by ValidTokens[0], [1] and [2]; a record matching none of them is ignored.
        /// </summary>
        private void FillFutureLegs(char exchange, int scripCode, int mode, int rowIndex, string symbol)
        {
            string lookupMode = EmbeddedStringTable.ReadString(9806);
            if (exchange == 'N')
            {
                if (mode != 1)
                {
                    return;
                }
                if (lookupMode == EmbeddedStringTable.ReadString(9806))
                {
                    int num = 0;
                    // The scan covers all RecordCount records and does not stop at a match. When
                    // several records share a symbol and an expiry, the last one scanned wins, but
                    // each match is still sent through SendScripCodeToIQSIfSelective.
                    while (num < this.exchanges[1].RecordCount)
                    {
                        // Compares the trimmed symbol with the first Segment characters of each
                        // record name; the string constructor throws if Segment is larger than the
                        // name array.
                        if (symbol == new string(this.exchanges[1].ScripRecords[num].ScripName, 0, (int)this.exchanges[1].ScripRecords[num].Segment))
                        {
                            // Only records with ProductType 1 or 3 and OptionType 0 qualify; all
                            // others are passed over.
                            if (this.exchanges[1].ScripRecords[num].ProductType == 1 || this.exchanges[1].ScripRecords[num].ProductType == 3)
                            {
                                if (this.exchanges[1].ScripRecords[num].OptionType == 0)
                                {
                                    // A near record fills the second side of CashNear and the
                                    // first side of NearNext and NearFar, and puts the near expiry
                                    // in NearNext.ExpiryDate.
                                    if (this.exchanges[1].ScripRecords[num].Expiry == this.exchanges[1].ValidTokens[0])
                                    {
                                        this.spreadRows[rowIndex].CashNear.OtherCode = this.exchanges[1].ScripRecords[num].ScripCode;
                                        this.spreadRows[rowIndex].CashNear.OtherIndex = num;
                                        // Futures legs get the exchange char that was passed in,
                                        // while their index refers to exchanges[1].
                                        this.spreadRows[rowIndex].NearFar.ExchangeChar = exchange;
                                        this.spreadRows[rowIndex].NearFar.Code = this.exchanges[1].ScripRecords[num].ScripCode;
                                        this.spreadRows[rowIndex].NearFar.Index = num;
                                        this.spreadRows[rowIndex].NearNext.ExchangeChar = exchange;
                                        this.spreadRows[rowIndex].NearNext.Code = this.exchanges[1].ScripRecords[num].ScripCode;
                                        this.spreadRows[rowIndex].NearNext.Index = num;
                                        this.spreadRows[rowIndex].NearNext.ExpiryDate = this.exchanges[1].ScripRecords[num].Expiry;
                                        this.broadcastConverter.SendScripCodeToIQSIfSelective(exchange, this.exchanges[1].ScripRecords[num].ScripCode, true);
                                    }
                                    else if (this.exchanges[1].ScripRecords[num].Expiry == this.exchanges[1].ValidTokens[1])
                                    {
                                        // A next record fills the second side of CashNext and
                                        // NearNext and the first side of NextFar, and puts the
                                        // next expiry in both NextFar.ExpiryDate and
                                        // NearNext.OtherExpiryDate.
                                        this.spreadRows[rowIndex].CashNext.OtherCode = this.exchanges[1].ScripRecords[num].ScripCode;
                                        this.spreadRows[rowIndex].CashNext.OtherIndex = num;
                                        this.spreadRows[rowIndex].NearNext.OtherCode = this.exchanges[1].ScripRecords[num].ScripCode;
                                        this.spreadRows[rowIndex].NearNext.OtherIndex = num;
                                        this.spreadRows[rowIndex].NextFar.ExchangeChar = exchange;
                                        this.spreadRows[rowIndex].NextFar.Code = this.exchanges[1].ScripRecords[num].ScripCode;
                                        this.spreadRows[rowIndex].NextFar.Index = num;
                                        this.spreadRows[rowIndex].NextFar.ExpiryDate = this.exchanges[1].ScripRecords[num].Expiry;
                                        this.spreadRows[rowIndex].NearNext.OtherExpiryDate = this.exchanges[1].ScripRecords[num].Expiry;
                                        this.broadcastConverter.SendScripCodeToIQSIfSelective(exchange, this.exchanges[1].ScripRecords[num].ScripCode, true);
                                    }
                                    else if (this.exchanges[1].ScripRecords[num].Expiry == this.exchanges[1].ValidTokens[2])
                                    {
                                        // A far record fills the second side of NearFar and
                                        // NextFar and puts the far expiry in
                                        // NextFar.OtherExpiryDate.
                                        this.spreadRows[rowIndex].NearFar.OtherCode = this.exchanges[1].ScripRecords[num].ScripCode;
                                        this.spreadRows[rowIndex].NearFar.OtherIndex = num;
                                        this.spreadRows[rowIndex].NextFar.OtherCode = this.exchanges[1].ScripRecords[num].ScripCode;
                                        this.spreadRows[rowIndex].NextFar.OtherIndex = num;
                                        this.spreadRows[rowIndex].NextFar.OtherExpiryDate = this.exchanges[1].ScripRecords[num].Expiry;
                                        this.broadcastConverter.SendScripCodeToIQSIfSelective(exchange, this.exchanges[1].ScripRecords[num].ScripCode, true);
                                    }
                                }
                            }
                        }
                        num++;
                    }
                }
            }
        }

        /// <summary>
        /// Shows or hides the CashNear spread column, columnNames[7]. Each grid column is compared
        /// with the one looked up by name, so only that column changes. The column starts hidden
        /// and the box unchecked, so the two agree from the start.
        /// </summary>
        private void chkSpread1_CheckedChanged(object sender, EventArgs e)
        {
            if (!this.chkSpread1.Checked)
            {
                for (int i = 0; i < this.dgvSpread.ColumnCount; i++)
                {
                    if (this.dgvSpread.Columns[i] == this.dgvSpread.Columns[SpreadWatch.columnNames[7]])
                    {
                        this.dgvSpread.Columns[i].Visible = false;
                    }
                }
                return;
            }
            if (this.chkSpread1.Checked)
            {
                for (int j = 0; j < this.dgvSpread.ColumnCount; j++)
                {
                    if (this.dgvSpread.Columns[j] == this.dgvSpread.Columns[SpreadWatch.columnNames[7]])
                    {
                        this.dgvSpread.Columns[j].Visible = true;
                    }
                }
            }
        }

        /// <summary>
        /// Same pattern for the CashNext spread column, columnNames[8].
        /// </summary>
        private void chkSpread2_CheckedChanged(object sender, EventArgs e)
        {
            if (!this.chkSpread2.Checked)
            {
                for (int i = 0; i < this.dgvSpread.ColumnCount; i++)
                {
                    if (this.dgvSpread.Columns[i] == this.dgvSpread.Columns[SpreadWatch.columnNames[8]])
                    {
                        this.dgvSpread.Columns[i].Visible = false;
                    }
                }
                return;
            }
            if (this.chkSpread2.Checked)
            {
                for (int j = 0; j < this.dgvSpread.ColumnCount; j++)
                {
                    if (this.dgvSpread.Columns[j] == this.dgvSpread.Columns[SpreadWatch.columnNames[8]])
                    {
                        this.dgvSpread.Columns[j].Visible = true;
                    }
                }
            }
        }

        /// <summary>
        /// Same pattern for the NearNext spread column, columnNames[9].
        /// </summary>
        private void chkSpread3_CheckedChanged(object sender, EventArgs e)
        {
            if (!this.chkSpread3.Checked)
            {
                for (int i = 0; i < this.dgvSpread.ColumnCount; i++)
                {
                    if (this.dgvSpread.Columns[i] == this.dgvSpread.Columns[SpreadWatch.columnNames[9]])
                    {
                        this.dgvSpread.Columns[i].Visible = false;
                    }
                }
                return;
            }
            if (this.chkSpread3.Checked)
            {
                for (int j = 0; j < this.dgvSpread.ColumnCount; j++)
                {
                    if (this.dgvSpread.Columns[j] == this.dgvSpread.Columns[SpreadWatch.columnNames[9]])
                    {
                        this.dgvSpread.Columns[j].Visible = true;
                    }
                }
            }
        }

        /// <summary>
        /// Same pattern for the NearFar spread column, columnNames[10].
        /// </summary>
        private void chkSpread4_CheckedChanged(object sender, EventArgs e)
        {
            if (!this.chkSpread4.Checked)
            {
                for (int i = 0; i < this.dgvSpread.ColumnCount; i++)
                {
                    if (this.dgvSpread.Columns[i] == this.dgvSpread.Columns[SpreadWatch.columnNames[10]])
                    {
                        this.dgvSpread.Columns[i].Visible = false;
                    }
                }
                return;
            }
            if (this.chkSpread4.Checked)
            {
                for (int j = 0; j < this.dgvSpread.ColumnCount; j++)
                {
                    if (this.dgvSpread.Columns[j] == this.dgvSpread.Columns[SpreadWatch.columnNames[10]])
                    {
                        this.dgvSpread.Columns[j].Visible = true;
                    }
                }
            }
        }

        /// <summary>
        /// Same pattern for the NextFar spread column, columnNames[11].
        /// </summary>
        private void chkSpread5_CheckedChanged(object sender, EventArgs e)
        {
            if (!this.chkSpread5.Checked)
            {
                for (int i = 0; i < this.dgvSpread.ColumnCount; i++)
                {
                    if (this.dgvSpread.Columns[i] == this.dgvSpread.Columns[SpreadWatch.columnNames[11]])
                    {
                        this.dgvSpread.Columns[i].Visible = false;
                    }
                }
                return;
            }
            if (this.chkSpread5.Checked)
            {
                for (int j = 0; j < this.dgvSpread.ColumnCount; j++)
                {
                    if (this.dgvSpread.Columns[j] == this.dgvSpread.Columns[SpreadWatch.columnNames[11]])
                    {
                        this.dgvSpread.Columns[j].Visible = true;
                    }
                }
            }
        }

        /// <summary>
        /// Shows or hides the three days-to-expiry columns, columnNames[15] to [17], together.
        /// </summary>
        private void chkDaysToExpiry_CheckedChanged(object sender, EventArgs e)
        {
            if (!this.chkDaysToExpiry.Checked)
            {
                for (int i = 0; i < this.dgvSpread.ColumnCount; i++)
                {
                    if (this.dgvSpread.Columns[i] == this.dgvSpread.Columns[SpreadWatch.columnNames[15]] || this.dgvSpread.Columns[i] == this.dgvSpread.Columns[SpreadWatch.columnNames[16]] || this.dgvSpread.Columns[i] == this.dgvSpread.Columns[SpreadWatch.columnNames[17]])
                    {
                        this.dgvSpread.Columns[i].Visible = false;
                    }
                }
                return;
            }
            if (this.chkDaysToExpiry.Checked)
            {
                for (int j = 0; j < this.dgvSpread.ColumnCount; j++)
                {
                    if (this.dgvSpread.Columns[j] == this.dgvSpread.Columns[SpreadWatch.columnNames[15]] || this.dgvSpread.Columns[j] == this.dgvSpread.Columns[SpreadWatch.columnNames[16]] || this.dgvSpread.Columns[j] == this.dgvSpread.Columns[SpreadWatch.columnNames[17]])
                    {
                        this.dgvSpread.Columns[j].Visible = true;
                    }
                }
            }
        }

        /// <summary>
        /// Shows or hides the three expiry date columns, columnNames[12] to [14], together.
        /// </summary>
        private void chkExpiryDate_CheckedChanged(object sender, EventArgs e)
        {
            if (!this.chkExpiryDate.Checked)
            {
                for (int i = 0; i < this.dgvSpread.ColumnCount; i++)
                {
                    if (this.dgvSpread.Columns[i] == this.dgvSpread.Columns[SpreadWatch.columnNames[12]] || this.dgvSpread.Columns[i] == this.dgvSpread.Columns[SpreadWatch.columnNames[13]] || this.dgvSpread.Columns[i] == this.dgvSpread.Columns[SpreadWatch.columnNames[14]])
                    {
                        this.dgvSpread.Columns[i].Visible = false;
                    }
                }
                return;
            }
            if (this.chkExpiryDate.Checked)
            {
                for (int j = 0; j < this.dgvSpread.ColumnCount; j++)
                {
                    if (this.dgvSpread.Columns[j] == this.dgvSpread.Columns[SpreadWatch.columnNames[12]] || this.dgvSpread.Columns[j] == this.dgvSpread.Columns[SpreadWatch.columnNames[13]] || this.dgvSpread.Columns[j] == this.dgvSpread.Columns[SpreadWatch.columnNames[14]])
                    {
                        this.dgvSpread.Columns[j].Visible = true;
                    }
                }
            }
        }

        /// <summary>
        /// Checking enables the bound boxes. Unchecking resets both to the same default string
        /// before disabling them, so a file saved while unchecked stores that default.
        /// </summary>
        private void chkRange_CheckedChanged(object sender, EventArgs e)
        {
            if (this.chkRange.Checked)
            {
                this.txtMin.Enabled = true;
                this.txtMax.Enabled = true;
                return;
            }
            if (!this.chkRange.Checked)
            {
                this.txtMin.Text = EmbeddedStringTable.ReadString(9258);
                this.txtMax.Text = EmbeddedStringTable.ReadString(9258);
                this.txtMin.Enabled = false;
                this.txtMax.Enabled = false;
            }
        }

        /// <summary>
        /// Writes the current group and display choices as key/value pairs in one INI section,
        /// whose name is the same string as the form title. Booleans are written with
        /// bool.ToString, giving True or False, which Convert.ToBoolean in LoadSettings parses
        /// back. Nothing is written when the dialog is cancelled.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            string str = BroadCastConverterObj.StudyDirectory;
            this.saveFileDialog.InitialDirectory = str;
            this.saveFileDialog.Filter = EmbeddedStringTable.ReadString(24982);
            this.saveFileDialog.Title = EmbeddedStringTable.ReadString(25017);
            DialogResult dialogResult = this.saveFileDialog.ShowDialog();
            if (dialogResult.Equals(DialogResult.OK))
            {
                IniFile iniFile = new IniFile(this.saveFileDialog.FileName);
                iniFile.IniWriteValue(EmbeddedStringTable.ReadString(25044), EmbeddedStringTable.ReadString(25069), this.groupType.ToString());
                iniFile.IniWriteValue(EmbeddedStringTable.ReadString(25044), EmbeddedStringTable.ReadString(25080), this.groupCode);
                // The saved name comes from txtGroupName, and groupName is updated to match before
                // it is written.
                this.groupName = this.txtGroupName.Text;
                iniFile.IniWriteValue(EmbeddedStringTable.ReadString(25044), EmbeddedStringTable.ReadString(25091), this.groupName);
                iniFile.IniWriteValue(EmbeddedStringTable.ReadString(25044), EmbeddedStringTable.ReadString(25116), this.chkRange.Checked.ToString());
                iniFile.IniWriteValue(EmbeddedStringTable.ReadString(25044), EmbeddedStringTable.ReadString(25139), this.txtMin.Text);
                iniFile.IniWriteValue(EmbeddedStringTable.ReadString(25044), EmbeddedStringTable.ReadString(25152), this.txtMax.Text);
                // Keys are written in the order spread1, spread2, spread5, spread3, spread4; the
                // order does not matter because LoadSettings reads each one by its key.
                iniFile.IniWriteValue(EmbeddedStringTable.ReadString(25044), EmbeddedStringTable.ReadString(25165), this.chkSpread1.Checked.ToString());
                iniFile.IniWriteValue(EmbeddedStringTable.ReadString(25044), EmbeddedStringTable.ReadString(25188), this.chkSpread2.Checked.ToString());
                iniFile.IniWriteValue(EmbeddedStringTable.ReadString(25044), EmbeddedStringTable.ReadString(25205), this.chkSpread5.Checked.ToString());
                iniFile.IniWriteValue(EmbeddedStringTable.ReadString(25044), EmbeddedStringTable.ReadString(25220), this.chkSpread3.Checked.ToString());
                iniFile.IniWriteValue(EmbeddedStringTable.ReadString(25044), EmbeddedStringTable.ReadString(25243), this.chkSpread4.Checked.ToString());
                iniFile.IniWriteValue(EmbeddedStringTable.ReadString(25044), EmbeddedStringTable.ReadString(25264), this.chkSymbol.Checked.ToString());
                iniFile.IniWriteValue(EmbeddedStringTable.ReadString(25044), EmbeddedStringTable.ReadString(25277), this.chkPrices.Checked.ToString());
                iniFile.IniWriteValue(EmbeddedStringTable.ReadString(25044), EmbeddedStringTable.ReadString(25288), this.chkExpiryDate.Checked.ToString());
                iniFile.IniWriteValue(EmbeddedStringTable.ReadString(25044), EmbeddedStringTable.ReadString(25301), this.chkDaysToExpiry.Checked.ToString());
                MessageBox.Show(EmbeddedStringTable.ReadString(25324), EmbeddedStringTable.ReadString(25389), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
        }

        /// <summary>
        /// Each click replaces the OpenFileDialog created in InitializeComponent with a new one, so
        /// settings made there, such as its FileName, do not carry over. LoadSettings runs only on
        /// OK.
        /// </summary>
        private void btnOpen_Click(object sender, EventArgs e)
        {
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.openFileDialog.InitialDirectory = BroadCastConverterObj.StudyDirectory;
            this.openFileDialog.Filter = EmbeddedStringTable.ReadString(24982);
            this.openFileDialog.Title = EmbeddedStringTable.ReadString(25400);
            DialogResult dialogResult = this.openFileDialog.ShowDialog();
            if (dialogResult == DialogResult.OK)
            {
                this.LoadSettings(this.openFileDialog.FileName);
            }
        }

        /// <summary>
        /// Restores a file written by btnSave_Click. It reads the path from
        /// openFileDialog.FileName, not from fileName, so it must run while that dialog still holds
        /// the chosen path. Setting each Checked property raises CheckedChanged when the value
        /// changes, which shows or hides the matching columns just as a click would.
        /// </summary>
        private void LoadSettings(string fileName)
        {
            IniFile iniFile = new IniFile(this.openFileDialog.FileName);
            if (File.Exists(this.openFileDialog.FileName))
            {
                // Convert.ToByte parses the number text saved from groupType, so "71" becomes 71
                // again, and LoadSavedGroup turns it back into the char through Convert.ToChar.
                this.groupType = Convert.ToByte(iniFile.IniReadValue(EmbeddedStringTable.ReadString(25044), EmbeddedStringTable.ReadString(25069)));
                this.groupCode = iniFile.IniReadValue(EmbeddedStringTable.ReadString(25044), EmbeddedStringTable.ReadString(25080));
                this.groupName = iniFile.IniReadValue(EmbeddedStringTable.ReadString(25044), EmbeddedStringTable.ReadString(25091));
                this.txtGroupName.Text = this.groupName;
                // chkRange is restored before txtMin and txtMax, so the reset that
                // chkRange_CheckedChanged does on unchecking happens first, and the saved bounds
                // then overwrite it.
                this.chkRange.Checked = Convert.ToBoolean(iniFile.IniReadValue(EmbeddedStringTable.ReadString(25044), EmbeddedStringTable.ReadString(25116)));
                this.txtMin.Text = iniFile.IniReadValue(EmbeddedStringTable.ReadString(25044), EmbeddedStringTable.ReadString(25139));
                this.txtMax.Text = iniFile.IniReadValue(EmbeddedStringTable.ReadString(25044), EmbeddedStringTable.ReadString(25152));
                this.chkSpread1.Checked = Convert.ToBoolean(iniFile.IniReadValue(EmbeddedStringTable.ReadString(25044), EmbeddedStringTable.ReadString(25165)));
                this.chkSpread2.Checked = Convert.ToBoolean(iniFile.IniReadValue(EmbeddedStringTable.ReadString(25044), EmbeddedStringTable.ReadString(25188)));
                this.chkSpread5.Checked = Convert.ToBoolean(iniFile.IniReadValue(EmbeddedStringTable.ReadString(25044), EmbeddedStringTable.ReadString(25205)));
                this.chkSpread3.Checked = Convert.ToBoolean(iniFile.IniReadValue(EmbeddedStringTable.ReadString(25044), EmbeddedStringTable.ReadString(25220)));
                this.chkSpread4.Checked = Convert.ToBoolean(iniFile.IniReadValue(EmbeddedStringTable.ReadString(25044), EmbeddedStringTable.ReadString(25243)));
                this.chkSymbol.Checked = Convert.ToBoolean(iniFile.IniReadValue(EmbeddedStringTable.ReadString(25044), EmbeddedStringTable.ReadString(25264)));
                this.chkPrices.Checked = Convert.ToBoolean(iniFile.IniReadValue(EmbeddedStringTable.ReadString(25044), EmbeddedStringTable.ReadString(25277)));
                this.chkExpiryDate.Checked = Convert.ToBoolean(iniFile.IniReadValue(EmbeddedStringTable.ReadString(25044), EmbeddedStringTable.ReadString(25288)));
                this.chkDaysToExpiry.Checked = Convert.ToBoolean(iniFile.IniReadValue(EmbeddedStringTable.ReadString(25044), EmbeddedStringTable.ReadString(25301)));
                // updateName false keeps the name just read from the file in txtGroupName.
                this.LoadSavedGroup(Convert.ToChar(this.groupType), this.groupCode, false);
            }
        }

        /// <summary>
        /// Lets the form really close when there are no ticks, or when the owner, the application,
        /// Windows or Task Manager ends it. Any other close, such as the user or Escape, is
        /// cancelled and the form is hidden, so its loaded group and grid stay for the next time it
        /// is shown.
        /// </summary>
        private void SpreadWatch_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (broadcastConverter.TickCount == 0 || e.CloseReason == CloseReason.FormOwnerClosing || e.CloseReason == CloseReason.ApplicationExitCall ||
                e.CloseReason == CloseReason.WindowsShutDown || e.CloseReason == CloseReason.TaskManagerClosing) return;
            this.Hide();
            e.Cancel = true;
        }

        /// <summary>
        /// Disposes the container from InitializeComponent, and through it the ToolTip, before the
        /// base form disposes its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout. The grid is added to the form first and the settings group last, so
        /// docking puts grpSettings at the top, pnlToggle below it and dgvSpread in the remaining
        /// space. The 18 col* columns are added in columnNames order. The exchange and code
        /// columns, the five spreads and all expiry and day columns start hidden, while chkSymbol
        /// and chkPrices start checked and disabled.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            DataGridViewCellStyle dataGridViewCellStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle3 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle4 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle5 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle6 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle7 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle8 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle9 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle10 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle11 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle12 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle13 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle14 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle15 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle16 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle17 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle18 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle19 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle20 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle21 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle22 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle23 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle24 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle25 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle26 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle27 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle28 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle29 = new DataGridViewCellStyle();
            this.lblFilter = new Label();
            this.cmbFilter = new ComboBox();
            this.grpSettings = new GroupBox();
            this.lblInfo3 = new Label();
            this.lblInfo2 = new Label();
            this.lblInfo1 = new Label();
            this.grpDisplay = new GroupBox();
            this.chkPrices = new CheckBox();
            this.chkExpiryDate = new CheckBox();
            this.chkSymbol = new CheckBox();
            this.chkDaysToExpiry = new CheckBox();
            this.grpGroup = new GroupBox();
            this.btnSave = new Button();
            this.btnOpen = new Button();
            this.txtGroupName = new TextBox();
            this.btnSelectGroup = new Button();
            this.btnRefresh = new Button();
            this.chkRange = new CheckBox();
            this.lblTo = new Label();
            this.txtMax = new TextBox();
            this.txtMin = new TextBox();
            this.grpSpreads = new GroupBox();
            this.chkSpread5 = new CheckBox();
            this.chkSpread4 = new CheckBox();
            this.chkSpread3 = new CheckBox();
            this.chkSpread2 = new CheckBox();
            this.chkSpread1 = new CheckBox();
            this.dgvSpread = new DataGridView();
            this.colExchange = new DataGridViewTextBoxColumn();
            this.colCode = new DataGridViewTextBoxColumn();
            this.colSymbol = new DataGridViewTextBoxColumn();
            this.colCashPrice = new DataGridViewTextBoxColumn();
            this.colNearPrice = new DataGridViewTextBoxColumn();
            this.colNextPrice = new DataGridViewTextBoxColumn();
            this.colFarPrice = new DataGridViewTextBoxColumn();
            this.colSpread1 = new DataGridViewTextBoxColumn();
            this.colSpread2 = new DataGridViewTextBoxColumn();
            this.colSpread3 = new DataGridViewTextBoxColumn();
            this.colSpread4 = new DataGridViewTextBoxColumn();
            this.colSpread5 = new DataGridViewTextBoxColumn();
            this.colNearExpiry = new DataGridViewTextBoxColumn();
            this.colNextExpiry = new DataGridViewTextBoxColumn();
            this.colFarExpiry = new DataGridViewTextBoxColumn();
            this.colNearDays = new DataGridViewTextBoxColumn();
            this.colNextDays = new DataGridViewTextBoxColumn();
            this.colFarDays = new DataGridViewTextBoxColumn();
            this.extraColumn1 = new DataGridViewTextBoxColumn();
            this.extraColumn2 = new DataGridViewTextBoxColumn();
            this.extraColumn3 = new DataGridViewTextBoxColumn();
            this.extraColumn4 = new DataGridViewTextBoxColumn();
            this.extraColumn5 = new DataGridViewTextBoxColumn();
            this.extraColumn6 = new DataGridViewTextBoxColumn();
            this.extraColumn7 = new DataGridViewTextBoxColumn();
            this.extraColumn8 = new DataGridViewTextBoxColumn();
            this.extraColumn9 = new DataGridViewTextBoxColumn();
            this.extraColumn10 = new DataGridViewTextBoxColumn();
            this.extraColumn11 = new DataGridViewTextBoxColumn();
            this.extraColumn12 = new DataGridViewTextBoxColumn();
            this.extraColumn13 = new DataGridViewTextBoxColumn();
            this.extraColumn14 = new DataGridViewTextBoxColumn();
            this.extraColumn15 = new DataGridViewTextBoxColumn();
            this.extraColumn16 = new DataGridViewTextBoxColumn();
            this.extraColumn17 = new DataGridViewTextBoxColumn();
            this.extraColumn18 = new DataGridViewTextBoxColumn();
            this.saveFileDialog = new SaveFileDialog();
            this.openFileDialog = new OpenFileDialog();
            this.pnlToggle = new Panel();
            this.btnToggle = new Button();
            this.toolTip = new ToolTip(this.components);
            this.grpSettings.SuspendLayout();
            this.grpDisplay.SuspendLayout();
            this.grpGroup.SuspendLayout();
            this.grpSpreads.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvSpread)).BeginInit();
            this.pnlToggle.SuspendLayout();
            base.SuspendLayout();
            this.lblFilter.AutoSize = true;
            this.lblFilter.Location = new Point(209, 17);
            this.lblFilter.Name = EmbeddedStringTable.ReadString(63);
            this.lblFilter.Size = new Size(46, 13);
            this.lblFilter.TabIndex = 2;
            this.lblFilter.Text = EmbeddedStringTable.ReadString(25441);
            this.cmbFilter.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbFilter.FormattingEnabled = true;
            this.cmbFilter.Location = new Point(264, 14);
            this.cmbFilter.Name = EmbeddedStringTable.ReadString(25458);
            this.cmbFilter.Size = new Size(109, 21);
            this.cmbFilter.TabIndex = 3;
            this.grpSettings.Controls.Add(this.lblInfo3);
            this.grpSettings.Controls.Add(this.lblInfo2);
            this.grpSettings.Controls.Add(this.lblInfo1);
            this.grpSettings.Controls.Add(this.grpDisplay);
            this.grpSettings.Controls.Add(this.grpGroup);
            this.grpSettings.Controls.Add(this.grpSpreads);
            this.grpSettings.Dock = DockStyle.Top;
            this.grpSettings.Location = new Point(0, 0);
            this.grpSettings.Name = EmbeddedStringTable.ReadString(18113);
            this.grpSettings.Size = new Size(741, 179);
            this.grpSettings.TabIndex = 4;
            this.grpSettings.TabStop = false;
            this.grpSettings.Text = EmbeddedStringTable.ReadString(25481);
            this.lblInfo3.AutoSize = true;
            this.lblInfo3.Location = new Point(549, 150);
            this.lblInfo3.Name = EmbeddedStringTable.ReadString(15357);
            this.lblInfo3.Size = new Size(171, 13);
            this.lblInfo3.TabIndex = 12;
            this.lblInfo3.Text = EmbeddedStringTable.ReadString(25516);
            this.lblInfo2.AutoSize = true;
            this.lblInfo2.Location = new Point(549, 123);
            this.lblInfo2.Name = EmbeddedStringTable.ReadString(15396);
            this.lblInfo2.Size = new Size(138, 13);
            this.lblInfo2.TabIndex = 11;
            this.lblInfo2.Text = EmbeddedStringTable.ReadString(25583);
            this.lblInfo1.AutoSize = true;
            this.lblInfo1.Location = new Point(549, 96);
            this.lblInfo1.Name = EmbeddedStringTable.ReadString(451);
            this.lblInfo1.Size = new Size(144, 13);
            this.lblInfo1.TabIndex = 10;
            this.lblInfo1.Text = EmbeddedStringTable.ReadString(25636);
            this.grpDisplay.Controls.Add(this.chkPrices);
            this.grpDisplay.Controls.Add(this.chkExpiryDate);
            this.grpDisplay.Controls.Add(this.chkSymbol);
            this.grpDisplay.Controls.Add(this.chkDaysToExpiry);
            this.grpDisplay.Location = new Point(310, 100);
            this.grpDisplay.Name = EmbeddedStringTable.ReadString(25691);
            this.grpDisplay.Size = new Size(233, 67);
            this.grpDisplay.TabIndex = 6;
            this.grpDisplay.TabStop = false;
            this.grpDisplay.Text = EmbeddedStringTable.ReadString(25712);
            this.chkPrices.AutoSize = true;
            this.chkPrices.Checked = true;
            this.chkPrices.CheckState = CheckState.Checked;
            this.chkPrices.Enabled = false;
            this.chkPrices.Location = new Point(112, 21);
            this.chkPrices.Name = EmbeddedStringTable.ReadString(25727);
            this.chkPrices.Size = new Size(54, 17);
            this.chkPrices.TabIndex = 15;
            this.chkPrices.Text = EmbeddedStringTable.ReadString(25277);
            this.chkPrices.UseVisualStyleBackColor = true;
            this.chkExpiryDate.AutoSize = true;
            this.chkExpiryDate.Location = new Point(11, 44);
            this.chkExpiryDate.Name = EmbeddedStringTable.ReadString(25750);
            this.chkExpiryDate.Size = new Size(85, 17);
            this.chkExpiryDate.TabIndex = 14;
            this.chkExpiryDate.Text = EmbeddedStringTable.ReadString(25769);
            this.chkExpiryDate.UseVisualStyleBackColor = true;
            this.chkExpiryDate.CheckedChanged += new EventHandler(this.chkExpiryDate_CheckedChanged);
            this.chkSymbol.AutoSize = true;
            this.chkSymbol.Checked = true;
            this.chkSymbol.CheckState = CheckState.Checked;
            this.chkSymbol.Enabled = false;
            this.chkSymbol.Location = new Point(11, 21);
            this.chkSymbol.Name = EmbeddedStringTable.ReadString(25794);
            this.chkSymbol.Size = new Size(60, 17);
            this.chkSymbol.TabIndex = 13;
            this.chkSymbol.Text = EmbeddedStringTable.ReadString(25264);
            this.chkSymbol.UseVisualStyleBackColor = true;
            this.chkDaysToExpiry.AutoSize = true;
            this.chkDaysToExpiry.Location = new Point(112, 44);
            this.chkDaysToExpiry.Name = EmbeddedStringTable.ReadString(25813);
            this.chkDaysToExpiry.Size = new Size(97, 17);
            this.chkDaysToExpiry.TabIndex = 12;
            this.chkDaysToExpiry.Text = EmbeddedStringTable.ReadString(25838);
            this.chkDaysToExpiry.UseVisualStyleBackColor = true;
            this.chkDaysToExpiry.CheckedChanged += new EventHandler(this.chkDaysToExpiry_CheckedChanged);
            this.grpGroup.Controls.Add(this.btnSave);
            this.grpGroup.Controls.Add(this.btnOpen);
            this.grpGroup.Controls.Add(this.txtGroupName);
            this.grpGroup.Controls.Add(this.btnSelectGroup);
            this.grpGroup.Controls.Add(this.btnRefresh);
            this.grpGroup.Controls.Add(this.lblFilter);
            this.grpGroup.Controls.Add(this.chkRange);
            this.grpGroup.Controls.Add(this.lblTo);
            this.grpGroup.Controls.Add(this.txtMax);
            this.grpGroup.Controls.Add(this.txtMin);
            this.grpGroup.Controls.Add(this.cmbFilter);
            this.grpGroup.Location = new Point(13, 23);
            this.grpGroup.Name = EmbeddedStringTable.ReadString(22332);
            this.grpGroup.Size = new Size(530, 71);
            this.grpGroup.TabIndex = 9;
            this.grpGroup.TabStop = false;
            this.btnSave.Location = new Point(239, 40);
            this.btnSave.Name = EmbeddedStringTable.ReadString(25867);
            this.btnSave.Size = new Size(63, 25);
            this.btnSave.TabIndex = 11;
            this.btnSave.Text = EmbeddedStringTable.ReadString(25884);
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new EventHandler(this.btnSave_Click);
            this.btnOpen.Location = new Point(168, 41);
            this.btnOpen.Name = EmbeddedStringTable.ReadString(21740);
            this.btnOpen.Size = new Size(62, 25);
            this.btnOpen.TabIndex = 10;
            this.btnOpen.Text = EmbeddedStringTable.ReadString(21757);
            this.btnOpen.UseVisualStyleBackColor = true;
            this.btnOpen.Click += new EventHandler(this.btnOpen_Click);
            this.txtGroupName.Location = new Point(92, 14);
            this.txtGroupName.Name = EmbeddedStringTable.ReadString(25893);
            this.txtGroupName.Size = new Size(109, 20);
            this.txtGroupName.TabIndex = 9;
            this.txtGroupName.TextAlign = HorizontalAlignment.Center;
            this.btnSelectGroup.Location = new Point(6, 16);
            this.btnSelectGroup.Name = EmbeddedStringTable.ReadString(25908);
            this.btnSelectGroup.Size = new Size(78, 35);
            this.btnSelectGroup.TabIndex = 6;
            this.btnSelectGroup.Text = EmbeddedStringTable.ReadString(21789);
            this.btnSelectGroup.UseVisualStyleBackColor = true;
            this.btnSelectGroup.Click += new EventHandler(this.btnSelectGroup_Click);
            this.btnRefresh.Location = new Point(92, 41);
            this.btnRefresh.Name = EmbeddedStringTable.ReadString(25929);
            this.btnRefresh.Size = new Size(68, 25);
            this.btnRefresh.TabIndex = 5;
            this.btnRefresh.Text = EmbeddedStringTable.ReadString(25952);
            this.btnRefresh.UseVisualStyleBackColor = true;
            this.btnRefresh.Click += new EventHandler(this.btnRefresh_Click);
            this.chkRange.AutoSize = true;
            this.chkRange.Location = new Point(386, 14);
            this.chkRange.Name = EmbeddedStringTable.ReadString(25967);
            this.chkRange.Size = new Size(120, 17);
            this.chkRange.TabIndex = 6;
            this.chkRange.Text = EmbeddedStringTable.ReadString(25990);
            this.chkRange.UseVisualStyleBackColor = true;
            this.chkRange.Visible = false;
            this.chkRange.CheckedChanged += new EventHandler(this.chkRange_CheckedChanged);
            this.lblTo.AutoSize = true;
            this.lblTo.Location = new Point(438, 46);
            this.lblTo.Name = EmbeddedStringTable.ReadString(15383);
            this.lblTo.Size = new Size(20, 13);
            this.lblTo.TabIndex = 5;
            this.lblTo.Text = EmbeddedStringTable.ReadString(26029);
            this.lblTo.Visible = false;
            this.txtMax.Location = new Point(461, 43);
            this.txtMax.Name = EmbeddedStringTable.ReadString(26034);
            this.txtMax.Size = new Size(59, 20);
            this.txtMax.TabIndex = 8;
            this.txtMax.Text = EmbeddedStringTable.ReadString(9258);
            this.txtMax.TextAlign = HorizontalAlignment.Right;
            this.txtMax.Visible = false;
            this.txtMin.Location = new Point(373, 43);
            this.txtMin.Name = EmbeddedStringTable.ReadString(26051);
            this.txtMin.Size = new Size(59, 20);
            this.txtMin.TabIndex = 7;
            this.txtMin.Text = EmbeddedStringTable.ReadString(9258);
            this.txtMin.TextAlign = HorizontalAlignment.Right;
            this.txtMin.Visible = false;
            this.grpSpreads.Controls.Add(this.chkSpread5);
            this.grpSpreads.Controls.Add(this.chkSpread4);
            this.grpSpreads.Controls.Add(this.chkSpread3);
            this.grpSpreads.Controls.Add(this.chkSpread2);
            this.grpSpreads.Controls.Add(this.chkSpread1);
            this.grpSpreads.Location = new Point(12, 100);
            this.grpSpreads.Name = EmbeddedStringTable.ReadString(26068);
            this.grpSpreads.Size = new Size(295, 67);
            this.grpSpreads.TabIndex = 5;
            this.grpSpreads.TabStop = false;
            this.grpSpreads.Text = EmbeddedStringTable.ReadString(26097);
            this.chkSpread5.AutoSize = true;
            this.chkSpread5.Location = new Point(210, 22);
            this.chkSpread5.Name = EmbeddedStringTable.ReadString(26112);
            this.chkSpread5.Size = new Size(66, 17);
            this.chkSpread5.TabIndex = 11;
            this.chkSpread5.Text = EmbeddedStringTable.ReadString(26133);
            this.toolTip.SetToolTip(this.chkSpread5, EmbeddedStringTable.ReadString(26150));
            this.chkSpread5.UseVisualStyleBackColor = true;
            this.chkSpread5.CheckedChanged += new EventHandler(this.chkSpread5_CheckedChanged);
            this.chkSpread4.AutoSize = true;
            this.chkSpread4.Location = new Point(115, 44);
            this.chkSpread4.Name = EmbeddedStringTable.ReadString(26235);
            this.chkSpread4.Size = new Size(67, 17);
            this.chkSpread4.TabIndex = 10;
            this.chkSpread4.Text = EmbeddedStringTable.ReadString(26262);
            this.toolTip.SetToolTip(this.chkSpread4, EmbeddedStringTable.ReadString(26279));
            this.chkSpread4.UseVisualStyleBackColor = true;
            this.chkSpread4.CheckedChanged += new EventHandler(this.chkSpread4_CheckedChanged);
            this.chkSpread3.AutoSize = true;
            this.chkSpread3.Location = new Point(115, 20);
            this.chkSpread3.Name = EmbeddedStringTable.ReadString(26364);
            this.chkSpread3.Size = new Size(74, 17);
            this.chkSpread3.TabIndex = 9;
            this.chkSpread3.Text = EmbeddedStringTable.ReadString(26393);
            this.toolTip.SetToolTip(this.chkSpread3, EmbeddedStringTable.ReadString(26412));
            this.chkSpread3.UseVisualStyleBackColor = true;
            this.chkSpread3.CheckedChanged += new EventHandler(this.chkSpread3_CheckedChanged);
            this.chkSpread2.AutoSize = true;
            this.chkSpread2.Location = new Point(6, 44);
            this.chkSpread2.Name = EmbeddedStringTable.ReadString(26499);
            this.chkSpread2.Size = new Size(73, 17);
            this.chkSpread2.TabIndex = 8;
            this.chkSpread2.Text = EmbeddedStringTable.ReadString(26522);
            this.toolTip.SetToolTip(this.chkSpread2, EmbeddedStringTable.ReadString(26541));
            this.chkSpread2.UseVisualStyleBackColor = true;
            this.chkSpread2.CheckedChanged += new EventHandler(this.chkSpread2_CheckedChanged);
            this.chkSpread1.AutoSize = true;
            this.chkSpread1.Location = new Point(6, 20);
            this.chkSpread1.Name = EmbeddedStringTable.ReadString(26628);
            this.chkSpread1.Size = new Size(74, 17);
            this.chkSpread1.TabIndex = 7;
            this.chkSpread1.Text = EmbeddedStringTable.ReadString(26657);
            this.toolTip.SetToolTip(this.chkSpread1, EmbeddedStringTable.ReadString(26676));
            this.chkSpread1.UseVisualStyleBackColor = true;
            this.chkSpread1.CheckedChanged += new EventHandler(this.chkSpread1_CheckedChanged);
            dataGridViewCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle.BackColor = Color.FromArgb(byte.MaxValue, 153, 3);
            dataGridViewCellStyle.Font = new Font(EmbeddedStringTable.ReadString(552), 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            dataGridViewCellStyle.ForeColor = Color.Maroon;
            dataGridViewCellStyle.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle.WrapMode = DataGridViewTriState.True;
            this.dgvSpread.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle;
            this.dgvSpread.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvSpread.Columns.AddRange(new DataGridViewColumn[]
			{
				this.colExchange,
				this.colCode,
				this.colSymbol,
				this.colCashPrice,
				this.colNearPrice,
				this.colNextPrice,
				this.colFarPrice,
				this.colSpread1,
				this.colSpread2,
				this.colSpread3,
				this.colSpread4,
				this.colSpread5,
				this.colNearExpiry,
				this.colNextExpiry,
				this.colFarExpiry,
				this.colNearDays,
				this.colNextDays,
				this.colFarDays
			});
            this.dgvSpread.Cursor = Cursors.Hand;
            dataGridViewCellStyle2.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = SystemColors.Control;
            dataGridViewCellStyle2.Font = new Font(EmbeddedStringTable.ReadString(16466), 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            dataGridViewCellStyle2.ForeColor = Color.Black;
            dataGridViewCellStyle2.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = DataGridViewTriState.False;
            this.dgvSpread.DefaultCellStyle = dataGridViewCellStyle2;
            this.dgvSpread.Dock = DockStyle.Fill;
            this.dgvSpread.EnableHeadersVisualStyles = false;
            this.dgvSpread.Location = new Point(0, 200);
            this.dgvSpread.Name = EmbeddedStringTable.ReadString(26763);
            this.dgvSpread.RowHeadersVisible = false;
            this.dgvSpread.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dgvSpread.Size = new Size(741, 286);
            this.dgvSpread.TabIndex = 5;
            this.colExchange.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.colExchange.HeaderText = EmbeddedStringTable.ReadString(17592);
            this.colExchange.Name = EmbeddedStringTable.ReadString(26784);
            this.colExchange.Visible = false;
            this.colCode.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.colCode.HeaderText = EmbeddedStringTable.ReadString(26799);
            this.colCode.Name = EmbeddedStringTable.ReadString(26818);
            this.colCode.Visible = false;
            this.colSymbol.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewCellStyle3.Alignment = DataGridViewContentAlignment.MiddleLeft;
            this.colSymbol.DefaultCellStyle = dataGridViewCellStyle3;
            this.colSymbol.HeaderText = EmbeddedStringTable.ReadString(25264);
            this.colSymbol.Name = EmbeddedStringTable.ReadString(26837);
            this.colCashPrice.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewCellStyle4.Alignment = DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle4.Format = EmbeddedStringTable.ReadString(26856);
            dataGridViewCellStyle4.NullValue = null;
            this.colCashPrice.DefaultCellStyle = dataGridViewCellStyle4;
            this.colCashPrice.HeaderText = EmbeddedStringTable.ReadString(26861);
            this.colCashPrice.Name = EmbeddedStringTable.ReadString(26878);
            this.colNearPrice.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewCellStyle5.Alignment = DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle5.Format = EmbeddedStringTable.ReadString(26856);
            dataGridViewCellStyle5.NullValue = null;
            this.colNearPrice.DefaultCellStyle = dataGridViewCellStyle5;
            this.colNearPrice.HeaderText = EmbeddedStringTable.ReadString(26901);
            this.colNearPrice.Name = EmbeddedStringTable.ReadString(26918);
            this.colNextPrice.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewCellStyle6.Alignment = DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle6.Format = EmbeddedStringTable.ReadString(26856);
            dataGridViewCellStyle6.NullValue = null;
            this.colNextPrice.DefaultCellStyle = dataGridViewCellStyle6;
            this.colNextPrice.HeaderText = EmbeddedStringTable.ReadString(26941);
            this.colNextPrice.Name = EmbeddedStringTable.ReadString(26958);
            this.colFarPrice.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewCellStyle7.Alignment = DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle7.Format = EmbeddedStringTable.ReadString(26856);
            dataGridViewCellStyle7.NullValue = null;
            this.colFarPrice.DefaultCellStyle = dataGridViewCellStyle7;
            this.colFarPrice.HeaderText = EmbeddedStringTable.ReadString(26977);
            this.colFarPrice.Name = EmbeddedStringTable.ReadString(26992);
            this.colSpread1.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewCellStyle8.Alignment = DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle8.Format = EmbeddedStringTable.ReadString(26856);
            dataGridViewCellStyle8.NullValue = null;
            this.colSpread1.DefaultCellStyle = dataGridViewCellStyle8;
            this.colSpread1.HeaderText = EmbeddedStringTable.ReadString(27013);
            this.colSpread1.Name = EmbeddedStringTable.ReadString(27042);
            this.colSpread1.Visible = false;
            this.colSpread2.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewCellStyle9.Alignment = DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle9.Format = EmbeddedStringTable.ReadString(26856);
            dataGridViewCellStyle9.NullValue = null;
            this.colSpread2.DefaultCellStyle = dataGridViewCellStyle9;
            this.colSpread2.HeaderText = EmbeddedStringTable.ReadString(27065);
            this.colSpread2.Name = EmbeddedStringTable.ReadString(27094);
            this.colSpread2.Visible = false;
            this.colSpread3.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewCellStyle10.Alignment = DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle10.Format = EmbeddedStringTable.ReadString(26856);
            dataGridViewCellStyle10.NullValue = null;
            this.colSpread3.DefaultCellStyle = dataGridViewCellStyle10;
            this.colSpread3.HeaderText = EmbeddedStringTable.ReadString(27113);
            this.colSpread3.Name = EmbeddedStringTable.ReadString(27142);
            this.colSpread3.Visible = false;
            this.colSpread4.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewCellStyle11.Alignment = DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle11.Format = EmbeddedStringTable.ReadString(26856);
            dataGridViewCellStyle11.NullValue = null;
            this.colSpread4.DefaultCellStyle = dataGridViewCellStyle11;
            this.colSpread4.HeaderText = EmbeddedStringTable.ReadString(27161);
            this.colSpread4.Name = EmbeddedStringTable.ReadString(27188);
            this.colSpread4.Visible = false;
            this.colSpread5.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewCellStyle12.Alignment = DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle12.Format = EmbeddedStringTable.ReadString(26856);
            dataGridViewCellStyle12.NullValue = null;
            this.colSpread5.DefaultCellStyle = dataGridViewCellStyle12;
            this.colSpread5.HeaderText = EmbeddedStringTable.ReadString(27209);
            this.colSpread5.Name = EmbeddedStringTable.ReadString(27236);
            this.colSpread5.Visible = false;
            this.colNearExpiry.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.colNearExpiry.HeaderText = EmbeddedStringTable.ReadString(27253);
            this.colNearExpiry.Name = EmbeddedStringTable.ReadString(27274);
            this.colNearExpiry.Visible = false;
            this.colNextExpiry.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.colNextExpiry.HeaderText = EmbeddedStringTable.ReadString(27301);
            this.colNextExpiry.Name = EmbeddedStringTable.ReadString(27322);
            this.colNextExpiry.Visible = false;
            this.colFarExpiry.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.colFarExpiry.HeaderText = EmbeddedStringTable.ReadString(27345);
            this.colFarExpiry.Name = EmbeddedStringTable.ReadString(27364);
            this.colFarExpiry.Visible = false;
            this.colNearDays.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewCellStyle13.Alignment = DataGridViewContentAlignment.MiddleRight;
            this.colNearDays.DefaultCellStyle = dataGridViewCellStyle13;
            this.colNearDays.HeaderText = EmbeddedStringTable.ReadString(27389);
            this.colNearDays.Name = EmbeddedStringTable.ReadString(27422);
            this.colNearDays.Visible = false;
            this.colNextDays.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewCellStyle14.Alignment = DataGridViewContentAlignment.MiddleRight;
            this.colNextDays.DefaultCellStyle = dataGridViewCellStyle14;
            this.colNextDays.HeaderText = EmbeddedStringTable.ReadString(27445);
            this.colNextDays.Name = EmbeddedStringTable.ReadString(27478);
            this.colNextDays.Visible = false;
            this.colFarDays.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewCellStyle15.Alignment = DataGridViewContentAlignment.MiddleRight;
            this.colFarDays.DefaultCellStyle = dataGridViewCellStyle15;
            this.colFarDays.HeaderText = EmbeddedStringTable.ReadString(27497);
            this.colFarDays.Name = EmbeddedStringTable.ReadString(27528);
            this.colFarDays.Visible = false;
            this.extraColumn1.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.extraColumn1.HeaderText = EmbeddedStringTable.ReadString(25264);
            this.extraColumn1.Name = EmbeddedStringTable.ReadString(17601);
            this.extraColumn1.ReadOnly = true;
            this.extraColumn1.Visible = false;
            this.extraColumn2.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.extraColumn2.HeaderText = EmbeddedStringTable.ReadString(26861);
            this.extraColumn2.Name = EmbeddedStringTable.ReadString(17663);
            this.extraColumn2.ReadOnly = true;
            this.extraColumn2.Visible = false;
            this.extraColumn3.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewCellStyle16.Alignment = DataGridViewContentAlignment.MiddleCenter;
            this.extraColumn3.DefaultCellStyle = dataGridViewCellStyle16;
            this.extraColumn3.HeaderText = EmbeddedStringTable.ReadString(27549);
            this.extraColumn3.Name = EmbeddedStringTable.ReadString(17725);
            this.extraColumn3.ReadOnly = true;
            this.extraColumn4.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewCellStyle17.Alignment = DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle17.Format = EmbeddedStringTable.ReadString(26856);
            dataGridViewCellStyle17.NullValue = null;
            this.extraColumn4.DefaultCellStyle = dataGridViewCellStyle17;
            this.extraColumn4.HeaderText = EmbeddedStringTable.ReadString(26901);
            this.extraColumn4.Name = EmbeddedStringTable.ReadString(17778);
            this.extraColumn4.ReadOnly = true;
            this.extraColumn5.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewCellStyle18.Alignment = DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle18.Format = EmbeddedStringTable.ReadString(26856);
            dataGridViewCellStyle18.NullValue = null;
            this.extraColumn5.DefaultCellStyle = dataGridViewCellStyle18;
            this.extraColumn5.HeaderText = EmbeddedStringTable.ReadString(26977);
            this.extraColumn5.Name = EmbeddedStringTable.ReadString(17831);
            this.extraColumn5.ReadOnly = true;
            this.extraColumn6.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewCellStyle19.Alignment = DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle19.Format = EmbeddedStringTable.ReadString(26856);
            dataGridViewCellStyle19.NullValue = null;
            this.extraColumn6.DefaultCellStyle = dataGridViewCellStyle19;
            this.extraColumn6.HeaderText = EmbeddedStringTable.ReadString(27566);
            this.extraColumn6.Name = EmbeddedStringTable.ReadString(17895);
            this.extraColumn6.ReadOnly = true;
            this.extraColumn7.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewCellStyle20.Alignment = DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle20.Format = EmbeddedStringTable.ReadString(26856);
            dataGridViewCellStyle20.NullValue = null;
            this.extraColumn7.DefaultCellStyle = dataGridViewCellStyle20;
            this.extraColumn7.HeaderText = EmbeddedStringTable.ReadString(27595);
            this.extraColumn7.Name = EmbeddedStringTable.ReadString(17957);
            this.extraColumn7.ReadOnly = true;
            this.extraColumn8.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewCellStyle21.Alignment = DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle21.Format = EmbeddedStringTable.ReadString(26856);
            dataGridViewCellStyle21.NullValue = null;
            this.extraColumn8.DefaultCellStyle = dataGridViewCellStyle21;
            this.extraColumn8.HeaderText = EmbeddedStringTable.ReadString(27624);
            this.extraColumn8.Name = EmbeddedStringTable.ReadString(18025);
            this.extraColumn8.ReadOnly = true;
            this.extraColumn9.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewCellStyle22.Alignment = DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle22.Format = EmbeddedStringTable.ReadString(26856);
            dataGridViewCellStyle22.NullValue = null;
            this.extraColumn9.DefaultCellStyle = dataGridViewCellStyle22;
            this.extraColumn9.HeaderText = EmbeddedStringTable.ReadString(27595);
            this.extraColumn9.Name = EmbeddedStringTable.ReadString(27649);
            this.extraColumn9.ReadOnly = true;
            this.extraColumn10.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewCellStyle23.Alignment = DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle23.Format = EmbeddedStringTable.ReadString(26856);
            dataGridViewCellStyle23.NullValue = null;
            this.extraColumn10.DefaultCellStyle = dataGridViewCellStyle23;
            this.extraColumn10.HeaderText = EmbeddedStringTable.ReadString(27624);
            this.extraColumn10.Name = EmbeddedStringTable.ReadString(27702);
            this.extraColumn10.ReadOnly = true;
            this.extraColumn11.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewCellStyle24.Alignment = DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle24.Format = EmbeddedStringTable.ReadString(26856);
            dataGridViewCellStyle24.NullValue = null;
            this.extraColumn11.DefaultCellStyle = dataGridViewCellStyle24;
            this.extraColumn11.HeaderText = EmbeddedStringTable.ReadString(27757);
            this.extraColumn11.Name = EmbeddedStringTable.ReadString(27790);
            this.extraColumn11.ReadOnly = true;
            this.extraColumn12.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewCellStyle25.Alignment = DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle25.Format = EmbeddedStringTable.ReadString(26856);
            dataGridViewCellStyle25.NullValue = null;
            this.extraColumn12.DefaultCellStyle = dataGridViewCellStyle25;
            this.extraColumn12.HeaderText = EmbeddedStringTable.ReadString(27161);
            this.extraColumn12.Name = EmbeddedStringTable.ReadString(27845);
            this.extraColumn12.ReadOnly = true;
            this.extraColumn13.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.extraColumn13.HeaderText = EmbeddedStringTable.ReadString(27900);
            this.extraColumn13.Name = EmbeddedStringTable.ReadString(27927);
            this.extraColumn13.ReadOnly = true;
            this.extraColumn14.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.extraColumn14.HeaderText = EmbeddedStringTable.ReadString(27253);
            this.extraColumn14.Name = EmbeddedStringTable.ReadString(27982);
            this.extraColumn14.ReadOnly = true;
            this.extraColumn15.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.extraColumn15.HeaderText = EmbeddedStringTable.ReadString(27345);
            this.extraColumn15.Name = EmbeddedStringTable.ReadString(28037);
            this.extraColumn15.ReadOnly = true;
            this.extraColumn16.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewCellStyle26.Alignment = DataGridViewContentAlignment.MiddleRight;
            this.extraColumn16.DefaultCellStyle = dataGridViewCellStyle26;
            this.extraColumn16.HeaderText = EmbeddedStringTable.ReadString(28092);
            this.extraColumn16.Name = EmbeddedStringTable.ReadString(28123);
            this.extraColumn16.ReadOnly = true;
            this.extraColumn17.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewCellStyle27.Alignment = DataGridViewContentAlignment.MiddleRight;
            this.extraColumn17.DefaultCellStyle = dataGridViewCellStyle27;
            this.extraColumn17.HeaderText = EmbeddedStringTable.ReadString(27389);
            this.extraColumn17.Name = EmbeddedStringTable.ReadString(28178);
            this.extraColumn17.ReadOnly = true;
            this.extraColumn18.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewCellStyle28.Alignment = DataGridViewContentAlignment.MiddleRight;
            this.extraColumn18.DefaultCellStyle = dataGridViewCellStyle28;
            this.extraColumn18.HeaderText = EmbeddedStringTable.ReadString(27497);
            this.extraColumn18.Name = EmbeddedStringTable.ReadString(28233);
            this.extraColumn18.ReadOnly = true;
            this.openFileDialog.FileName = EmbeddedStringTable.ReadString(24461);
            this.pnlToggle.Controls.Add(this.btnToggle);
            this.pnlToggle.Dock = DockStyle.Top;
            this.pnlToggle.Location = new Point(0, 179);
            this.pnlToggle.Margin = new Padding(0);
            this.pnlToggle.Name = EmbeddedStringTable.ReadString(21679);
            this.pnlToggle.Size = new Size(741, 21);
            this.pnlToggle.TabIndex = 6;
            this.btnToggle.BackColor = Color.White;
            this.btnToggle.Dock = DockStyle.Top;
            this.btnToggle.Image = Resources2.Exp_Up;
            this.btnToggle.Location = new Point(0, 0);
            this.btnToggle.Margin = new Padding(0);
            this.btnToggle.Name = EmbeddedStringTable.ReadString(18284);
            this.btnToggle.Size = new Size(741, 18);
            this.btnToggle.TabIndex = 1;
            this.btnToggle.UseVisualStyleBackColor = false;
            this.btnToggle.Click += new EventHandler(this.btnToggle_Click);
            this.AutoScaleDimensions = new SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(741, 486);
            base.Controls.Add(this.dgvSpread);
            base.Controls.Add(this.pnlToggle);
            base.Controls.Add(this.grpSettings);
            this.Font = new Font(EmbeddedStringTable.ReadString(552), 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            base.MinimumSize = new Size(558, 513);
            base.Name = EmbeddedStringTable.ReadString(28288);
            base.ShowIcon = false;
            base.ShowInTaskbar = false;
            this.Text = EmbeddedStringTable.ReadString(25044);
            base.FormClosing += new FormClosingEventHandler(this.SpreadWatch_FormClosing);
            base.FormClosed += new FormClosedEventHandler(this.SpreadWatch_FormClosed);
            base.Load += new EventHandler(this.SpreadWatch_Load);
            this.grpSettings.ResumeLayout(false);
            this.grpSettings.PerformLayout();
            this.grpDisplay.ResumeLayout(false);
            this.grpDisplay.PerformLayout();
            this.grpGroup.ResumeLayout(false);
            this.grpGroup.PerformLayout();
            this.grpSpreads.ResumeLayout(false);
            this.grpSpreads.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvSpread)).EndInit();
            this.pnlToggle.ResumeLayout(false);
            base.ResumeLayout(false);
        }

        /// <summary>
        /// One pair of legs in a row. The first side is Code and Index, the second is OtherCode and
        /// OtherIndex, and after btnRefresh_Click, Spread holds Price minus OtherPrice.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        private struct QuoteInfo
        {
            public char ExchangeChar;
            public int Code;
            public int OtherCode;
            /// <summary>
            /// Index into ScripRecords. btnRefresh_Click reads it against exchanges[0] for CashNear
            /// and against exchanges[1] for NearNext and NextFar.
            /// </summary>
            public int Index;
            public int OtherIndex;
            /// <summary>
            /// Seconds after baseDate, copied from the Expiry of the record; it is 0 in a fresh row
            /// when the leg was never matched.
            /// </summary>
            public int ExpiryDate;
            public int OtherExpiryDate;
            public float Price;
            public float OtherPrice;
            /// <summary>
            /// Written only by btnRefresh_Click; its sign picks positiveColor or negativeColor for
            /// the matching cell.
            /// </summary>
            public float Spread;
        }

        /// <summary>
        /// State for one grid row: the cash symbol plus five pairs that match spread columns 7 to
        /// 11. CashNear is cash against near, CashNext cash against next, NearNext near against
        /// next, NearFar near against far and NextFar next against far.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        private struct ScripRow
        {
            public string Symbol;
            public SpreadWatch.QuoteInfo CashNear;
            public SpreadWatch.QuoteInfo CashNext;
            public SpreadWatch.QuoteInfo NearNext;
            public SpreadWatch.QuoteInfo NearFar;
            public SpreadWatch.QuoteInfo NextFar;
            /// <summary>
            /// Holds the cash exchange, code and index, written by both load methods.
            /// </summary>
            public SpreadWatch.LegInfo Pair;
        }

        /// <summary>
        /// Leg pair with exchange chars for both sides; in this form only Exchange, Code and Index
        /// are set, for the cash leg.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        private struct LegInfo
        {
            public char Exchange;
            public char OtherExchange;
            public int Code;
            public int OtherCode;
            public int Index;
            public int OtherIndex;
            public float Price;
            public float OtherPrice;
            public float Spread;
        }
    }
}
