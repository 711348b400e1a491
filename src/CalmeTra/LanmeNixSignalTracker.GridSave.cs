/*
 * Exports four data grids of the form to CSV files and manages how the form is hidden and shown.
 * SaveAllGrids builds one file path per grid from the export directory, string table entries and
 * today's date, then hands each grid to SaveCsvFileASDISPLAY. That method writes only visible
 * columns, in their on-screen order. When the form becomes visible, each grid scrolls to its first
 * visible row, and most close requests only hide the form.
 */
using StringLookup = ColorPickerUi;
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace CalmeTra
{
    public partial class LanmeNixSignalTracker : System.Windows.Forms.Form
    {
        /// <summary>
        /// The four exports run one after another, and a failure in one is logged inside
        /// SaveCsvFileASDISPLAY, so the rest still run. Paths are built from DateTime.Today, so a
        /// second call on the same day reuses the same paths.
        /// </summary>
        public void SaveAllGrids()
        {
            SaveCsvFileASDISPLAY(dgv_Positional, BroadCastConverterObj.ExportDirectory + StringLookup.EmbeddedStringTable.ReadString(59941)+DateTime.Today.ToString(StringLookup.EmbeddedStringTable.ReadString(59958))+StringLookup.EmbeddedStringTable.ReadString(32164));
            SaveCsvFileASDISPLAY(dgvSecondary, BroadCastConverterObj.ExportDirectory + StringLookup.EmbeddedStringTable.ReadString(59979)+DateTime.Today.ToString(StringLookup.EmbeddedStringTable.ReadString(59958))+StringLookup.EmbeddedStringTable.ReadString(32164));
            SaveCsvFileASDISPLAY(dgvArchive, BroadCastConverterObj.ExportDirectory + StringLookup.EmbeddedStringTable.ReadString(59998)+DateTime.Today.ToString(StringLookup.EmbeddedStringTable.ReadString(59958))+StringLookup.EmbeddedStringTable.ReadString(32164));
            SaveCsvFileASDISPLAY(historyGrid, BroadCastConverterObj.ExportDirectory + StringLookup.EmbeddedStringTable.ReadString(60019)+DateTime.Today.ToString(StringLookup.EmbeddedStringTable.ReadString(59958))+StringLookup.EmbeddedStringTable.ReadString(32164));
        }
        public void SaveCsvFileASDISPLAY(DataGridView Dgv, string FileName)
        {
            try
            {
                // Append is false, so an existing file at FileName is replaced rather than
                // extended.
                StreamWriter SW = new StreamWriter(FileName, false);
                var ColumnCount = Dgv.ColumnCount;
                string[] SortedData = new string[ColumnCount];
                var SortColumnName = new Tuple<string, int>[ColumnCount];
                string Header = "";
                // Slots are indexed by DisplayIndex, not column index, so reading them in order
                // gives the on-screen left-to-right order. Item2 keeps the real column index for
                // the cell lookup. Example: C at display 0, hidden B at 1, A at 2 gives slots [C,
                // null, A] and header "C,A".
                for (var Index = 0; Index < ColumnCount; Index++)
                    if (Dgv.Columns[Index].Visible) SortColumnName[Dgv.Columns[Index].DisplayIndex] = new Tuple<string, int>(Dgv.Columns[Index].HeaderText, Index);
                for (var Index = 0; Index < ColumnCount; Index++)
                {
                    if (SortColumnName[Index] == null) continue;
                    // The first named column starts the header, so it has no leading comma.
                    if (Header == "") { Header = SortColumnName[Index].Item1; continue; }
                    Header += ',' + SortColumnName[Index].Item1;
                }
                SW.WriteLine(Header);
                // Every entry in Rows is written, including rows whose Visible is false.
                foreach (DataGridViewRow dr in Dgv.Rows)
                {
                    string line = "";
                    float floatBuffer;
                    for (var Index = 0; Index < ColumnCount; Index++)
                    {
                        if (SortColumnName[Index] == null) continue;
                        // A null cell becomes an empty field. A value that parses as a float is
                        // rounded to two decimals without padding, so 3.14159 becomes "3.14" and
                        // 2.5 stays "2.5". Any other value is written with ToString.
                        if (dr.Cells[SortColumnName[Index].Item2].Value == null) SortedData[Index] = "";
                        else if (float.TryParse(dr.Cells[SortColumnName[Index].Item2].Value.ToString(), out floatBuffer)) SortedData[Index] = Math.Round(Convert.ToDouble(dr.Cells[SortColumnName[Index].Item2].Value), 2).ToString();
                        else SortedData[Index] = dr.Cells[SortColumnName[Index].Item2].Value.ToString();
                    }
                    // SortedData is reused for every row. Slots for visible columns are
                    // overwritten each time, and slots for hidden columns stay null and are
                    // skipped.
                    for (var Index = 0; Index < ColumnCount; Index++)
                    {
                        if (SortedData[Index] == null) continue;
                        if (line == string.Empty) line = SortedData[Index];
                        else line += ',' + SortedData[Index];
                    }
                    SW.WriteLine(line);
                }
                SW.Flush();
                SW.Close();
            }
            catch (Exception ex)
            {
                // The exception is logged and not rethrown, so the caller gets no sign that the
                // export failed.
                StringLookup.ErrorLogger.LogError(ex);
            }
        }
        /// <summary>
        /// VisibleChanged also fires when the form is hidden, so scrolling happens only when it is
        /// shown.
        /// </summary>
        private void HandleVisibleChanged(object sender, EventArgs e)
        {
            if (Visible)
            {
                ScrollGridsToFirstVisibleRow();
            }
        }
        /// <summary>
        /// For each grid, the lowest-index row with Visible true becomes the top displayed row. A
        /// grid with no rows, or only hidden rows, keeps its scroll position.
        /// </summary>
        internal void ScrollGridsToFirstVisibleRow()
        {
            try
            {
                if (dgv_Positional.RowCount > 0)
                {
                    for (int k = 0; k < dgv_Positional.RowCount; k++)
                    {
                        if ((dgv_Positional.Rows[k].Visible == false)) continue;
                        else
                          if (dgv_Positional.Rows[k].Visible == true)
                        {
                            dgv_Positional.FirstDisplayedScrollingRowIndex = dgv_Positional.Rows[k].Index;
                            // Break stops at the first visible row so that later visible rows do
                            // not replace it.
                            break;
                        }
                    }
                }

                if (dgvSecondary.RowCount > 0)
                {
                    for (int k = 0; k < dgvSecondary.RowCount; k++)
                    {
                        if ((dgvSecondary.Rows[k].Visible == false)) continue;
                        else
                          if (dgvSecondary.Rows[k].Visible == true)
                        {
                            dgvSecondary.FirstDisplayedScrollingRowIndex = dgvSecondary.Rows[k].Index;
                            break;
                        }
                    }
                }

                if (dgvArchive.RowCount > 0)
                {
                    for (int k = 0; k < dgvArchive.RowCount; k++)
                    {
                        if ((dgvArchive.Rows[k].Visible == false)) continue;
                        else
                          if (dgvArchive.Rows[k].Visible == true)
                        {
                            dgvArchive.FirstDisplayedScrollingRowIndex = dgvArchive.Rows[k].Index;
                            break;
                        }
                    }
                }

                if (historyGrid.RowCount > 0)
                {
                    for (int k = 0; k < historyGrid.RowCount; k++)
                    {
                        if ((historyGrid.Rows[k].Visible == false)) continue;
                        else
                          if (historyGrid.Rows[k].Visible == true)
                        {
                            historyGrid.FirstDisplayedScrollingRowIndex = historyGrid.Rows[k].Index;
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // One try block covers all four grids, so an exception in one grid skips the grids
                // after it.
                StringLookup.ErrorLogger.LogError(ex);

            }
        }
        private void HandleFormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                // For these four reasons the method returns without cancelling, so the close goes
                // ahead. Any other reason, such as the user closing the window, is turned into a
                // hide.
                if (e.CloseReason == CloseReason.FormOwnerClosing || e.CloseReason == CloseReason.ApplicationExitCall ||
                    e.CloseReason == CloseReason.WindowsShutDown || e.CloseReason == CloseReason.TaskManagerClosing) return;
                // Cancelling and hiding keeps the form and its grid data alive, so showing it
                // again goes through HandleVisibleChanged and rescrolls the grids.
                e.Cancel = true;
                Hide();
                if (Owner != null)
                {
                    // Focus returns to the owning form when there is one.
                    Owner.Select();
                    
                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Disposes the components container when disposing is true, then lets the base Form
        /// release its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if ((disposing) && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
