/*
 * Turns the selected scrip's stored trade and intraday records into chart bars, and works out the
 * value axes used to draw them. BuildAggregatedBars merges records into time buckets of
 * IDayBarSize, while BuildRawBars makes one bar per record. Both fill the shared Bars array, track
 * volume in LastCumQty, and set LastVisibleRecord, ChartType, DataBarCnt and FNextRHSBarTick.
 * RefreshChartData sizes Bars from DataBarCnt and repaints. ComputeAxisScales, with SetAxisLimits,
 * fits each visible axis's value range to a tick step and a pixel scale.
 */
#region Using directives
using System;
using System.Drawing;
using System.Windows.Forms;
#endregion

using ColorPickerUi;
namespace CalmeTra
{
	/// <summary>
	/// Summary description for FrmChartNew.
	/// </summary>
	public partial class FrmChartNew : Form
	{

        /// <summary>
        /// Reads trade records first, then intraday records, of the scrip at FExchPos/FScripPos.
        /// Records whose DtTm falls in the same DtTm / IDayBarSize bucket are merged into one bar:
        /// Altitude keeps the bucket's first rate, Longitude the highest, Latitude the lowest,
        /// Heading the latest, and Id the latest DtTm. Bars must already hold enough slots. Always
        /// returns true.
        /// </summary>
        bool BuildAggregatedBars() {
            int i;
            int prevBar = 0;
            int lastBar = -1;
            LastCumQty = 0;
            int ticks;
            // Both loops run only when Flags is non-negative and one more than StatusCode; Flags
            // then serves as the trade record count.
            if (Exchanges[FExchPos].ScripRecords[FScripPos].Flags > -1 &&
                Exchanges[FExchPos].ScripRecords[FScripPos].Flags == Exchanges[FExchPos].ScripRecords[FScripPos].StatusCode + 1)
            {
                for (int iter = 0; iter < (int)(Exchanges[FExchPos].ScripRecords[FScripPos].Flags - 0); iter++)
                {
                    // When SourceKind matches the table string, records whose time of day (DtTm
                    // modulo 86400 seconds) is before SessionStartSeconds are dropped.
                    if (Exchanges[FExchPos].SourceKind == EmbeddedStringTable.ReadString(9806) &&
                        (Exchanges[FExchPos].ScripRecords[FScripPos].TradeChart[iter].DtTm % (long)86400) < SessionStartSeconds)
                        continue;

                    // Bucket number: with IDayBarSize 300, DtTm 1000 and 1150 both give 3 and
                    // share a bar, while 1200 gives 4 and opens the next bar.
                    i = (int)(Exchanges[FExchPos].ScripRecords[FScripPos].TradeChart[iter].DtTm / (long)IDayBarSize);

                    // Only the previous record's bucket is compared, so a bucket seen again after
                    // a different one opens another bar.
                    if (i != prevBar)
                    {
                        prevBar = i;
                        lastBar++;
                        Bars[lastBar].Id = Exchanges[FExchPos].ScripRecords[FScripPos].TradeChart[iter].DtTm;
                        Bars[lastBar].Altitude = Exchanges[FExchPos].ScripRecords[FScripPos].TradeChart[iter].Rate;
                        Bars[lastBar].Longitude = Exchanges[FExchPos].ScripRecords[FScripPos].TradeChart[iter].Rate;
                        Bars[lastBar].Latitude = Exchanges[FExchPos].ScripRecords[FScripPos].TradeChart[iter].Rate;
                        Bars[lastBar].Heading = Exchanges[FExchPos].ScripRecords[FScripPos].TradeChart[iter].Rate;
                        Bars[lastBar].Ticks = Exchanges[FExchPos].ScripRecords[FScripPos].TradeChart[iter].Qty;
                        ticks = (int)Exchanges[FExchPos].ScripRecords[FScripPos].TradeChart[iter].Qty;
                    }
                    else
                    {
                        Bars[lastBar].Id = Exchanges[FExchPos].ScripRecords[FScripPos].TradeChart[iter].DtTm;
                        if (Bars[lastBar].Longitude < Exchanges[FExchPos].ScripRecords[FScripPos].TradeChart[iter].Rate)
                            Bars[lastBar].Longitude = Exchanges[FExchPos].ScripRecords[FScripPos].TradeChart[iter].Rate;
                        if (Bars[lastBar].Latitude > Exchanges[FExchPos].ScripRecords[FScripPos].TradeChart[iter].Rate)
                            Bars[lastBar].Latitude = Exchanges[FExchPos].ScripRecords[FScripPos].TradeChart[iter].Rate;
                        Bars[lastBar].Heading = Exchanges[FExchPos].ScripRecords[FScripPos].TradeChart[iter].Rate;
                        ticks = (int)Exchanges[FExchPos].ScripRecords[FScripPos].TradeChart[iter].Qty;
                        Bars[lastBar].Ticks = ticks + Bars[lastBar].Ticks;
                    }
                    // Trade quantities are per record, so the running total simply adds each one.
                    LastCumQty += ticks;
                }
                // Intraday records continue from the trade total; Mode serves as their count.
                for (int iter = 0; iter < (int)(Exchanges[FExchPos].ScripRecords[FScripPos].Mode - 0); iter++)
                {
                    if (Exchanges[FExchPos].SourceKind == EmbeddedStringTable.ReadString(9806) &&
                        (Exchanges[FExchPos].ScripRecords[FScripPos].IntradayChart[iter].DtTm % (long)86400) < SessionStartSeconds)
                        continue;

                    i = (int)(Exchanges[FExchPos].ScripRecords[FScripPos].IntradayChart[iter].DtTm / (long)IDayBarSize);

                    if (i != prevBar)
                    {
                        prevBar = i;
                        lastBar++;
                        Bars[lastBar].Id = Exchanges[FExchPos].ScripRecords[FScripPos].IntradayChart[iter].DtTm;
                        Bars[lastBar].Altitude = Exchanges[FExchPos].ScripRecords[FScripPos].IntradayChart[iter].Rate;
                        Bars[lastBar].Longitude = Exchanges[FExchPos].ScripRecords[FScripPos].IntradayChart[iter].Rate;
                        Bars[lastBar].Latitude = Exchanges[FExchPos].ScripRecords[FScripPos].IntradayChart[iter].Rate;
                        Bars[lastBar].Heading = Exchanges[FExchPos].ScripRecords[FScripPos].IntradayChart[iter].Rate;
                        // Intraday Qty is treated as cumulative, so the bar gets the increase over
                        // LastCumQty. With 500 traded so far and Qty 650, the bar gets 150; a
                        // following Qty of 700 adds 50.
                        ticks = (int)Exchanges[FExchPos].ScripRecords[FScripPos].IntradayChart[iter].Qty - LastCumQty;
                        Bars[lastBar].Ticks = ticks;
                    }
                    else
                    {
                        Bars[lastBar].Id = Exchanges[FExchPos].ScripRecords[FScripPos].IntradayChart[iter].DtTm;
                        if (Bars[lastBar].Longitude < Exchanges[FExchPos].ScripRecords[FScripPos].IntradayChart[iter].Rate)
                            Bars[lastBar].Longitude = Exchanges[FExchPos].ScripRecords[FScripPos].IntradayChart[iter].Rate;
                        if (Bars[lastBar].Latitude > Exchanges[FExchPos].ScripRecords[FScripPos].IntradayChart[iter].Rate)
                            Bars[lastBar].Latitude = Exchanges[FExchPos].ScripRecords[FScripPos].IntradayChart[iter].Rate;
                        Bars[lastBar].Heading = Exchanges[FExchPos].ScripRecords[FScripPos].IntradayChart[iter].Rate;
                        ticks = (int)Exchanges[FExchPos].ScripRecords[FScripPos].IntradayChart[iter].Qty - LastCumQty;
                        Bars[lastBar].Ticks = ticks + Bars[lastBar].Ticks;
                    }
                    // Stores the cumulative figure instead of adding to it, since Qty already
                    // includes earlier volume.
                    LastCumQty = (int)Exchanges[FExchPos].ScripRecords[FScripPos].IntradayChart[iter].Qty;
                }
            }
            // Number of filled bars; this is 0 when no record was used.
            LastVisibleRecord = lastBar + 1;
            Series[0].Byte0 = 80;
            Series[1].Byte0 = 86;
            Series[0].Byte87 = 80;
            Series[1].Byte87 = 76;

            // With no bucket size the chart type is fixed at 1; otherwise it follows the options
            // panel's chart type combo.
            if (IDayBarSize == 0)
            {
                ChartType = 1;
            }
            else
            {
                ChartType = GetChartType(optionsPanel.ChartTypeCombo.SelectedIndex);
            }
            // Leaves FMaxRHSBarTick extra slots beyond the last filled bar; RefreshChartData
            // resizes Bars to this count.
            DataBarCnt = lastBar + FMaxRHSBarTick;
            // FNextRHSBarTick points at the last filled bar, or is -1 when there are none.
            if (lastBar > -1)
            {
                FNextRHSBarTick = lastBar;
            }
            else
            {
                FNextRHSBarTick = -1;
            }
            return true;
        }

