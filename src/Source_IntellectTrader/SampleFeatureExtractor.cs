using System;
using System.Linq;

namespace ColorPickerUi
{
    internal partial class SampleFeatureExtractor
    {
        private float[][] EvaluateStudy(ScripDetailRecord record, int studyIndex, int tradeIndex, out int outputCount)
        {
            var study = record.OrderBooks[studyIndex].Study;
            CalmeTra.TNewStudies studyType = (CalmeTra.TNewStudies)study.StudyType;
            float[][] results = new float[2][];
            outputCount = 0;
            var lines = study.Lines;
            var outputs = study.OutputIndexes;

            switch (studyType)
            {
                case CalmeTra.TNewStudies.Above_Level:
                {
                    float[] source = ResolveLine(record, studyIndex, tradeIndex, lines.Input1, outputs.Input1, ref results, ref outputCount);
                    float[] reference = SelectValuesByKind(record, studyIndex, tradeIndex, study.CompareKind);
                    outputCount = 1;
                    results[0] = TradeSimulator.FillShortRuns(study.Parameters.Level, study.Parameters.Length, source, reference);
                    break;
                }
                case CalmeTra.TNewStudies.Above_Line:
                {
                    float[] first = ResolveLine(record, studyIndex, tradeIndex, lines.Input1, outputs.Input1, ref results, ref outputCount);
                    float[] second = ResolveLine(record, studyIndex, tradeIndex, lines.Input2, outputs.Input2, ref results, ref outputCount);
                    float[] reference = SelectValuesByKind(record, studyIndex, tradeIndex, study.CompareKind);
                    outputCount = 1;
                    results[0] = TradeSimulator.HoldAfterRise(study.Parameters.Level, study.Parameters.HoldLength, first, second, reference);
                    break;
                }
                case CalmeTra.TNewStudies.Below_Line:
                {
                    float[] first = ResolveLine(record, studyIndex, tradeIndex, lines.Input1, outputs.Input1, ref results, ref outputCount);
                    float[] second = ResolveLine(record, studyIndex, tradeIndex, lines.Input2, outputs.Input2, ref results, ref outputCount);
                    float[] reference = SelectValuesByKind(record, studyIndex, tradeIndex, study.CompareKind);
                    outputCount = 1;
                    results[0] = TradeSimulator.HoldAfterFall(study.Parameters.Level, study.Parameters.HoldLength, first, second, reference);
                    break;
                }
                case CalmeTra.TNewStudies.Binary_Operations:
                {
                    float[] source = ResolveLine(record, studyIndex, tradeIndex, lines.Input1, outputs.Input1, ref results, ref outputCount);
                    float[] reference = SelectValuesByKind(record, studyIndex, tradeIndex, study.CompareKind);
                    outputCount = 1;
                    results[0] = TradeSimulator.FilterByComparison(study.Parameters.Length, study.Parameters.Level, source, reference);
                    break;
                }
                case CalmeTra.TNewStudies.Carry_Forward_Rate:
                {
                    float[] source = ResolveLine(record, studyIndex, tradeIndex, lines.Input1, outputs.Input1, ref results, ref outputCount);
                    outputCount = 1;
                    results[0] = TradeSimulator.LagWithFill(source);
                    break;
                }
                case CalmeTra.TNewStudies.Cut_Level_Down:
                {
                    float[] source = ResolveLine(record, studyIndex, tradeIndex, lines.Input1, outputs.Input1, ref results, ref outputCount);
                    float[] reference = SelectValuesByKind(record, studyIndex, tradeIndex, study.CompareKind);
                    outputCount = 1;
                    results[0] = TradeSimulator.SelectCrossBelow(study.ChangeParameters.Tolerance, source, reference);
                    break;
                }
                case CalmeTra.TNewStudies.Cut_Level_Up:
                {
                    float[] source = ResolveLine(record, studyIndex, tradeIndex, lines.Input1, outputs.Input1, ref results, ref outputCount);
                    float[] reference = SelectValuesByKind(record, studyIndex, tradeIndex, study.CompareKind);
                    outputCount = 1;
                    results[0] = TradeSimulator.SelectCrossAbove(study.ChangeParameters.Tolerance, source, reference);
                    break;
                }
                case CalmeTra.TNewStudies.Cut_Line_Down:
                {
                    float[] first = ResolveLine(record, studyIndex, tradeIndex, lines.Input1, outputs.Input1, ref results, ref outputCount);
                    float[] second = ResolveLine(record, studyIndex, tradeIndex, lines.Input2, outputs.Input2, ref results, ref outputCount);
                    float[] reference = SelectValuesByKind(record, studyIndex, tradeIndex, study.CompareKind);
                    outputCount = 1;
                    results[0] = TradeSimulator.SelectSeriesCrossBelow(first, second, reference);
                    break;
                }
                case CalmeTra.TNewStudies.Cut_Line_Up:
                {
                    float[] first = ResolveLine(record, studyIndex, tradeIndex, lines.Input1, outputs.Input1, ref results, ref outputCount);
                    float[] second = ResolveLine(record, studyIndex, tradeIndex, lines.Input2, outputs.Input2, ref results, ref outputCount);
                    float[] reference = SelectValuesByKind(record, studyIndex, tradeIndex, study.CompareKind);
                    outputCount = 1;
                    results[0] = TradeSimulator.SelectSeriesCrossAbove(first, second, reference);
                    break;
                }
                case CalmeTra.TNewStudies.Equal_To_Lines:
                {
                    float[] first = ResolveLine(record, studyIndex, tradeIndex, lines.Input1, outputs.Input1, ref results, ref outputCount);
                    float[] second = ResolveLine(record, studyIndex, tradeIndex, lines.Input2, outputs.Input2, ref results, ref outputCount);
                    float[] reference = SelectValuesByKind(record, studyIndex, tradeIndex, study.CompareKind);
                    outputCount = 1;
                    results[0] = TradeSimulator.SelectWhenEqual(first, second, reference);
                    break;
                }
                case CalmeTra.TNewStudies.Highest_Of_Lines:
                {
                    float[] first = ResolveLine(record, studyIndex, tradeIndex, lines.Input1, outputs.Input1, ref results, ref outputCount);
                    float[] second = ResolveLine(record, studyIndex, tradeIndex, lines.Input2, outputs.Input2, ref results, ref outputCount);
                    outputCount = 1;
                    results[0] = TradeSimulator.ElementwiseMin(first, second);
                    break;
                }
                case CalmeTra.TNewStudies.Lowest_Of_Lines:
                {
                    float[] first = ResolveLine(record, studyIndex, tradeIndex, lines.Input1, outputs.Input1, ref results, ref outputCount);
                    float[] second = ResolveLine(record, studyIndex, tradeIndex, lines.Input2, outputs.Input2, ref results, ref outputCount);
                    outputCount = 1;
                    results[0] = TradeSimulator.ElementwiseMax(first, second);
                    break;
                }
                case CalmeTra.TNewStudies.Move_Down:
                {
                    float[] source = ResolveLine(record, studyIndex, tradeIndex, lines.Input1, outputs.Input1, ref results, ref outputCount);
                    outputCount = 1;
                    results[0] = TradeSimulator.FilterFallingRuns(study.ChangeParameters.Length, source);
                    break;
                }
                case CalmeTra.TNewStudies.Move_Up:
                {
                    float[] source = ResolveLine(record, studyIndex, tradeIndex, lines.Input1, outputs.Input1, ref results, ref outputCount);
                    outputCount = 1;
                    results[0] = TradeSimulator.FilterRisingRuns(study.ChangeParameters.Length, source);
                    break;
                }
                case CalmeTra.TNewStudies.Pcnt_Change_of_Line_Extended:
                {
                    float[] first = ResolveLine(record, studyIndex, tradeIndex, lines.Input1, outputs.Input1, ref results, ref outputCount);
                    float[] second = ResolveLine(record, studyIndex, tradeIndex, lines.Input2, outputs.Input2, ref results, ref outputCount);
                    outputCount = 1;
                    results[0] = TradeSimulator.PercentChangeLagged(study.ChangeParameters.Lag, study.ChangeParameters.Length, first, second);
                    break;
                }
                case CalmeTra.TNewStudies.Range_Highest:
                {
                    float[] source = ResolveLine(record, studyIndex, tradeIndex, lines.Input1, outputs.Input1, ref results, ref outputCount);
                    outputCount = 1;
                    results[0] = TradeSimulator.RollingMax(study.RangeParameters.BarCount, study.RangeParameters.StartOffset, source);
                    break;
                }
                case CalmeTra.TNewStudies.Range_Lowest:
                {
                    float[] source = ResolveLine(record, studyIndex, tradeIndex, lines.Input1, outputs.Input1, ref results, ref outputCount);
                    outputCount = 1;
                    results[0] = TradeSimulator.RollingMin(study.RangeParameters.BarCount, study.RangeParameters.StartOffset, source);
                    break;
                }
                case CalmeTra.TNewStudies.ATR_Band:
                {
                    float[] source = ResolveLine(record, studyIndex, tradeIndex, lines.Input1, outputs.Input1, ref results, ref outputCount);
                    SensorSample[] bars = record.Trades[tradeIndex].Bars;
                    float[] highs = bars.Select<SensorSample, float>(ProjectXPrimary).ToArray();
                    float[] lows = bars.Select<SensorSample, float>(ProjectYPrimary).ToArray();
                    float[] closes = bars.Select<SensorSample, float>(ProjectZPrimary).ToArray();
                    outputCount = 2;
                    results = TradeSimulator.ComputeVolatilityBands(study.VolatilityParameters.Mode, study.VolatilityParameters.AtrLength, study.VolatilityParameters.SmoothLength, study.VolatilityParameters.Tolerance, highs, lows, closes, source);
                    break;
                }
                case CalmeTra.TNewStudies.Days_High:
                {
                    float[] source = ResolveLine(record, studyIndex, tradeIndex, lines.Input1, outputs.Input1, ref results, ref outputCount);
                    int[] times = record.Trades[tradeIndex].Bars.Select<SensorSample, int>(ProjectIndexPrimary).ToArray();
                    outputCount = 1;
                    results[0] = TradeSimulator.FilterBySessionTime(study.Parameters.Period, source, times, record.Trades[tradeIndex].SessionTimes);
                    break;
                }
                case CalmeTra.TNewStudies.Days_Low:
                {
                    float[] source = ResolveLine(record, studyIndex, tradeIndex, lines.Input1, outputs.Input1, ref results, ref outputCount);
                    int[] times = record.Trades[tradeIndex].Bars.Select<SensorSample, int>(ProjectIndexSecondary).ToArray();
                    outputCount = 1;
                    results[0] = TradeSimulator.SampleAtTimeOfDay(study.Parameters.Period, source, times, record.Trades[tradeIndex].SessionTimes);
                    break;
                }
                case CalmeTra.TNewStudies.Shift_of_Line:
                {
                    float[] source = ResolveLine(record, studyIndex, tradeIndex, lines.Input1, outputs.Input1, ref results, ref outputCount);
                    outputCount = 1;
                    results[0] = TradeSimulator.ShiftFromFirstPositive(study.ShiftCount, source);
                    break;
                }
                case CalmeTra.TNewStudies.Super_Trend:
                {
                    if (record.OrderBooks[studyIndex].IsCached)
                    {
                        outputCount = 1;
                        return RestoreCachedSegments(results, 1);
                    }
                    SensorSample[] bars = record.Trades[tradeIndex].Bars;
                    float[] highs = bars.Select<SensorSample, float>(ProjectXSecondary).ToArray();
                    float[] lows = bars.Select<SensorSample, float>(ProjectYSecondary).ToArray();
                    float[] closes = bars.Select<SensorSample, float>(ProjectZSecondary).ToArray();
                    outputCount = 1;
                    results[0] = TradeSimulator.ComputeChannelBands(study.SuperTrendParameters.BarCount, study.SuperTrendParameters.BandFactor, study.SuperTrendParameters.StartOffset, highs, lows, closes);
                    StoreCachedSegments(results, 1);
                    MarkCached(record, studyIndex, studyType);
                    break;
                }
                case CalmeTra.TNewStudies.Average_Traded_Price:
                {
                    if (record.OrderBooks[studyIndex].IsCached)
                    {
                        outputCount = 1;
                        return RestoreCachedSegments(results, 1);
                    }
                    SensorSample[] bars = record.Trades[tradeIndex].Bars;
                    int[] times = bars.Select<SensorSample, int>(ProjectIndexTertiary).ToArray();
                    long[] ticks = bars.Select<SensorSample, long>(ProjectTicks).ToArray();
                    float[] highs = bars.Select<SensorSample, float>(ProjectXTertiary).ToArray();
                    float[] lows = bars.Select<SensorSample, float>(ProjectYTertiary).ToArray();
                    float[] closes = bars.Select<SensorSample, float>(ProjectZTertiary).ToArray();
                    outputCount = 1;
                    results[0] = TradeSimulator.CarryOverDailyValues(highs, lows, closes, ticks, times);
                    StoreCachedSegments(results, 1);
                    MarkCached(record, studyIndex, studyType);
                    break;
                }
                case CalmeTra.TNewStudies.Volume_Weighted_Average_Price:
                {
                    if (record.OrderBooks[studyIndex].IsCached)
                    {
                        outputCount = 1;
                        return RestoreCachedSegments(results, 1);
                    }
                    SensorSample[] bars = record.Trades[tradeIndex].Bars;
                    float[] highs = bars.Select<SensorSample, float>(ProjectXQuaternary).ToArray();
                    float[] lows = bars.Select<SensorSample, float>(ProjectYQuaternary).ToArray();
                    float[] closes = bars.Select<SensorSample, float>(ProjectZQuaternary).ToArray();
                    long[] volumes = bars.Select<SensorSample, long>(ProjectTicksSecondary).ToArray();
                    int[] times = bars.Select<SensorSample, int>(ProjectIndexQuaternary).ToArray();
                    outputCount = 1;
                    results[0] = TradeSimulator.ComputeSessionVwap(highs, lows, closes, volumes, times);
                    StoreCachedSegments(results, 1);
                    MarkCached(record, studyIndex, studyType);
                    break;
                }
                case CalmeTra.TNewStudies.Super_Trend_Buy_Sell_Lines:
                {
                    if (record.OrderBooks[studyIndex].IsCached)
                    {
                        outputCount = 2;
                        return RestoreCachedSegments(results, 2);
                    }
                    SensorSample[] bars = record.Trades[tradeIndex].Bars;
                    float[] highs = bars.Select<SensorSample, float>(ProjectXQuinary).ToArray();
                    float[] lows = bars.Select<SensorSample, float>(ProjectYQuinary).ToArray();
                    float[] closes = bars.Select<SensorSample, float>(ProjectZQuinary).ToArray();
                    outputCount = 2;
                    results = TradeSimulator.BuildChannelBands(study.Parameters.Factor, study.Parameters.SecondFactor, study.Parameters.Length, study.Parameters.Period, highs, lows, closes);
                    StoreCachedSegments(results, 2);
                    MarkCached(record, studyIndex, studyType);
                    break;
                }
                case CalmeTra.TNewStudies.Anding_of_Signals:
                {
                    float[][] signals = new float[study.SignalCount][];
                    byte mode = (byte)lines.Input10;
                    int combineMode = lines.Input9;
                    int[] lineIds = { lines.Input1, lines.Input2, lines.Input3, lines.Input4, lines.Input5, lines.Input6, lines.Input7, lines.Input8, lines.Input9, lines.Input10 };
                    int[] outputIndexes = { outputs.Input1, outputs.Input2, outputs.Input3, outputs.Input4, outputs.Input5, outputs.Input6, outputs.Input7, outputs.Input8, outputs.Input9, outputs.Input10 };
                    for (int j = 0; j < study.SignalCount; j++)
                    {
                        if (j >= lineIds.Length)
                            break;
                        int lineId = lineIds[j];
                        if (lineId > defaultSlowLength)
                        {
                            results = EvaluateStudy(record, lineId - defaultFastLength, tradeIndex, out outputCount);
                            signals[j] = results[outputIndexes[j]];
                            if (outputCount > 1)
                            {
                                if (mode == 1)
                                    signals[j] = results[1];
                                if (mode == 2)
                                    signals[j] = results[0];
                            }
                        }
                        else
                        {
                            signals[j] = SelectValues(record, studyIndex, tradeIndex, lineId);
                        }
                        for (int k = 0; k < signals[j].Length; k++)
                        {
                            if (signals[j][k] > 0f)
                                signals[j][k] = 1f;
                        }
                    }
                    outputCount = 2;
                    results = TradeSimulator.BuildSignalMatrix(signals, study.SignalCount, combineMode, mode);
                    break;
                }
                case CalmeTra.TNewStudies.Signal_Last:
                {
                    float[][] signals = new float[2][];
                    int firstChoice = lines.Option1;
                    int secondChoice = lines.Option2;
                    if (lines.Input1 > defaultSlowLength)
                    {
                        results = EvaluateStudy(record, lines.Input1 - defaultFastLength, tradeIndex, out outputCount);
                        signals[0] = (outputCount >= 2 && firstChoice == 0) ? results[1] : results[0];
                    }
                    if (lines.Input2 > defaultSlowLength)
                    {
                        results = EvaluateStudy(record, lines.Input2 - defaultFastLength, tradeIndex, out outputCount);
                        signals[1] = (outputCount >= 2 && secondChoice == 0) ? results[1] : results[0];
                    }
                    outputCount = 1;
                    results[0] = TradeSimulator.BuildSignalDirections(signals, lines.Input1, lines.Input2);
                    break;
                }
                case CalmeTra.TNewStudies.Highest_Rate_Bet_2_Signals:
                {
                    float[][] firstSignals = new float[2][];
                    float[][] secondSignals = new float[2][];
                    LoadSignalPair(record, tradeIndex, lines.Input2, firstSignals, ref results, ref outputCount);
                    LoadSignalPair(record, tradeIndex, lines.Input4, secondSignals, ref results, ref outputCount);
                    float[] rates = ResolveLine(record, studyIndex, tradeIndex, lines.Input5, outputs.Input5, ref results, ref outputCount);
                    outputCount = 1;
                    results[0] = TradeSimulator.TrackMaxBetweenSignals(lines.Input1, lines.Input3, firstSignals, secondSignals, rates);
                    break;
                }
                case CalmeTra.TNewStudies.Lowest_Rate_Bet_2_Signals:
                {
                    float[][] firstSignals = new float[2][];
                    float[][] secondSignals = new float[2][];
                    LoadSignalPair(record, tradeIndex, lines.Input2, firstSignals, ref results, ref outputCount);
                    LoadSignalPair(record, tradeIndex, lines.Input4, secondSignals, ref results, ref outputCount);
                    float[] rates = ResolveLine(record, studyIndex, tradeIndex, lines.Input5, outputs.Input5, ref results, ref outputCount);
                    outputCount = 1;
                    results[0] = TradeSimulator.TrackMinBetweenSignals(lines.Input1, lines.Input3, firstSignals, secondSignals, rates);
                    break;
                }
                case CalmeTra.TNewStudies.Last_Signal_To_Rate:
                {
                    float[][] signals = null;
                    if (lines.Input1 > defaultSlowLength)
                    {
                        results = EvaluateStudy(record, lines.Input1 - defaultFastLength, tradeIndex, out outputCount);
                        signals = results;
                    }
                    float[] rates = ResolveLine(record, studyIndex, tradeIndex, lines.Input2, outputs.Input2, ref results, ref outputCount);
                    outputCount = 1;
                    results[0] = TradeSimulator.ApplySignalOffset(lines.Option1, signals, rates, study.Parameters.Period, study.Parameters.Factor, lines.Input5);
                    break;
                }
                case CalmeTra.TNewStudies.Last_Two_Singals_To_Rate:
                {
                    float[][] firstSignals = new float[2][];
                    float[][] secondSignals = new float[2][];
                    LoadSignalPair(record, tradeIndex, lines.Input1, firstSignals, ref results, ref outputCount);
                    LoadSignalPair(record, tradeIndex, lines.Input2, secondSignals, ref results, ref outputCount);
                    float[] rates = ResolveLine(record, studyIndex, tradeIndex, lines.Input4, outputs.Input4, ref results, ref outputCount);
                    outputCount = 1;
                    results[0] = TradeSimulator.ApplyFilteredSignalOffset(lines.Option1, lines.Option2, lines.Input6, study.Parameters.Period, study.Parameters.Factor, firstSignals, rates, secondSignals);
                    break;
                }
                case CalmeTra.TNewStudies.Signal_Crossover:
                {
                    float[] first = ResolveLine(record, studyIndex, tradeIndex, lines.Input1, outputs.Input1, ref results, ref outputCount);
                    float[] second = ResolveLine(record, studyIndex, tradeIndex, lines.Input2, outputs.Input2, ref results, ref outputCount);
                    outputCount = 2;
                    results = TradeSimulator.ComputeIndicatorPair(study.Parameters.Factor, first, second);
                    break;
                }
                case CalmeTra.TNewStudies.ATR_Percent:
                {
                    float[] first = ResolveLine(record, studyIndex, tradeIndex, lines.Input1, outputs.Input1, ref results, ref outputCount);
                    float[] second = ResolveLine(record, studyIndex, tradeIndex, lines.Input2, outputs.Input2, ref results, ref outputCount);
                    float[] third = ResolveLine(record, studyIndex, tradeIndex, lines.Input3, outputs.Input3, ref results, ref outputCount);
                    outputCount = 1;
                    results[0] = TradeSimulator.ComputePercentOfAverage(study.ChangeParameters.Lag, first, second, third);
                    break;
                }
                case CalmeTra.TNewStudies.Volatility_Trail_Stoploss_in_Pcnt:
                {
                    float[][] entrySignals = null;
                    float[][] exitSignals = null;
                    float[] highs = ResolveLine(record, studyIndex, tradeIndex, lines.Input6, outputs.Input6, ref results, ref outputCount);
                    float[] lows = ResolveLine(record, studyIndex, tradeIndex, lines.Input7, outputs.Input7, ref results, ref outputCount);
                    float[] closes = ResolveLine(record, studyIndex, tradeIndex, lines.Input8, outputs.Input8, ref results, ref outputCount);
                    float[] stops = ResolveLine(record, studyIndex, tradeIndex, lines.Input5, outputs.Input5, ref results, ref outputCount);

                    if (lines.Input2 > defaultSlowLength)
                    {
                        results = EvaluateStudy(record, lines.Input2 - defaultFastLength, tradeIndex, out outputCount);
                        entrySignals = results;
                    }
                    float[] entry;
                    if (lines.Input1 == 0)
                    {
                        entry = entrySignals[1];
                    }
                    else if (lines.Input1 == 1)
                    {
                        entry = entrySignals[0];
                    }
                    else
                    {
                        entry = entrySignals[0];
                        InvertSignals(entry);
                    }

                    if (lines.Input4 > defaultSlowLength)
                    {
                        results = EvaluateStudy(record, lines.Input4 - defaultFastLength, tradeIndex, out outputCount);
                        exitSignals = results;
                    }
                    float[] exit;
                    if (lines.Input3 == 0)
                    {
                        exit = exitSignals[1];
                    }
                    else if (lines.Input3 == 1)
                    {
                        exit = exitSignals[0];
                    }
                    else
                    {
                        exit = exitSignals[0];
                        InvertSignals(exit);
                    }

                    outputCount = 1;
                    results[0] = TradeSimulator.ApplyTrailingStop(study.Parameters.Factor, entry, exit, highs, lows, closes, stops);
                    break;
                }
                default:
                    if (studyType != CalmeTra.TNewStudies.None)
                    {
                        System.Windows.Forms.MessageBox.Show(studyType.ToString());
                    }
                    break;
            }
            return results;
        }

