using System.Runtime.InteropServices;
namespace ColorPickerUi
{
	[StructLayoutAttribute(LayoutKind.Sequential, Pack=1)]
	internal struct ExtendedSample
	{
		public int Id;
		public float Yaw;
		public float Roll;
		public float Pitch;
		public float Heading;
		public uint Ticks;
		public float Offset;
		public float Gain;
	}
}
