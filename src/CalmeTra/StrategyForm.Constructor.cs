/*
 * Connects a docked strategy window to a shared converter object and handles its incoming data.
 * The constructor subscribes to the converter's mirror connection, writes a header line to two
 * daily log files, styles three grids and six tab pages, and reorders the signal report columns.
 * Incoming bytes go into a ring buffer. They are then parsed as fixed-size frames, each followed
 * by a payload whose length comes from the frame's Quantity field. Route 5 frames append freshly
 * loaded records to matching trades in Groups and mark those trades closed. The other handlers
 * hide the form instead of closing it, open a scrip or group selection dialog, and import files.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System.IO;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Diagnostics;
using ColorPickerUi;

namespace CalmeTra
{
    public partial class StrategyForm : DockContent
    {
        private int HeaderSize = 4;
        private int MessageTypeCode = 5;
        private int ServerPort = 33300;
        private int AppendedCount = 0;
        private DateTime MinimumDate = new DateTime(1980, 1, 1, 0, 0, 0);
        private List<string> LogLines = new List<string>();
        private Hashtable ParamSettingsByCode = new Hashtable();
        private ArrayList ParsedRecords = new ArrayList();
        private ArrayList tokens = new ArrayList();
        private List<string> GroupCodes = new List<string>();
        private List<string> DailyLogEntries = new List<string>();
        private List<string> ErrorLogEntries = new List<string>();
        /// <summary>
        /// Starts as an empty array rather than null, so code reading its length before any packet
        /// arrives sees zero.
        /// </summary>
        private TickRecord[] ReceivedPackets = new TickRecord[0];
        private int MaxRetryCount = 4;
        private bool IsLoading = false;
        private bool IsSaving = false;
        private int SelectedRowIndex = -1;
        private List<string> ExportLines = new List<string>();

        #region Constructor
        /// <summary>
        /// Only one construction order is valid here. The converter's data event can call OnDataIn
        /// as soon as the handler is attached, and ReadIncomingPackets reads both Groups and
        /// CurrentScanState. Both must therefore exist before the subscription below is made.
        /// </summary>
        public StrategyForm(BroadCastConverterObj bcobj)
        {
            InitializeComponent();
            SetProcessWorkingSetSize(System.Diagnostics.Process.GetCurrentProcess().Handle, Int32.MaxValue, Int32.MaxValue);
            Groups = new ScripDetailRecord[0];
            // Shared byte queue between the two data methods: OnDataIn writes into it, and
            // ReadIncomingPackets peeks at and consumes whole frames from it. Bytes of a frame
            // split across several events wait here until the rest arrive.
            CurrentScanState = new RingBuffer(1024);
            BaseTime = new DateTime(1980, 1, 1);
            ChartSymbolBox.SelectedIndex = 0;
            ReportSummaryGroup.Visible = false;
            ChartLineOption.Checked = true;
            converter = bcobj;
            converter.DataFeed.mirrorConnection.OnDataIn += new nsoftware.IPWorks.Ipport.OnDataInHandler(OnDataIn);
            // Gives the converter a reference back to this window.
            converter.StrategyWindow = this;
            // Both selection dialogs are created once and reused by OnSelectClick on each click.
            GroupSelector = new frmGroupSelect(converter);
            ScripSelector = new FormScripSelection(converter);
            ReportWorker.DoWork += new DoWorkEventHandler(ExportReport);
            // Each log gets one header line per construction. The path is built from the layout
            // directory, the log's constant, today's date in DATE_FORMAT_THREE and the log
            // extension. AppendAllLines adds to an existing file for the day or creates it.
            DailyLogEntries.Add(MessageTypes.Pivot_Log_First_Line);
            File.AppendAllLines(BroadCastConverterObj.LayoutDirectory + Constants.NATIVE_PIVOTLOG_FILE + DateTime.Today.ToString(DATE_FORMAT_THREE) + FILE_EXTENSION_LOG, DailyLogEntries);
            // Cleared right after writing, so the next append to this list does not write the
            // header a second time.
            DailyLogEntries.Clear();
            ErrorLogEntries.Add(MessageTypes.Pivot_Log_First_Line);
            File.AppendAllLines(BroadCastConverterObj.LayoutDirectory + Constants.NATIVE_RALLYBARLOG_FILE + DateTime.Today.ToString(DATE_FORMAT_THREE) + FILE_EXTENSION_LOG, ErrorLogEntries);
            ErrorLogEntries.Clear();
            // Clicking the archive check box runs the same handler as the run action.
            HistoryArchiveCheck.Click += new EventHandler(OnRunClicked);

            #region Regions: Look & Feel

            //Selection Grid Setting
            SelectionGrid.AlternatingRowsDefaultCellStyle.BackColor = Constants.MODULE_BACK_COLOR;
            SelectionGrid.RowsDefaultCellStyle.BackColor = Constants.MODULE_BACK_2_COLOR;
            SelectionGrid.RowsDefaultCellStyle.ForeColor = Constants.MODULE_FORE_COLOR;
            SelectionGrid.Font = Constants.FONT_TYPE;
            SelectionGrid.ColumnHeadersDefaultCellStyle.Font = Constants.FONT_TYPE_HEADER;
            SelectionGrid.ColumnHeadersDefaultCellStyle.BackColor = Constants.MODULE_BACK_2_COLOR;
            SelectionGrid.ColumnHeadersDefaultCellStyle.ForeColor = Constants.MODULE_FORE_COLOR;
            SelectionGrid.DefaultCellStyle.SelectionForeColor = Constants.SELECTED_ITEM_COLOR;
            SelectionGrid.DefaultCellStyle.SelectionBackColor = Constants.SELECTED_ITEM_BACKCOLOR;
            SelectionGrid.BackgroundColor = Constants.MODULE_BACK_COLOR;
            SelectionGrid.AllowUserToResizeRows = false;

            //Signal Grid Setting
            GridSignalReport.AlternatingRowsDefaultCellStyle.BackColor = Constants.MODULE_BACK_COLOR;
            GridSignalReport.RowsDefaultCellStyle.BackColor = Constants.MODULE_BACK_2_COLOR;
            GridSignalReport.RowsDefaultCellStyle.ForeColor = Constants.MODULE_FORE_COLOR;
            GridSignalReport.Font = Constants.FONT_TYPE;
            GridSignalReport.ColumnHeadersDefaultCellStyle.Font = Constants.FONT_TYPE_HEADER;
            GridSignalReport.ColumnHeadersDefaultCellStyle.BackColor = Constants.MODULE_BACK_2_COLOR;
            GridSignalReport.ColumnHeadersDefaultCellStyle.ForeColor = Constants.MODULE_FORE_COLOR;
            GridSignalReport.DefaultCellStyle.SelectionForeColor = Constants.SELECTED_ITEM_COLOR;
            GridSignalReport.DefaultCellStyle.SelectionBackColor = Constants.SELECTED_ITEM_BACKCOLOR;
            GridSignalReport.BackgroundColor = Constants.MODULE_BACK_COLOR;
            GridSignalReport.ColumnHeadersDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            GridSignalReport.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            GridSignalReport.AllowUserToResizeRows = false;

            //Parameter Grid Setting
            ParamGrid.AlternatingRowsDefaultCellStyle.BackColor = Constants.MODULE_BACK_COLOR;
            ParamGrid.RowsDefaultCellStyle.BackColor = Constants.MODULE_BACK_2_COLOR;
            ParamGrid.RowsDefaultCellStyle.ForeColor = Constants.MODULE_FORE_COLOR;
            ParamGrid.Font = Constants.FONT_TYPE;
            ParamGrid.ColumnHeadersDefaultCellStyle.Font = Constants.FONT_TYPE_HEADER;
            ParamGrid.ColumnHeadersDefaultCellStyle.BackColor = Constants.MODULE_BACK_2_COLOR;
            ParamGrid.ColumnHeadersDefaultCellStyle.ForeColor = Constants.MODULE_FORE_COLOR;
            ParamGrid.DefaultCellStyle.SelectionForeColor = Constants.SELECTED_ITEM_COLOR;
            ParamGrid.DefaultCellStyle.SelectionBackColor = Constants.SELECTED_ITEM_BACKCOLOR;
            ParamGrid.BackgroundColor = Constants.MODULE_BACK_COLOR;
            ParamGrid.ColumnHeadersDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            ParamGrid.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            ParamGrid.AllowUserToResizeRows = false;
            ParamGrid.MultiSelect = false;


            this.BackColor = Constants.MODULE_BACK_COLOR;
            this.ForeColor = Constants.MODULE_FORE_COLOR;
            MainTabs.TabPages[0].BackColor = Constants.MODULE_BACK_COLOR;
            MainTabs.TabPages[0].ForeColor = Constants.MODULE_FORE_COLOR;
            MainTabs.TabPages[1].BackColor = Constants.MODULE_BACK_COLOR;
            MainTabs.TabPages[1].ForeColor = Constants.MODULE_FORE_COLOR;
            MainTabs.TabPages[2].BackColor = Constants.MODULE_BACK_COLOR;
            MainTabs.TabPages[2].ForeColor = Constants.MODULE_FORE_COLOR;
            MainTabs.TabPages[3].BackColor = Constants.MODULE_BACK_COLOR;
            MainTabs.TabPages[3].ForeColor = Constants.MODULE_FORE_COLOR;
            MainTabs.TabPages[4].BackColor = Constants.MODULE_BACK_COLOR;
            MainTabs.TabPages[4].ForeColor = Constants.MODULE_FORE_COLOR;
            MainTabs.TabPages[5].BackColor = Constants.MODULE_BACK_COLOR;
            MainTabs.TabPages[5].ForeColor = Constants.MODULE_FORE_COLOR;
            PauseButton.BackColor = Constants.MODULE_BACK_COLOR;
            ApplyButton.BackColor = Constants.MODULE_BACK_COLOR;
            RefreshButton.BackColor = Constants.MODULE_BACK_COLOR;
            SaveReportButton.BackColor = Constants.MODULE_BACK_COLOR;
            PrintButton.BackColor = Constants.MODULE_BACK_COLOR;
            StopScanButton.BackColor = Constants.MODULE_BACK_COLOR;
            ResetButton.BackColor = Constants.MODULE_BACK_COLOR;
            AlertSaveButton.BackColor = Constants.MODULE_BACK_COLOR;
            AlertTestButton.BackColor = Constants.MODULE_BACK_COLOR;
            AlertAddButton.BackColor = Constants.MODULE_BACK_COLOR;
            AlertRemoveButton.BackColor = Constants.MODULE_BACK_COLOR;
            ClearLogButton.BackColor = Constants.MODULE_BACK_COLOR;
            StopButton.BackColor = Constants.MODULE_BACK_COLOR;
            StartButton.BackColor = Constants.MODULE_BACK_COLOR;
            HistoryDeleteButton.BackColor = Constants.MODULE_BACK_COLOR;
            HistoryLoadButton.BackColor = Constants.MODULE_BACK_COLOR;
            SummaryExportButton.BackColor = Constants.MODULE_BACK_COLOR;
            HistoryExportButton.BackColor = Constants.MODULE_BACK_COLOR;
            HistoryRefreshButton.BackColor = Constants.MODULE_BACK_COLOR;
            HistoryPrintButton.BackColor = Constants.MODULE_BACK_COLOR; 
            #endregion

            // Must run before the index-based column edits below. The signal grid needs at least
            // 27 columns, or Columns[26] throws.
            InitializeGridColumns();
            // Column 26 takes display position 0 but is hidden. Column 19 is therefore the first
            // visible column, followed by 2, 4, 7 and so on as listed.
            GridSignalReport.Columns[26].Visible = false;
            GridSignalReport.Columns[26].DisplayIndex = 0;
            GridSignalReport.Columns[19].DisplayIndex = 1;
            GridSignalReport.Columns[2].DisplayIndex = 2;
            GridSignalReport.Columns[4].DisplayIndex = 3;
            GridSignalReport.Columns[7].DisplayIndex = 4;
            GridSignalReport.Columns[20].DisplayIndex = 5;
            GridSignalReport.Columns[21].DisplayIndex = 6;
            GridSignalReport.Columns[22].DisplayIndex = 7;
            GridSignalReport.Columns[23].DisplayIndex = 8;
            GridSignalReport.Columns[15].DisplayIndex = 9;
            GridSignalReport.Columns[16].DisplayIndex = 10;
            GridSignalReport.Columns[12].DisplayIndex = 11;
            GridSignalReport.Columns[24].DisplayIndex = 12;
            GridSignalReport.Columns[25].DisplayIndex = 13;
            GridSignalReport.Columns[10].DisplayIndex = 14;
            GridSignalReport.Columns[6].DisplayIndex = 15;
            GridSignalReport.Columns[8].DisplayIndex = 16;
            GridSignalReport.Columns[0].DisplayIndex = 17;
            GridSignalReport.Columns[1].DisplayIndex = 18;
            // Same directory, name and date format as the pivot log written in this constructor,
            // so logFilePath points at that day's file.
            logFilePath = BroadCastConverterObj.LayoutDirectory + Constants.NATIVE_PIVOTLOG_FILE + DateTime.Now.ToString(DATE_FORMAT_THREE) + FILE_EXTENSION_LOG;
            LoadProgress.ForeColor = Constants.MODULE_FORE_COLOR;
        } 
        #endregion

        /// <summary>
        /// Static, so every StrategyForm instance shares this one value.
        /// </summary>
        private static WindowLayout DefaultSourceType = WindowLayout.Default;

        #region Events

        /// <summary>
        /// Cancelling the close and hiding keeps this instance and its data subscription alive, so
        /// the window can be shown again without being rebuilt. Focus then returns to the owner
        /// window if there is one.
        /// </summary>
        private void OnFormClosing(object sender, FormClosingEventArgs e)
        {
            e.Cancel = true;
            this.Hide();

            if (this.Owner != null)
                this.Owner.Select();
        }

        private void OnDataIn(object sender, nsoftware.IPWorks.IpportDataInEventArgs e)
        {
            // Appends the whole received block before parsing. A frame cut across two events is
            // completed on the later call.
            CurrentScanState.WriteExpanding(e.TextB, e.TextB.Length);
            
            ReadIncomingPackets();
        }

        /// <summary>
        /// Consumes as many complete frames as the ring buffer holds and leaves any partial frame
        /// for the next call. The default frame value is only needed so Marshal.SizeOf can give the
        /// header size before anything is parsed.
        /// </summary>
        private void ReadIncomingPackets()
        {
            OrderRecord frame = default(OrderRecord);
            Byte[] frameBytes = new Byte[CurrentScanState.Available];

            // At least one header's worth of bytes is needed before the Quantity field can be
            // read.
            while (CurrentScanState.Available >= Marshal.SizeOf(frame))
            {
                CurrentScanState.Peek(frameBytes, frameBytes.Length);
                frame = ErrorLogger.RawMemoryToStructure<OrderRecord>(frameBytes);

                int headerLength = Marshal.SizeOf(frame);
                // Quantity is the payload length. A negative value, or one that would overflow
                // headerLength + Quantity, leaves the stream with no trustworthy frame boundary,
                // so all buffered bytes are dropped. With a 10-byte header, for example, Quantity
                // = int.MaxValue - 5 fails this test.
                if (frame.Quantity < 0 || frame.Quantity > int.MaxValue - headerLength)
                {
                    CurrentScanState.Reset();
                    return;
                }

                int totalLength = headerLength + frame.Quantity;
                // Payload not fully arrived yet. Nothing is consumed, so the same header is peeked
                // again after the next OnDataIn.
                if (CurrentScanState.Available < totalLength)
                {
                    return;
                }

                // Frames whose Route is not 5 are read off whole, header plus payload, and
                // ignored.
                if (frame.Route != 5)
                {
                    CurrentScanState.Read(new Byte[totalLength], totalLength);
                    continue;
                }

                RawQuote[] records;
                // Every group is checked, so one frame can update several groups. A Status 0 group
                // is matched only on its first trade. Other groups scan their trades and stop at
                // the first trade matching the frame's code and number.
                for (int i = 0; i < Groups.Length; i++)
                {
                    if (Groups[i].Status == 0)
                    {
                        if (Groups[i].Trades[0].Exchange == frame.Meta.Code && Groups[i].Trades[0].ProductCode == frame.Meta.Number)
                        {
                            // Records are reloaded for the matching exchange and product code and
                            // appended under marker '7' for that group and trade index before the
                            // trade is flagged closed.
                            records = LoadRecords(Groups[i].Trades[0].Exchange, Groups[i].Trades[0].ProductCode);
                            AppendRecords(i, 0, '7', records);
                            Groups[i].Trades[0].isPositionClosed = true;
                        }
                    }
                    else
                    {
                        for (int j = 0; j < Groups[i].Trades.Length; j++)
                        {
                            if (Groups[i].Trades[j].Exchange == frame.Meta.Code && Groups[i].Trades[j].ProductCode == frame.Meta.Number)
                            {
                                records = LoadRecords(Groups[i].Trades[j].Exchange, Groups[i].Trades[j].ProductCode);
                                AppendRecords(i, j, '7', records);
                                Groups[i].Trades[j].isPositionClosed = true;
                                break;
                            }
                        }
                    }
                }

                // The frame is removed only after all groups are updated. ProcessPendingGroups
                // then runs once per Route 5 frame.
                CurrentScanState.Read(new Byte[totalLength], totalLength);
                ProcessPendingGroups();
            }
        }

        /// <summary>
        /// The integer read from FilterGroup's tag chooses the action: -1 asks the user to pick a
        /// strategy first, 0 opens the scrip selector, and any other value opens the group
        /// selector.
        /// </summary>
        private void OnSelectClick(object sender, EventArgs e)
        {
            int valueForTxtStrategyName = ErrorLogger.TagToInt(FilterGroup);

            if (valueForTxtStrategyName == -1)
            {
                MessageBox.Show(MessageTypes.SelectStrategyFirst_MSG);
            }
            else if (valueForTxtStrategyName == 0)
            {
                ScripSelector.ShowDialog(this);
                // A cancelled dialog is detected by comparing the text of the control that was
                // active when it closed with the cancel button caption.
                if (ScripSelector.ActiveControl.Text != Constants.CANCEL_BUTTON)
                {
                    Exchange = ScripSelector.FExch;
                    ProductCode = ScripSelector.FCode;
                    strategyName = ScripSelector.FDesc;
                    // Continues when either a non-zero code or a non-empty description came back
                    // from the selector.
                    if (ProductCode != 0 || strategyName != String.Empty)
                    {
                        converter.SendScripCodeToIQSIfSelective(Exchange, ProductCode, true);
                        bool creation = IsSymbolAvailable(Exchange, ProductCode);
                        SearchBox.Text = strategyName;
                    }
                }
            }
            else
            {
                GroupSelector.ShowDialog(this);
                // These values are read from static members of frmGroupSelect, not from the
                // GroupSelector instance, after the dialog closes.
                DisplayMode = frmGroupSelect.FType;
                ReportFolder = frmGroupSelect.FGrCode;
                ExportFileName = frmGroupSelect.FGrName;
                SearchBox.Text = ExportFileName;
            }
        }        

        /// <summary>
        /// Loads each chosen file unless the selection grid already has a row with the same two
        /// name parts. Skipped files are counted and reported in one message at the end.
        /// </summary>
        private void OnImportFilesClick(object sender, EventArgs e)
        {
            ImportDialog.InitialDirectory = BroadCastConverterObj.UpdateDirectory;
            ImportDialog.Filter = MessageTypes.CSV_FILE_MSG_3;
            ImportDialog.Title = MessageTypes.IMPORT_SCRIP_CODES_MSG;
            ImportDialog.FileName = DEFAULT_FILE_SCRIP_CODES_IMPORT;
            int replaceCount = 0;
            if (ImportDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                string[] files = ImportDialog.FileNames;
                string strDestPath;

                foreach (string file in files)
                {
                    strDestPath = file;
                    bool lstExists = true;
                    // Splitting on both separators takes the bare file name from paths written
                    // with either slash style.
                    string[] art = strDestPath.Split('\\', '/');
                    string fileToImport = art[art.Length - 1];
                    // A name such as ABC_123.csv gives the parts ABC, 123 and csv. The first two
                    // are compared against grid columns 1 and 4.
                    string[] splittedFileName = fileToImport.Split('_', '.');



                    for (int i = 0; i < SelectionGrid.RowCount; i++)
                    {
                        // A match stops the row scan, and the file is counted instead of being
                        // loaded.
                        if ((splittedFileName[0] == SelectionGrid.Rows[i].Cells[1].Value.ToString()) && (splittedFileName[1] == SelectionGrid.Rows[i].Cells[4].Value.ToString()))
                        {
                            lstExists = false;
                            replaceCount++;
                            break;
                        }

                    }
                    // Files with no matching row are loaded with a second argument of 0.
                    if (lstExists)
                        LoadDataFile(file, 0);
                }

                // Only shown when at least one file was skipped. The message starts with the
                // number of skipped files.
                if (replaceCount > 0)
                {
                    DialogResult replace = MessageBox.Show(replaceCount + MessageTypes.REPLACED_FILE_FOR_SAME_CODE, Constants.WARNING, MessageBoxButtons.OK, MessageBoxIcon.Information);


                }


            }
        }       
        #endregion
    }
}
