/*
 * Keeps a grid of strategy parameters, each row possibly a range from a start value to an end
 * value by a step. Editing a row recounts its values, and the counts of all enabled rows are
 * multiplied. The product goes to the window title and to a cell of another grid. Closing only
 * hides the form, so its entries stay for the next showing.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace CalmeTra
{
    public partial class StrategyParamSettings : Form
    {
        public StrategyParamSettings()
        {
            this.InitializeComponent();
            // The base title is kept so each edit rebuilds the title from it rather than appending
            // to the last result.
            thisText = this.Text;
            gridcolor();
        }

        public void dataGridView2_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0)
            {
                return;
            }
            // Only column 3 (the enabled checkbox) and columns 6 to 9 (start, end, step, doubling
            // flag) change the result.
            if (e.ColumnIndex != 3 && e.ColumnIndex < 6 || e.ColumnIndex > 9) return;
            int MultiOG = 1;
            if ((bool)ParamGrid[3, e.RowIndex].Value)
            {
                decimal px2 = Convert.ToDecimal(ParamGrid[6, e.RowIndex].Value);
                decimal px2last = Convert.ToDecimal(ParamGrid[7, e.RowIndex].Value);
                decimal pxstp = Convert.ToDecimal(ParamGrid[8, e.RowIndex].Value);
                bool stopMD = Convert.ToBoolean(ParamGrid[9, e.RowIndex].Value);
                int counterRow = 0;

                // Counts values from start to end inclusive, e.g. start 1, end 2, step 0.5 gives
                // 1, 1.5, 2, so 3; with doubling the step is 1, giving 2.
                for (decimal lastpxPivot = px2; lastpxPivot <= px2last; lastpxPivot += stopMD ? pxstp * 2 : pxstp)
                {
                    counterRow++;
                }
                ParamGrid[10, e.RowIndex].Value = counterRow;
            }

            // Rows that are not enabled leave the product alone, so with none enabled it stays 1.
            for (int i = 0; i < ParamGrid.RowCount; i++)
            {
                if ((bool)ParamGrid[3, i].Value)
                {
                    MultiOG *= Convert.ToInt32(ParamGrid[10, i].Value);
                }
            }
            this.Text = thisText + @" = " + MultiOG;

            dgv[3, RowPos].Value = MultiOG;
        }


        public void gridcolor()
        {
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
            ParamGrid.AllowUserToResizeRows = false;
            ParamGrid.MultiSelect = false;
        }

        private void StrategyParamSettings_FormClosing(object sender, FormClosingEventArgs e)
        {
            ParamGrid.ClearSelection();
            // Cancelling the close keeps the form and grid alive.
            e.Cancel = true;
            this.Hide();
        }
    }
}
