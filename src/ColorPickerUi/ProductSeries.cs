using System.Runtime.InteropServices;
namespace ColorPickerUi
{
	[StructLayoutAttribute(LayoutKind.Sequential, Pack=1)]
	internal struct ProductSeries
	{
		public SensorSample[] Bars;
		public int StartIndex;
		public int EndIndex;
		public int[] SessionTimes;
		public char Exchange;
		public int ProductCode;
		public int ExchangeIndex;
		public int ScripIndex;
		public string strategyName;
		public float LastPrice;
		public long RefreshCount;
		public LongRecord[] Signals;
		public int[] Id;
		public int[] DistinctIds;
		public float[] Altitude;
		public float[] Longitude;
		public float[] Latitude;
		public float[] Heading;
		public long[] Ticks;
		public float[] Prices;
		public float[] Quantities;
		public float[] Averages;
		public float[] AtrBandCache;
		public float[] SuperTrendCache;
		public float[][] UpperBands;
		public float[][] LowerBands;
		public System.DateTime FileTime;
		public bool Processed;
		public bool beginSignalProcess { get { return Processed; } set { Processed = value; } }
		public bool isPositionClosed { get { return Processed; } set { Processed = value; } }
		public bool blPromote { get { return Processed; } set { Processed = value; } }
		public StrategySnapshot[] outputSnapshotDataArray;
	}
}
