/*
 * Feeds live ticks into the chart's bar array and maps bar values to panel pixels.
 * UpdateBarsFromTick and UpdateBarsFromBroadcast either pass a tick to a per-period handler or,
 * for periods 'I' and '7', extend or update the rightmost bar at FNextRHSBarTick. They grow Bars
 * in steps of ten and then recompute limits through BasicsMinMax. Both share LastCumQty, so each
 * bar's Ticks is a difference between cumulative quantities. Point2D turns a (record, value) pair
 * into panel coordinates, and ProcessCmdKey uses the arrow keys to scroll the visible window or
 * step a snapping cursor between bars.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;
using ColorPickerUi;

namespace CalmeTra
{
    public partial class FrmChartNew : Form
    {
        /// <summary>
        /// Maps a data point, with the record index in X and the value in Y, to pixel coordinates
        /// inside axes[SubGraphNo].Bounds. OffsetY is the value drawn at Bounds.Bottom and OffsetX
        /// the value drawn at the top. Example on a linear scale: Bottom 400, Height 300, OffsetY
        /// 100, OffsetX 200 and value 150 give Y = 400 - 50*300/100 = 250. Points that fall outside
        /// the plot come back as NaN so callers can skip them.
        /// </summary>
        public PointF Point2D(PointF ptf, int SubGraphNo)
        {
            PointF pointf = new PointF();
            // Only subgraph 0 can use the logarithmic scale. There the value and both limits are
            // compared through Log10, so values and limits must be positive.
            if (SubGraphNo == 0 && FScaleType == 'L')
                pointf.Y = axes[SubGraphNo].Bounds.Bottom - (float)((((Math.Log10(ptf.Y) -
                    Math.Log10(axes[SubGraphNo].OffsetY))) * (float)axes[SubGraphNo].Bounds.Height) /
                    ((Math.Log10(axes[SubGraphNo].OffsetX) - Math.Log10(axes[SubGraphNo].OffsetY))));
            else
                pointf.Y = axes[SubGraphNo].Bounds.Bottom - (((ptf.Y - axes[SubGraphNo].OffsetY)) *
                    (axes[SubGraphNo].Bounds.Height) / (axes[SubGraphNo].OffsetX - axes[SubGraphNo].OffsetY));
            // X is spread across the record window, with FirstVisibleRecord - 1 at the left edge
            // and LastVisibleRecord at the right edge. Example: Bounds.X 50, Width 500, First 11,
            // Last 20 and record 15 give 50 + (15-10)*500/10 = 300.
            pointf.X = axes[SubGraphNo].Bounds.X + ((ptf.X - ((FirstVisibleRecord) - 1)) * (axes[SubGraphNo].Bounds.Width)) / ((LastVisibleRecord) - ((FirstVisibleRecord) - 1));
            // A value above the top or below the bottom of the subgraph makes the whole point NaN,
            // not a clamped point.
            if (pointf.Y < axes[SubGraphNo].Bounds.Top)
            {
                pointf.X = float.NaN;
                pointf.Y = float.NaN;
            }
            else
                if (pointf.Y > axes[SubGraphNo].Bounds.Bottom)
                {
                    pointf.X = float.NaN;
                    pointf.Y = float.NaN;
                }
            // A point left of the plot is dropped the same way.
            if (pointf.X < axes[SubGraphNo].Bounds.Left)
            {
                pointf.X = float.NaN;
                pointf.Y = float.NaN;
            }
            // Past the right side, X is pinned to Bounds.Width instead of being discarded. The NaN
            // check on the input only runs when X is not pinned.
            if (pointf.X > axes[SubGraphNo].Bounds.Width)
                pointf.X = axes[SubGraphNo].Bounds.Width;
            else
            {
                // NaN in the input is passed through as a NaN point, so gaps in the data stay gaps
                // on screen.
                if (float.IsNaN(ptf.X) || float.IsNaN(ptf.Y))
                {
                    pointf.X = float.NaN;
                    pointf.Y = float.NaN;
                }
            }
            return pointf;
        }

        /// <summary>
        /// updates chart as latest tick comes in
        /// </summary>
        internal void UpdateBarsFromTick(OverlayRecord BCastData)
        {
            try
            {
                // Selector 66 on the intraday chart changes no bar. It only triggers a repaint.
                if (FChartPeriod == 'I' && BCastData.Selector == 66)
                {
                    chartPanel.Invalidate();
                    return;
                }
                // Periods other than 'I' and '7' are handled by ApplyTradeTick, and none of the
                // bar logic below runs for them.
                if (FChartPeriod != 'I' && FChartPeriod != '7')
                {
                    ApplyTradeTick(BCastData);
                    return;
                }

                // TrailingInt % 86400 is the tick's second of the day. Before SessionStartSeconds,
                // a selector 72 tick takes its price from LiftValue instead of Scalar.
                if (BCastData.TrailingInt % 86400 < SessionStartSeconds)
                {
                    if (BCastData.Selector == 72)
                        BCastData.Scalar = BCastData.LiftValue;
                }

                // -1 means no bar exists yet, so there is nothing to update.
                if (FNextRHSBarTick == -1)
                    return;

                // When the current bar sits in the last slot, ten more slots are added, up to
                // BarCapacity, and the view is stretched to the new end. Bars keeps one spare
                // element past LastVisibleRecord.
                if (FNextRHSBarTick == DataBarCnt - 1 && DataBarCnt < BarCapacity - 10)
                {
                    DataBarCnt += 10;
                    LastVisibleRecord = DataBarCnt;
                    Array.Resize<SensorSample>(ref Bars, LastVisibleRecord + 1);
                }

                int DataBufferTime, ExchTimeStamp;
                // With a bar size set, both times are cut to bucket numbers. Example: with 60, Ids
                // 36000 and 36059 both give 600 and share a bar, while 36060 gives 601 and starts
                // a new one. With no bar size, only identical timestamps share a bar.
                if (IDayBarSize > 0) 
                {
                    DataBufferTime = Bars[FNextRHSBarTick].Id / IDayBarSize;
                    ExchTimeStamp = BCastData.TrailingInt / IDayBarSize;
                }
                else
                {
                    DataBufferTime = Bars[FNextRHSBarTick].Id;
                    ExchTimeStamp = BCastData.TrailingInt;
                }

                if (FNextRHSBarTick < DataBarCnt)
                {
                    placeOrder = true;
                    // A tick in a new bucket opens the next bar. Altitude, Longitude, Latitude and
                    // Heading all start at the tick price, and Ticks starts with the rise in
                    // cumulative quantity since the last tick.
                    if (DataBufferTime != ExchTimeStamp)
                    {
                        FNextRHSBarTick++;
                        var nextBar = FNextRHSBarTick;

                        Bars[nextBar].Id = BCastData.TrailingInt;
                        Bars[nextBar].Altitude = BCastData.Scalar;
                        Bars[nextBar].Longitude = BCastData.Scalar;
                        Bars[nextBar].Latitude = BCastData.Scalar;
                        Bars[nextBar].Heading = BCastData.Scalar;
                        var v = BCastData.Offset - LastCumQty;
                        Bars[nextBar].Ticks = v;
                        LastCumQty = BCastData.Offset;
                    }
                    else
                    {
                        // A tick in the same bucket updates the current bar. Longitude is kept as
                        // the running maximum and Latitude as the running minimum, Heading takes
                        // the latest price, and Ticks adds the quantity delta.
                        var nextBar = FNextRHSBarTick;

                        Bars[nextBar].Id = BCastData.TrailingInt;

                        if (Bars[nextBar].Longitude < BCastData.Scalar)
                            Bars[nextBar].Longitude = BCastData.Scalar;

                        if (Bars[nextBar].Latitude > BCastData.Scalar)
                            Bars[nextBar].Latitude = BCastData.Scalar;

                        Bars[nextBar].Heading = BCastData.Scalar;
                        var v = BCastData.Offset - LastCumQty;
                        Bars[nextBar].Ticks = Bars[nextBar].Ticks + v;
                        LastCumQty = BCastData.Offset;
                    }
                    // Limits are recomputed after every accepted tick so the axes follow the new
                    // price.
                    BasicsMinMax();
                }

            }
            catch (Exception)
            {

            }
        }
        /// <summary>
        /// Does the same job as UpdateBarsFromTick for broadcast records, with extra handling for
        /// the session and the day. Only type codes 65 and 72 can change bars, and type 66 on the
        /// intraday chart only repaints.
        /// </summary>
        internal void UpdateBarsFromBroadcast(IBcastCompleteRec BCastData)
        {
            try
            {
                if (FChartPeriod == 'I' && BCastData.ZJunk3 == 66)
                {
                    chartPanel.Invalidate();
                    return;
                }
                if (BCastData.ZJunk3 != 65 && BCastData.ZJunk3 != 72)
                    return;

                if (FChartPeriod != 'I' && FChartPeriod != '7')
                {
                    ApplyBroadcastTick(BCastData);
                    return;
                }

                // FExchPos selects the exchange entry whose SourceKind decides the pre-session
                // price rule below.
                FExchPos = ErrorLogger.GetExchangeIndex(BCastData.ExchChar, BCastData.ScripCode);

                // Before the session opens, a type 72 record from source kind "110503" uses
                // IndexValue as its price.
                if (BCastData.Time % 86400 < SessionStartSeconds && Exchanges[FExchPos].SourceKind == "110503")
                {
                    if (BCastData.ZJunk3 == 72)
                        BCastData.LTP = BCastData.IndexValue;
                }

                // With no bars yet, the intraday chart loads its history and then goes on to place
                // this tick, whatever LoadIntraDay returns. Period '7' has no such load and
                // ignores the tick.
                if (FNextRHSBarTick == -1)
                {
                    if (FChartPeriod == 'I' && (BCastData.ZJunk3 == 65 || BCastData.ZJunk3 == 72))
                    {
                        bool success = LoadIntraDay();
                    }
                    else
                    {
                        return;
                    }
                }

                if (FNextRHSBarTick == DataBarCnt - 1 && DataBarCnt < BarCapacity - 10)
                {
                    DataBarCnt += 10;
                    LastVisibleRecord = DataBarCnt;
                    Array.Resize<SensorSample>(ref Bars, LastVisibleRecord + 1);
                }
                int DataBufferTime, ExchTimeStamp;
                if (IDayBarSize > 0)
                {
                    // Guards against reading past the end of Bars when the rightmost index is
                    // beyond the array.
                    if (FNextRHSBarTick >= Bars.Length)
                        return;
                    DataBufferTime = Bars[FNextRHSBarTick].Id / IDayBarSize;
                    ExchTimeStamp = BCastData.Time / IDayBarSize;

                    DateTime dt = BaseDate.AddSeconds(Bars[FNextRHSBarTick].Id);
                    DateTime dtTick = BaseDate.AddSeconds(BCastData.Time);
                    // s holds the boundary times of the day's slots for this bar size. The scans
                    // below find which slot a time falls in, with slot i running from s[i] to
                    // s[i+1].
                    List<TimeSpan> s = SevenDayData(IDayBarSize);
                    CarryOverBar = false;
                    // On the first pass only, the slot that holds the current bar's time seeds
                    // LastSessionIndex.
                    if (firstTime)
                    {
                        for (int i = 0; i < s.Count; i++)
                        {
                            if (s[i] <= dt.TimeOfDay && s[i + 1] >= dt.TimeOfDay)
                            {
                                LastSessionIndex = i;
                                firstTime = false;
                                break;
                            }
                        }
                    }
                    for (int i = 0; i < s.Count; i++)
                    {
                        // If the tick falls in the same slot as the last one or a later slot, but
                        // on a different day of the month, CarryOverBar forces a new bar even when
                        // the bucket numbers match. LastSessionIndex then moves to the tick's slot
                        // for the next call.
                        if (s[i] <= dtTick.TimeOfDay && s[i + 1] > dtTick.TimeOfDay)
                        {
                            if (i >= LastSessionIndex)
                            {
                                if (dtTick.ToString("dd") != dt.ToString("dd"))
                                {
                                    CarryOverBar = true;
                                }
                            }
                            LastSessionIndex = i;
                            break;
                        }
                    }

                }
                else
                {
                    if (FNextRHSBarTick >= Bars.Length)
                        return;
                    DataBufferTime = Bars[FNextRHSBarTick].Id;
                    ExchTimeStamp = BCastData.Time;
                }

                if (FNextRHSBarTick < DataBarCnt)
                {
                    placeOrder = true;
                    // Without a bar size, bars split on exact timestamps, as in
                    // UpdateBarsFromTick.
                    if (IDayBarSize <= 0)
                    {
                        if (DataBufferTime != ExchTimeStamp)
                        {
                            FNextRHSBarTick++;
                            var nextBar = FNextRHSBarTick;

                            Bars[nextBar].Id = BCastData.Time;
                            Bars[nextBar].Altitude = BCastData.LTP;
                            Bars[nextBar].Longitude = BCastData.LTP;
                            Bars[nextBar].Latitude = BCastData.LTP;
                            Bars[nextBar].Heading = BCastData.LTP;
                            var v = BCastData.CumQty - LastCumQty;
                            Bars[nextBar].Ticks = v;
                            LastCumQty = BCastData.CumQty;
                        }
                        else
                        {
                            var nextBar = FNextRHSBarTick;

                            Bars[nextBar].Id = BCastData.Time;
                            if (Bars[nextBar].Latitude > BCastData.LTP)
                                Bars[nextBar].Latitude = BCastData.LTP;

                            if (Bars[nextBar].Longitude < BCastData.LTP)
                                Bars[nextBar].Longitude = BCastData.LTP;

                            Bars[nextBar].Heading = BCastData.LTP;
                            var v = BCastData.CumQty - LastCumQty;
                            Bars[nextBar].Ticks = Bars[nextBar].Ticks + v;
                            LastCumQty = BCastData.CumQty;

                        }
                    }
                    else
                    {
                        // With a bar size, a new bar starts on a bucket change or a carried-over
                        // day. CarryOverBar is cleared on both paths so it applies to one tick
                        // only.
                        if (CarryOverBar || DataBufferTime != ExchTimeStamp)
                        {
                            CarryOverBar = false;
                            FNextRHSBarTick++;
                            var nextBar = FNextRHSBarTick;
                            Bars[nextBar].Id = BCastData.Time;
                            Bars[nextBar].Altitude = BCastData.LTP;
                            Bars[nextBar].Longitude = BCastData.LTP;
                            Bars[nextBar].Latitude = BCastData.LTP;
                            Bars[nextBar].Heading = BCastData.LTP;
                            var v = BCastData.CumQty - LastCumQty;
                            Bars[nextBar].Ticks = v;
                            LastCumQty = BCastData.CumQty;
                        }
                        else
                        {
                            CarryOverBar = false;
                            var nextBar = FNextRHSBarTick;
                            Bars[nextBar].Id = BCastData.Time;
                            if (Bars[nextBar].Latitude > BCastData.LTP)
                                Bars[nextBar].Latitude = BCastData.LTP;

                            if (Bars[nextBar].Longitude < BCastData.LTP)
                                Bars[nextBar].Longitude = BCastData.LTP;

                            Bars[nextBar].Heading = BCastData.LTP;
                            var v = BCastData.CumQty - LastCumQty;
                            Bars[nextBar].Ticks = Bars[nextBar].Ticks + v;
                            LastCumQty = BCastData.CumQty;
                        }
                    }
                    BasicsMinMax();
                }
                // Indicator rows are rebuilt whenever the method gets this far, even if the
                // rightmost bar was out of range and left unchanged.
                Indicator.PopulateRows();
            }
            catch (Exception fff)
            {
                // Failures are logged and swallowed so that a bad record does not stop the feed.
                ErrorLogger.LogError(fff);
            }
        }

        /// <summary>
        /// Widens the price limits with offerVal as a new low and bidVal as a new high, and the
        /// secondary axis limits with volume. The secondary minimum is never left below zero.
        /// </summary>
        private void UpdateLimits(float bidVal, float offerVal, long volume)
        {
            if (yMin > offerVal)
                yMin = offerVal;

            if (yMax < bidVal)
                yMax = bidVal;

            if (Y2LimMin > volume)
                Y2LimMin = volume;

            if (Y2LimMax < volume)
                Y2LimMax = volume;

            if (Y2LimMin < 0)
                Y2LimMin = 0;
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Left arrow either steps the snapping cursor one bar back or scrolls the view toward
            // older records.
            if ((keyData == Keys.Left))
            {
                if (CursorSnapEnabled)
                {
                    var c= Cursor.Position;
                    // The bar under the cursor is found from its X, and the step is one record
                    // back. The step is refused at the first visible record, and the key then goes
                    // to the default handling.
                    var x = XToVisibleIndex(c.X) - 1;

                    if (x < FirstVisibleRecord)
                        return base.ProcessCmdKey(ref msg, keyData);

                    c.X = RecordToX(x);

                    // Y snaps to the bar's Longitude when SnapToHigh is set, otherwise to its
                    // Latitude when SnapToLow is set, and otherwise keeps the Y it already had.
                    if (SnapToHigh)
                    {
                        c.Y = PriceToY(Bars[x].Longitude, 0);
                    }
                    else
                    {
                        if (SnapToLow)
                            c.Y = PriceToY(Bars[x].Latitude, 0);
                    }
                    // RecordToX and PriceToY give panel coordinates, so the point is turned into
                    // screen coordinates before the cursor is moved.
                    Cursor.Position = chartPanel.PointToScreen(c);
                }
                else
                {
                    if (FirstVisibleRecord == 0)
                        return base.ProcessCmdKey(ref msg, keyData);

                    // The scroll step is 5% of the visible span, rounded up. Example: a span of 80
                    // gives 4, and a span of 30 gives 1.5, which rounds up to 2.
                    int shft = (int)Math.Ceiling((float)((LastVisibleRecord - FirstVisibleRecord) * 5 / 100f));

                    // Shifting both ends keeps the window width. If the step would reach record 0,
                    // only the start moves to 0, so the window widens instead.
                    if ((FirstVisibleRecord - shft) > 0)
                    {
                        FirstVisibleRecord = FirstVisibleRecord - shft;
                        LastVisibleRecord = LastVisibleRecord - shft;
                    }
                    else
                    {
                        FirstVisibleRecord = 0;
                    }

                    BasicsMinMax();
                    chartPanel.Invalidate();
                }
            }
            else
            {
                if ((keyData == Keys.Right))
                {
                    if (CursorSnapEnabled)
                    {
                        var c = Cursor.Position;
                        // Right arrow steps one record forward, but never onto or past
                        // LastVisibleRecord.
                        var x = XToVisibleIndex(c.X) + 1;

                        if (x >= LastVisibleRecord)
                            return base.ProcessCmdKey(ref msg, keyData);

                        c.X = RecordToX(x);

                        if (SnapToHigh)
                        {
                            c.Y = PriceToY(Bars[x].Longitude, 0);
                        }
                        else
                        {
                            if (SnapToLow)
                                c.Y = PriceToY(Bars[x].Latitude, 0);
                        }
                        Cursor.Position = chartPanel.PointToScreen(c);
                    }
                    else
                    {
                        int shft = (int)Math.Ceiling((float)((LastVisibleRecord - FirstVisibleRecord) * 5 / 100f));

                        // Scrolls right by the same 5% step. Near the end, LastVisibleRecord is
                        // set to DataBarCnt and the start stays where it is.
                        if ((LastVisibleRecord + shft) < DataBarCnt)
                        {
                            FirstVisibleRecord = FirstVisibleRecord + shft;
                            LastVisibleRecord = LastVisibleRecord + shft;
                        }
                        else
                        {
                            LastVisibleRecord = DataBarCnt;
                        }
                        BasicsMinMax();
                        chartPanel.Invalidate();
                    }
                }
                else
                {
                    // Escape closes the chart only when selectedIndex is -1. Returning true marks
                    // the key as handled.
                    if ((keyData == Keys.Escape) && selectedIndex == -1)
                    {
                        this.Close();
                        return true;
                    }
                }
            }

            // Every other key, and the arrow cases that do not return early, falls through to the
            // form's default key handling.
            return base.ProcessCmdKey(ref msg, keyData);
        }
    }
}
