namespace ColorPickerUi
{
	internal delegate void ReplyHandler(IndicatorResult result, SampleFeatureExtractor extractor);

	internal class IndicatorResult
	{
		public int WinningTrades;
		public int LosingTrades;
		public float WinningRatio;
		public float LosingRatio;
		public float NetProfit;
		public float ProfitFactor;
		public ScripDetailRecord TimeDataSource;
	}
}
