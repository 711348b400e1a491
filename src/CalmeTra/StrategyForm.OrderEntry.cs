/*
 * Order-entry handlers for the strategy form, all working over the shared Groups array, indexed by
 * the integers stored in the grids' first or hidden columns. RebuildSignals turns each checked
 * SelectionGrid row into per-field arrays on the group's first trade and adds one ParamGrid row
 * per unique key, tracked in GroupCodes. Clicking column 5 of a ParamGrid row runs
 * CopyParamSettings, which copies that row's parameter form into every other row's form in
 * ParamSettingsByCode. SendStopSignal takes the last signal of the current GridSignalReport row,
 * marks the group stopped, sends a header plus record as bytes and appends a log line.
 * CompareIntColumn sorts column 0 numerically.
 */
using AppResources = ColorPickerUi;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using WeifenLuo.WinFormsUI.Docking;
using System.Linq;

namespace CalmeTra {
    public partial class StrategyForm : DockContent {

        /// <summary>
        /// Column 8 is the check box and column 0 the group index. The dates shown at the end come
        /// from the last checked row whose bars are non-empty; with no such row both stay at the
        /// start time.
        /// </summary>
        private void RebuildSignals(object sender, EventArgs e) {
            if (SelectionGrid.Rows.Count <= 0) return;
            int Selected_StragetyIndex = -1;
            DateTime FirstDatetime = DateTime.Now, LastDatetime = DateTime.Now;
            //先顯示要出單的那個分頁
            MainTabs.SelectedIndex = 3;
            for (int j = 0; j < SelectionGrid.Rows.Count; j++) {
                if (Convert.ToBoolean(SelectionGrid[8, j].Value) == true) { //選中訊號
                    Selected_StragetyIndex = Convert.ToInt32(SelectionGrid[0, j].Value);
                    int tickcnt = 0;
                    //確認其tick和確認數量不為零
                    if (Groups[Selected_StragetyIndex].Trades[0].Bars != null) {
                        // Trimming drops the trailing samples of the last day, so tickcnt and
                        // every array below are built from the trimmed Bars.
                        if (!IsLoading) {
                            TrimRecordArray(Selected_StragetyIndex, 0);
                        }
                        //tick數量
                        tickcnt = Groups[Selected_StragetyIndex].Trades[0].Bars.Length;
                        // Each projection reads the same Bars, so Id, Latitude, Longitude, Heading
                        // and Ticks stay index-aligned with Bars; DistinctIds holds each Id only
                        // once.
                        IEnumerable<AppResources.SensorSample> tickdata = Groups[Selected_StragetyIndex].Trades[0].Bars.AsEnumerable();
                        Groups[Selected_StragetyIndex].Trades[0].Id = tickdata.Select(loop1 => loop1.Id).ToArray(); ;
                        IEnumerable<int> distinctCount = Groups[Selected_StragetyIndex].Trades[0].Id.AsEnumerable();
                        Groups[Selected_StragetyIndex].Trades[0].DistinctIds = distinctCount.Distinct().ToArray();
                        IEnumerable<AppResources.SensorSample> tdfClose = Groups[Selected_StragetyIndex].Trades[0].Bars.AsEnumerable();
                        Groups[Selected_StragetyIndex].Trades[0].Latitude = tdfClose.Select(loop => (float)loop.Latitude).ToArray(); ;
                        IEnumerable<AppResources.SensorSample> tdfPriceHigh = Groups[Selected_StragetyIndex].Trades[0].Bars.AsEnumerable();
                        Groups[Selected_StragetyIndex].Trades[0].Longitude = tdfPriceHigh.Select(loop => (float)loop.Longitude).ToArray(); ;
                        IEnumerable<AppResources.SensorSample> tdfPriceLow = Groups[Selected_StragetyIndex].Trades[0].Bars.AsEnumerable();
                        Groups[Selected_StragetyIndex].Trades[0].Heading = tdfPriceLow.Select(loop => (float)loop.Heading).ToArray(); ;
                        IEnumerable<AppResources.SensorSample> tdfAccuQty = Groups[Selected_StragetyIndex].Trades[0].Bars.AsEnumerable();
                        Groups[Selected_StragetyIndex].Trades[0].Ticks = tdfAccuQty.Select(loop => loop.Ticks).ToArray(); ;
                    }
                    if (Groups[Selected_StragetyIndex].Trades[0].Bars != null && Groups[Selected_StragetyIndex].Trades[0].Bars.Length > 0) {
                        // Bar Ids are seconds after BaseTime, the same scale SendStopSignal uses
                        // for SignalTime.
                        FirstDatetime = BaseTime.AddSeconds(Groups[Selected_StragetyIndex].Trades[0].Bars[0].Id);
                        LastDatetime = BaseTime.AddSeconds(Groups[Selected_StragetyIndex].Trades[0].Bars[Groups[Selected_StragetyIndex].Trades[0].Bars.Length - 1].Id);
                    }
                    String Status = "";
                    // Only these three Series values give a prefix; any other value leaves Status
                    // empty and the key starts with the separator.
                    if (Groups[Selected_StragetyIndex].Series == (char)63) Status = AppResources.EmbeddedStringTable.ReadString(2183);
                    if (Groups[Selected_StragetyIndex].Series == (char)64) Status = AppResources.EmbeddedStringTable.ReadString(2194);
                    if (Groups[Selected_StragetyIndex].Series == (char)65) Status = AppResources.EmbeddedStringTable.ReadString(2203);
                    //檢查是否今日已出該檔該策略的單
                    if (!GroupCodes.Contains(Status + AppResources.EmbeddedStringTable.ReadString(31186) + Groups[Selected_StragetyIndex].Trades[0].strategyName)) {
                        // Columns are group index, key, tick count, two zero counters and the text
                        // for column 5, the cell CopyParamSettings reacts to.
                        ParamGrid.Rows.Add(Selected_StragetyIndex, // StrategyIndex,
                                               Status + AppResources.EmbeddedStringTable.ReadString(31186) + Groups[Selected_StragetyIndex].Trades[0].strategyName, // Status,
                                               tickcnt,//Tick數,
                                               0,
                                               0,
                                               AppResources.EmbeddedStringTable.ReadString(34329));
                        GroupCodes.Add(Status + AppResources.EmbeddedStringTable.ReadString(31186) + Groups[Selected_StragetyIndex].Trades[0].strategyName);
                    }
                }
            }
            MessageBox.Show(AppResources.EmbeddedStringTable.ReadString(34348) + FirstDatetime + AppResources.EmbeddedStringTable.ReadString(34437) + LastDatetime);
        }

