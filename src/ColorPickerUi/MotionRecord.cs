using System.Runtime.InteropServices;
namespace ColorPickerUi
{
	[StructLayoutAttribute(LayoutKind.Sequential, Pack=1)]
	internal struct MotionRecord
	{
		public float PitchValue;
		public float RollValue;
		public float YawValue;
		public float LastRate;
		public int TradeCount;
		public float TradeValue;
		public int Counter;
	}
}
