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

            Assert.Equal((int)TNewStudies.Average, chart.Series[2].Int92);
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
            System.Console.WriteLine(string.Join(" ", rsi));
            // bar 6: up moves over bars 4..6 = 1,0,2 -> 1; down moves = 0,1,0 -> 1/3; RSI = 100 - 100 / (1 + 3) = 75
            Assert.Equal(75f, rsi[6], 3);
        }

        [Fact]
        public void EveryStudyTheDialogOffersComputesALine()
        {
            FrmChartNew chart = new FrmChartNew('D', ChartTests.Converter());
            int n = 80;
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
            // still open: no indicator method found for them, or their page gives no period (see the report)
            TNewStudies[] stillOpen = { TNewStudies.Average, TNewStudies.Three_Averages, TNewStudies.Double_Exponential_Moving_Average, TNewStudies.Days_High, TNewStudies.Days_Low,
                TNewStudies.Dynamic_Momentum_Index, TNewStudies.Volume_Weighted_Average_Price, TNewStudies.Signal_Reentry, TNewStudies.Saudagar_ATT, TNewStudies.RSquared,
                TNewStudies.Noise_Percent_Free_Rate, TNewStudies.Last_Two_Singals_To_Rate, TNewStudies.Volatility_Trail_StopLoss_in_Rs };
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
