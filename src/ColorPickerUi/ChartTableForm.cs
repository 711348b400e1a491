/*
 * Shows the bars held by a chart form in a read-only grid, highest bar index first, and lets the
 * user filter, trim and export those rows. The constructor styles the controls and the grid but
 * fills no rows. PopulateRows or RefreshGrid copy Bars from index FNextRHSBarTick down to 0 into
 * dgData. cmbBar_SelectedIndexChanged rebuilds the grid with only the bars whose Ticks pass the
 * chosen comparison against txtPrice. Each fill loop resets and walks the shared cursor
 * iRowPosition, and deleting rows changes only the grid, never Bars.
 */
using System;
using System.Windows.Forms;

namespace ColorPickerUi
{
    internal partial class ChartTableForm : Form
    {
        //---------------------
        CalmeTra.FrmChartNew objHistory;
        //---------------------

        private ColorPickerForm objCommon;

        /// <summary>
        /// Base date for bars whose Id counts seconds; for example Id = 3600 becomes 01.01.1980
        /// 01:00:00.
        /// </summary>
        private System.DateTime dt_null = new System.DateTime(1980, 1, 1);

        //---------------------
        // property

        private int iColumnPosition;
        /// <summary>
        /// Cursor into objHistory.Bars; each fill loop sets it to FNextRHSBarTick and decrements it
        /// once per pass, so after a full walk it ends at -1.
        /// </summary>
        private int iRowPosition;

        //---------------------
        public ChartTableForm(CalmeTra.FrmChartNew objhistory, ColorPickerForm objcommon)
        {
            // Must run first, because cmbBar, dgData and the menu items used below are created
            // here.
            InitializeComponent();

            objCommon = objcommon;
            objCommon.FillStudyList(cmbBar, 1, -1);

            objHistory = objhistory;

            // The styling in this_property runs before the grid block below, so where both set the
            // same dgData property the later assignment wins. The grid's background ends as
            // MODULE_BACK_COLOR, not the MODULE_BACK_2_COLOR set in this_property.
            this_property();

            //--- datagrid configuration
            dgData.AlternatingRowsDefaultCellStyle.BackColor = CalmeTra.Constants.MODULE_BACK_COLOR;
            dgData.RowsDefaultCellStyle.BackColor = CalmeTra.Constants.MODULE_BACK_2_COLOR;
            dgData.RowsDefaultCellStyle.ForeColor = CalmeTra.Constants.MODULE_FORE_COLOR;
            dgData.Font = CalmeTra.Constants.FONT_TYPE;
            dgData.ColumnHeadersDefaultCellStyle.Font = CalmeTra.Constants.FONT_TYPE_HEADER;
            dgData.ColumnHeadersDefaultCellStyle.BackColor = CalmeTra.Constants.MODULE_BACK_2_COLOR;
            dgData.ColumnHeadersDefaultCellStyle.ForeColor = CalmeTra.Constants.MODULE_FORE_COLOR;
            dgData.DefaultCellStyle.SelectionForeColor = CalmeTra.Constants.SELECTED_ITEM_COLOR;
            dgData.DefaultCellStyle.SelectionBackColor = CalmeTra.Constants.SELECTED_ITEM_BACKCOLOR;
            dgData.BackgroundColor = CalmeTra.Constants.MODULE_BACK_COLOR;
            dgData.ColumnHeadersDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dgData.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            
            // Read-only cells and single selection keep the grid a viewer; rows change only
            // through the fill methods and the delete menu items.
            dgData.ReadOnly = true;
            dgData.AllowUserToResizeRows = false;
            dgData.MultiSelect = false;
        }

