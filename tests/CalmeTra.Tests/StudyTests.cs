using System.Drawing;
using ColorPickerUi;
using Xunit;

namespace CalmeTra.Tests
{
    public class StudyTests
    {
        [Fact]
        public void MovingAverageStudyFromTheDialogIsComputedOnTheChartBars()
        {
            FrmChartNew chart = new FrmChartNew('D', ChartTests.Converter());
            float[] closes = { 10, 11, 12, 14, 18, 20 };
            chart.Bars = new SensorSample[closes.Length];
            for (int i = 0; i < closes.Length; i++)
                chart.Bars[i] = new SensorSample { Id = 45000 + i, Altitude = closes[i], Longitude = closes[i] + 1, Latitude = closes[i] - 1, Heading = closes[i], Ticks = 100 };
            chart.FNextRHSBarTick = closes.Length - 1;

            ColorPickerForm dialog = chart.ChartData;
            dialog.FirstIndex = 1;      // input: close
            dialog.SecondIndex = 0;     // simple average
            dialog.StartDateText = "3"; // period
            dialog.EndDateText = "0";   // shift
            chart.Create_StudiesChart(TNewStudies.Average, 0, Color.Red, Color.Blue, 0, 0);

            Assert.Equal((int)TNewStudies.Average, chart.Series[2].StudyType);
            Assert.True(chart.Series[2].Flag14);
            float[] sma = chart.Indicators[2].Styles[0].Widths;
            Assert.Equal(11f, sma[2], 3);
            Assert.Equal(37f / 3f, sma[3], 3);
            Assert.Equal(52f / 3f, sma[5], 3);
        }

        [Fact]
        public void RsiPeriodFromTheDialogGoesToTheFieldTheRsiMethodReads()
        {
            FrmChartNew chart = new FrmChartNew('D', ChartTests.Converter());
            float[] closes = { 10, 11, 10, 12, 13, 12, 14 };
            chart.Bars = new SensorSample[closes.Length];
            for (int i = 0; i < closes.Length; i++)
                chart.Bars[i] = new SensorSample { Id = 45000 + i, Altitude = closes[i], Longitude = closes[i] + 1, Latitude = closes[i] - 1, Heading = closes[i], Ticks = 100 };
            chart.FNextRHSBarTick = closes.Length - 1;

            ColorPickerForm dialog = chart.ChartData;
            dialog.FirstIndex = 1;      // input: close
            dialog.StartDateText = "3"; // period, the only value the RSI page shows
            chart.Create_StudiesChart(TNewStudies.Relative_Strength_Index, 2, Color.Red, Color.Blue, 0, 0);

            Assert.Equal(3, chart.Series[2].Variant243C.Period);
            Assert.Equal("Relative Strength Index (3)", chart.MakeStudyDesc(2));
            float[] rsi = chart.Indicators[2].Styles[0].Widths;
            // bar 6: up moves over bars 4..6 = 1,0,2 -> 1; down moves = 0,1,0 -> 1/3; RSI = 100 - 100 / (1 + 3) = 75
            Assert.Equal(75f, rsi[6], 3);
        }

        [Fact]
        public void MacdAndAtrBandAveragesFollowTheirPagesTypeBoxes()
        {
            FrmChartNew chart = new FrmChartNew('D', ChartTests.Converter());
            float[] closes = { 10, 12, 11, 14 };
            chart.Bars = new SensorSample[closes.Length];
            for (int i = 0; i < closes.Length; i++)
                chart.Bars[i] = new SensorSample { Id = 45000 + i, Altitude = closes[i], Longitude = closes[i] + 1, Latitude = closes[i] - 1, Heading = closes[i], Ticks = 100 };
            chart.FNextRHSBarTick = closes.Length - 1;
            chart.LastVisibleRecord = closes.Length;
            ColorPickerForm dialog = chart.ChartData;
            dialog.FirstIndex = 1;       // input: close
            dialog.StartDateText = "1";  // short period
            dialog.EndDateText = "3";    // long period
            dialog.SymbolText = "2";     // signal period
            dialog.SecondIndex = 1;      // Short Avg.: exponential
            dialog.AlignSelector = 0;    // signal Avg. Type: simple
            chart.Create_StudiesChart(TNewStudies.MACD, 2, Color.Red, Color.Blue, 0, 0);

            // EMA3 of the closes: 10, 11, 11, 12.5; the line at bar 3 = 14 - 12.5; its simple 2-bar signal = (0 + 1.5) / 2
            Assert.Equal(1.5f, chart.Indicators[2].Styles[0].Widths[3], 3);
            Assert.Equal(0.75f, chart.Indicators[2].Styles[1].Widths[3], 3);

            dialog.StartDateText = "2";
            chart.Create_StudiesChart(TNewStudies.ATR_Band, 0, Color.Red, Color.Blue, 0, 0);
            float exponential = chart.Indicators[3].Styles[0].Widths[3];
            dialog.SecondIndex = 0;
            chart.Create_StudiesChart(TNewStudies.ATR_Band, 0, Color.Red, Color.Blue, 0, 0);
            Assert.NotEqual(exponential, chart.Indicators[4].Styles[0].Widths[3]);
        }

