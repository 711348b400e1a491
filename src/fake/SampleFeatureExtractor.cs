using System.Linq;

namespace ColorPickerUi { 
    internal partial class SampleFeatureExtractor {
        private IndicatorResult BuildStudyResult(ScripDetailRecord record, int tradeIndex) {
            int startIndex = record.Trades[tradeIndex].StartIndex;
            int endIndex = record.Trades[tradeIndex].EndIndex;
            int resultLength;
            CalmeTra.TNewStudies studyType = (CalmeTra.TNewStudies)record.ExchangeInfo.StudyType;
            if (record.Trades[tradeIndex].Samples == null)
                return default(IndicatorResult);
            this.segmentBuffers = new float[2][];
            if (studyType != CalmeTra.TNewStudies.Strategy_Pro)
                return default(IndicatorResult);
            int bookIndex = 0;
            for (int w2 = 2; w2 < record.OrderBooks.Length; ++w2) {
                if (record.OrderBooks[w2].Study.StudyType == (int)studyType) {
                    bookIndex = w2;
                    break;
                }
            }
            int period1 = record.OrderBooks[bookIndex].Study.Parameters.Period1 > this.defaultSlowLength ? record.OrderBooks[bookIndex].Study.Parameters.Period1 - this.defaultFastLength : record.OrderBooks[bookIndex].Study.Parameters.Period1;
            int period2 = record.OrderBooks[bookIndex].Study.Parameters.Period2 > this.defaultSlowLength ? record.OrderBooks[bookIndex].Study.Parameters.Period2 - this.defaultFastLength : record.OrderBooks[bookIndex].Study.Parameters.Period2;
            int period3 = record.OrderBooks[bookIndex].Study.Parameters.Period3 > this.defaultSlowLength ? record.OrderBooks[bookIndex].Study.Parameters.Period3 - this.defaultFastLength : record.OrderBooks[bookIndex].Study.Parameters.Period3;
            int period4 = record.OrderBooks[bookIndex].Study.Parameters.Period4 > this.defaultSlowLength ? record.OrderBooks[bookIndex].Study.Parameters.Period4 - this.defaultFastLength : record.OrderBooks[bookIndex].Study.Parameters.Period4;
            int period5 = record.OrderBooks[bookIndex].Study.Parameters.Period5 > this.defaultSlowLength ? record.OrderBooks[bookIndex].Study.Parameters.Period5 - this.defaultFastLength : record.OrderBooks[bookIndex].Study.Parameters.Period5;
            int period6 = record.OrderBooks[bookIndex].Study.Parameters.Period6 > this.defaultSlowLength ? record.OrderBooks[bookIndex].Study.Parameters.Period6 - this.defaultFastLength : record.OrderBooks[bookIndex].Study.Parameters.Period6;
            int period7 = record.OrderBooks[bookIndex].Study.Parameters.Period7 > this.defaultSlowLength ? record.OrderBooks[bookIndex].Study.Parameters.Period7 - this.defaultFastLength : record.OrderBooks[bookIndex].Study.Parameters.Period7;
            int period8 = record.OrderBooks[bookIndex].Study.Parameters.Period8 > this.defaultSlowLength ? record.OrderBooks[bookIndex].Study.Parameters.Period8 - this.defaultFastLength : record.OrderBooks[bookIndex].Study.Parameters.Period8;
            float[][] series1, series2, series3, series4, series5, series6, series7, series8;
            for (int w2 = 2; w2 < record.OrderBooks.Length; ++w2)
                record.OrderBooks[w2].IsEvaluated = false;
            float[][] signalSeries = new float[2][];
            if (record.OrderBooks[bookIndex].Study.Parameters.EntryPeriod > this.defaultSlowLength) {
                int entryLength = record.OrderBooks[bookIndex].Study.Parameters.EntryPeriod - this.defaultFastLength;
                signalSeries[0] = this.EvaluateStudy(record, entryLength, tradeIndex, out resultLength)[0];
            } else
                signalSeries[0] = this.SelectValues(record, bookIndex, tradeIndex, record.OrderBooks[bookIndex].Study.Parameters.EntryPeriod);
            for (int w2 = 2; w2 < record.OrderBooks.Length; ++w2)
                record.OrderBooks[w2].IsEvaluated = false;
            this.segmentBuffers[0] = null;
            this.segmentBuffers[1] = null;
            if (record.OrderBooks[bookIndex].Study.Parameters.ExitPeriod > this.defaultSlowLength) {
                int exitLength = record.OrderBooks[bookIndex].Study.Parameters.ExitPeriod - this.defaultFastLength;
                signalSeries[1] = this.EvaluateStudy(record, exitLength, tradeIndex, out resultLength)[0];
            } else
                signalSeries[1] = this.SelectValues(record, bookIndex, tradeIndex, record.OrderBooks[bookIndex].Study.Parameters.ExitPeriod);
            for (int w2 = 2; w2 < record.OrderBooks.Length; ++w2)
                record.OrderBooks[w2].IsEvaluated = false;
            this.segmentBuffers[0] = null;
            this.segmentBuffers[1] = null;
            series1 = this.EvaluateStudy(record, period1, tradeIndex, out resultLength);
            for (int w2 = 2; w2 < record.OrderBooks.Length; ++w2)
                record.OrderBooks[w2].IsEvaluated = false;
            this.segmentBuffers[0] = null;
            this.segmentBuffers[1] = null;
            series2 = this.EvaluateStudy(record, period2, tradeIndex, out resultLength);
            for (int w2 = 2; w2 < record.OrderBooks.Length; ++w2)
                record.OrderBooks[w2].IsEvaluated = false;
            this.segmentBuffers[0] = null;
            this.segmentBuffers[1] = null;
            series3 = this.EvaluateStudy(record, period3, tradeIndex, out resultLength);
            for (int w2 = 2; w2 < record.OrderBooks.Length; ++w2)
                record.OrderBooks[w2].IsEvaluated = false;
            this.segmentBuffers[0] = null;
            this.segmentBuffers[1] = null;
            series4 = this.EvaluateStudy(record, period4, tradeIndex, out resultLength);
            for (int w2 = 2; w2 < record.OrderBooks.Length; ++w2)
                record.OrderBooks[w2].IsEvaluated = false;
            this.segmentBuffers[0] = null;
            this.segmentBuffers[1] = null;
            series5 = this.EvaluateStudy(record, period5, tradeIndex, out resultLength);
            for (int w2 = 2; w2 < record.OrderBooks.Length; ++w2)
                record.OrderBooks[w2].IsEvaluated = false;
            this.segmentBuffers[0] = null;
            this.segmentBuffers[1] = null;
            series6 = this.EvaluateStudy(record, period6, tradeIndex, out resultLength);
            for (int w2 = 2; w2 < record.OrderBooks.Length; ++w2)
                record.OrderBooks[w2].IsEvaluated = false;
            this.segmentBuffers[0] = null;
            this.segmentBuffers[1] = null;
            series7 = this.EvaluateStudy(record, period7, tradeIndex, out resultLength);
            for (int w2 = 2; w2 < record.OrderBooks.Length; ++w2)
                record.OrderBooks[w2].IsEvaluated = false;
            this.segmentBuffers[0] = null;
            this.segmentBuffers[1] = null;
            series8 = this.EvaluateStudy(record, period8, tradeIndex, out resultLength);
            int setting1 = record.OrderBooks[bookIndex].Study.Parameters.Setting1;
            int setting2 = record.OrderBooks[bookIndex].Study.Parameters.Setting2;
            int setting3 = record.OrderBooks[bookIndex].Study.Parameters.Setting3;
            int setting4 = record.OrderBooks[bookIndex].Study.Parameters.Setting4;
            int setting5 = record.OrderBooks[bookIndex].Study.Parameters.Setting5;
            int setting6 = record.OrderBooks[bookIndex].Study.Parameters.Setting6;
            float[][] pairSeries = new float[2][] { series4[0], series8[0] };
            if (period4 == period8)
                pairSeries = new float[2][] { series4[0], series8[1] };
            float[] xValues = record.Trades[tradeIndex].Samples.AsEnumerable<SensorSample>().Select<SensorSample, float>(ProjectX).ToArray<float>();
            float[] yValues = record.Trades[tradeIndex].Samples.AsEnumerable<SensorSample>().Select<SensorSample, float>(ProjectY).ToArray<float>();
            float[] zValues = record.Trades[tradeIndex].Samples.AsEnumerable<SensorSample>().Select<SensorSample, float>(ProjectZ).ToArray<float>();
            int[] indexValues = record.Trades[tradeIndex].Samples.AsEnumerable<SensorSample>().Select<SensorSample, int>(ProjectIndex).ToArray<int>();
            float[] entryPrices = record.OrderBooks[bookIndex].Study.TradeSettings.EntryPriceSource == 0 ? xValues : (record.OrderBooks[bookIndex].Study.TradeSettings.EntryPriceSource == 1 ? yValues : zValues);
            float[] exitPrices = record.OrderBooks[bookIndex].Study.TradeSettings.ExitPriceSource == 0 ? xValues : (record.OrderBooks[bookIndex].Study.TradeSettings.ExitPriceSource == 1 ? yValues : zValues);
            LongRecord[] records;
            float[][] simulated = TradeSimulator.SimulateTrades2(series1, series2, series3, series5, series6, series7, pairSeries, signalSeries, entryPrices, exitPrices, zValues, xValues, yValues, indexValues, record.OrderBooks[bookIndex].Study.TradeSettings, record.Segment, setting1, setting2, setting3, setting4, setting5, setting6, out records);
            if (records != null)
                return this.CreateStudyResult(record, bookIndex, records);
            return default(IndicatorResult);
        }
    }
}
