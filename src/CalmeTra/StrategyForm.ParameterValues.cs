/*
 * Returns one of a trade's float arrays, chosen by a numeric configuration type, and checks
 * whether a string parses as a float.
 */
namespace CalmeTra
{
    using nsoftware.IPWorks;

    using System;
    using System.Drawing.Drawing2D;
    using System.Windows.Forms;

    using ICSharpCode.SharpZipLib.Zip;

    using WeifenLuo.WinFormsUI.Docking;

    public partial class StrategyForm : WeifenLuo.WinFormsUI.Docking.DockContent
    {
        private float[] GetParameterValues(
            int groupIndex,
            int fileIndex,
            int tradeIndex,
            int configurationTypeIndex)
        {
            // Types pair up four apart: 3 and 7 give heading, 4 and 8 altitude, 2 and 6 latitude;
            // 1 and any other value, such as 0 or 5, give longitude.
            switch (configurationTypeIndex)
            {
                case 3:
                case 7:
                    return this.Groups[groupIndex].Trades[tradeIndex].Heading;
                case 4:
                case 8:
                    return this.Groups[groupIndex].Trades[tradeIndex].Altitude;
                default:
                case 1:
                    return this.Groups[groupIndex].Trades[tradeIndex].Longitude;
                case 2:
                case 6:
                    return this.Groups[groupIndex].Trades[tradeIndex].Latitude;
            }
        }

        private static Boolean IsNumber(String s)
        {
            float val;
            // Parsing follows the current culture, so the accepted decimal separator depends on
            // it.
            return float.TryParse(s, out val);
        }
    }
}