        [Fact]
        public void DirectionalRatingTrueRangeTakesAGapDownFromThePreviousClose()
        {
            FrmChartNew chart = new FrmChartNew('D', ChartTests.Converter());
            // bar 1 gaps down: high 92, low 88 under the previous close 100
            float[] closes = { 100, 90, 91 };
            chart.Bars = new SensorSample[closes.Length];
            for (int i = 0; i < closes.Length; i++)
                chart.Bars[i] = new SensorSample { Id = 45000 + i, Altitude = closes[i], Longitude = closes[i] + 2, Latitude = closes[i] - 2, Heading = closes[i], Ticks = 100 };
            chart.FNextRHSBarTick = closes.Length - 1;
            chart.LastVisibleRecord = closes.Length;

            ColorPickerForm dialog = chart.ChartData;
            dialog.StartDateText = "1"; // period
            chart.Create_StudiesChart(TNewStudies.Directional_Movement_Index_Rating, 2, Color.Red, Color.Blue, 0, 0);

            // bar 1: -DM = 98 - 88 = 10, true range = 100 - 88 = 12 (not the bar's own range 4); -DI = 10 / 12 * 100
            Assert.Equal(1000f / 12f, chart.Indicators[2].Styles[1].Widths[1], 3);
        }

        [Fact]
        public void OnBalanceVolumeCarriesItsTotalOverAnUnchangedClose()
        {
            FrmChartNew chart = new FrmChartNew('D', ChartTests.Converter());
            float[] closes = { 10, 10, 11 };
            chart.Bars = new SensorSample[closes.Length];
            for (int i = 0; i < closes.Length; i++)
                chart.Bars[i] = new SensorSample { Id = 45000 + i, Altitude = closes[i], Longitude = closes[i] + 1, Latitude = closes[i] - 1, Heading = closes[i], Ticks = 100 };
            chart.FNextRHSBarTick = closes.Length - 1;
            chart.LastVisibleRecord = closes.Length;
            chart.Create_StudiesChart(TNewStudies.On_Balance_Volume, 2, Color.Red, Color.Blue, 0, 0);

            // bar 1 closes unchanged: the total stays 100; bar 2 closes up: 100 + 100
            Assert.Equal(200f, chart.Indicators[2].Styles[0].Widths[2]);
        }

