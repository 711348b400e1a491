using System.Runtime.InteropServices;
namespace ColorPickerUi
{
	[StructLayoutAttribute(LayoutKind.Sequential, Pack=1)]
	internal struct PriceLevelRecord
	{
		public float Price;
		public int BarId;
	}
}
