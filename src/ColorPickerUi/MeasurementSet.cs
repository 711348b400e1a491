using System.Runtime.InteropServices;
namespace ColorPickerUi
{
	[StructLayoutAttribute(LayoutKind.Sequential, Pack=1)]
	internal struct MeasurementSet
	{
		public int Period;
		public int Param1;
		public float Level;
	}
}