        /// <summary>
        /// Uses the same sources and session filter as BuildAggregatedBars but does no bucketing.
        /// Every kept record becomes its own bar, with all four rate fields set to its Rate.
        /// currentBarIndex is not reset here and is advanced once per bar. Always returns true.
        /// </summary>
        bool BuildRawBars()
        {
            int lastBar = -1;
            LastCumQty = 0;
            int iter;
            if (Exchanges[FExchPos].ScripRecords[FScripPos].Flags > -1 &&
                Exchanges[FExchPos].ScripRecords[FScripPos].Flags == Exchanges[FExchPos].ScripRecords[FScripPos].StatusCode + 1)
            {
                for (iter = 0; iter < (int)(Exchanges[FExchPos].ScripRecords[FScripPos].Flags - 0); iter++)
                {
                    if (Exchanges[FExchPos].SourceKind == EmbeddedStringTable.ReadString(9806) &&
                        (Exchanges[FExchPos].ScripRecords[FScripPos].TradeChart[iter].DtTm % (long)86400) < SessionStartSeconds)
                        continue;

                    lastBar++;
                    currentBarIndex++;
                    Bars[lastBar].Id = Exchanges[FExchPos].ScripRecords[FScripPos].TradeChart[iter].DtTm;
                    Bars[lastBar].Altitude = Exchanges[FExchPos].ScripRecords[FScripPos].TradeChart[iter].Rate;
                    Bars[lastBar].Longitude = Exchanges[FExchPos].ScripRecords[FScripPos].TradeChart[iter].Rate;
                    Bars[lastBar].Latitude = Exchanges[FExchPos].ScripRecords[FScripPos].TradeChart[iter].Rate;
                    Bars[lastBar].Heading = Exchanges[FExchPos].ScripRecords[FScripPos].TradeChart[iter].Rate;
                    Bars[lastBar].Ticks = Exchanges[FExchPos].ScripRecords[FScripPos].TradeChart[iter].Qty;
                    // Adds the per-record trade quantities in long before narrowing the total to
                    // int.
                    LastCumQty = (int)(LastCumQty + (long)Exchanges[FExchPos].ScripRecords[FScripPos].TradeChart[iter].Qty);
                }
            }
            // Unlike the aggregated path, this intraday loop runs even when the Flags check
            // failed; LastCumQty is then still 0.
            for (iter = 0; iter <= (int)(Exchanges[FExchPos].ScripRecords[FScripPos].Mode - 0); iter++)
            {
                if (Exchanges[FExchPos].SourceKind == EmbeddedStringTable.ReadString(9806) &&
                    (Exchanges[FExchPos].ScripRecords[FScripPos].IntradayChart[iter].DtTm % (long)86400) < SessionStartSeconds)
                    continue;

                currentBarIndex++;
                lastBar++;
                Bars[lastBar].Id = Exchanges[FExchPos].ScripRecords[FScripPos].IntradayChart[iter].DtTm;
                Bars[lastBar].Altitude = Exchanges[FExchPos].ScripRecords[FScripPos].IntradayChart[iter].Rate;
                Bars[lastBar].Longitude = Exchanges[FExchPos].ScripRecords[FScripPos].IntradayChart[iter].Rate;
                Bars[lastBar].Latitude = Exchanges[FExchPos].ScripRecords[FScripPos].IntradayChart[iter].Rate;
                Bars[lastBar].Heading = Exchanges[FExchPos].ScripRecords[FScripPos].IntradayChart[iter].Rate;
                // Bar volume is the cumulative Qty minus the previous cumulative figure, as in the
                // aggregated path.
                Bars[lastBar].Ticks = Exchanges[FExchPos].ScripRecords[FScripPos].IntradayChart[iter].Qty - LastCumQty;
                LastCumQty = (int)Exchanges[FExchPos].ScripRecords[FScripPos].IntradayChart[iter].Qty;
            }
            // Chart settings change only when at least one bar was built; an empty result leaves
            // the previous values in place.
            if (lastBar != -1)
            {
                Series[0].Byte0 = 80;
                Series[1].Byte0 = 86;
                Series[0].Byte87 = 80;
                Series[1].Byte87 = 76;
                LastVisibleRecord = lastBar + 1;

                // Without a bucket size the type is fixed at 4, not the 1 used by the aggregated
                // path.
                if (IDayBarSize == 0) {
                    ChartType = 4;
                } else {
                    ChartType = GetChartType(optionsPanel.ChartTypeCombo.SelectedIndex);
                }
                DataBarCnt = lastBar + FMaxRHSBarTick;
                FNextRHSBarTick = lastBar;
            }
            return true;
        }

