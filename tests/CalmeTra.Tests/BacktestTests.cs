using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using ColorPickerUi;
using Xunit;

namespace CalmeTra.Tests
{
    public class BacktestTests
    {
        [Fact]
        public void StrategyStudyListsTheTradesSimulateTrades2Computes()
        {
            FrmChartNew chart = new FrmChartNew('D', ChartTests.Converter());
            float[] closes = { 100, 101, 103, 99, 104, 108, 102, 97, 101, 106, 110, 104 };
            chart.Bars = new SensorSample[closes.Length];
            for (int i = 0; i < closes.Length; i++)
                chart.Bars[i] = new SensorSample { Id = 45000 + i, Altitude = closes[i], Longitude = closes[i] + 1, Latitude = closes[i] - 1, Heading = closes[i], Ticks = 100 };
            chart.FNextRHSBarTick = closes.Length - 1;

            // strategy page: long entry on every bar (Close), stop 2 %, target 3 %; money: 100000 a side, 0.1 % cost
            ColorPickerForm dialog = chart.ChartData;
            dialog.LoadEffectValues(0, 0, 0, 0, 1, 2, 0, 0, 0, 0, 0, 0, 2, 1, 1, 1f, 0f, 0f, 0f, 0f, 0f, 0, 1, 0f, 1, 0f, 0f, 0f, 5, 1, 0, Color.LimeGreen, Color.Red, -1);
            dialog.Details.FirstStudy.SelectedIndex = 1;
            dialog.Details.HRel.Value = 2;
            dialog.Details.VRel.Value = 3;
            dialog.StrategySettings.Rnd_Trip_Transactn_Cost.Value = 0.1m;
            chart.Create_StudiesChart(TNewStudies.Strategy_Pro, 0, Color.LimeGreen, Color.Red, 0, 0);

            LegacyQuoteRecord settings = chart.Series[2].Variant243H;
            Assert.Equal(2f, settings.High);
            Assert.Equal(3f, settings.Open);
            Assert.Equal(100000f, settings.BidRate);
            Assert.Equal(0.1f, settings.Limit, 3);

            float[] highs = new float[closes.Length], lows = new float[closes.Length];
            int[] times = new int[closes.Length];
            for (int i = 0; i < closes.Length; i++)
            {
                highs[i] = closes[i] + 1;
                lows[i] = closes[i] - 1;
                times[i] = 45000 + i;
            }
            LongRecord[] expected;
            TradeSimulator.SimulateTrades2(new[] { (float[])closes.Clone() }, null, null, null, null, null, new float[2][], new[] { closes, closes },
                highs, lows, closes, highs, lows, times, settings, 'D', 2, 2, 2, 2, 2, 2, out expected);
            Assert.NotEmpty(expected);

            typeof(FrmChartNew).GetMethod("OpenStudyChart", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(chart, null);
            ChartDataExportForm list = (ChartDataExportForm)typeof(FrmChartNew).GetField("chartForm", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(chart);
            DataGridView grid = list.SecondaryGrid;
            Assert.Equal(expected.Length, grid.RowCount);
            for (int i = 0; i < expected.Length; i++)
            {
                Assert.Equal(expected[i].Sequence, grid[1, i].Value);
                Assert.Equal(System.Math.Round((double)expected[i].Scale, 2), grid[5, i].Value);
                Assert.Equal(System.Math.Round((double)expected[i].Rate, 2), grid[6, i].Value);
                Assert.Equal(new string(expected[i].Label, 0, expected[i].Status), grid[8, i].Value);
                // brokerage (0.1 % of the entry value) and net P/L = gross P/L - brokerage
                double gross = (double)grid[9, i].Value, brokerage = (double)grid[17, i].Value;
                Assert.Equal(System.Math.Round(expected[i].Scale * expected[i].Ticks * 0.001, 2), brokerage, 2);
                Assert.Equal(gross - brokerage, (double)grid[11, i].Value, 0.011);
            }
        }
    }
}
