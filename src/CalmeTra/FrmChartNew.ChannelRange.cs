/*
 * Widens chart axis ranges to cover the visible part of a data series, skipping NaN and the value
 * 11111111. Channel 0 feeds the shared yMin/yMax. Every other channel keeps its minimum in OffsetY
 * and its maximum in OffsetX.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Data;
using ColorPickerUi;
namespace CalmeTra
{
    public partial class FrmChartNew : Form
    {

        /// <summary>
        /// With the default of int.MaxValue, Take reaches the end of the series.
        /// </summary>
        public int LastVisibleRecord = int.MaxValue;
        private void UpdateChannelRange(float[] series, int channel)
        {
            // Channel 4 is zeroed first, so its range is rebuilt from this window instead of
            // widened.
            if (channel == 4)
            {
                axes[channel].OffsetY = (float)(0);
                axes[channel].OffsetX = (float)(0);
            }
            try
            {
                float min,max;
                min = 0;
                max = 0;
                var myArray = series.AsEnumerable().Skip(FirstVisibleRecord).Take(LastVisibleRecord - FirstVisibleRecord).Where(c=>c!=11111111 && !float.IsNaN(c));
                // An empty window leaves all ranges unchanged.
                if (myArray.Count() <= 0) return;
                min = myArray.Min();
                max = myArray.Max();
                if(channel == 0)
                {
                    if (min < yMin) yMin = min;
                    if (max > yMax) yMax = max;
                }
                else 
                {
                    // Zero counts as unset. For example, OffsetY 0 with min 3 becomes 3, not 0.
                    if (min < axes[channel].OffsetY || axes[channel].OffsetY == (float)(0)) axes[channel].OffsetY = min;
                    if (max > axes[channel].OffsetX || axes[channel].OffsetX == (float)(0)) axes[channel].OffsetX = max;
                }
            }
            catch (Exception ex)
            {
                ErrorLogger.LogError(ex);
            }
        }
    }
}
