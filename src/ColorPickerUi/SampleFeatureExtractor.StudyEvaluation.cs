/*
 * Turns one configured study of a record into one or two float series by dispatching on its study
 * type and passing resolved input series and the study's parameters to TradeSimulator. A study
 * input is either a raw series from SelectValues or, when its line id is above defaultSlowLength,
 * the output of another study, which is evaluated recursively at index lineId minus
 * defaultFastLength. ResolveLine and LoadSignalPair do that resolution and overwrite the caller's
 * results array and outputCount as they go, so each case sets outputCount only after its last
 * input is resolved. Four study types share the segmentBuffers cache: MarkCached records which
 * study currently owns those buffers through each order book's IsEnabled flag.
 */
using System;
using System.Linq;

namespace ColorPickerUi
{
    internal partial class SampleFeatureExtractor
    {
        /// <summary>
        /// Returns the study's output series in results and reports through outputCount how many
        /// leading slots are meaningful (1 or 2). Unrecognised types leave outputCount at 0 with
        /// both slots null. Nested evaluations reuse this method, so a study can feed another study
        /// to any depth, bounded only by the line ids stored in the record.
        /// </summary>
        private float[][] EvaluateStudy(ScripDetailRecord record, int studyIndex, int tradeIndex, out int outputCount)
        {
            var study = record.OrderBooks[studyIndex].Info;
            // The stored StudyType number is read as a TNewStudies value; this value selects the
            // switch branch and is also passed to MarkCached.
            CalmeTra.TNewStudies studyType = (CalmeTra.TNewStudies)study.StudyType;
            // Two slots is the most any branch here reports. A branch that resolves a nested study
            // may replace this array with the one the nested call returned.
            float[][] results = new float[2][];
            outputCount = 0;
            // Header47 holds the line ids of the inputs, and Header108 holds, for the same
            // position, which output slot to take when that input is a nested study.
            var lines = study.Header47;
            var outputs = study.Header108;

            // In most branches results[0] is written into whatever array results holds after the
            // inputs are resolved. If a nested study left data in slot 1, it stays there, but
            // outputCount = 1 tells callers to read only slot 0.
            switch (studyType)
            {
                case CalmeTra.TNewStudies.Above_Level:
                {
                    // Any of the calls below may run EvaluateStudy recursively and change results
                    // and outputCount, which is why outputCount is set only after this call.
                    float[] source = ResolveLine(record, studyIndex, tradeIndex, lines.FirstIndex, outputs.FirstIndex, ref results, ref outputCount);
                    // The reference series is picked by the study's Byte97 kind, not by a line id,
                    // so it never triggers a nested evaluation.
                    float[] reference = SelectValuesByKind(record, studyIndex, tradeIndex, study.Byte97);
                    outputCount = 1;
                    results[0] = TradeSimulator.FillShortRuns(study.Variant243G.Level1, study.Variant243G.Length, source, reference);
                    break;
                }
                // Two-line comparisons resolve both lines in order. The second ResolveLine can
                // discard the array left by the first, but the first series is already held in a
                // local.
                case CalmeTra.TNewStudies.Above_Line:
                {
                    float[] first = ResolveLine(record, studyIndex, tradeIndex, lines.FirstIndex, outputs.FirstIndex, ref results, ref outputCount);
                    float[] second = ResolveLine(record, studyIndex, tradeIndex, lines.SecondIndex, outputs.SecondIndex, ref results, ref outputCount);
                    float[] reference = SelectValuesByKind(record, studyIndex, tradeIndex, study.Byte97);
                    outputCount = 1;
                    results[0] = TradeSimulator.HoldAfterRise(study.Variant243G.Level1, study.Variant243G.MinBars, first, second, reference);
                    break;
                }
                case CalmeTra.TNewStudies.Below_Line:
                {
                    float[] first = ResolveLine(record, studyIndex, tradeIndex, lines.FirstIndex, outputs.FirstIndex, ref results, ref outputCount);
                    float[] second = ResolveLine(record, studyIndex, tradeIndex, lines.SecondIndex, outputs.SecondIndex, ref results, ref outputCount);
                    float[] reference = SelectValuesByKind(record, studyIndex, tradeIndex, study.Byte97);
                    outputCount = 1;
                    results[0] = TradeSimulator.HoldAfterFall(study.Variant243G.Level1, study.Variant243G.MinBars, first, second, reference);
                    break;
                }
                // Level1 and Length from Variant243G are passed to FilterByComparison in the
                // reverse order of the Above_Level call; the parameter positions differ between
                // the two methods.
                case CalmeTra.TNewStudies.Binary_Operations:
                {
                    float[] source = ResolveLine(record, studyIndex, tradeIndex, lines.FirstIndex, outputs.FirstIndex, ref results, ref outputCount);
                    float[] reference = SelectValuesByKind(record, studyIndex, tradeIndex, study.Byte97);
                    outputCount = 1;
                    results[0] = TradeSimulator.FilterByComparison(study.Variant243G.Length, study.Variant243G.Level1, source, reference);
                    break;
                }
                // Only the resolved line is needed here: no reference series and no study
                // parameters.
                case CalmeTra.TNewStudies.Carry_Forward_Rate:
                {
                    float[] source = ResolveLine(record, studyIndex, tradeIndex, lines.FirstIndex, outputs.FirstIndex, ref results, ref outputCount);
                    outputCount = 1;
                    results[0] = TradeSimulator.LagWithFill(source);
                    break;
                }
                // Level-cut studies take their threshold from Variant243F rather than Variant243G;
                // each study type reads its own parameter variant.
                case CalmeTra.TNewStudies.Cut_Level_Down:
                {
                    float[] source = ResolveLine(record, studyIndex, tradeIndex, lines.FirstIndex, outputs.FirstIndex, ref results, ref outputCount);
                    float[] reference = SelectValuesByKind(record, studyIndex, tradeIndex, study.Byte97);
                    outputCount = 1;
                    results[0] = TradeSimulator.SelectCrossBelow(study.Variant243F.Level, source, reference);
                    break;
                }
                case CalmeTra.TNewStudies.Cut_Level_Up:
                {
                    float[] source = ResolveLine(record, studyIndex, tradeIndex, lines.FirstIndex, outputs.FirstIndex, ref results, ref outputCount);
                    float[] reference = SelectValuesByKind(record, studyIndex, tradeIndex, study.Byte97);
                    outputCount = 1;
                    results[0] = TradeSimulator.SelectCrossAbove(study.Variant243F.Level, source, reference);
                    break;
                }
                case CalmeTra.TNewStudies.Cut_Line_Down:
                {
                    float[] first = ResolveLine(record, studyIndex, tradeIndex, lines.FirstIndex, outputs.FirstIndex, ref results, ref outputCount);
                    float[] second = ResolveLine(record, studyIndex, tradeIndex, lines.SecondIndex, outputs.SecondIndex, ref results, ref outputCount);
                    float[] reference = SelectValuesByKind(record, studyIndex, tradeIndex, study.Byte97);
                    outputCount = 1;
                    results[0] = TradeSimulator.SelectSeriesCrossBelow(first, second, reference);
                    break;
                }
                case CalmeTra.TNewStudies.Cut_Line_Up:
                {
                    float[] first = ResolveLine(record, studyIndex, tradeIndex, lines.FirstIndex, outputs.FirstIndex, ref results, ref outputCount);
                    float[] second = ResolveLine(record, studyIndex, tradeIndex, lines.SecondIndex, outputs.SecondIndex, ref results, ref outputCount);
                    float[] reference = SelectValuesByKind(record, studyIndex, tradeIndex, study.Byte97);
                    outputCount = 1;
                    results[0] = TradeSimulator.SelectSeriesCrossAbove(first, second, reference);
                    break;
                }
                case CalmeTra.TNewStudies.Equal_To_Lines:
                {
                    float[] first = ResolveLine(record, studyIndex, tradeIndex, lines.FirstIndex, outputs.FirstIndex, ref results, ref outputCount);
                    float[] second = ResolveLine(record, studyIndex, tradeIndex, lines.SecondIndex, outputs.SecondIndex, ref results, ref outputCount);
                    float[] reference = SelectValuesByKind(record, studyIndex, tradeIndex, study.Byte97);
                    outputCount = 1;
                    results[0] = TradeSimulator.SelectWhenEqual(first, second, reference);
                    break;
                }
                // Highest and lowest of two lines take no reference series and no parameters, only
                // the two resolved series.
                case CalmeTra.TNewStudies.Highest_Of_Lines:
                {
                    float[] first = ResolveLine(record, studyIndex, tradeIndex, lines.FirstIndex, outputs.FirstIndex, ref results, ref outputCount);
                    float[] second = ResolveLine(record, studyIndex, tradeIndex, lines.SecondIndex, outputs.SecondIndex, ref results, ref outputCount);
                    outputCount = 1;
                    results[0] = TradeSimulator.ElementwiseMax(first, second);
                    break;
                }
                case CalmeTra.TNewStudies.Lowest_Of_Lines:
                {
                    float[] first = ResolveLine(record, studyIndex, tradeIndex, lines.FirstIndex, outputs.FirstIndex, ref results, ref outputCount);
                    float[] second = ResolveLine(record, studyIndex, tradeIndex, lines.SecondIndex, outputs.SecondIndex, ref results, ref outputCount);
                    outputCount = 1;
                    results[0] = TradeSimulator.ElementwiseMin(first, second);
                    break;
                }
                // Run filters take a single period from Variant243F and the resolved line.
                case CalmeTra.TNewStudies.Move_Down:
                {
                    float[] source = ResolveLine(record, studyIndex, tradeIndex, lines.FirstIndex, outputs.FirstIndex, ref results, ref outputCount);
                    outputCount = 1;
                    results[0] = TradeSimulator.FilterFallingRuns(study.Variant243F.Period, source);
                    break;
                }
                case CalmeTra.TNewStudies.Move_Up:
                {
                    float[] source = ResolveLine(record, studyIndex, tradeIndex, lines.FirstIndex, outputs.FirstIndex, ref results, ref outputCount);
                    outputCount = 1;
                    results[0] = TradeSimulator.FilterRisingRuns(study.Variant243F.Period, source);
                    break;
                }
                // Param1 and Period come from Variant243F; both resolved lines are passed through,
                // first before second.
                case CalmeTra.TNewStudies.Pcnt_Change_of_Line_Extended:
                {
                    float[] first = ResolveLine(record, studyIndex, tradeIndex, lines.FirstIndex, outputs.FirstIndex, ref results, ref outputCount);
                    float[] second = ResolveLine(record, studyIndex, tradeIndex, lines.SecondIndex, outputs.SecondIndex, ref results, ref outputCount);
                    outputCount = 1;
                    results[0] = TradeSimulator.PercentChangeLagged(study.Variant243F.Param1, study.Variant243F.Period, first, second);
                    break;
                }
                // Range studies read Period and Lookback from Variant243C.
                case CalmeTra.TNewStudies.Range_Highest:
                {
                    float[] source = ResolveLine(record, studyIndex, tradeIndex, lines.FirstIndex, outputs.FirstIndex, ref results, ref outputCount);
                    outputCount = 1;
                    results[0] = TradeSimulator.RollingMax(study.Variant243C.Period, study.Variant243C.Lookback, source);
                    break;
                }
                case CalmeTra.TNewStudies.Range_Lowest:
                {
                    float[] source = ResolveLine(record, studyIndex, tradeIndex, lines.FirstIndex, outputs.FirstIndex, ref results, ref outputCount);
                    outputCount = 1;
                    results[0] = TradeSimulator.RollingMin(study.Variant243C.Period, study.Variant243C.Lookback, source);
                    break;
                }
                // This is one of the branches that replaces results completely and reports two
                // outputs. Bar series are read directly from the trade's bars and are not resolved
                // through line ids.
                case CalmeTra.TNewStudies.ATR_Band:
                {
                    float[] source = ResolveLine(record, studyIndex, tradeIndex, lines.FirstIndex, outputs.FirstIndex, ref results, ref outputCount);
                    SensorSample[] bars = record.Trades[tradeIndex].Bars;
                    // Each projection is applied once per bar, so all three arrays have the same
                    // length as Bars and line up index by index.
                    float[] highs = bars.Select<SensorSample, float>(ProjectXPrimary).ToArray();
                    float[] lows = bars.Select<SensorSample, float>(ProjectYPrimary).ToArray();
                    float[] closes = bars.Select<SensorSample, float>(ProjectZPrimary).ToArray();
                    // Here the whole array returned by ComputeVolatilityBands becomes results, so
                    // nothing a nested input left behind survives.
                    outputCount = 2;
                    results = TradeSimulator.ComputeVolatilityBands(study.Variant243A.MaType, study.Variant243A.FastPeriod, study.Variant243A.SlowPeriod, study.Variant243A.APerChange, highs, lows, closes, source);
                    break;
                }
                case CalmeTra.TNewStudies.Days_High:
                {
                    float[] source = ResolveLine(record, studyIndex, tradeIndex, lines.FirstIndex, outputs.FirstIndex, ref results, ref outputCount);
                    // Per-bar integer times are projected from the same bars as the source line's
                    // trade, and the trade's SessionTimes are passed alongside them.
                    int[] times = record.Trades[tradeIndex].Bars.Select<SensorSample, int>(ProjectIndexPrimary).ToArray();
                    outputCount = 1;
                    results[0] = TradeSimulator.FilterBySessionTime(study.Variant243G.Period, source, times, record.Trades[tradeIndex].SessionTimes);
                    break;
                }
                case CalmeTra.TNewStudies.Days_Low:
                {
                    float[] source = ResolveLine(record, studyIndex, tradeIndex, lines.FirstIndex, outputs.FirstIndex, ref results, ref outputCount);
                    int[] times = record.Trades[tradeIndex].Bars.Select<SensorSample, int>(ProjectIndexSecondary).ToArray();
                    outputCount = 1;
                    results[0] = TradeSimulator.SampleAtTimeOfDay(study.Variant243G.Period, source, times, record.Trades[tradeIndex].SessionTimes);
                    break;
                }
                // The shift amount comes from Int88 on the study itself, not from a parameter
                // variant.
                case CalmeTra.TNewStudies.Shift_of_Line:
                {
                    float[] source = ResolveLine(record, studyIndex, tradeIndex, lines.FirstIndex, outputs.FirstIndex, ref results, ref outputCount);
                    outputCount = 1;
                    results[0] = TradeSimulator.ShiftFromFirstPositive(study.Int88, source);
                    break;
                }
                // Cached branch: if this study's IsEnabled flag is set, the last computed output
                // is copied out of segmentBuffers instead of being recomputed from the bars.
                case CalmeTra.TNewStudies.Super_Trend:
                {
                    if (record.OrderBooks[studyIndex].IsEnabled)
                    {
                        outputCount = 1;
                        // Returns right away, before the final return, and still reports the
                        // branch's normal output count so callers see the same shape as for a
                        // fresh computation.
                        return RestoreCachedSegments(results, 1);
                    }
                    SensorSample[] bars = record.Trades[tradeIndex].Bars;
                    float[] highs = bars.Select<SensorSample, float>(ProjectXSecondary).ToArray();
                    float[] lows = bars.Select<SensorSample, float>(ProjectYSecondary).ToArray();
                    float[] closes = bars.Select<SensorSample, float>(ProjectZSecondary).ToArray();
                    outputCount = 1;
                    results[0] = TradeSimulator.ComputeChannelBands(study.Variant243D.Minimum, study.Variant243D.Ratio, study.Variant243D.Offset, highs, lows, closes);
                    // Copies must be stored before MarkCached sets the flag. Otherwise a later
                    // call would find the flag set and read buffers that still hold another
                    // study's output.
                    StoreCachedSegments(results, 1);
                    // Setting this study's flag clears every other study's flag. segmentBuffers
                    // holds only one study's output at a time, so this stops any other study from
                    // reading it.
                    MarkCached(record, studyIndex, studyType);
                    break;
                }
                // Same caching pattern as Super_Trend, with per-bar integer times and long tick
                // counts projected alongside the price series.
                case CalmeTra.TNewStudies.Average_Traded_Price:
                {
                    if (record.OrderBooks[studyIndex].IsEnabled)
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
                // Same caching pattern, with a long per-bar volume series and integer times added
                // to the three price series.
                case CalmeTra.TNewStudies.Volume_Weighted_Average_Price:
                {
                    if (record.OrderBooks[studyIndex].IsEnabled)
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
                // Cached two-output study: both slots are stored and restored, so segmentBuffers
                // must have room for at least two entries.
                case CalmeTra.TNewStudies.Super_Trend_Buy_Sell_Lines:
                {
                    if (record.OrderBooks[studyIndex].IsEnabled)
                    {
                        outputCount = 2;
                        return RestoreCachedSegments(results, 2);
                    }
                    SensorSample[] bars = record.Trades[tradeIndex].Bars;
                    float[] highs = bars.Select<SensorSample, float>(ProjectXQuinary).ToArray();
                    float[] lows = bars.Select<SensorSample, float>(ProjectYQuinary).ToArray();
                    float[] closes = bars.Select<SensorSample, float>(ProjectZQuinary).ToArray();
                    outputCount = 2;
                    // Variant243G supplies four parameters in the order Multiplier, Step, Length,
                    // Period. The returned array replaces results whole.
                    results = TradeSimulator.BuildChannelBands(study.Variant243G.Multiplier, study.Variant243G.Step, study.Variant243G.Length, study.Variant243G.Period, highs, lows, closes);
                    StoreCachedSegments(results, 2);
                    MarkCached(record, studyIndex, studyType);
                    break;
                }
                // Combines up to ten input signals. Byte46 gives how many to use, and each
                // positive value is first clamped to 1.
                case CalmeTra.TNewStudies.Anding_of_Signals:
                {
                    // One slot per configured signal. Only the first ten positions have line ids
                    // below, because lineIds and outputIndexes each list ten entries.
                    float[][] signals = new float[study.Byte46][];
                    // ChoiceTen and ChoiceNine act both as mode settings here and as the ninth and
                    // tenth line ids in the list below.
                    byte mode = (byte)lines.ChoiceTen;
                    int combineMode = lines.ChoiceNine;
                    // Positions in lineIds and outputIndexes line up: entry j of each describes
                    // signal j.
                    int[] lineIds = { lines.FirstIndex, lines.SecondIndex, lines.ThirdIndex, lines.FourthIndex, lines.FifthComboIndex, lines.AlignSelector, lines.BarSpacing, lines.ChoiceEight, lines.ChoiceNine, lines.ChoiceTen };
                    int[] outputIndexes = { outputs.FirstIndex, outputs.SecondIndex, outputs.ThirdIndex, outputs.FourthIndex, outputs.FifthComboIndex, outputs.AlignSelector, outputs.BarSpacing, outputs.ChoiceEight, outputs.ChoiceNine, outputs.ChoiceTen };
                    for (int j = 0; j < study.Byte46; j++)
                    {
                        if (j >= lineIds.Length)
                            break;
                        int lineId = lineIds[j];
                        // A nested study is evaluated fresh for each position, so results and
                        // outputCount reflect only the latest nested call.
                        if (lineId > defaultSlowLength)
                        {
                            // Slot outputIndexes[j] is taken by default. For a two-output study,
                            // mode 1 takes slot 1 and mode 2 takes slot 0 instead; any other mode
                            // keeps the default.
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
                            // Raw series are fetched for the current study, with the line id as
                            // the selector.
                            signals[j] = SelectValues(record, studyIndex, tradeIndex, lineId);
                        }
                        // Clamping works in place, so for a nested input it changes the array that
                        // input's evaluation returned. Cached studies hand out copies, so
                        // segmentBuffers is not affected. Example: [0.5, -2, 0, 3] becomes [1, -2,
                        // 0, 1]. Zero and negative values are left unchanged.
                        for (int k = 0; k < signals[j].Length; k++)
                        {
                            if (signals[j][k] > 0f)
                                signals[j][k] = 1f;
                        }
                    }
                    // BuildSignalMatrix returns the whole result array, reported as two outputs.
                    // The clamped signals, the signal count, combineMode and mode are passed to
                    // it.
                    outputCount = 2;
                    results = TradeSimulator.BuildSignalMatrix(signals, study.Byte46, combineMode, mode);
                    break;
                }
                // Two inputs are read only when their line ids name nested studies. Otherwise that
                // signals slot stays null.
                case CalmeTra.TNewStudies.Signal_Last:
                {
                    float[][] signals = new float[2][];
                    int firstChoice = lines.ActionSelector;
                    int secondChoice = lines.ColorIndex;
                    if (lines.FirstIndex > defaultSlowLength)
                    {
                        results = EvaluateStudy(record, lines.FirstIndex - defaultFastLength, tradeIndex, out outputCount);
                        // For a two-output study, choice 0 takes slot 1 and any other choice takes
                        // slot 0. A single-output study always gives slot 0.
                        signals[0] = (outputCount >= 2 && firstChoice == 0) ? results[1] : results[0];
                    }
                    if (lines.SecondIndex > defaultSlowLength)
                    {
                        results = EvaluateStudy(record, lines.SecondIndex - defaultFastLength, tradeIndex, out outputCount);
                        signals[1] = (outputCount >= 2 && secondChoice == 0) ? results[1] : results[0];
                    }
                    outputCount = 1;
                    // The raw line ids themselves are passed along, so BuildSignalDirections sees
                    // whether each input was a nested study.
                    results[0] = TradeSimulator.BuildSignalDirections(signals, lines.FirstIndex, lines.SecondIndex);
                    break;
                }
                // SecondIndex and FourthIndex are line ids of the two signal studies, while
                // FirstIndex and ThirdIndex are passed unchanged as settings to
                // TrackMaxBetweenSignals.
                case CalmeTra.TNewStudies.Highest_Rate_Bet_2_Signals:
                {
                    float[][] firstSignals = new float[2][];
                    float[][] secondSignals = new float[2][];
                    // Each pair ends up holding slot 0 and slot 1 of its signal study. If that
                    // study has one output, both entries point to the same array.
                    LoadSignalPair(record, tradeIndex, lines.SecondIndex, firstSignals, ref results, ref outputCount);
                    LoadSignalPair(record, tradeIndex, lines.FourthIndex, secondSignals, ref results, ref outputCount);
                    // The rate series is resolved last, after both signal studies, so results and
                    // outputCount come from this call or, for a raw line, from the last signal
                    // study.
                    float[] rates = ResolveLine(record, studyIndex, tradeIndex, lines.FifthComboIndex, outputs.FifthComboIndex, ref results, ref outputCount);
                    outputCount = 1;
                    results[0] = TradeSimulator.TrackMaxBetweenSignals(lines.FirstIndex, lines.ThirdIndex, firstSignals, secondSignals, rates);
                    break;
                }
                case CalmeTra.TNewStudies.Lowest_Rate_Bet_2_Signals:
                {
                    float[][] firstSignals = new float[2][];
                    float[][] secondSignals = new float[2][];
                    LoadSignalPair(record, tradeIndex, lines.SecondIndex, firstSignals, ref results, ref outputCount);
                    LoadSignalPair(record, tradeIndex, lines.FourthIndex, secondSignals, ref results, ref outputCount);
                    float[] rates = ResolveLine(record, studyIndex, tradeIndex, lines.FifthComboIndex, outputs.FifthComboIndex, ref results, ref outputCount);
                    outputCount = 1;
                    results[0] = TradeSimulator.TrackMinBetweenSignals(lines.FirstIndex, lines.ThirdIndex, firstSignals, secondSignals, rates);
                    break;
                }
                // The signal study is optional: signals stays null unless FirstIndex names a
                // nested study, and the full nested result array is passed on rather than one
                // slot.
                case CalmeTra.TNewStudies.Last_Signal_To_Rate:
                {
                    float[][] signals = null;
                    if (lines.FirstIndex > defaultSlowLength)
                    {
                        results = EvaluateStudy(record, lines.FirstIndex - defaultFastLength, tradeIndex, out outputCount);
                        signals = results;
                    }
                    float[] rates = ResolveLine(record, studyIndex, tradeIndex, lines.SecondIndex, outputs.SecondIndex, ref results, ref outputCount);
                    outputCount = 1;
                    // ActionSelector and FifthComboIndex are passed as settings, together with
                    // Period and Multiplier from Variant243G.
                    results[0] = TradeSimulator.ApplySignalOffset(lines.ActionSelector, signals, rates, study.Variant243G.Period, study.Variant243G.Multiplier, lines.FifthComboIndex);
                    break;
                }
                // Both signal pairs come from FirstIndex and SecondIndex. FourthIndex gives the
                // rate line, and ActionSelector, ColorIndex and AlignSelector are passed as
                // settings.
                case CalmeTra.TNewStudies.Last_Two_Singals_To_Rate:
                {
                    float[][] firstSignals = new float[2][];
                    float[][] secondSignals = new float[2][];
                    LoadSignalPair(record, tradeIndex, lines.FirstIndex, firstSignals, ref results, ref outputCount);
                    LoadSignalPair(record, tradeIndex, lines.SecondIndex, secondSignals, ref results, ref outputCount);
                    float[] rates = ResolveLine(record, studyIndex, tradeIndex, lines.FourthIndex, outputs.FourthIndex, ref results, ref outputCount);
                    outputCount = 1;
                    results[0] = TradeSimulator.ApplyFilteredSignalOffset(lines.ActionSelector, lines.ColorIndex, lines.AlignSelector, study.Variant243G.Period, study.Variant243G.Multiplier, firstSignals, rates, secondSignals);
                    break;
                }
                // Two resolved lines go in, and the two-output result of ComputeIndicatorPair
                // replaces results whole.
                case CalmeTra.TNewStudies.Signal_Crossover:
                {
                    float[] first = ResolveLine(record, studyIndex, tradeIndex, lines.FirstIndex, outputs.FirstIndex, ref results, ref outputCount);
                    float[] second = ResolveLine(record, studyIndex, tradeIndex, lines.SecondIndex, outputs.SecondIndex, ref results, ref outputCount);
                    outputCount = 2;
                    results = TradeSimulator.ComputeIndicatorPair(study.Variant243G.Multiplier, first, second);
                    break;
                }
                // Three lines are resolved in order and passed with Param1 from Variant243F.
                case CalmeTra.TNewStudies.ATR_Percent:
                {
                    float[] first = ResolveLine(record, studyIndex, tradeIndex, lines.FirstIndex, outputs.FirstIndex, ref results, ref outputCount);
                    float[] second = ResolveLine(record, studyIndex, tradeIndex, lines.SecondIndex, outputs.SecondIndex, ref results, ref outputCount);
                    float[] third = ResolveLine(record, studyIndex, tradeIndex, lines.ThirdIndex, outputs.ThirdIndex, ref results, ref outputCount);
                    outputCount = 1;
                    results[0] = TradeSimulator.ComputePercentOfAverage(study.Variant243F.Param1, first, second, third);
                    break;
                }
                // Entry and exit signals each come from a nested study, and a selector value picks
                // which slot to use or whether to invert it. The price and stop series are
                // resolved first.
                case CalmeTra.TNewStudies.Volatility_Trail_Stoploss_in_Pcnt:
                {
                    float[][] entrySignals = null;
                    float[][] exitSignals = null;
                    // These four inputs use positions six, seven, eight and five of the line list,
                    // unlike most branches, which start at the first position.
                    float[] highs = ResolveLine(record, studyIndex, tradeIndex, lines.AlignSelector, outputs.AlignSelector, ref results, ref outputCount);
                    float[] lows = ResolveLine(record, studyIndex, tradeIndex, lines.BarSpacing, outputs.BarSpacing, ref results, ref outputCount);
                    float[] closes = ResolveLine(record, studyIndex, tradeIndex, lines.ChoiceEight, outputs.ChoiceEight, ref results, ref outputCount);
                    float[] stops = ResolveLine(record, studyIndex, tradeIndex, lines.FifthComboIndex, outputs.FifthComboIndex, ref results, ref outputCount);

                    // Entry signals come from the study named by SecondIndex. FirstIndex here is a
                    // slot selector, not a line id.
                    if (lines.SecondIndex > defaultSlowLength)
                    {
                        results = EvaluateStudy(record, lines.SecondIndex - defaultFastLength, tradeIndex, out outputCount);
                        entrySignals = results;
                    }
                    float[] entry;
                    // Selector 0 takes slot 1 and selector 1 takes slot 0. Any other value takes
                    // slot 0 inverted.
                    if (lines.FirstIndex == 0)
                    {
                        entry = entrySignals[1];
                    }
                    else if (lines.FirstIndex == 1)
                    {
                        entry = entrySignals[0];
                    }
                    else
                    {
                        entry = entrySignals[0];
                        // Inversion changes the nested study's returned array in place; a cached
                        // study returns a copy, so its buffer is not affected.
                        InvertSignals(entry);
                    }

                    // Exit signals follow the same rule, with FourthIndex naming the study and
                    // ThirdIndex acting as the slot selector.
                    if (lines.FourthIndex > defaultSlowLength)
                    {
                        results = EvaluateStudy(record, lines.FourthIndex - defaultFastLength, tradeIndex, out outputCount);
                        exitSignals = results;
                    }
                    float[] exit;
                    if (lines.ThirdIndex == 0)
                    {
                        exit = exitSignals[1];
                    }
                    else if (lines.ThirdIndex == 1)
                    {
                        exit = exitSignals[0];
                    }
                    else
                    {
                        exit = exitSignals[0];
                        InvertSignals(exit);
                    }

                    outputCount = 1;
                    // results[0] is written into the array from the last nested evaluation, which
                    // here is the exit study.
                    results[0] = TradeSimulator.ApplyTrailingStop(study.Variant243G.Multiplier, entry, exit, highs, lows, closes, stops);
                    break;
                }
                // None falls through silently. Any other unhandled type shows a blocking message
                // box with the type name, then returns both slots null with outputCount 0.
                default:
                    if (studyType != CalmeTra.TNewStudies.None)
                    {
                        System.Windows.Forms.MessageBox.Show(studyType.ToString());
                    }
                    break;
            }
            // Callers must read only the first outputCount slots; slots past that can be null or
            // left over from a nested call.
            return results;
        }

        /// <summary>
        /// Gives one input series. A line id above defaultSlowLength is evaluated as a nested
        /// study, and slot outputIndex of its results is returned. Any other id is fetched as a raw
        /// series.
        /// </summary>
        private float[] ResolveLine(ScripDetailRecord record, int studyIndex, int tradeIndex, int lineId, int outputIndex, ref float[][] results, ref int outputCount)
        {
            if (lineId > defaultSlowLength)
            {
                // The nested call replaces the caller's results array and outputCount through the
                // ref parameters, which is why callers set outputCount after resolving.
                results = EvaluateStudy(record, lineId - defaultFastLength, tradeIndex, out outputCount);
                return results[outputIndex];
            }
            // Raw series do not touch results or outputCount, so those keep whatever an earlier
            // resolution left.
            return SelectValues(record, studyIndex, tradeIndex, lineId);
        }

        /// <summary>
        /// Fills pair with a nested study's two outputs. It does nothing for a line id that is not
        /// a study reference, and pair then keeps its null entries.
        /// </summary>
        private void LoadSignalPair(ScripDetailRecord record, int tradeIndex, int lineId, float[][] pair, ref float[][] results, ref int outputCount)
        {
            if (lineId <= defaultSlowLength)
                return;
            results = EvaluateStudy(record, lineId - defaultFastLength, tradeIndex, out outputCount);
            pair[0] = results[0];
            // Single-output studies give the same array for both entries, so a consumer reading
            // pair[1] still gets a series.
            pair[1] = outputCount > 1 ? results[1] : results[0];
        }

        /// <summary>
        /// Replaces each value in place: exactly 0 becomes 1, and anything else, including
        /// negatives and NaN, becomes 0. Example: [0, 1, 0.5, -1] becomes [1, 0, 0, 0].
        /// </summary>
        private static void InvertSignals(float[] values)
        {
            for (int i = 0; i < values.Length; i++)
            {
                values[i] = values[i] == 0f ? 1f : 0f;
            }
        }

        /// <summary>
        /// Fills the first count slots of results with fresh copies of segmentBuffers. Callers can
        /// then clamp or invert the returned series without changing the cache.
        /// </summary>
        private float[][] RestoreCachedSegments(float[][] results, int count)
        {
            for (int i = 0; i < count; i++)
            {
                results[i] = new float[segmentBuffers[i].Length];
                Array.Copy(segmentBuffers[i], results[i], segmentBuffers[i].Length);
            }
            return results;
        }

        /// <summary>
        /// Stores copies rather than references, so later in-place changes to results do not reach
        /// the cache. It runs only on a freshly computed result.
        /// </summary>
        private void StoreCachedSegments(float[][] results, int count)
        {
            for (int i = 0; i < count; i++)
            {
                segmentBuffers[i] = new float[results[i].Length];
                Array.Copy(results[i], segmentBuffers[i], results[i].Length);
            }
        }

        /// <summary>
        /// Gives cache ownership to one study. This study's flag becomes true and every other order
        /// book's flag is cleared, so at most one study is marked at a time.
        /// </summary>
        private static void MarkCached(ScripDetailRecord record, int studyIndex, CalmeTra.TNewStudies studyType)
        {
            record.OrderBooks[studyIndex].IsEnabled = true;
            // The loop also clears flags on non-cached studies, since IsEnabled is read as the
            // cache flag only in the four cached branches.
            for (int k = 0; k < record.OrderBooks.Length; k++)
            {
                if (k != studyIndex)
                    record.OrderBooks[k].IsEnabled = false;
            }
        }
    }
}
