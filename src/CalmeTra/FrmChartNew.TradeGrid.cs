/*
 * Fills the secondary grid of the chart form with one row per entry of barSeries, writing each
 * entry's raw fields and a set of derived figures into fixed column indexes. Each derived amount
 * is a price difference against Scale, scaled by Ticks or turned into a percent of Scale. The sign
 * of every difference depends on whether Kind is zero. Two combined figures at the end come from
 * CombineDeviations and CombineAverageDeviations, which take the unrounded percentages worked out
 * for that row.
 */
using System;
using System.IO;
using System.Windows.Forms;
using ColorPickerUi;
using nsoftware.IPWorks;


namespace CalmeTra
{
    public partial class FrmChartNew : Form
    {
        
        
        private void FillGrid(int seriesIndex)
        {
            int a = 0;
            // Clearing first and then setting RowCount leaves exactly barSeries.Length empty rows,
            // so every cell indexed by a below already exists.
            chartForm.SecondaryGrid.Rows.Clear();
            chartForm.SecondaryGrid.RowCount = barSeries.Length;
            for (int i = 0; i < barSeries.Length; i++)
            {
                float dopt = (barSeries[i].Rate - barSeries[i].Scale) * barSeries[i].Ticks;
                float ddav = (barSeries[i].Scale - barSeries[i].Rate) * barSeries[i].Ticks;
                float tStart, dtPmDop, tavgpmdop;
                chartForm.SecondaryGrid[0, a].Value = FName;
                chartForm.SecondaryGrid[1, a].Value = barSeries[i].Sequence;
                chartForm.SecondaryGrid[2, a].Value = GetKindText(barSeries[i].Kind);
                chartForm.SecondaryGrid[3, a].Value = barSeries[i].Ticks;
                // Width and Height hold OLE Automation dates as floats and are shown with
                // millisecond precision.
                chartForm.SecondaryGrid[4, a].Value = DateTime.FromOADate((double) barSeries[i].Width).ToString("yyyy-MM-dd HH:mm:ss.fff");
                chartForm.SecondaryGrid[5, a].Value = Math.Round((double) barSeries[i].Scale, 2);
                chartForm.SecondaryGrid[6, a].Value = Math.Round((double) barSeries[i].Rate, 2);
                chartForm.SecondaryGrid[7, a].Value = DateTime.FromOADate((double) barSeries[i].Height).ToString("yyyy-MM-dd HH:mm:ss.fff");
                // Shows the first Status characters of Label; a Status larger than the array
                // throws ArgumentOutOfRangeException.
                chartForm.SecondaryGrid[8, a].Value = new string(barSeries[i].Label, 0, (int) barSeries[i].Status);
                // The two branches compute the same columns with each difference reversed. Example
                // with Kind 0, Scale 100, Rate 110, Ticks 5, Limit 0.2: column 9 is 50, column 10
                // is 10, column 17 is 100*5*0.2*0.01 = 1, and column 11 is 49. A Scale of zero
                // makes the float percentages infinite or NaN instead of throwing.
                if (barSeries[i].Kind == 0)
                {
                    chartForm.SecondaryGrid[9, a].Value = Math.Round((double)dopt, 2);
                    chartForm.SecondaryGrid[10, a].Value = Math.Round((double)((barSeries[i].Rate - barSeries[i].Scale) / barSeries[i].Scale * 100F), 2);
                    // tStart, dtPmDop and tavgpmdop keep the unrounded values shown in columns 10,
                    // 20 and 14 so the combining calls at the end are not fed rounded numbers.
                    tStart = (barSeries[i].Rate - barSeries[i].Scale) / barSeries[i].Scale * 100F;
                    chartForm.SecondaryGrid[11, a].Value =
                        Math.Round(dopt - barSeries[i].Scale * barSeries[i].Ticks * Series[seriesIndex].Variant243H.Limit * 0.01, 2);
                    chartForm.SecondaryGrid[20, a].Value = Math.Round((double)((barSeries[i].Scale - barSeries[i].Bottom) / barSeries[i].Scale * 100F), 2);
                    dtPmDop = (barSeries[i].Scale - barSeries[i].Bottom) / barSeries[i].Scale * 100F;
                    chartForm.SecondaryGrid[13, a].Value = Math.Round((double)((barSeries[i].Left - barSeries[i].Scale) * barSeries[i].Ticks), 2);
                    chartForm.SecondaryGrid[14, a].Value = Math.Round((double)((barSeries[i].Left - barSeries[i].Scale) / barSeries[i].Scale * 100F), 2);
                    tavgpmdop = (barSeries[i].Left - barSeries[i].Scale) / barSeries[i].Scale * 100F;
                    chartForm.SecondaryGrid[15, a].Value = Math.Round((double)((barSeries[i].Scale - barSeries[i].Top) * barSeries[i].Ticks), 2);
                    chartForm.SecondaryGrid[16, a].Value = Math.Round((double)((barSeries[i].Scale - barSeries[i].Top) / barSeries[i].Scale * 100F), 2);
                }
                else
                {
                    chartForm.SecondaryGrid[9, a].Value = Math.Round((double)ddav, 2);
                    chartForm.SecondaryGrid[10, a].Value = Math.Round((double)((barSeries[i].Scale - barSeries[i].Rate) / barSeries[i].Scale * 100F), 2);
                    tStart = (barSeries[i].Scale - barSeries[i].Rate) / barSeries[i].Scale * 100F;
                    chartForm.SecondaryGrid[11, a].Value =
                        Math.Round(ddav -
                                   barSeries[i].Scale * barSeries[i].Ticks *
                                    Series[seriesIndex].Variant243H.Limit * 0.01, 2);
                    chartForm.SecondaryGrid[20, a].Value = Math.Round((double)((barSeries[i].Bottom - barSeries[i].Scale) / barSeries[i].Scale * 100F), 2);
                    dtPmDop = (barSeries[i].Bottom - barSeries[i].Scale) / barSeries[i].Scale * 100F;
                    chartForm.SecondaryGrid[13, a].Value = Math.Round((double)((barSeries[i].Scale - barSeries[i].Top) * barSeries[i].Ticks), 2);
                    chartForm.SecondaryGrid[14, a].Value = Math.Round((double)((barSeries[i].Scale - barSeries[i].Top) / barSeries[i].Scale * 100F), 2);
                    tavgpmdop = (barSeries[i].Scale - barSeries[i].Top) / barSeries[i].Scale * 100F;
                    chartForm.SecondaryGrid[15, a].Value = Math.Round((double)((barSeries[i].Left - barSeries[i].Scale) * barSeries[i].Ticks), 2);
                    chartForm.SecondaryGrid[16, a].Value = Math.Round((double)((barSeries[i].Left - barSeries[i].Scale) / barSeries[i].Scale * 100F), 2);
                }
                // A negative Revision minus Version is shown as 1. For example, Revision 3 and
                // Version 5 give 1, while 5 and 3 give 2.
                if (barSeries[i].Revision - barSeries[i].Version >= 0)
                    chartForm.SecondaryGrid[12, a].Value = barSeries[i].Revision - barSeries[i].Version;
                else chartForm.SecondaryGrid[12, a].Value = 1;
                chartForm.SecondaryGrid[17, a].Value = Math.Round(barSeries[i].Scale * barSeries[i].Ticks * Series[seriesIndex].Variant243H.Limit * 0.01, 2);
                // The same file time is written to every row, since it depends only on
                // activeElementName.
                chartForm.SecondaryGrid[18, a].Value = File.GetLastWriteTime(activeElementName);
                // Bottom and Right are rounded to whole numbers with Math.Round's default
                // midpoint-to-even rule.
                chartForm.SecondaryGrid[19, a].Value = Math.Round((double)barSeries[i].Bottom);
                chartForm.SecondaryGrid[21, a].Value = Math.Round((double)barSeries[i].Right);
                chartForm.SecondaryGrid[22, a].Value = Math.Round((double)CombineDeviations(tStart, dtPmDop), 2);
                chartForm.SecondaryGrid[23, a].Value = Math.Round((double)CombineAverageDeviations(tavgpmdop, dtPmDop), 2);
                a++;
            }
        }
        
    }
}
