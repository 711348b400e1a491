/*
 * Manages the chart's visible bar window and draws period separators. The window is the range
 * FirstVisibleRecord..LastVisibleRecord over the Bars array. DecreaseBars, ShowLatestBars and
 * ScrollLeft move or resize that window and copy its width back into maxRecords for intraday ('I')
 * and '7' periods, or into maxTicks for the rest, so the next layout keeps the same width.
 * DrawPeriodGridLines reads the same window and Bars[].Id values, taken as OLE Automation dates,
 * to place dotted vertical lines.
 */
namespace CalmeTra
{
    using System;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Windows.Forms;

    public partial class FrmChartNew : Form
    {
        /// <summary>
        /// Keeps LastVisibleRecord fixed and moves FirstVisibleRecord right to about 80% of the
        /// current span. For example, First=50 and Last=100 give num3=40, so First becomes 60 and
        /// the stored width becomes 41. Nothing changes once the span is 11 or less, or when a
        /// non-intraday chart has 15 or fewer ticks.
        /// </summary>
        public void DecreaseBars()
        {
            int num3 = (int) Math.Ceiling((double) ((this.LastVisibleRecord - this.FirstVisibleRecord) * 0.8));
            if ((this.FChartPeriod == 'I') || (this.maxTicks > 15))
            {
                if ((this.LastVisibleRecord - this.FirstVisibleRecord) > 11)
                {
                    this.FirstVisibleRecord = Math.Max(0, this.LastVisibleRecord - num3);
                    if ((this.FChartPeriod == 'I') || (this.FChartPeriod == '7'))
                    {
                        this.maxRecords = (this.LastVisibleRecord - this.FirstVisibleRecord) + 1;
                    }
                    else
                    {
                        this.maxTicks = (this.LastVisibleRecord - this.FirstVisibleRecord) + 1;
                    }
                }
            }
        }

        private void ShowLatestBars()
        {
            // Pins the window to the end of the data, using the stored width for this period, and
            // clamps it at bar 0. BasicsMinMax runs only after both bounds are set.
            this.LastVisibleRecord = this.DataBarCnt;
            if ((this.FChartPeriod == 'I') || (this.FChartPeriod == '7'))
            {
                this.FirstVisibleRecord = Math.Max(0, this.DataBarCnt - this.maxRecords);
            }
            else
            {
                this.FirstVisibleRecord = Math.Max(0, this.DataBarCnt - this.maxTicks);
            }
            this.BasicsMinMax();
        }

        private void ScrollLeft()
        {
            // Already at the first bar, so there is nothing to scroll.
            if (this.FirstVisibleRecord != 0)
            {
                // LastVisibleRecord is not moved, so this widens the window leftward. For example,
                // First=60 and Last=100 give num=48, so First becomes 13 and the stored width
                // becomes 88.
                int num = (int) Math.Truncate((double) ((this.LastVisibleRecord - this.FirstVisibleRecord) * 1.2));
                this.FirstVisibleRecord = Math.Max(0, (this.FirstVisibleRecord - num) + 1);
                if ((this.FChartPeriod == 'I') || (this.FChartPeriod == '7'))
                {
                    this.maxRecords = (this.LastVisibleRecord - this.FirstVisibleRecord) + 1;
                }
                else
                {
                    this.maxTicks = (this.LastVisibleRecord - this.FirstVisibleRecord) + 1;
                }
            }
        }

        private void HandleResize(object sender, EventArgs e)
        {
            // Places the label a fixed 0x1b pixels left of the panel's right edge and
            // PeriodDisplayHeight above its bottom, so it follows the panel on resize.
            this.labelChartType.Location = new Point(this.chartPanel.Width - 0x1b, this.chartPanel.Bottom - this.PeriodDisplayHeight);
            if (base.WindowState == FormWindowState.Normal)
            {
                this.isPriceLocked = true;
            }
        }

        internal void ResetBars()
        {
            // Empties the bar data and sets FNextRHSBarTick to -1. That makes DrawPeriodGridLines
            // return early until new bars arrive.
            Array.Resize(ref this.Bars, 0);
            this.FNextRHSBarTick = -1;
            this.LastVisibleRecord = 0;
            this.ClearPanel();
        }

