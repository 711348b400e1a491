using System.Runtime.InteropServices;
namespace ColorPickerUi
{
	[StructLayoutAttribute(LayoutKind.Sequential, Pack=1)]
	internal struct FloatRecord
	{
		public int Period;
		public int Length;
		public int MinBars;
		public float Level1;
		public float Multiplier;
		public float Step;
		public byte AverageType;
		public float Level2;
		public float Level3;
		public float Level4;
		public float Level5;
		public float Level6;
	}
}