        /// <summary>
        /// Fills one grid row per bar, 0..FNextRHSBarTick, in reverse order: with FNextRHSBarTick =
        /// 2 the grid gets 3 rows holding Bars[2], Bars[1] and Bars[0]. When FNextRHSBarTick is -1,
        /// RowCount becomes 0, the loop is skipped and nothing is selected. Unlike RefreshGrid, it
        /// ignores chkAll and the current filter.
        /// </summary>
        public void PopulateRows()
        {
            //---
            this.dgData.RowCount = this.objHistory.FNextRHSBarTick + 1;
            this.iRowPosition = this.objHistory.FNextRHSBarTick;
            for (int i = 0; i <= this.objHistory.FNextRHSBarTick; i++)
            {
                // For periods 'I' and '7', column 0 treats Id as seconds after dt_null and shows
                // the time to the second or to the minute. Any other period treats Id as an OLE
                // Automation date and shows only the day.
                if (this.objHistory.FChartPeriod == 'I')
                {
                    DataGridViewCell dataGridViewCell = this.dgData[0, i];
                    System.DateTime dateTime = this.dt_null.AddSeconds((double)this.objHistory.Bars[this.iRowPosition].Id);
                    dataGridViewCell.Value = dateTime.ToString("dd.MM.yyyy HH:mm:ss");
                }
                else if (this.objHistory.FChartPeriod == '7')
                {
                    DataGridViewCell dataGridViewCell2 = this.dgData[0, i];
                    System.DateTime dateTime = this.dt_null.AddSeconds((double)this.objHistory.Bars[this.iRowPosition].Id);
                    dataGridViewCell2.Value = dateTime.ToString("dd.MM.yyyy HH:mm");
                }
                else
                {
                    DataGridViewCell dataGridViewCell3 = this.dgData[0, i];
                    System.DateTime dateTime = System.DateTime.FromOADate((double)this.objHistory.Bars[this.iRowPosition].Id);
                    dataGridViewCell3.Value = dateTime.ToString("dd.MM.yyyy");
                }
                // "N5" gives five decimals with the group separators of the current culture, so
                // 1234.5 shows as 1,234.50000 under en-US; Ticks in column 5 is stored
                // unformatted.
                this.dgData[1, i].Value = this.objHistory.Bars[this.iRowPosition].Altitude.ToString("N5");
                this.dgData[2, i].Value = this.objHistory.Bars[this.iRowPosition].Longitude.ToString("N5");
                this.dgData[3, i].Value = this.objHistory.Bars[this.iRowPosition].Latitude.ToString("N5");
                this.dgData[4, i].Value = this.objHistory.Bars[this.iRowPosition].Heading.ToString("N5");
                this.dgData[5, i].Value = this.objHistory.Bars[this.iRowPosition].Ticks;
                //------
                this.iRowPosition--;
            }
            //----
            this.dgData.EnableHeadersVisualStyles = false;

            // The guard is needed because Rows[0] would throw on an empty grid.
            if (this.dgData.RowCount > 0) this.dgData.Rows[0].Selected = true;
        }

        /// <summary>
        /// Closes caused by the owner, Application.Exit, Windows shutdown or Task Manager go
        /// through. Any other reason, such as the user's close box, is cancelled and the form is
        /// only hidden, so the same instance and its grid can be shown again.
        /// </summary>
        private void FrmChart_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.FormOwnerClosing || e.CloseReason == CloseReason.ApplicationExitCall ||
                e.CloseReason == CloseReason.WindowsShutDown || e.CloseReason == CloseReason.TaskManagerClosing)
            {
                return;
            }
            this.Hide();
            e.Cancel = true;
            
