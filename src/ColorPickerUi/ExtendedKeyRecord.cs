using System.Runtime.InteropServices;
namespace ColorPickerUi
{
	[StructLayoutAttribute(LayoutKind.Sequential, Pack=1)]
	internal struct ExtendedKeyRecord
	{
		public char Code;
		public int Value;
		public ushort Column;
		public ushort Row;
		public int Extra;
	}
}
