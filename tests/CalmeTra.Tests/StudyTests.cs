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
    }
}
