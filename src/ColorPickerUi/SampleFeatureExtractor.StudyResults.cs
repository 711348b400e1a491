/*
 * Builds a backtest summary for one trade entry of a record. It picks the order book whose study
 * type matches the record's, then evaluates eight period series and two signal series. These go,
 * with price arrays taken from the trade's bars, into TradeSimulator.SimulateTrades2. The
 * simulated trade records are then tallied into counts, net profit, ratios and profit factor. Only
 * the Strategy_Pro study type is handled. Before each evaluation the order books from index 2 on
 * are disabled and segmentBuffers is cleared, so every evaluation starts from the same reset
 * state.
 */
using System.Linq;

namespace ColorPickerUi { 
    internal partial class SampleFeatureExtractor {
        /// <summary>
        /// Returns the default result when the trade has no bars, when the study type is not
        /// Strategy_Pro, or when the simulator yields no trade records; otherwise summarizes the
        /// simulated trades through CreateStudyResult.
        /// </summary>
        private IndicatorResult BuildStudyResult(ScripDetailRecord record, int tradeIndex) {
            int startIndex = record.Trades[tradeIndex].StartIndex;
            int endIndex = record.Trades[tradeIndex].EndIndex;
            int resultLength;
            CalmeTra.TNewStudies studyType = (CalmeTra.TNewStudies)record.ExchangeInfo.StudyType;
            // The bars check comes before segmentBuffers is reassigned, so a trade without bars
            // leaves that shared field untouched.
            if (record.Trades[tradeIndex].Bars == null)
                return default(IndicatorResult);
            this.segmentBuffers = new float[2][];
            if (studyType != CalmeTra.TNewStudies.Strategy_Pro)
                return default(IndicatorResult);
            // The search starts at index 2, the same range the disable loops cover; if no book
            // matches, bookIndex stays 0 and book 0's headers are used throughout.
            int bookIndex = 0;
            for (int w2 = 2; w2 < record.OrderBooks.Length; ++w2) {
                if (record.OrderBooks[w2].Info.StudyType == (int)studyType) {
                    bookIndex = w2;
                    break;
                }
            }
            // Each Header47 value above defaultSlowLength is shifted down by defaultFastLength,
            // and smaller values pass unchanged. For example, with a slow length of 12 and a fast
            // length of 10, a FirstIndex of 15 gives period 5 while a FirstIndex of 8 stays 8.
            int period1 = record.OrderBooks[bookIndex].Info.Header47.FirstIndex > this.defaultSlowLength ? record.OrderBooks[bookIndex].Info.Header47.FirstIndex - this.defaultFastLength : record.OrderBooks[bookIndex].Info.Header47.FirstIndex;
            int period2 = record.OrderBooks[bookIndex].Info.Header47.SecondIndex > this.defaultSlowLength ? record.OrderBooks[bookIndex].Info.Header47.SecondIndex - this.defaultFastLength : record.OrderBooks[bookIndex].Info.Header47.SecondIndex;
            int period3 = record.OrderBooks[bookIndex].Info.Header47.ThirdIndex > this.defaultSlowLength ? record.OrderBooks[bookIndex].Info.Header47.ThirdIndex - this.defaultFastLength : record.OrderBooks[bookIndex].Info.Header47.ThirdIndex;
            int period4 = record.OrderBooks[bookIndex].Info.Header47.FourthIndex > this.defaultSlowLength ? record.OrderBooks[bookIndex].Info.Header47.FourthIndex - this.defaultFastLength : record.OrderBooks[bookIndex].Info.Header47.FourthIndex;
            int period5 = record.OrderBooks[bookIndex].Info.Header47.FifthComboIndex > this.defaultSlowLength ? record.OrderBooks[bookIndex].Info.Header47.FifthComboIndex - this.defaultFastLength : record.OrderBooks[bookIndex].Info.Header47.FifthComboIndex;
            int period6 = record.OrderBooks[bookIndex].Info.Header47.AlignSelector > this.defaultSlowLength ? record.OrderBooks[bookIndex].Info.Header47.AlignSelector - this.defaultFastLength : record.OrderBooks[bookIndex].Info.Header47.AlignSelector;
            int period7 = record.OrderBooks[bookIndex].Info.Header47.BarSpacing > this.defaultSlowLength ? record.OrderBooks[bookIndex].Info.Header47.BarSpacing - this.defaultFastLength : record.OrderBooks[bookIndex].Info.Header47.BarSpacing;
            int period8 = record.OrderBooks[bookIndex].Info.Header47.ChoiceEight > this.defaultSlowLength ? record.OrderBooks[bookIndex].Info.Header47.ChoiceEight - this.defaultFastLength : record.OrderBooks[bookIndex].Info.Header47.ChoiceEight;
            float[][] series1, series2, series3, series4, series5, series6, series7, series8;
            // From here on, each evaluation is preceded by disabling the books from index 2
            // onward; from the exit signal on, segmentBuffers is also cleared, so every call sees
            // the same starting state.
            for (int w2 = 2; w2 < record.OrderBooks.Length; ++w2)
                record.OrderBooks[w2].IsEnabled = false;
            float[][] signalSeries = new float[2][];
            // The entry signal uses EvaluateStudy with the shifted length only when ChoiceNine
            // exceeds defaultSlowLength; otherwise SelectValues receives the raw ChoiceNine. Only
            // the first array of an evaluation is kept.
            if (record.OrderBooks[bookIndex].Info.Header47.ChoiceNine > this.defaultSlowLength) {
                int entryLength = record.OrderBooks[bookIndex].Info.Header47.ChoiceNine - this.defaultFastLength;
                signalSeries[0] = this.EvaluateStudy(record, entryLength, tradeIndex, out resultLength)[0];
            } else
                signalSeries[0] = this.SelectValues(record, bookIndex, tradeIndex, record.OrderBooks[bookIndex].Info.Header47.ChoiceNine);
            for (int w2 = 2; w2 < record.OrderBooks.Length; ++w2)
                record.OrderBooks[w2].IsEnabled = false;
            this.segmentBuffers[0] = null;
            this.segmentBuffers[1] = null;
            // The exit signal follows the same rule as the entry signal, using ChoiceTen.
            if (record.OrderBooks[bookIndex].Info.Header47.ChoiceTen > this.defaultSlowLength) {
                int exitLength = record.OrderBooks[bookIndex].Info.Header47.ChoiceTen - this.defaultFastLength;
                signalSeries[1] = this.EvaluateStudy(record, exitLength, tradeIndex, out resultLength)[0];
            } else
                signalSeries[1] = this.SelectValues(record, bookIndex, tradeIndex, record.OrderBooks[bookIndex].Info.Header47.ChoiceTen);
            for (int w2 = 2; w2 < record.OrderBooks.Length; ++w2)
                record.OrderBooks[w2].IsEnabled = false;
            this.segmentBuffers[0] = null;
            this.segmentBuffers[1] = null;
            // Unlike the two signals, all eight periods go through EvaluateStudy even when they
            // were not shifted.
            series1 = this.EvaluateStudy(record, period1, tradeIndex, out resultLength);
            for (int w2 = 2; w2 < record.OrderBooks.Length; ++w2)
                record.OrderBooks[w2].IsEnabled = false;
            this.segmentBuffers[0] = null;
            this.segmentBuffers[1] = null;
            series2 = this.EvaluateStudy(record, period2, tradeIndex, out resultLength);
            for (int w2 = 2; w2 < record.OrderBooks.Length; ++w2)
                record.OrderBooks[w2].IsEnabled = false;
            this.segmentBuffers[0] = null;
            this.segmentBuffers[1] = null;
            series3 = this.EvaluateStudy(record, period3, tradeIndex, out resultLength);
            for (int w2 = 2; w2 < record.OrderBooks.Length; ++w2)
                record.OrderBooks[w2].IsEnabled = false;
            this.segmentBuffers[0] = null;
            this.segmentBuffers[1] = null;
            series4 = this.EvaluateStudy(record, period4, tradeIndex, out resultLength);
            for (int w2 = 2; w2 < record.OrderBooks.Length; ++w2)
                record.OrderBooks[w2].IsEnabled = false;
            this.segmentBuffers[0] = null;
            this.segmentBuffers[1] = null;
            series5 = this.EvaluateStudy(record, period5, tradeIndex, out resultLength);
            for (int w2 = 2; w2 < record.OrderBooks.Length; ++w2)
                record.OrderBooks[w2].IsEnabled = false;
            this.segmentBuffers[0] = null;
            this.segmentBuffers[1] = null;
            series6 = this.EvaluateStudy(record, period6, tradeIndex, out resultLength);
            for (int w2 = 2; w2 < record.OrderBooks.Length; ++w2)
                record.OrderBooks[w2].IsEnabled = false;
            this.segmentBuffers[0] = null;
            this.segmentBuffers[1] = null;
            series7 = this.EvaluateStudy(record, period7, tradeIndex, out resultLength);
            for (int w2 = 2; w2 < record.OrderBooks.Length; ++w2)
                record.OrderBooks[w2].IsEnabled = false;
            this.segmentBuffers[0] = null;
            this.segmentBuffers[1] = null;
            series8 = this.EvaluateStudy(record, period8, tradeIndex, out resultLength);
            // Header108 supplies six integer settings that are forwarded unchanged to
            // SimulateTrades2 in this order.
            int setting1 = record.OrderBooks[bookIndex].Info.Header108.FirstIndex;
            int setting2 = record.OrderBooks[bookIndex].Info.Header108.SecondIndex;
            int setting3 = record.OrderBooks[bookIndex].Info.Header108.ThirdIndex;
            int setting4 = record.OrderBooks[bookIndex].Info.Header108.FifthComboIndex;
            int setting5 = record.OrderBooks[bookIndex].Info.Header108.AlignSelector;
            int setting6 = record.OrderBooks[bookIndex].Info.Header108.BarSpacing;
            // Periods 4 and 8 are paired by their first arrays. When the two periods are equal,
            // both evaluations got the same length, so the second array of series8 fills the
            // second slot instead.
            float[][] pairSeries = new float[2][] { series4[0], series8[0] };
            if (period4 == period8)
                pairSeries = new float[2][] { series4[0], series8[1] };
            // The four arrays are projected from the same bars in the same order, so index i
            // refers to the same bar in each.
            float[] xValues = record.Trades[tradeIndex].Bars.AsEnumerable<SensorSample>().Select<SensorSample, float>(ProjectX).ToArray<float>();
            float[] yValues = record.Trades[tradeIndex].Bars.AsEnumerable<SensorSample>().Select<SensorSample, float>(ProjectY).ToArray<float>();
            float[] zValues = record.Trades[tradeIndex].Bars.AsEnumerable<SensorSample>().Select<SensorSample, float>(ProjectZ).ToArray<float>();
            int[] indexValues = record.Trades[tradeIndex].Bars.AsEnumerable<SensorSample>().Select<SensorSample, int>(ProjectIndex).ToArray<int>();
            // Side picks the entry price array and Kind picks the exit one: 0 selects xValues, 1
            // selects yValues, and any other value selects zValues.
            float[] entryPrices = record.OrderBooks[bookIndex].Info.Variant243H.Side == 0 ? xValues : (record.OrderBooks[bookIndex].Info.Variant243H.Side == 1 ? yValues : zValues);
            float[] exitPrices = record.OrderBooks[bookIndex].Info.Variant243H.Kind == 0 ? xValues : (record.OrderBooks[bookIndex].Info.Variant243H.Kind == 1 ? yValues : zValues);
            LongRecord[] records;
            // Only the out records decide the result. Series 4 and 8 reach the simulator only
            // through pairSeries.
            float[][] simulated = TradeSimulator.SimulateTrades2(series1, series2, series3, series5, series6, series7, pairSeries, signalSeries, entryPrices, exitPrices, zValues, xValues, yValues, indexValues, record.OrderBooks[bookIndex].Info.Variant243H, record.Segment, setting1, setting2, setting3, setting4, setting5, setting6, out records);
            if (records != null)
                return CreateStudyResult(record, bookIndex, records);
            return default(IndicatorResult);
        }

