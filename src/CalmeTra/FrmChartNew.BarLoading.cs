/*
 * Loads chart bars from fixed-size binary records on disk, folds live ticks into the newest bar,
 * draws date labels along the bottom of the chart, and hides the form instead of closing it unless
 * its owner is closing. ShowChart is the entry point. It stores the exchange, code and positions
 * that later calls read, picks a loader and aggregation step by FChartPeriod, then calls
 * BasicsMinMax and invalidates chartPanel. ApplyTradeTick and ApplyBroadcastTick each either
 * update the last of DataBarCnt bars in place or slide the window left and start a new bar.
 * DrawDateAxis reads Bars, FirstVisibleRecord and LastVisibleRecord, which are set elsewhere.
 */
using StringLookup = ColorPickerUi;
using AppResources = ColorPickerUi;
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Runtime.InteropServices;
using nsoftware.IPWorks;
using Ini;
using CalmeTra.Properties;

namespace CalmeTra
{
    public partial class FrmChartNew : Form
    {
        private void ReservedHook(char exchange, int code)
        {
        }

        /// <summary>
        /// Refreshes Annotations from broadCastConverter's filtered list for this exchange and
        /// code. FilterCorpActs must run first because FilteredCorpActs is read right after it.
        /// </summary>
        private void CopyBarsFromCache(char exchange, int code)
        {
            broadCastConverter.FilterCorpActs(exchange, code);
            // Annotations is reset to an empty array first, so it is non-null and holds no earlier
            // entries when the filtered list is empty.
            this.Annotations = new AppResources.TickRecord[0];
            int num = broadCastConverter.FilteredCorpActs.Length;
            bool flag = num == 0;
            if (!flag)
            {
                // Copies each filtered entry into a new array of exactly the same length.
                this.Annotations = new AppResources.TickRecord[num];
                int num2 = 0;
                while (num2 < num){
                    this.Annotations[num2] = broadCastConverter.FilteredCorpActs[num2];
                    num2++;
                }
            }
        }

        /// <summary>
        /// Reads every complete record of the file into seriesList and sets drawingIndex to the
        /// record count. If the file does not exist, both keep their previous values.
        /// </summary>
        private void LoadIntradayBars(char exchange, int code)
        {
            string text = StringLookup.ErrorLogger._EODFilePath(exchange, code);
            bool flag = File.Exists(text);
            if (!flag) return;
            // The record size is the marshalled size of primarySeries, so the file layout must
            // match that structure byte for byte.
            byte[] array = new byte[Marshal.SizeOf(this.primarySeries)];
            FileStream fileStream = new FileStream(text, FileMode.OpenOrCreate, FileAccess.ReadWrite);
            BinaryReader binaryReader = new BinaryReader(fileStream);
            // Integer division drops a trailing partial record. For example, a 100-byte file with
            // 24-byte records gives 4 records, and the last 4 bytes are never read.
            this.drawingIndex = (int)(fileStream.Length / array.Length);
            this.seriesList = new AppResources.QuoteFloats[this.drawingIndex];
            int num = 0;
            while (num < this.drawingIndex){
                // Each read refills the same buffer, which RawMemoryToStructure then turns into
                // one QuoteFloats.
                int length = binaryReader.Read(array, 0, array.Length);
                this.seriesList[num] = StringLookup.ErrorLogger.RawMemoryToStructure<AppResources.QuoteFloats>(array);
                num++;
            }
            binaryReader.Close();
            fileStream.Close();
        }

        /// <summary>
        /// Uses the same scheme as LoadIntradayBars, but reads RawQuote-sized records from the
        /// _FilePath path into tradeMarkers. It also overwrites drawingIndex, so the count belongs
        /// to whichever loader ran last.
        /// </summary>
        private void LoadWeeklyBars(char exchange, int code)
        {
            string text = StringLookup.ErrorLogger._FilePath(exchange, code);
            bool flag = File.Exists(text);
            if (flag)
            {
                byte[] array = new byte[Marshal.SizeOf(default(AppResources.RawQuote))];
                FileStream fileStream = new FileStream(text, FileMode.OpenOrCreate, FileAccess.ReadWrite);
                BinaryReader binaryReader = new BinaryReader(fileStream);
                this.drawingIndex = (int)(fileStream.Length / array.Length);
                this.tradeMarkers = new AppResources.RawQuote[this.drawingIndex];
                int num = 0;
                while (num < this.drawingIndex){
                    int length = binaryReader.Read(array, 0, array.Length);
                    this.tradeMarkers[num] = StringLookup.ErrorLogger.RawMemoryToStructure<AppResources.RawQuote>(array);
                    num++;
                }
                binaryReader.Close();
                fileStream.Close();
            }
        }

