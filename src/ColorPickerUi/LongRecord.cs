using System.Runtime.InteropServices;
namespace ColorPickerUi
{
	[StructLayoutAttribute(LayoutKind.Sequential, Pack=1)]
	internal struct LongRecord
	{
		public int Sequence;
		public byte Kind;
		public int Ticks;
		public float Scale;
		public int Width;
		public float Left;
		public float Top;
		public float Right;
		public float Bottom;
		public int Height;
		public float Rate;
		public byte Status;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst=20)]
		public char[] Label;
		public int Version;
		public int Revision;
	}
}
