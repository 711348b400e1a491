using System.Runtime.InteropServices;
namespace ColorPickerUi
{
	[StructLayoutAttribute(LayoutKind.Sequential, Pack=1)]
	internal struct SensorSample
	{
		public int Id;
		public float Altitude;
		public float Longitude;
		public float Latitude;
		public float Heading;
		public long Ticks;
	}
}
