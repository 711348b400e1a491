/*
 * Keeps two grids in step with the Groups array and with incoming ticks. PopulateSummaryGrid
 * rebuilds SelectionGrid, storing the group index in column 0. UpdateGridWithTick finds the first
 * open report row for a broadcast record and updates its price columns. ProcessSignalRows finds
 * report rows by the group, trade and signal indices held in columns 27 to 29. It writes each
 * match's hit time, label and PnL into that row and appends a log line to a dated CSV file.
 */
using System;
using System.IO;
using ColorPickerUi;

namespace CalmeTra
{
    public partial class StrategyForm : WeifenLuo.WinFormsUI.Docking.DockContent
    {
        void PopulateSummaryGrid()
        {
            // count is the next row to fill; RowCount is reset to 0 so rows are added as they are
            // filled. Example: a group with Status 0 followed by a group with three trades gives
            // rows 0, then 1 to 3, so RowCount ends at 4.
            int count = 0;
            SelectionGrid.RowCount = 0;
            for (int i = 0; i < Groups.Length; i++)
            {
                // A Status 0 group shows only its first trade, so Trades needs at least one
                // element. Column 8 is set to false only in this branch.
                if (Groups[i].Status == 0)
                {
                    SelectionGrid.RowCount += 1;
                    SelectionGrid[0, count].Value = i;
                    SelectionGrid[1, count].Value = GetStatusLabel(Groups[i].Series);
                    SelectionGrid[2, count].Value = Groups[i].Trades[0].Exchange;
                    SelectionGrid[3, count].Value = Groups[i].Trades[0].ProductCode;
                    SelectionGrid[4, count].Value = Groups[i].Trades[0].strategyName;
                    SelectionGrid[7, count].Value = Groups[i].Flags.ToString();
                    SelectionGrid[8, count].Value = false;
                    count++;
                }
                else
                {
                    // RowCount grows by all of this group's trades before the inner loop, so each
                    // indexed row already exists when it is written.
                    SelectionGrid.RowCount += Groups[i].Trades.Length;
                    for (int j = 0; j < Groups[i].Trades.Length; j++)
                    {
                        SelectionGrid[0, count].Value = i;
                        SelectionGrid[1, count].Value = GetStatusLabel(Groups[i].Series);
                        SelectionGrid[2, count].Value = Groups[i].Trades[j].Exchange;
                        SelectionGrid[3, count].Value = Groups[i].Trades[j].ProductCode;
                        SelectionGrid[4, count].Value = Groups[i].Trades[j].strategyName;
                        SelectionGrid[7, count].Value = Groups[i].Flags.ToString();
                        count++;
                    }
                }
            }
            // The total counts rows, which is one per trade for groups whose Status is not 0.
            CountLabel.Text = "Strategy Loaded : " + SelectionGrid.RowCount.ToString();
        }

        private void UpdateGridWithTick(IBcastCompleteRec rec)
        {
            for (int i = 0; i < GridSignalReport.Rows.Count; i++)
            {
                // Column 8 holds a hit time once ProcessSignalRows has written one, so those rows
                // get no more ticks.
                if (GridSignalReport[8, i].Value != null)
                {
                    continue;
                }
                // These casts need columns 0 and 1 to hold a boxed char and a boxed int, or they
                // throw InvalidCastException.
                char exchCh = (char)GridSignalReport[0, i].Value;
                int scripID = (int)GridSignalReport[1, i].Value;
                if (exchCh == rec.ExchChar && scripID == rec.ScripCode)
                {
                    GridSignalReport[22, i].Value = rec.LTP.ToString("0.##");
                    string o = GridSignalReport[4, i].Value.ToString().Trim();
                    float max = Convert.ToSingle(GridSignalReport[23, i].Value);
                    // Column 23 keeps the highest LTP seen for BUY and the lowest for SELL.
                    // Example: BUY, column 23 at 100, LTP 101.5 gives "101.5". The value is stored
                    // as text and read back through Convert.ToSingle.
                    if ((o == "BUY" && rec.LTP > max) || (o == "SELL" && rec.LTP < max))
                    {
                        GridSignalReport[23, i].Value = rec.LTP.ToString("0.##");
                    }
                    // Only the first matching row is updated.
                    break;
                }
            }
        }