        /// <summary>
        /// Writes month and year labels under the visible bars, skipping any label that would start
        /// left of where the previous one ended.
        /// </summary>
        private void DrawDateAxis(Graphics graphics)
        {
            // Any exception raised while drawing is caught and ignored, so the method simply stops
            // labelling.
            try{
                // No labels are drawn when there are no bars or FirstVisibleRecord falls outside
                // Bars.
                bool flag2 = this.Bars == null;
                if (!flag2){
                    bool flag3 = this.Bars.Length <= 0;
                    if (flag3)
                    {
                        return;
                    }
                    bool flag4 = this.FirstVisibleRecord < 0;
                    if (flag4)
                    {
                        return;
                    }
                    bool flag5 = this.FirstVisibleRecord >= this.Bars.Length;
                    if (flag5)
                    {
                        return;
                    }
                    // Nothing is drawn either when the first visible bar has Longitude, Latitude
                    // and Heading all equal.
                    bool flag6 = this.Bars[this.FirstVisibleRecord].Longitude == this.Bars[this.FirstVisibleRecord].Latitude && this.Bars[this.FirstVisibleRecord].Longitude == this.Bars[this.FirstVisibleRecord].Heading && this.Bars[this.FirstVisibleRecord].Latitude == this.Bars[this.FirstVisibleRecord].Heading;
                    if (flag6)
                    {
                        return;
                    }
                    // Id holds an OLE Automation date, which is converted back to a DateTime here.
                    // month and year track the last processed bar, so a later bar gets a label
                    // only when these change.
                    DateTime dateTime = DateTime.FromOADate((double)this.Bars[this.FirstVisibleRecord].Id);
                    int month = dateTime.Month;
                    int year = dateTime.Year;
                    int xpos = this.RecordToX(this.FirstVisibleRecord);
                    // Labels start at the top of the PeriodDisplayHeight strip at the bottom of
                    // chartPanel. Each tick mark is a 3-pixel vertical line.
                    int num = this.chartPanel.Height - this.PeriodDisplayHeight;
                    string text = dateTime.ToString(StringLookup.EmbeddedStringTable.ReadString(12603));
                    string text2 = dateTime.ToString(StringLookup.EmbeddedStringTable.ReadString(9721)).ToCharArray()[0].ToString();
                    graphics.DrawLine(this.gridPen, xpos, num, xpos, num + 3);
                    graphics.DrawString(text + StringLookup.EmbeddedStringTable.ReadString(333) + text2, this.Font, this.textBrush, (float)xpos, (float)num);
                    // size.Width serves as the smallest x at which a later label may be drawn.
                    // Here it starts as the measured width of the label pieces.
                    Size size = TextRenderer.MeasureText(StringLookup.EmbeddedStringTable.ReadString(12608), this.Font) + TextRenderer.MeasureText(StringLookup.EmbeddedStringTable.ReadString(333), this.Font) + TextRenderer.MeasureText(text2, this.Font);
                    // LastVisibleRecord is exclusive. For example, a label drawn at x 100 that is
                    // 40 wide sets the limit to 140. A bar at x 120 is then skipped without
                    // updating month or year.
                    for (int num2 = this.FirstVisibleRecord + 1; num2 < this.LastVisibleRecord; num2++){
                        xpos = this.RecordToX(num2);
                        bool flag7 = xpos < size.Width;
                        if (flag7)
                        {
                            continue;
                        }
                        dateTime = DateTime.FromOADate((double)this.Bars[num2].Id);
                        // A bar in the same month as the last processed bar adds nothing.
                        bool flag9 = month == dateTime.Month;
                        if (flag9)
                        {
                            continue;
                        }
                        bool flag10 = year != dateTime.Year;
                        // On a year change, the longer text label is drawn at this bar without a
                        // tick mark, and the limit moves to its right edge.
                        if (flag10)
                        {
                            text = dateTime.ToString(StringLookup.EmbeddedStringTable.ReadString(12603));
                            graphics.DrawString(text + StringLookup.EmbeddedStringTable.ReadString(333) + text2, this.Font, this.textBrush, (float)xpos, (float)num);
                            size = TextRenderer.MeasureText(StringLookup.EmbeddedStringTable.ReadString(12608), this.Font) + TextRenderer.MeasureText(StringLookup.EmbeddedStringTable.ReadString(333), this.Font) + TextRenderer.MeasureText(text2, this.Font);
                            size.Width = xpos + size.Width;
                        }
                        else
                        {
                            // Otherwise, a month change draws a tick and a one-character label
                            // taken from the first character of the formatted date.
                            bool flag11 = month != dateTime.Month;
                            if (flag11){
                                string s_22 = dateTime.ToString(StringLookup.EmbeddedStringTable.ReadString(9721)).ToCharArray()[0].ToString();
                                graphics.DrawLine(this.gridPen, xpos, num, xpos, num + 3);
                                graphics.DrawString(s_22, this.Font, this.textBrush, (float)xpos, (float)num);
                                size = TextRenderer.MeasureText(s_22, this.Font);
                                size.Width = xpos + size.Width;
                            }
                        }
                        // The remembered month and year advance only for bars that passed both
                        // checks above.
                        month = dateTime.Month;
                        year = dateTime.Year;
                    }
                }
            }
            catch (Exception){
            }
        }

