/*
 * Pushes broadcast price ticks into the three order grids, colours the form's controls, and hooks
 * scroll handlers onto the top grid. ProcessBroadcastRecord filters each record by its type code,
 * by the watched scrip set orderIds and by a TradeSymbols lookup. It then writes the last traded
 * price and percentages derived from it into every matching row of dgv_Positional, dgvSecondary
 * and dgvArchive, which share one column layout. ApplyTheme and WireScrollHandlers work only on
 * controls built by InitializeComponent, so called before it they would only throw and log. All
 * three methods catch and log their own exceptions.
 */
using StringLookup = ColorPickerUi;
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

namespace CalmeTra
{
    public partial class LanmeNixSignalTracker : Form
    {
        #region Member Function For LanmeNix

        /// <summary>
        /// Applies one tick to the three order grids, using the same columns in each. Column 0
        /// holds the side text, 2 the value read as stopvalue, 4 the last price, 5 the best price
        /// so far and 6 the gain at that best. Column 7 holds the spread percent, 8 and 9 hold
        /// values scaled by column 13, 10 the trading symbol, 14 the exchange character and 15 the
        /// scrip code. Every matching row in every grid is updated, not just the first.
        /// </summary>
        internal void ProcessBroadcastRecord(IBcastCompleteRec BCastCompledRec)
        {
            // Any exception ends the whole update and is logged, leaving later rows and grids at
            // their old values for this tick. Causes include a null cell in column 0 or 10, a
            // non-numeric cell, or DsNo outside TradeSymbols.
            try
            {
                // Only records whose ZJunk3 holds the character code of 'A' or 'H' go on. The
                // conditional yields true for 'A' and otherwise tests for 'H', so any other code
                // returns at once.
                if (((BCastCompledRec.ZJunk3 != (int)'A') ? (BCastCompledRec.ZJunk3 == (int)'H') : true) == false)
                {
                    return;
                }
                // With no watched scrips nothing can match, so the grid scan is skipped entirely.
                if (orderIds.Count <= 0)
                {
                    return;
                }
                bool TradeScrip = orderIds.Contains(BCastCompledRec.ScripCode);
                if (TradeScrip == false)
                {
                    return;
                }
                //-------------------------------------
                int DsNo = StringLookup.ErrorLogger.GetExchangeIndex(BCastCompledRec.ExchChar, BCastCompledRec.ScripCode);
                // The scrip must also be listed in the TradeSymbols entry for its exchange. A
                // negative index means it is not, and the tick is dropped before any grid is
                // touched.
                int PTIndex = TradeSymbols[DsNo].FindScripIndex(BCastCompledRec.ScripCode);
                if (PTIndex < 0)
                {
                    return;
                }
                // This one price is written to every matching row of all three grids.
                float LTP = BCastCompledRec.LTP;
                char BuySell = ' ';
                int i;

                //-----Positional
                for (i = 0; i <= dgv_Positional.Rows.Count - 1; i++)
                {
                    // A row matches only when both its scrip code (column 15) and its exchange
                    // character (column 14) equal the record's. Convert turns a null cell into 0
                    // or '\0' rather than throwing.
                    if (!((BCastCompledRec.ScripCode == Convert.ToInt32(dgv_Positional[15, i].Value) && Convert.ToChar(dgv_Positional[14, i].Value) == BCastCompledRec.ExchChar) == true)) continue;
                    else
                    {
                        string strtradingsym = dgv_Positional[10, i].Value.ToString().Trim();
                        // A matched row is updated when its symbol is in activeStatuses, or when
                        // column 4 is still 0. Example: for an inactive symbol with column 4 = 0,
                        // the first tick writes its price into column 4, and later ticks skip the
                        // row while the symbol stays inactive.
                        if ((!activeStatuses.Contains(strtradingsym) && !(Convert.ToSingle(dgv_Positional[4, i].Value) == 0)) == true) continue;

                        float stopvalue = Convert.ToSingle(dgv_Positional[2, i].Value);
                        // The comparison is case-sensitive, so only exact BUY or SELL text picks
                        // the side used by the calculations below.
                        if (((dgv_Positional[0, i].Value.ToString() == "BUY") == true))
                        {
                            BuySell = 'B';
                        }
                        if (((dgv_Positional[0, i].Value.ToString() == "SELL") == true))
                        {
                            BuySell = 'S';
                        }
                        // The spread percent comes from the tick price, the column 2 value and the
                        // side. It is stored in column 7 and, scaled by column 13 through
                        // SafeDivide, in column 8.
                        float PandL = CalculateSpreadPercent(LTP, stopvalue, BuySell);

                        dgv_Positional[4, i].Value = LTP;
                        dgv_Positional[7, i].Value = PandL;
                        dgv_Positional[8, i].Value = SafeDivide(PandL, Convert.ToSingle(dgv_Positional[13, i].Value));
                        // Column 5 tracks the best price seen, which for a BUY is the highest.
                        // Example: with column 5 = 100, a tick at 105 sets it to 105 and
                        // recomputes columns 6 and 9, while a later tick at 103 changes neither.
                        // The single & evaluates both sides, so column 5 is converted for every
                        // row whatever its side.
                        if (LTP > Convert.ToSingle(dgv_Positional[5, i].Value) & BuySell == 'B')
                        {
                            dgv_Positional[5, i].Value = LTP;
                            float cL = CalculateGainPercent(LTP, Convert.ToSingle(dgv_Positional[2, i].Value), BuySell);
                            dgv_Positional[6, i].Value = cL;
                            float caplossrisk = SafeRatio(cL, Convert.ToSingle(dgv_Positional[13, i].Value));
                            dgv_Positional[9, i].Value = caplossrisk;
                        }
                        // For a SELL the best price is the lowest. Example: with column 5 = 100, a
                        // tick at 97 sets it to 97. A positive price never beats a column 5 of 0,
                        // so SELL rows need an opening value there for this branch to run.
                        if (LTP < Convert.ToSingle(dgv_Positional[5, i].Value) & BuySell == 'S')
                        {
                            dgv_Positional[5, i].Value = LTP;
                            float cL = CalculateGainPercent(LTP, Convert.ToSingle(dgv_Positional[2, i].Value), BuySell);
                            dgv_Positional[6, i].Value = cL;
                            float caplossrisk = SafeRatio(cL, Convert.ToSingle(dgv_Positional[13, i].Value));
                            dgv_Positional[9, i].Value = caplossrisk;
                        }

                    }

                }

                // The same per-row update, applied to dgvSecondary with the identical column
                // layout. A change to one of the three loops has to be repeated in the other two.
                for (i = 0; i <= dgvSecondary.Rows.Count - 1; i++)
                {
                    if (!((BCastCompledRec.ScripCode == Convert.ToInt32(dgvSecondary[15, i].Value) && Convert.ToChar(dgvSecondary[14, i].Value) == BCastCompledRec.ExchChar) == true)) continue;
                    else
                    {
                        string strtradingsym = dgvSecondary[10, i].Value.ToString().Trim();
                        if ((!activeStatuses.Contains(strtradingsym) && !(Convert.ToSingle(dgvSecondary[4, i].Value) == 0)) == true) continue;

                        float stopvalue = Convert.ToSingle(dgvSecondary[2, i].Value);
                        if (((dgvSecondary[0, i].Value.ToString() == "BUY") == true))
                        {
                            BuySell = 'B';
                        }
                        if (((dgvSecondary[0, i].Value.ToString() == "SELL") == true))
                        {
                            BuySell = 'S';
                        }
                        float PandL = CalculateSpreadPercent(LTP, stopvalue, BuySell);

                        dgvSecondary[4, i].Value = LTP;
                        dgvSecondary[7, i].Value = PandL;
                        dgvSecondary[8, i].Value = SafeDivide(PandL, Convert.ToSingle(dgvSecondary[13, i].Value));
                        if (LTP > Convert.ToSingle(dgvSecondary[5, i].Value) & BuySell == 'B')
                        {
                            dgvSecondary[5, i].Value = LTP;
                            float cL = CalculateGainPercent(LTP, Convert.ToSingle(dgvSecondary[2, i].Value), BuySell);
                            dgvSecondary[6, i].Value = cL;
                            float caplossrisk = SafeRatio(cL, Convert.ToSingle(dgvSecondary[13, i].Value));
                            dgvSecondary[9, i].Value = caplossrisk;
                        }
                        if (LTP < Convert.ToSingle(dgvSecondary[5, i].Value) & BuySell == 'S')
                        {
                            dgvSecondary[5, i].Value = LTP;
                            float cL = CalculateGainPercent(LTP, Convert.ToSingle(dgvSecondary[2, i].Value), BuySell);
                            dgvSecondary[6, i].Value = cL;
                            float caplossrisk = SafeRatio(cL, Convert.ToSingle(dgvSecondary[13, i].Value));
                            dgvSecondary[9, i].Value = caplossrisk;
                        }

                    }

                }

                // The third copy, for dgvArchive. Because all three loops run, one tick can update
                // rows in all three grids.
                for (i = 0; i <= dgvArchive.Rows.Count - 1; i++)
                {
                    if (!((BCastCompledRec.ScripCode == Convert.ToInt32(dgvArchive[15, i].Value) && Convert.ToChar(dgvArchive[14, i].Value) == BCastCompledRec.ExchChar) == true)) continue;
                    else
                    {
                        string strtradingsym = dgvArchive[10, i].Value.ToString().Trim();
                        if ((!activeStatuses.Contains(strtradingsym) && !(Convert.ToSingle(dgvArchive[4, i].Value) == 0)) == true) continue;

                        float stopvalue = Convert.ToSingle(dgvArchive[2, i].Value);
                        if (((dgvArchive[0, i].Value.ToString() == "BUY") == true))
                        {
                            BuySell = 'B';
                        }
                        if (((dgvArchive[0, i].Value.ToString() == "SELL") == true))
                        {
                            BuySell = 'S';
                        }
                        float PandL = CalculateSpreadPercent(LTP, stopvalue, BuySell);

                        dgvArchive[4, i].Value = LTP;
                        dgvArchive[7, i].Value = PandL;
                        dgvArchive[8, i].Value = SafeDivide(PandL, Convert.ToSingle(dgvArchive[13, i].Value));
                        if (LTP > Convert.ToSingle(dgvArchive[5, i].Value) & BuySell == 'B')
                        {
                            dgvArchive[5, i].Value = LTP;
                            float cL = CalculateGainPercent(LTP, Convert.ToSingle(dgvArchive[2, i].Value), BuySell);
                            dgvArchive[6, i].Value = cL;
                            float caplossrisk = SafeRatio(cL, Convert.ToSingle(dgvArchive[13, i].Value));
                            dgvArchive[9, i].Value = caplossrisk;
                        }
                        if (LTP < Convert.ToSingle(dgvArchive[5, i].Value) & BuySell == 'S')
                        {
                            dgvArchive[5, i].Value = LTP;
                            float cL = CalculateGainPercent(LTP, Convert.ToSingle(dgvArchive[2, i].Value), BuySell);
                            dgvArchive[6, i].Value = cL;
                            float caplossrisk = SafeRatio(cL, Convert.ToSingle(dgvArchive[13, i].Value));
                            dgvArchive[9, i].Value = caplossrisk;
                        }

                    }

                }
            }
            catch (Exception ex)
            {
                // The exception is logged and not rethrown, so the caller gets no error from a
                // failure inside the try.
                StringLookup.ErrorLogger.LogError(ex);

            }
        }
        #endregion
        /// <summary>
        /// Sets colours and fonts from Constants on the header buttons, the four grids and the
        /// Settings-tab inputs. The grids are also made read-only, single-select and fixed in row
        /// height. The method only assigns properties, so calling it again reapplies the same look.
        /// </summary>
        private void ApplyTheme()
        {
            #region MyRegion
            try
            {
                BackColor = Constants.MODULE_BACK_COLOR;

                btnRefresh.BackColor = Constants.MODULE_BACK_2_COLOR;
                btnRefresh.ForeColor = Constants.SELECTED_ITEM_COLOR;
                btnReset.BackColor = Constants.MODULE_BACK_2_COLOR;
                btnReset.ForeColor = Constants.SELECTED_ITEM_COLOR;
                ActionButton.BackColor = Constants.MODULE_BACK_2_COLOR;
                ActionButton.ForeColor = Constants.SELECTED_ITEM_COLOR;
                // A transparent header panel lets the form's module back colour show behind the
                // header buttons.
                headerPanel.BackColor = Color.Transparent;

                autoTradeCheck.BackColor = Constants.MODULE_BACK_2_COLOR;
                autoTradeCheck.ForeColor = Constants.SELECTED_ITEM_COLOR;
                HeaderButton.BackColor = Constants.MODULE_BACK_2_COLOR;
                HeaderButton.ForeColor = Constants.SELECTED_ITEM_COLOR;
                btnSettings.BackColor = Constants.MODULE_BACK_2_COLOR;
                btnSettings.ForeColor = Constants.SELECTED_ITEM_COLOR;

                dgv_Positional.AlternatingRowsDefaultCellStyle.BackColor = Constants.MODULE_BACK_COLOR;
                dgv_Positional.RowsDefaultCellStyle.BackColor = Constants.MODULE_BACK_2_COLOR;
                dgv_Positional.RowsDefaultCellStyle.ForeColor = Constants.MODULE_FORE_COLOR;
                dgv_Positional.Font = Constants.FONT_TYPE;
                dgv_Positional.ColumnHeadersDefaultCellStyle.Font = Constants.FONT_TYPE_HEADER;
                dgv_Positional.ColumnHeadersDefaultCellStyle.BackColor = Constants.MODULE_BACK_2_COLOR;
                dgv_Positional.ColumnHeadersDefaultCellStyle.ForeColor = Constants.MODULE_FORE_COLOR;
                // The three order grids draw selected text in Aqua, while historyGrid uses White.
                dgv_Positional.DefaultCellStyle.SelectionForeColor = Color.Aqua;
                dgv_Positional.DefaultCellStyle.SelectionBackColor = Constants.SELECTED_ITEM_BACKCOLOR;
                dgv_Positional.BackgroundColor = Constants.MODULE_BACK_COLOR;
                // ReadOnly blocks only user edits. ProcessBroadcastRecord still writes cell values
                // in code.
                dgv_Positional.ReadOnly = true;
                dgv_Positional.AllowUserToResizeRows = false;
                dgv_Positional.MultiSelect = false;

                dgvSecondary.AlternatingRowsDefaultCellStyle.BackColor = Constants.MODULE_BACK_COLOR;
                dgvSecondary.RowsDefaultCellStyle.BackColor = Constants.MODULE_BACK_2_COLOR;
                dgvSecondary.RowsDefaultCellStyle.ForeColor = Constants.MODULE_FORE_COLOR;
                dgvSecondary.Font = Constants.FONT_TYPE;
                dgvSecondary.ColumnHeadersDefaultCellStyle.Font = Constants.FONT_TYPE_HEADER;
                dgvSecondary.ColumnHeadersDefaultCellStyle.BackColor = Constants.MODULE_BACK_2_COLOR;
                dgvSecondary.ColumnHeadersDefaultCellStyle.ForeColor = Constants.MODULE_FORE_COLOR;
                dgvSecondary.DefaultCellStyle.SelectionForeColor = Color.Aqua;
                dgvSecondary.DefaultCellStyle.SelectionBackColor = Constants.SELECTED_ITEM_BACKCOLOR;
                dgvSecondary.BackgroundColor = Constants.MODULE_BACK_COLOR;
                dgvSecondary.ReadOnly = true;
                dgvSecondary.AllowUserToResizeRows = false;
                dgvSecondary.MultiSelect = false;

                dgvArchive.AlternatingRowsDefaultCellStyle.BackColor = Constants.MODULE_BACK_COLOR;
                dgvArchive.RowsDefaultCellStyle.BackColor = Constants.MODULE_BACK_2_COLOR;
                dgvArchive.RowsDefaultCellStyle.ForeColor = Constants.MODULE_FORE_COLOR;
                dgvArchive.Font = Constants.FONT_TYPE;
                dgvArchive.ColumnHeadersDefaultCellStyle.Font = Constants.FONT_TYPE_HEADER;
                dgvArchive.ColumnHeadersDefaultCellStyle.BackColor = Constants.MODULE_BACK_2_COLOR;
                dgvArchive.ColumnHeadersDefaultCellStyle.ForeColor = Constants.MODULE_FORE_COLOR;
                dgvArchive.DefaultCellStyle.SelectionForeColor = Color.Aqua;
                dgvArchive.DefaultCellStyle.SelectionBackColor = Constants.SELECTED_ITEM_BACKCOLOR;
                dgvArchive.BackgroundColor = Constants.MODULE_BACK_COLOR;
                dgvArchive.ReadOnly = true;
                dgvArchive.AllowUserToResizeRows = false;
                dgvArchive.MultiSelect = false;

                historyGrid.AlternatingRowsDefaultCellStyle.BackColor = Constants.MODULE_BACK_COLOR;
                historyGrid.RowsDefaultCellStyle.BackColor = Constants.MODULE_BACK_2_COLOR;
                historyGrid.RowsDefaultCellStyle.ForeColor = Constants.MODULE_FORE_COLOR;
                historyGrid.Font = Constants.FONT_TYPE;
                historyGrid.ColumnHeadersDefaultCellStyle.Font = Constants.FONT_TYPE_HEADER;
                historyGrid.ColumnHeadersDefaultCellStyle.BackColor = Constants.MODULE_BACK_2_COLOR;
                historyGrid.ColumnHeadersDefaultCellStyle.ForeColor = Constants.MODULE_FORE_COLOR;
                historyGrid.DefaultCellStyle.SelectionForeColor = Color.White;
                historyGrid.DefaultCellStyle.SelectionBackColor = Constants.SELECTED_ITEM_BACKCOLOR;
                historyGrid.BackgroundColor = Constants.MODULE_BACK_COLOR;
                historyGrid.ReadOnly = true;
                historyGrid.AllowUserToResizeRows = false;
                historyGrid.MultiSelect = false;

                positionalTab.BackColor = Constants.MODULE_BACK_COLOR;
                positionalTab.ForeColor = Constants.SELECTED_ITEM_COLOR;
                chk_Long_Sig.BackColor = Color.Transparent;

                // The group box captions are drawn in white against the dark module background.
                RiskGroup.ForeColor = Color.White;
                QuantityGroup.ForeColor = Color.White;
                chk_Short_Sig.BackColor = Constants.MODULE_BACK_COLOR;
                // This overrides the Transparent value assigned a few lines above, so chk_Long_Sig
                // ends up with the module back colour.
                chk_Long_Sig.BackColor = Constants.MODULE_BACK_COLOR;
                rdQtyonRisk.BackColor = Constants.MODULE_BACK_COLOR;
                rdQtyonInvest.BackColor = Constants.MODULE_BACK_COLOR;
                rd_CurrentMonth.BackColor = Constants.MODULE_BACK_COLOR;
                // The numeric inputs on the Settings tab take the selected-item colour for their
                // text and the second back colour for their fill, like the buttons.
                num_LimitRate.ForeColor = Constants.SELECTED_ITEM_COLOR;
                numStopLoss.ForeColor = Constants.SELECTED_ITEM_COLOR;
                investAmountUpDown.ForeColor = Constants.SELECTED_ITEM_COLOR;
                numStopLoss.BackColor = Constants.MODULE_BACK_2_COLOR;
                investAmountUpDown.BackColor = Constants.MODULE_BACK_2_COLOR;
                numQtyonRisk.ForeColor = Constants.SELECTED_ITEM_COLOR;
                numQtyonInvest.ForeColor = Constants.SELECTED_ITEM_COLOR;
                numCurrentMonth.ForeColor = Constants.SELECTED_ITEM_COLOR;
                num_LimitRate.BackColor = Constants.MODULE_BACK_2_COLOR;
                numQtyonRisk.BackColor = Constants.MODULE_BACK_2_COLOR;
                numQtyonInvest.BackColor = Constants.MODULE_BACK_2_COLOR;
                numCurrentMonth.BackColor = Constants.MODULE_BACK_2_COLOR;
                btnApply.BackColor = Constants.MODULE_BACK_2_COLOR;
                btnApply.ForeColor = Constants.SELECTED_ITEM_COLOR;
                btnCancel.BackColor = Constants.MODULE_BACK_2_COLOR;
                btnCancel.ForeColor = Constants.SELECTED_ITEM_COLOR;
            }
            catch (Exception ex)
            {

                StringLookup.ErrorLogger.LogError(ex);

            }
            #endregion
        }

        #region My Functions For Scrolling
        /// <summary>
        /// Adds four handlers to the Scroll event of dgvMirrorA, which shows only a horizontal
        /// scroll bar. On each scroll they run in the order added. Each call subscribes them again,
        /// so calling this twice makes every handler run twice per scroll.
        /// </summary>
        internal void WireScrollHandlers()
        {
            try
            {
                dgvMirrorA.Scroll += new ScrollEventHandler(SyncPositionalScroll);
                dgvMirrorA.Scroll += new ScrollEventHandler(SyncMirrorGridAScroll);
                dgvMirrorA.Scroll += new ScrollEventHandler(SyncMirrorGridBScroll);
                dgvMirrorA.Scroll += new ScrollEventHandler(SyncMirrorGridCScroll);
            }
            catch (Exception ex)
            {

                // A failure here, such as dgvMirrorA not yet created, is logged. Any handlers
                // added before the failure stay attached.
                StringLookup.ErrorLogger.LogError(ex);

            }
        }
        #endregion


    }
}