            // Hands focus back to the owner form, if there is one, once this window is hidden.
            if (this.Owner != null) this.Owner.Select();
        }
        //----
        //----
        // property

        private void this_property()
        {
            this.BackColor = CalmeTra.Constants.MODULE_BACK_COLOR;
            menuStrip1.BackColor = CalmeTra.Constants.MODULE_BACK_COLOR;
            lblBar.ForeColor = CalmeTra.Constants.MODULE_FORE_COLOR;
            lblBar.Font = CalmeTra.Constants.FONT_TYPE;
            cmbBar.FlatStyle = FlatStyle.Flat;
            chkAll.ForeColor= CalmeTra.Constants.MODULE_FORE_COLOR;
            chkAll.Font = CalmeTra.Constants.FONT_TYPE;
            
            this.mnuData.ForeColor = CalmeTra.Constants.MODULE_FORE_COLOR;
          
            this.mnuSaveAs.BackColor = CalmeTra.Constants.MODULE_BACK_COLOR;
            this.mnuSaveMQLFormat.BackColor = CalmeTra.Constants.MODULE_BACK_COLOR;
            this.mnuSaveCSVFormat.BackColor = CalmeTra.Constants.MODULE_BACK_COLOR;
            this.mnuDeleteRow.BackColor = CalmeTra.Constants.MODULE_BACK_COLOR;
            this.mnuDeleteAll.BackColor = CalmeTra.Constants.MODULE_BACK_COLOR;

            this.mnuSaveAs.ForeColor = CalmeTra.Constants.MODULE_FORE_COLOR;
            this.mnuSaveMQLFormat.ForeColor = CalmeTra.Constants.MODULE_FORE_COLOR;
            this.mnuSaveCSVFormat.ForeColor = CalmeTra.Constants.MODULE_FORE_COLOR;
            this.mnuDeleteRow.ForeColor = CalmeTra.Constants.MODULE_FORE_COLOR;
            this.mnuDeleteAll.ForeColor = CalmeTra.Constants.MODULE_FORE_COLOR;
            
            
            this.dgData.ForeColor = CalmeTra.Constants.SELECTED_ITEM_COLOR;
            this.dgData.BackgroundColor = CalmeTra.Constants.MODULE_BACK_2_COLOR;
            this.dgData.Font = CalmeTra.Constants.FONT_TYPE;
            // Header fonts are set per column by index, so dgData must already have at least six
            // columns from InitializeComponent or these lines throw.
            this.dgData.Columns[0].HeaderCell.Style.Font = CalmeTra.Constants.FONT_TYPE_HEADER;
            this.dgData.Columns[1].HeaderCell.Style.Font = CalmeTra.Constants.FONT_TYPE_HEADER;
            this.dgData.Columns[2].HeaderCell.Style.Font = CalmeTra.Constants.FONT_TYPE_HEADER;
            this.dgData.Columns[3].HeaderCell.Style.Font = CalmeTra.Constants.FONT_TYPE_HEADER;
            this.dgData.Columns[4].HeaderCell.Style.Font = CalmeTra.Constants.FONT_TYPE_HEADER;
            this.dgData.Columns[5].HeaderCell.Style.Font = CalmeTra.Constants.FONT_TYPE_HEADER;
        }

        /// <summary>
        /// Stores the clicked row's index in iColumnPosition, the row mnuDeleteRow_Click removes.
        /// Until the first click the field keeps its default 0, so Delete Row then targets the top
        /// row.
        /// </summary>
        private void dgData_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // Highlight the entire row
            this.dgData.Rows[this.dgData.CurrentRow.Index].Selected = true;
            // Store current row index
            this.iColumnPosition = this.dgData.CurrentRow.Index;
        }

        /// <summary>
        /// The save handlers share objHistory.saveFileDialog1, so each sets every dialog property
        /// it relies on before showing it; leaving one out would carry over the last caller's
        /// value. Cancel returns without writing anything.
        /// </summary>
        private void mnuSaveAsTXT_Click(object sender, EventArgs e)
        {
            this.objHistory.saveFileDialog1.DefaultExt = "txt";
            this.objHistory.saveFileDialog1.InitialDirectory = CalmeTra.BroadCastConverterObj.ExportDirectory;
            this.objHistory.saveFileDialog1.Title = "Экспорт данных из загруженных историй";
            this.objHistory.saveFileDialog1.Filter = "Текст (*.txt)|*.txt";
            this.objHistory.saveFileDialog1.FilterIndex = 1;
            if (this.objHistory.saveFileDialog1.ShowDialog(this) == DialogResult.Cancel)
            {
                return;
            }
            ExportGridToFile(this.dgData, this.objHistory.saveFileDialog1.FileName);
        }


        /// <summary>
        /// Writes the grid as tab-separated text: one header line of column HeaderText values, then
        /// one line per row. The file is overwritten, not appended. Cells hold the display strings
        /// set by the fill loops, so numbers are written as N5 formatted them and dates in dd.MM
        /// pattern.
        /// </summary>
        public void ExportGridToFile(DataGridView Dgv, string sFilename)
        {
            System.IO.StreamWriter sw = new System.IO.StreamWriter(sFilename, false);
            //-------
            string stLine = "";
            int pagecount = Dgv.ColumnCount;
            if (pagecount >= 0)
            {
                stLine = Dgv.Columns[0].HeaderText;
            }
            for (int i = 1; i < pagecount; i++)
            {
                stLine = stLine + '\t' + Dgv.Columns[i].HeaderText;
            }
            sw.WriteLine(stLine);
            //------
            foreach (DataGridViewRow Row in Dgv.Rows)
            {
                // Skips the grid's placeholder row for new entries, which has no values.
                if (!Row.IsNewRow)
                {
                    string Line = "";

                    Line = Row.Cells[0].Value.ToString();
                    for (int i = 1; i < pagecount; i++)
                    {
                        // Null or empty cells still add a tab, so every line has ColumnCount - 1
                        // separators and the columns stay aligned. For three columns with an empty
                        // middle cell, the line is a, tab, tab, c.
                        if (Row.Cells[i].Value == null || Row.Cells[i].Value.ToString() == "")
                        {
                            Line = Line + '\t';
                        }
                        else Line = Line + '\t' + Row.Cells[i].Value;
                    }
                    sw.WriteLine(Line);
                }
            }

            sw.Flush();
            // Closing the writer releases the file, so it can be opened as soon as the export
            // returns.
            sw.Close();
        }

        /// <summary>
        /// Same flow as the TXT export, changing only the default extension and filter; the content
        /// written is the same tab-separated text.
        /// </summary>
        private void mnuSaveMQLFormat_Click(object sender, EventArgs e)
        {
            this.objHistory.saveFileDialog1.DefaultExt = "cvs";
            this.objHistory.saveFileDialog1.InitialDirectory = CalmeTra.BroadCastConverterObj.ExportDirectory;
            this.objHistory.saveFileDialog1.Title = "Экспорт данных из загруженных историй";
            this.objHistory.saveFileDialog1.Filter = "Данные (*.cvs)|*.cvs";
            this.objHistory.saveFileDialog1.FilterIndex = 1;
            DialogResult Result = this.objHistory.saveFileDialog1.ShowDialog(this);
            if (Result == DialogResult.Cancel)
            {
                return;
            }
            ExportGridToFile(this.dgData, this.objHistory.saveFileDialog1.FileName);
        }

        /// <summary>
        /// Same dialog setup and export as mnuSaveAsTXT_Click.
        /// </summary>
        private void mnuSaveCSVFormat_Click(object sender, EventArgs e)
        {
            this.objHistory.saveFileDialog1.DefaultExt = "txt";
            this.objHistory.saveFileDialog1.InitialDirectory = CalmeTra.BroadCastConverterObj.ExportDirectory;
            this.objHistory.saveFileDialog1.Title = "Экспорт данных из загруженных историй";
            this.objHistory.saveFileDialog1.Filter = "Текст (*.txt)|*.txt";
            this.objHistory.saveFileDialog1.FilterIndex = 1;
            DialogResult Result = this.objHistory.saveFileDialog1.ShowDialog(this);
            if (Result == DialogResult.Cancel)
            {
                return;
            }
            ExportGridToFile(this.dgData, this.objHistory.saveFileDialog1.FileName);
        }

        /// <summary>
        /// Removes only the grid row and leaves Bars untouched, so the next PopulateRows,
        /// RefreshGrid or filter change brings the row back. The range check covers a stale index,
        /// for example a click on row 9 before the filter shrank the grid to 5 rows.
        /// </summary>
        private void mnuDeleteRow_Click(object sender, EventArgs e)
        {
            if (this.iColumnPosition >= 0 && this.iColumnPosition < this.dgData.Rows.Count)
                this.dgData.Rows.RemoveAt(this.iColumnPosition);
        }

        /// <summary>
        /// Rebuilds the grid from Bars, keeping only bars whose Ticks satisfies the comparison
        /// chosen in cmbBar against txtPrice. Indexes 0 to 5 select &gt;, &gt;=, &lt;, &lt;=, !=
        /// and ==. Any other index, such as -1 when nothing is selected, matches nothing and
        /// empties the grid. The sender and e arguments are not read, which lets RefreshGrid call
        /// it with nulls.
        /// </summary>
        private void cmbBar_SelectedIndexChanged(object sender, EventArgs e)
        {
            int pozBar = this.cmbBar.SelectedIndex;
            long pozPrice;
            // If txtPrice is not a whole number that fits a long, the handler returns and the grid
            // keeps its previous rows.
            if (!long.TryParse(this.txtPrice.Text, out pozPrice)) return;
            // The first pass only counts matches, so RowCount can be set once before any cell is
            // written.
            int numrow = 0;
            this.iRowPosition = this.objHistory.FNextRHSBarTick;
            for (int i = 0; i <= this.objHistory.FNextRHSBarTick; i++)
            {
                if ((pozBar == 0 && this.objHistory.Bars[this.iRowPosition].Ticks > pozPrice)
                    || (pozBar == 1 && this.objHistory.Bars[this.iRowPosition].Ticks >= pozPrice) 
                    || (pozBar == 2 && this.objHistory.Bars[this.iRowPosition].Ticks < pozPrice)
                    || (pozBar == 3 && this.objHistory.Bars[this.iRowPosition].Ticks <= pozPrice)
                    || (pozBar == 4 && this.objHistory.Bars[this.iRowPosition].Ticks != pozPrice) 
                    || (pozBar == 5 && this.objHistory.Bars[this.iRowPosition].Ticks == pozPrice))
                {
                    numrow++;
                }
                this.iRowPosition--;
            }
            this.dgData.RowCount = numrow;

            // The cursor and counter are reset so the second pass walks the same bars in the same
            // order and writes each match to the next free row. Example: Ticks 5, 10 and 15 in
            // Bars[0..2], price 10 and index 1 (>=) give two rows, Bars[2] and then Bars[1].
            this.iRowPosition = this.objHistory.FNextRHSBarTick;
            numrow = 0;
            for (int i = 0; i <= this.objHistory.FNextRHSBarTick; i++)
            {
                // This condition must stay identical to the one in the counting pass. If it
                // accepted more bars, numrow would run past RowCount and the cell indexing would
                // throw.
                if ((pozBar == 0 && this.objHistory.Bars[this.iRowPosition].Ticks > pozPrice)
                    || (pozBar == 1 && this.objHistory.Bars[this.iRowPosition].Ticks >= pozPrice) 
                    || (pozBar == 2 && this.objHistory.Bars[this.iRowPosition].Ticks < pozPrice)
                    || (pozBar == 3 && this.objHistory.Bars[this.iRowPosition].Ticks <= pozPrice)
                    || (pozBar == 4 && this.objHistory.Bars[this.iRowPosition].Ticks != pozPrice) 
                    || (pozBar == 5 && this.objHistory.Bars[this.iRowPosition].Ticks == pozPrice))
                {
                    // Same date formatting by period as in PopulateRows.
                    if (this.objHistory.FChartPeriod == 'I')
                    {
                        DataGridViewCell dataGridViewCell = this.dgData[0, numrow];
                        System.DateTime dateTime = this.dt_null.AddSeconds((double)this.objHistory.Bars[this.iRowPosition].Id);
                        dataGridViewCell.Value = dateTime.ToString("dd.MM.yyyy HH:mm:ss");
                    }
                    else if (this.objHistory.FChartPeriod == '7')
                    {
                        DataGridViewCell dataGridViewCell2 = this.dgData[0, numrow];
                        System.DateTime dateTime = this.dt_null.AddSeconds((double)this.objHistory.Bars[this.iRowPosition].Id);
                        dataGridViewCell2.Value = dateTime.ToString("dd.MM.yyyy HH:mm");
                    }
                    else
                    {
                        DataGridViewCell dataGridViewCell3 = this.dgData[0, numrow];
                        System.DateTime dateTime = System.DateTime.FromOADate((double)this.objHistory.Bars[this.iRowPosition].Id);
                        dataGridViewCell3.Value = dateTime.ToString("dd.MM.yyyy");
                    }
                    this.dgData[1, numrow].Value = this.objHistory.Bars[this.iRowPosition].Altitude.ToString("N5");
                    this.dgData[2, numrow].Value = this.objHistory.Bars[this.iRowPosition].Longitude.ToString("N5");
                    this.dgData[3, numrow].Value = this.objHistory.Bars[this.iRowPosition].Latitude.ToString("N5");
                    this.dgData[4, numrow].Value = this.objHistory.Bars[this.iRowPosition].Heading.ToString("N5");
                    this.dgData[5, numrow].Value = this.objHistory.Bars[this.iRowPosition].Ticks;

                    numrow++;
                }
                this.iRowPosition--;
            }
            //---

            this.dgData.ColumnHeadersDefaultCellStyle.BackColor = System.Drawing.ColorTranslator.FromHtml("#DBE2E5");
            // Turning off header visual styles lets the custom header BackColor set just above
            // show instead of the system theme.
            this.dgData.EnableHeadersVisualStyles = false;

            if (dgData.RowCount > 0) this.dgData.Rows[0].Selected = true;
        }


        /// <summary>
        /// Rebuilds the full grid from Bars as PopulateRows does, then reapplies the current
        /// filter. When chkAll is checked it does nothing, and the grid keeps its rows, including
        /// any the user deleted.
        /// </summary>
        public void RefreshGrid()
        {                
            if (this.chkAll.Checked == true)
            {
                return;
            }
            //---
            this.dgData.RowCount = this.objHistory.FNextRHSBarTick + 1;
            this.iRowPosition = this.objHistory.FNextRHSBarTick;
            for (int i = 0; i <= this.objHistory.FNextRHSBarTick; i++)
            {
                if (this.objHistory.FChartPeriod == 'I')
                {
                    DataGridViewCell dataGridViewCell = this.dgData[0, i];
                    System.DateTime dateTime = this.dt_null.AddSeconds((double)this.objHistory.Bars[this.iRowPosition].Id);
                    dataGridViewCell.Value = dateTime.ToString("dd.MM.yyyy HH:mm:ss");
                }
                else if (this.objHistory.FChartPeriod == '7')
                {
                    DataGridViewCell dataGridViewCell2 = this.dgData[0, i];
                    System.DateTime dateTime = this.dt_null.AddSeconds((double)this.objHistory.Bars[this.iRowPosition].Id);
                    dataGridViewCell2.Value = dateTime.ToString("dd.MM.yyyy HH:mm");
                }
                else
                {
                    DataGridViewCell dataGridViewCell3 = this.dgData[0, i];
                    System.DateTime dateTime = System.DateTime.FromOADate((double)this.objHistory.Bars[this.iRowPosition].Id);
                    dataGridViewCell3.Value = dateTime.ToString("dd.MM.yyyy");
                }
                this.dgData[1, i].Value = this.objHistory.Bars[this.iRowPosition].Altitude.ToString("N5");
                this.dgData[2, i].Value = this.objHistory.Bars[this.iRowPosition].Longitude.ToString("N5");
                this.dgData[3, i].Value = this.objHistory.Bars[this.iRowPosition].Latitude.ToString("N5");
                this.dgData[4, i].Value = this.objHistory.Bars[this.iRowPosition].Heading.ToString("N5");
                this.dgData[5, i].Value = this.objHistory.Bars[this.iRowPosition].Ticks;
                this.iRowPosition--;
            }
            //----
            this.dgData.ColumnHeadersDefaultCellStyle.BackColor = System.Drawing.ColorTranslator.FromHtml("#DBE2E5");
            this.dgData.EnableHeadersVisualStyles = false;

            if(this.dgData.RowCount>0) this.dgData.Rows[0].Selected = true;
            //---

            if (this.cmbBar.Text != "")
            {
                // Non-empty cmbBar text means a comparison is chosen, so the full grid just built
                // is replaced by the filtered one. If txtPrice does not parse as a long, the full
                // list stays.
                cmbBar_SelectedIndexChanged(null, null);
            }
        }

        private void mnuDeleteAll_Click(object sender, EventArgs e)
        {
            // Clears the grid only; Bars keeps the data for the next fill.
            this.dgData.Rows.Clear();
        }

        private void menu_Item_MouseEnter(object sender, EventArgs e)
        {
            // The cast requires this handler to be attached only to ToolStripMenuItem instances;
            // MouseLeave restores the normal colour.
            ToolStripMenuItem x = (ToolStripMenuItem)sender;
            x.ForeColor = CalmeTra.Constants.SELECTED_ITEM_COLOR;
        }

        private void menu_Item_MouseLeave(object sender, EventArgs e)
        {
            ToolStripMenuItem x = (ToolStripMenuItem)sender;
            x.ForeColor = CalmeTra.Constants.MODULE_FORE_COLOR;
        }

        private void txtPrice_Leave(object sender, EventArgs e)
        {
            // Clears the box and shows a message when the text is not a float; empty text fails
            // too. This check is looser than the long parse in the filter, so a value like 1.5
            // stays in the box, yet the filter returns without changing the grid.
            if (!IsNum(this.txtPrice.Text))
            {
                DialogResult dialogResult = MessageBox.Show("Объем может быть только цифровым", "Информация", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                this.txtPrice.Clear();
            }
        }

        private static bool IsNum(string st)
        {
            float pRetVal;

            // float.TryParse uses the current culture, so the accepted decimal separator depends
            // on system settings.
            return float.TryParse(st, out pRetVal);
        }


        /// <summary>
        /// Blocks every typed key except digits and Backspace. Enter is blocked as well, but it
        /// sends Tab, which moves focus on and so runs txtPrice_Leave.
        /// </summary>
        private void txtPrice_KeyPress(object sender, KeyPressEventArgs e)
        {
            try
            {
                if (e.KeyChar != '\b')
                {
                    e.Handled = !char.IsDigit(e.KeyChar);
                }
                // The empty catch discards any exception raised while handling the key.
                if (e.KeyChar == '\r') SendKeys.Send("{TAB}");
            }
            catch (Exception)
            {
            }
            
        }

    }
}
