#region  using directives

using System;
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using ColorPickerUi;

#endregion using directives

#region  namespace statement

namespace CalmeTra
{
#endregion namespace statement

    public partial class FrmChartNew : System.Windows.Forms.Form
    {
        #region  "Methods"
        private void ApplyPointValue(int x, int y, int count)
        {
            this.series[selectedIndex].Count = count;
            this.series[selectedIndex].Port = (ushort)selectedIndex;
            this.series[selectedIndex].Stamp.Offer1.Price = ConvertToPrice(y, count);
            this.series[selectedIndex].Stamp.Offer1.BarId = this.Bars[XToVisibleIndex(x)].Id;
            this.series[selectedIndex].Number = this.FCode;
            this.series[selectedIndex].Flag1 = (byte)this.FChartPeriod;
            this.autoScale = true;
        }

        private void ResetDragState(int x, int y)
        {
            this.series[selectedIndex].Pair.End.Price = ConvertToPrice(y, this.series[selectedIndex].Count);
            this.series[selectedIndex].Pair.End.BarId = this.Bars[XToVisibleIndex(x)].Id;
            this.isDirty = false;
            this.autoScale = false;
            this.CursorSnapEnabled = false;
            this.Cursor = System.Windows.Forms.Cursors.Default;
            this.selectedIndex = -1;
        }

        private void ResetResizeState(int x, int y)
        {
            this.series[selectedIndex].Pair.End.Price = ConvertToPrice(y, this.series[selectedIndex].Count);
            this.series[selectedIndex].Pair.End.BarId = this.Bars[XToVisibleIndex(x)].Id;
            this.isDragging2 = false;
            this.autoScale = false;
            this.CursorSnapEnabled = false;
            this.Cursor = System.Windows.Forms.Cursors.Default;
            this.selectedIndex = -1;
        }

        private void LayoutFiboLevels(int x, int y)
        {
            float num = (this.yMax - this.yMin) / 3f;
            float num2 = ConvertToPrice(y, this.series[selectedIndex].Count);
            this.series[selectedIndex].Stamp.Bid1.Price = num2 + num;
            this.series[selectedIndex].Stamp.Bid1.BarId = this.Bars[XToVisibleIndex(x)].Id;
            this.series[selectedIndex].Stamp.Bid2.Price = num2 + num / 2f;
            this.series[selectedIndex].Stamp.Bid2.BarId = this.Bars[XToVisibleIndex(x)].Id;
            this.series[selectedIndex].Stamp.Offer2.Price = num2 + num / 3f;
            this.series[selectedIndex].Stamp.Offer2.BarId = this.Bars[XToVisibleIndex(x)].Id;
            this.series[selectedIndex].Stamp.Bid3.Price = num2 + num / 4f;
            this.series[selectedIndex].Stamp.Bid3.BarId = this.Bars[XToVisibleIndex(x)].Id;
            this.series[selectedIndex].Stamp.Offer3.Price = num2 + num / 8f;
            this.series[selectedIndex].Stamp.Offer3.BarId = this.Bars[XToVisibleIndex(x)].Id;
            this.series[selectedIndex].Stamp.Bid4.Price = num2 + num * 2f;
            this.series[selectedIndex].Stamp.Bid4.BarId = this.Bars[XToVisibleIndex(x)].Id;
            this.series[selectedIndex].Stamp.Offer4.Price = num2 + num * 3f;
            this.series[selectedIndex].Stamp.Offer4.BarId = this.Bars[XToVisibleIndex(x)].Id;
            this.series[selectedIndex].Stamp.Bid5.Price = num2 + num * 4f;
            this.series[selectedIndex].Stamp.Bid5.BarId = this.Bars[XToVisibleIndex(x)].Id;
            this.series[selectedIndex].Stamp.Offer5.Price = num2 + num * 8f;
            this.series[selectedIndex].Stamp.Offer5.BarId = this.Bars[XToVisibleIndex(x)].Id;
            this.canDragRange = false;
            this.autoScale = false;
            this.CursorSnapEnabled = false;
            this.Cursor = System.Windows.Forms.Cursors.Default;
            this.selectedIndex = -1;
            this.ClearPanel();
        }

        private void HighlightPoint(int y, int count)
        {
            this.series[selectedIndex].Count = count;
            this.series[selectedIndex].Pair.End.Price = ConvertToPrice(y, count);
            this.series[selectedIndex].Pair.Start.Price = this.series[selectedIndex].Pair.End.Price;
            this.autoScale = true;
            this.series[selectedIndex].Number = this.FCode;
            this.series[selectedIndex].Flag1 = (byte)this.FChartPeriod;
            this.series[selectedIndex].Port = (ushort)selectedIndex;
            this.Cursor = System.Windows.Forms.Cursors.Hand;
        }

        private void EndPointDrag(int y)
        {
            this.series[selectedIndex].Pair.End.Price = ConvertToPrice(y, this.series[selectedIndex].Count);
            this.series[selectedIndex].Pair.Start.Price = this.series[selectedIndex].Pair.End.Price;
            this.autoScale = false;
            this.CursorSnapEnabled = false;
            this.isRangeFrozen = false;
            this.selectedIndex = -1;
            this.Cursor = System.Windows.Forms.Cursors.Default;
        }

        private void ToggleScaleType()
        {
            if (FScaleType == 'L')
                FScaleType = 'A';
            else
                FScaleType = 'L';
            chartPanel.Invalidate();
        }

        private void NoOpHandler(int target, int index, int offset)
        {
        }
        #endregion

        #region  Fibonacci
        public void CalculateFibo(int x)
        {
            this.fiboSequence = new List<int>();
            int num = System.Convert.ToInt32((float)x - this.xMin);
            int item = 1;
            int num3 = 1;
            int num4 = 0;
            this.fiboSequence.Add(item);
            for (int i = 1; i < num; i++)
            {
                if (num3 > int.MaxValue - num4) break;
                item = num3 + num4;
                num4 = num3;
                num3 = item;
                this.fiboSequence.Add(item);
            }
        }
        #endregion
    }
}
