/*
 * Shows a docked grid of price bars for one security. The user picks an exchange and a security
 * code, enters an interval in minutes, and each row lists open, high, low, close, traded quantity,
 * value and average traded price. FillRows parses those inputs and calls PublishSecurityUpdate,
 * which may send a data request on the shared feed, then ShowSecurity stores the selection in
 * fields and calls RefreshGrid. RefreshGrid rebuilds the move_data buffer through LoadRows, which
 * either rolls ticks into interval bars or lists each tick, and writes the rows newest first. The
 * records it reads belong to the BroadCastConverterObj passed in, which also gets this form as its
 * MovementTracker; a refreshTimer tick calls RefreshGrid, and each refresh turns the timer off
 * again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.ComponentModel;

using System.Drawing;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;

using ColorPickerUi;

namespace CalmeTra 
{
    public class MarketMovement : DockContent
    {
        #region Global Variables
        /// <summary>
        /// Working buffer of rows, oldest first. LoadRows replaces it with 400000 zeroed entries on
        /// each load, and the refresh methods then trim it to tot_list entries.
        /// </summary>
        ExtendedSample[] move_data;
        /// <summary>
        /// Bar width in seconds. At 0, LoadRows lists one row per tick. FillRows always sets it to
        /// at least 1, so it is 0 only until FillRows first runs.
        /// </summary>
        int interval_study;
        /// <summary>
        /// Counts rows added by InitTimeDisplay. ShowSecurity resets it and refreshes do not, so it
        /// keeps growing across timer refreshes.
        /// </summary>
        int count_items_loaded;
        /// <summary>
        /// Index into StkInfo of the exchange being shown. ShowSecurity sets it and both loaders
        /// read it.
        /// </summary>
        int mo_exchange;
        /// <summary>
        /// Position of the shown record within that exchange's ScripRecords, as returned by
        /// FindScripIndex.
        /// </summary>
        int scripIndex;
        /// <summary>
        /// Length that move_data is trimmed to after a load: the last row index plus no_of_items.
        /// </summary>
        int tot_list;
        internal int securityCode;
        bool isDataLoaded;
        /// <summary>
        /// Running traded quantity during a load. IntradayChart quantities are cumulative, so each
        /// intraday row's quantity is its Qty minus this total.
        /// </summary>
        uint volSum;
        internal char marketCode;
        string addStr;
        /// <summary>
        /// Number of spare entries kept past the last row when move_data is trimmed. ShowSecurity
        /// sets it to 10.
        /// </summary>
        UInt16 no_of_items;
        BroadCastConverterObj BC;
        BroadcastConverter[] StkInfo;
        /// <summary>
        /// Delegate bound to RefreshGrid. Both constructors create it, and it is visible to the
        /// rest of the assembly.
        /// </summary>
        internal ActionCallback refresher;

        private System.Windows.Forms.Panel panel_Main;
        private System.Windows.Forms.DataGridView dataGridView_MarketMovement;
        private System.Windows.Forms.Panel panel_Top;
        private System.Windows.Forms.ComboBox comboBox_Tick;
        private System.Windows.Forms.Label lbl_StockDesc;
        private System.Windows.Forms.Label label_Minutes;
        private System.Windows.Forms.TextBox tbox_minutes;
        private System.Windows.Forms.Label label2;
        public System.Windows.Forms.ComboBox comboBox_Exch;
        private System.Windows.Forms.Button shwButton;
        private System.Windows.Forms.TextBox tbox_code;

        /// <summary>
        /// Its Tick handler calls RefreshGrid, which disables the timer again, so each enable gives
        /// a single refresh.
        /// </summary>
        internal System.Windows.Forms.Timer refreshTimer;

        /// <summary>
        /// Base of the time axis: a row's Id is a count of seconds added to this value for the Date
        /// column.
        /// </summary>
        DateTime originalStart = new DateTime(1980, 1, 1);
        /// <summary>
        /// no_of_rows_in_grid is the index of the last filled row in move_data, or -1 when nothing
        /// is loaded. StartTime is 9*3600 + 15*60 = 33300 seconds after midnight. Ticks earlier in
        /// the day than this are skipped for the FIXED_FOUR_DECIMAL source kind.
        /// </summary>
        int no_of_rows_in_grid = -1, StartTime = 9 * 60 * 60 + 15 * 60;

        /// <summary>
        /// RefreshGrid and RefreshGridAsync both hold this lock, so one load and redraw of
        /// move_data finishes before another starts.
        /// </summary>
        private readonly object syncronisedLock = new object();

        /// <summary>
        /// Container that owns refreshTimer, so Dispose releases the timer along with it.
        /// </summary>
        private IContainer components = null;
        #endregion
        #region Public
        #region Constructor
        /// <summary>
        /// Builds the controls, columns and styling, registers this form with the broadcast object
        /// as its MovementTracker, and fills the exchange list. It loads no data until the user
        /// presses the show button.
        /// </summary>
        public MarketMovement(BroadCastConverterObj bc)
        {
            // Must run first, because every control field is null until Initilize creates it.
            Initilize();
            // With header visual styles off, the header colors set below from Constants are drawn
            // instead of the system theme's.
            dataGridView_MarketMovement.EnableHeadersVisualStyles = false;

            // Columns must exist before any row is written, because the refresh methods address
            // cells by column index.
            InitializeColumns();

            refresher = new ActionCallback(RefreshGrid);

            BC = bc;
            StkInfo = bc.Exchanges;
            // The broadcast object keeps a reference to this form. A second MarketMovement built
            // from the same object replaces it.
            bc.MovementTracker = this;


            // Every exchange enum value except None and NSESLBM becomes a list item. The items are
            // the enum values themselves, so their numeric value later indexes StkInfo and their
            // text is parsed back in FillRows.
            foreach (TNewExchangesIntellect newExCode in Enum.GetValues(typeof(TNewExchangesIntellect)))
            {
                switch (newExCode)
                {
                    case TNewExchangesIntellect.None:
                        break;
                    case TNewExchangesIntellect.NSESLBM:
                        break;

                    default:
                        comboBox_Exch.Items.Add(newExCode);
                        break;
                }

            }

            // colors() runs before the grid styling below, and this.BackColor is set again at the
            // end of the constructor.
            colors();

            // These Constants styles replace the cell styles set in Initilize; for example, the
            // default alignment becomes MiddleRight instead of MiddleLeft.
            dataGridView_MarketMovement.AlternatingRowsDefaultCellStyle.BackColor = Constants.MODULE_BACK_COLOR;
            dataGridView_MarketMovement.RowsDefaultCellStyle.BackColor = Constants.MODULE_BACK_2_COLOR;
            dataGridView_MarketMovement.RowsDefaultCellStyle.ForeColor = Constants.MODULE_FORE_COLOR;
            dataGridView_MarketMovement.Font = Constants.FONT_TYPE;
            dataGridView_MarketMovement.ColumnHeadersDefaultCellStyle.Font = Constants.fnt;
            dataGridView_MarketMovement.ColumnHeadersDefaultCellStyle.BackColor = Constants.GridHeaderColor;
            dataGridView_MarketMovement.ColumnHeadersDefaultCellStyle.ForeColor = Constants.GridHeaderFont;
            dataGridView_MarketMovement.DefaultCellStyle.SelectionForeColor = Constants.SELECTED_ITEM_COLOR;
            dataGridView_MarketMovement.DefaultCellStyle.SelectionBackColor = Constants.SELECTED_ITEM_BACKCOLOR;

            dataGridView_MarketMovement.BackgroundColor = Constants.MODULE_BACK_COLOR;
            dataGridView_MarketMovement.ColumnHeadersDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridView_MarketMovement.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;

            // The grid is for display only: no editing, no row resizing and no multi-row
            // selection.
            dataGridView_MarketMovement.ReadOnly = true;
            dataGridView_MarketMovement.AllowUserToResizeRows = false;
            dataGridView_MarketMovement.MultiSelect = false;
            this.BackColor = Constants.MODULE_BACK_COLOR_NEW;
            this.ForeColor = Constants.MODULE_FORE_COLOR;

        }

        /// <summary>
        /// Opens the window already showing a given security. Exchange is matched to an enum name,
        /// ignoring case, and Code is looked up in that exchange's records before FillRows loads
        /// it.
        /// </summary>
        public MarketMovement(BroadCastConverterObj bc1, string Exchange, int Code)
        {
            Initilize();

            // Unlike the other constructor, header visual styles stay on here, so the theme can
            // take the place of the header colors set below.
            dataGridView_MarketMovement.EnableHeadersVisualStyles = true;
            InitializeColumns();

            refresher = new ActionCallback(RefreshGrid);

            BC = bc1;
            StkInfo = bc1.Exchanges;
            BC.MovementTracker = this;

            foreach (TNewExchangesIntellect newExCode in Enum.GetValues(typeof(TNewExchangesIntellect)))
            {
                switch (newExCode)
                {
                    case TNewExchangesIntellect.None:
                        break;
                    case TNewExchangesIntellect.NSESLBM:
                        break;

                    default:
                        int abc = comboBox_Exch.Items.Add(newExCode);
                        break;
                }

            }

            colors();

            dataGridView_MarketMovement.AlternatingRowsDefaultCellStyle.BackColor = Constants.MODULE_BACK_COLOR;
            dataGridView_MarketMovement.RowsDefaultCellStyle.BackColor = Constants.MODULE_BACK_2_COLOR;
            dataGridView_MarketMovement.RowsDefaultCellStyle.ForeColor = Constants.MODULE_FORE_COLOR;
            dataGridView_MarketMovement.Font = Constants.FONT_TYPE;
            dataGridView_MarketMovement.ColumnHeadersDefaultCellStyle.Font = Constants.FONT_TYPE_HEADER;
            dataGridView_MarketMovement.ColumnHeadersDefaultCellStyle.BackColor = Constants.GridHeaderColor;
            dataGridView_MarketMovement.ColumnHeadersDefaultCellStyle.ForeColor = Constants.GridHeaderFont;
            dataGridView_MarketMovement.DefaultCellStyle.SelectionForeColor = Constants.SELECTED_ITEM_COLOR;
            dataGridView_MarketMovement.DefaultCellStyle.SelectionBackColor = Constants.SELECTED_ITEM_BACKCOLOR;

            dataGridView_MarketMovement.BackgroundColor = Constants.MODULE_BACK_COLOR;
            dataGridView_MarketMovement.ColumnHeadersDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridView_MarketMovement.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            dataGridView_MarketMovement.ReadOnly = true;
            dataGridView_MarketMovement.AllowUserToResizeRows = false;
            dataGridView_MarketMovement.MultiSelect = false;
            // This window uses MODULE_BACK_COLOR, replacing the MODULE_BACK_COLOR_NEW set by
            // colors().
            this.BackColor = Constants.MODULE_BACK_COLOR;
            this.ForeColor = Constants.MODULE_FORE_COLOR;
            TNewExchangesIntellect NewExch;

            // If the name does not parse, the window opens empty with no exchange selected.
            bool Parsed = Enum.TryParse<TNewExchangesIntellect>(Exchange, true, out NewExch);

            if (Parsed)
            {
                // Setting SelectedIndex raises SelectedIndexChanged, so
                // ComboBox_SelectedValueChanged runs here. It clears tbox_code, caps Segment
                // values and builds the autocomplete list, so tbox_code must be filled after this
                // line.
                comboBox_Exch.SelectedIndex = comboBox_Exch.Items.IndexOf(NewExch);
                // The enum's numeric value is used directly as the index into StkInfo.
                int ex_val = (int)NewExch;
                int k = StkInfo[ex_val].FindScripIndex(Code);
                // For an unknown code, the exchange stays selected but nothing is loaded.
                if (k < 0)
                    return;

                string strText;

                // Builds the same name, tab, RATE_MULTIPLIER, '|', code text that the autocomplete
                // list offers, so FillRows can split it on '|' and read the code. For the
                // FIXED_FOUR_DECIMAL source kind, the name is ScripName cut to Segment characters;
                // otherwise it is ExpiryText cut to Series characters.
                if (StkInfo[ex_val].SourceKind == ((char)RateTypes.FIXED_FOUR_DECIMAL).ToString())
                    strText = new string(StkInfo[ex_val].ScripRecords[k].ScripName, 0, (int)StkInfo[ex_val].ScripRecords[k].Segment) + "\t" + Helper.RATE_MULTIPLIER + "|" + StkInfo[ex_val].ScripRecords[k].ScripCode;
                else
                    strText = new string(StkInfo[ex_val].ScripRecords[k].ExpiryText, 0, (int)StkInfo[ex_val].ScripRecords[k].Series) + "\t" + Helper.RATE_MULTIPLIER + "|" + StkInfo[ex_val].ScripRecords[k].ScripCode;

                tbox_code.Text = strText;
                // Called directly with null arguments. It returns without loading if the minutes
                // box is empty or does not hold a number.
                FillRows(null, null);
            }
        }
        #endregion
        #region Public Functions
        /// <summary>
        /// DockPanel layout saving stores this string, the type name and window caption joined by a
        /// comma, to recreate the window later.
        /// </summary>
        protected override string GetPersistString()
        {
            return this.GetType().ToString() + "," + this.Text;
        }
        #endregion

        /// <summary>
        /// Handles SelectedIndexChanged of the exchange list. It clears the code box and, when the
        /// chosen exchange has any records, offers one suggestion per record in the same name|code
        /// form that FillRows parses.
        /// </summary>
        void ComboBox_SelectedValueChanged(object sender, EventArgs e)
        {
            List<string> CompanyNameList = new List<string>();
            CompanyNameList.Clear();
            tbox_code.Text = "";
            // SelectedIndex is -1 when nothing is selected; the code box is then left cleared.
            if (comboBox_Exch.SelectedIndex < 0)
                return;
            int ex_val = (int)(TNewExchangesIntellect)comboBox_Exch.SelectedItem;

            for (int i = 0; i < StkInfo[ex_val].RecordCount; i++)
            {
                string ScripName;

                if (StkInfo[ex_val].SourceKind == ((char)RateTypes.FIXED_FOUR_DECIMAL).ToString())
                {
                    // Segment is capped at 11 in the shared record itself, in both branches, so
                    // later readers see the capped value. In this branch it is the number of
                    // ScripName characters used.
                    if (StkInfo[ex_val].ScripRecords[i].Segment > 11)
                        StkInfo[ex_val].ScripRecords[i].Segment = 11;
                    ScripName = new string(StkInfo[ex_val].ScripRecords[i].ScripName, 0, (int)StkInfo[ex_val].ScripRecords[i].Segment) + "\t" + Helper.RATE_MULTIPLIER + "|" + StkInfo[ex_val].ScripRecords[i].ScripCode;
                }
                else
                {
                    if (StkInfo[ex_val].ScripRecords[i].Segment > 11)
                        StkInfo[ex_val].ScripRecords[i].Segment = 11;
                    ScripName = new string(StkInfo[ex_val].ScripRecords[i].ExpiryText, 0, (int)StkInfo[ex_val].ScripRecords[i].Series) + "\t" + Helper.RATE_MULTIPLIER + "|" + StkInfo[ex_val].ScripRecords[i].ScripCode;
                }

                CompanyNameList.Add(ScripName);
            }
            // With no records, the previous autocomplete source is left in place.
            if (CompanyNameList.Count > 0)
            {
                AutoCompleteStringCollection Seriesdatasource;

                Seriesdatasource = new AutoCompleteStringCollection();
                Seriesdatasource.AddRange(CompanyNameList.ToArray());
                tbox_code.AutoCompleteSource = AutoCompleteSource.CustomSource;
                tbox_code.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
                tbox_code.AutoCompleteCustomSource = Seriesdatasource;
            }
        }

        /// <summary>
        /// Handler for the show button, also called by the second constructor. It returns without
        /// loading if the exchange, code or minutes are empty, the minutes are not a float, the
        /// exchange text is not a TNewExchangesMO name, or the code text has no number after '|'.
        /// </summary>
        void FillRows(object sender, EventArgs e)
        {
            if (comboBox_Exch.Text.Trim() == "")
                return;
            if (tbox_code.Text.Trim() == "")
            {
                return;
            }

            if (tbox_minutes.Text.Trim() == "")
                return;
            float ftemp;

            if (!(float.TryParse(tbox_minutes.Text, out ftemp)))
                return;

            TNewExchangesMO nexch;
            // The list holds TNewExchangesIntellect values, but their text is parsed as
            // TNewExchangesMO here. A listed name with no TNewExchangesMO counterpart therefore
            // stops the load.
            bool Parsed = Enum.TryParse<TNewExchangesMO>(comboBox_Exch.Text, out nexch);

            if (!Parsed)
                return;

            // Minutes become whole seconds, with a floor of 1. For example, 1.5 gives 90, 0.25
            // gives 15, and 0.001 or -2 give 1.
            interval_study = (int)Math.Max(1, Math.Truncate(ftemp * 60));

            if (interval_study < 0)
                interval_study = 0;

            // Only the exchange's character code is passed on; PublishSecurityUpdate maps it back
            // to an StkInfo index.
            char cExchange = ErrorLogger.GetExchCodeFromMo(nexch);

            // For text such as 'NAME\t...|1234', the split gives two parts, and the second,
            // '1234', is parsed as the code. Any further parts are ignored.
            string[] sdata = tbox_code.Text.Split('|');

            if (sdata.Length < 2)
                return;

            int code;
            if (!int.TryParse(sdata[1], out code))
                return;

            PublishSecurityUpdate(cExchange, code);
        }

        /// <summary>
        /// Requests data for one security from the feed when needed, then shows it. Each exchange
        /// keeps at most one pending request, in PendingIndex. A call that finds that request still
        /// in progress defers once, and the next call discards the pending record's data so a new
        /// request can go out.
        /// </summary>
        internal void PublishSecurityUpdate(char cExchange, int Code)
        {
            HeaderedStatusRecord stkmo = default(HeaderedStatusRecord);

            // Returns without doing anything when the code is not among the exchange's records.
            int nex = ErrorLogger.GetExchangeIndex(cExchange, Code);
            int nCode = StkInfo[nex].FindScripIndex(Code);
            if (nCode < 0) return;

            // Example: call 1 sends 'r' and sets PendingIndex with RetryCount 0. If that record
            // then has Flags of 0 or more, call 2 sets RetryCount to 1 and returns, and call 3
            // resets the record and proceeds.
            if (StkInfo[nex].PendingIndex > -1)
            {
                int pending = StkInfo[nex].PendingIndex;

                // A pending request already deferred once is abandoned. Its record is reset to
                // Flags -1 and StatusCode -1 with no TradeChart, which is the state that makes the
                // branch below request it again.
                if (StkInfo[nex].RetryCount > 0)
                {
                    StkInfo[nex].ScripRecords[pending].TradeChart = null;
                    StkInfo[nex].ScripRecords[pending].Flags = -1;
                    StkInfo[nex].ScripRecords[pending].StatusCode = -1;
                    StkInfo[nex].PendingIndex = -1;
                    StkInfo[nex].RetryCount = 0;
                }
                else if (StkInfo[nex].ScripRecords[pending].StatusCode == -1 && StkInfo[nex].ScripRecords[pending].Flags == -1)
                {
                    // A pending record already back at -1/-1 is cleared in the same way.
                    StkInfo[nex].ScripRecords[pending].TradeChart = null;
                    StkInfo[nex].ScripRecords[pending].Flags = -1;
                    StkInfo[nex].ScripRecords[pending].StatusCode = -1;
                    StkInfo[nex].PendingIndex = -1;
                    StkInfo[nex].RetryCount = 0;
                }
                else if (StkInfo[nex].ScripRecords[pending].StatusCode >= -1 && StkInfo[nex].ScripRecords[pending].Flags >= 0)
                {
                    // The pending record has Flags of 0 or more: count one deferral and skip both
                    // the request and the display this time. Other Flags/StatusCode combinations
                    // fall through with the pending entry kept.
                    StkInfo[nex].RetryCount++;
                    return;
                }
            }

            // Flags -1 means the record holds no tick data yet, so an 'r' request is sent. Its
            // Count starts from the exchange's PendingCount, or from the DtTm of the first
            // IntradayChart entry when Mode is not -1.
            if (StkInfo[nex].ScripRecords[nCode].Flags == -1)
            {
                int startCount = StkInfo[nex].PendingCount;
                if (StkInfo[nex].ScripRecords[nCode].Mode != -1)
                    startCount = StkInfo[nex].ScripRecords[nCode].IntradayChart[0].DtTm;

                stkmo.Header.MsgType = 'r';
                // MsgLen counts the body only: the marshalled size of the whole struct minus the
                // size of its header record.
                stkmo.Header.MsgLen = (ushort)(Marshal.SizeOf(typeof(HeaderedStatusRecord)) - Marshal.SizeOf(typeof(THeaderRecord)));
                stkmo.Exchange = cExchange;
                stkmo.Count = startCount;
                stkmo.Code = Code;

                // The send is skipped when the primary link is down, but the record is still
                // marked pending below, so the next call goes through the deferral logic.
                if (BC.DataFeed.IsPrimaryLinked)
                    BC.DataFeed.SendPrimary(ErrorLogger.ToBytes(stkmo)); //To get Previous Records

                StkInfo[nex].PendingIndex = nCode;
                StkInfo[nex].RetryCount = 0;
            }
            else if (StkInfo[nex].ScripRecords[nCode].Hour != 0 && StkInfo[nex].ScripRecords[nCode].Rank == 0)
            {
                // The record already has tick data, a nonzero Hour and Rank 0, so an 'R' message
                // asks for newer records. Length carries Hour, and Checksum takes the Qty of the
                // first IntradayChart entry above Hour. For example, Hour 500 with Qty values 200,
                // 700 and 900 gives 700.
                ExtendedHeader request = default(ExtendedHeader);
                request.Header.MsgType = 'R';
                request.Header.MsgLen = (ushort)(Marshal.SizeOf(typeof(ExtendedHeader)) - Marshal.SizeOf(typeof(THeaderRecord)));
                request.Code = cExchange;
                request.Length = StkInfo[nex].ScripRecords[nCode].Hour;

                for (int i = 0; i <= StkInfo[nex].ScripRecords[nCode].Mode; i++)
                {
                    if (request.Length < StkInfo[nex].ScripRecords[nCode].IntradayChart[i].Qty)
                    {
                        request.Checksum = (int)StkInfo[nex].ScripRecords[nCode].IntradayChart[i].Qty;
                        break;
                    }
                }

                request.Offset = Code;
                StkInfo[nex].ScripRecords[nCode].Rank = 0;

                // Nothing is sent if no intraday Qty exceeded Hour, because Checksum then stays 0.
                if (BC.DataFeed.IsPrimaryLinked && request.Checksum > 0)
                    BC.DataFeed.SendPrimary(ErrorLogger.ToBytes(request)); //To Get Latest Records
            }

            // Uses the whole ScripName array, not a prefix cut to a length.
            string scripName = new string(StkInfo[nex].ScripRecords[nCode].ScripName);
            // Reached after either request branch, so the grid shows whatever is loaded now.
            ShowSecurity(cExchange, Code, scripName, nex, nCode);
        }

        /// <summary>
        /// Stores which security and exchange record are shown, resets the per-load counters,
        /// empties the grid and redraws it at once. Later timer refreshes reuse these fields.
        /// </summary>
        internal void ShowSecurity(char cExchange, int Code, string scripName, int exchangeIndex, int scripPosition)
        {
            marketCode = cExchange;
            securityCode = Code;
            addStr = scripName;
            mo_exchange = exchangeIndex;
            scripIndex = scripPosition;
            no_of_items = 10;
            count_items_loaded = 0;
            dataGridView_MarketMovement.Rows.Clear();
            dataGridView_MarketMovement.RowCount = 0;
            RefreshGrid();
        }

        /// <summary>
        /// Reloads move_data and rewrites the grid in place on the calling thread, so it must run
        /// on the UI thread. Rows are written newest first: with a last index of 2, grid row 0 gets
        /// move_data[2] and row 2 gets move_data[0].
        /// </summary>
        internal void RefreshGrid()
        {
            lock (syncronisedLock)
            {

                // LoadRows sets move_data, tot_list and no_of_rows_in_grid. Its return value is
                // not used.
                bool retCode = LoadRows();

                // Trims the 400000-entry buffer to the last index plus no_of_items.
                Array.Resize(ref move_data, tot_list);

                dataGridView_MarketMovement.Rows.Clear();
                dataGridView_MarketMovement.RowCount = 0;

                // Returns with the grid empty when the last index is 0 or below, so a single
                // loaded row is not drawn. The timer is left as it was.
                if (no_of_rows_in_grid <= 0)
                {
                    return;
                }

                // Setting RowCount creates all rows at once, before their cells are filled by
                // index.
                dataGridView_MarketMovement.RowCount = no_of_rows_in_grid + 1;

                int s = no_of_rows_in_grid;
                for (int k = 0; k <= no_of_rows_in_grid; k++)
                {
                    // Id is a count of seconds added to originalStart; for example, 86400 shows
                    // one day after it.
                    dataGridView_MarketMovement[0, k].Value = originalStart.AddSeconds(move_data[s].Id).ToString("d MMM yyyy HH:mm:ss");
                    dataGridView_MarketMovement[1, k].Value = move_data[s].Yaw.ToString("0.00##");
                    dataGridView_MarketMovement[2, k].Value = move_data[s].Roll.ToString("0.00##");
                    dataGridView_MarketMovement[3, k].Value = move_data[s].Pitch.ToString("0.00##");
                    dataGridView_MarketMovement[4, k].Value = move_data[s].Heading.ToString("0.00##");
                    dataGridView_MarketMovement[5, k].Value = move_data[s].Ticks;
                    // Offset is divided by 100000 for the Value column. The price columns are
                    // shown unscaled, with two to four decimals.
                    dataGridView_MarketMovement[6, k].Value = ((move_data[s].Offset) / 100000f).ToString("0.00##");
                    dataGridView_MarketMovement[7, k].Value = move_data[s].Gain.ToString("0.00##");
                    s--;
                }
                if (dataGridView_MarketMovement.RowCount > 0)
                    dataGridView_MarketMovement.Rows[0].Selected = true;

                // Disabling the timer makes each Tick a single refresh.
                refreshTimer.Enabled = false;
            }

        }

        /// <summary>
        /// Same load and row order as RefreshGrid, but rows are appended with Rows.Add. When called
        /// off the UI thread, each add is posted to the UI thread with BeginInvoke. The timer is
        /// disabled after the lock is released.
        /// </summary>
        internal void RefreshGridAsync()
        {
            lock (syncronisedLock)
            {
                LoadRows();

                Array.Resize(ref move_data, tot_list);

                dataGridView_MarketMovement.Rows.Clear();
                dataGridView_MarketMovement.RowCount = 0;

                if (no_of_rows_in_grid <= 0)
                {
                    return;
                }

                int s = no_of_rows_in_grid;
                for (int k = 0; k <= no_of_rows_in_grid; k++)
                {
                    // The array is declared inside the loop, so each posted lambda captures its
                    // own row values.
                    object[] values = new object[]
                    {
                        originalStart.AddSeconds(move_data[s].Id).ToString("d MMM yyyy HH:mm:ss"),
                        move_data[s].Yaw.ToString("0.00##"),
                        move_data[s].Roll.ToString("0.00##"),
                        move_data[s].Pitch.ToString("0.00##"),
                        move_data[s].Heading.ToString("0.00##"),
                        move_data[s].Ticks,
                        ((move_data[s].Offset) / 100000f).ToString("0.00##"),
                        move_data[s].Gain.ToString("0.00##")
                    };

                    if (InvokeRequired)
                    {
                        // BeginInvoke cannot be used before the grid has a window handle, so that
                        // row is skipped.
                        if (!dataGridView_MarketMovement.IsHandleCreated)
                            continue;

                        BeginInvoke(new Action(() => dataGridView_MarketMovement.Rows.Add(values)));
                    }
                    else
                    {
                        dataGridView_MarketMovement.Rows.Add(values);
                    }
                    s--;
                }

                // Turns header visual styles off after filling, so the Constants header colors
                // show.
                dataGridView_MarketMovement.EnableHeadersVisualStyles = false;
                if (dataGridView_MarketMovement.RowCount > 0)
                    dataGridView_MarketMovement.Rows[0].Selected = true;
            }
            refreshTimer.Enabled = false;
        }

        /// <summary>
        /// Adds the eight text columns. The AddRange order fixes the indices the refresh methods
        /// write: 0 Date, 1 Open, 2 High, 3 Low, 4 Close, 5 Actual Traded Qty, 6 Value, 7 ATP. The
        /// variables are declared in a different order, and atp comes last in the array.
        /// </summary>
        internal void InitializeColumns()
        {
            DataGridViewTextBoxColumn Date = new DataGridViewTextBoxColumn();
            Date.HeaderText = "Date";

            DataGridViewTextBoxColumn Open = new DataGridViewTextBoxColumn();
            Open.HeaderText = "Open";

            DataGridViewTextBoxColumn high = new DataGridViewTextBoxColumn();
            high.HeaderText = "High";

            DataGridViewTextBoxColumn low = new DataGridViewTextBoxColumn();
            low.HeaderText = "Low";

            DataGridViewTextBoxColumn close = new DataGridViewTextBoxColumn();
            close.HeaderText = "Close";

            DataGridViewTextBoxColumn atp = new DataGridViewTextBoxColumn();
            atp.HeaderText = "ATP";

            DataGridViewTextBoxColumn volume = new DataGridViewTextBoxColumn();
            volume.HeaderText = "Actual Traded Qty";
            volume.Width = 130;

            DataGridViewTextBoxColumn value = new DataGridViewTextBoxColumn();
            value.HeaderText = "Value";


            dataGridView_MarketMovement.Columns.AddRange(new DataGridViewColumn[] { Date, Open, high, low, close, volume, value, atp });
        }

        /// <summary>
        /// Starts each load from a fresh zeroed buffer, which the loaders rely on when they add to
        /// Offset with += in a new row. It chooses one row per tick when interval_study is 0, and
        /// interval bars otherwise.
        /// </summary>
        internal bool LoadRows()
        {
            move_data = new ExtendedSample[0];

            // 400000 entries is the most rows a single load can write.
            Array.Resize(ref move_data, 400000);

            if (interval_study == 0)
                isDataLoaded = InitTimeDisplay();
            else
                isDataLoaded = InitSecondDisplay();

            return isDataLoaded;
        }

        /// <summary>
        /// Rolls ticks into bars of interval_study seconds. A tick's slot is DtTm / interval_study:
        /// a new slot opens a row, and a repeated slot updates the current one. In each row,
        /// Yaw/Roll/Pitch/Heading take the open, high, low and close; Ticks sums quantity, Offset
        /// sums rate times quantity, and Gain is Offset / Ticks. With an interval of 60, DtTm 1000
        /// and 1019 share slot 16, and 1020 opens slot 17.
        /// </summary>
        private bool InitSecondDisplay()
        {
            int slot;
            // lastSlot starts at 0, so the first tick in any slot other than 0 opens the first
            // row.
            int lastSlot = 0;
            int count = -1;
            uint qty = 0;
            int i;
            volSum = 0;

            var scrip = StkInfo[mo_exchange].ScripRecords[scripIndex];
            // For the FIXED_FOUR_DECIMAL source kind, ticks whose time of day (DtTm % 86400) is
            // before StartTime are skipped.
            bool fromMarketOpen = StkInfo[mo_exchange].SourceKind == ((char)RateTypes.FIXED_FOUR_DECIMAL).ToString();

            // TradeChart is read only when Flags is 0 or more and equals StatusCode + 1; Flags is
            // then taken as its entry count. Otherwise no ticks are read, and the stored bars
            // below are used instead.
            if (scrip.Flags > -1 && scrip.Flags == scrip.StatusCode + 1)
            {
                for (i = 0; i < scrip.Flags; i++)
                {
                    if (fromMarketOpen && scrip.TradeChart[i].DtTm % 86400 < StartTime)
                        continue;

                    slot = scrip.TradeChart[i].DtTm / interval_study;
                    if (slot != lastSlot)
                    {
                        lastSlot = slot;
                        count++;
                        // Each tick in the slot overwrites Id, so a bar carries the time of its
                        // last tick.
                        move_data[count].Id = scrip.TradeChart[i].DtTm;
                        move_data[count].Yaw = scrip.TradeChart[i].Rate;
                        move_data[count].Roll = scrip.TradeChart[i].Rate;
                        move_data[count].Pitch = scrip.TradeChart[i].Rate;
                        move_data[count].Heading = scrip.TradeChart[i].Rate;
                        move_data[count].Ticks = scrip.TradeChart[i].Qty;
                        qty = scrip.TradeChart[i].Qty;
                        // Using += on a fresh zeroed entry sets Offset to this first tick's rate
                        // times quantity.
                        move_data[count].Offset += scrip.TradeChart[i].Rate * (float)scrip.TradeChart[i].Qty;
                        move_data[count].Gain = move_data[count].Offset / move_data[count].Ticks;
                    }
                    else
                    {
                        move_data[count].Id = scrip.TradeChart[i].DtTm;
                        if (move_data[count].Roll < scrip.TradeChart[i].Rate)
                            move_data[count].Roll = scrip.TradeChart[i].Rate;
                        if (move_data[count].Pitch > scrip.TradeChart[i].Rate)
                            move_data[count].Pitch = scrip.TradeChart[i].Rate;
                        move_data[count].Heading = scrip.TradeChart[i].Rate;
                        qty = scrip.TradeChart[i].Qty;
                        move_data[count].Ticks = qty + move_data[count].Ticks;
                        move_data[count].Offset += scrip.TradeChart[i].Rate * (float)scrip.TradeChart[i].Qty;
                        move_data[count].Gain = move_data[count].Offset / move_data[count].Ticks;
                    }
                    volSum += qty;
                }

                // IntradayChart entries 0 to Mode continue into the same bars after the TradeChart
                // ticks. Their Qty is cumulative, so each row takes Qty minus volSum. For example,
                // after TradeChart totals 1000, a Qty of 1300 adds 300 and a next Qty of 1450 adds
                // 150.
                for (i = 0; i <= scrip.Mode; i++)
                {
                    if (fromMarketOpen && scrip.IntradayChart[i].DtTm % 86400 < StartTime)
                        continue;

                    slot = scrip.IntradayChart[i].DtTm / interval_study;
                    if (slot != lastSlot)
                    {
                        lastSlot = slot;
                        count++;
                        move_data[count].Id = scrip.IntradayChart[i].DtTm;
                        move_data[count].Yaw = scrip.IntradayChart[i].Rate;
                        move_data[count].Roll = scrip.IntradayChart[i].Rate;
                        move_data[count].Pitch = scrip.IntradayChart[i].Rate;
                        move_data[count].Heading = scrip.IntradayChart[i].Rate;
                        qty = scrip.IntradayChart[i].Qty - volSum;
                        move_data[count].Ticks = qty;
                        move_data[count].Offset += scrip.IntradayChart[i].Rate * (float)qty;
                        move_data[count].Gain = move_data[count].Offset / move_data[count].Ticks;
                    }
                    else
                    {
                        move_data[count].Id = scrip.IntradayChart[i].DtTm;
                        if (move_data[count].Roll < scrip.IntradayChart[i].Rate)
                            move_data[count].Roll = scrip.IntradayChart[i].Rate;
                        if (move_data[count].Pitch > scrip.IntradayChart[i].Rate)
                            move_data[count].Pitch = scrip.IntradayChart[i].Rate;
                        move_data[count].Heading = scrip.IntradayChart[i].Rate;
                        qty = scrip.IntradayChart[i].Qty - volSum;
                        move_data[count].Ticks = qty + move_data[count].Ticks;
                        move_data[count].Offset += scrip.IntradayChart[i].Rate * (float)qty;
                        move_data[count].Gain = move_data[count].Offset / move_data[count].Ticks;
                    }
                    // volSum becomes this entry's cumulative Qty, ready for the next difference.
                    volSum = scrip.IntradayChart[i].Qty;
                }
            }

            // tot_list keeps no_of_items spare entries past the last row.
            tot_list = count + no_of_items;
            if (count > -1)
                no_of_rows_in_grid = count;
            else
                no_of_rows_in_grid = -1;

            // No bars were built, so the record's Multiplier stored bars are copied from its
            // MarketMovement array unchanged. With Multiplier 0 the last index comes out as -1 and
            // the grid stays empty.
            if (no_of_rows_in_grid < 0)
            {
                for (i = 0; i < scrip.Multiplier; i++)
                {
                    move_data[i].Id = scrip.MarketMovement[i].Time;
                    move_data[i].Yaw = scrip.MarketMovement[i].Open;
                    move_data[i].Roll = scrip.MarketMovement[i].High;
                    move_data[i].Pitch = scrip.MarketMovement[i].Low;
                    move_data[i].Heading = scrip.MarketMovement[i].Close;
                    move_data[i].Ticks = scrip.MarketMovement[i].Qty;
                    // Value is copied unscaled; RefreshGrid divides it by 100000, just as it does
                    // a built bar's Offset.
                    move_data[i].Offset = scrip.MarketMovement[i].Value;
                    move_data[i].Gain = scrip.MarketMovement[i].ATP;
                }

                tot_list = i - 1 + no_of_items;
                if (i > -1)
                    no_of_rows_in_grid = i - 1;
                else
                    no_of_rows_in_grid = -1;
            }
            return true;
        }

        /// <summary>
        /// Lists one row per tick with no grouping, so each row's open, high, low and close are all
        /// the tick's rate. Complete TradeChart ticks are listed first; when TradeChart is not
        /// complete, the record's stored MarketMovement bars are listed instead. IntradayChart
        /// entries are appended after either.
        /// </summary>
        private bool InitTimeDisplay()
        {
            int count = -1;
            int i;
            volSum = 0;

            var scrip = StkInfo[mo_exchange].ScripRecords[scripIndex];
            bool fromMarketOpen = StkInfo[mo_exchange].SourceKind == ((char)RateTypes.FIXED_FOUR_DECIMAL).ToString();

            if (scrip.Flags > -1 && scrip.Flags == scrip.StatusCode + 1)
            {
                for (i = 0; i < scrip.Flags; i++)
                {
                    if (fromMarketOpen && scrip.TradeChart[i].DtTm % 86400 < StartTime)
                        continue;

                    count++;
                    count_items_loaded++;
                    move_data[count].Id = scrip.TradeChart[i].DtTm;
                    move_data[count].Yaw = scrip.TradeChart[i].Rate;
                    move_data[count].Roll = scrip.TradeChart[i].Rate;
                    move_data[count].Pitch = scrip.TradeChart[i].Rate;
                    move_data[count].Heading = scrip.TradeChart[i].Rate;
                    move_data[count].Ticks = scrip.TradeChart[i].Qty;
                    move_data[count].Offset += scrip.TradeChart[i].Rate * (float)scrip.TradeChart[i].Qty;
                    move_data[count].Gain = move_data[count].Offset / move_data[count].Ticks;
                    // Sum of TradeChart quantities, subtracted from the first cumulative intraday
                    // Qty.
                    volSum += scrip.TradeChart[i].Qty;
                }
            }
            else
            {
                for (i = 0; i < scrip.Multiplier; i++)
                {
                    move_data[i].Id = scrip.MarketMovement[i].Time;
                    move_data[i].Yaw = scrip.MarketMovement[i].Open;
                    move_data[i].Roll = scrip.MarketMovement[i].High;
                    move_data[i].Pitch = scrip.MarketMovement[i].Low;
                    move_data[i].Heading = scrip.MarketMovement[i].Close;
                    move_data[i].Ticks = scrip.MarketMovement[i].Qty;
                    move_data[i].Offset = scrip.MarketMovement[i].Value;
                    move_data[i].Gain = scrip.MarketMovement[i].ATP;
                }
                // Continues numbering after the copied bars so intraday rows are appended. volSum
                // is still 0 here, so the first intraday row takes its whole cumulative Qty.
                count = i - 1;
            }

            for (i = 0; i <= scrip.Mode; i++)
            {
                if (fromMarketOpen && scrip.IntradayChart[i].DtTm % 86400 < StartTime)
                    continue;

                count_items_loaded++;
                count++;
                move_data[count].Id = scrip.IntradayChart[i].DtTm;
                move_data[count].Yaw = scrip.IntradayChart[i].Rate;
                move_data[count].Roll = scrip.IntradayChart[i].Rate;
                move_data[count].Pitch = scrip.IntradayChart[i].Rate;
                move_data[count].Heading = scrip.IntradayChart[i].Rate;
                // Cumulative Qty minus the previous total gives this entry's own quantity.
                move_data[count].Ticks = scrip.IntradayChart[i].Qty - volSum;
                move_data[count].Offset += scrip.IntradayChart[i].Rate * (float)move_data[count].Ticks;
                move_data[count].Gain = move_data[count].Offset / move_data[count].Ticks;
                volSum = scrip.IntradayChart[i].Qty;
            }

            // Both branches set tot_list the same way. Only the last index differs, with -1
            // meaning there is nothing to show.
            if (count != -1)
            {
                tot_list = count + no_of_items;
                no_of_rows_in_grid = count;
            }
            else
            {
                tot_list = count + no_of_items;
                no_of_rows_in_grid = -1;
            }
            return true;
        }

        /// <summary>
        /// Sorts columns 1 to 7 numerically and column 0 by date, by parsing the displayed text. If
        /// a parse throws, the exception is dropped with Handled still false, so the grid falls
        /// back to its default comparison for that pair.
        /// </summary>
        private void dataGridView_MarketMovement_SortCompare(object sender, DataGridViewSortCompareEventArgs e)
        {
            try
            {
                // Don't sort rows with null values.
                if (e.CellValue1 == DBNull.Value && e.CellValue2 == DBNull.Value) return;

                // Column 5 holds the raw Ticks value rather than a string; ToString() lets it
                // parse like the other columns.
                if (e.Column.Index >= 1 && e.Column.Index < dataGridView_MarketMovement.Columns.Count)
                {
                    if (float.Parse(e.CellValue1.ToString()) > float.Parse(e.CellValue2.ToString()))
                    {
                        e.SortResult = 1;
                    }
                    else if (float.Parse(e.CellValue1.ToString()) < float.Parse(e.CellValue2.ToString()))
                    {
                        e.SortResult = -1;
                    }
                    else
                    {
                        e.SortResult = 0;
                    }
                    e.Handled = true;
                }
                if (e.Column.Index == 0)
                {
                    //  We don't sort rows with null values.
                    if (e.CellValue1 == DBNull.Value || e.CellValue2 == DBNull.Value) return;
                    // Parses the 'd MMM yyyy HH:mm:ss' text written by the refresh methods using
                    // DateTime.Parse.
                    if (DateTime.Parse(e.CellValue1.ToString()) > DateTime.Parse(e.CellValue2.ToString()))
                    {
                        e.SortResult = 1;
                    }
                    else if (DateTime.Parse(e.CellValue1.ToString()) < DateTime.Parse(e.CellValue2.ToString()))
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
            catch (Exception)
            { }
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and lays out the controls and wires their events: the show button to FillRows,
        /// exchange selection to ComboBox_SelectedValueChanged, grid sorting to
        /// dataGridView_MarketMovement_SortCompare, and the timer to timer1_Tick. Sizes, positions
        /// and texts come from the form's resource file through ApplyResources.
        /// </summary>
        void Initilize()
        {
            components = new System.ComponentModel.Container();
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MarketMovement));
            DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle3 = new DataGridViewCellStyle();
            this.panel_Main = new System.Windows.Forms.Panel();
            this.dataGridView_MarketMovement = new System.Windows.Forms.DataGridView();
            this.panel_Top = new System.Windows.Forms.Panel();
            this.tbox_code = new System.Windows.Forms.TextBox();
            this.shwButton = new System.Windows.Forms.Button();
            this.comboBox_Tick = new System.Windows.Forms.ComboBox();
            this.lbl_StockDesc = new System.Windows.Forms.Label();
            this.comboBox_Exch = new System.Windows.Forms.ComboBox();
            this.label_Minutes = new System.Windows.Forms.Label();
            this.tbox_minutes = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            // Created inside components so that Dispose releases it. It is not enabled here.
            this.refreshTimer = new System.Windows.Forms.Timer(this.components);
            // Layout is suspended while controls are added and is resumed at the end of this
            // method.
            this.panel_Main.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView_MarketMovement)).BeginInit();
            this.panel_Top.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel_Main
            // 
            this.panel_Main.Controls.Add(this.dataGridView_MarketMovement);
            this.panel_Main.Controls.Add(this.panel_Top);
            resources.ApplyResources(this.panel_Main, "panel_Main");
            this.panel_Main.Name = "panel_Main";
            // 
            // dataGridView_MarketMovement
            // 
            this.dataGridView_MarketMovement.AllowUserToAddRows = false;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            // The constructors' Constants settings partly replace these three styles.
            this.dataGridView_MarketMovement.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            resources.ApplyResources(this.dataGridView_MarketMovement, "dataGridView_MarketMovement");
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(134)))), ((int)(((byte)(40)))));
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.Color.Maroon;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridView_MarketMovement.DefaultCellStyle = dataGridViewCellStyle2;
            this.dataGridView_MarketMovement.Name = "dataGridView_MarketMovement";
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.InactiveBorder;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.Desktop;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.GradientActiveCaption;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridView_MarketMovement.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.dataGridView_MarketMovement.RowHeadersVisible = false;
            this.dataGridView_MarketMovement.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView_MarketMovement.SortCompare += new System.Windows.Forms.DataGridViewSortCompareEventHandler(this.dataGridView_MarketMovement_SortCompare);
            // 
            // panel_Top
            // 
            this.panel_Top.Controls.Add(this.tbox_code);
            this.panel_Top.Controls.Add(this.shwButton);
            this.panel_Top.Controls.Add(this.comboBox_Tick);
            this.panel_Top.Controls.Add(this.lbl_StockDesc);
            this.panel_Top.Controls.Add(this.comboBox_Exch);
            this.panel_Top.Controls.Add(this.label_Minutes);
            this.panel_Top.Controls.Add(this.tbox_minutes);
            this.panel_Top.Controls.Add(this.label2);
            resources.ApplyResources(this.panel_Top, "panel_Top");
            this.panel_Top.Name = "panel_Top";
            // 
            // tbox_code
            // 
            resources.ApplyResources(this.tbox_code, "tbox_code");
            this.tbox_code.Name = "tbox_code";
            // 
            // shwButton
            // 
            resources.ApplyResources(this.shwButton, "shwButton");
            this.shwButton.Name = "shwButton";
            this.shwButton.UseVisualStyleBackColor = true;
            this.shwButton.Click += new System.EventHandler(this.FillRows);
            // 
            // comboBox_Tick
            // 
            this.comboBox_Tick.FormattingEnabled = true;
            resources.ApplyResources(this.comboBox_Tick, "comboBox_Tick");
            this.comboBox_Tick.Name = "comboBox_Tick";
            // 
            // lbl_StockDesc
            // 
            resources.ApplyResources(this.lbl_StockDesc, "lbl_StockDesc");
            this.lbl_StockDesc.Name = "lbl_StockDesc";
            // 
            // comboBox_Exch
            // 
            this.comboBox_Exch.FormattingEnabled = true;
            resources.ApplyResources(this.comboBox_Exch, "comboBox_Exch");
            this.comboBox_Exch.Name = "comboBox_Exch";
            this.comboBox_Exch.SelectedIndexChanged += new System.EventHandler(this.ComboBox_SelectedValueChanged);
            // 
            // label_Minutes
            // 
            resources.ApplyResources(this.label_Minutes, "label_Minutes");
            this.label_Minutes.Name = "label_Minutes";
            // 
            // tbox_minutes
            // 
            resources.ApplyResources(this.tbox_minutes, "tbox_minutes");
            this.tbox_minutes.Name = "tbox_minutes";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // refreshTimer
            // 
            this.refreshTimer.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // MarketMovement
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel_Main);
            this.Name = "MarketMovement";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.panel_Main.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView_MarketMovement)).EndInit();
            this.panel_Top.ResumeLayout(false);
            this.panel_Top.PerformLayout();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Timer refresh. RefreshGrid disables the timer, so another tick needs the timer
        /// re-enabled.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            RefreshGrid();
        }

        #region Shortcut_key in Market Movement
        /// <summary>
        /// Escape closes the window. False is returned for every key, so all keys, Escape included,
        /// go on to normal processing. The base implementation is not called.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {

             if (keyData == Keys.Escape)
            {

                this.Close();
            }
            return false;
        }

        #region property desing colors
        /// <summary>
        /// Applies flat styles, Constants fonts and foreground colors to the top-panel controls,
        /// and enables the show button. The constructors set the grid styles separately.
        /// </summary>
        private void colors()
        {
            this.BackColor = Constants.MODULE_BACK_COLOR_NEW;

            comboBox_Exch.FlatStyle = FlatStyle.Flat;

            comboBox_Exch.Font = Constants.FONT_TYPE;
            tbox_code.Font = Constants.FONT_TYPE;
            label_Minutes.ForeColor = Constants.MODULE_FORE_COLOR;
            label_Minutes.Font = Constants.FONT_TYPE;
            lbl_StockDesc.ForeColor = Constants.MODULE_FORE_COLOR;
            lbl_StockDesc.Font = Constants.FONT_TYPE;
            label2.ForeColor = Constants.MODULE_FORE_COLOR;
            label2.Font = Constants.FONT_TYPE;
            shwButton.FlatStyle = FlatStyle.Flat;
            shwButton.Font = Constants.FONT_TYPE;
            shwButton.ForeColor = Constants.MODULE_FORE_COLOR;
            shwButton.Enabled = true;
        }

        #endregion
        #endregion
        #endregion
    }
}
