/*
 * Draws the annotation markers along the top edge of the first axis panel, using two strategies:
 * DrawNumericLabels reads each annotation's Bid as a time already in bar-Id form, while
 * AddVisibleTSDates reads it as an OLE Automation date and converts it to seconds from BaseDate.
 * Both look up the matching bar with a forward linear search, skip annotations whose Side is 'D'
 * and skip those outside FirstVisibleRecord..LastVisibleRecord. Each visible marker is drawn as a
 * short label with a dotted tick line below it, and both methods leave gridPen's dash style set to
 * Dot.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using ColorPickerUi;

namespace CalmeTra
{
    public partial class FrmChartNew : Form
    {
        private void DrawNumericLabels(Graphics g)
        {
            var count = Annotations.Length;
            int tickTime, barIndex, barTime, x, lastTime;
            string label;
            if (count <= 0)
                return;
            lastTime = 0;
            gridPen.DashStyle = DashStyle.Dot;
            var i = 0;
            while (i < count)
            {
                // Bid serves as the annotation's time value here.
                tickTime = Annotations[i].Bid;
                if (Annotations[i].Side != 'D')
                {
                    barIndex = FindBarIndex(tickTime);
                    if (barIndex >= FirstVisibleRecord && barIndex <= LastVisibleRecord)
                    {
                        if (FChartPeriod == 'I')
                            barTime = Bars[barIndex].Id / 86400 + 28855;
                        else
                            barTime = Bars[barIndex].Id;
                        // FindBarIndex returns the first bar at or after tickTime, so this
                        // exact-match check drops annotations that fall between bars.
                        if (barTime == tickTime)
                        {
                            x = RecordToX(barIndex);
                            // When Depth and Spread are both nonzero, the label joins Side, Depth
                            // and Spread with two table strings; otherwise it is Side alone.
                            if (Annotations[i].Depth != 0 && Annotations[i].Spread != 0)
                                label = Annotations[i].Side
                                      + EmbeddedStringTable.ReadString(9024) + Annotations[i].Depth + EmbeddedStringTable.ReadString(333)
                                      + Annotations[i].Spread;
                            else
                                label = Annotations[i].Side.ToString();
                            // Only consecutive annotations are compared, so a second marker for
                            // the same time drops to the second row (Top + 15) instead of
                            // overlapping the first row (Top + 2).
                            if (tickTime != lastTime)
                                g.DrawString(label, Font, textBrush, (float)(x + 2), (float)(axes[0].Bounds.Top + 2));
                            else
                                g.DrawString(label, Font, textBrush, (float)(x + 2), (float)(axes[0].Bounds.Top + 15));
                            lastTime = tickTime;
                            // The tick line runs from the axis top down to the measured label
                            // height plus 4 pixels, 2 pixels right of the bar's x.
                            g.DrawLine(gridPen, (Int32)(x + 2), axes[0].Bounds.Top, x + 2, axes[0].Bounds.Top
                                + TextRenderer.MeasureText(label, Font).Height + 4);
                        }
                    }
                }
                i++;
            }
        }
        private void AddVisibleTSDates(Graphics g)
        {
            var count = Annotations.Length;
            Int32 ltick, tsBarTick, corX1, dttick, hx;
            string label;
            DateTime dt1, dt2;
            int i;
            if (count <= 0)
                return;
            hx = 0;
            gridPen.DashStyle = DashStyle.Dot;
            // The try block covers each annotation separately, so one failing annotation is logged
            // and the loop moves on to the rest.
            for (i = 0; i < count; i++)
                try
                {
                    if (Annotations[i].Side == 'D')
                        continue;

                    //Decoding stored Timestamp back to its correct format
                    dt1 = DateTime.FromOADate(Annotations[i].Bid);
                    // Convert.ToInt32 throws OverflowException when the seconds exceed the Int32
                    // range, and the catch below handles that.
                    ltick = Convert.ToInt32((dt1 - BaseDate).TotalSeconds);
                    tsBarTick = FindBarIndexFromDate(ltick);
                    if (tsBarTick < FirstVisibleRecord || tsBarTick > LastVisibleRecord)
                        continue;
                    if (FChartPeriod == 'I')
                        dttick = Bars[tsBarTick].Id / 86400 + 28855;
                    else
                        dttick = Bars[tsBarTick].Id;
                    dt2 = BaseDate.AddSeconds(dttick);
                    // The bar's date must match the annotation's date. This rejects the case where
                    // the search landed on a bar from a later day.
                    if (dt2.Date != dt1.Date)
                        continue;
                    corX1 = RecordToX(tsBarTick);
                    if (Annotations[i].Depth != 0 && Annotations[i].Spread != 0)
                        label = Annotations[i].Side
                              + EmbeddedStringTable.ReadString(9024) + Annotations[i].Depth + EmbeddedStringTable.ReadString(333)
                              + Annotations[i].Spread;
                    else
                        label = Annotations[i].Side.ToString();
                    if (ltick != hx)
                        g.DrawString(label, Font, textBrush, (float)(corX1 + 2), (float)(axes[0].Bounds.Top + 2));
                    else
                        g.DrawString(label, Font, textBrush, (float)(corX1 + 2), (float)(axes[0].Bounds.Top + 15));
                    hx = ltick;
                    g.DrawLine(gridPen, (Int32)(corX1 + 2), axes[0].Bounds.Top, corX1 + 2, axes[0].Bounds.Top
                        + TextRenderer.MeasureText(label, Font).Height + 4);
                        
                }
                catch (Exception e)
                {
                    ErrorLogger.LogError(e);
                }
        }
        /// <summary>
        /// Does a linear scan for the first bar whose Id is at least t, and returns -1 when no bar
        /// qualifies. For period 'I' the input is first rescaled by (t - 28855) * 86400, so t =
        /// 28857 searches for Id ≥ 172800.
        /// </summary>
        private Int32 FindBarIndex(int t)
        {
            Int32 result = -1;

            if (FChartPeriod == 'I')
                t = (t - 28855) * 86400;

            // The scan covers DataBarCnt bars, except for period 'I' with IDayBarSize 0, where it
            // stops before FNextRHSBarTick - 1.
            Int32 last = (FChartPeriod != 'I' || IDayBarSize != 0 ? DataBarCnt : FNextRHSBarTick - 1);

            for (int i = 0; i < last; i++)
            {
                if (Bars[i].Id >= t)
                {
                    result = i;
                    break;
                }
            }

            return result;
        }
        /// <summary>
        /// Uses the same search as FindBarIndex, but first returns -1 when Bars is null or empty.
        /// </summary>
        private Int32 FindBarIndexFromDate(int t)
        {
            Int32 result = -1;

            if (Bars == null)
                return -1;

            if (Bars.Length <= 0)
                return -1;

            if (FChartPeriod == 'I')
                t = (t - 28855) * 86400;

            Int32 last = (FChartPeriod != 'I' || IDayBarSize != 0 ? DataBarCnt : FNextRHSBarTick - 1);

            for (int i = 0; i < last; i++)
            {
                if (Bars[i].Id >= t)
                {
                    result = i;
                    break;
                }
            }

            return result;
        }
    }
}