        /// <summary>
        /// Tallies the simulated trades into win and loss counts, net profit, ratios and profit
        /// factor, and attaches the record as TimeDataSource.
        /// </summary>
        internal static IndicatorResult CreateStudyResult(ScripDetailRecord record, int bookIndex, LongRecord[] trades) {
            IndicatorResult result = new IndicatorResult();
            float grossProfit = 0f, grossLoss = 0f;
            // Limit is applied as a percentage cost charged on each trade's Scale times Ticks.
            float costPercent = record.OrderBooks[bookIndex].Info.Variant243H.Limit;
            for (int i = 0; i < trades.Length; ++i) {
                // Kind 0 earns Rate minus Scale per tick, and any other Kind earns Scale minus
                // Rate. Example: Kind 0, Rate 105, Scale 100, Ticks 10 and Limit 0.5 give 50
                // before cost, a cost of 100 × 10 × 0.5 × 0.01 = 5, and a profit of 45.
                float profit = trades[i].Kind == 0 ? (trades[i].Rate - trades[i].Scale) * trades[i].Ticks : (trades[i].Scale - trades[i].Rate) * trades[i].Ticks;
                profit -= trades[i].Scale * trades[i].Ticks * costPercent * 0.01f;
                // A profit of exactly zero counts as a losing trade; grossLoss collects losses as
                // a positive amount.
                if (profit > 0f) {
                    result.WinningTrades++;
                    grossProfit += profit;
                } else {
                    result.LosingTrades++;
                    grossLoss -= profit;
                }
            }
            result.NetProfit = grossProfit - grossLoss;
            // For an empty trade array, the ratios are not assigned, which avoids dividing by
            // zero, and NetProfit comes out as 0.
            if (trades.Length > 0) {
                result.WinningRatio = (float)result.WinningTrades / trades.Length;
                result.LosingRatio = (float)result.LosingTrades / trades.Length;
            }
            // When nothing was lost, ProfitFactor is not assigned, so a run of only winning trades
            // keeps whatever value a new IndicatorResult starts with.
            if (grossLoss > 0f)
                result.ProfitFactor = grossProfit / grossLoss;
            result.TimeDataSource = record;
            return result;
        }
    }
}
