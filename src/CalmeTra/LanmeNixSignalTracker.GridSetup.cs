/*
 * Builds the column layout of five data grids on this form, and opens a chart when a Provider cell
 * is clicked in three of them. dttblini creates sixteen columns for dgv_Positional and clones them
 * into dgvSecondary, dgvArchive and dgvMirrorA. It then builds a separate seventeen-column set,
 * with an extra Level column, for historyGrid. The formatting code and the click handlers address
 * columns by position, so they depend on the order in which those columns are added. Each click
 * handler reads the Provider, Pips and Type cells of the clicked row and passes them to
 * broadCastConverter with its own timeframe label. Failures are passed to
 * StringLookup.ErrorLogger.LogError instead of propagating.
 */
using StringLookup = ColorPickerUi;
#region

using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;

#endregion

namespace CalmeTra
{
    public partial class LanmeNixSignalTracker : Form
    {
        /// <summary>
        /// Each call appends columns with AddRange and Add. A second call would double every grid's
        /// columns while the index-based formatting below still reaches only the first set. The
        /// whole body shares one try block, so an exception midway leaves each grid with whatever
        /// columns were added up to that point.
        /// </summary>
        public void dttblini()
        {
            try
            {
                // The order in the AddRange below fixes the indices used later: Logo 0, Provider
                // 1, Symbol 2, Buy 3, Sell 4, SL 5, TP1 6, TP2 7, TP3 8, TP4 9, Reason 10, Analyst
                // 11, Analysis 12, Expiry 13, Pips 14, Type 15.
                var Logo = new DataGridViewButtonColumn();
                Logo.HeaderText = ("Logo");
                Logo.Width = 85;

                var Provider = new DataGridViewTextBoxColumn();
                Provider.HeaderText = ("Provider");
                Provider.Width = 110;

                var Symbol = new DataGridViewTextBoxColumn();
                Symbol.HeaderText = ("Symbol");
                Symbol.Width = 85;
                // The "c" format string applies the currency format only when a cell value is
                // numeric; string values are displayed as they are.
                Symbol.DefaultCellStyle.Format = "c";

                var Buy = new DataGridViewTextBoxColumn();
                Buy.HeaderText = ("Buy");
                Buy.Width = 75;
                Buy.DefaultCellStyle.Format = "c";

                var Sell = new DataGridViewTextBoxColumn();
                Sell.HeaderText = ("Sell");
                Sell.Width = 65;
                Sell.DefaultCellStyle.Format = "c";

                var SL = new DataGridViewTextBoxColumn();
                SL.HeaderText = ("SL");
                SL.Width = 85;
                SL.DefaultCellStyle.Format = "c";
                // SL, TP1, TP3 and TP4 start hidden, so TP2 is the only target column shown in
                // this grid.
                SL.Visible = false;

                var TP1 = new DataGridViewTextBoxColumn();
                TP1.HeaderText = ("TP1");
                TP1.Width = 95;
                TP1.DefaultCellStyle.Format = "c";
                TP1.Visible = false;

                var TP2 = new DataGridViewTextBoxColumn();
                TP2.HeaderText = ("TP2");
                TP2.Width = 65;
                TP2.DefaultCellStyle.Format = "c";

                var TP3 = new DataGridViewTextBoxColumn();
                TP3.HeaderText = ("TP3");
                TP3.Width = 90;
                TP3.DefaultCellStyle.Format = "c";
                TP3.Visible = false;

                var TP4 = new DataGridViewTextBoxColumn();
                TP4.HeaderText = ("TP4");
                TP4.Width = 75;
                TP4.DefaultCellStyle.Format = "c";
                TP4.Visible = false;

                var Reason = new DataGridViewTextBoxColumn();
                Reason.HeaderText = ("Reason");
                Reason.Width = 117;

                var Analyst = new DataGridViewTextBoxColumn();
                Analyst.HeaderText = ("Analyst");
                Analyst.Width = 150;

                var Analysis = new DataGridViewTextBoxColumn();
                Analysis.HeaderText = ("Analysis");
                Analysis.Width = 150;

                var Expiry = new DataGridViewTextBoxColumn();
                Expiry.HeaderText = ("Expiry");
                Expiry.Width = 85;
                Expiry.DefaultCellStyle.Format = "c";

                // Pips ends up at index 14, which the click handlers parse as a single side
                // character.
                var Pips = new DataGridViewTextBoxColumn();
                Pips.HeaderText = ("Pips");
                Pips.Width = 45;

                // Type ends up at index 15. It is hidden in every grid below, yet the click
                // handlers convert its value into the chart level.
                var Type = new DataGridViewTextBoxColumn();
                Type.HeaderText = ("Type");
                Type.Width = 90;


                //****NOW START ADD COLUMNS TO OBJECT GRIDS
                dgv_Positional.Columns.AddRange(Logo, Provider, Symbol, Buy, Sell, SL, TP1, TP2, TP3, TP4, Reason,
                    Analyst, Analysis, Expiry, Pips, Type);
                // Expiry sits at index 13 but is shown as the fifth column, between Buy and Sell.
                // DisplayIndex changes only the on-screen order, so code reading cells by index
                // still uses 13.
                Expiry.DisplayIndex = 4;
                // A column object can belong to only one grid, so the other three grids get clones
                // rather than the same instances. They end up with the same sixteen columns at the
                // same indices.
                foreach (DataGridViewColumn col in dgv_Positional.Columns)
                {   

                    int a = dgvSecondary.Columns.Add((DataGridViewColumn) col.Clone());
                    int aa = dgvArchive.Columns.Add((DataGridViewColumn) col.Clone());
                    int aaa = dgvMirrorA.Columns.Add((DataGridViewColumn) col.Clone());
                }

                // Index 13 is the cloned Expiry column. Its display position is set on each copy
                // so all four grids show the same order.
                dgvSecondary.Columns[13].DisplayIndex = 4;
                dgvArchive.Columns[13].DisplayIndex = 4;
                dgvMirrorA.Columns[13].DisplayIndex = 4;

                //*** ADD Lower Objective COLUMNS
                var cBTN_2 = new DataGridViewTextBoxColumn();
                // historyGrid gets its own set rather than clones. Its Logo column is a plain text
                // box instead of a button, Expiry is hidden, and a Level column is added at index
                // 16. Most widths are read from the matching first-set columns, so changing a
                // width above changes it here too; Reason, Analyst and Analysis repeat their
                // numbers instead.
                cBTN_2.HeaderText = ("Logo");
                cBTN_2.Width = Logo.Width;

                var cProvider_2 = new DataGridViewTextBoxColumn();
                cProvider_2.HeaderText = ("Provider");
                cProvider_2.Width = Provider.Width;


                var cSymbol_2 = new DataGridViewTextBoxColumn();
                cSymbol_2.HeaderText = ("Symbol");
                cSymbol_2.Width = Symbol.Width;
                cSymbol_2.DefaultCellStyle.Format = "c";


                var cBuy_2 = new DataGridViewTextBoxColumn();
                cBuy_2.HeaderText = ("Buy");
                cBuy_2.Width = Buy.Width;
                cBuy_2.DefaultCellStyle.Format = "c";


                var cSell_2 = new DataGridViewTextBoxColumn();
                cSell_2.HeaderText = ("Sell");
                cSell_2.Width = Sell.Width;
                cSell_2.DefaultCellStyle.Format = "c";


                var cSL_2 = new DataGridViewTextBoxColumn();
                cSL_2.HeaderText = ("SL");
                cSL_2.Width = SL.Width;
                cSL_2.DefaultCellStyle.Format = "c";
                cSL_2.Visible = false;


                var cTP1_2 = new DataGridViewTextBoxColumn();
                cTP1_2.HeaderText = ("TP1");
                cTP1_2.Width = TP1.Width;
                cTP1_2.DefaultCellStyle.Format = "c";
                cTP1_2.Visible = false;


                var cTP2_2 = new DataGridViewTextBoxColumn();
                cTP2_2.HeaderText = ("TP2");
                cTP2_2.Width = TP2.Width;
                cTP2_2.DefaultCellStyle.Format = "c";


                var cTP3_2 = new DataGridViewTextBoxColumn();
                cTP3_2.HeaderText = ("TP3");
                cTP3_2.Width = TP3.Width;
                cTP3_2.DefaultCellStyle.Format = "c";
                cTP3_2.Visible = false;


                var cTP4_2 = new DataGridViewTextBoxColumn();
                cTP4_2.HeaderText = ("TP4");
                cTP4_2.Width = TP4.Width;
                cTP4_2.DefaultCellStyle.Format = "c";
                cTP4_2.Visible = false;


                var cReason_2 = new DataGridViewTextBoxColumn();
                cReason_2.HeaderText = ("Reason");
                cReason_2.Width = 117;


                var cAnalyst_2 = new DataGridViewTextBoxColumn();
                cAnalyst_2.HeaderText = ("Analyst");
                cAnalyst_2.Width = 150;

                var cAnalysis_2 = new DataGridViewTextBoxColumn();
                cAnalysis_2.HeaderText = ("Analysis");
                cAnalysis_2.Width = 150;

                var cExpiry_2 = new DataGridViewTextBoxColumn();
                cExpiry_2.HeaderText = ("Expiry");
                cExpiry_2.Width = Expiry.Width;
                cExpiry_2.DefaultCellStyle.Format = "c";
                // Expiry is hidden only in historyGrid, yet its display position is still set
                // after the AddRange.
                cExpiry_2.Visible = false;

                var cPips_2 = new DataGridViewTextBoxColumn();
                cPips_2.HeaderText = ("Pips");
                cPips_2.Width = Pips.Width;

                var cType_2 = new DataGridViewTextBoxColumn();
                cType_2.HeaderText = ("Type");
                cType_2.Width = Type.Width;

                var cLevel_2 = new DataGridViewTextBoxColumn();
                cLevel_2.HeaderText = ("Level");
                // Level borrows the width of Buy. It is the only column here with no counterpart
                // in the other grids.
                cLevel_2.Width = Buy.Width;


                historyGrid.Columns.AddRange(cBTN_2, cProvider_2, cSymbol_2, cBuy_2, cSell_2, cSL_2, cTP1_2,
                    cTP2_2, cTP3_2, cTP4_2, cReason_2, cAnalyst_2, cAnalysis_2, cExpiry_2, cPips_2, cType_2,
                    cLevel_2);
                // historyGrid displays Level, Provider and Logo first. The indices used below for
                // alignment and hiding still follow the AddRange order, where Level is 16.
                cLevel_2.DisplayIndex = 0;
                cProvider_2.DisplayIndex = 1;
                cBTN_2.DisplayIndex = 2;
                cExpiry_2.DisplayIndex = 4;

                //***  FORMAT COLUMNS
                dgv_Positional.Columns[1].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
                // Alignment goes by index: Provider (1), Reason (10) and Pips (14) are
                // left-aligned, while Symbol through TP4 (2 to 9), Expiry (13) and Type (15) are
                // right-aligned. Logo, Analyst and Analysis keep the default. Reordering an
                // AddRange list would move these styles onto other columns without any error.
                dgv_Positional.Columns[2].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                dgv_Positional.Columns[3].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                dgv_Positional.Columns[4].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                dgv_Positional.Columns[5].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                dgv_Positional.Columns[6].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                dgv_Positional.Columns[7].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                dgv_Positional.Columns[8].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                dgv_Positional.Columns[9].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                dgv_Positional.Columns[10].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
                dgv_Positional.Columns[13].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                dgv_Positional.Columns[14].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
                dgv_Positional.Columns[15].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;


                // dgvSecondary shares the indices of dgv_Positional because its columns were
                // cloned in the same order.
                dgvSecondary.Columns[1].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
                dgvSecondary.Columns[2].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                dgvSecondary.Columns[3].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                dgvSecondary.Columns[4].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                dgvSecondary.Columns[5].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                dgvSecondary.Columns[6].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                dgvSecondary.Columns[7].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                dgvSecondary.Columns[8].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                dgvSecondary.Columns[9].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                dgvSecondary.Columns[10].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
                dgvSecondary.Columns[13].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                dgvSecondary.Columns[14].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
                dgvSecondary.Columns[15].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;


                dgvSecondary.Columns[1].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
                dgvArchive.Columns[2].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                dgvArchive.Columns[3].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                dgvArchive.Columns[4].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                dgvArchive.Columns[5].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                dgvArchive.Columns[6].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                dgvArchive.Columns[7].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                dgvArchive.Columns[8].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                dgvArchive.Columns[9].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                dgvSecondary.Columns[10].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
                dgvArchive.Columns[13].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                dgvArchive.Columns[14].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
                dgvArchive.Columns[15].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;


                // historyGrid matches the other grids at indices 0 to 15, so the same positions
                // get the same alignment, while Level at 16 keeps the default.
                historyGrid.Columns[1].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
                historyGrid.Columns[2].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                historyGrid.Columns[3].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                historyGrid.Columns[4].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                historyGrid.Columns[5].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                historyGrid.Columns[6].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                historyGrid.Columns[7].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                historyGrid.Columns[8].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                historyGrid.Columns[9].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                historyGrid.Columns[10].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
                historyGrid.Columns[13].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                historyGrid.Columns[14].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
                historyGrid.Columns[15].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;


                //********   HIDE COLUMNS  **************
                dgv_Positional.Columns[15].Visible = false;
                // Type at index 15 is hidden in all five grids but still holds the value the click
                // handlers read. historyGrid also hides Buy at index 3.
                dgvSecondary.Columns[15].Visible = false;
                dgvArchive.Columns[15].Visible = false;
                dgvMirrorA.Columns[15].Visible = false;
                historyGrid.Columns[15].Visible = false;
                historyGrid.Columns[3].Visible = false;
            }
            catch (Exception ex)
            {
                // A failure during setup is logged and swallowed, so the form carries on with
                // whatever columns were built.
                StringLookup.ErrorLogger.LogError(ex);
            }
        }

