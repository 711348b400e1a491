/*
 * Event handlers for the strategy form, all reading the shared Groups array. The filter radio
 * fills AlertTypeBox with strategy names from groups whose Status matches the selected value. The
 * mode radio toggles DatePicker and rebuilds the signal report. Two buttons start ReportWorker,
 * and UpdateProgress counts blPromote flags to drive LoadProgress. Grid cell clicks map a row to a
 * Groups index and then either export that group's snapshot series to CSV or add a summary row to
 * ParamGrid.
 */
using StringLookup = ColorPickerUi;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;
using System.IO;
using System.Linq;

namespace CalmeTra
{
    public partial class StrategyForm : DockContent
    {
        #region Strategy Combo Box Events

        /// <summary>
        /// The integer from StringLookup.ErrorLogger.TagToInt on the radio's parent group box picks
        /// the case. 0 adds one entry per matching group, and 1 adds one entry per trade of each
        /// matching group. Any other value leaves the box empty and disabled.
        /// </summary>
        private void OnFilterRadioChanged(object sender, EventArgs e)
        {
            // Relies on sender being a RadioButton inside a GroupBox; for any other sender the
            // as-cast yields null and reading Parent throws.
            GroupBox _parent = (sender as RadioButton).Parent as GroupBox;
            int _strategytype = StringLookup.ErrorLogger.TagToInt(_parent);

            // Items and text are cleared first so entries from the previous filter never carry
            // over, including when the box ends up disabled.
            AlertTypeBox.Items.Clear();
            AlertTypeBox.Text = "";

            switch (_strategytype)
            {
                case 0:
                    // Only Trades[0] is read here, so a status 0 group contributes one label
                    // however many trades it has, and each such group needs at least one trade.
                    for (int i = 0; i < Groups.Length; i++)
                    {
                        if (Groups[i].Status == _strategytype)
                        {
                            string cb_add_strategy_datasource = Groups[i].Trades[0].strategyName + " - " + Groups[i].Trades[0].strategyName;

                            // The Contains check keeps a label listed once when several groups
                            // produce the same text.
                            if (!AlertTypeBox.Items.Contains(cb_add_strategy_datasource))
                            {
                                int index = AlertTypeBox.Items.Add(cb_add_strategy_datasource);
                            }                         
                        }
                    }
                    AlertTypeBox.Enabled = true;
                    break;
                case 1:
                    for (int i = 0; i < Groups.Length; i++)
                    {
                        if (Groups[i].Status == _strategytype)
                        {
                            // Each trade adds its own name: groups with trades A,B and B,C yield
                            // A, B, C in that order.
                            for (int j = 0; j < Groups[i].Trades.Length; j++)
                            {
                                string cb_add_strategydata_datasource = Groups[i].Trades[j].strategyName;

                                if (!AlertTypeBox.Items.Contains(cb_add_strategydata_datasource))
                                {
                                    int index = AlertTypeBox.Items.Add(cb_add_strategydata_datasource);
                                }
                            }
                        }
                    }
                    AlertTypeBox.Enabled = true;
                    break;
                default:
                    AlertTypeBox.Enabled = false;
                    break;
            }

            // Runs in every case, including when the box was disabled.
            RefreshReport();
        }

        /// <summary>
        /// A value above 1 enables DatePicker, while 0 and 1 disable it. Either way the report is
        /// rebuilt.
        /// </summary>
        private void OnModeRadioChanged(object sender, EventArgs e)
        {
            GroupBox _parent = (sender as RadioButton).Parent as GroupBox;
            int _strategytype = StringLookup.ErrorLogger.TagToInt(_parent);

            if (_strategytype > 1)
            {
                DatePicker.Enabled = true;
            }
            else
            {
                DatePicker.Enabled = false;
            }

            // Export lines and grid rows are cleared before ProcessSignalRows so the new mode's
            // rows do not pile onto the old ones.
            ExportLines.Clear();
            GridSignalReport.Rows.Clear();

            ProcessSignalRows();
        }

        #endregion

