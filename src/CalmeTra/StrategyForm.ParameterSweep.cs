/*
 * Builds one sweep file per strategy parameter grid, holding every combination of swept parameter
 * values, then hands that file to a background batch run. The click handler walks each grid row.
 * It uses the row's study type to decide how many consecutive rows belong to that study, and calls
 * the integer or decimal sweep writer once for each of them. Each writer reloads the file through
 * LoadParameterTable. If the returned table has columns, the writer crosses its rows with the new
 * value range; if not, it starts the file as a single-column list. The shared WorkerState keeps
 * the row count written last, and the handler then adds job details to it and starts a
 * BackgroundWorker with it.
 */
using AppResources = ColorPickerUi;
using System;
using System.IO;
using System.Data;
using System.Windows.Forms;
using System.Collections;
using WeifenLuo.WinFormsUI.Docking;
using System.ComponentModel;
using System.Collections.Generic;
using ICSharpCode.SharpZipLib.Zip;

namespace CalmeTra
{
    public partial class StrategyForm : DockContent
    {
        /// <summary>
        /// Runs once per entry in Groups. Each non-null StrategyParamSettings at the same index
        /// gets its own sweep file and its own worker, so one click can start several batches.
        /// </summary>
        private void ExportStudiesClick(object sender, EventArgs e)
        {
            ClearLogButton.Enabled = false;
            ReportItems = new AppResources.StringListRecord[0];
            int num1 = 0;
            while (num1 < Groups.Length)
            {
                StrategyParamSettings strategyParamSettings = ParamSettingsByCode[num1] as StrategyParamSettings;
                if (strategyParamSettings != null)
                {
                    AppResources.WorkerState state = default(AppResources.WorkerState);
                    // The sweep file path is ThemeDirectory plus the settings' thisText plus .txt.
                    // File.Create truncates any file left from an earlier run, so sweeps for this
                    // grid start from an empty file.
                    string str1 = BroadCastConverterObj.ThemeDirectory + strategyParamSettings.thisText + ".txt";
                    FileStream fileStream = File.Create(str1);
                    fileStream.Close();
                    strategyParamSettings.ParamGrid.ClearSelection();
                    int index1 = 0;
                    while (index1 < strategyParamSettings.ParamGrid.RowCount)
                    {
                        // Column 1 holds the order book index that this row configures. It selects
                        // the study type and is also appended to every header name, so columns
                        // from different studies keep distinct names.
                        int int32 = Convert.ToInt32(strategyParamSettings.ParamGrid[1, index1].Value);
                        TNewStudies thisType = (TNewStudies)Groups[num1].OrderBooks[int32].Info.StudyType;
                        string str2 = thisType.ToString();
                        DataTable table1;
                        // The study type decides how many grid rows the study spans.
                        // Single-parameter studies use only the current row. Multi-parameter
                        // studies advance index1 between calls, so each following row feeds the
                        // next parameter, and the loop's own increment then moves past the last
                        // one.
                        switch (thisType)
                        {
                            // Two rows: an integer sweep, then a decimal sweep on the next row.
                            // Header names end in .1 and .2 to tell the parameters apart.
                            case TNewStudies.Super_Trend:
                                table1 = new DataTable();
                                table1 = WriteIntSweep(ref state, strategyParamSettings, index1, table1, str1,
                                    "|" + str2 + AppResources.EmbeddedStringTable.ReadString(33075) + int32 + ".1",
                                    str2 + AppResources.EmbeddedStringTable.ReadString(33075) + int32 + ".1");
                                index1++;
                                WriteDecimalSweep(ref state, strategyParamSettings, index1, table1, str1,
                                    "|" + str2 + AppResources.EmbeddedStringTable.ReadString(33100) + int32 + ".2",
                                    str2 + AppResources.EmbeddedStringTable.ReadString(33100) + int32 + ".2");
                                break;
                            case TNewStudies.ATR_Percent:
                                table1 = new DataTable();
                                WriteIntSweep(ref state, strategyParamSettings, index1, table1, str1,
                                    "|" + str2 + AppResources.EmbeddedStringTable.ReadString(33113) + int32,
                                    str2 + AppResources.EmbeddedStringTable.ReadString(33113) + int32);
                                break;
                            case TNewStudies.Volatility_Trail_Stoploss_in_Pcnt:
                                table1 = new DataTable();
                                WriteDecimalSweep(ref state, strategyParamSettings, index1, table1, str1,
                                    "|" + str2 + AppResources.EmbeddedStringTable.ReadString(33113) + int32,
                                    str2 + AppResources.EmbeddedStringTable.ReadString(33113) + int32);
                                break;
                            case TNewStudies.Super_Trend_Buy_Sell_Lines:
                                table1 = new DataTable();
                                // Three rows. Each call's returned table is handed to the next
                                // call, and the header names end in .1, .2 and .3.
                                table1 = WriteIntSweep(ref state, strategyParamSettings, index1, table1, str1,
                                    "|" + str2 + AppResources.EmbeddedStringTable.ReadString(33075) + int32 + ".1",
                                    str2 + AppResources.EmbeddedStringTable.ReadString(33075) + int32 + ".1");
                                index1++;
                                table1 = WriteDecimalSweep(ref state, strategyParamSettings, index1, table1, str1,
                                    "|" + str2 + AppResources.EmbeddedStringTable.ReadString(33147) + int32 + ".2",
                                    str2 + AppResources.EmbeddedStringTable.ReadString(33147) + int32 + ".2");
                                index1++;
                                WriteDecimalSweep(ref state, strategyParamSettings, index1, table1, str1,
                                    "|" + str2 + AppResources.EmbeddedStringTable.ReadString(33162) + int32 + ".3",
                                    str2 + AppResources.EmbeddedStringTable.ReadString(33162) + int32 + ".3");
                                break;
                            case TNewStudies.Range_Highest:
                            case TNewStudies.Range_Lowest:
                                table1 = new DataTable();
                                WriteIntSweep(ref state, strategyParamSettings, index1, table1, str1,
                                    "|" + str2 + AppResources.EmbeddedStringTable.ReadString(33134) + int32,
                                    str2 + AppResources.EmbeddedStringTable.ReadString(33134) + int32);
                                break;
                            // Three rows: two integer sweeps, then a decimal sweep.
                            case TNewStudies.ATR_Band:
                                table1 = new DataTable();
                                table1 = WriteIntSweep(ref state, strategyParamSettings, index1, table1, str1,
                                    "|" + str2 + AppResources.EmbeddedStringTable.ReadString(33177) + int32 + ".1",
                                    str2 + AppResources.EmbeddedStringTable.ReadString(33177) + int32 + ".1");
                                index1++;
                                table1 = WriteIntSweep(ref state, strategyParamSettings, index1, table1, str1,
                                    "|" + str2 + AppResources.EmbeddedStringTable.ReadString(33113) + int32 + ".2",
                                    str2 + AppResources.EmbeddedStringTable.ReadString(33113) + int32 + ".2");
                                index1++;
                                WriteDecimalSweep(ref state, strategyParamSettings, index1, table1, str1,
                                    "|" + str2 + AppResources.EmbeddedStringTable.ReadString(33202) + int32 + ".3",
                                    str2 + AppResources.EmbeddedStringTable.ReadString(33202) + int32 + ".3");
                                break;
                            case TNewStudies.Cut_Level_Up:
                            case TNewStudies.Cut_Level_Down:
                            case TNewStudies.Binary_Operations:
                                table1 = new DataTable();
                                WriteDecimalSweep(ref state, strategyParamSettings, index1, table1, str1,
                                    "|" + str2 + AppResources.EmbeddedStringTable.ReadString(33227) + int32,
                                    str2 + AppResources.EmbeddedStringTable.ReadString(33227) + int32);
                                break;
                            // Two rows: a decimal sweep first, then an integer sweep on the next
                            // row.
                            case TNewStudies.Above_Level:
                                table1 = new DataTable();
                                table1 = WriteDecimalSweep(ref state, strategyParamSettings, index1, table1, str1,
                                    "|" + str2 + AppResources.EmbeddedStringTable.ReadString(33227) + int32 + ".1",
                                    str2 + AppResources.EmbeddedStringTable.ReadString(33227) + int32 + ".1");
                                index1++;
                                WriteIntSweep(ref state, strategyParamSettings, index1, table1, str1,
                                    "|" + str2 + AppResources.EmbeddedStringTable.ReadString(33134) + int32 + ".2",
                                    str2 + AppResources.EmbeddedStringTable.ReadString(33134) + int32 + ".2");
                                break;
                            // Any other study uses one row. Column 4 holds the comparison text,
                            // and only the four exact values below write a sweep, each named Top
                            // Model Predn with its operator and order book index.
                            default:
                                string str6 = strategyParamSettings.ParamGrid[4, index1].Value.ToString().Trim();
                                string str7 = str6;
                                if (str7 == "Higher")
                                {
                                    // The sweep is written only when Level1 is not zero or below.
                                    // A new empty DataTable is passed because no table is carried
                                    // between rows in this branch.
                                    if (!(Groups[num1].OrderBooks[int32].Info.Variant243G.Level1 <= 0f))
                                        WriteDecimalSweep(ref state, strategyParamSettings, index1, new DataTable(), str1,
                                            "|Top Model Predn >" + int32, "Top Model Predn >" + int32);
                                }
                                else if (str7 == "Higher Equal")
                                {
                                    if (!(Groups[num1].OrderBooks[int32].Info.Variant243G.Level1 <= 0f))
                                        WriteDecimalSweep(ref state, strategyParamSettings, index1, new DataTable(), str1,
                                            "|Top Model Predn >=" + int32, "Top Model Predn >=" + int32);
                                }
                                else if (str7 == "Lower")
                                {
                                    if (!(Groups[num1].OrderBooks[int32].Info.Variant243G.Level1 <= 0f))
                                        WriteDecimalSweep(ref state, strategyParamSettings, index1, new DataTable(), str1,
                                            "|Top Model Predn <" + int32, "Top Model Predn <" + int32);
                                }
                                else if (str7 == "Lower Equal")
                                {
                                    if (!(Groups[num1].OrderBooks[int32].Info.Variant243G.Level1 <= 0f))
                                        WriteDecimalSweep(ref state, strategyParamSettings, index1, new DataTable(), str1,
                                            "|Top Model Predn <=" + int32, "Top Model Predn <=" + int32);
                                }
                                break;
                        }
                        // Moves to the row after the last one this study consumed.
                        index1++;
                    }
                    // state.RowCount already holds the count from the last enabled sweep for this
                    // grid. The job also carries the group index, the grid's RowPos as ColumnCount
                    // and the file path as Title.
                    state.JobId = num1;
                    state.ColumnCount = strategyParamSettings.RowPos;
                    state.Title = str1;
                    // Creates a new worker per settings entry. WorkerReportsProgress must be true,
                    // or any ReportProgress call throws instead of reaching ReportBatchProgress.
                    BackgroundWorker backgroundWorker = new BackgroundWorker();
                    backgroundWorker.WorkerReportsProgress = true;
                    backgroundWorker.DoWork += new DoWorkEventHandler(RunBatch);
                    backgroundWorker.ProgressChanged += new ProgressChangedEventHandler(ReportBatchProgress);
                    state.Worker = backgroundWorker;
                    // Starts without waiting, so the loop moves on to the next group while this
                    // batch runs. state is the work argument passed to RunBatch.
                    backgroundWorker.RunWorkerAsync(state);
                }
                num1++;
            }
        }

