/*
 * Draws the cursor readout in the chart's right margin and holds a few chart form handlers.
 * DrawChartInfo picks a bar index from the cursor position and writes lines of text down the
 * margin. Those lines are the bar counters, the date or time, the cursor price, the OHLC values,
 * an optional volume and tick line, and one line per indicator style. Each axis's Top field is
 * used as a running vertical cursor for the next line drawn on that axis. The remaining methods
 * switch the chart period, show the settings and hover windows, and create the period menu items.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Linq;

namespace CalmeTra
{
    public partial class FrmChartNew : Form
    {
        /// <summary>
        /// Paints everything at a fixed x in the margin; any exception thrown while drawing is
        /// swallowed, so the readout simply stops at the line reached.
        /// </summary>
        private void DrawChartInfo(Graphics g, int x, int priceY)
        {
            // rowY starts at -1 so the first style row of a 32002 study gets index 0 after its
            // increment.
            int barIndex, rLHS, rowY = -1;
            DateTime date;
            Size tSize;
            string s, t;
            Brush b;

            // Study types in this list print only their two-letter prefix, not their value.
            int[] PlotPriceTypes = new int[] { 13011, 13012, 13003, 13004, 13005, 13006, 13013, 13014 };

            try
            {
                // A point inside the plot area (panel minus right margin) selects the bar under x;
                // otherwise the smaller of LastVisibleRecord and FNextRHSBarTick is used.
                if (IsWithinBounds(x, priceY, 0, chartPanel.Width - rightMargin, 0, chartPanel.Height))
                    barIndex = XToVisibleIndex(x);
                else barIndex = Math.Min(LastVisibleRecord, FNextRHSBarTick);

                // Clamp into the visible range so every Bars and Widths lookup below uses a shown
                // bar.
                if (barIndex < FirstVisibleRecord) barIndex = FirstVisibleRecord;
                if (barIndex > FNextRHSBarTick) barIndex = Math.Min(LastVisibleRecord, FNextRHSBarTick);

                // The text column starts 50 px into the right margin, e.g. width 800 and margin
                // 120 give x = 730.
                rLHS = chartPanel.Width - (rightMargin - 50);
                tSize = TextRenderer.MeasureText("dd-MMM", Font);

                // Axis 0's Top is reset each paint so the lines stack from the top of the panel.
                axes[0].Top = 0;
                // Shows one-based position over bars remaining; for barIndex 9 of 50 bars this
                // prints "10/40".
                g.DrawString((barIndex + 1).ToString() + "/" + (Bars.Length - barIndex - 1).ToString(), Font, Brushes.Yellow, new PointF(rLHS, axes[0].Top));

                axes[0].Top = axes[0].Top + tSize.Height;

                // For periods '7' and 'I', bar Id is a second offset from BaseDate, and three
                // date/time lines are drawn.
                if (FChartPeriod == '7' || FChartPeriod == 'I')
                {
                    if (Bars == null) return;
                    if (Bars.Length <= 0) return;
                    date = BaseDate.AddSeconds(Bars[barIndex].Id);

                    g.DrawString(date.ToString("hh:mm:ss"), Font, Brushes.Yellow, new PointF(rLHS, axes[0].Top));
                    axes[0].Top = axes[0].Top + tSize.Height;

                    g.DrawString(date.ToString("dd-MMM"), Font, Brushes.Yellow, new PointF(rLHS, axes[0].Top));
                    axes[0].Top = axes[0].Top + tSize.Height;

                    g.DrawString(date.ToString("d-MMM"), Font, Brushes.Yellow, new PointF(rLHS, axes[0].Top));
                    axes[0].Top = axes[0].Top + tSize.Height;
                }
                else
                {
                    // Other periods store Id as an OLE Automation date, with only time and
                    // day-month lines.
                    date = DateTime.FromOADate(Bars[barIndex].Id);

                    g.DrawString(date.ToString("hh:mm:ss"), Font, Brushes.Yellow, new PointF(rLHS, axes[0].Top));
                    axes[0].Top = axes[0].Top + tSize.Height;

                    g.DrawString(date.ToString("dd-MMM"), Font, Brushes.Yellow, new PointF(rLHS, axes[0].Top));
                    axes[0].Top = axes[0].Top + tSize.Height;
                }

                // Price under the cursor, converted from the y pixel on axis 0.
                g.DrawString(ConvertToPrice(priceY, 0).ToString("n"), Font, Brushes.Yellow, new PointF(rLHS, axes[0].Top));
                axes[0].Top = axes[0].Top + TextRenderer.MeasureText("n", Font).Height;

                // Open, high, low and close are read from Altitude, Longitude, Latitude and
                // Heading in that order.
                g.DrawString("O: " + Bars[barIndex].Altitude.ToString("n"), Font, Brushes.White, new PointF(rLHS, axes[0].Top));
                axes[0].Top = axes[0].Top + TextRenderer.MeasureText("n", Font).Height;

                g.DrawString("H: " + Bars[barIndex].Longitude.ToString("n"), Font, Brushes.LimeGreen, new PointF(rLHS, axes[0].Top));
                axes[0].Top = axes[0].Top + TextRenderer.MeasureText("n", Font).Height;

                g.DrawString("L: " + Bars[barIndex].Latitude.ToString("n"), Font, Brushes.Red, new PointF(rLHS, axes[0].Top));
                axes[0].Top = axes[0].Top + TextRenderer.MeasureText("n", Font).Height;

                g.DrawString("C: " + Bars[barIndex].Heading.ToString("n"), Font, Brushes.Yellow, new PointF(rLHS, axes[0].Top));
                axes[0].Top = axes[0].Top + TextRenderer.MeasureText("n", Font).Height;

                if (FChartPeriod == '7' || FChartPeriod == 'I')
                {
                    // Volume comes from the current scrip record, so it does not change with the
                    // hovered bar.
                    g.DrawString("V: " + Exchanges[FExchPos].ScripRecords[FScripPos].Volume.ToString("n"), Font, Brushes.SkyBlue, new PointF(rLHS, axes[0].Top));
                    axes[0].Top = axes[0].Top + TextRenderer.MeasureText("n", Font).Height;
                }

                if (optionsPanel.ShowHighLow.Checked)
                {
                    // The tick line is placed at the top of axis 1 and Top is set to one row
                    // height rather than incremented.
                    g.DrawString("T: " + Bars[barIndex].Ticks, Font, Brushes.LimeGreen, new PointF(rLHS, axes[1].Bounds.Top));
                    axes[1].Top = TextRenderer.MeasureText("n", Font).Height;
                }

                /// indicator details
                for (int plt = 2; plt < Series.Length; plt++)
                {
                    // Series 0 and 1 are skipped; a study is listed only when both flags are set
                    // and it has styles.
                    if (Series[plt].Flag10 == false) continue;
                    if (Series[plt].Flag14 == false) continue;
                    if (Indicators[plt].Styles == null) continue;
                    // Only the first two characters of the description are printed, so a shorter
                    // description throws and ends the readout through the catch.
                    s = MakeStudyDesc(plt);

                    for (int i = 0; i < Indicators[plt].Styles.Length; i++)
                    {
                        // The first style without Widths stops the loop, so later styles of that
                        // study are not shown.
                        if (Indicators[plt].Styles[i].Widths == null) break;
                        b = new SolidBrush(Indicators[plt].Styles[i].ForeColor);

                        if (Enumerable.Contains(PlotPriceTypes, Series[plt].StudyType))
                        {
                            // A positive value prints just the prefix; zero or negative prints the
                            // prefix followed by " 0".
                            if (Indicators[plt].Styles[i].Widths[barIndex] > 0)
                            {
                                g.DrawString(s[0].ToString() + s[1].ToString() + " ", Font, b,
                                    new PointF(rLHS, axes[Series[plt].Byte8].Bounds.Top + axes[Series[plt].Byte8].Top));
                            }
                            else
                            {
                                g.DrawString(s[0].ToString() + s[1].ToString() + " 0", Font, b,
                                    new PointF(rLHS, axes[Series[plt].Byte8].Bounds.Top + axes[Series[plt].Byte8].Top));

                            }
                        }
                        else if (Series[plt].StudyType == 32002)
                        {
                            // rowY counts style rows across all 32002 studies, so the case labels
                            // refer to overall row positions.
                            rowY++;
                            // Only rows 3, 4 and 6 draw text, and only while the matching strategy
                            // option is unchecked; other rows draw nothing but still move the line
                            // down.
                            switch (rowY)
                            {
                                case 3: //EV   
                                    if (!strategyDisplayForm.LeftOption3.Checked)
                                    {
                                        g.DrawString("EV equity: ", Font, Brushes.LimeGreen,
                                        new PointF(rLHS, axes[Series[plt].Byte8].Bounds.Top + axes[Series[plt].Byte8].Top));

                                        // The label and value take two lines, so Top is advanced
                                        // once here and again after the loop body.
                                        axes[Series[plt].Byte8].Top = axes[Series[plt].Byte8].Top + tSize.Height;

                                        g.DrawString(Indicators[plt].Styles[i].Widths[barIndex].ToString("n"), Font, Brushes.LimeGreen,
                                        new PointF(rLHS, axes[Series[plt].Byte8].Bounds.Top + axes[Series[plt].Byte8].Top));
                                    }
                                    break;
                                case 4:
                                    if (!strategyDisplayForm.LeftOption4.Checked)
                                    {
                                        // MinBars equal to 1 shows Buy; any other value shows
                                        // Sell.
                                        if (Series[plt].Variant243G.MinBars == 1) t = "MOM: Buy";
                                        else t = "MOM: Sell";
                                        g.DrawString(t, Font, Brushes.DeepSkyBlue,
                                        new PointF(rLHS, axes[Series[plt].Byte8].Bounds.Top + axes[Series[plt].Byte8].Top));

                                        axes[Series[plt].Byte8].Top = axes[Series[plt].Byte8].Top + tSize.Height;

                                        g.DrawString(Indicators[plt].Styles[i].Widths[barIndex].ToString("n"), Font, Brushes.DeepSkyBlue,
                                        new PointF(rLHS, axes[Series[plt].Byte8].Bounds.Top + axes[Series[plt].Byte8].Top));

                                    }
                                    break;
                                case 6: //PCRP   
                                    if (!strategyDisplayForm.LeftOption6.Checked)
                                    {
                                        g.DrawString("PCRP equity: ", Font, Brushes.Red,
                                        new PointF(rLHS, axes[Series[plt].Byte8].Bounds.Top + axes[Series[plt].Byte8].Top));

                                        axes[Series[plt].Byte8].Top = axes[Series[plt].Byte8].Top + tSize.Height;

                                        g.DrawString(Indicators[plt].Styles[i].Widths[barIndex].ToString("n"), Font, Brushes.Red,
                                        new PointF(rLHS, axes[Series[plt].Byte8].Bounds.Top + axes[Series[plt].Byte8].Top));
                                    }
                                    break;
                            }
                        }
                        else
                        {
                            // Default case: the two-letter prefix followed by the style's value at
                            // the chosen bar.
                            g.DrawString(s[0].ToString() + s[1].ToString() + " " + Indicators[plt].Styles[i].Widths[barIndex].ToString("n"), Font, b,
                            new PointF(rLHS, axes[Series[plt].Byte8].Bounds.Top + axes[Series[plt].Byte8].Top));
                        }

                        // Runs once per style, including rows drawn blank, keeping each axis's
                        // lines stacked without overlap.
                        axes[Series[plt].Byte8].Top = axes[Series[plt].Byte8].Top + TextRenderer.MeasureText("n", Font).Height;
                    }
                }
            }
            catch (Exception)
            {

            }
        }
        /// <summary>
        /// Opens the settings form if hidden, otherwise raises the existing one.
        /// </summary>
        private void ShowChartWindow(object sender, EventArgs e)
        {
            if (!chartSettingsForm.Visible) chartSettingsForm.Show();
            else chartSettingsForm.BringToFront();
        }
        private void SetChartPeriod(char Period)
        {
            // Choosing the current period again does nothing, avoiding a rebuild and clear.
            if (FChartPeriod != Period)
            {
                FChartPeriod = Period;
                // Bars are rebuilt for the new period before the panel is cleared.
                BuildAggregatedBars(Period);
                ClearPanel();
            }
        }
        private void ShowHoverLabel(object sender, EventArgs e)
        {
            // Places the label at the left edge just below axis 0's bounds.
            label1.Location = new Point(0, axes[0].Bounds.Bottom);
            label1.Visible = true;
        }
        private void HideHoverLabel(object sender, EventArgs e)
        {
            label1.Visible = false;
        }
        /// <summary>
        /// Creates six menu items; the &amp; in each caption marks its keyboard mnemonic letter.
        /// </summary>
        private void InitializeMenuItems()
        {
            exitMenuItem = new ToolStripMenuItem("Calender mo&nth");
            menuWeeklyPeriod = new ToolStripMenuItem("Calender &day");
            menuMonthlyPeriod = new ToolStripMenuItem("&Daily");
            menuIntradayPeriod = new ToolStripMenuItem("Wee&kly");
            closeMenuItem = new ToolStripMenuItem("&15 minute");
            menuSettings = new ToolStripMenuItem("30 minu&te");
            
            // Each item is wired to the Click handler named after its field, not after its
            // caption.
            exitMenuItem.Click += ExitMenuItem_Click;
            menuWeeklyPeriod.Click += WeeklyPeriodMenuItem_Click;
            menuMonthlyPeriod.Click += MonthlyPeriodMenuItem_Click;
            menuIntradayPeriod.Click += IntradayPeriodMenuItem_Click;
            closeMenuItem.Click += CloseMenuItem_Click;
            menuSettings.Click += SettingsMenuItem_Click;
        }
    }
}
