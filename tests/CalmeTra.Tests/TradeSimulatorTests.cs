using ColorPickerUi;
using Xunit;

namespace CalmeTra.Tests
{
    public class TradeSimulatorTests
    {
        private static readonly int[] Times = { 100, 200, 300, 400, 500, 600 };
        private static readonly float[] Closes = { 99, 100, 102, 104, 103, 105 };
        private static readonly float[] Highs = { 100, 101, 103, 105, 104, 106 };
        private static readonly float[] Lows = { 98, 99, 97, 94, 102, 104 };

        [Fact]
        public void MovingAverageDispatchesSimpleExponentialWeighted()
        {
            float[] source = { 1, 2, 3, 4, 5 };
            Assert.Equal(new float[] { 0, 0, 2, 3, 4 }, TradeSimulator.ComputeMovingAverage(3, 0, 0, source));
            Assert.Equal(new float[] { 1, 1.5f, 2.25f, 3.125f, 4.0625f }, TradeSimulator.ComputeMovingAverage(3, 1, 0, source));
            Assert.Equal(new float[] { float.NaN, float.NaN, 2.33f, 3.33f, 4.33f }, TradeSimulator.ComputeMovingAverage(3, 2, 0, source));
        }

        [Fact]
        public void TrueRangeTakesGapsFromPreviousClose()
        {
            float[] tr = TradeSimulator.CalculateRangeDifference(new float[] { 10, 14, 8 }, new float[] { 8, 12, 6 }, new float[] { 9, 13, 7 });
            Assert.Equal(new float[] { 2, 5, 7 }, tr);
        }

        private static float[][] Simulate(float[] buy, float[] sell, LegacyQuoteRecord settings, out LongRecord[] trades)
        {
            float[][] exits = sell == null ? null : new[] { sell };
            return TradeSimulator.SimulateTrades2(new[] { buy }, null, exits, null, null, null, new float[2][],
                new[] { (float[])Closes.Clone(), (float[])Closes.Clone() }, Highs, Lows, Closes, Highs, Lows,
                Times, settings, 'D', 0, 0, 0, 0, 0, 0, out trades);
        }

        private static LegacyQuoteRecord Settings()
        {
            // capital 100000, lot 1, whole series (start offset -bars), hold at most 1000 bars
            return new LegacyQuoteRecord { BidRate = 100000, BidQty = 1, OfferQty = -Closes.Length, Sequence = 1000 };
        }

        [Fact]
        public void BuyThenSellSignalMakesOneLongTrade()
        {
            LongRecord[] trades;
            float[][] result = Simulate(new float[] { 0, 1, 0, 0, 0, 0 }, new float[] { 0, 0, 0, 1, 0, 0 }, Settings(), out trades);

            Assert.Single(trades);
            LongRecord trade = trades[0];
            Assert.Equal(0, trade.Kind);
            Assert.Equal(1000, trade.Ticks);
            Assert.Equal(100f, trade.Scale);
            Assert.Equal(200, trade.Width);
            Assert.Equal(104f, trade.Rate);
            Assert.Equal(400, trade.Height);
            Assert.Equal(3, trade.Revision);
            Assert.Equal(EmbeddedStringTable.ReadString(9632), new string(trade.Label, 0, trade.Status));
            Assert.Equal(4000f, result[4][3]);
        }

        [Fact]
        public void ExitSlippageLowersTheSalePrice()
        {
            LegacyQuoteRecord settings = Settings();
            settings.Price = 1;
            LongRecord[] trades;
            float[][] result = Simulate(new float[] { 0, 1, 0, 0, 0, 0 }, new float[] { 0, 0, 0, 1, 0, 0 }, settings, out trades);
            Assert.Equal(2960.0, result[4][3], 1);
        }

        [Fact]
        public void StopLossClosesTheTradeAtTheStopPrice()
        {
            LegacyQuoteRecord settings = Settings();
            settings.High = 5;
            LongRecord[] trades;
            Simulate(new float[] { 0, 1, 0, 0, 0, 0 }, null, settings, out trades);

            Assert.Single(trades);
            Assert.Equal(95f, trades[0].Bottom);
            Assert.Equal(95f, trades[0].Rate);
            Assert.Equal(3, trades[0].Revision);
            Assert.Equal(EmbeddedStringTable.ReadString(9604), new string(trades[0].Label, 0, trades[0].Status));
        }
    }
}
