/*
 * A dockable tracker window that registers itself with the BroadCastConverterObj passed to its
 * constructor and receives batch replies through ProcessMarketMessage. The constructor also points
 * the public Data delegate at EvaluateAlerts. Button handlers check the limit and alert inputs
 * typed by the user, store them in the float fields, and switch the Start and Stop buttons.
 * HandleFeedCheck compares the converter's BarCount with the number of registered trackers, then
 * either closes the window or locks its inputs. ApplyTheme styles the controls from Constants, so
 * it must run after InitializeComponent has created them.
 */
namespace CalmeTra
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using ColorPickerUi;
    using WeifenLuo.WinFormsUI.Docking;

    public partial class EventsTracker : DockContent
    {
        /// <summary>
        /// Converter given to the constructor; it holds this window's reply handler and its entry
        /// in EventTrackers, and HandleFeedCheck reads its BarCount.
        /// </summary>
        private BroadCastConverterObj broadCastConverter;
        private RecordStore dataFeed;
        /// <summary>
        /// Taken from BCastObj.Exchanges once, in the constructor.
        /// </summary>
        private BroadcastConverter[] exchangeBooks;
        private float alertThreshold;
        private double openPrice;
        private double highPrice;
        private double lowPrice;
        private double closePrice;
        private double previousClose;
        private double averagePrice;
        /// <summary>
        /// Set by float.TryParse in ApplyFilterSettings only while limitCheckBox is checked; a
        /// failed parse leaves 0 here.
        /// </summary>
        private float lowLimit;
        /// <summary>
        /// Set only when lowLimitTextBox parsed first, because the || in ApplyFilterSettings
        /// short-circuits on a failed low value.
        /// </summary>
        private float highLimit;
        private int rowCount;
        /// <summary>
        /// Parsed from alertValueTextBox in ApplyFilterSettings only while alertEnableCheckBox is
        /// checked.
        /// </summary>
        private float alertValue;
        private float priceStep;
        private bool groupMode;
        private byte alertLevel;
        private string groupCode;
        private string groupName;
        private frmGroupSelect groupSelectForm;
        /// <summary>
        /// Assigned to EvaluateAlerts as the last step of the constructor, so code holding this
        /// window can invoke the alert check through it.
        /// </summary>
        public DataDelegate Data;
        private char separator;
        private DateTime baseTime = new DateTime(1980, 1, 1);
        private List<Tuple<char, int>> charOffsets = new List<Tuple<char, int>>();
        private Subscription subscription;
        private System.ComponentModel.IContainer components = null;
        private GroupBox priceGroupBox;
        private CheckBox optionCheckBox01;
        private CheckBox optionCheckBox02;
        private CheckBox optionCheckBox03;
        private CheckBox optionCheckBox04;
        private CheckBox optionCheckBox05;
        private CheckBox optionCheckBox06;
        private CheckBox optionCheckBox07;
        private CheckBox optionCheckBox08;
        private CheckBox optionCheckBox09;
        private CheckBox optionCheckBox10;
        private CheckBox optionCheckBox11;
        private CheckBox optionCheckBox12;
        private CheckBox optionCheckBox13;
        private CheckBox openCheckBox;
        public CheckBox CheckBoxAtLowOfDay;
        public CheckBox CheckBoxAtHighOfDay;
        private GroupBox alertGroupBox;
        private GroupBox filterGroupBox;
        private CheckBox limitCheckBox;
        private GroupBox actionGroupBox;
        private Button addButton;
        private Button startButton;
        private Button stopButton;
        private Label statusLabel;
        private TextBox highLimitTextBox;
        private TextBox lowLimitTextBox;
        private TextBox filterTextBox;
        private DataGridViewTextBoxColumn symbolColumn;
        private DataGridViewTextBoxColumn openColumn;
        private DataGridViewTextBoxColumn highColumn;
        private DataGridViewTextBoxColumn lowColumn;
        private DataGridViewTextBoxColumn lastColumn;
        private DataGridViewTextBoxColumn volumeColumn;
        private CheckBox alertCheckBox01;
        private CheckBox alertCheckBox02;
        private CheckBox alertCheckBox03;
        private CheckBox alertCheckBox04;
        private CheckBox alertCheckBox05;
        private CheckBox alertCheckBox06;
        private CheckBox alertCheckBox07;
        private CheckBox alertCheckBox08;
        private Panel detailsPanel;
        private CheckBox detailCheckBox01;
        private CheckBox detailCheckBox02;
        private DataGridViewTextBoxColumn detailColumn;
        private Button exportButton;
        private Button importButton;
        private SaveFileDialog saveDialog;
        private OpenFileDialog openFileDialog;
        private CheckBox titleCheckBox;
        private Panel expandPanel;
        private Button expandButton;
        private CheckBox alertEnableCheckBox;
        private DataGridViewTextBoxColumn alertColumn;
        private TextBox alertValueTextBox;
        private Button clearButton;
        private CheckBox sortCheckBox01;
        private CheckBox sortCheckBox02;
        private CheckBox sortCheckBox03;
        private CheckBox focusCheckBox;
        private CheckBox sortCheckBox05;
        private TextBox nameBox;
        private DataGridView grid;
        private GroupBox resultGroupBox;
        /// <summary>
        /// Starts true to match a visible detailsPanel; ToggleDetailsPanel flips it after each
        /// click.
        /// </summary>
        private bool detailsExpanded = true;

        /// <summary>
        /// The order matters: InitializeComponent must create the controls before ApplyTheme styles
        /// them, and the converter gets both the reply handler and the tracker entry before the
        /// Subscription is built.
        /// </summary>
        public EventsTracker(BroadCastConverterObj BCastObj)
        {
            // Counts every construction across all instances; the shown code never lowers it.
            instanceCount++;
            InitializeComponent();
            broadCastConverter = BCastObj;
            exchangeBooks = BCastObj.Exchanges;
            groupSelectForm = new frmGroupSelect(BCastObj);
            // Wraps ProcessMarketMessage so the converter can call it with batch replies once
            // AddSubscription has stored it.
            BatchReplyHandler replyHandler = new BatchReplyHandler(ProcessMarketMessage);
            broadCastConverter.AddSubscription(replyHandler);
            // Each new tracker overwrites this single reference, while EventTrackers below keeps
            // every instance; HandleFeedCheck compares that list's Count with BarCount.
            broadCastConverter.EventTracker = this;
            ApplyTheme();
            dttblini();
            broadCastConverter.EventTrackers.Add(this);
            subscription = new Subscription(BCastObj);
            Data = new DataDelegate(EvaluateAlerts);

        }

        /// <summary>
        /// Static, so the two HTML colour strings are parsed once and shared by every tracker.
        /// </summary>
        static Color gainColor = ColorTranslator.FromHtml("#F5F0F6");
        static Color downColor = ColorTranslator.FromHtml("#D4D4D4");
        /// <summary>
        /// Eight header strings shared by all instances; they are used as they stand.
        /// </summary>
        static string[] columnHeaders = new[]
            {      
                     "Column1",
                     "Column2",
                     "Column11",
                     "Column3",
                     "Exchange",
                     "Column4",
                     "LTP",
                     "LTQ"
               };

        static int instanceCount = 0;

        /// <summary>
        /// DockPanel Suite saves this string with the layout: the full type name, a comma, then the
        /// window Text, e.g. a window titled "Alerts" gives "CalmeTra.EventsTracker,Alerts".
        /// </summary>
        protected override string GetPersistString()
        {
            return GetType().ToString() + "," + this.Text;

        }
        /// <summary>
        /// Escape closes the window, but the method still returns false for every key, so no
        /// keystroke is marked as handled here.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.Escape)
            {
                this.Close();
            }
            return false;
        }

        /// <summary>
        /// Closes the tracker when the converter reports no bars or more trackers than bars; e.g.
        /// BarCount 2 with three registered trackers gives 3 &gt; 2 and closes. Otherwise it locks
        /// Start, the alert input, the price options and both text boxes, and turns the grid black
        /// with white text.
        /// </summary>
        private void HandleFeedCheck(object sender, EventArgs e)
        {
            if ((broadCastConverter.BarCount == 0) || (broadCastConverter.EventTrackers.Count > broadCastConverter.BarCount))
            {
                // Subscription mode is set before the close is queued.
                subscription.Mode = 1;
                // BeginInvoke posts Close to the UI message queue, so the window closes after this
                // handler returns rather than inside it.
                this.BeginInvoke((MethodInvoker)this.Close);
            }
            else
            {
                startButton.Enabled = false;
                alertValueTextBox.Enabled = false;
                priceGroupBox.Enabled = false;
                filterTextBox.ReadOnly = true;
                nameBox.ReadOnly = true;
                grid.DefaultCellStyle.BackColor = Color.Black;
                grid.DefaultCellStyle.ForeColor = Color.White;
            }
        }

        /// <summary>
        /// Copies fonts and colours from Constants onto each labelled control and the grid; the
        /// checkboxes take MODULE_FORE_COLOR and FONT_TYPE, while the group boxes for alerts and
        /// prices take FONT_TYPE_HEADER.
        /// </summary>
        private void ApplyTheme()
        {
            this.BackColor = Constants.MODULE_BACK_COLOR;
            titleCheckBox.ForeColor = Constants.MODULE_FORE_COLOR;
            titleCheckBox.Font = Constants.FONT_TYPE;

            sortCheckBox05.ForeColor = Constants.MODULE_FORE_COLOR;
            sortCheckBox05.Font = Constants.FONT_TYPE;

            alertGroupBox.ForeColor = Constants.MODULE_FORE_COLOR;
            alertGroupBox.Font = Constants.FONT_TYPE_HEADER;

            actionGroupBox.ForeColor = Constants.MODULE_FORE_COLOR;
            actionGroupBox.Font = Constants.FONT_TYPE;

            priceGroupBox.ForeColor = Constants.MODULE_FORE_COLOR;
            priceGroupBox.Font = Constants.FONT_TYPE_HEADER;

            limitCheckBox.ForeColor = Constants.MODULE_FORE_COLOR;
            limitCheckBox.Font = Constants.FONT_TYPE;

            statusLabel.ForeColor = Constants.MODULE_FORE_COLOR;
            statusLabel.Font = Constants.FONT_TYPE;

            alertEnableCheckBox.ForeColor = Constants.MODULE_FORE_COLOR;
            alertEnableCheckBox.Font = Constants.FONT_TYPE;

            sortCheckBox03.ForeColor = Constants.MODULE_FORE_COLOR;
            sortCheckBox03.Font = Constants.FONT_TYPE;

            focusCheckBox.ForeColor = Constants.MODULE_FORE_COLOR;
            focusCheckBox.Font = Constants.FONT_TYPE;

            stopButton.Font = Constants.FONT_TYPE;

            startButton.Font = Constants.FONT_TYPE;

            addButton.Font = Constants.FONT_TYPE;

            importButton.Font = Constants.FONT_TYPE;

            clearButton.Font = Constants.FONT_TYPE;

            CheckBoxAtHighOfDay.ForeColor = Constants.MODULE_FORE_COLOR;
            CheckBoxAtLowOfDay.ForeColor = Constants.MODULE_FORE_COLOR;
            optionCheckBox12.ForeColor = Constants.MODULE_FORE_COLOR;
            optionCheckBox11.ForeColor = Constants.MODULE_FORE_COLOR;
            optionCheckBox06.ForeColor = Constants.MODULE_FORE_COLOR;
            optionCheckBox05.ForeColor = Constants.MODULE_FORE_COLOR;
            optionCheckBox10.ForeColor = Constants.MODULE_FORE_COLOR;
            optionCheckBox09.ForeColor = Constants.MODULE_FORE_COLOR;
            optionCheckBox08.ForeColor = Constants.MODULE_FORE_COLOR;
            optionCheckBox07.ForeColor = Constants.MODULE_FORE_COLOR;
            optionCheckBox04.ForeColor = Constants.MODULE_FORE_COLOR;
            optionCheckBox03.ForeColor = Constants.MODULE_FORE_COLOR;
            alertCheckBox04.ForeColor = Constants.MODULE_FORE_COLOR;
            alertCheckBox01.ForeColor = Constants.MODULE_FORE_COLOR;
            alertCheckBox03.ForeColor = Constants.MODULE_FORE_COLOR;
            alertCheckBox02.ForeColor = Constants.MODULE_FORE_COLOR;
            alertCheckBox07.ForeColor = Constants.MODULE_FORE_COLOR;
            alertCheckBox05.ForeColor = Constants.MODULE_FORE_COLOR;
            alertCheckBox06.ForeColor = Constants.MODULE_FORE_COLOR;
            alertCheckBox08.ForeColor = Constants.MODULE_FORE_COLOR;
            detailCheckBox02.ForeColor = Constants.MODULE_FORE_COLOR;
            detailCheckBox01.ForeColor = Constants.MODULE_FORE_COLOR;
            openCheckBox.ForeColor = Constants.MODULE_FORE_COLOR;
            optionCheckBox13.ForeColor = Constants.MODULE_FORE_COLOR;
            optionCheckBox02.ForeColor = Constants.MODULE_FORE_COLOR;
            optionCheckBox01.ForeColor = Constants.MODULE_FORE_COLOR;
            sortCheckBox02.ForeColor = Constants.MODULE_FORE_COLOR;
            sortCheckBox01.ForeColor = Constants.MODULE_FORE_COLOR;

            CheckBoxAtHighOfDay.Font = Constants.FONT_TYPE;
            CheckBoxAtLowOfDay.Font = Constants.FONT_TYPE;
            optionCheckBox12.Font = Constants.FONT_TYPE;
            optionCheckBox11.Font = Constants.FONT_TYPE;
            optionCheckBox06.Font = Constants.FONT_TYPE;
            optionCheckBox05.Font = Constants.FONT_TYPE;
            optionCheckBox10.Font = Constants.FONT_TYPE;
            optionCheckBox09.Font = Constants.FONT_TYPE;
            optionCheckBox08.Font = Constants.FONT_TYPE;
            optionCheckBox07.Font = Constants.FONT_TYPE;
            optionCheckBox04.Font = Constants.FONT_TYPE;
            optionCheckBox03.Font = Constants.FONT_TYPE;
            alertCheckBox04.Font = Constants.FONT_TYPE;
            alertCheckBox01.Font = Constants.FONT_TYPE;
            alertCheckBox03.Font = Constants.FONT_TYPE;
            alertCheckBox02.Font = Constants.FONT_TYPE;
            alertCheckBox07.Font = Constants.FONT_TYPE;
            alertCheckBox05.Font = Constants.FONT_TYPE;
            alertCheckBox06.Font = Constants.FONT_TYPE;
            alertCheckBox08.Font = Constants.FONT_TYPE;
            detailCheckBox02.Font = Constants.FONT_TYPE;
            detailCheckBox01.Font = Constants.FONT_TYPE;
            openCheckBox.Font = Constants.FONT_TYPE;
            optionCheckBox13.Font = Constants.FONT_TYPE;
            optionCheckBox02.Font = Constants.FONT_TYPE;
            optionCheckBox01.Font = Constants.FONT_TYPE;
            sortCheckBox02.Font = Constants.FONT_TYPE;
            sortCheckBox01.Font = Constants.FONT_TYPE;


            // The result group's text is white whatever MODULE_FORE_COLOR holds.
            resultGroupBox.ForeColor = Color.White;

            // Alternating rows use the module back colour and all other rows use the second back
            // colour, which gives a striped grid.
            grid.AlternatingRowsDefaultCellStyle.BackColor = Constants.MODULE_BACK_COLOR;
            grid.RowsDefaultCellStyle.BackColor = Constants.MODULE_BACK_2_COLOR;
            grid.RowsDefaultCellStyle.ForeColor = Constants.MODULE_FORE_COLOR;
            grid.Font = Constants.FONT_TYPE;
            grid.ColumnHeadersDefaultCellStyle.Font = Constants.FONT_TYPE_HEADER;
            grid.ColumnHeadersDefaultCellStyle.BackColor = Constants.MODULE_BACK_2_COLOR;
            grid.ColumnHeadersDefaultCellStyle.ForeColor = Constants.MODULE_FORE_COLOR;
            grid.DefaultCellStyle.SelectionForeColor = Constants.SELECTED_ITEM_COLOR;
            grid.DefaultCellStyle.SelectionBackColor = Constants.SELECTED_ITEM_BACKCOLOR;
            grid.BackgroundColor = Constants.MODULE_BACK_COLOR;
            // The grid is display-only: no cell edits, no row resizing, and one selected row at a
            // time.
            grid.ReadOnly = true;
            grid.AllowUserToResizeRows = false;
            grid.MultiSelect = false;

        }
        /// <summary>
        /// Removes every data row; the columns stay in place.
        /// </summary>
        private void ClearGridRows(object sender, EventArgs e)
        {
            grid.Rows.Clear();
        }
        /// <summary>
        /// Validates in order (the limits, then the alert value) and returns at the first failure.
        /// Only when every check passes does it enable the price and result groups and Start, and
        /// disable Stop.
        /// </summary>
        private void ApplyFilterSettings(object sender, EventArgs e)
        {
            if (limitCheckBox.Checked)
            {
                // Runs only when limits are enabled; either box failing to parse shows the
                // alphanumeric message and stops here.
                if (!float.TryParse(lowLimitTextBox.Text, out lowLimit) || !float.TryParse(highLimitTextBox.Text, out highLimit))
                {
                    MessageBox.Show(Constants.strAWSRepAlphanumsg, Constants.strMsgCaption, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                // Equal limits fail as well; e.g. low 100 with high 100 or high 90 shows the
                // warning and keeps Start unchanged.
                if (highLimit <= lowLimit)
                {
                    MessageBox.Show("High price can not be greater than low price , Please modify before start session.", "Message", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
            }
            // The limits may already be stored by this point even when this check fails, because
            // the fields are written before the alert value is parsed.
            if (alertEnableCheckBox.Checked && !float.TryParse(alertValueTextBox.Text, out alertValue))
            {
                MessageBox.Show(Constants.strAWSRepAlphanumsg, Constants.strMsgCaption, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            priceGroupBox.Enabled = true;
            resultGroupBox.Enabled = true;
            stopButton.Enabled = false;
            startButton.Enabled = true;
        }
        /// <summary>
        /// Swaps the buttons so only Stop can be clicked; it reads no input and checks no state.
        /// </summary>
        private void ToggleRunState(object sender, EventArgs e)
        {
            startButton.Enabled = false;
            stopButton.Enabled = true;
        }
        /// <summary>
        /// Hides the panel and shows the down arrow when it is expanded, and does the reverse when
        /// it is collapsed; the flag is flipped only after the panel's visibility and the icon are
        /// set.
        /// </summary>
        private void ToggleDetailsPanel(object sender, EventArgs e)
        {
            if (detailsExpanded)
            {
                expandButton.Image = Resources2.Exp_Down;
                detailsPanel.Visible = false;
            }
            else
            {
                expandButton.Image = Resources2.Exp_Up;
                detailsPanel.Visible = true;
            }
            detailsExpanded = !detailsExpanded;
        }
    }
}