        /// <summary>
        /// Writes an integer value range for one grid row into the sweep file. It returns the table
        /// LoadParameterTable gave back, or the passed table unchanged when the row is disabled.
        /// Grid columns used: 3 enabled, 6 start, 7 inclusive end, 8 step, 9 doubling flag.
        /// </summary>
        private DataTable WriteIntSweep(ref AppResources.WorkerState state, StrategyParamSettings strategyParamSettings, int row, DataTable table, string path, string headerSuffix, string listHeader)
        {
            bool boolean1 = Convert.ToBoolean(strategyParamSettings.ParamGrid[3, row].Value);
            bool flag = Convert.ToBoolean(strategyParamSettings.ParamGrid[9, row].Value);
            int num2 = Convert.ToInt32(strategyParamSettings.ParamGrid[6, row].Value);
            int int32_1 = Convert.ToInt32(strategyParamSettings.ParamGrid[7, row].Value);
            int int32_2 = Convert.ToInt32(strategyParamSettings.ParamGrid[8, row].Value);
            // A disabled row leaves the file and state.RowCount untouched.
            if (!boolean1)
                return table;
            table = AppResources.ErrorLogger.LoadParameterTable(table, path);
            // With columns present, the file is rewritten as the cross product of the loaded rows
            // and this range. With no columns, it becomes a one-column list of the values.
            if (table.Columns.Count > 0)
            {
                // The loaded rows are already in table, so truncating the file by opening the
                // writer loses none of them.
                StreamWriter streamWriter = new StreamWriter(path);
                DataRow[] array = new DataRow[table.Rows.Count];
                table.Rows.CopyTo(array, 0);
                string str3 = "";
                int index2 = 0;
                while (index2 < table.Columns.Count)
                {
                    str3 = !(str3 == "") ? str3 + "|" + table.Columns[index2].ColumnName : table.Columns[index2].ColumnName;
                    index2++;
                }
                // headerSuffix begins with a pipe because it follows the existing column names on
                // the same line.
                streamWriter.WriteLine(str3 + headerSuffix);
                state.RowCount = 0;
                // The outer loop runs over values and the inner loop over loaded rows. For
                // example, 3 rows and values 10, 20, 30 give 9 lines: the rows in order, repeated
                // for each value. RowCount ends at 9.
                int num4 = num2;
                while (num4 <= int32_1)
                {
                    int index3 = 0;
                    while (index3 < array.Length)
                    {
                        string str5 = "";
                        int index4 = 0;
                        while (index4 < table.Columns.Count)
                        {
                            str5 = !(str5 == "") ? str5 + "|" + array[index3][index4].ToString() : array[index3][index4].ToString();
                            index4++;
                        }
                        streamWriter.WriteLine(str5 + "|" + num4);
                        state.RowCount = state.RowCount + 1;
                        index3++;
                    }
                    if (flag)
                    {
                        // Doubling skips the first value. Start 10, end 100, step 5 gives 10, 15,
                        // 25, 45, 85. The step must be positive for the loop to end. A start above
                        // the end writes no values.
                        if (num4 != num2)
                            int32_2 *= 2;
                    }
                    num4 += int32_2;
                }
                streamWriter.Close();
            }
            else
            {
                List<string> lines = new List<string>();
                // listHeader has no leading pipe because it is the only column.
                lines.Add(listHeader);
                int num4 = num2;
                while (num4 <= int32_1)
                {
                    lines.Add(num4.ToString());
                    if (flag)
                    {
                        if (num4 != num2)
                            int32_2 *= 2;
                    }
                    num4 += int32_2;
                }
                File.WriteAllLines(path, (IEnumerable<string>)lines);
                // Counts only the values, not the header line.
                state.RowCount = lines.Count - 1;
            }
            return table;
        }

