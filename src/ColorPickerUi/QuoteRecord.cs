using System.Runtime.InteropServices;
namespace ColorPickerUi
{
	[StructLayoutAttribute(LayoutKind.Sequential, Pack=1)]
	internal struct QuoteRecord
	{
		public byte MaType;
		public int FastPeriod;
		public int SlowPeriod;
		public float APerChange;
		public int SignalPeriod;
	}
}