        /// <summary>
        /// Saves layout and option settings, then either lets the form close (when its owner is
        /// closing) or cancels the close and hides it.
        /// </summary>
        private void OnFormClosing(object sender, FormClosingEventArgs e)
        {
            this.SaveLayout();
            this.optionsPanel.SaveSettings();
            // Writes the ShowFloatingData checked state as "True" or "False" into an INI file
            // under IniFolder.
            IniFile iniFile = new IniFile((BroadCastConverterObj.IniFolder + StringLookup.EmbeddedStringTable.ReadString(12613)));
            iniFile.IniWriteValue(StringLookup.EmbeddedStringTable.ReadString(1709), StringLookup.EmbeddedStringTable.ReadString(12648), this.optionsPanel.ShowFloatingData.Checked.ToString());
            int num = -1;
            int num2 = 0;
            // Finds the first ChartForms entry with the same FExch and FCode. num stays -1 when
            // none matches.
            while (num2 < broadCastConverter.ChartForms.Count){
                bool flag = broadCastConverter.ChartForms[num2].FExch == this.FExch;
                if (flag)
                {
                    bool flag2 = broadCastConverter.ChartForms[num2].FCode == this.FCode;
                    if (flag2)
                    {
                        num = num2;
                        break;
                    }
                }
                num2++;
            }
            // On an ordinary close, this chart leaves ChartForms. When the owner is closing it
            // stays in the list, so the loop below records it.
            bool flag3 = num > -1 && e.CloseReason != CloseReason.FormOwnerClosing;
            if (flag3)
            {
                broadCastConverter.ChartForms.RemoveAt(num);
            }
            bool flag4 = e.CloseReason == CloseReason.FormOwnerClosing;
            if (flag4){
                // Rebuilds ChartIni with one line per chart in ChartForms order. Each line holds
                // exchange, code, name and both positions, joined by the same separator string.
                broadCastConverter.ChartIni.Clear();
                for (int i = 0; i < broadCastConverter.ChartForms.Count; i++){
                    FrmChartNew frmChartNew = broadCastConverter.ChartForms[i];
                    broadCastConverter.ChartIni.Add(string.Concat(new object[]{
						frmChartNew.FExch, StringLookup.EmbeddedStringTable.ReadString(330), frmChartNew.FCode, StringLookup.EmbeddedStringTable.ReadString(330), frmChartNew.FName, StringLookup.EmbeddedStringTable.ReadString(330), frmChartNew.FExchPos, StringLookup.EmbeddedStringTable.ReadString(330), frmChartNew.FScripPos
					}));
                }
                // In both branches, a paused broadcastConverter is resumed and isSyncing is set to
                // true.
                bool isPaused = broadCastConverter.IsPaused;
                if (isPaused)
                {
                    this.isSyncing = true;
                    broadCastConverter.IsPaused = false;
                }
                e.Cancel = false;
            }
            else{
                // The close is cancelled, so the form object survives hidden. flFirstTime is set
                // to true and focus returns to the owner if there is one.
                this.flFirstTime = true;
                e.Cancel = true;
                bool isPaused2 = broadCastConverter.IsPaused;
                if (isPaused2)
                {
                    this.isSyncing = true;
                    broadCastConverter.IsPaused = false;
                }
                this.Hide();
                bool flag5 = this.Owner != null;
                if (flag5){
                    this.Owner.Select();
                }
            }
        }