        /// <summary>
        /// Walks back from the end and counts samples whose Id / 86400 equals the last sample's
        /// day, stopping at the first different day. Example: Ids 86300, 86500, 86600 give days 0,
        /// 1, 1, so two are removed and one remains; if all share a day the array becomes empty.
        /// </summary>
        private void TrimRecordArray(int groupIndex, int seriesIndex) {
            int removeCount = 0;
            AppResources.SensorSample[] samples = Groups[groupIndex].Trades[seriesIndex].Bars;
            if (samples.Length == 0) return;
            int lastDay = samples[samples.Length - 1].Id / 86400;
            for (int i = samples.Length - 1; i >= 0; i--) {
                if (samples[i].Id / 86400 != lastDay) break;
                removeCount++;
            }
            // Resize works on the field through ref, so Groups gets the shorter array; the local
            // samples still points at the old one.
            Array.Resize(ref Groups[groupIndex].Trades[seriesIndex].Bars, samples.Length - removeCount);
        }

        /// <summary>
        /// The source form is the one stored for the clicked row's group index; every other
        /// ParamGrid row receives its values.
        /// </summary>
        void CopyParamSettings(object sender, DataGridViewCellEventArgs e) {
            if (e.ColumnIndex == 5) {
                int StrategyIndex = Convert.ToInt32(ParamGrid[0, e.RowIndex].Value);
                StrategyParamSettings ParamSettingform = ParamSettingsByCode[StrategyIndex] as StrategyParamSettings;
                //參數設定視窗
                if (ParamSettingform == null) {
                    DialogResult dr = MessageBox.Show(AppResources.EmbeddedStringTable.ReadString(34446));
                    return;
                }
                //複製原有的param設定
                for (int i = 0; i < ParamGrid.RowCount; i++) {
                    if (i == e.RowIndex) { //略過自己
                        continue;
                    }
                    StrategyIndex = Convert.ToInt32(ParamGrid[0, i].Value);
                    StrategyParamSettings targetForm = ParamSettingsByCode[StrategyIndex] as StrategyParamSettings;
                    // A new form gets as many rows as the source. An existing form keeps its own
                    // size, yet the copy loops below use the source's row and column counts, so it
                    // must be at least that large.
                    if (targetForm == null) {
                        targetForm = new StrategyParamSettings();
                        ParamSettingsByCode.Add(StrategyIndex, targetForm);
                        targetForm.ParamGrid.Rows.Add(ParamSettingform.ParamGrid.RowCount);
                    }
                    // The target learns its row in ParamGrid, takes the row's key as its title and
                    // keeps a reference to ParamGrid.
                    targetForm.RowPos = i;
                    targetForm.Text = ParamGrid[1, i].Value.ToString();
                    targetForm.thisText = targetForm.Text;
                    targetForm.dgv = ParamGrid;
                    //複製原有參數設定到新視窗
                    for (int j = 0; j < ParamSettingform.ParamGrid.RowCount; j++) {
                        for (int k = 0; k < ParamSettingform.ParamGrid.ColumnCount; k++) {
                            targetForm.ParamGrid[k, j].Value = ParamSettingform.ParamGrid[k, j].Value;
                        }
                    }
                    //重載訊號指標計算數值  
                    for (int j = 0; j < ParamSettingform.ParamGrid.RowCount; j++) {
                        for (int k = 0; k < ParamSettingform.ParamGrid.ColumnCount; k++) {

                            targetForm.dataGridView2_CellEndEdit(targetForm.ParamGrid, new DataGridViewCellEventArgs(k, j));
                            targetForm.Refresh();
                        }
                    }
                }
            }
        }