        #region Button Click Events 
        private void ConfirmRunWorker(object sender, EventArgs e)
        {
            DialogResult result = MessageBox.Show("Are you sure you want to promote all the broadcasted " +
                Environment.NewLine + "strategies that are currently in a Validation status to a Production status?"
                , "Confirm to Promote", MessageBoxButtons.YesNo);

            // The work starts only on Yes, and the IsBusy check keeps a second run from starting
            // while one is in progress.
            if (result == DialogResult.Yes && !ReportWorker.IsBusy)
            {
                ReportWorker.RunWorkerAsync();
            }
        }

        private void OnRunClicked(object sender, EventArgs e)
        {
            // Same start as the confirmed path but without a prompt; a click while the worker is
            // busy does nothing.
            if (!ReportWorker.IsBusy)
                ReportWorker.RunWorkerAsync();
        }

        private void HandleExportClick(object sender, DataGridViewCellEventArgs e)
        {
            // Only column 9 acts, and a header click (RowIndex -1) is ignored.
            if (e.ColumnIndex == 9)
            {
                if (e.RowIndex == -1)
                    return;

                DialogResult result = MessageBox.Show("Are you sure you want to export this strategy?", "Clone Strategy", MessageBoxButtons.OKCancel, MessageBoxIcon.Question);

                if (result == DialogResult.OK)
                {
                    int _signalrow = e.RowIndex;

                    // The clicked row index must match a row's Column1 value before anything is
                    // written. The first match exports and breaks, and with no match nothing is
                    // written and no message is shown.
                    for (int rowindex = 0; rowindex < SelectionGrid.Rows.Count; rowindex++)
                    {
                        int rindex = Convert.ToInt32(SelectionGrid.Rows[rowindex].Cells["Column1"].Value);

                        if (rindex == _signalrow)
                        {
                            // A group without snapshot data exits silently, with no file and no
                            // message.
                            if (Groups[_signalrow].Trades[0].outputSnapshotDataArray == null)
                            {
                                return;
                            }

                            // All six arrays come from the same snapshot sequence, so index x in
                            // each refers to the same snapshot.
                            float[] strobjpnllvl = Groups[_signalrow].Trades[0].outputSnapshotDataArray.Select(n => n.fltObjPnLLevel).ToArray();
                            float[] strpbopnllvl = Groups[_signalrow].Trades[0].outputSnapshotDataArray.Select(n => n.fltPBOPnLLevel).ToArray();
                            float[] strpnl = Groups[_signalrow].Trades[0].outputSnapshotDataArray.Select(n => n.fltStrategyPnL).ToArray();
                            float[] strpnlpct = Groups[_signalrow].Trades[0].outputSnapshotDataArray.Select(n => n.fltStrategyPnLPercent).ToArray();
                            int[] strperiod = Groups[_signalrow].Trades[0].outputSnapshotDataArray.Select(n => n.FKCollectionPeriodID).ToArray();
                            long[] strpec = Groups[_signalrow].Trades[0].outputSnapshotDataArray.Select(n => n.lngPECThreshold).ToArray();

                            List<string> exportData = new List<string>();

                            exportData.Add("DateTime,ObjectivePnL,PBOPnL,StrategyPnL,StrategyPnL %,CollectionPeriod,PEC Threshold");

                            // One CSV line per snapshot. The date column treats
                            // FKCollectionPeriodID as seconds after BaseTime, so 3600 prints one
                            // hour past BaseTime. The four PnL columns use the format string from
                            // StringLookup.EmbeddedStringTable.
                            for (int x = 0; x < strperiod.Length; x++)
                            {
                               exportData.Add(BaseTime.AddSeconds(strperiod[x]).ToString("yyyy-MM-dd HH:mm:ss") + "," +
                                strobjpnllvl[x].ToString(StringLookup.EmbeddedStringTable.ReadString(9258)) + "," +
                                strpbopnllvl[x].ToString(StringLookup.EmbeddedStringTable.ReadString(9258)) + "," +
                                strpnl[x].ToString(StringLookup.EmbeddedStringTable.ReadString(9258)) + "," +
                                strpnlpct[x].ToString(StringLookup.EmbeddedStringTable.ReadString(9258)) + "," +
                                strperiod[x] + "," +
                                strpec[x]);
                            }

                            // ExportDirectory is concatenated directly with the strategy name, so
                            // it must already end with a path separator.
                            string location = BroadCastConverterObj.ExportDirectory + Groups[_signalrow].Trades[0].strategyName +
                                "_" + DateTime.Now.ToString("yyyyMMddhhmmss") + ".csv";

                            // WriteAllLines creates or overwrites the file, and I/O errors
                            // propagate out of the handler.
                            System.IO.File.WriteAllLines(location, exportData);

                            MessageBox.Show("Data Exported", "Clone Strategy");
                            break;
                        }
                    }
                }
            }
        }

