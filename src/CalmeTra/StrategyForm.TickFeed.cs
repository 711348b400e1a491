/*
 * Sends matching update files to the connected server and folds broadcast ticks into per-group
 * price bars for the strategy form. ExportFiles walks the update directory and keeps each file
 * whose name parts match a row of SelectionGrid. It sends each kept file as one packet made of a
 * header, a 20-character name and the file bytes. ApplyCompleteRecord finds the leg that the
 * tick's exchange and code identify in each group, then starts a new bar through AppendBar or
 * folds the tick into the last bar through MergeIntoBar. Both bar helpers share the leg's
 * RefreshCount to turn cumulative quantity into per-bar volume.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;
using System.Text;
using System.IO;
using System.Linq;
using ColorPickerUi;

namespace CalmeTra
{
    public partial class StrategyForm : DockContent
    {
        private void ExportFiles(object sender, EventArgs e)
        {
            // buf is reused for every packet and cleared before each one, and header keeps the
            // same fields for every file except Rank.
            List<byte> buf = new List<byte>();
            CodeRecord header = default(CodeRecord);
            header.Symbol = converter.ClientInfo.FEUserID;
            header.Enabled = converter.ClientInfo.FEUserIDLength;
            header.Priority = Convert.ToByte(70);

            string[] files = Directory.GetFiles(BroadCastConverterObj.UpdateDirectory);
            if (files.Length > 0)
            {
                int totalstruct = 0;

                foreach (string str_file in files)
                {
                    string DirName = Path.GetFileNameWithoutExtension(str_file);
                    // The name without extension is split on underscores and dots; the first part
                    // is compared with grid column 1 and the second with column 4.
                    string[] TokenID = DirName.Split('_', '.');

                    for (int row = 0; row < SelectionGrid.RowCount; row++)
                    {
                        if (TokenID[0] == SelectionGrid[1, row].Value.ToString() && TokenID[1] == SelectionGrid[4, row].Value.ToString())
                        {
                            buf.Clear();
                            // The name field is padded with spaces to 20 characters.
                            string name = Path.GetFileNameWithoutExtension(str_file).PadRight(20);
                            byte[] b = File.ReadAllBytes(str_file);
                            // Rank counts the file bytes plus the 20-byte name field;
                            // Convert.ToUInt16 throws when that sum exceeds 65535, as a
                            // 70,000-byte file would.
                            header.Rank = Convert.ToUInt16(b.Length + 20);
                            buf.AddRange(ErrorLogger.ToBytes(header));
                            buf.AddRange(Encoding.ASCII.GetBytes(name));
                            buf.AddRange(b);
                            converter.SendWhenLoggedIn(buf.ToArray());
                            totalstruct++;
                            // Stopping at the first matching row sends each file at most once.
                            break;
                        }
                    }
                }
                // The count is of files sent, not files found; nothing is shown when the directory
                // is empty.
                MessageBox.Show(totalstruct.ToString()+"sent", EmbeddedStringTable.ReadString(2443), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        internal void ApplyCompleteRecord(IBcastCompleteRec rec)
        {
            // Records with any other ZJunk3 value are dropped before anything changes, the grid
            // included.
            if (rec.ZJunk3 != 65 && rec.ZJunk3 != 72)
                return;
            if (Groups == null)
                return;

            for (int groupIndex = 0; groupIndex < Groups.Length; groupIndex++)
            {
                ProductSeries[] legs = Groups[groupIndex].Trades;
                if (legs == null)
                    continue;

                int legIndex = -1;
                // A group with Status 0 only matches its first leg; other groups search every leg
                // and take the first match.
                if (Groups[groupIndex].Status == 0)
                {
                    if (legs[0].Exchange != rec.ExchChar || legs[0].ProductCode != rec.ScripCode)
                        continue;
                    legs[0].LastPrice = rec.LTP;
                    legIndex = 0;
                }
                else
                {
                    for (int leg = 0; leg < legs.Length; leg++)
                    {
                        if (legs[leg].Exchange == rec.ExchChar && legs[leg].ProductCode == rec.ScripCode)
                        {
                            legs[leg].LastPrice = rec.LTP;
                            legIndex = leg;
                            break;
                        }
                    }
                    if (legIndex < 0)
                        continue;
                }

                if (legs[legIndex].Bars == null)
                    continue;

                // last points at the newest bar, which this tick either extends or follows.
                int last = legs[legIndex].Bars.Length - 1;
                // Code acts as the bar interval: above zero the tick is placed into time slots,
                // otherwise each new time value opens a bar.
                int interval = Groups[groupIndex].Code;

                if (interval > 0)
                {
                    DateTime lastTime = BaseTime.AddSeconds(legs[legIndex].Bars[last].Id);
                    DateTime tickTime = BaseTime.AddSeconds(rec.Time);
                    // SelectedRowIndex and IsSaving are form fields used as scratch state for this
                    // tick, so they are reset for every group.
                    SelectedRowIndex = -1;
                    IsSaving = false;
                    List<TimeSpan> slots = BuildTimeSlots(interval);

                    // Finds the slot holding the last bar's time; if the slots were 09:15, 09:20
                    // and 09:25, a bar at 09:18 gives k = 0, and a time before 09:15 leaves -1.
                    for (int k = 0; k < slots.Count; k++)
                    {
                        if (slots[k] <= lastTime.TimeOfDay && (k + 1 == slots.Count || slots[k + 1] > lastTime.TimeOfDay))
                        {
                            SelectedRowIndex = k;
                            break;
                        }
                    }

                    for (int k = 0; k < slots.Count; k++)
                    {
                        if (slots[k] <= tickTime.TimeOfDay && (k + 1 == slots.Count || slots[k + 1] > tickTime.TimeOfDay))
                        {
                            // A new bar starts only when the tick falls in a later slot and its
                            // formatted time differs from the last bar's; a last bar at 09:18 and
                            // a tick at 09:21 land in slots 0 and 1, so IsSaving becomes true,
                            // while a tick in the same or an earlier slot is merged.
                            if (k > SelectedRowIndex && tickTime.ToString(EmbeddedStringTable.ReadString(17050)) != lastTime.ToString(EmbeddedStringTable.ReadString(17050)))
                                IsSaving = true;
                            SelectedRowIndex = k;
                            break;
                        }
                    }

                    if (IsSaving)
                    {
                        try
                        {
                            // Only running groups rebuild derived arrays and studies, and this
                            // happens before AppendBar, so both come from the bars up to the one
                            // just closed; a failure is logged and the bar is still appended.
                            if (Groups[groupIndex].Flags == RunState.RUNNING)
                            {
                                RebuildSeries(ref legs[legIndex]);
                                BuildStudySeries(groupIndex, legIndex);
                            }
                        }
                        catch (Exception ex)
                        {
                            ErrorLogger.LogError(ex);
                        }
                        IsSaving = false;
                        AppendBar(ref legs[legIndex], last, rec);
                    }
                    else
                    {
                        IsSaving = false;
                        MergeIntoBar(ref legs[legIndex], last, rec);
                    }
                }
                else if (legs[legIndex].Bars[last].Id != rec.Time)
                {
                    AppendBar(ref legs[legIndex], last, rec);
                }
                else
                {
                    MergeIntoBar(ref legs[legIndex], last, rec);
                }
            }
            // The grid is updated after all groups, even when no leg matched.
            UpdateGridWithTick(rec);
        }

        /// <summary>
        /// Projects Bars into parallel arrays; the selector delegates are created once and kept in
        /// static fields, and DistinctIds holds each Id once in first-seen order.
        /// </summary>
        private static void RebuildSeries(ref ProductSeries series)
        {
            if (BarVolumeSelector == null)
                BarVolumeSelector = new Func<SensorSample, int>(x => x.Id);
            series.Id = series.Bars.Select(BarVolumeSelector).ToArray();

            if (IndexMapper == null)
                IndexMapper = new Func<int, int>(x => x);
            series.DistinctIds = series.Id.Select(IndexMapper).Distinct().ToArray();

            if (BarOpenSelector == null)
                BarOpenSelector = new Func<SensorSample, float>(x => x.Latitude);
            series.Latitude = series.Bars.Select(BarOpenSelector).ToArray();

            if (BarCloseSelector == null)
                BarCloseSelector = new Func<SensorSample, float>(x => x.Longitude);
            series.Longitude = series.Bars.Select(BarCloseSelector).ToArray();

            if (BarHighSelector == null)
                BarHighSelector = new Func<SensorSample, float>(x => x.Heading);
            series.Heading = series.Bars.Select(BarHighSelector).ToArray();

            if (BarTimestampSelector == null)
                BarTimestampSelector = new Func<SensorSample, long>(x => x.Ticks);
            series.Ticks = series.Bars.Select(BarTimestampSelector).ToArray();
            series.Altitude = series.Bars.Select(x => x.Altitude).ToArray();
        }

        private static void AppendBar(ref ProductSeries series, int last, IBcastCompleteRec rec)
        {
            // Grows the array by one, and the new bar opens with all four price fields at LTP.
            Array.Resize(ref series.Bars, last + 2);
            series.Bars[last + 1].Id = rec.Time;
            series.Bars[last + 1].Altitude = rec.LTP;
            series.Bars[last + 1].Longitude = rec.LTP;
            series.Bars[last + 1].Latitude = rec.LTP;
            series.Bars[last + 1].Heading = rec.LTP;
            // Volume is the rise in cumulative quantity since the previous tick: with RefreshCount
            // 1000 and CumQty 1250 the bar gets 250, and RefreshCount becomes 1250.
            uint volume = (uint)rec.CumQty - (uint)series.RefreshCount;
            series.Bars[last + 1].Ticks = volume;
            series.RefreshCount = (uint)rec.CumQty;
        }

        private static void MergeIntoBar(ref ProductSeries series, int last, IBcastCompleteRec rec)
        {
            // Id moves to the tick time, Longitude keeps the highest LTP, Latitude the lowest and
            // Heading the latest, while Altitude keeps the bar's first price.
            series.Bars[last].Id = rec.Time;
            if (series.Bars[last].Longitude < rec.LTP)
                series.Bars[last].Longitude = rec.LTP;
            if (series.Bars[last].Latitude > rec.LTP)
                series.Bars[last].Latitude = rec.LTP;
            series.Bars[last].Heading = rec.LTP;
            // The same delta as in AppendBar is added to the bar's existing Ticks instead of
            // replacing it.
            uint volume = (uint)rec.CumQty - (uint)series.RefreshCount;
            series.Bars[last].Ticks += volume;
            series.RefreshCount = (uint)rec.CumQty;
        }
    }
}