        void ProcessSignalRows()
        {
            float roundPnL, hitPnL, pnl;
            char ch = '-';
            if (GridSignalReport.RowCount <= 0)
            {
                RefreshReport();
                return;
            }
            // Every signal scans every report row, so the work grows with signals times rows.
            for (int i = 0; i < Groups.Length; i++)
            {
                for (int j = 0; j < Groups[i].Trades.Length; j++)
                {
                    if (Groups[i].Trades[j].Signals == null)
                        continue;
                    for (int k = 0; k < Groups[i].Trades[j].Signals.Length; k++)
                    {
                        for (int l = 0; l < GridSignalReport.RowCount; l++)
                        {
                            if ((int)GridSignalReport[27, l].Value != i || (int)GridSignalReport[28, l].Value != j ||
                                (int)GridSignalReport[29, l].Value != k)
                                continue;
                            // A label that is "NULL" after trimming calls RefreshReport and skips
                            // the row without logging.
                            if ("NULL" == new string(Groups[i].Trades[j].Signals[k].Label).Trim())
                            {
                                RefreshReport();
                                continue;
                            }
                            // roundPnL and hitPnL are negatives of each other, and Kind picks one.
                            // Example: Rate 105, Scale 100, Ticks 2 gives 10 and -10.
                            roundPnL = (Groups[i].Trades[j].Signals[k].Rate -
                                          Groups[i].Trades[j].Signals[k].Scale)
                                         * Groups[i].Trades[j].Signals[k].Ticks;
                            hitPnL = (Groups[i].Trades[j].Signals[k].Scale -
                                         Groups[i].Trades[j].Signals[k].Rate)
                                        *
                                        Groups[i].Trades[j].Signals[k].Ticks;
                            // Status is used as a character count from the start of Label, so it
                            // must not exceed Label's length.
                            string svar = new string(Groups[i].Trades[j].Signals[k].Label, 0,
                                (int)Groups[i].Trades[j].Signals[k].Status);
                            if (svar.Trim() != "NULL")
                            {
                                // Setting column 8 takes this row out of UpdateGridWithTick's
                                // updates.
                                GridSignalReport[8, l].Value = BaseTime.AddSeconds(Groups[i].Trades[j].Signals[k].Height);
                            }
                            GridSignalReport[10, l].Value = new string(Groups[i].Trades[j].Signals[k].Label, 0,
                                (int)Groups[i].Trades[j].Signals[k].Status);
                            // Kind 0 is treated as the 'B' side with Left as the reference price;
                            // any other Kind is 'S' with Top.
                            if (Groups[i].Trades[j].Signals[k].Kind == 0)
                            {
                                GridSignalReport[11, l].Value = roundPnL;
                                GridSignalReport[12, l].Value = 0;
                                GridSignalReport[13, l].Value = 0;
                                pnl = Groups[i].Trades[j].Signals[k].Left;
                                ch = 'B';
                            }
                            else
                            {
                                GridSignalReport[11, l].Value = hitPnL;
                                GridSignalReport[12, l].Value = 0;
                                GridSignalReport[13, l].Value = 0;
                                pnl = Groups[i].Trades[j].Signals[k].Top;
                                ch = 'S';
                            }
                            // Example: side B, Left 100, LastPrice 102 puts "100" into column 23.
                            if (Groups[i].Trades[j].LastPrice > pnl && ch == 'B')
                            {
                                GridSignalReport[23, l].Value = pnl.ToString("0.##");
                            }
                            if (Groups[i].Trades[j].LastPrice < pnl && ch == 'S')
                            {
                                GridSignalReport[23, l].Value = pnl.ToString("0.##");
                            }
                            // Pipe-separated fields: exchange, strategyName, the Width time, the
                            // Height time, then i, j and k.
                            DailyLogEntries.Add(Groups[i].Trades[j].Exchange + "|" + Groups[i].Trades[j].strategyName + "|"
                                + BaseTime.AddSeconds(Groups[i].Trades[j].Signals[k].Width)
                                + "|" + BaseTime.AddSeconds(Groups[i].Trades[j].Signals[k].Height) + "|" + i + "|" + j + "|" + k);

                            // The file name carries today's date as dd_MM_yy, so each day gets its
                            // own file. Clearing the list afterwards means each match appends only
                            // its own line.
                            File.AppendAllLines(BroadCastConverterObj.LayoutDirectory + @"\Logs\HitLogger" + DateTime.Today.ToString("dd_MM_yy") + ".csv", DailyLogEntries);
                            DailyLogEntries.Clear();
                        }
                    }
                }
            }
        }
    }
}