        [Fact]
        public void PivotLevelsFromThePreviousBarAreDrawnAtTheirPrices()
        {
            BroadCastConverterObj bc = ChartTests.Converter();
            // daily file of RELIANCE (2885, as ChartTests.Converter() lists it); the previous bar: high 110, low 90, close 100
            // -> P 100, R1 110, R2 120, S1 90, S2 80
            QuoteFloats[] quotes =
            {
                new QuoteFloats { Level = (ushort)new System.DateTime(2024, 3, 6).ToOADate(), Open = 100, High = 105, Low = 95, Close = 100, Volume = 1000 },
                new QuoteFloats { Level = (ushort)new System.DateTime(2024, 3, 7).ToOADate(), Open = 100, High = 110, Low = 90, Close = 100, Volume = 1000 },
                new QuoteFloats { Level = (ushort)new System.DateTime(2024, 3, 8).ToOADate(), Open = 100, High = 125, Low = 75, Close = 100, Volume = 1000 },
            };
            using (System.IO.FileStream fs = new System.IO.FileStream(ErrorLogger._EODFilePath('N', 2885), System.IO.FileMode.Create))
                foreach (QuoteFloats q in quotes)
                    fs.Write(ErrorLogger.ToBytes(q), 0, System.Runtime.InteropServices.Marshal.SizeOf(typeof(QuoteFloats)));
            FrmChartNew chart = new FrmChartNew('D', bc);
            chart.LoadChart('N', 2885, "RELIANCE", 'D');
            chart.isLogScale = true; // the settings' pivot box
            chart.Size = new Size(600, 500);
            Bitmap bmp = new Bitmap(chart.chartPanel.Width, chart.chartPanel.Height);
            chart.chartPanel.DrawToBitmap(bmp, new Rectangle(0, 0, bmp.Width, bmp.Height));

            System.Reflection.MethodInfo toY = typeof(FrmChartNew).GetMethod("PriceToY", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
            System.Func<float, Color, bool> lineAt = (price, color) =>
            {
                int y = (int)toY.Invoke(chart, new object[] { price, 0 });
                for (int x = 0; x < 50; x++)
                    if (bmp.GetPixel(x, y).ToArgb() == color.ToArgb())
                        return true;
                return false;
            };
            Assert.True(lineAt(120f, chart.downPen2.Color), "R2 line at 120");
            Assert.True(lineAt(90f, Color.Yellow), "S1 line at 90");
            Assert.True(lineAt(80f, Color.Blue), "S2 line at 80");
            Assert.False(lineAt(120f, Color.Yellow), "S1 line at 120");
        }

        [Fact]
        public void ThePageDefaultsReachTheStudyInThePageOrderWithoutOpeningTheValuesTab()
        {
            FrmChartNew chart = new FrmChartNew('D', ChartTests.Converter());
            chart.Bars = new SensorSample[40];
            for (int i = 0; i < chart.Bars.Length; i++)
                chart.Bars[i] = new SensorSample { Id = 45000 + i, Altitude = 100 + i % 7, Longitude = 102 + i % 7, Latitude = 98 + i % 5, Heading = 100 + i % 6, Ticks = 100 };
            chart.FNextRHSBarTick = chart.Bars.Length - 1;
            chart.LastVisibleRecord = chart.Bars.Length;
            ColorPickerForm dialog = chart.ChartData;
            System.Reflection.BindingFlags flags = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
            dialog.Show();
            foreach (TNewStudies study in new[] { TNewStudies.Average, TNewStudies.Relative_Strength_Index, TNewStudies.MACD })
            {
                for (int row = 0; row < dialog.ResultsGrid.RowCount; row++)
                    if ((string)dialog.ResultsGrid[0, row].Value == study.ToString().Replace('_', ' '))
                        dialog.ResultsGrid.CurrentCell = dialog.ResultsGrid[0, row];
                typeof(ColorPickerForm).GetMethod("HandleStudyCellClick", flags).Invoke(dialog, new object[] { dialog.ResultsGrid, null });
                dialog.MainTabs.SelectedIndex = 0;
                typeof(ColorPickerForm).GetMethod("ApplyButtonClick", flags).Invoke(dialog, new object[] { null, null });
                dialog.Show();
            }
            Assert.Equal("Average (10,0)", chart.MakeStudyDesc(2));
            Assert.NotEqual(0f, chart.Indicators[2].Styles[0].Widths[20]);
            Assert.Equal("Relative Strength Index (14)", chart.MakeStudyDesc(3));
            Assert.Equal("MACD (9,26,9)", chart.MakeStudyDesc(4));
        }

        [Fact]
        public void EveryStudyTheDialogOffersComputesALine()
        {
            FrmChartNew chart = new FrmChartNew('D', ChartTests.Converter());
            int n = 120;
            chart.Bars = new SensorSample[n];
            for (int i = 0; i < n; i++)
            {
                float close = 100f + 10f * (float)System.Math.Sin(i / 4.0) + i * 0.2f + (i == 40 ? 8f : 0f);
                float open = i == 0 ? close : chart.Bars[i - 1].Heading;
                chart.Bars[i] = new SensorSample { Id = 45000 + i, Altitude = open, Longitude = System.Math.Max(open, close) + 1 + i % 3, Latitude = System.Math.Min(open, close) - 1 - i % 2, Heading = close, Ticks = 1000 + i * 37 % 500 };
            }
            chart.FNextRHSBarTick = n - 1;
            chart.LastVisibleRecord = n;
            ColorPickerForm dialog = chart.ChartData;
            System.Reflection.BindingFlags flags = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
            System.Reflection.MethodInfo click = typeof(ColorPickerForm).GetMethod("HandleStudyCellClick", flags);
            System.Reflection.MethodInfo apply = typeof(ColorPickerForm).GetMethod("ApplyButtonClick", flags);
            // Last Two Signals To Rate needs signal lines as inputs (prices exit on every bar)
            TNewStudies[] stillOpen = { TNewStudies.Last_Two_Singals_To_Rate };
            System.Collections.Generic.List<string> idle = new System.Collections.Generic.List<string>();
            for (int row = 0; row < dialog.ResultsGrid.RowCount; row++)
            {
                dialog.Show();
                dialog.ResultsGrid.CurrentCell = dialog.ResultsGrid[0, row];
                click.Invoke(dialog, new object[] { dialog.ResultsGrid, null });
                dialog.MainTabs.SelectedIndex = 1;
                TNewStudies study = dialog.StudyKind;
                if (study >= TNewStudies.Strategy_Basic && study <= TNewStudies.XavierTGS || System.Array.IndexOf(stillOpen, study) >= 0)
                    continue;
                chart.Series[2].Flag14 = false;
                apply.Invoke(dialog, new object[] { null, null });
                bool computed = false;
                foreach (ColorStyle line in chart.Indicators[2].Styles)
                    computed |= line.Widths != null && System.Array.Exists(line.Widths, v => !float.IsNaN(v));
                if (!computed)
                    idle.Add(chart.MakeStudyDesc(2));
            }
            Assert.True(idle.Count == 0, string.Join("; ", idle));
        }
    }
}