        private void SendStopSignal(object sender, EventArgs e) {
            var btn = MessageBox.Show(AppResources.EmbeddedStringTable.ReadString(34481), AppResources.EmbeddedStringTable.ReadString(34556), MessageBoxButtons.YesNo);
            if (btn != DialogResult.Yes) return;
            int inserted_order_no = 0;

            // Any failure after this point, such as a cast of a cell that is not a boxed int, is
            // caught below and logged, and nothing is counted.
            int SelectedIndex = GridSignalReport.CurrentRow != null ? GridSignalReport.CurrentRow.Index : -1;
            try {
                if ((SelectedIndex < 0) || (SelectedIndex >= GridSignalReport.RowCount)) return;
                int index3 = (int)GridSignalReport[27, SelectedIndex].Value;
                if (Groups[index3].Trades[0].Signals == null) return; //此檔沒有訊號
                // Column 10 holds the sent marker; a row that already shows it is not sent again.
                if (GridSignalReport[10, SelectedIndex].Value.ToString() == AppResources.EmbeddedStringTable.ReadString(15987)) { //已經出單就不再出了
                    return;
                }
                AppResources.LongRecord SignalRecord = Groups[index3].Trades[0].Signals[Groups[index3].Trades[0].Signals.Length - 1];
                // Label is a fixed char buffer, and Status gives how many of its chars are in use.
                string tmpStatus = new string(SignalRecord.Label, 0, (int)SignalRecord.Status);
                if (tmpStatus != AppResources.EmbeddedStringTable.ReadString(14476)) {
                    MessageBox.Show(AppResources.EmbeddedStringTable.ReadString(34579), AppResources.EmbeddedStringTable.ReadString(34666), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                AppResources.CodeRecord header = new AppResources.CodeRecord();
                List<byte> buf = new List<byte>();
                header.Symbol = converter.ClientInfo.FEUserID;
                header.Enabled = converter.ClientInfo.FEUserIDLength;
                header.Priority = Groups[index3].Series;
                // Rank carries the marshalled size of the record that follows the header.
                header.Rank = (ushort)Marshal.SizeOf(typeof(LanmeNixSignalRecord));
                LanmeNixSignalRecord data = new LanmeNixSignalRecord();
                data.Exch = (byte)Groups[index3].Trades[0].Exchange;
                data.Code = Groups[index3].Trades[0].ProductCode;
                String statusmsg = AppResources.EmbeddedStringTable.ReadString(9604);
                buf.Clear();
                // Kind 0 sends 'B' priced from Left; any other Kind sends 'S' priced from Top.
                if (SignalRecord.Kind == 0) {
                    data.Action = 'B';
                    data.PeakPrice = SignalRecord.Left;
                } else {
                    data.Action = 'S';
                    data.PeakPrice = SignalRecord.Top;
                }
                // Seconds since BaseTime, so the grid can turn it back into a date with AddSeconds
                // below.
                data.SignalTime = Convert.ToInt32((DateTime.Now - BaseTime).TotalSeconds);
                data.SignalRate = SignalRecord.Rate;
                // The length is taken before padding to 20 chars; Convert.ToByte throws for a
                // message longer than 255.
                data.StatusLength = Convert.ToByte(statusmsg.Length);
                data.Status = statusmsg.PadRight(20).ToCharArray();
                data.StopLoss = SignalRecord.Right;
                //進場出場停損
                data.EntryStopLoss = SignalRecord.Bottom;

                // Group state, the last signal record and the grid row are updated before sending.
                // If sending throws, these changes stay while the count remains zero.
                Groups[index3].Flags = AppResources.RunState.STOPPED;
                Groups[index3].Trades[0].Signals[Groups[index3].Trades[0].Signals.Length - 1].Label = data.Status;
                Groups[index3].Trades[0].Signals[Groups[index3].Trades[0].Signals.Length - 1].Status = data.StatusLength;
                Groups[index3].Trades[0].Signals[Groups[index3].Trades[0].Signals.Length - 1].Height = data.SignalTime;
                GridSignalReport[8, SelectedIndex].Value = BaseTime.AddSeconds(data.SignalTime);
                GridSignalReport[10, SelectedIndex].Value = AppResources.EmbeddedStringTable.ReadString(15987);

                // The bytes sent are the header followed directly by the record.
                buf.AddRange(AppResources.ErrorLogger.ToBytes(header));
                buf.AddRange(AppResources.ErrorLogger.ToBytes(data));
                converter.SendWhenLoggedIn(buf.ToArray());

                // Reached only after SendWhenLoggedIn returns, so a call counts at most one order.
                inserted_order_no += 1;
                string FileAppendText = logFilePath;
                string strdata = AppResources.EmbeddedStringTable.ReadString(30457) + DateTime.Now.ToString(AppResources.EmbeddedStringTable.ReadString(30462)) + AppResources.EmbeddedStringTable.ReadString(34697) + ((char)data.Exch).ToString() + AppResources.EmbeddedStringTable.ReadString(31012) + data.Code + AppResources.EmbeddedStringTable.ReadString(31019) + data.Action + AppResources.EmbeddedStringTable.ReadString(31012) + data.SignalRate + AppResources.EmbeddedStringTable.ReadString(31044) + GetStatusLabel(Groups[index3].Series);
                System.IO.File.AppendAllText(FileAppendText, strdata);
            } catch (Exception ex) {
                AppResources.ErrorLogger.LogError(ex);
            }


            // AppendedCount keeps growing across calls; the status label is refreshed even when
            // nothing was sent.
            if (inserted_order_no > 0) {
                AppendedCount += inserted_order_no;
                MessageBox.Show(inserted_order_no.ToString() + AppResources.EmbeddedStringTable.ReadString(34736), AppResources.EmbeddedStringTable.ReadString(2443), MessageBoxButtons.OK, MessageBoxIcon.Information);

            }

            HistoryStatusLabel.Text = AppResources.EmbeddedStringTable.ReadString(34821) + AppendedCount.ToString();
        }

        /// <summary>
        /// With this handler attached, DataGridView does not show its default dialog for cell data
        /// errors; they are ignored.
        /// </summary>
        private void HandleGridDataError(object sender, DataGridViewDataErrorEventArgs e) {
        }

        /// <summary>
        /// Column 0 is compared as integers, so 9 sorts before 10, where a text compare would put
        /// "10" first. int.Parse throws on a non-integer cell; other columns keep the default sort.
        /// </summary>
        private void CompareIntColumn(object sender, DataGridViewSortCompareEventArgs e) {
            if (e.Column.Index != 0)
                return;

            if (int.Parse(e.CellValue1.ToString()) > int.Parse(e.CellValue2.ToString())) {
                e.SortResult = 1;
            } else if (int.Parse(e.CellValue1.ToString()) < int.Parse(e.CellValue2.ToString())) {
                e.SortResult = -1;
            } else {
                e.SortResult = 0;
            }
            e.Handled = true;
        }
    }
}
