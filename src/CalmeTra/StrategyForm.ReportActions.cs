/*
 * Carries out the strategy form's button actions. It builds and sends a generation command for a
 * named report, switches checked grid rows between running and stopped, and flushes or clears
 * signal output. It also exports connection settings to an INI file, loads a binary strategy file
 * into a new Groups entry, and resets per-trade signal flags before reprocessing. Groups is the
 * shared array that most methods read or grow. After it changes, PopulateSummaryGrid is called to
 * redraw the summary grid. Log output is always appended to files, never overwritten.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.IO;
using WeifenLuo.WinFormsUI.Docking;
using System.Runtime.InteropServices;
using Ini;
using ColorPickerUi;



namespace CalmeTra
{



    public partial class StrategyForm : DockContent
    {


        /// <summary>
        /// Rejects an empty name and a fixed set of reserved names with a warning. Otherwise it
        /// serializes a CodeRecord header followed by an ExtendedBlock body, sends both as one byte
        /// array, appends a log entry and clears the name box.
        /// </summary>
        private void OnSaveClick(object sender, EventArgs e)
        {
            List<Byte> msgToSend = new List<byte>();
            if(ReportNameBox.Text != "" 
                && ReportNameBox.Text != "Generation Started"
                && ReportNameBox.Text != "Delete Head."
                && ReportNameBox.Text != "Backup Positions"
                && ReportNameBox.Text != EmbeddedStringTable.ReadString(14668))
            {
                CodeRecord commandMessage = default(CodeRecord);
                ExtendedBlock osStructure = default(ExtendedBlock);

                // Symbol is padded to 15 characters, while Enabled holds the unpadded length, 7.
                commandMessage.Symbol = "HeadOne".PadRight(15).ToCharArray();
                commandMessage.Enabled = (byte)"HeadOne".Length;
                commandMessage.Priority = 67;
                // Rank carries the marshalled byte size of the ExtendedBlock that follows the
                // header.
                commandMessage.Rank = (UInt16)System.Runtime.InteropServices.Marshal.SizeOf(typeof(ExtendedBlock));

                osStructure.Code = 0;
                osStructure.Index = 0;
                osStructure.Flag1 = 0;
                osStructure.Scale = 0;
                // Whole seconds elapsed since MinimumDate; Convert.ToInt32 rounds any fractional
                // second to the nearest integer.
                osStructure.Timestamp = Convert.ToInt32((DateTime.Now - MinimumDate).TotalSeconds);

                // The first checked option in this order picks the command word. With none
                // checked, GENERATE is used.
                if (ChartLineOption.Checked)
                    osStructure.Comment = "FOGENERATE".PadRight(20).ToCharArray();
                else if (ChartBarOption.Checked)
                    osStructure.Comment = "FORANDOM".PadRight(20).ToCharArray();
                else if (ChartCandleOption.Checked)
                    osStructure.Comment = "FOSELECTIONLIST".PadRight(20).ToCharArray();
                else
                    osStructure.Comment = "GENERATE".PadRight(20).ToCharArray();



                // Flag2 gets the padded length, 20, not the word length, which is why the log
                // entry below trims the text it builds from Comment.
                osStructure.Flag2 = Convert.ToByte(osStructure.Comment.Length);
                osStructure.Account = "CalmeTra".PadRight(20).ToCharArray();
                osStructure.IsOpen = Convert.ToByte("CalmeTra".Length);
                osStructure.Reference = "GENERATE".PadRight(20).ToCharArray();
                osStructure.Phase = Convert.ToByte(osStructure.Reference.Length);
                // PadRight never truncates, so a name longer than 255 characters makes the
                // Convert.ToByte on the next line throw OverflowException.
                osStructure.Notes = ReportNameBox.Text.PadRight(250).ToCharArray();
                osStructure.Mode = Convert.ToByte(osStructure.Notes.Length);

                // Header bytes go first and body bytes second, so the receiver can read the header
                // before the body whose size Rank gives.
                msgToSend.AddRange(ErrorLogger.ToBytes(commandMessage));
                msgToSend.AddRange(ErrorLogger.ToBytes(osStructure));
                converter.SendWhenLoggedIn(msgToSend.ToArray());



                // Log text is the table prefix, the current time, the trimmed command word and the
                // report name, with table separators between them.
                string logEntry = EmbeddedStringTable.ReadString(30457);
                logEntry += DateTime.Now.ToString(EmbeddedStringTable.ReadString(30462));
                logEntry += EmbeddedStringTable.ReadString(30501);
                logEntry += new string(osStructure.Comment, 0, osStructure.Flag2).Trim();
                logEntry += EmbeddedStringTable.ReadString(30564);
                logEntry += ReportNameBox.Text;
                File.AppendAllText(logFilePath, logEntry);

                ReportNameBox.Clear();
            }
            else
            {
                MessageBox.Show(EmbeddedStringTable.ReadString(14677), EmbeddedStringTable.ReadString(2293), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            

        }

        /// <summary>
        /// The caption of the clicked button decides the new state: "Generate" sets RUNNING and any
        /// other caption sets STOPPED, for every checked row.
        /// </summary>
        private void ApplyCheckedRowStatus(object sender, EventArgs e)
        {
            List<string> rejectionList = new List<string>();
            string strCommand = (sender as Button).Text;

			for (int i = 0; i < SelectionGrid.Rows.Count; ++i)
			{
				bool bSelected = Convert.ToBoolean(SelectionGrid.Rows[i].Cells["promoteToProduction"].Value);
				if (!bSelected)        //skip the rows not selected in the grid
				{
					continue;
				}
               
                // Column 0 holds an index into Groups, so a row maps to its group even when grid
                // order differs from array order.
                int iIdx = (int)SelectionGrid[0, i].Value;

                // A group whose first trade has no Bars keeps its state and is reported by
                // exchange, product code and name.
                if (Groups[iIdx].Trades[0].Bars == null)
                {
                  
                        rejectionList.Add(string.Concat(Groups[iIdx].Trades[0].Exchange, EmbeddedStringTable.ReadString(9412), Groups[iIdx].Trades[0].ProductCode, EmbeddedStringTable.ReadString(9412), Groups[iIdx].Trades[0].strategyName));
                  
                }
                else
                {
                    if (strCommand == "Generate")
                        Groups[iIdx].Flags = RunState.RUNNING;
                    else
                        Groups[iIdx].Flags = RunState.STOPPED;
                }
            }

            // When any row was rejected, the list is shown and PopulateSummaryGrid is skipped,
            // even for rows whose Flags did change.
            if (rejectionList.Count > 0)
            {
                string strList = "";
                for (int j = 0; j < rejectionList.Count; ++j)
                {
                    // Each rejected entry starts on a new line, so the list begins on the line
                    // after the message text.
                    strList += "\n" + rejectionList[j];
                }
                DialogResult result = MessageBox.Show("Following Head Genration not started:" + strList);
            }
            else
                PopulateSummaryGrid();

		}

        /// <summary>
        /// Writes pending signals for the first trade of every group that has any, then disables
        /// StopScanButton.
        /// </summary>
        private void ProcessPendingItems(object sender, EventArgs e)
        {
            for (int i = 0; i < Groups.Length; ++i)
            {
                if (Groups[i].Trades[0].Signals != null)
                    WriteTradeSignals(i, 0, Groups[i].Trades[0].Signals);
            }

            StopScanButton.Enabled = false;
        }

        private void ClearSignalReport(object sender, EventArgs e)
        {
            // Unlike ClearGridRows, this also empties ExportLines and refreshes the report.
            GridSignalReport.Rows.Clear();
            ExportLines.Clear();
            RefreshReport();
        }

        private void ClearGridRows(object sender, EventArgs e)
        {
            GridSignalReport.Rows.Clear();
        }

        /// <summary>
        /// Asks for an INI path and writes connection settings to it. Nothing is written if the
        /// dialog is cancelled.
        /// </summary>
        private void ExportSettingsToIni(object sender, EventArgs e)
        {
            string initialDir = BroadCastConverterObj.StrategyDirectory;

            // The strategy directory is created when missing, so the dialog can open there.
            if (!Directory.Exists(initialDir))
            {
                DirectoryInfo di = Directory.CreateDirectory(initialDir);
            }

            ExportDialog.InitialDirectory = initialDir;
            ExportDialog.Filter = "Connectivity files (*.ini) | *.ini";
            ExportDialog.Title = "Select Path where Generation Server is running";
            DialogResult res = ExportDialog.ShowDialog();
            if (res.Equals(DialogResult.OK))
            {
                IniFile fileObj = new IniFile(ExportDialog.FileName);

                // TotalCount is always written. A nonzero count writes CurrCnt, TotalCnt and
                // ProcessId, and zero writes HeadName, Port and ProcessId.
                int iHeadCnt = ErrorLogger.TagToInt(FilterGroup);
                fileObj.IniWriteValue("Connection_Config", "TotalCount", iHeadCnt.ToString());
                if (iHeadCnt != 0)
                {
                    fileObj.IniWriteValue("Connection_Config", "CurrCnt", DisplayMode.ToString());
                    fileObj.IniWriteValue("Connection_Config", "TotalCnt", ReportFolder.ToString());
                    fileObj.IniWriteValue("Connection_Config", "ProcessId", ExportFileName.ToString());
                }
                else
                {
                    fileObj.IniWriteValue("Connection_Config", "HeadName", Exchange.ToString());
                    fileObj.IniWriteValue("Connection_Config", "Port", ProductCode.ToString());
                    fileObj.IniWriteValue("Connection_Config", "ProcessId", strategyName.ToString());
                }
                MessageBox.Show("GenerationServerPath Registration Done", "GenerationServerPath Registration Config", MessageBoxButtons.OK, MessageBoxIcon.Information);

            }
        }

        private void WriteLogFile(object sender, EventArgs e)
        {
            // One file per day, named with the dd-MM-yyyy date. Every click appends all of
            // LogLines again.
            string filePath = BroadCastConverterObj.LayoutDirectory + @"\" + "BroadCastCommandLog_" + DateTime.Now.ToString("dd-MM-yyyy") + ".txt";
            File.AppendAllLines(filePath, LogLines);
        }

        /// <summary>
        /// Parses a strategy file into a new Groups entry. The layout is an int32 name length, the
        /// name bytes, one byte Exchange, int32 ProductCode, int32 Code, one byte Segment and an
        /// int32 entry count. Each entry is an int32 index, a PackedRecord, a 50-byte ASCII title
        /// and 20 skipped bytes.
        /// </summary>
        private void LoadDataFile(string sInstCode, int lshortId)
        {
            byte[] bytArray = new byte[4];
            byte[] bufferAndStrategyID;
            int lInstCodeLen;
            PackedRecord structInfo;
            byte seriesType;
            int i;
            // Scratch buffer: a 4-byte prefix plus one PackedRecord. It is reused for every
            // smaller field.
            byte[] sInstCode1 = new byte[4 + Marshal.SizeOf(typeof(PackedRecord))];

            // Both slash kinds are split so the last part is the bare file name; for example,
            // "dir\ABC_1.dat" gives the prefix "ABC". An unknown prefix shows a message and
            // returns before Groups is touched.
            string[] pathParts = sInstCode.Split(new char[] { '\\', '/' });
            string[] nameParts = pathParts[pathParts.Length - 1].Split(new char[] { '_' });
            if (string.Compare(nameParts[0], EmbeddedStringTable.ReadString(2183), true) == 0)
                seriesType = 63;
            else if (string.Compare(nameParts[0], EmbeddedStringTable.ReadString(2194), true) == 0)
                seriesType = 64;
            else if (string.Compare(nameParts[0], EmbeddedStringTable.ReadString(2203), true) == 0)
                seriesType = 65;
            else
            {
                MessageBox.Show(EmbeddedStringTable.ReadString(30837));
                return;
            }

            FileStream file = new FileStream(sInstCode, FileMode.Open, FileAccess.Read);
            // Groups grows by one before parsing. Every validation failure closes the file and
            // shrinks Groups back to newIdx before throwing, so a rejected file leaves Groups
            // unchanged.
            int newIdx = Groups.Length;
            Array.Resize(ref Groups, newIdx + 1);
            Groups[newIdx].Series = seriesType;
            file.Read(bytArray, 0, 4);                                                                 // Read the file name length
            lInstCodeLen = BitConverter.ToInt32(bytArray, 0);
            // The name length must be non-negative and fit in the bytes left in the file.
            if (lInstCodeLen < 0 || lInstCodeLen > file.Length - file.Position)
            {
                file.Close();
                Array.Resize(ref Groups, newIdx);
                throw new InvalidDataException("Invalid name length in strategy file.");
            }
            bufferAndStrategyID = new byte[lInstCodeLen];                                              // Read the file name
            file.Read(bufferAndStrategyID, 0, lInstCodeLen);
            file.Read(sInstCode1, 0, 1);
            Exchange = (char)sInstCode1[0];
            file.Read(sInstCode1, 0, 4);
            ProductCode = BitConverter.ToInt32(sInstCode1, 0);

            file.Read(sInstCode1, 0, 4);
            Groups[newIdx].Code = BitConverter.ToInt32(sInstCode1, 0);
            file.Read(sInstCode1, 0, 1);
            Groups[newIdx].Segment = (char)sInstCode1[0];
            file.Read(sInstCode1, 0, 4);
            int lStrategyCount = BitConverter.ToInt32(sInstCode1, 0);
            // Each entry takes at least sInstCode1.Length + 70 bytes: 4 for the index, Length - 4
            // for the record, 50 for the title and 20 skipped. A count needing more bytes than
            // remain is rejected.
            if (lStrategyCount < 0 || lStrategyCount > (file.Length - file.Position) / (sInstCode1.Length + 70))
            {
                file.Close();
                Array.Resize(ref Groups, newIdx);
                throw new InvalidDataException("Invalid entry count in strategy file.");
            }

            i = 0;
            while (i < lStrategyCount)
            {
                file.Read(sInstCode1, 0, 4);

                int lStrategyInstCount = BitConverter.ToInt32(sInstCode1, 0);                   // Read the entry index
                // The entry index must lie in the range 0 to count - 1.
                if (lStrategyInstCount < 0 || lStrategyInstCount >= lStrategyCount)
                {
                    file.Close();
                    Array.Resize(ref Groups, newIdx);
                    throw new InvalidDataException("Invalid entry index in strategy file.");
                }


                // Reads exactly one PackedRecord's bytes into the buffer start, where
                // RawMemoryToStructure converts them.
                file.Read(sInstCode1, 0, sInstCode1.Length - 4);
                structInfo = ErrorLogger.RawMemoryToStructure<PackedRecord>(sInstCode1);
                // Entries with these two StudyType values are also kept as ExchangeInfo; a later
                // match overwrites an earlier one.
                if (structInfo.StudyType == 32002 || structInfo.StudyType == 29017)
                {
                    Groups[newIdx].ExchangeInfo = structInfo;
                }

                // OrderBooks is resized to exactly index + 1. Indices arriving as 0, 1, 2 grow it
                // step by step, while a lower index after a higher one shrinks it.
                Array.Resize(ref Groups[newIdx].OrderBooks, lStrategyInstCount + 1);
                Groups[newIdx].OrderBooks[lStrategyInstCount].Info = structInfo;
                Groups[newIdx].OrderBooks[lStrategyInstCount].IsEnabled = false;

                // All 50 bytes become the title, including any padding bytes in the file.
                file.Read(sInstCode1, 0, 50);
                string strStrategyName = Encoding.ASCII.GetString(sInstCode1, 0, 50);
                Groups[newIdx].OrderBooks[lStrategyInstCount].Info.Title = strStrategyName.ToCharArray();

                file.Read(sInstCode1, 0, 20);
                i += 1;
            }

            file.Close();

            // lshortId is stored as Status. Only when it is 0 is a single trade built from the
            // header fields. That trade's name is cut to the Segment length of its scrip record,
            // it gets empty price arrays and two-row band arrays with null rows, and it subscribes
            // to the scrip.
            Groups[newIdx].Status = (byte)lshortId;
            if (lshortId == 0)
            {
                Array.Resize(ref Groups[newIdx].Trades, 1);
                Groups[newIdx].Trades[0].Exchange = Exchange;
                Groups[newIdx].Trades[0].ProductCode = ProductCode;
                Groups[newIdx].Trades[0].ExchangeIndex = ErrorLogger.GetExchangeIndex(Exchange, ProductCode);
                Groups[newIdx].Trades[0].ScripIndex = converter.Exchanges[Groups[newIdx].Trades[0].ExchangeIndex].FindScripIndex(ProductCode);
                Groups[newIdx].Trades[0].strategyName = new string(converter.Exchanges[Groups[newIdx].Trades[0].ExchangeIndex].ScripRecords[Groups[newIdx].Trades[0].ScripIndex].ScripName, 0, (int)converter.Exchanges[Groups[newIdx].Trades[0].ExchangeIndex].ScripRecords[Groups[newIdx].Trades[0].ScripIndex].Segment);
                Groups[newIdx].Trades[0].Prices = new float[0];
                Groups[newIdx].Trades[0].Quantities = new float[0];
                Groups[newIdx].Trades[0].Averages = new float[0];
                Groups[newIdx].Trades[0].UpperBands = new float[2][];
                Groups[newIdx].Trades[0].LowerBands = new float[2][];
                Groups[newIdx].Trades[0].FileTime = File.GetLastWriteTime(sInstCode);
                converter.SendScripCodeToIQSIfSelective(Groups[newIdx].Trades[0].Exchange, Groups[newIdx].Trades[0].ProductCode, true);
                IsSymbolAvailable(Groups[newIdx].Trades[0].Exchange, Groups[newIdx].Trades[0].ProductCode);
            }

            // Every newly loaded group starts STOPPED.
            Groups[newIdx].Flags = RunState.STOPPED;
            PopulateSummaryGrid();
        }

        /// <summary>
        /// Shows progress, starts RefreshTimer at 500 ms and clears beginSignalProcess: only on the
        /// first trade for Status 0 groups, and on all trades otherwise.
        /// </summary>
        private void LoadLastRunDate(object sender, EventArgs e)
        {
            LoadProgress.Visible = true;
            RefreshTimer.Interval = 500;
            RefreshTimer.Enabled = true;

            for (int i = 0; i < Groups.Length; ++i)
            {
                if (Groups[i].Status == 0)
                {
                    Groups[i].Trades[0].beginSignalProcess = false;
                }
                else
                {
                    for (int j = 0; j < Groups[i].Trades.Length; ++j)
                    {
                        Groups[i].Trades[j].beginSignalProcess = false;
                    }
                }
            }

            // The reset date is read only when the feed is neither live nor primary linked and
            // ResetInfo.txt exists.
            if (!converter.IsLive && !converter.DataFeed.IsPrimaryLinked
                && File.Exists(BroadCastConverterObj.IniFolder + @"\" + "ResetInfo.txt"))
            {
                String[] fileLines = File.ReadAllLines(BroadCastConverterObj.IniFolder + @"\" + "ResetInfo.txt");

                if (fileLines.Length > 0)
                {
                    String[] strArr1 = (fileLines[0]).Split(new char[] { '-' });
                    // The first line must split on '-' into year, month and day. Non-numeric parts
                    // throw FormatException, and out-of-range values make the DateTime constructor
                    // throw.
                    if (strArr1.Length >= 3)
                    {
                        int y = Convert.ToInt32(strArr1[0]);
                        int m = Convert.ToInt32(strArr1[1]);
                        int d = Convert.ToInt32(strArr1[2]);

                        LastRefreshTime = new DateTime(y, m, d);
                        IsLoading = true;
                    }
                }
            }

            // Runs whether or not a reset date was loaded.
            ProcessPendingGroups();
        }


    }


}