        /// <summary>
        /// Stores the instrument identity used by the tick handlers, builds the bars for
        /// FChartPeriod and requests a repaint.
        /// </summary>
        internal void ShowChart(char exchange, int code, string name, int exchangePos, int scripPos)
        {
            // The title is built from the name, exchange and code placed between fixed strings.
            this.Text = StringLookup.EmbeddedStringTable.ReadString(12681) + name + StringLookup.EmbeddedStringTable.ReadString(12714) + exchange + StringLookup.EmbeddedStringTable.ReadString(9706) + code + StringLookup.EmbeddedStringTable.ReadString(12719);
            this.FExch = exchange;
            this.FCode = code;
            this.FName = name;
            this.FExchPos = exchangePos;
            this.FScripPos = scripPos;
            // Period '7' uses LoadWeeklyBars and then AggregateWeeklyBars. Any other period
            // resizes Bars, then loads seriesList, fills Annotations and aggregates, in that
            // order.
            if (this.FChartPeriod == '7'){
                this.LoadWeeklyBars(exchange, code);
                this.AggregateWeeklyBars(this.FChartPeriod);
            }
            else{
                // Array.Resize keeps existing elements up to maxVisibleBars and creates the array
                // if Bars is null.
                Array.Resize<StringLookup.SensorSample>(ref this.Bars, this.maxVisibleBars);
                this.LoadIntradayBars(exchange, code);
                this.CopyBarsFromCache(exchange, code);
                this.BuildAggregatedBars(this.FChartPeriod);
            }
            // BasicsMinMax runs after the bars are built and before the repaint request.
            this.BasicsMinMax();
            this.chartPanel.Invalidate();
        }

        /// <summary>
        /// Merges a trade tick into the last bar, or starts a new bar when the tick falls in a
        /// different period. Does nothing while DataBarCnt is zero.
        /// </summary>
        internal void ApplyTradeTick(AppResources.OverlayRecord tick)
        {
            bool flag = this.DataBarCnt == 0;
            if (!flag){
                // Casting an OLE date to ushort keeps only its whole-day part, so GetPeriodKey
                // sees day numbers. For example, 45000.6 becomes 45000.
                int num = this.GetPeriodKey((ushort)this.Bars[this.DataBarCnt - 1].Id, this.FChartPeriod);
                // The tick time is BaseDate plus TrailingInt seconds.
                int num2 = this.GetPeriodKey((ushort)this.BaseDate.AddSeconds((double)tick.TrailingInt).ToOADate(), this.FChartPeriod);
                bool flag2 = num != num2;
                // A new period shifts the first DataBarCnt bars left by one slot, dropping
                // Bars[0]. The bar count and window size stay the same.
                if (flag2){
                    int i = 1;
                    while (i < this.DataBarCnt){
                        this.Bars[i - 1].Id = this.Bars[i].Id;
                        this.Bars[i - 1].Altitude = this.Bars[i].Altitude;
                        this.Bars[i - 1].Longitude = this.Bars[i].Longitude;
                        this.Bars[i - 1].Latitude = this.Bars[i].Latitude;
                        this.Bars[i - 1].Heading = this.Bars[i].Heading;
                        this.Bars[i - 1].Ticks = this.Bars[i].Ticks;
                        i++;
                    }
                    // The new last bar takes the tick's date truncated to a whole day. Its other
                    // values come from the scrip's BidOffer at FExchPos and FScripPos, not from
                    // the tick.
                    this.Bars[this.DataBarCnt - 1].Id = (int)this.BaseDate.AddSeconds((double)tick.TrailingInt).ToOADate();
                    this.Bars[this.DataBarCnt - 1].Altitude = this.Exchanges[this.FExchPos].ScripRecords[this.FScripPos].BidOffer.PitchValue;
                    this.Bars[this.DataBarCnt - 1].Longitude = this.Exchanges[this.FExchPos].ScripRecords[this.FScripPos].BidOffer.RollValue;
                    this.Bars[this.DataBarCnt - 1].Latitude = this.Exchanges[this.FExchPos].ScripRecords[this.FScripPos].BidOffer.YawValue;
                    this.Bars[this.DataBarCnt - 1].Heading = this.Exchanges[this.FExchPos].ScripRecords[this.FScripPos].BidOffer.LastRate;
                    this.Bars[this.DataBarCnt - 1].Ticks = this.Exchanges[this.FExchPos].ScripRecords[this.FScripPos].BidOffer.Counter;
                }
                else{
                    // In the same period, Heading becomes the tick value, Latitude only moves down
                    // and Longitude only moves up to include it, and Counter is added to Ticks.
                    // For example, Latitude 10 and Longitude 12 with a tick of 13 give Latitude 10
                    // and Longitude 13.
                    this.Bars[this.DataBarCnt - 1].Id = (int)this.BaseDate.AddSeconds((double)tick.TrailingInt).ToOADate();
                    this.Bars[this.DataBarCnt - 1].Heading = tick.Scalar;
                    bool flag3 = tick.Scalar < this.Bars[this.DataBarCnt - 1].Latitude;
                    if (flag3)
                    {
                        this.Bars[this.DataBarCnt - 1].Latitude = tick.Scalar;
                    }
                    bool flag4 = tick.Scalar > this.Bars[this.DataBarCnt - 1].Longitude;
                    if (flag4)
                    {
                        this.Bars[this.DataBarCnt - 1].Longitude = tick.Scalar;
                    }
                    this.Bars[this.DataBarCnt - 1].Ticks = this.Bars[this.DataBarCnt - 1].Ticks + tick.Counter;
                }
                // Both branches refresh the value range and then repaint.
                this.BasicsMinMax();
                this.chartPanel.Invalidate();
            }
        }

