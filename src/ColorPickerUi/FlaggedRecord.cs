using System.Runtime.InteropServices;
namespace ColorPickerUi
{
	[StructLayoutAttribute(LayoutKind.Sequential, Pack=1)]
	internal struct FlaggedRecord
	{
		public int Period;
		public int Lookback;
		public byte AverageType;
	}
}
