using System;
using System.IO;
using System.Windows.Forms;
using ColorPickerUi;
using Xunit;

namespace CalmeTra.Tests
{
    public class ChartDialogTests
    {
        private static FrmChartNew OpenChart(char period)
        {
            return new FrmChartNew(period, ChartTests.Converter());
        }

        [Fact]
        public void ChartSettingsSaveAndReloadThroughTheirIniAndSetTheChartFlags()
        {
            string folder = BroadCastConverterObj.IniFolder;
            BroadCastConverterObj.IniFolder = Path.Combine(Path.GetTempPath(), "chartdlg" + Guid.NewGuid().ToString("N")) + "/";
            try
            {
                FrmChartNew chart = OpenChart('D');
                ChartSettingsForm settings = new ChartSettingsForm(chart);
                settings.ShowGrid.Checked = true;
                settings.ShowHighLow.Checked = false;
                settings.DayCount.Value = 5;
                settings.ChartTypeCombo.SelectedIndex = 1;
                settings.SaveSettings();

                chart.isCrosshairVisible = false;
                ChartSettingsForm reloaded = new ChartSettingsForm(chart);
                reloaded.LoadSettings();
                Assert.True(reloaded.ShowGrid.Checked);
                Assert.False(reloaded.ShowHighLow.Checked);
                Assert.Equal(5, (int)reloaded.DayCount.Value);
                Assert.Equal(1, reloaded.ChartTypeCombo.SelectedIndex);
                Assert.True(chart.isCrosshairVisible);
            }
            finally
            {
                BroadCastConverterObj.IniFolder = folder;
            }
        }

        [Fact]
        public void DataTableListsTheChartBarsNewestFirst()
        {
            FrmChartNew chart = OpenChart('D');
            DateTime day = new DateTime(2024, 3, 1);
            chart.Bars = new[]
            {
                new SensorSample { Id = (int)day.ToOADate(), Altitude = 10, Longitude = 12, Latitude = 9, Heading = 11, Ticks = 500 },
                new SensorSample { Id = (int)day.AddDays(1).ToOADate(), Altitude = 11, Longitude = 13, Latitude = 10.5f, Heading = 12.5f, Ticks = 700 }
            };
            chart.FNextRHSBarTick = 1;
            chart.FChartPeriod = 'D';
            chart.Indicator.PopulateRows();

            DataGridView grid = (DataGridView)chart.Indicator.Controls.Find("dgData", true)[0];
            Assert.Equal(2, grid.RowCount);
            Assert.Equal("02.03.2024", grid[0, 0].Value);
            Assert.Equal(12.5f.ToString("N5"), grid[4, 0].Value);
            Assert.Equal(13f.ToString("N5"), grid[2, 0].Value);
            Assert.Equal(500L, grid[5, 1].Value);
        }

        [Fact]
        public void LevelEntryReturnsTheFiveLevels()
        {
            ValueEntryForm levels = new ValueEntryForm();
            Form chart = new Form();
            chart.Show();
            string[] entered = { "38.2", "50", "61.8", "100", "161.8" };
            int[] tabOrder = { 9, 10, 11, 15, 17 };
            levels.Shown += (s, e) =>
            {
                foreach (Control c in levels.Controls)
                {
                    int at = Array.IndexOf(tabOrder, c.TabIndex);
                    if (c is TextBox && at >= 0) c.Text = entered[at];
                }
                foreach (Control c in levels.Controls)
                {
                    if (c is Button && c.Text == "OK") ((Button)c).PerformClick();
                }
            };
            levels.ShowDialog(chart);
            Assert.Equal(new[] { 38.2f, 50f, 61.8f, 100f, 161.8f },
                new[] { levels.FirstValue, levels.SecondValue, levels.ThirdValue, levels.FourthValue, levels.FifthValue });
            Assert.False(levels.Visible);
            Assert.True(chart.Enabled);
            chart.Close();
        }
    }
}
