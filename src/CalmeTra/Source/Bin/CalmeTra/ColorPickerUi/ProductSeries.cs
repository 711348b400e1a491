using System.Runtime.InteropServices;
namespace ColorPickerUi
{
	[StructLayoutAttribute(LayoutKind.Sequential, Pack=1)]
	internal struct ProductSeries
	{
		public SensorSample[] Bars;
		public int StartIndex;
		public int EndIndex;
		public int[] SessionTimes;
	}
}
