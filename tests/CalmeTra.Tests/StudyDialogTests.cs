using System.Linq;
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

            Assert.Equal((int)TNewStudies.Average, chart.Series[2].StudyType);
            Assert.False(dialog.Visible);
            Assert.True(chart.Enabled);
            chart.Close();
        }

        [Fact]
        public void EveryBoxOfEveryPageStandsBesideItsCaptionOrBelowThemAll()
        {
            ColorPickerForm dialog = new FrmChartNew('D', ChartTests.Converter()).ChartData;
            System.Reflection.MethodInfo click = typeof(ColorPickerForm).GetMethod("HandleStudyCellClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
            dialog.Show();
            for (int row = 0; row < dialog.ResultsGrid.RowCount; row++)
            {
                // the two strategy pages are pages of their own (Strategy Basic needs studies on the chart to open)
                if (dialog.ResultsGrid[0, row].Value.ToString().StartsWith("Strategy"))
                    continue;
                dialog.MainTabs.SelectedIndex = 0;
                // a caption the page shows without giving it its words would show an earlier page's
                foreach (Label caption in dialog.Controls.Controls.OfType<Label>())
                    caption.Text = "";
                dialog.ResultsGrid.CurrentCell = dialog.ResultsGrid[0, row];
                click.Invoke(dialog, new object[] { dialog.ResultsGrid, null });
                dialog.MainTabs.SelectedIndex = 1;
                // the caption and box columns (right of them: colour, plot style and pane, the same on every page)
                Control[] shown = dialog.Controls.Controls.Cast<Control>().Where(c => c.Visible && c.Left < 475).ToArray();
                int belowCaptions = shown.Where(c => c is Label).Select(c => c.Bottom).DefaultIfEmpty(0).Max();
                Assert.True(shown.OfType<Label>().All(l => l.Text != ""), dialog.StudyKind + ": a caption without its page's words");
                bool everyCaptionHasABox = shown.Where(c => c is Label).All(l => shown.Any(c => !(c is Label) && c.Top == l.Top - 2));
                foreach (Control box in shown.Where(c => !(c is Label)))
                {
                    string where = dialog.StudyKind + ": " + box.Name + " at " + box.Top;
                    Assert.True(shown.Count(c => !(c is Label) && c.Top == box.Top) == 1, where + " shares its row");
                    Assert.True(shown.Any(c => c is Label && c.Top - 2 == box.Top) || box.Top >= belowCaptions && everyCaptionHasABox, where + " has no caption");
                }
            }
        }
    }
}
