using System.Windows.Forms;
using ColorPickerUi;
using Xunit;

namespace CalmeTra.Tests
{
    public class StudyDialogTests
    {
        [Fact]
        public void ApplyInTheStudyDialogAddsTheStudyAndGivesTheChartBack()
        {
            FrmChartNew chart = new FrmChartNew('D', ChartTests.Converter());
            chart.Show();
            ColorPickerForm dialog = chart.ChartData;
            dialog.LoadStudyPage(TNewStudies.Average, new UshortTable(), new float[0]);
            Timer apply = new Timer { Interval = 200 };
            apply.Tick += (s, e) => { apply.Stop(); dialog.ApplyButton.PerformClick(); };
            apply.Start();
            dialog.ShowChartDialog(chart);

            Assert.Equal((int)TNewStudies.Average, chart.Series[2].Int92);
            Assert.False(dialog.Visible);
            Assert.True(chart.Enabled);
            chart.Close();
        }
    }
}