        /// <summary>
        /// Acts only on clicks in column 1 (Provider); any other cell returns at once. It then
        /// reads the side, level and symbol from the clicked row of dgv_Positional.
        /// </summary>
        private void OnPositionalCellClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.ColumnIndex != dgv_Positional.Columns[1].Index) return;

            try
            {
                int rowIndex = e.RowIndex;
                char pSide;

                // char.TryParse succeeds only when the Pips text is exactly one character.
                // Otherwise pSide is left as '\0' and the chart call still runs with it. A null
                // cell value makes ToString throw, and a header click (RowIndex -1) makes the
                // indexer throw; both end in the catch.
                bool aa = char.TryParse(dgv_Positional[14, rowIndex].Value.ToString(), out pSide);
                // The hidden Type cell becomes the level. For example, "3" gives 3, a null value
                // gives 0, and text that is not an integer throws into the catch.
                int level = Convert.ToInt32(dgv_Positional[15, rowIndex].Value);
                string pSymbol = dgv_Positional[1, rowIndex].Value.ToString();

                // Both properties are set before ShowChartFor so they are already in place when it
                // runs. This grid sends the "15 Minutes" label.
                broadCastConverter.IsPaused = true;
                broadCastConverter.AccountId = "15 Minutes";
                broadCastConverter.ShowChartFor(pSide, level, pSymbol, '7', -1);
            }
            catch (Exception ex)
            {
                StringLookup.ErrorLogger.LogError(ex);
            }
        }

        /// <summary>
        /// Repeats the steps of OnPositionalCellClick against dgvSecondary, with the same column
        /// indices.
        /// </summary>
        private void OnMirrorBCellClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.ColumnIndex != dgvSecondary.Columns[1].Index) return;

            try
            {
                int rowIndex = e.RowIndex;
                char side;
                // As in the handler above, an unparsable Pips cell leaves side as '\0' and null
                // cells throw into the catch.
                bool aa = char.TryParse(dgvSecondary[14, rowIndex].Value.ToString(), out side);
                int level = Convert.ToInt32(dgvSecondary[15, rowIndex].Value);
                string symbol = dgvSecondary[1, rowIndex].Value.ToString();

                broadCastConverter.IsPaused = true;
                // This grid sends the "30 Minutes" label, which is the only difference from the
                // dgv_Positional handler apart from the grid it reads.
                broadCastConverter.AccountId = "30 Minutes";
                broadCastConverter.ShowChartFor(side, level, symbol, '7', -1);
            }
            catch (Exception ex)
            {
                StringLookup.ErrorLogger.LogError(ex);
            }
        }

        /// <summary>
        /// Repeats the same steps against dgvArchive, whose cloned columns keep the same indices.
        /// </summary>
        private void OnMirrorCCellClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.ColumnIndex != dgvArchive.Columns[1].Index) return;

            try
            {
                int rowIndex = e.RowIndex;
                char side;
                bool aa = char.TryParse(dgvArchive[14, rowIndex].Value.ToString(), out side);
                // The hidden Type cell at index 15 becomes the level here as well, so it must hold
                // an integer or be empty.
                int level = Convert.ToInt32(dgvArchive[15, rowIndex].Value);
                string symbol = dgvArchive[1, rowIndex].Value.ToString();

                broadCastConverter.IsPaused = true;
                // The "01 Hour " label is sent as written, including its trailing space, so any
                // code that compares AccountId must match it exactly.
                broadCastConverter.AccountId = "01 Hour ";
                broadCastConverter.ShowChartFor(side, level, symbol, '7', -1);
            }
            catch (Exception ex)
            {
                StringLookup.ErrorLogger.LogError(ex);
            }
        }
    }
}
