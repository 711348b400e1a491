using System.Runtime.InteropServices;
namespace ColorPickerUi
{
	[StructLayoutAttribute(LayoutKind.Sequential, Pack=1, Size=21)]
	internal struct ByteTable
	{
		public byte Primary;
		public byte Secondary;
		public byte Forecast1;
		public byte Forecast2;
		public byte Forecast3;
		public byte Forecast4;
		public byte Forecast5;
		public byte Forecast6;
	}
}
