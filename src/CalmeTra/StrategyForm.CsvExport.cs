/*
 * Writes a DataGridView's header and rows to a comma-separated text file. One variant takes
 * visible columns in column-index order; the other follows the on-screen display order and drops
 * columns headed "NoOutput". The export button uses the display-order variant, and only when auto
 * refresh is checked and the report grid has rows. Cell values are joined with commas as their
 * plain ToString text, and null cells are written as empty text.
 */
using StringLookup = ColorPickerUi;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;

using WeifenLuo.WinFormsUI.Docking;
namespace CalmeTra
{
    public partial class StrategyForm : DockContent
    {

        public void SaveCsvFile(DataGridView Dgv, string FileName)
        {
            List<string> outputCsv = new List<string>();

            // Passing false for append overwrites any existing file at this path.
            System.IO.StreamWriter writer = new System.IO.StreamWriter(FileName, false);


            string columnHD = "";
            int count = Dgv.ColumnCount;
            for (int i = 0; i < count; i++)
            {

                // Hidden columns are skipped here and again in the row loop, so each row has the
                // same field count as the header.
                if (Dgv.Columns[i].Visible == false) continue;
                if (columnHD == "")
                    columnHD = Dgv.Columns[i].HeaderText;
                else
                    columnHD += "," + Dgv.Columns[i].HeaderText;



            }
            writer.WriteLine(columnHD);
            foreach (DataGridViewRow row in Dgv.Rows
                )
            {
                string line = "";
                // The flag puts a comma before every visible cell except the first, even when that
                // first cell's value is null and adds no text.
                bool firstCell = true;
                for (int a = 0; a < count; a++)
                {
                    if (Dgv.Columns[a].Visible == false) continue;
                    if (!firstCell)
                        line += ",";
                    firstCell = false;
                    if (row.Cells[a].Value != null)
                        line += row.Cells[a].Value.ToString();



                }
                writer.WriteLine(line);


            }
            writer.Flush();
            writer.Close();

        }
        public void SaveCsvFileASDISPLAY(DataGridView Dgv, string FileName)
        {
            try
            {
                List<string> outputCsv = new List<string>();

                System.IO.StreamWriter writer = new System.IO.StreamWriter(FileName, false);
                
                int numbercol = Dgv.ColumnCount;
                string[] rowcoldisplay = new string[numbercol];

                Tuple<string, int>[] rowcol = new Tuple<string, int>[numbercol];
           

                string columnHD = "";

                for (int i = 0; i < Dgv.ColumnCount; i++)
                {

                    if (Dgv.Columns[i].Visible == false) continue;
                    // Each slot is indexed by DisplayIndex and holds the header plus the real
                    // column index. A column at index 0 shown third lands in rowcol[2] as (header,
                    // 0). Hidden columns leave their slots null.
                    rowcol[Dgv.Columns[i].DisplayIndex] = new Tuple<string, int>(Dgv.Columns[i].HeaderText, i);
                    
                }

                for (int i = 0; i < numbercol; i++)
                {

                    if (rowcol[i] == null || rowcol[i].Item1 == "NoOutput") continue;
                    if (columnHD == "")
                        columnHD= rowcol[i].Item1;
                    else
                        columnHD += "," + rowcol[i].Item1;
                }
                writer.WriteLine(columnHD);
                foreach (DataGridViewRow row in Dgv.Rows
                    )
                {
                    string line = "";
                    bool firstCell = true;

                    for (int a = 0; a < numbercol; a++)
                    {
                        if (rowcol[a] == null || rowcol[a].Item1 == "NoOutput") continue;
                        // The array is reused across rows. Slots for skipped columns are never
                        // assigned and stay null, while null cell values become "" so their commas
                        // are still written.
                        if (row.Cells[rowcol[a].Item2].Value == null) rowcoldisplay[a] = "";
                        else
                        rowcoldisplay[a] = row.Cells[rowcol[a].Item2].Value.ToString();
                        


                    }
                    

                    for (int a = 0; a < numbercol; a++)
                    {


                        // Only null slots, meaning skipped columns, are left out. Empty strings
                        // still add a field.
                        if (rowcoldisplay[a] == null ) continue;
                        if (firstCell)
                            line = rowcoldisplay[a];
                        else
                            line += "," + rowcoldisplay[a];
                        firstCell = false;



                    }
                    writer.WriteLine(line);


                }
                writer.Flush();
                writer.Close();
            }
            catch (Exception ee)
            {
                // Any failure while opening or writing is logged here and not rethrown to the
                // caller.
                StringLookup.ErrorLogger.LogError(ee);
                
            }

        }

        private void ExportButtonClick(object sender, EventArgs e)
        {
            // When auto refresh is unchecked, the click does nothing.
            if (AutoRefreshCheck.Checked)
            {
                if (GridSignalReport.RowCount == 0)
                {
                    DialogResult dr = MessageBox.Show("empty grid no can do");
                    return;
                }
                // The path is built by plain concatenation, so AlertDirectory must end with a
                // separator for the file to land inside that folder.
                SaveCsvFileASDISPLAY(GridSignalReport,BroadCastConverterObj.AlertDirectory +"StratRepo.csv" ); 
            }
        }

        private void OnFormLoad(object sender, EventArgs e)
        {

        }

        private IContainer components = null;
        protected override void Dispose(bool disposing)
        {
            // The container is disposed only on explicit disposal, not when called from a
            // finalizer.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }



        #region Windows Form Designer generated code

        #endregion


    }
}
