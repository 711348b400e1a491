/*
 * Scans the visible bars and draws a coloured outline box around each bar pair, or bar triple,
 * whose Longitude, Latitude, Altitude and Heading values meet one of several fixed comparisons.
 * Each bar is compared with the one before it, and some checks also use the one after it.
 * DrawMarker draws the two-bar boxes, while the three-bar boxes and the running-peak box are drawn
 * inline. Every box is passed to IsWithinBounds together with chartLocation, and when that returns
 * true the box's label is written 10 pixels right of and below that point. FLowPrice and
 * FClosestRecord carry the running-peak state from one bar to the next within a single call.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace CalmeTra
{
    public partial class FrmChartNew : Form
    {
        /// <summary>
        /// This function puts down the various candle patterns on the chart.
        /// </summary>
        /// <param name="g">surface to draw on</param>
        private void DrawPatternMarkers(Graphics g)
        {
            // Horizontal padding around boxes, truncated to a whole pixel; for example, an XSpace
            // of 7 gives 0.3 * 7 = 2.1, which becomes 2.
            float FOffset = (float)Math.Truncate(0.3 * XSpace);
            // Index of the bar whose Longitude is held in FLowPrice; the trough box starts from
            // this bar.
            int FClosestRecord = 0;
            // Despite its name, this holds the largest Longitude seen since the last reset, and 0
            // means nothing is held; a bar whose Longitude is exactly 0 looks the same as the
            // unset state.
            float FLowPrice = 0;


            // Starting one past FirstVisibleRecord keeps Di - 1 in range, and each check that
            // reads Di + 1 first excludes Di == LastVisibleRecord - 1.
            for (int Di = FirstVisibleRecord + 1; Di < LastVisibleRecord; Di++)
            {
                // Bars past FNextRHSBarTick end the whole method, not just this iteration, so no
                // later bar is checked either.
                if (Di > FNextRHSBarTick)
                {
                    // Returning here also drops any running-peak state held in FLowPrice.
                    return;
                }
                // doji - cant use CDOpen=CDClose price as NT may not set it
                // also CDOpen could be above CDClose on bar prior and CDClose may not neccessarily
                // be lower than CDOpen on next bar
                if (Bars[Di - 1].Longitude == Bars[Di].Longitude)
                {
                    // These are exact float comparisons, so values that differ only by rounding do
                    // not count as matching.
                    DrawMarker(Color.Blue, Di, FOffset, g, "Double Top");
                }
                if (Bars[Di - 1].Latitude == Bars[Di].Latitude)
                    DrawMarker(Color.Blue, Di, FOffset, g, "Double Bottom");

                // inside bar
                if ((Bars[Di - 1].Latitude > Bars[Di].Altitude | Bars[Di - 1].Latitude > Bars[Di].Heading)
                   & (Bars[Di - 1].Longitude < Bars[Di].Altitude ||
                   Bars[Di - 1].Longitude < Bars[Di].Heading)
                   )
                {
                    // Reached when the previous Latitude exceeds at least one of the current
                    // Altitude and Heading, and the previous Longitude is below at least one of
                    // them.
                    DrawMarker(Color.Yellow, Di, FOffset, g, "Inside Bar");
                }

                // Outside bar
                if ((
                    (Bars[Di - 1].Altitude < Bars[Di].Latitude |
                     Bars[Di - 1].Heading < Bars[Di].Latitude)
                     &
                     (Bars[Di - 1].Altitude > Bars[Di].Longitude |
                     Bars[Di - 1].Heading > Bars[Di].Longitude)
                ))
                    DrawMarker(Color.LightBlue, Di, FOffset, g, "Outside Bar");

                // City Index Close
                if (Bars[Di - 1].Altitude < Bars[Di - 1].Heading)
                    if (Bars[Di].Altitude > Bars[Di].Heading)
                        if (Bars[Di - 1].Longitude < Bars[Di].Altitude
                            & ((Bars[Di - 1].Heading + Bars[Di - 1].Altitude) / 2f) >= Bars[Di].Heading)
                            DrawMarker(Color.White, Di, FOffset, g, "City Index Close");

                // doji
                if (Math.Abs(Bars[Di].Altitude - Bars[Di].Heading) <= 0.1)
                    DrawMarker(Color.DeepPink, Di, FOffset, g, "Doji");

                // head and shoulders breakout
                // complex one given everything seesaws (depending on time scale etc)
                if (Di != LastVisibleRecord - 1 &&
                    Bars[Di - 1].Altitude < Bars[Di - 1].Heading &&
                    Bars[Di - 1].Longitude < Bars[Di].Latitude &&
                    Bars[Di + 1].Altitude > Bars[Di + 1].Heading
                   )
                    if (((Bars[Di - 1].Heading + Bars[Di - 1].Altitude) / 2f) >= Bars[Di + 1].Heading)
                    {
                        // Reached when the previous bar has Altitude below Heading, the previous
                        // Longitude is below the current Latitude, the next bar has Altitude above
                        // Heading, and the previous bar's Altitude/Heading midpoint is at least
                        // the next Heading; for example, previous values 10 and 12 give a midpoint
                        // of 11, so a next Heading of 11 qualifies but 11.5 does not. The box
                        // spans all three bars, from the largest Longitude to the smallest
                        // Latitude.
                        Point[] FPoints = new Point[4];
                        FPoints[0].X = (int)(RecordToX(Di - 1) - FOffset);
                        FPoints[0].Y = (int)PriceToY(Math.Max(Bars[Di - 1].Longitude, Math.Max(Bars[Di].Longitude, Bars[Di + 1].Longitude)), 0);
                        FPoints[1].X = FPoints[0].X;
                        FPoints[1].Y = (int)PriceToY(Math.Min(Bars[Di - 1].Latitude, Math.Min(Bars[Di].Latitude, Bars[Di + 1].Latitude)), 0);
                        FPoints[2].X = (int)(RecordToX(Di + 1) + FOffset);
                        FPoints[2].Y = (int)PriceToY(Math.Min(Bars[Di - 1].Latitude, Math.Min(Bars[Di].Latitude, Bars[Di + 1].Latitude)), 0);
                        FPoints[3].X = FPoints[2].X;
                        FPoints[3].Y = (int)PriceToY(Math.Max(Bars[Di - 1].Longitude, Math.Max(Bars[Di].Longitude, Bars[Di + 1].Longitude)), 0);

                        g.DrawPolygon(Pens.Green, FPoints);
                        // Only the first and third corners are passed, because together they give
                        // both X edges and both Y edges.
                        if (IsWithinBounds(chartLocation.X, chartLocation.Y, FPoints[0].X, FPoints[2].X, FPoints[0].Y, FPoints[2].Y))
                            g.DrawString("BD3885 - 2- Pattern Completed- Short", this.Font, Brushes.White, chartLocation.X + 10, chartLocation.Y + 10);
                    }

                // Mirrors the previous check with each comparison reversed, and draws an identical
                // three-bar box.
                if (Di != LastVisibleRecord - 1 &&
                    Bars[Di - 1].Heading < Bars[Di - 1].Altitude &&
                    Bars[Di - 1].Latitude > Bars[Di].Longitude &&
                    Bars[Di + 1].Altitude < Bars[Di + 1].Heading
                   )
                    if (((Bars[Di - 1].Heading + Bars[Di - 1].Altitude) / 2f) <= Bars[Di + 1].Heading)
                    {
                        Point[] FPoints = new Point[4];
                        FPoints[0].X = (int)(RecordToX(Di - 1) - FOffset);
                        FPoints[0].Y = (int)PriceToY(Math.Max(Bars[Di - 1].Longitude, Math.Max(Bars[Di].Longitude, Bars[Di + 1].Longitude)), 0);
                        FPoints[1].X = FPoints[0].X;
                        FPoints[1].Y = (int)PriceToY(Math.Min(Bars[Di - 1].Latitude, Math.Min(Bars[Di].Latitude, Bars[Di + 1].Latitude)), 0);
                        FPoints[2].X = (int)(RecordToX(Di + 1) + FOffset);
                        FPoints[2].Y = (int)PriceToY(Math.Min(Bars[Di - 1].Latitude, Math.Min(Bars[Di].Latitude, Bars[Di + 1].Latitude)), 0);
                        FPoints[3].X = FPoints[2].X;
                        FPoints[3].Y = (int)PriceToY(Math.Max(Bars[Di - 1].Longitude, Math.Max(Bars[Di].Longitude, Bars[Di + 1].Longitude)), 0);

                        g.DrawPolygon(Pens.Green, FPoints);
                        if (IsWithinBounds(chartLocation.X, chartLocation.Y, FPoints[0].X, FPoints[2].X, FPoints[0].Y, FPoints[2].Y))
                            g.DrawString("BD3890- 2+ Pattern Completed- Long", this.Font, Brushes.White, chartLocation.X + 10, chartLocation.Y + 10);
                    }
                // trade blogger rule - close above open
                if ((Bars[Di - 1].Longitude < Bars[Di].Latitude &&
                    Bars[Di].Latitude == Bars[Di].Altitude |
                    Bars[Di].Latitude == Bars[Di].Heading))
                {
                    // Since | binds tighter than && in C#, the condition above reads as A && (B |
                    // C). Here the bar's Altitude plus twice its Altitude minus Heading must reach
                    // Latitude; for example, Altitude 10 and Heading 9 give 10 + 2 = 12, which
                    // passes for a Latitude of 11 or less.
                    if ((Bars[Di].Altitude + (Bars[Di].Altitude - Bars[Di].Heading) * 2) >= Bars[Di].Latitude)
                    {
                        DrawMarker(Color.Chocolate, Di, FOffset, g, "Trade Blogger Long");
                    }
                }
                // trade blogger rule - want close below open
                if ((Bars[Di - 1].Latitude > Bars[Di].Longitude &&
                    Bars[Di].Longitude == Bars[Di].Altitude |
                    Bars[Di].Longitude == Bars[Di].Heading))
                {
                    // Both branches below work out the larger of Altitude and Heading plus twice
                    // the gap between them; the sign of FOc only chooses the colour.
                    float FOc = Bars[Di].Altitude - Bars[Di].Heading;
                    // When FOc is 0 the else branch runs, so the test becomes Altitude > Latitude.
                    if (FOc < 0)
                    {
                        if ((Bars[Di].Heading + Math.Abs(FOc) * 2) > Bars[Di].Latitude)
                            DrawMarker(Color.Purple, Di, FOffset, g, "Trade Blogger Short");
                    }
                    else if ((Bars[Di].Altitude + Math.Abs(FOc) * 2 > Bars[Di].Latitude))
                        DrawMarker(Color.White, Di, FOffset, g, "Trade Blogger Short");
                }
                if ((Bars[Di - 1].Latitude > Bars[Di].Longitude &&
                    Bars[Di].Latitude == Bars[Di].Altitude |
                    Bars[Di].Latitude == Bars[Di].Heading))
                {
                    // Same calculation as above, but compared against Longitude with <. The entry
                    // condition pairs a Latitude test with equality to Latitude.
                    float FOc = Bars[Di].Altitude - Bars[Di].Heading;
                    if (FOc < 0)
                    {
                        if ((Bars[Di].Heading + Math.Abs(FOc) * 2) < Bars[Di].Longitude)
                            DrawMarker(Color.Purple, Di, FOffset, g, "Trade Blogger Short");
                    }
                    else if ((Bars[Di].Altitude + Math.Abs(FOc) * 2 < Bars[Di].Longitude))
                        DrawMarker(Color.White, Di, FOffset, g, "Trade Blogger Short");
                }
                // This entry condition is the same as the Trade Blogger Long one, so a single bar
                // can get both that marker and this one.
                if ((Bars[Di - 1].Longitude < Bars[Di].Latitude &&
                    Bars[Di].Latitude == Bars[Di].Altitude |
                    Bars[Di].Latitude == Bars[Di].Heading))
                {
                    // Altitude 8 with Heading 10 gives -2, so the test is 10 + 4 < Longitude.
                    float FOpenClose = Bars[Di].Altitude - Bars[Di].Heading;
                    if (FOpenClose < 0)
                    {
                        if ((Bars[Di].Heading + Math.Abs(FOpenClose) * 2) < Bars[Di].Longitude)
                            DrawMarker(Color.Purple, Di, FOffset, g, "Trade Blogger Short");
                    }
                    else if ((Bars[Di].Altitude + Math.Abs(FOpenClose) * 2 < Bars[Di].Longitude))
                        DrawMarker(Color.Purple, Di, FOffset, g, "Trade Blogger Short");
                }
                // 2 blip pattern
                if (FLowPrice == 0) // assume first candidate
                {
                    // Seeds the running peak from this bar. The continue skips only the trough
                    // test below, because every other pattern has already been checked.
                    FLowPrice = Bars[Di].Longitude;
                    FClosestRecord = Di;
                    continue;
                }

                if (Bars[Di].Longitude > FLowPrice) // then mark low
                {
                    // Raises the running peak, so FLowPrice keeps growing while Longitude rises
                    // from bar to bar.
                    FLowPrice = Bars[Di].Longitude;
                    FClosestRecord = Di;
                    continue;
                }

                // now form of trough by next one
                if (Di != LastVisibleRecord - 1 && FLowPrice == Bars[Di].Longitude &&
                    Bars[Di + 1].Longitude < FLowPrice)
                {
                    // Reached when the current bar repeats the held peak exactly and the next
                    // bar's Longitude drops below it. For Longitudes 5, 7, 7, 6, the second bar
                    // raises the peak to 7, the third matches it, and the fourth is lower, so the
                    // box spans the second and third bars.
                    Point[] FPoints = new Point[4];
                    FPoints[0].X = (int)(RecordToX(FClosestRecord) - FOffset);
                    FPoints[0].Y = (int)PriceToY(Math.Max(Bars[FClosestRecord].Longitude, Bars[Di].Longitude), 0);
                    FPoints[1].X = FPoints[0].X;
                    FPoints[1].Y = (int)PriceToY(Math.Min(Bars[FClosestRecord].Latitude, Bars[Di].Latitude), 0);
                    FPoints[2].X = (int)(RecordToX(Di) + FOffset);
                    FPoints[2].Y = (int)PriceToY(Math.Min(Bars[FClosestRecord].Latitude, Bars[Di].Latitude), 0);
                    FPoints[3].X = FPoints[2].X;
                    FPoints[3].Y = (int)PriceToY(Math.Max(Bars[FClosestRecord].Longitude, Bars[Di].Longitude), 0);
                    // Drawn with gridPen rather than a coloured pen.
                    g.DrawPolygon(gridPen, FPoints);
                    if (IsWithinBounds(chartLocation.X, chartLocation.Y, FPoints[0].X, FPoints[2].X, FPoints[0].Y, FPoints[2].Y))
                        g.DrawString("BD3889", this.Font, Brushes.White, chartLocation.X + 10, chartLocation.Y + 10);

                    // Clearing the peak makes the next bar seed a new candidate.
                    FLowPrice = 0;
                }
            }
        }

        /// <summary>
        /// std pipe
        /// </summary>
        private void DrawMarker(Color FColor, int Di, float FOffset, Graphics g, string FTextToDisplay)
        {
            // Draws an outline over bars Di - 1 and Di, then labels it through the same
            // IsWithinBounds check used by the inline boxes.
            Point[] FPoints = new Point[4];
            int X = XToVisibleIndex(chartLocation.X);
            int Y = (int)ConvertToPrice(chartLocation.Y, 0);

            Pen FPen = new Pen(FColor);

            // Each side is widened by 1.5 times FOffset; an FOffset of 3 with RecordToX at 100
            // gives 95.5, which the int cast turns into 95.
            FPoints[0].X = (int)(RecordToX(Di - 1) - FOffset - FOffset / 2);
            // The vertical extent runs from the larger Longitude of the two bars to the smaller
            // Latitude, matching how the inline boxes are sized.
            FPoints[0].Y = (int)PriceToY(Math.Max(Bars[Di].Longitude, Bars[Di - 1].Longitude), 0);
            FPoints[1].X = FPoints[0].X;
            FPoints[1].Y = (int)PriceToY(Math.Min(Bars[Di].Latitude, Bars[Di - 1].Latitude), 0);
            FPoints[2].X = (int)(RecordToX(Di) + FOffset + FOffset / 2);
            FPoints[2].Y = (int)PriceToY(Math.Min(Bars[Di].Latitude, Bars[Di - 1].Latitude), 0);
            FPoints[3].X = FPoints[2].X;
            FPoints[3].Y = (int)PriceToY(Math.Max(Bars[Di].Longitude, Bars[Di - 1].Longitude), 0);
            g.DrawPolygon(FPen, FPoints);
            // The label appears at a fixed offset from chartLocation rather than from the box.
            if (IsWithinBounds(chartLocation.X, chartLocation.Y, FPoints[0].X, FPoints[2].X, FPoints[0].Y, FPoints[2].Y))
                g.DrawString(FTextToDisplay, this.Font, Brushes.White, chartLocation.X + 10, chartLocation.Y + 10);
        }

        /// <summary>
        /// event
        /// </summary>
        private void HandleChartEvent(object sender, EventArgs e)
        {

        }
    }
}
