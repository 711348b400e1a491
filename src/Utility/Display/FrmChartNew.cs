using System;
using System.Drawing;
using System.Windows.Forms;
using System.Linq;

namespace CalmeTra
{
    public partial class FrmChartNew : Form
    {
        private void DrawChartInfo(Graphics g, int x, int priceY)
        {
            int barIndex, rLHS, rowY = -1;
            DateTime date;
            Size tSize;
            string s, t;
            Brush b;

            int[] PlotPriceTypes = new int[] { 13011, 13012, 13003, 13004, 13005, 13006, 13013, 13014 };

            try
            {
                if (IsWithinBounds(x, priceY, 0, chartPanel.Width - rightMargin, 0, chartPanel.Height))
                    barIndex = XToVisibleIndex(x);
                else barIndex = Math.Min(LastVisibleRecord, FNextRHSBarTick);

                if (barIndex < FirstVisibleRecord) barIndex = FirstVisibleRecord;
                if (barIndex > FNextRHSBarTick) barIndex = Math.Min(LastVisibleRecord, FNextRHSBarTick);

                rLHS = chartPanel.Width - (rightMargin - 50);
                tSize = TextRenderer.MeasureText("dd-MMM", Font);

                axes[0].Top = 0;
                g.DrawString((barIndex + 1).ToString() + "/" + (Bars.Length - barIndex - 1).ToString(), Font, Brushes.Yellow, new PointF(rLHS, axes[0].Top));

                axes[0].Top = axes[0].Top + tSize.Height;

                if (FChartPeriod == '7' || FChartPeriod == 'I')
                {
                    if (Bars == null) return;
                    if (Bars.Length <= 0) return;
                    date = BaseDate.AddSeconds(Bars[barIndex].BarTimes);

                    g.DrawString(date.ToString("hh:mm:ss"), Font, Brushes.Yellow, new PointF(rLHS, axes[0].Top));
                    axes[0].Top = axes[0].Top + tSize.Height;

                    g.DrawString(date.ToString("dd-MMM"), Font, Brushes.Yellow, new PointF(rLHS, axes[0].Top));
                    axes[0].Top = axes[0].Top + tSize.Height;

                    g.DrawString(date.ToString("d-MMM"), Font, Brushes.Yellow, new PointF(rLHS, axes[0].Top));
                    axes[0].Top = axes[0].Top + tSize.Height;
                }
                else
                {
                    date = DateTime.FromOADate(Bars[barIndex].BarTimes);

                    g.DrawString(date.ToString("hh:mm:ss"), Font, Brushes.Yellow, new PointF(rLHS, axes[0].Top));
                    axes[0].Top = axes[0].Top + tSize.Height;

                    g.DrawString(date.ToString("dd-MMM"), Font, Brushes.Yellow, new PointF(rLHS, axes[0].Top));
                    axes[0].Top = axes[0].Top + tSize.Height;
                }

                g.DrawString(ConvertToPrice(priceY, 0).ToString("n"), Font, Brushes.Yellow, new PointF(rLHS, axes[0].Top));
                axes[0].Top = axes[0].Top + TextRenderer.MeasureText("n", Font).Height;

                g.DrawString("O: " + Bars[barIndex].openValues.ToString("n"), Font, Brushes.White, new PointF(rLHS, axes[0].Top));
                axes[0].Top = axes[0].Top + TextRenderer.MeasureText("n", Font).Height;

                g.DrawString("H: " + Bars[barIndex].highPrices.ToString("n"), Font, Brushes.LimeGreen, new PointF(rLHS, axes[0].Top));
                axes[0].Top = axes[0].Top + TextRenderer.MeasureText("n", Font).Height;

                g.DrawString("L: " + Bars[barIndex].lowPrices.ToString("n"), Font, Brushes.Red, new PointF(rLHS, axes[0].Top));
                axes[0].Top = axes[0].Top + TextRenderer.MeasureText("n", Font).Height;

                g.DrawString("C: " + Bars[barIndex].closePrices.ToString("n"), Font, Brushes.Yellow, new PointF(rLHS, axes[0].Top));
                axes[0].Top = axes[0].Top + TextRenderer.MeasureText("n", Font).Height;

                if (FChartPeriod == '7' || FChartPeriod == 'I')
                {
                    g.DrawString("V: " + Exchanges[FExchPos].Scrips[FScripPos].Volume.ToString("n"), Font, Brushes.SkyBlue, new PointF(rLHS, axes[0].Top));
                    axes[0].Top = axes[0].Top + TextRenderer.MeasureText("n", Font).Height;
                }

                if (optionsPanel.mnuVolume.Checked)
                {
                    g.DrawString("T: " + Bars[barIndex].Volumes, Font, Brushes.LimeGreen, new PointF(rLHS, axes[1].Rows.Top));
                    axes[1].Top = TextRenderer.MeasureText("n", Font).Height;
                }

                /// indicator details
                for (int plt = 2; plt < Series.Length; plt++)
                {
                    if (Series[plt].Plot == false) continue;
                    if (Series[plt].Enabled == false) continue;
                    if (Indicators[plt].Sections == null) continue;
                    s = MakeStudyDesc(plt);

                    for (int i = 0; i < Indicators[plt].Sections.Length; i++)
                    {
                        if (Indicators[plt].Sections[i].Data == null) break;
                        b = new SolidBrush(Indicators[plt].Sections[i].RisingColor);

                        if (Enumerable.Contains(PlotPriceTypes, Series[plt].IndicatorID))
                        {
                            if (Indicators[plt].Sections[i].Data[barIndex] > 0)
                            {
                                g.DrawString(s[0].ToString() + s[1].ToString() + " ", Font, b,
                                    new PointF(rLHS, axes[Series[plt].Row].Rows.Top + axes[Series[plt].Row].Top));
                            }
                            else
                            {
                                g.DrawString(s[0].ToString() + s[1].ToString() + " 0", Font, b,
                                    new PointF(rLHS, axes[Series[plt].Row].Rows.Top + axes[Series[plt].Row].Top));

                            }
                        }
                        else if (Series[plt].IndicatorID == 32002)
                        {
                            rowY++;
                            switch (rowY)
                            {
                                case 3: //EV   
                                    if (!strategyDisplayForm.mnuEVTimer.Checked)
                                    {
                                        g.DrawString("EV equity: ", Font, Brushes.LimeGreen,
                                        new PointF(rLHS, axes[Series[plt].Row].Rows.Top + axes[Series[plt].Row].Top));

                                        axes[Series[plt].Row].Top = axes[Series[plt].Row].Top + tSize.Height;

                                        g.DrawString(Indicators[plt].Sections[i].Data[barIndex].ToString("n"), Font, Brushes.LimeGreen,
                                        new PointF(rLHS, axes[Series[plt].Row].Rows.Top + axes[Series[plt].Row].Top));
                                    }
                                    break;
                                case 4:
                                    if (!strategyDisplayForm.mnuMOMTimer.Checked)
                                    {
                                        if (Series[plt].Strategy.Strat == 1) t = "MOM: Buy";
                                        else t = "MOM: Sell";
                                        g.DrawString(t, Font, Brushes.DeepSkyBlue,
                                        new PointF(rLHS, axes[Series[plt].Row].Rows.Top + axes[Series[plt].Row].Top));

                                        axes[Series[plt].Row].Top = axes[Series[plt].Row].Top + tSize.Height;

                                        g.DrawString(Indicators[plt].Sections[i].Data[barIndex].ToString("n"), Font, Brushes.DeepSkyBlue,
                                        new PointF(rLHS, axes[Series[plt].Row].Rows.Top + axes[Series[plt].Row].Top));

                                    }
                                    break;
                                case 6: //PCRP   
                                    if (!strategyDisplayForm.mnuPCRPTimer.Checked)
                                    {
                                        g.DrawString("PCRP equity: ", Font, Brushes.Red,
                                        new PointF(rLHS, axes[Series[plt].Row].Rows.Top + axes[Series[plt].Row].Top));

                                        axes[Series[plt].Row].Top = axes[Series[plt].Row].Top + tSize.Height;

                                        g.DrawString(Indicators[plt].Sections[i].Data[barIndex].ToString("n"), Font, Brushes.Red,
                                        new PointF(rLHS, axes[Series[plt].Row].Rows.Top + axes[Series[plt].Row].Top));
                                    }
                                    break;
                            }
                        }
                        else
                        {
                            g.DrawString(s[0].ToString() + s[1].ToString() + " " + Indicators[plt].Sections[i].Data[barIndex].ToString("n"), Font, b,
                            new PointF(rLHS, axes[Series[plt].Row].Rows.Top + axes[Series[plt].Row].Top));
                        }

                        axes[Series[plt].Row].Top = axes[Series[plt].Row].Top + TextRenderer.MeasureText("n", Font).Height;
                    }
                }
            }
            catch (Exception)
            {

            }
        }
        private void ShowChartWindow(object sender, EventArgs e)
        {
            if (!chartSettingsForm.Visible) chartSettingsForm.Show();
            else chartSettingsForm.BringToFront();
        }
        private void SetChartPeriod(char Period)
        {
            if (FChartPeriod != Period)
            {
                FChartPeriod = Period;
                BuildAggregatedBars(Period);
                ClearPanel();
            }
        }
        private void ShowHoverLabel(object sender, EventArgs e)
        {
            label1.Location = new Point(0, axes[0].Rows.Bottom);
            label1.Visible = true;
        }
        private void HideHoverLabel(object sender, EventArgs e)
        {
            label1.Visible = false;
        }
        private void InitializeMenuItems()
        {
            exitMenuItem = new ToolStripMenuItem("Calender mo&nth");
            menuWeeklyPeriod = new ToolStripMenuItem("Calender &day");
            menuMonthlyPeriod = new ToolStripMenuItem("&Daily");
            menuIntradayPeriod = new ToolStripMenuItem("Wee&kly");
            closeMenuItem = new ToolStripMenuItem("&15 minute");
            menuSettings = new ToolStripMenuItem("30 minu&te");
            
            exitMenuItem.Click += ExitMenuItem_Click;
            menuWeeklyPeriod.Click += WeeklyPeriodMenuItem_Click;
            menuMonthlyPeriod.Click += MonthlyPeriodMenuItem_Click;
            menuIntradayPeriod.Click += IntradayPeriodMenuItem_Click;
            closeMenuItem.Click += CloseMenuItem_Click;
            menuSettings.Click += SettingsMenuItem_Click;
        }
    }
}
