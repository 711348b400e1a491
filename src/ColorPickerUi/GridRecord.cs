using System.Runtime.InteropServices;
namespace ColorPickerUi
{
	[StructLayoutAttribute(LayoutKind.Sequential, Pack=1)]
	internal struct GridRecord
	{
		public PriceLevelRecord Bid;
		public PriceLevelRecord Offer;
		public PriceLevelRecord BidDeep;
		public PriceLevelRecord OfferDeep;
		public float Level1Percent;
		public float Level2Percent;
		public float Level3Percent;
		public float Level4Percent;
		public float Level5Percent;
		public PriceLevelRecord Level1Point;
		public PriceLevelRecord Level2Point;
		public PriceLevelRecord Level3Point;
		public PriceLevelRecord Level4Point;
		public PriceLevelRecord Level5Point;
		public int State;
	}
}
