/*
 * Saves and restores chart layouts as binary files, and opens the scrip-selection and study
 * dialogs of the chart form. Two file formats share one body: exchange byte, code, bar size,
 * period byte, record count, then one record per saved series (slot index, raw PackedRecord bytes,
 * Title chars, Code chars), then compactMode and window geometry. The automatic layout file in the
 * plugin directory is written by SaveLayout and read back by LoadSettings. User-chosen chart files
 * are written by SaveChartFile and read by OpenSavedChart. These files add a compressed
 * hardware-ID header that must match before the body is loaded. Series slots 0 and 1 are never
 * written or cleared here; only slots from 2 upward are saved.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using ColorPickerUi;

namespace CalmeTra
{
    public partial class FrmChartNew : Form
    {
        /// <summary>
        /// Shows the scrip-selection dialog with the period locked to the chart's current period,
        /// then requests a chart for whatever scrip the dialog holds. It continues the same way
        /// however the dialog was closed.
        /// </summary>
        private void OpenChartSettings()
        {
            // Maps the period letter to a combo index: 'I' gives 0, '7' gives 1 and 'D' gives 2.
            // Any other letter leaves the previous selection in place.
            if (FChartPeriod == 'I')
            {
                this.scripSelectionForm.periodComboBox.SelectedIndex = 0;
            }
            if (FChartPeriod == '7')
            {
                this.scripSelectionForm.periodComboBox.SelectedIndex = 1;
            }
            if (FChartPeriod == 'D')
            {
                this.scripSelectionForm.periodComboBox.SelectedIndex = 2;
            }
            // Disabling the combo keeps the user from changing the period while the dialog is
            // open. It is enabled again at the end of this method.
            this.scripSelectionForm.periodComboBox.Enabled = false;
            this.scripSelectionForm.ShowDialog(this);
            this.broadCastConverter.ReconnectCount = this.FCode;
            this.broadCastConverter.SendScripCodeToIQSIfSelective(this.scripSelectionForm.FExch, this.scripSelectionForm.FCode, true);
            this.chartRequested = true;
            if (this.scripSelectionForm.Newwindow)
            {
                // Passes -2 when the dialog asked for a new window and -1 otherwise; ShowChartFor
                // decides what these values mean.
                this.broadCastConverter.ShowChartFor(this.scripSelectionForm.FExch, this.scripSelectionForm.FCode, this.scripSelectionForm.FDesc, this.FChartPeriod, -2);
            }
            else
            {
                this.broadCastConverter.ShowChartFor(this.scripSelectionForm.FExch, this.scripSelectionForm.FCode, this.scripSelectionForm.FDesc, this.FChartPeriod, -1);
            }
            this.chartPanel.Invalidate();
            this.scripSelectionForm.periodComboBox.Enabled = true;
        }
        /// <summary>
        /// Restores the automatic layout written by SaveLayout from the plugin directory. It
        /// returns quietly when the file is missing or empty, or when the record count is out of
        /// range. It reads only the header and the series records and ignores the trailing geometry
        /// fields.
        /// </summary>
        private void LoadSettings()
        {
            string text = EmbeddedStringTable.ReadString(2085);
            if (!File.Exists(BroadCastConverterObj.PluginDirectory + text))
            {
                return;
            }
            FileStream fileStream = new FileStream(BroadCastConverterObj.PluginDirectory + text, FileMode.Open, FileAccess.Read);
            if (fileStream.Length <= (long)0)
            {
                fileStream.Close();
                return;
            }
            // One buffer sized for a PackedRecord is reused for every field, so each field read
            // overwrites the start of it.
            byte[] array = new byte[Marshal.SizeOf(typeof(PackedRecord))];
            // The exchange byte and the 4-byte code are read only to step past them. They are
            // overwritten at once by the bar-size read.
            fileStream.Read(array, 0, 1);
            fileStream.Read(array, 0, 4);
            fileStream.Read(array, 0, 4);
            this.IDayBarSize = BitConverter.ToInt32(array, 0);
            fileStream.Read(array, 0, 1);
            this.FChartPeriod = (char)array[0];
            fileStream.Read(array, 0, 4);
            int num = BitConverter.ToInt32(array, 0);
            // Each record is expected to take 4 index bytes, one PackedRecord, and 70 characters
            // (50 title plus 20 code). For example, with a 100-byte PackedRecord and 1740 bytes
            // left, the count may be at most 1740 / 174 = 10.
            if (num < 0 || num > (fileStream.Length - fileStream.Position) / (long)(4 + Marshal.SizeOf(typeof(PackedRecord)) + 70))
            {
                fileStream.Close();
                return;
            }
            // Grows the array to at least count + 2 slots, because records start at slot 2. It
            // never shrinks an existing array.
            Array.Resize<PackedRecord>(ref this.Series, Math.Max(this.Series.Length, num + 2));
            for (int i = 0; i < num; i++)
            {
                fileStream.Read(array, 0, 4);
                int num2 = BitConverter.ToInt32(array, 0);
                // An index outside the array stops loading. Records read before that point stay in
                // place.
                if (num2 < 0 || num2 >= this.Series.Length)
                {
                    break;
                }
                fileStream.Read(array, 0, Marshal.SizeOf(typeof(PackedRecord)));
                // The record's raw bytes become the struct first. Title and Code are then replaced
                // with the 50 and 20 ASCII characters that follow it.
                this.Series[num2] = ErrorLogger.RawMemoryToStructure<PackedRecord>(array);
                fileStream.Read(array, 0, 50);
                this.Series[num2].Title = Encoding.ASCII.GetChars(array, 0, 50);
                fileStream.Read(array, 0, 20);
                this.Series[num2].Code = Encoding.ASCII.GetChars(array, 0, 20);
            }
            fileStream.Close();
        }
        /// <summary>
        /// Lets the user pick a saved chart file and loads it only if the file's embedded hardware
        /// ID is empty, matches this machine, or matches one of the IDs in armForm's records. After
        /// a load it rebuilds axis visibility from the loaded series, recomputes studies and syncs
        /// the period selector.
        /// </summary>
        internal void OpenSavedChart()
        {
            bool flag = false;
            this.openFileDialog.DefaultExt = EmbeddedStringTable.ReadString(2112);
            byte[] array = new byte[4];
            if (this.lastDirectory == null || this.lastDirectory == "")
            {
                this.lastDirectory = BroadCastConverterObj.PluginDirectory;
            }
            this.openFileDialog.InitialDirectory = this.lastDirectory;
            this.openFileDialog.FileName = EmbeddedStringTable.ReadString(2119);
            this.openFileDialog.Title = EmbeddedStringTable.ReadString(1659);
            this.openFileDialog.Filter = EmbeddedStringTable.ReadString(2132);
            this.openFileDialog.FilterIndex = 1;
            // The dialog's starting folder is stored back as lastDirectory. The folder the user
            // finally browses to is not kept.
            this.lastDirectory = this.openFileDialog.InitialDirectory;
            if (this.openFileDialog.ShowDialog(this) == DialogResult.Cancel)
            {
                return;
            }
            this.activeElementName = this.openFileDialog.FileName;
            if (!File.Exists(this.activeElementName))
            {
                return;
            }
            FileStream fileStream = new FileStream(this.activeElementName, FileMode.Open, FileAccess.Read);
            if (fileStream.Length <= (long)0)
            {
                fileStream.Close();
                return;
            }
            // Series from slot 2 onward are cleared before the header is checked. Any later early
            // return therefore leaves those slots empty.
            Array.Clear(this.Series, 2, this.Series.Length - 2);
            fileStream.Read(array, 0, 4);
            int num = BitConverter.ToInt32(array, 0);
            // The first 4 bytes give the length of the compressed hardware-ID block. A negative
            // length, or one larger than the rest of the file, aborts the load.
            if (num < 0 || num > fileStream.Length - fileStream.Position)
            {
                fileStream.Close();
                return;
            }
            byte[] array2 = new byte[num];
            fileStream.Read(array2, 0, num);
            byte[] bytes = this.broadCastConverter.DecompressPayload(array2);
            string @string = Encoding.ASCII.GetString(bytes);
            if (@string == "")
            {
                flag = true;
            }
            else
            {
                // When the ID differs from this machine's, the trimmed file ID is compared with
                // each stored record. Each record's HardwareId char array is cut to its
                // HardwareIdLength. The first match accepts the file; with no records at all, the
                // load is abandoned.
                if (@string != this.broadCastConverter.GetHardWareIDProperty.ToString().Trim())
                {
                    if (this.armForm.records == null)
                    {
                        fileStream.Close();
                        return;
                    }
                    for (int i = 0; i < this.armForm.records.Length; i++)
                    {
                        string text2 = new string(this.armForm.records[i].HardwareId).Substring(0, (int)this.armForm.records[i].HardwareIdLength);
                        if (text2 != @string.Trim())
                        {
                            flag = false;
                        }
                        else
                        {
                            flag = true;
                            break;
                        }
                    }
                }
                else
                {
                    flag = true;
                }
            }
            if (!flag)
            {
                fileStream.Close();
                return;
            }
            // From here the body is read exactly as in LoadSettings, with the same record-count
            // bound.
            byte[] array4 = new byte[Marshal.SizeOf(typeof(PackedRecord))];
            fileStream.Read(array4, 0, 1);
            fileStream.Read(array4, 0, 4);
            fileStream.Read(array4, 0, 4);
            this.IDayBarSize = BitConverter.ToInt32(array4, 0);
            fileStream.Read(array4, 0, 1);
            this.FChartPeriod = (char)array4[0];
            fileStream.Read(array4, 0, 4);
            int num6 = BitConverter.ToInt32(array4, 0);
            if (num6 < 0 || num6 > (fileStream.Length - fileStream.Position) / (long)(4 + Marshal.SizeOf(typeof(PackedRecord)) + 70))
            {
                fileStream.Close();
                return;
            }
            // Unlike LoadSettings, the array is set to exactly 150 slots. Saved indices of 150 or
            // more stop the loop.
            Array.Resize<PackedRecord>(ref this.Series, 150);
            for (int i = 0; i < num6; i++)
            {
                fileStream.Read(array4, 0, 4);
                int num4 = BitConverter.ToInt32(array4, 0);
                if (num4 < 0 || num4 >= this.Series.Length)
                {
                    break;
                }
                fileStream.Read(array4, 0, Marshal.SizeOf(typeof(PackedRecord)));
                this.Series[num4] = ErrorLogger.RawMemoryToStructure<PackedRecord>(array4);
                fileStream.Read(array4, 0, 50);
                this.Series[num4].Title = Encoding.ASCII.GetChars(array4, 0, 50);
                fileStream.Read(array4, 0, 20);
                this.Series[num4].Code = Encoding.ASCII.GetChars(array4, 0, 20);
            }
            fileStream.Close();
            // Axes from index 2 onward are reset to hidden and empty before they are recounted.
            for (int i = 2; i < this.axes.Length; i++)
            {
                this.axes[i].IsVisible = false;
                this.axes[i].Depth = 0;
            }
            for (int i = 0; i < this.Series.Length; i++)
            {
                // A series counts toward its axis (Byte8) only when Flag14 is set and Int104 is
                // not 1. Depth ends up as the number of such series on that axis; for example, two
                // qualifying series on axis 3 give axis 3 a depth of 2.
                if (this.Series[i].Flag14 && this.Series[i].Int104 != 1 && (int)this.Series[i].Byte8 < this.axes.Length)
                {
                    this.axes[(int)this.Series[i].Byte8].IsVisible = true;
                    this.axes[(int)this.Series[i].Byte8].Depth++;
                }
            }
            this.RecomputeStudies();
            // For period '7' the selector gets IDayBarSize / 60 as text, so 300 selects "5". Other
            // periods pass the period letter itself.
            if (this.FChartPeriod == '7')
            {
                this.chartSettingsForm.SelectPeriod(Convert.ToString(this.IDayBarSize / 60));
                return;
            }
            this.chartSettingsForm.SelectPeriod(this.FChartPeriod.ToString());
        }
        /// <summary>
        /// Writes the current series layout and window geometry to the fixed layout file in the
        /// plugin directory. When no series from slot 2 upward has Flag14 set, it deletes that file
        /// instead, so LoadSettings later finds nothing to restore.
        /// </summary>
        internal void SaveLayout()
        {
            int num = 0;
            for (int i = 2; i < this.Series.Length; i++)
            {
                if (this.Series[i].Flag14)
                {
                    num++;
                }
            }
            string text = EmbeddedStringTable.ReadString(2085);
            if (num <= 0)
            {
                if (File.Exists(BroadCastConverterObj.PluginDirectory + text))
                {
                    File.Delete(BroadCastConverterObj.PluginDirectory + text);
                }
                return;
            }
            FileStream fileStream = new FileStream(BroadCastConverterObj.PluginDirectory + text, FileMode.Create, FileAccess.Write);
            // The writes below follow the order LoadSettings reads. The geometry written after the
            // records is not read there.
            fileStream.WriteByte((byte)this.FExch);
            byte[] bytes = BitConverter.GetBytes(this.FCode);
            fileStream.Write(bytes, 0, bytes.Length);
            byte[] bytes2 = BitConverter.GetBytes(this.IDayBarSize);
            fileStream.Write(bytes2, 0, bytes2.Length);
            fileStream.WriteByte((byte)this.FChartPeriod);
            byte[] bytes3 = BitConverter.GetBytes(num);
            fileStream.Write(bytes3, 0, bytes3.Length);
            for (int i = 2; i < this.Series.Length; i++)
            {
                if (this.Series[i].Flag14)
                {
                    // Each record is prefixed with its slot index, so the loader puts it back into
                    // the same slot rather than renumbering.
                    byte[] bytes4 = BitConverter.GetBytes(i);
                    fileStream.Write(bytes4, 0, bytes4.Length);
                    byte[] bytes5 = ErrorLogger.ToBytes(this.Series[i]);
                    fileStream.Write(bytes5, 0, bytes5.Length);
                    byte[] bytes6 = Encoding.ASCII.GetBytes(this.Series[i].Title);
                    fileStream.Write(bytes6, 0, bytes6.Length);
                    byte[] bytes7 = Encoding.ASCII.GetBytes(this.Series[i].Code);
                    fileStream.Write(bytes7, 0, bytes7.Length);
                }
            }
            // The trailer holds compactMode, then Height, Width, Left and Top, in that order.
            byte[] bytes8 = BitConverter.GetBytes(this.compactMode);
            fileStream.Write(bytes8, 0, bytes8.Length);
            bytes8 = BitConverter.GetBytes(base.Height);
            fileStream.Write(bytes8, 0, bytes8.Length);
            bytes8 = BitConverter.GetBytes(base.Width);
            fileStream.Write(bytes8, 0, bytes8.Length);
            bytes8 = BitConverter.GetBytes(base.Left);
            fileStream.Write(bytes8, 0, bytes8.Length);
            bytes8 = BitConverter.GetBytes(base.Top);
            fileStream.Write(bytes8, 0, bytes8.Length);
            fileStream.Close();
        }
        /// <summary>
        /// Asks for a file name and writes a chart file in the format OpenSavedChart reads. The
        /// file starts with this machine's hardware ID, bz2-compressed and prefixed by its 4-byte
        /// length.
        /// </summary>
        internal void SaveChartFile()
        {
            this.saveFileDialog1.DefaultExt = EmbeddedStringTable.ReadString(2112);
            if (this.lastDirectory == null || this.lastDirectory == "")
            {
                this.lastDirectory = BroadCastConverterObj.PluginDirectory;
            }
            this.saveFileDialog1.InitialDirectory = this.lastDirectory;
            this.saveFileDialog1.Title = EmbeddedStringTable.ReadString(1638);
            this.saveFileDialog1.FileName = EmbeddedStringTable.ReadString(2119);
            this.saveFileDialog1.Filter = EmbeddedStringTable.ReadString(2132);
            this.saveFileDialog1.FilterIndex = 1;
            this.lastDirectory = this.saveFileDialog1.InitialDirectory;
            if (this.saveFileDialog1.ShowDialog(this) == DialogResult.Cancel)
            {
                return;
            }
            int num = 0;
            for (int i = 2; i < this.Series.Length; i++)
            {
                // A slot is saved when Flag14 is set or Int104 is nonzero. This is a wider rule
                // than SaveLayout, which requires Flag14.
                if (this.Series[i].Flag14 || this.Series[i].Int104 != 0)
                {
                    num++;
                }
            }
            string fileName = this.saveFileDialog1.FileName;
            // Takes the file name after the last backslash and splits it on '_' and '.', so a name
            // such as "X_Y.ext" gives the tokens "X", "Y" and "ext".
            string[] array = fileName.Split(new char[]
            {
                '\\'
            });
            string text = array[array.Length - 1];
            array = text.Split(new char[]
            {
                '_',
                '.'
            });
            // When not live, a name whose first token matches one of three table strings (ignoring
            // case) must have FName as its second token. Otherwise a warning is shown and nothing
            // is written.
            if (!this.broadCastConverter.IsLive && (string.Compare(array[0], EmbeddedStringTable.ReadString(2183), true) == 0 || string.Compare(array[0], EmbeddedStringTable.ReadString(2194), true) == 0 || string.Compare(array[0], EmbeddedStringTable.ReadString(2203), true) == 0) && array[1] != this.FName)
            {
                DialogResult dialogResult = MessageBox.Show(EmbeddedStringTable.ReadString(2214), EmbeddedStringTable.ReadString(2293), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            // With nothing to save, the method returns without writing a file.
            if (num <= 0)
            {
                if (File.Exists(BroadCastConverterObj.PluginDirectory + fileName))
                {
                    File.Delete(BroadCastConverterObj.PluginDirectory + fileName);
                }
                return;
            }
            FileStream fileStream = new FileStream(fileName, FileMode.OpenOrCreate, FileAccess.ReadWrite);
            // The compressed block's length is written first so the reader knows how many bytes to
            // pass to DecompressPayload.
            byte[] array2 = this.broadCastConverter.CompressBz2(Encoding.ASCII.GetBytes(this.broadCastConverter.GetHardWareIDProperty.ToString()), this.broadCastConverter.GetHardWareIDProperty.Length);
            fileStream.Write(BitConverter.GetBytes(array2.Length), 0, 4);
            fileStream.Write(array2, 0, array2.Length);
            // From here the body matches SaveLayout's, apart from the wider selection of series.
            fileStream.WriteByte((byte)this.FExch);
            byte[] bytes = BitConverter.GetBytes(this.FCode);
            fileStream.Write(bytes, 0, bytes.Length);
            byte[] bytes2 = BitConverter.GetBytes(this.IDayBarSize);
            fileStream.Write(bytes2, 0, bytes2.Length);
            fileStream.WriteByte((byte)this.FChartPeriod);
            byte[] bytes3 = BitConverter.GetBytes(num);
            fileStream.Write(bytes3, 0, bytes3.Length);
            for (int i = 2; i < this.Series.Length; i++)
            {
                if (this.Series[i].Flag14 || this.Series[i].Int104 != 0)
                {
                    byte[] bytes4 = BitConverter.GetBytes(i);
                    fileStream.Write(bytes4, 0, bytes4.Length);
                    byte[] bytes5 = ErrorLogger.ToBytes(this.Series[i]);
                    fileStream.Write(bytes5, 0, bytes5.Length);
                    byte[] bytes6 = Encoding.ASCII.GetBytes(this.Series[i].Title);
                    fileStream.Write(bytes6, 0, bytes6.Length);
                    byte[] bytes7 = Encoding.ASCII.GetBytes(this.Series[i].Code);
                    fileStream.Write(bytes7, 0, bytes7.Length);
                }
            }
            byte[] bytes8 = BitConverter.GetBytes(this.compactMode);
            fileStream.Write(bytes8, 0, bytes8.Length);
            bytes8 = BitConverter.GetBytes(base.Height);
            fileStream.Write(bytes8, 0, bytes8.Length);
            bytes8 = BitConverter.GetBytes(base.Width);
            fileStream.Write(bytes8, 0, bytes8.Length);
            bytes8 = BitConverter.GetBytes(base.Left);
            fileStream.Write(bytes8, 0, bytes8.Length);
            bytes8 = BitConverter.GetBytes(base.Top);
            fileStream.Write(bytes8, 0, bytes8.Length);
            fileStream.Close();
        }
        /// <summary>
        /// Lists every study series (Flag10 and Flag14, from slot 2) as its slot index, a separator
        /// and its description, then shows the cursor-tracker dialog. If the list is empty, no
        /// dialog is shown.
        /// </summary>
        private void ShowStudyList()
        {
            for (int i = 2; i < this.Series.Length; i++)
            {
                if (this.Series[i].Flag10)
                {
                    if (this.Series[i].Flag14)
                    {
                        string text = i + EmbeddedStringTable.ReadString(2308) + this.MakeStudyDesc(i);
                        if (text != null)
                        {
                            this.chartCursorTracker.ItemList.Items.Add(text);
                        }
                    }
                }
            }
            if (this.chartCursorTracker.ItemList.Items.Count <= 0)
            {
                return;
            }
            this.chartCursorTracker.ShowDialog(this);
            // When the dialog's active control carries the table string checked here, the method
            // returns before the list is cleared.
            if (this.chartCursorTracker.ActiveControl.Text == EmbeddedStringTable.ReadString(2311))
            {
                return;
            }
            int num = Convert.ToInt32(this.chartCursorTracker.SelectedName);
            this.chartCursorTracker.PendingUncheckIndex = -1;
            // Clearing the items keeps the next call from adding duplicate entries.
            this.chartCursorTracker.ItemList.Items.Clear();
        }
        /// <summary>
        /// Finds the first study series of type 32002 (Flag10 and Flag14, from slot 2) and shows
        /// its values in a grid on chartForm. If there is none, it shows a message instead. Any
        /// exception is logged rather than passed on.
        /// </summary>
        private void OpenStudyChart()
        {
            try
            {
                int num2 = -1;
                for (int i = 2; i < this.Series.Length; i++)
                {
                    if (this.Series[i].Flag10)
                    {
                        if (this.Series[i].Flag14)
                        {
                            if (this.Series[i].StudyType == 32002)
                            {
                                num2 = i;
                                break;
                            }
                        }
                    }
                }
                if (num2 == -1)
                {
                    DialogResult dialogResult = MessageBox.Show(EmbeddedStringTable.ReadString(2324), EmbeddedStringTable.ReadString(2443), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                int num4 = Math.Abs(this.FNextRHSBarTick - this.Series[num2].Variant243H.Count + 1);
                if (num4 < 0)
                {
                    return;
                }
                if (this.barSeries != null)
                {
                    // The grid is filled only when bar data exists. Periods 'I' and '7' use the
                    // intraday fill and any other period uses the daily fill.
                    this.PrepareGrid(num2);
                    if (this.FChartPeriod == 'I' || this.FChartPeriod == '7')
                    {
                        this.FillIntradayGrid(num2);
                    }
                    else
                    {
                        this.FillGrid(num2);
                    }
                }
                // A form that is already visible is brought to the front, so repeated calls reuse
                // one window instead of showing it again.
                if (this.chartForm.Visible)
                {
                    this.chartForm.BringToFront();
                }
                else
                {
                    this.chartForm.Show();
                }
            }
            catch (Exception ex)
            {
                ErrorLogger.LogError(ex);
            }
        }
    }
}
