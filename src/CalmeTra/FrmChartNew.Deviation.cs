/*
 * Builds per-bar volatility series: a true-range array from the bar fields, and a rolling standard
 * deviation stored in an indicator style's Widths. Both loops stop before min(FNextRHSBarTick + 1,
 * LastVisibleRecord).
 */
using StringLookup = ColorPickerUi;
using System;
using System.Drawing.Printing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;


namespace CalmeTra
{  
  public partial class FrmChartNew: System.Windows.Forms.Form
  {
    private float[] ComputeTrueRange()
    {
      // Entries past the loop bound remain 0.
      float[] num = new float[this.Bars.Length];
      int num2 = Math.Min(this.FNextRHSBarTick + 1, this.LastVisibleRecord);
      for (int i = 0; i < num2; i++)
      {
        float num3 = this.Bars[i].Longitude - this.Bars[i].Latitude;
        // Bar 0 has no previous Heading, so both gap terms reuse its own span.
        float num4 = (i > 0) ? Math.Abs(this.Bars[i].Longitude - this.Bars[i - 1].Heading) : num3;
        float num5 = (i > 0) ? Math.Abs(this.Bars[i].Latitude - this.Bars[i - 1].Heading) : num3;
        num[i] = Math.Max(Math.Max(num3, num4), num5);
      }
      return num;
    }
    
    
    
    
    
    
    
    
    private void ComputeStandardDeviation(int ChartIndex, int IndicatorIndex, float[] DataPoints, int Periods, char DataPointType)
    {
      float[] array = new float[DataPoints.Length];
      this.CalculateSMA(ChartIndex, IndicatorIndex, Periods, 0, DataPoints);
      // The snapshot must come before the loop, which overwrites Widths in place; array[i] serves
      // as the mean for bar i.
      Array.Copy(this.Indicators[ChartIndex].Styles[IndicatorIndex].Widths, array, array.Length);
      int num = Math.Min(this.FNextRHSBarTick + 1, this.LastVisibleRecord);
      for (int i = 0; i < num; i++)
      {
        this.Indicators[ChartIndex].Styles[IndicatorIndex].Widths[i] = 0f;
        // Earlier bars stay 0. Example: with Periods 3, points 1, 2, 3 and mean 2, the squares sum
        // to 2; divided by 3 and rooted, that gives about 0.816.
        if (i >= Periods - 1)
        {
          float num2 = 0f;
          for (int j = 0; j < Periods; j++)
          {
            float num3 = array[i] - DataPoints[i - j];
            num2 += num3 * num3;
          }
          this.Indicators[ChartIndex].Styles[IndicatorIndex].Widths[i] = Convert.ToSingle(Math.Sqrt((double)(num2 / (float)Periods)));
        }
      }
    }
  }
}