        /// <summary>
        /// Same layout and rules as WriteIntSweep, but with decimal start, end and step for
        /// fractional parameters.
        /// </summary>
        private DataTable WriteDecimalSweep(ref AppResources.WorkerState state, StrategyParamSettings strategyParamSettings, int row, DataTable table, string path, string headerSuffix, string listHeader)
        {
            bool flag = Convert.ToBoolean(strategyParamSettings.ParamGrid[3, row].Value);
            bool doubleStep = Convert.ToBoolean(strategyParamSettings.ParamGrid[9, row].Value);
            decimal num6 = Convert.ToDecimal(strategyParamSettings.ParamGrid[6, row].Value);
            decimal num7 = Convert.ToDecimal(strategyParamSettings.ParamGrid[7, row].Value);
            decimal num8 = Convert.ToDecimal(strategyParamSettings.ParamGrid[8, row].Value);
            if (!flag)
                return table;
            table = AppResources.ErrorLogger.LoadParameterTable(table, path);
            if (table.Columns.Count > 0)
            {
                StreamWriter streamWriter = new StreamWriter(path);
                DataRow[] array = new DataRow[table.Rows.Count];
                table.Rows.CopyTo(array, 0);
                string str3 = "";
                int index2 = 0;
                while (index2 < table.Columns.Count)
                {
                    str3 = !(str3 == "") ? str3 + "|" + table.Columns[index2].ColumnName : table.Columns[index2].ColumnName;
                    index2++;
                }
                streamWriter.WriteLine(str3 + headerSuffix);
                state.RowCount = 0;
                decimal num4 = num6;
                // Decimal addition is exact, so start 0.5, end 2, step 0.5 reaches 2 itself and
                // writes 0.5, 1.0, 1.5, 2.0. The scale of the inputs carries into the text.
                while (num4 <= num7)
                {
                    int index3 = 0;
                    while (index3 < array.Length)
                    {
                        string str5 = "";
                        int index4 = 0;
                        while (index4 < table.Columns.Count)
                        {
                            str5 = !(str5 == "") ? str5 + "|" + array[index3][index4].ToString() : array[index3][index4].ToString();
                            index4++;
                        }
                        // decimal.ToString uses the current culture, so the decimal separator in
                        // the file follows the machine's settings.
                        streamWriter.WriteLine(str5 + "|" + num4);
                        state.RowCount = state.RowCount + 1;
                        index3++;
                    }
                    if (doubleStep)
                    {
                        // As in the integer version, the step doubles after every value except the
                        // first.
                        if (num4 != num6)
                            num8 *= 2m;
                    }
                    num4 += num8;
                }
                streamWriter.Close();
            }
            else
            {
                List<string> lines = new List<string>();
                lines.Add(listHeader);
                decimal num4 = num6;
                while (num4 <= num7)
                {
                    // Each value becomes one line under the header, formatted with the current
                    // culture like the cross-product branch.
                    lines.Add(num4.ToString());
                    if (doubleStep)
                    {
                        if (num4 != num6)
                            num8 *= 2m;
                    }
                    num4 += num8;
                }
                File.WriteAllLines(path, (IEnumerable<string>)lines);
                // Counts only the values written, not the header line.
                state.RowCount = lines.Count - 1;
            }
            return table;
        }
    }
}