        /// <summary>
        /// Applies the same bar logic as ApplyTradeTick to an IBcastCompleteRec, using Time, LTP
        /// and LTQ. It also returns early when Bars is null or empty.
        /// </summary>
        internal void ApplyBroadcastTick(IBcastCompleteRec tick)
        {
            bool flag = this.DataBarCnt == 0;
            if (!flag){
                bool flag2 = this.Bars == null || this.Bars.Length == 0;
                if (!flag2){
                    int num = this.GetPeriodKey((ushort)this.Bars[this.DataBarCnt - 1].Id, this.FChartPeriod);
                    // The tick time is BaseDate plus Time seconds, truncated to a day number
                    // before the key is computed.
                    int num2 = this.GetPeriodKey((ushort)this.BaseDate.AddSeconds((double)tick.Time).ToOADate(), this.FChartPeriod);
                    bool flag3 = num != num2;
                    // A different period shifts the window left and seeds the new last bar from
                    // BidOffer rather than from LTP.
                    if (flag3){
                        int i = 1;
                        while (i < this.DataBarCnt){
                            this.Bars[i - 1].Id = this.Bars[i].Id;
                            this.Bars[i - 1].Altitude = this.Bars[i].Altitude;
                            this.Bars[i - 1].Longitude = this.Bars[i].Longitude;
                            this.Bars[i - 1].Latitude = this.Bars[i].Latitude;
                            this.Bars[i - 1].Heading = this.Bars[i].Heading;
                            this.Bars[i - 1].Ticks = this.Bars[i].Ticks;
                            i++;
                        }
                        this.Bars[this.DataBarCnt - 1].Id = (int)this.BaseDate.AddSeconds((double)tick.Time).ToOADate();
                        this.Bars[this.DataBarCnt - 1].Altitude = this.Exchanges[this.FExchPos].ScripRecords[this.FScripPos].BidOffer.PitchValue;
                        this.Bars[this.DataBarCnt - 1].Longitude = this.Exchanges[this.FExchPos].ScripRecords[this.FScripPos].BidOffer.RollValue;
                        this.Bars[this.DataBarCnt - 1].Latitude = this.Exchanges[this.FExchPos].ScripRecords[this.FScripPos].BidOffer.YawValue;
                        this.Bars[this.DataBarCnt - 1].Heading = this.Exchanges[this.FExchPos].ScripRecords[this.FScripPos].BidOffer.LastRate;
                        this.Bars[this.DataBarCnt - 1].Ticks = this.Exchanges[this.FExchPos].ScripRecords[this.FScripPos].BidOffer.Counter;
                    }
                    else{
                        // The same period updates the last bar in place: LTP becomes Heading and
                        // widens Latitude or Longitude when it lies outside them, and LTQ is added
                        // to Ticks.
                        this.Bars[this.DataBarCnt - 1].Id = (int)this.BaseDate.AddSeconds((double)tick.Time).ToOADate();
                        this.Bars[this.DataBarCnt - 1].Heading = tick.LTP;
                        bool flag4 = tick.LTP < this.Bars[this.DataBarCnt - 1].Latitude;
                        if (flag4)
                        {
                            this.Bars[this.DataBarCnt - 1].Latitude = tick.LTP;
                        }
                        bool flag5 = tick.LTP > this.Bars[this.DataBarCnt - 1].Longitude;
                        if (flag5)
                        {
                            this.Bars[this.DataBarCnt - 1].Longitude = tick.LTP;
                        }
                        this.Bars[this.DataBarCnt - 1].Ticks = this.Bars[this.DataBarCnt - 1].Ticks + tick.LTQ;
                    }
                    this.BasicsMinMax();
                    this.chartPanel.Invalidate();
                }
            }
        }
    }
}
