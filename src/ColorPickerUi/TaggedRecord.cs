using System.Runtime.InteropServices;
namespace ColorPickerUi
{
	[StructLayoutAttribute(LayoutKind.Sequential, Pack=1)]
	internal struct TaggedRecord
	{
		public char Code;
		public int Number;
		public byte Compression;
	}
}
