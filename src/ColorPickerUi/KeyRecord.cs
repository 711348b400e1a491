using System.Runtime.InteropServices;
namespace ColorPickerUi
{
	// Daily history request (type 1): the layout of TEODDataRequestRecord.
	[StructLayoutAttribute(LayoutKind.Sequential, Pack=1)]
	internal struct KeyRecord
	{
		public char Code;
		public int Value;
		public ushort Column;
		public ushort Row;
	}
}