        private void OnSelectAllChanged(object sender, EventArgs e)
        {
            // Copies the checkbox state into the promoteToProduction cell of every row.
            if (SelectAll.Checked == true)
            {
                for (int i = 0; i < SelectionGrid.Rows.Count; i++)
                {
                    SelectionGrid.Rows[i].Cells["promoteToProduction"].Value = true;
                }
            }
            else
            {
                for (int i = 0; i < SelectionGrid.Rows.Count; i++)
                {
                    SelectionGrid.Rows[i].Cells["promoteToProduction"].Value = false;
                }
            }
        }

        private void UpdateProgress(object sender, EventArgs e)
        {
            // A status 0 group counts as one strategy judged by Trades[0].blPromote, and any other
            // status counts each trade. Groups (status 0, promoted) and (status 1, trades promoted
            // and not) give 3 strategies and 2 successes.
            int stratCount = 0;
            int successStrategies = 0;

            for (int i = 0; i < Groups.Length; i++)
            {
                if (Groups[i].Status == 0)
                {
                    if (Groups[i].Trades[0].blPromote == true)
                    {
                        successStrategies += 1;
                    }
                    stratCount += 1;
                }
                else
                {
                    for (int j = 0; j < Groups[i].Trades.Length; j++)
                    {
                        if (Groups[i].Trades[j].blPromote == true)
                        {
                            successStrategies += 1;
                        }
                        stratCount += 1;
                    }
                }
            }

            LoadProgress.Minimum = 0;
            // Maximum is set before Value, and successes never exceed the count, so Value stays in
            // range. The example above shows 2000 of 3000.
            LoadProgress.Maximum = stratCount * 1000;
            LoadProgress.Value = successStrategies * 1000;
            LoadProgress.Update();
            // True once every counted strategy is promoted. With no strategies both sides are 0,
            // so the bar is hidden and the message is shown at once.
            if (successStrategies * 1000 == stratCount * 1000)
            {
                LoadProgress.Visible = false;
                RefreshTimer.Enabled = false;
                MessageBox.Show("All strategies promoted to production!");
            }
        }

        private void OnReportRowSelected(object sender, DataGridViewCellEventArgs e)
        {
            // Header clicks (RowIndex -1) are ignored. The group index comes from the first column
            // of SelectionGrid, not from the row position.
            if (e.RowIndex >= 0)
            {
                MainTabs.SelectedIndex = 3;
                int groupIndex = Convert.ToInt32(SelectionGrid[0, e.RowIndex].Value);

                int snapshotCount = 0;
                // A null snapshot array is reported as 0 snapshots rather than skipped.
                if (Groups[groupIndex].Trades[0].outputSnapshotDataArray != null)
                {
                    snapshotCount = Groups[groupIndex].Trades[0].outputSnapshotDataArray.Length;
                }

                // Each click appends a new row: index, name joined to Series with an underscore,
                // snapshot count, and 0. Repeat clicks on the same row add duplicate rows.
                int index = ParamGrid.Rows.Add(groupIndex,
                    Groups[groupIndex].Trades[0].strategyName + "_" + Groups[groupIndex].Series,
                    snapshotCount,
                    0);
            }
        }
        #endregion
    }
}