        internal void RefreshChartData() 
        {
            // An FChartPeriod of 'I' takes the LoadIntraDay path, whose result is not used; any
            // other value calls IntraDay.
            if (FChartPeriod == 'I')
            {
                bool retVal = LoadIntraDay();
            }
            else
            {
                IntraDay();
            }
            ShowLatestBars();

            // Array.Resize keeps the existing bars and either truncates the array or pads it with
            // default elements up to DataBarCnt.
            Array.Resize(ref Bars, DataBarCnt);
            // Invalidate queues a repaint of the chart panel rather than drawing at once.
            chartPanel.Invalidate();
        }

        /// <summary>
        /// For each visible axis below studyCount, OffsetX holds the upper value limit and OffsetY
        /// the lower one. Axes 0 and 1 refresh these from SetAxisLimits first, while other axes
        /// keep what they hold. The method then picks a tick spacing (ScaleX) and a pixels-per-unit
        /// factor (ScaleY).
        /// </summary>
        void ComputeAxisScales()
        {
            double divisions, magnitude;
            double rangenum = 0.0f;
            int i;
            for (int zIter = 0; zIter < studyCount; zIter++)
            {
                if (!axes[zIter].IsVisible) {
                    continue;
                }
                if (zIter == 0 || zIter == 1) {
                SetAxisLimits(zIter);
                }
                TotalPix = axes[zIter].OffsetX - axes[zIter].OffsetY;
                // A zero range would make ScaleY divide by zero, so the range is widened and the
                // lower limit set to 0. For limits 5 and 5 the upper becomes 6 and the lower 4,
                // then 0, giving 0 to 6. For 1 and 1 the lower stays 1 before being zeroed, giving
                // 0 to 2.
                if (axes[zIter].OffsetX == axes[zIter].OffsetY)
                {
                    axes[zIter].OffsetX = axes[zIter].OffsetX + (float)1;
                    if (axes[zIter].OffsetY - (float)1 != 0)
                        axes[zIter].OffsetY = axes[zIter].OffsetY - (float)1;
                    if (axes[zIter].OffsetY > axes[zIter].OffsetX)
                        axes[zIter].OffsetX = (float)1;
                    axes[zIter].OffsetY = 0;
                }
                TotalPix = axes[zIter].OffsetX - axes[zIter].OffsetY;
                // Each tick label is given about one and a half text heights, measured from the
                // sample text in the form's font.
                SizeF textSize = TextRenderer.MeasureText(EmbeddedStringTable.ReadString(9811), this.Font);
                // For an axis 300 pixels tall and text 20 high, 300 / 30 gives 10 divisions; at
                // least one division is always kept.
                divisions = Math.Truncate((axes[zIter].Bounds.Bottom - axes[zIter].Bounds.Top) / (1.5 * textSize.Height));
                divisions = Math.Max(1d, divisions);
                // PixPerDiv is the value range per division, for example 230 / 10 = 23.
                PixPerDiv = Convert.ToSingle(TotalPix / divisions);
                // Power of ten at or below PixPerDiv when it is 1 or more: 23 gives 10.
                magnitude = Math.Pow(10, Math.Truncate(Math.Log10(PixPerDiv)));
                // Takes the first step whose product with magnitude reaches PixPerDiv; if none
                // does, the last step's product remains. With steps 1, 2 and 5, a PixPerDiv of 23
                // would give 50.
                for (i = 0; i < tickSteps.Length; i++)
                {
                    rangenum = magnitude * tickSteps[i];
                    if (rangenum >= PixPerDiv)
                        break;
                }
                axes[zIter].ScaleX = Convert.ToSingle(rangenum);
                // A step wider than the whole range is halved once; it can still exceed the range
                // afterwards.
                if (axes[zIter].ScaleX > TotalPix)
                    axes[zIter].ScaleX = axes[zIter].ScaleX / (float)2;
                // Pixels per value unit: 300 pixels over a range of 230 gives about 1.30.
                axes[zIter].ScaleY = (axes[zIter].Bounds.Bottom - axes[zIter].Bounds.Top) / (axes[zIter].OffsetX - axes[zIter].OffsetY);
            }
        }

        /// <summary>
        /// Axis 1 takes Y2LimMax/Y2LimMin; any other index, which is only 0 in ComputeAxisScales,
        /// takes yMax/yMin.
        /// </summary>
        void SetAxisLimits(int zIter)
        {
            if (zIter == 1)
            {
                axes[zIter].OffsetX = Y2LimMax;
                axes[zIter].OffsetY = Y2LimMin;
            }
            else
            {
                axes[zIter].OffsetX = yMax;
                axes[zIter].OffsetY = yMin;
            }
        }
    }
}
