/*
 * Draws chart overlays on a GDI+ Graphics: trend lines extended to an axis's right edge, text for
 * the latest bar and the study labels, and candle bodies with their high–low wicks. Trend lines
 * are extended in pixel space using slope-intercept form, and the end point is clipped to the
 * axis's top or bottom edge when it would leave the panel. ConvertToPrice maps a pixel y back to a
 * value on a linear or log10 scale, and the two X-to-index helpers map a pixel x to a record index
 * that stays below LastVisibleRecord. DrawCandles keeps PrevColor from one iteration to the next,
 * so a bar whose compared values are equal takes the previous bar's colour.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ColorPickerUi;

namespace CalmeTra
{
  public partial class FrmChartNew : Form
  {
    #region line segment
    private void DrawTrendLine(float x1, float y1,
      float x2, float y2, Graphics g,
      int axisIndex, Pen pen)
    {
      #region Variable Declaration
      float slope = 0;
      float intercept = 0;
      float endX = 0;
      float endY = 0;
      float startX;
      float startY;
      #endregion

      // A start point right of the axis panel draws nothing.
      if (x1 > axes[axisIndex].Bounds.Right) return;

      // A vertical segment has no finite slope, so it is drawn as given with gridPen and not
      // extended.
      if (x1 == x2)
      {
        g.DrawLine(gridPen, x1, y1, x2, y2);
        return;
      }

      slope = (y2 - y1) / (x2 - x1);
      // A near-flat slope is replaced by ±0.1 so the later division by slope stays bounded;
      // exactly 0 becomes 0.1, and 0.0005 also becomes 0.1.
      if (slope > -0.001 && slope < 0.001)
      {
        if (slope < 0) slope = -0.1f; else slope = 0.1f;
      }
      // The intercept uses the possibly replaced slope, so the line still passes through (x1, y1).
      intercept = y1 - slope * (x1);

      startX = x1;
      startY = y1;

      // The line is extended to the axis's right edge; with slope 0.5, intercept 10 and Right 400,
      // endY is 210.
      endX = axes[axisIndex].Bounds.Right;
      endY = (int)Math.Truncate((slope * endX + intercept));
      /* y out chart region */
      if (endY < axes[axisIndex].Bounds.Top || endY > axes[axisIndex].Bounds.Bottom)
      {
        // A screen y that falls means the line rises, so a start below the end point clips to Top
        // and otherwise to Bottom; endX is then solved from y = slope·x + intercept and truncated.
        if (y1 > endY)
          endY = axes[axisIndex].Bounds.Top;
        else
          endY = axes[axisIndex].Bounds.Bottom;
        endX = (int)Math.Truncate(((endY - intercept) / slope));
      }
      g.DrawLine(pen, startX, startY, endX, endY);
    }
    /// <summary>
    /// Extends from (x1, y1) like DrawTrendLine but with a caller-supplied slope and intercept; the
    /// intercept is recomputed only when a near-flat slope is replaced, and there is no right-edge
    /// or vertical check.
    /// </summary>
    private void DrawTrendLineClipped(float x1, float y1,
    float slope, float intercept, Graphics g,
    int axisIndex, Pen pen)
    {
      #region Variable Declaration
      float endX = 0;
      float endY = 0;
      #endregion

      if (slope > -0.001 && slope < 0.001)
      {
        if (slope < 0) slope = -0.1f; else slope = 0.1f;
        intercept = y1 - slope * (x1);
      }

      endX = axes[axisIndex].Bounds.Right;
      endY = (float)Math.Truncate((slope * endX + intercept));
      if (endY < axes[axisIndex].Bounds.Top || endY > axes[axisIndex].Bounds.Bottom)
      {
        if (y1 > endY)
          endY = axes[axisIndex].Bounds.Top;
        else
          endY = axes[axisIndex].Bounds.Bottom;
        endX = (int)Math.Truncate(((endY - intercept) / slope));
      }
      g.DrawLine(pen, x1, y1, endX, endY);
    }
    #endregion
    #region y scaling
    private float ConvertToPrice(float y, int axisIndex)
    {
      #region Variable Declaration
      float dataClose;
      float minValue;
      float dataMax;
      #endregion

      // Linear scale, used for type 'A' or any axis past the first: OffsetY 100, Bottom 500, y 300
      // and ScaleY 2 give 100 + 200/2 = 200.
      if (FScaleType == 'A' || axisIndex > 0)
      {
        dataClose = axes[axisIndex].OffsetY + (axes[axisIndex].Bounds.Bottom - y) / axes[axisIndex].ScaleY;
      }
      else
      {
        // On the log scale OffsetX is the top value and OffsetY the bottom; a zero OffsetY is
        // replaced by OffsetX - 1 because log10(0) is undefined.
        if (axes[axisIndex].OffsetY == 0)
          minValue = axes[axisIndex].OffsetX - 1;
        else
          minValue = axes[axisIndex].OffsetY;

        // dataMax is pixels per decade: a height of 400 between 10 and 1000 gives 200, so a point
        // 200 px above Bottom maps to 10^(1+1) = 100.
        dataMax = (float)((axes[axisIndex].Bounds.Bottom - axes[axisIndex].Bounds.Top)
          / (Math.Log10(axes[axisIndex].OffsetX) - Math.Log10(minValue)));
        minValue = (float)(Math.Log10(minValue) + (axes[axisIndex].Bounds.Bottom - y) / dataMax);
        dataClose = (float)(Math.Pow(10, minValue));
      }
      return dataClose;
    }
    #endregion

    private int XToRecordIndex(float x)
    {
      // Maps x proportionally across axes[0]: X 0, Width 500 and records 100–200 give 150 for x =
      // 250; results at or past LastVisibleRecord return LastVisibleRecord - 1.
      int index = Convert.ToInt32(Math.Truncate((x - axes[0].Bounds.X) * (LastVisibleRecord - FirstVisibleRecord) / axes[0].Bounds.Width) + FirstVisibleRecord);

      if (index >= LastVisibleRecord)
        return (LastVisibleRecord - 1);
      else
        return index;
    }
    private int XToVisibleIndex(float x)
    {
      // Uses a fixed XSpace per record with no axis offset subtracted: XSpace 5, x 23 and first
      // record 100 give 104.
      int index = FirstVisibleRecord + (int)Math.Truncate(x / XSpace);
      if (index >= (LastVisibleRecord - 1))
        index = LastVisibleRecord - 1;
      return index;
    }

    #region draw text
    private void DrawBarInfo(Graphics g)
    {
      #region Variable Declaration
      String tmpStr;
      #endregion

      if (Bars.Length > 0)
      {
        // Formats four values of the last loaded bar (DataBarCnt - 1), all with the same format
        // string and the same separator between them.
        tmpStr = Bars[DataBarCnt - 1].Altitude.ToString(EmbeddedStringTable.ReadString(9258)) + EmbeddedStringTable.ReadString(330) +
          Bars[DataBarCnt - 1].Longitude.ToString(EmbeddedStringTable.ReadString(9258)) + EmbeddedStringTable.ReadString(330) +
          Bars[DataBarCnt - 1].Latitude.ToString(EmbeddedStringTable.ReadString(9258)) + EmbeddedStringTable.ReadString(330) +
          Bars[DataBarCnt - 1].Heading.ToString(EmbeddedStringTable.ReadString(9258));
        g.DrawString(tmpStr, this.Font, textBrush, 5, 2);
      }
    }
    private void DrawStudyLabels(Graphics g, int axisIndex)
    {
      #region Variable Declaration
      string tmpStr, tmpStr2;
      int tmpX;
      #endregion
      
      tmpX = axes[axisIndex].Bounds.Left;
      tmpStr = "";

      // A label is shown only for a series with Flag14 and Flag10 set whose Byte8 equals
      // axisIndex.
      for (int i = 0; i < Series.Length; i++)
      {
        if (!Series[i].Flag14)
          continue;
        if (!Series[i].Flag10)
          continue;

        if (Series[i].Byte8 != axisIndex)
          continue;

        tmpStr2 = MakeStudyDesc(i);
        tmpStr = tmpStr + tmpStr2 + EmbeddedStringTable.ReadString(9412);

        // The series stores its label box: Int18 and Int30 span from the axis Index down by
        // SGHeadingHeight, and Int22 and Int26 are the left and right x, found by measuring the
        // label plus its separator.
        Series[i].Int18 = axes[axisIndex].Index;
        Series[i].Int22 = tmpX;
        Series[i].Int30 = Series[i].Int18 + SGHeadingHeight;

        tmpX = tmpX + TextRenderer.MeasureText(tmpStr2 + EmbeddedStringTable.ReadString(9412), this.Font).Width;
        Series[i].Int26 = tmpX;
      }
      
      // All labels are drawn as one string at the axis's left edge, with the axis Index used as
      // the y position.
      g.DrawString(tmpStr, this.Font, textBrush, axes[axisIndex].Bounds.Left,
        (float)axes[axisIndex].Index);
    }
    #endregion

    #region bar chart
    /// <summary>
    /// Reads open, high, low and close from four consecutive Styles starting at styleOffset
    /// (offsets 0, 1, 2, 3); the half-width is 0.3·XSpace truncated, so XSpace 10 gives 3.
    /// </summary>
    private void DrawCandles(Graphics g, int indicatorIndex, int styleOffset, byte axisIndex)
    {

      System.Drawing.PointF[] barPoint = new PointF[4];
      int x, highY, lowY, closeY, openY;
      float halfWidth = (float)Math.Truncate((0.3) * XSpace);
      for (int i = FirstVisibleRecord; i < LastVisibleRecord; i++)
      {
        x = RecordToX(i);
        highY = PriceToY(Indicators[indicatorIndex].Styles[styleOffset + 1].Widths[i], (int)axisIndex);
        lowY = PriceToY(Indicators[indicatorIndex].Styles[styleOffset + 2].Widths[i], (int)axisIndex);
        openY = PriceToY(Indicators[indicatorIndex].Styles[styleOffset + 0].Widths[i], (int)axisIndex);
        closeY = PriceToY(Indicators[indicatorIndex].Styles[styleOffset + 3].Widths[i], (int)axisIndex);


        barPoint[0].X = x - halfWidth;
        barPoint[0].Y = openY;
        barPoint[1].X = x + halfWidth;
        barPoint[1].Y = openY;
        barPoint[2].X = x + halfWidth;
        barPoint[2].Y = closeY;
        barPoint[3].X = x - halfWidth;
        barPoint[3].Y = closeY;


        // The colour is chosen by comparing Bars[i].Altitude with Heading, not by the plotted
        // indicator values.
        if (Bars[i].Altitude > Bars[i].Heading)
        {
          g.FillPolygon(downBrush2, barPoint);
          g.DrawLine(downPen2, x, highY, x, lowY);
          g.DrawPolygon(downPen2, barPoint);
          PrevColor = EmbeddedStringTable.ReadString(9417);
        }
        else if (Bars[i].Altitude < Bars[i].Heading)
        {
          g.FillPolygon(downBrush, barPoint);
          g.DrawLine(downPen, x, highY, x, lowY);
          g.DrawPolygon(downPen, barPoint);
          PrevColor = EmbeddedStringTable.ReadString(9424);
        }
        else
        {
          if (PrevColor == EmbeddedStringTable.ReadString(9417))
          {
            g.FillPolygon(downBrush2, barPoint);
            g.DrawLine(downPen2, x, highY, x, lowY);
            g.DrawPolygon(downPen2, barPoint);
          }
          else
          {
            g.FillPolygon(downBrush, barPoint);
            g.DrawLine(downPen, x, highY, x, lowY);
            g.DrawPolygon(downPen, barPoint);
          }
        }
      }
    }
    /// <summary>
    /// Draws one bar from Bars[record] through ConvertPriceToPixels on axis 0; usePrimaryColor wins
    /// over useSecondaryColor, and when neither is set the grid brush and pen are used.
    /// lastPlotPoint is reset to the origin first.
    /// </summary>
    private void DrawSingleCandle
      (Graphics g, int record,
      bool usePrimaryColor,
      bool useSecondaryColor)
    {
      #region Variable Declaration
      System.Drawing.PointF[] barPoint = new PointF[4];
      int x, highY, lowY;
      int EndPos = 0;
      int StartPos = 0;
      #endregion

      lastPlotPoint.X = 0;
      lastPlotPoint.Y = 0;

      float halfWidth = (float)Math.Truncate((0.3) * XSpace);
      //X (time)
      x = RecordToX(record);
      //Y (price)
      ConvertPriceToPixels(Bars[record], out StartPos, out highY, out lowY, out EndPos, 0);

      barPoint[0].X = x - halfWidth;
      barPoint[0].Y = StartPos;
      barPoint[1].X = x + halfWidth;
      barPoint[1].Y = StartPos;
      barPoint[2].X = x + halfWidth;
      barPoint[2].Y = EndPos;
      barPoint[3].X = x - halfWidth;
      barPoint[3].Y = EndPos;

      if (usePrimaryColor)
      {
        g.FillPolygon(downBrush, barPoint);
        g.DrawLine(downPen, x, highY, x, lowY);
        g.DrawPolygon(downPen, barPoint);
      }
      else
      {
        if (useSecondaryColor)
        {
          g.FillPolygon(downBrush2, barPoint);
          g.DrawLine(downPen2, x, highY, x, lowY);
          g.DrawPolygon(downPen2, barPoint);
        }
        else
        {
          g.FillPolygon(gridLineBrush, barPoint);
          g.DrawLine(gridLinePen, x, highY, x, lowY);
          g.DrawPolygon(gridLinePen, barPoint);
        }
      }
    }
    #endregion

    private void UpdateChartTypeLabel()
    {
      int size;
      // The label changes only for period codes 'I' and '7'; the bar size is divided by 60 using
      // integer division, so 300 shows as 5 and 0 shows as 0.
      if ((FChartPeriod == 'I') || (FChartPeriod == '7'))
      {
        size = 0;
        if (IDayBarSize != 0) size = IDayBarSize / 60;
        labelChartType.Text = EmbeddedStringTable.ReadString(9435) + size;
      }

    }
  }
}
