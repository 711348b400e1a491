/*
 * Builds the bar array of one trade in one group from an array of raw quotes. Bars left in place
 * by GroupTradesByMinute are kept, and new bars are written after them. Quotes are walked from the
 * last to the first, and quotes with equal Level values are merged into one bar. The walk stops
 * once the day limit from limitTextBox is passed. The array is then trimmed, reversed and merged
 * into wider bars when the group's Code is not 60.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;


namespace CalmeTra
{
    public partial class StrategyForm : DockContent
    {
        internal void AppendRecords(int groupIndex, int tradeIndex, char mode,
                                    ColorPickerUi.RawQuote[] quotes)
        {
            ColorPickerUi.RawQuote quote = default(ColorPickerUi.RawQuote);
            int barsPerPeriod = Groups[groupIndex].Code / 60 - 1;
            int lastIndex, dayLimit, lastTime = 0;
            int time, index, day = 0;
            int lastDay, barIndex;
            int dayCount = 0;

            // An empty array returns before Bars is reset, so the trade keeps its old bars.
            if (quotes.Length == 0) return;

            lastIndex = quotes.Length - 1;

            Groups[groupIndex].Trades[tradeIndex].Bars = new ColorPickerUi.SensorSample[0];
            barIndex = -1;
            // Day numbers are whole days of Level seconds, e.g. Level 90000 / 86400 = day 1.
            lastDay = quotes[0].Level / 86400;
            day = quotes[0].Level / 86400;
            // If the text is not a whole number, TryParse leaves dayLimit at 0, so the loop ends
            // at the first change of day.
            int.TryParse(limitTextBox.Text, out dayLimit);

            GroupTradesByMinute(groupIndex, tradeIndex);

            // barIndex points at the last bar kept; the loop increments it before each write.
            barIndex = Groups[groupIndex].Trades[tradeIndex].Bars.Length - 1;

            // One extra slot per quote is the most the loop can fill; the surplus is trimmed after
            // the loop.
            Array.Resize(ref Groups[groupIndex].Trades[tradeIndex].Bars,
                         Groups[groupIndex].Trades[tradeIndex].Bars.Length + quotes.Length);

            ReloadRecords(Groups[groupIndex].Trades[tradeIndex].Exchange,
                          Groups[groupIndex].Trades[tradeIndex].ProductCode);

            //2. CORE 
            for (index = quotes.Length - 1; index >= 0; index--)
            {
                quote = quotes[index];

                // While loading, quotes whose Level, as seconds after BaseTime, falls before
                // LastRefreshTime are skipped.
                if (IsLoading) {
                    DateTime quoteTime = BaseTime.AddSeconds(quote.Level);
                    if (quoteTime < LastRefreshTime)
                        continue;
                }

                ApplyRateAdjustment(ref quote);

                time = quote.Level;
                day = quote.Level / 86400;

                if (day != lastDay)
                {
                    lastDay = day;
                    dayCount++;
                }

                // dayCount counts the day changes seen so far, so at most dayLimit changes are
                // taken in.
                if (dayCount > dayLimit) break;

                // A new Level starts a bar, while a repeated Level is folded into the current one.
                if (time != lastTime)
                {
                    barIndex++;

                    lastTime = time;

                    Groups[groupIndex].Trades[tradeIndex].Bars[barIndex].Id = quote.Level;
                    Groups[groupIndex].Trades[tradeIndex].Bars[barIndex].Altitude = quote.Open;
                    Groups[groupIndex].Trades[tradeIndex].Bars[barIndex].Heading = quote.Close;
                    Groups[groupIndex].Trades[tradeIndex].Bars[barIndex].Longitude = quote.High;
                    Groups[groupIndex].Trades[tradeIndex].Bars[barIndex].Latitude = quote.Low;
                    Groups[groupIndex].Trades[tradeIndex].Bars[barIndex].Ticks = quote.Volume;
                }
                else
                {
                    // Merging keeps the highest High and the lowest Low and sums Volume. Open and
                    // Close stay from the first quote met, which is the later one in the array.
                    if (Groups[groupIndex].Trades[tradeIndex].Bars[barIndex].Longitude < quote.High)
                        Groups[groupIndex].Trades[tradeIndex].Bars[barIndex].Longitude = quote.High;
                    if (Groups[groupIndex].Trades[tradeIndex].Bars[barIndex].Latitude > quote.Low)
                        Groups[groupIndex].Trades[tradeIndex].Bars[barIndex].Latitude = quote.Low;
                    Groups[groupIndex].Trades[tradeIndex].Bars[barIndex].Ticks
                         = Groups[groupIndex].Trades[tradeIndex].Bars[barIndex].Ticks + quote.Volume;
                }
            } // for index

            // Trimming drops unused slots. Reversing puts the bars written from the end back into
            // the quotes' order.
            Array.Resize(ref Groups[groupIndex].Trades[tradeIndex].Bars, barIndex + 1);
            Groups[groupIndex].Trades[tradeIndex].Bars = Groups[groupIndex].Trades[tradeIndex].Bars.AsEnumerable()
                                                                    .Reverse().ToArray();


            //3. Res conversion if necessary
            if (Groups[groupIndex].Code != 60)
                    Groups[groupIndex].Trades[tradeIndex].Bars =
                MergeTradeRecords(groupIndex, tradeIndex, Groups[groupIndex].Trades[tradeIndex].Bars,
                                  Groups[groupIndex].Code / 60);
        }
    } // class
} // namespace
