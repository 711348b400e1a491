using System.Runtime.InteropServices;
namespace ColorPickerUi
{
	[StructLayoutAttribute(LayoutKind.Sequential, Pack=1)]
	internal struct StrategySnapshot
	{
		public int FKCollectionPeriodID;
		public float fltObjPnLLevel;
		public float fltPBOPnLLevel;
		public float fltStrategyPnL;
		public float fltStrategyPnLPercent;
		public long lngPECThreshold;
	}
}