        private float[] ResolveLine(ScripDetailRecord record, int studyIndex, int tradeIndex, int lineId, int outputIndex, ref float[][] results, ref int outputCount)
        {
            if (lineId > defaultSlowLength)
            {
                results = EvaluateStudy(record, lineId - defaultFastLength, tradeIndex, out outputCount);
                return results[outputIndex];
            }
            return SelectValues(record, studyIndex, tradeIndex, lineId);
        }

        private void LoadSignalPair(ScripDetailRecord record, int tradeIndex, int lineId, float[][] pair, ref float[][] results, ref int outputCount)
        {
            if (lineId <= defaultSlowLength)
                return;
            results = EvaluateStudy(record, lineId - defaultFastLength, tradeIndex, out outputCount);
            pair[0] = results[0];
            pair[1] = outputCount > 1 ? results[1] : results[0];
        }

        private static void InvertSignals(float[] values)
        {
            for (int i = 0; i < values.Length; i++)
            {
                values[i] = values[i] == 0f ? 1f : 0f;
            }
        }

        private float[][] RestoreCachedSegments(float[][] results, int count)
        {
            for (int i = 0; i < count; i++)
            {
                results[i] = new float[segmentBuffers[i].Length];
                Array.Copy(segmentBuffers[i], results[i], segmentBuffers[i].Length);
            }
            return results;
        }

        private void StoreCachedSegments(float[][] results, int count)
        {
            for (int i = 0; i < count; i++)
            {
                segmentBuffers[i] = new float[results[i].Length];
                Array.Copy(results[i], segmentBuffers[i], results[i].Length);
            }
        }

        private static void MarkCached(ScripDetailRecord record, int studyIndex, CalmeTra.TNewStudies studyType)
        {
            record.OrderBooks[studyIndex].IsCached = true;
            for (int k = 0; k < record.OrderBooks.Length; k++)
            {
                if (record.OrderBooks[k].Study.StudyType != (int)studyType)
                    record.OrderBooks[k].IsCached = false;
            }
        }
    }
}