        public void ActivateWindow()
        {
            // Setting TopMost on and then off raises the form above other windows without leaving
            // it pinned on top. The result of Focus is not used.
            base.TopMost = true;
            bool flag = base.Focus();
            base.BringToFront();
            base.TopMost = false;
        }

        /// <summary>
        /// Returns the index of the first bar, in scan order, whose Id is at or past time, or -1 if
        /// there is none. For intraday charts with IDayBarSize 0, the scan stops at FNextRHSBarTick
        /// instead of DataBarCnt.
        /// </summary>
        private int FindBarIndex2(int time)
        {
            int num2;
            int num3 = -1;
            if ((this.FChartPeriod == 'I') && (this.IDayBarSize == 0))
            {
                num2 = this.FNextRHSBarTick + 1;
            }
            else
            {
                num2 = this.DataBarCnt;
            }
            for (int i = 0; i < num2; i++)
            {
                if (this.Bars[i].Id >= time)
                {
                    num3 = i;
                    break;
                }
            }
            return num3;
        }

        private void DrawPeriodGridLines(Graphics graphics)
        {
            int num = -1;
            int num2 = -1;
            // Changes the shared gridPen itself, so the dotted style stays on it after this call.
            this.gridPen.DashStyle = DashStyle.Dot;
            // The lines run from the top of the first visible axis to the bottom of the last one.
            for (int i = 0; i < this.axes.Length; i++)
            {
                if ((num == -1) && this.axes[i].IsVisible)
                {
                    num = i;
                }
                if (this.axes[i].IsVisible)
                {
                    num2 = i;
                }
            }
            int top = this.axes[num].Bounds.Top;
            int bottom = this.axes[num2].Bounds.Bottom;
            if (this.FChartPeriod == 'D')
            {
                if (this.FNextRHSBarTick < this.FirstVisibleRecord)
                {
                    return;
                }
                DateTime time = DateTime.FromOADate((double) this.Bars[this.FirstVisibleRecord].Id);
                int month = time.Month;
                // The scan starts one bar after the first visible bar, so no line is drawn at the
                // left edge. LastVisibleRecord itself is excluded.
                for (int j = this.FirstVisibleRecord + 1; j < this.LastVisibleRecord; j++)
                {
                    time = DateTime.FromOADate((double) this.Bars[j].Id);
                    if (time.Month == month)
                    {
                        continue;
                    }
                    month = time.Month;
                    int num7 = this.RecordToX(j);
                    graphics.DrawLine(this.gridPen, num7, top, num7, bottom);
                }
            }
            else if (this.FChartPeriod == 'W')
            {
                if (this.FNextRHSBarTick < this.FirstVisibleRecord)
                {
                    return;
                }
                DateTime time2 = DateTime.FromOADate((double) this.Bars[this.FirstVisibleRecord].Id);
                int num9 = time2.Month;
                for (int k = this.FirstVisibleRecord + 1; k < this.LastVisibleRecord; k++)
                {
                    time2 = DateTime.FromOADate((double) this.Bars[k].Id);
                    // A line is drawn only when the month turns to January or July. num9 is
                    // updated only at those points, so a run of January weeks draws one line, and
                    // a later February does not draw one.
                    if (((time2.Month != 1) && (time2.Month != 7)) || (time2.Month == num9))
                    {
                        continue;
                    }
                    num9 = time2.Month;
                    int num10 = this.RecordToX(k);
                    graphics.DrawLine(this.gridPen, num10, top, num10, bottom);
                }
            }
            else if (this.FChartPeriod == 'M')
            {
                if (this.FNextRHSBarTick < this.FirstVisibleRecord)
                {
                    return;
                }
                DateTime time3 = DateTime.FromOADate((double) this.Bars[this.FirstVisibleRecord].Id);
                int year = time3.Year;
                for (int m = this.FirstVisibleRecord + 1; m < this.LastVisibleRecord; m++)
                {
                    time3 = DateTime.FromOADate((double) this.Bars[m].Id);
                    // Monthly charts mark each change of year.
                    if (time3.Year != year)
                    {
                        year = time3.Year;
                        int num13 = this.RecordToX(m);
                        graphics.DrawLine(this.gridPen, num13, top, num13, bottom);
                    }
                }
            }
        }
    }
}
