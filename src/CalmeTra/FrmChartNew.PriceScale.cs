/*
 * Draws the price scale, pivot overlays and pane layout of the chart, and starts an intraday
 * chart. LayoutSubGraphs splits the panel height among the visible axes, sets each axis's Bounds
 * and resets OffsetX, OffsetY and Count to zero. PriceToY and LogPriceToY turn a price into a
 * pixel row inside those bounds, using OffsetX as the top price and OffsetY as the bottom price.
 * DrawScale and DrawPivotLevels both place their lines with PriceToY. Initialize sets up the
 * series and axes, loads bars through LoadIntraDay, then trims Bars and repaints the panel.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ICSharpCode.SharpZipLib.Zip;
using ICSharpCode.SharpZipLib.Core;
using WeifenLuo.WinFormsUI.Docking;
using System.Data.SqlClient;
using System.Security.Cryptography.X509Certificates;
using System.Net.Security;
using System.Security.AccessControl;
using System.Security.Principal;
using ColorPickerUi;
namespace CalmeTra
{
    public partial class FrmChartNew : Form
    {
        private void DrawPivotLevels(Graphics g)
        {
            try
            {
                float lPivotPoint, yPointPivot;
                int xPointPivot;
                float lowPrice, highPrice, closePrice;
                float R1, R2, S1, S2;
                Pen myPen;

                // For the listed periods, the second-to-last bar's Latitude, Longitude and Heading
                // are read as low, high and close. That needs at least two bars; with fewer, the
                // index throws and the catch below logs it. Other periods take live quote values
                // from the scrip record.
                if (FChartPeriod == 'D' || FChartPeriod == 'W' || FChartPeriod == 'Q' || FChartPeriod == 'M' || FChartPeriod == 'H' || FChartPeriod == 'Y')
                {
                    lowPrice = Bars[Bars.Length - 2].Latitude;
                    highPrice = Bars[Bars.Length - 2].Longitude;
                    closePrice = Bars[Bars.Length - 2].Heading;
                }
                else
                {
                    lowPrice = Exchanges[FExchPos].ScripRecords[FScripPos].BidOffer.YawValue;
                    highPrice = Exchanges[FExchPos].ScripRecords[FScripPos].BidOffer.RollValue;
                    closePrice = Exchanges[FExchPos].ScripRecords[FScripPos].LastPrice;
                }
                if (lowPrice <= 0 || highPrice <= 0 || closePrice <= 0)
                    return;
                // Example: low 90, high 110 and close 100 give pivot 100, R1 = 200 - 90 = 110, R2
                // = 100 + 20 = 120, S1 = 200 - 110 = 90 and S2 = 100 - 20 = 80.
                lPivotPoint = (lowPrice + highPrice + closePrice) / 3;
                R1 = (lPivotPoint * 2) - lowPrice;
                R2 = lPivotPoint + (highPrice - lowPrice);
                yPointPivot = PriceToY(lPivotPoint, 0);
                S1 = (lPivotPoint * 2) - highPrice;
                S2 = lPivotPoint - (highPrice - lowPrice);

                // All five labels share this x, chosen so the pivot label ends at the right edge
                // of the price pane.
                xPointPivot = Convert.ToInt32((axes[0].Bounds.Width - g.MeasureString("Pivot:" + lPivotPoint.ToString("0.00"), Font).Width));

                // The shared pens are made dash-dot only while the pivot lines are drawn. The
                // lines at the end of the try put them back to solid so other drawing is
                // unaffected.
                gridPen.DashStyle = System.Drawing.Drawing2D.DashStyle.DashDot;
                downPen.DashStyle = System.Drawing.Drawing2D.DashStyle.DashDot;
                downPen2.DashStyle = System.Drawing.Drawing2D.DashStyle.DashDot;

                // Each level line runs from the left edge to the x of the last visible record, so
                // it does not cross later empty space.
                g.DrawLine(gridPen, 0, yPointPivot, (float)RecordToX(LastVisibleRecord), yPointPivot);
                g.DrawString("Pivot:" + lPivotPoint.ToString("0.00"), Font, textBrush, xPointPivot, yPointPivot);

                yPointPivot = PriceToY(R1, 0);
                g.DrawLine(downPen, 0, yPointPivot, (float)RecordToX(LastVisibleRecord), yPointPivot);
                g.DrawString("R1:" + R1.ToString("0.00"), Font, Brushes.Lime, xPointPivot, yPointPivot);

                yPointPivot = PriceToY(R2, 0);
                g.DrawLine(downPen2, 0, yPointPivot, (float)RecordToX(LastVisibleRecord), yPointPivot);
                g.DrawString("R2:" + R2.ToString("0.00"), Font, Brushes.Red, xPointPivot, yPointPivot);

                myPen = new Pen(Color.Yellow);
                myPen.DashStyle = System.Drawing.Drawing2D.DashStyle.DashDot;
                yPointPivot = PriceToY(S1, 0);
                g.DrawLine(myPen, 0, yPointPivot, (float)RecordToX(LastVisibleRecord), yPointPivot);
                g.DrawString("S1:" + S1.ToString("0.00"), Font, Brushes.Yellow, xPointPivot, yPointPivot);

                myPen = new Pen(Color.Blue);
                myPen.DashStyle = System.Drawing.Drawing2D.DashStyle.DashDot;
                yPointPivot = PriceToY(S2, 0);
                g.DrawLine(myPen, 0, yPointPivot, (float)RecordToX(LastVisibleRecord), yPointPivot);
                g.DrawString("S2:" + S2.ToString("0.00"), Font, Brushes.Blue, xPointPivot, yPointPivot);

                gridPen.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
                downPen.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
                downPen2.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            }
            catch (Exception ex)
            {
                ErrorLogger.LogError(ex);
            }
        }
        private void DrawScale(Graphics g, int i)
        {
            // The first tick is OffsetY rounded down to a multiple of the step ScaleX. Example:
            // OffsetY 103.7 with ScaleX 5 gives Truncate(20.74) = 20, so the first tick is 100.
            float price = Convert.ToSingle(Math.Truncate(axes[i].OffsetY / axes[i].ScaleX) * axes[i].ScaleX);
            float Reduce;
            // Only the price pane shows the scale-type label, 25 pixels above its top.
            // LogScaleRect and chartSize keep that area for later use.
            if (i == 0)
            {
                chartSize = TextRenderer.MeasureText("Log Scale ", this.Font);
                LogScaleRect = new Rectangle(axes[0].Bounds.Right, axes[0].Bounds.Top - 25, chartSize.Width, chartSize.Height);
                if (FScaleType == 'L')
                    g.DrawString("Log Scale ", this.Font, textBrush, LogScaleRect.Left, LogScaleRect.Top);
                else
                    g.DrawString("Arith Scale ", this.Font, textBrush, LogScaleRect.Left, LogScaleRect.Top);
            }

            // The loop runs at least once and steps by ScaleX up to OffsetX. Ticks whose row falls
            // outside the pane, less the 2-pixel bottom margin but including the caption strip,
            // are skipped without drawing.
            do
            {
                int viewY = PriceToY(price, i);
                if (!(viewY >= axes[i].Bounds.Top - CaptionHeight && viewY <= axes[i].Bounds.Bottom - 2))
                {
                    price += axes[i].ScaleX;
                }
                else
                {
                    if (i == 0 && isCrosshairVisible)
                        g.DrawLine(gridPen, 0, viewY, axes[i].Bounds.Width, viewY);

                    // Large steps show labels in crore or lakh units. Example: ScaleX 20,000,000
                    // puts a "Crore" tag at the pane top, and a price of 25,000,000 is printed as
                    // 2.50.
                    if (axes[i].ScaleX > 10000000)
                    {
                        Reduce = price / 10000000;
                        g.DrawString("Crore", this.Font, textBrush, axes[i].Bounds.Width - 20, axes[i].Bounds.Top);
                    }
                    else if (axes[i].ScaleX > 100000)
                    {
                        Reduce = price / 100000;
                        g.DrawString("Lakh", this.Font, textBrush, axes[i].Bounds.Width - 20, axes[i].Bounds.Top);
                    }
                    else
                        Reduce = price;
                    g.DrawLine(gridPen, this.ClientRectangle.Width - rightMargin - 2, viewY, this.ClientRectangle.Width - rightMargin + 2, viewY);
                    if (Reduce >= 100)
                        g.DrawString(Reduce.ToString("0.00"), this.Font, textBrush, this.ClientRectangle.Width - rightMargin, viewY - 10);
                    else
                        g.DrawString(Reduce.ToString("0.00"), this.Font, textBrush, this.ClientRectangle.Width - rightMargin, viewY - 10);
                    price += axes[i].ScaleX;
                }
            }
            while (price <= axes[i].OffsetX);
        }
        int PriceToY(float fPrice, int i)
        {
            float yScale;
            int y;
            // A zero price range would divide by zero, and a NaN price has no row; both return row
            // 0. A zero range holds straight after LayoutSubGraphs resets the offsets.
            if ((axes[i].OffsetX - axes[i].OffsetY) == 0)
                return 0;
            if (float.IsNaN(fPrice))
                return 0;

            else
            {
                // Log mapping applies only to the price pane and skips a zero price, which has no
                // logarithm.
                if ((i == 0 && FScaleType == 'L') && fPrice != 0)
                {
                    return (LogPriceToY(fPrice, i));
                }
                else
                {
                    // yScale is pixels per price unit. Example: a pane from row 20 to row 220 with
                    // OffsetX 120 and OffsetY 100 gives 10, so price 105 maps to 20 + (120 - 105)
                    // * 10 = 170. Rows below the pane are clamped to Bottom, but rows above Top
                    // are not.
                    yScale = (axes[i].Bounds.Bottom - axes[i].Bounds.Top) / (axes[i].OffsetX - axes[i].OffsetY);
                    y = Convert.ToInt32(axes[i].Bounds.Top + Math.Truncate((axes[i].OffsetX - fPrice) * yScale));
                    if (y > axes[i].Bounds.Bottom)
                        y = axes[i].Bounds.Bottom;
                    return y;
                }
            }
        }

        int LogPriceToY(float fPrice, int i)
        {
            // Rows are spaced by Log10 of the price. Example: bounds 0 to 200 with OffsetX 1000
            // and OffsetY 10 give 200 / (3 - 1) = 100 pixels per decade, so price 100 lands at row
            // (3 - 2) * 100 = 100.
            float yScale = (float)((axes[i].Bounds.Bottom - axes[i].Bounds.Top) / (Math.Log10(axes[i].OffsetX) - Math.Log10(axes[i].OffsetY)));
            int y = Convert.ToInt32(axes[i].Bounds.Top + Math.Truncate((Math.Log10(axes[i].OffsetX) - Math.Log10(fPrice)) * yScale));
            return y;
        }
        private void LayoutSubGraphs(Graphics g)
        {
            int nHeight, nCnt, nStartPos, nExtra, sep;
            bool First = false;

            SGCount = -1;
            nCnt = 0;
            // Only axes that are visible and have a nonzero Depth count toward the number of panes
            // sharing the height.
            for (int i = 0; i < studyCount; i++)
            {
                if (axes[i].IsVisible && axes[i].Depth > 0)
                    nCnt++;
            }

            // Fixed overhead is the top caption, the period strip, one separator between each pair
            // of panes and the intraday header.
            nHeight = CaptionHeight + PeriodDisplayHeight + (nCnt - 1) * SGSeparatorHeight;
            nHeight = nHeight + IntradayExtraHeader;

            // The free height is cut into shares: the price pane takes PriceSGSize shares and each
            // other pane takes one. Example: 500 free pixels, two panes and PriceSGSize 3 give 500
            // / 4 = 125, so the panes get 375 and 125 pixels.
            nExtra = (chartPanel.Height - nHeight) / (nCnt + PriceSGSize - 1);
            nStartPos = CaptionHeight + IntradayExtraHeader;
            sep = nExtra;
            for (int i = 0; i < studyCount; i++)
            {
                if (!axes[i].IsVisible)
                    continue;
                // SGCount starts at -1, so after the loop it holds the count of visible axes minus
                // one.
                SGCount++;
                axes[i].OffsetY = 0;
                axes[i].OffsetX = 0;
                axes[i].Count = 0;

                if (!First || i == 0)
                {
                    sep = nExtra * PriceSGSize;
                    First = true;
                }
                else
                    sep = nExtra;
                // A caption strip of CaptionHeight sits above each pane's drawable bounds. The
                // next pane starts one separator plus one pixel below this one.
                axes[i].Bounds = new Rectangle(0, nStartPos + CaptionHeight, chartPanel.Width - rightMargin, sep - CaptionHeight);
                if (i == 0)
                    axes[i].Index = nStartPos - CaptionHeight;
                else
                    axes[i].Index = nStartPos;
                nStartPos = axes[i].Bounds.Bottom + SGSeparatorHeight + 1;
            }
        }

        internal void Initialize(char exch, int code, string name, char chartPeriod, int ExchPos, int ScripPos)
        {
            FExch = exch;
            FCode = code;
            FName = name;
            FChartPeriod = 'I';
            FExchPos = ExchPos;
            FScripPos = ScripPos;
            FExchType = Exchanges[ExchPos].SourceKind;

            axes[0].Depth = 1;
            axes[0].IsVisible = true;
            Series[0].Flag14 = true;
            Series[0].Flag10 = true;
            // The second series and its axis are shown only when the ShowHighLow option is
            // checked. Its Depth follows the same choice, so LayoutSubGraphs gives it space only
            // then.
            if (optionsPanel.ShowHighLow.Checked)
            {
                axes[1].IsVisible = true;
                axes[1].Depth = 1;
                Series[1].Flag10 = true;
            }
            else
            {
                axes[1].IsVisible = false;
                axes[1].Depth = 0;
                Series[1].Flag10 = false;
            }
            Series[1].Flag14 = true;
            // Price UP Color
            Series[0].Byte2 = Color.LimeGreen.R;
            Series[0].Byte3 = Color.LimeGreen.G;
            Series[0].Byte4 = Color.LimeGreen.B;
            // Price DOWN Color
            Series[0].Byte5 = Color.Red.R;
            Series[0].Byte6 = Color.Red.G;
            Series[0].Byte7 = Color.Red.B;
            Series[0].Byte8 = 0;
            Series[1].Byte8 = 1;
            Series[0].Byte87 = 80;
            Series[1].Byte87 = 76;
            currentBarIndex = 0;


            bool Sucess = LoadIntraDay();
            ShowLatestBars();
            // Shrinks Bars from the large buffer LoadIntraDay allocated down to DataBarCnt
            // entries. Code that indexes from Bars.Length, such as DrawPivotLevels, then sees only
            // that many bars.
            Array.Resize(ref Bars, DataBarCnt);
            chartPanel.Invalidate();
        }
        public bool LoadIntraDay()
        {
            // Every call drops any earlier bars and starts with a fresh 400,000-entry buffer. An
            // IDayBarSize of 0 builds raw bars; any other value builds aggregated bars. The result
            // is kept in dataLoaded as well as returned.
            Bars = new SensorSample[0];
            Array.Resize(ref Bars, 400000);
            if (IDayBarSize == 0)
                dataLoaded = BuildRawBars();
            else
                dataLoaded = BuildAggregatedBars();
            return dataLoaded;
        }

    }
}
