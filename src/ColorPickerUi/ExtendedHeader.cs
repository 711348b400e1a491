using System.Runtime.InteropServices;
namespace ColorPickerUi
{
	// 'R' request: trades of a scrip between two cumulative quantities.
	[StructLayoutAttribute(LayoutKind.Sequential, Pack=1)]
	internal struct ExtendedHeader
	{
		public CalmeTra.THeaderRecord Header;
		public char Code;
		public int Length;
		public int Checksum;
		public int Offset;
	}
}
