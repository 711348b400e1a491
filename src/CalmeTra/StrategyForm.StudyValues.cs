/*
 * Computes the series of values for one configured study of a strategy group, against one trade's
 * data, by switching on the study type stored in the study's settings. Each study takes its inputs
 * either as raw series from SelectSeries or as the output of another study in the same group,
 * reached by a recursive call, so studies can be chained to any depth. A few studies keep a copy
 * of their result on the trade record and reuse it while their order-book entry is flagged
 * IsEnabled. The out value XX tells callers how many leading slots of the returned two-slot array
 * hold series, and the recursive callers use it to pick a line.
 */
using System;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;
using ColorPickerUi;

namespace CalmeTra
{
    public partial class StrategyForm : DockContent
    {

        /// <summary>
        /// Returns the series for study entry cc of group MDINo over trade ndx. XX is 1 when only
        /// Val[0] holds a result and 2 when Val[1] holds one too. It is 0, with both slots null,
        /// when the study type matches no case. Callers in this method read Val[1] only when XX is
        /// above 1, and leftover slots beyond XX are not meaningful.
        /// </summary>
        private float[][] GetStudyValues(Int32 MDINo, Int32 cc, Int32 ndx, out Int32 XX)
        {
            // Def holds the settings of the study being computed. Its StudyType chooses the case,
            // and its Header47/Header108 fields name inputs and the lines taken from them.
            var Def = Groups[MDINo].OrderBooks[cc].Info;
            // Company is the trade whose data feeds the computation. It also carries the per-type
            // caches such as Averages, Prices and UpperBands.
            var Company = Groups[MDINo].Trades[ndx];
            TNewStudies Func = (TNewStudies)Def.StudyType;
            // The result always has two slots. Single-line studies fill only slot 0, and two-line
            // studies fill both.
            float[][] Val = new float[2][];
            // XX starts at 0 so that the default case reports no series.
            XX = 0;
            switch (Func)
            {
                // Cached study. IsEnabled on this order-book entry marks that Company.Averages
                // already holds this study's values.
                case TNewStudies.Average_Traded_Price:
                    {
                        // On a cache hit a fresh copy is returned, so a caller that edits the
                        // result in place does not alter Company.Averages.
                        if (Groups[MDINo].OrderBooks[cc].IsEnabled)
                        {
                            Val[0] = new float[Company.Averages.Length];
                            Array.Copy(Company.Averages, Val[0], Company.Averages.Length);
                            XX = 1; return Val;
                        }
                        XX = 1;
                        // Cache miss. The daily values are computed from the trade's own fields
                        // rather than from another study, so this case reads no Header47 inputs.
                        Val[0] = TradeSimulator.CarryOverDailyValues(Company.Longitude, Company.Latitude, Company.Heading, Company.Ticks, Company.Id);
                        // The cache receives its own copy, which keeps the returned array and the
                        // stored array independent.
                        Groups[MDINo].Trades[ndx].Averages = new float[Val[0].Length];
                        Array.Copy(Val[0], Groups[MDINo].Trades[ndx].Averages, Val[0].Length);
                        // The trade has one Averages slot per study type. This entry is marked as
                        // its owner, and every other entry of the same type is cleared so it
                        // recomputes on its next call instead of reading values built with another
                        // entry's settings.
                        Groups[MDINo].OrderBooks[cc].IsEnabled = true;
                        for (int k = 0; k < Groups[MDINo].OrderBooks.Length; k++)
                            if (k != cc && Groups[MDINo].OrderBooks[k].Info.StudyType == Def.StudyType) Groups[MDINo].OrderBooks[k].IsEnabled = false;
                    }
                    break;

                case TNewStudies.ATR_Band:
                    {
                        if (Groups[MDINo].OrderBooks[cc].IsEnabled)
                        {
                            Val[0] = new float[Company.AtrBandCache.Length];
                            Array.Copy(Company.AtrBandCache, Val[0], Company.AtrBandCache.Length);
                            XX = 1; return Val;
                        }
                        float[] Val1;
                        // Input resolution used throughout. A Header47 value above MessageTypeCode
                        // names another study entry, found at value minus HeaderSize in the same
                        // group's OrderBooks. Any other value is a raw series code handed to
                        // SelectSeries. For example, a value of HeaderSize + 3, assuming it
                        // exceeds MessageTypeCode, means study entry 3.
                        if (Def.Header47.FirstIndex > MessageTypeCode)
                        {
                            // The inner study is computed, or read from its cache, for the same
                            // trade ndx. Its XX is overwritten further down.
                            Val = GetStudyValues(MDINo, Def.Header47.FirstIndex - HeaderSize, ndx, out XX);
                            // Header108 uses the same field names as Header47 and chooses which
                            // line of the inner result, 0 or 1, becomes the input.
                            Val1 = Val[Def.Header108.FirstIndex];
                        }
                        else
                            Val1 = SelectSeries(MDINo, cc, ndx, Def.Header47.FirstIndex);
                        // Two band lines are produced. Val is replaced by the new array, and the
                        // cache below stores only Val[0].
                        XX = 2;
                        Val = TradeSimulator.ComputeVolatilityBands(Def.Variant243A.MaType, Def.Variant243A.FastPeriod,
                                                                    Def.Variant243A.SlowPeriod, Def.Variant243A.APerChange,
                                                                    Company.Longitude, Company.Latitude, Company.Heading, Val1);
                        Groups[MDINo].Trades[ndx].AtrBandCache = new float[Val[0].Length];
                        Array.Copy(Val[0], Groups[MDINo].Trades[ndx].AtrBandCache, Val[0].Length);
                        Groups[MDINo].OrderBooks[cc].IsEnabled = true;
                        for (int k = 0; k < Groups[MDINo].OrderBooks.Length; k++)
                            if (k != cc && Groups[MDINo].OrderBooks[k].Info.StudyType == Def.StudyType) Groups[MDINo].OrderBooks[k].IsEnabled = false;
                    }
                    break;

                // Two-input line comparisons. Both inputs are resolved the same way, and the
                // chosen routine writes a single result line.
                case TNewStudies.Equal_To_Lines:
                case TNewStudies.Cut_Line_Up:
                case TNewStudies.Cut_Line_Down:
                case TNewStudies.Above_Line:
                case TNewStudies.Below_Line:
                    {
                        float[] Val1;
                        float[] Val2;
                        if (Def.Header47.FirstIndex > MessageTypeCode)
                        {
                            Val = GetStudyValues(MDINo, Def.Header47.FirstIndex - HeaderSize, ndx, out XX);
                            Val1 = Val[Def.Header108.FirstIndex];
                        }
                        else
                            Val1 = SelectSeries(MDINo, cc, ndx, Def.Header47.FirstIndex);
                        // The second input may replace Val with another inner result. Val1 is
                        // already taken out, so it is unaffected.
                        if (Def.Header47.SecondIndex > MessageTypeCode)
                        {
                            Val = GetStudyValues(MDINo, Def.Header47.SecondIndex - HeaderSize, ndx, out XX);
                            Val2 = Val[Def.Header108.SecondIndex];
                        }
                        else
                            Val2 = SelectSeries(MDINo, cc, ndx, Def.Header47.SecondIndex);
                        // Extra numeric parameters for the comparison, chosen by Def.Byte97
                        // through GetParameterValues.
                        float[] Params = GetParameterValues(MDINo, cc, ndx, Def.Byte97);
                        // XX is reset after any recursion set it, because only Val[0] is written
                        // below.
                        XX = 1;
                        // Val[0] is written into whichever array Val currently refers to: the one
                        // created at the top, or the last inner result when an input was a study.
                        if (Func == TNewStudies.Equal_To_Lines)
                            Val[0] = TradeSimulator.SelectWhenEqual(Val1, Val2, Params);
                        else if (Func == TNewStudies.Cut_Line_Up)
                            Val[0] = TradeSimulator.SelectSeriesCrossAbove(Val1, Val2, Params);
                        else if (Func == TNewStudies.Cut_Line_Down)
                            Val[0] = TradeSimulator.SelectSeriesCrossBelow(Val1, Val2, Params);
                        else if (Func == TNewStudies.Above_Line)
                            Val[0] = TradeSimulator.HoldAfterRise(Def.Variant243G.Level1, Def.Variant243G.MinBars, Val1, Val2, Params);
                        else
                            Val[0] = TradeSimulator.HoldAfterFall(Def.Variant243G.Level1, Def.Variant243G.MinBars, Val1, Val2, Params);
                    }
                    break;

                // One-input studies compared against fixed levels from Variant243G or Variant243F,
                // plus the parameters chosen by Byte97.
                case TNewStudies.Above_Level:
                case TNewStudies.Binary_Operations:
                case TNewStudies.Cut_Level_Up:
                case TNewStudies.Cut_Level_Down:
                    {
                        float[] Val1;
                        if (Def.Header47.FirstIndex > MessageTypeCode)
                        {
                            Val = GetStudyValues(MDINo, Def.Header47.FirstIndex - HeaderSize, ndx, out XX);
                            Val1 = Val[Def.Header108.FirstIndex];
                        }
                        else
                            Val1 = SelectSeries(MDINo, cc, ndx, Def.Header47.FirstIndex);
                        float[] Params = GetParameterValues(MDINo, cc, ndx, Def.Byte97);
                        XX = 1;
                        // Above_Level and Binary_Operations take their level and length from
                        // Variant243G. The two level crossings take theirs from Variant243F.
                        if (Func == TNewStudies.Above_Level)
                            Val[0] = TradeSimulator.FillShortRuns(Def.Variant243G.Level1, Def.Variant243G.Length, Val1, Params);
                        else if (Func == TNewStudies.Binary_Operations)
                            Val[0] = TradeSimulator.FilterByComparison(Def.Variant243G.Length, Def.Variant243G.Level1, Val1, Params);
                        else if (Func == TNewStudies.Cut_Level_Up)
                            Val[0] = TradeSimulator.SelectCrossAbove(Def.Variant243F.Level, Val1, Params);
                        else
                            Val[0] = TradeSimulator.SelectCrossBelow(Def.Variant243F.Level, Val1, Params);
                    }
                    break;

                // One-input transforms with no Byte97 parameters. Each one reads its period,
                // lookback or shift from a different settings variant.
                case TNewStudies.Carry_Forward_Rate:
                case TNewStudies.Move_Up:
                case TNewStudies.Move_Down:
                case TNewStudies.Range_Highest:
                case TNewStudies.Range_Lowest:
                case TNewStudies.Days_High:
                case TNewStudies.Days_Low:
                case TNewStudies.Shift_of_Line:
                    {
                        float[] Val1;
                        if (Def.Header47.FirstIndex > MessageTypeCode)
                        {
                            Val = GetStudyValues(MDINo, Def.Header47.FirstIndex - HeaderSize, ndx, out XX);
                            Val1 = Val[Def.Header108.FirstIndex];
                        }
                        else
                            Val1 = SelectSeries(MDINo, cc, ndx, Def.Header47.FirstIndex);
                        XX = 1;
                        // Days_High and Days_Low use the trade's Id and SessionTimes in addition
                        // to the input line. Shift_of_Line uses Def.Int88 as its shift.
                        if (Func == TNewStudies.Carry_Forward_Rate)
                            Val[0] = TradeSimulator.LagWithFill(Val1);
                        else if (Func == TNewStudies.Move_Up)
                            Val[0] = TradeSimulator.FilterRisingRuns(Def.Variant243F.Period, Val1);
                        else if (Func == TNewStudies.Move_Down)
                            Val[0] = TradeSimulator.FilterFallingRuns(Def.Variant243F.Period, Val1);
                        else if (Func == TNewStudies.Range_Highest)
                            Val[0] = TradeSimulator.RollingMax(Def.Variant243C.Period, Def.Variant243C.Lookback, Val1);
                        else if (Func == TNewStudies.Range_Lowest)
                            Val[0] = TradeSimulator.RollingMin(Def.Variant243C.Period, Def.Variant243C.Lookback, Val1);
                        else if (Func == TNewStudies.Days_High)
                            Val[0] = TradeSimulator.FilterBySessionTime(Def.Variant243G.Period, Val1, Company.Id, Company.SessionTimes);
                        else if (Func == TNewStudies.Days_Low)
                            Val[0] = TradeSimulator.SampleAtTimeOfDay(Def.Variant243G.Period, Val1, Company.Id, Company.SessionTimes);
                        else
                            Val[0] = TradeSimulator.ShiftFromFirstPositive(Def.Int88, Val1);
                    }
                    break;

                // Two-input element-wise studies. Max and min take no settings, while the percent
                // change uses Variant243F.Param1 and Period.
                case TNewStudies.Highest_Of_Lines:
                case TNewStudies.Lowest_Of_Lines:
                case TNewStudies.Pcnt_Change_of_Line_Extended:
                    {
                        float[] Val1;
                        float[] Val2;
                        if (Def.Header47.FirstIndex > MessageTypeCode)
                        {
                            Val = GetStudyValues(MDINo, Def.Header47.FirstIndex - HeaderSize, ndx, out XX);
                            Val1 = Val[Def.Header108.FirstIndex];
                        }
                        else
                            Val1 = SelectSeries(MDINo, cc, ndx, Def.Header47.FirstIndex);
                        if (Def.Header47.SecondIndex > MessageTypeCode)
                        {
                            Val = GetStudyValues(MDINo, Def.Header47.SecondIndex - HeaderSize, ndx, out XX);
                            Val2 = Val[Def.Header108.SecondIndex];
                        }
                        else
                            Val2 = SelectSeries(MDINo, cc, ndx, Def.Header47.SecondIndex);
                        // The result is a single line, whatever the inner studies returned.
                        XX = 1;
                        if (Func == TNewStudies.Highest_Of_Lines)
                            Val[0] = TradeSimulator.ElementwiseMax(Val1, Val2);
                        else if (Func == TNewStudies.Lowest_Of_Lines)
                            Val[0] = TradeSimulator.ElementwiseMin(Val1, Val2);
                        else
                            Val[0] = TradeSimulator.PercentChangeLagged(Def.Variant243F.Param1, Def.Variant243F.Period, Val1, Val2);
                    }
                    break;

                // Super_Trend, cached as one line in Company.SuperTrendCache under the same
                // ownership rule as the averages.
                case TNewStudies.Super_Trend:
                    {
                        if (Groups[MDINo].OrderBooks[cc].IsEnabled)
                        {
                            Val[0] = new float[Company.SuperTrendCache.Length];
                            Array.Copy(Company.SuperTrendCache, Val[0], Company.SuperTrendCache.Length);
                            XX = 1; return Val;
                        }
                        XX = 1;
                        // Computed directly from the trade's fields with the Variant243D minimum,
                        // ratio and offset. No other study is involved.
                        Val[0] = TradeSimulator.ComputeChannelBands(Def.Variant243D.Minimum, Def.Variant243D.Ratio, Def.Variant243D.Offset,
                                                                    Company.Longitude, Company.Latitude, Company.Heading);
                        Groups[MDINo].Trades[ndx].SuperTrendCache = new float[Val[0].Length];
                        Array.Copy(Val[0], Groups[MDINo].Trades[ndx].SuperTrendCache, Val[0].Length);
                        Groups[MDINo].OrderBooks[cc].IsEnabled = true;
                        for (int k = 0; k < Groups[MDINo].OrderBooks.Length; k++)
                            if (k != cc && Groups[MDINo].OrderBooks[k].Info.StudyType == Def.StudyType) Groups[MDINo].OrderBooks[k].IsEnabled = false;
                    }
                    break;

                // VWAP, cached in Company.Prices. A cache hit copies Prices rather than
                // recomputing the session VWAP.
                case TNewStudies.Volume_Weighted_Average_Price:
                    {
                        if (Groups[MDINo].OrderBooks[cc].IsEnabled)
                        {
                            Val[0] = new float[Company.Prices.Length];
                            Array.Copy(Company.Prices, Val[0], Company.Prices.Length);
                            XX = 1; return Val;
                        }
                        XX = 1;
                        Val[0] = TradeSimulator.ComputeSessionVwap(Company.Longitude, Company.Latitude, Company.Heading, Company.Ticks, Company.Id);
                        Groups[MDINo].Trades[ndx].Prices = new float[Val[0].Length];
                        Array.Copy(Val[0], Groups[MDINo].Trades[ndx].Prices, Val[0].Length);
                        Groups[MDINo].OrderBooks[cc].IsEnabled = true;
                        for (int k = 0; k < Groups[MDINo].OrderBooks.Length; k++)
                            if (k != cc && Groups[MDINo].OrderBooks[k].Info.StudyType == Def.StudyType) Groups[MDINo].OrderBooks[k].IsEnabled = false;
                    }
                    break;

                // Two-line band study. Both lines are cached in Company.UpperBands, so here a
                // cache hit returns XX 2, matching a fresh computation.
                case TNewStudies.Super_Trend_Buy_Sell_Lines:
                    {
                        if (Groups[MDINo].OrderBooks[cc].IsEnabled)
                        {
                            Val[0] = new float[Company.UpperBands[0].Length];
                            Val[1] = new float[Company.UpperBands[1].Length];
                            Array.Copy(Company.UpperBands[0], Val[0], Company.UpperBands[0].Length);
                            Array.Copy(Company.UpperBands[1], Val[1], Company.UpperBands[1].Length);
                            XX = 2; return Val;
                        }
                        XX = 2;
                        // BuildChannelBands returns both lines, and Val is replaced by that array.
                        Val = TradeSimulator.BuildChannelBands(Def.Variant243G.Multiplier, Def.Variant243G.Step,
                                                               Def.Variant243G.Length, Def.Variant243G.Period,
                                                               Company.Longitude, Company.Latitude, Company.Heading);
                        // Each line is copied into its own UpperBands slot before the ownership
                        // flags are updated.
                        Company.UpperBands[0] = new float[Val[0].Length];
                        Company.UpperBands[1] = new float[Val[1].Length];
                        Array.Copy(Val[0], Company.UpperBands[0], Val[0].Length);
                        Array.Copy(Val[1], Company.UpperBands[1], Val[1].Length);
                        Groups[MDINo].OrderBooks[cc].IsEnabled = true;
                        for (int k = 0; k < Groups[MDINo].OrderBooks.Length; k++)
                            if (k != cc && Groups[MDINo].OrderBooks[k].Info.StudyType == Def.StudyType) Groups[MDINo].OrderBooks[k].IsEnabled = false;
                    }
                    break;


                // Combines up to Byte46 signal inputs into one signal matrix. The inputs are
                // listed in a fixed order of Header47 fields, each paired with the Header108 field
                // of the same name.
                case TNewStudies.Anding_of_Signals:
                    {
                        // One slot per requested input. Only the first ten can be filled, because
                        // the chain below ends at Cnt 9 and breaks after that.
                        float[][] TempBool = new float[Def.Byte46][];
                        // ChoiceTen and ChoiceNine act here as the combine mode and a parameter,
                        // while the same fields also supply the ninth and tenth input indexes in
                        // the loop.
                        Byte And_Condition = (Byte)Def.Header47.ChoiceTen;
                        Int32 Parm1 = Def.Header47.ChoiceNine;
                        // Each pass resolves one input and reduces it to signal form.
                        for (Int32 Cnt = 0; Cnt < Def.Byte46; ++Cnt)
                        {
                            Int32 NDX1;
                            Int32 Sub1;
                            // The Cnt-th input comes from the matching Header47/Header108 pair.
                            // For example, Cnt 2 reads ThirdIndex from both headers.
                            if (Cnt == 0)
                            {
                                NDX1 = Def.Header47.FirstIndex;
                                Sub1 = Def.Header108.FirstIndex;
                            }
                            else if (Cnt == 1)
                            {
                                NDX1 = Def.Header47.SecondIndex;
                                Sub1 = Def.Header108.SecondIndex;
                            }
                            else if (Cnt == 2)
                            {
                                NDX1 = Def.Header47.ThirdIndex;
                                Sub1 = Def.Header108.ThirdIndex;
                            }
                            else if (Cnt == 3)
                            {
                                NDX1 = Def.Header47.FourthIndex;
                                Sub1 = Def.Header108.FourthIndex;
                            }
                            else if (Cnt == 4)
                            {
                                NDX1 = Def.Header47.FifthComboIndex;
                                Sub1 = Def.Header108.FifthComboIndex;
                            }
                            else if (Cnt == 5)
                            {
                                NDX1 = Def.Header47.AlignSelector;
                                Sub1 = Def.Header108.AlignSelector;
                            }
                            else if (Cnt == 6)
                            {
                                NDX1 = Def.Header47.BarSpacing;
                                Sub1 = Def.Header108.BarSpacing;
                            }
                            else if (Cnt == 7)
                            {
                                NDX1 = Def.Header47.ChoiceEight;
                                Sub1 = Def.Header108.ChoiceEight;
                            }
                            else if (Cnt == 8)
                            {
                                NDX1 = Def.Header47.ChoiceNine;
                                Sub1 = Def.Header108.ChoiceNine;
                            }
                            else if (Cnt == 9)
                            {
                                NDX1 = Def.Header47.ChoiceTen;
                                Sub1 = Def.Header108.ChoiceTen;
                            }
                            else
                                break;

                            // As in the other cases, values above MessageTypeCode name a study
                            // entry offset by HeaderSize, and other values go to SelectSeries.
                            if (NDX1 > MessageTypeCode)
                            {
                                Val = GetStudyValues(MDINo, NDX1 - HeaderSize, ndx, out XX);
                                TempBool[Cnt] = Val[Sub1];
                                if (XX > 1 && Func == TNewStudies.Anding_of_Signals)
                                {
                                    if (And_Condition == 1) TempBool[Cnt] = Val[1];
                                    if (And_Condition == 2) TempBool[Cnt] = Val[0];
                                }
                            }
                            else
                                TempBool[Cnt] = SelectSeries(MDINo, cc, ndx, NDX1);

                            // Positive values become 1, done in place on the chosen line, while
                            // zero and negative values are left unchanged. For example, [0.5, 0,
                            // -2, 3] becomes [1, 0, -2, 1].
                            for (Int32 x1 = 0; x1 < TempBool[Cnt].Length; ++x1)
                                if (TempBool[Cnt][x1] > 0F) TempBool[Cnt][x1] = 1F;
                        }

                        // The matrix has two lines, and BuildSignalMatrix receives the input
                        // count, Parm1 and the mode to combine them.
                        XX = 2;
                        Val = TradeSimulator.BuildSignalMatrix(TempBool, Def.Byte46, Parm1, And_Condition);
                    }
                    break;

                // Builds directions from two signal studies. ActionSelector and ColorIndex choose
                // which line of each study is used.
                case TNewStudies.Signal_Last:
                    {
                        float[][] TempBool0 = new float[2][];
                        Int32 NDX2 = Def.Header47.ActionSelector;
                        Int32 NDX3 = Def.Header47.ColorIndex;

                        // Only study references fill TempBool0. A raw series code here leaves that
                        // slot null when BuildSignalDirections is called.
                        if (Def.Header47.FirstIndex > MessageTypeCode)
                        {
                            Val = GetStudyValues(MDINo, Def.Header47.FirstIndex - HeaderSize, ndx, out XX);
                            if (XX >= 2 && NDX2 == 0) TempBool0[0] = Val[1];
                            else TempBool0[0] = Val[0];
                        }
                        if (Def.Header47.SecondIndex > MessageTypeCode)
                        {
                            Val = GetStudyValues(MDINo, Def.Header47.SecondIndex - HeaderSize, ndx, out XX);
                            if (XX >= 2 && NDX3 == 0) TempBool0[1] = Val[1];
                            else TempBool0[1] = Val[0];
                        }
                        // FirstIndex and SecondIndex are passed on as given, not reduced by
                        // HeaderSize.
                        XX = 1;
                        Val[0] = TradeSimulator.BuildSignalDirections(TempBool0,
                                                                 Def.Header47.FirstIndex,
                                                                 Def.Header47.SecondIndex
                                                                );
                    }
                    break;

                // Tracks the highest Rate between two signals. SecondIndex and FourthIndex name
                // the signal studies, FifthComboIndex names the rate, and FirstIndex and
                // ThirdIndex are passed on as plain settings.
                case TNewStudies.Highest_Rate_Bet_2_Signals:
                    {
                        float[][] TempBool1 = null;
                        float[][] TempBool2 = null;
                        float[] Rate;
                        TempBool1 = new float[2][];
                        TempBool2 = new float[2][];
                        if (Def.Header47.SecondIndex > MessageTypeCode)
                        {
                            Val = GetStudyValues(MDINo, Def.Header47.SecondIndex - HeaderSize, ndx, out XX);
                            TempBool1[0] = Val[0];
                            TempBool1[1] = TempBool1[0];
                            if (XX > 1) { TempBool1[0] = Val[0]; TempBool1[1] = Val[1]; }
                        }
                        if (Def.Header47.FourthIndex > MessageTypeCode)
                        {
                            Val = GetStudyValues(MDINo, Def.Header47.FourthIndex - HeaderSize, ndx, out XX);
                            TempBool2[0] = Val[0];
                            TempBool2[1] = TempBool2[0];
                            if (XX > 1) { TempBool2[0] = Val[0]; TempBool2[1] = Val[1]; }
                        }
                        // The rate follows the usual input resolution, with Header108 choosing the
                        // line of a study input.
                        if (Def.Header47.FifthComboIndex > MessageTypeCode)
                        {
                            Val = GetStudyValues(MDINo, Def.Header47.FifthComboIndex - HeaderSize, ndx, out XX);
                            Rate = Val[Def.Header108.FifthComboIndex];
                        }
                        else
                            Rate = SelectSeries(MDINo, cc, ndx, Def.Header47.FifthComboIndex);
                        XX = 1;
                        // TrackMaxBetweenSignals gets the raw FirstIndex and ThirdIndex settings
                        // together with the two signal pairs and the rate.
                        Val[0] = TradeSimulator.TrackMaxBetweenSignals(Def.Header47.FirstIndex,
                                                                     Def.Header47.ThirdIndex, TempBool1, TempBool2, Rate);
                    }
                    break;

                // Offsets Rate from the most recent signal. FirstIndex must name a study,
                // otherwise TempBool3 stays null. SecondIndex supplies the rate.
                case TNewStudies.Last_Signal_To_Rate:
                    {
                        float[][] TempBool3 = null;
                        float[] Rate;
                        if (Def.Header47.FirstIndex > MessageTypeCode)
                        {
                            Val = GetStudyValues(MDINo, Def.Header47.FirstIndex - HeaderSize, ndx, out XX);
                            // TempBool3 takes the inner study's whole result array, so both lines
                            // reach ApplySignalOffset when the study has two.
                            TempBool3 = Val;
                            if (XX > 1) { TempBool3[0] = Val[0]; TempBool3[1] = Val[1]; }
                        }
                        if (Def.Header47.SecondIndex > MessageTypeCode)
                        {
                            Val = GetStudyValues(MDINo, Def.Header47.SecondIndex - HeaderSize, ndx, out XX);
                            Rate = Val[Def.Header108.SecondIndex];
                        }
                        else
                            Rate = SelectSeries(MDINo, cc, ndx, Def.Header47.SecondIndex);
                        XX = 1;
                        // ActionSelector and FifthComboIndex are passed as plain settings, and
                        // Period and Multiplier come from Variant243G.
                        Val[0] = TradeSimulator.ApplySignalOffset(
                                                                 Def.Header47.ActionSelector,
                                                                 TempBool3,
                                                                 Rate,
                                                                 Def.Variant243G.Period,
                                                                 Def.Variant243G.Multiplier,
                                                                 Def.Header47.FifthComboIndex);
                    }
                    break;

                // Same as the single-signal offset, but with two signal studies (FirstIndex and
                // SecondIndex) and the rate taken from FourthIndex.
                case TNewStudies.Last_Two_Singals_To_Rate:
                    {
                        float[][] TempBool5 = null;
                        float[][] TempBool6 = null;
                        float[] Rate;
                        TempBool5 = new float[2][];
                        TempBool6 = new float[2][];
                        // Each signal pair is filled as in the highest-rate case: one line is
                        // duplicated, and two lines are taken as they are.
                        if (Def.Header47.FirstIndex > MessageTypeCode)
                        {
                            Val = GetStudyValues(MDINo, Def.Header47.FirstIndex - HeaderSize, ndx, out XX);
                            TempBool5[0] = Val[0];
                            TempBool5[1] = TempBool5[0];
                            if (XX > 1) { TempBool5[0] = Val[0]; TempBool5[1] = Val[1]; }
                        }
                        if (Def.Header47.SecondIndex > MessageTypeCode)
                        {
                            Val = GetStudyValues(MDINo, Def.Header47.SecondIndex - HeaderSize, ndx, out XX);
                            TempBool6[0] = Val[0];
                            TempBool6[1] = TempBool6[0];
                            if (XX > 1) { TempBool6[0] = Val[0]; TempBool6[1] = Val[1]; }
                        }
                        if (Def.Header47.FourthIndex > MessageTypeCode)
                        {
                            Val = GetStudyValues(MDINo, Def.Header47.FourthIndex - HeaderSize, ndx, out XX);
                            Rate = Val[Def.Header108.FourthIndex];
                        }
                        else
                            Rate = SelectSeries(MDINo, cc, ndx, Def.Header47.FourthIndex);
                        XX = 1;
                        // ActionSelector, ColorIndex and AlignSelector are plain settings here,
                        // not input references.
                        Val[0] = TradeSimulator.ApplyFilteredSignalOffset(
                                                                 Def.Header47.ActionSelector,
                                                                 Def.Header47.ColorIndex,
                                                                 Def.Header47.AlignSelector,
                                                                 Def.Variant243G.Period,
                                                                 Def.Variant243G.Multiplier,
                                                                 TempBool5,
                                                                 Rate,
                                                                 TempBool6);
                    }
                    break;

                // Mirror of Highest_Rate_Bet_2_Signals that tracks the lowest rate. It uses the
                // same inputs and settings.
                case TNewStudies.Lowest_Rate_Bet_2_Signals:
                    {
                        float[][] TempBool7 = null;
                        float[][] TempBool8 = null;
                        float[] Rate;
                        TempBool7 = new float[2][];
                        TempBool8 = new float[2][];
                        if (Def.Header47.SecondIndex > MessageTypeCode)
                        {
                            Val = GetStudyValues(MDINo, Def.Header47.SecondIndex - HeaderSize, ndx, out XX);
                            TempBool7[0] = Val[0];
                            TempBool7[1] = TempBool7[0];
                            if (XX > 1) { TempBool7[0] = Val[0]; TempBool7[1] = Val[1]; }
                        }
                        if (Def.Header47.FourthIndex > MessageTypeCode)
                        {
                            Val = GetStudyValues(MDINo, Def.Header47.FourthIndex - HeaderSize, ndx, out XX);
                            TempBool8[0] = Val[0];
                            TempBool8[1] = TempBool8[0];
                            if (XX > 1) { TempBool8[0] = Val[0]; TempBool8[1] = Val[1]; }
                        }
                        if (Def.Header47.FifthComboIndex > MessageTypeCode)
                        {
                            Val = GetStudyValues(MDINo, Def.Header47.FifthComboIndex - HeaderSize, ndx, out XX);
                            Rate = Val[Def.Header108.FifthComboIndex];
                        }
                        else
                            Rate = SelectSeries(MDINo, cc, ndx, Def.Header47.FifthComboIndex);
                        XX = 1;
                        // FirstIndex and ThirdIndex are passed unchanged, as in the maximum case.
                        Val[0] = TradeSimulator.TrackMinBetweenSignals(
                                                                 Def.Header47.FirstIndex,
                                                                 Def.Header47.ThirdIndex,
                                                                 TempBool7,
                                                                 TempBool8,
                                                                 Rate);
                    }
                    break;

                // Produces two lines from a pair of inputs. The result is cached in
                // Company.LowerBands only when one input is a Super_Trend study of either kind.
                case TNewStudies.Signal_Crossover:
                    {
                        Boolean CrossoverBothLines_Is_Signal = false;
                        // The study entry indexes are computed up front. The >= 0 checks keep raw
                        // series codes below HeaderSize from being used as OrderBooks indexes.
                        Int32 Sig1 = Def.Header47.FirstIndex - HeaderSize;
                        Int32 Sig2 = Def.Header47.SecondIndex - HeaderSize;
                        if ((Sig1 >= 0 && Groups[MDINo].OrderBooks[Sig1].Info.StudyType == (Int32)TNewStudies.Super_Trend) ||
                            (Sig2 >= 0 && Groups[MDINo].OrderBooks[Sig2].Info.StudyType == (Int32)TNewStudies.Super_Trend) ||
                            (Sig1 >= 0 && Groups[MDINo].OrderBooks[Sig1].Info.StudyType == (Int32)TNewStudies.Super_Trend_Buy_Sell_Lines) ||
                            (Sig2 >= 0 && Groups[MDINo].OrderBooks[Sig2].Info.StudyType == (Int32)TNewStudies.Super_Trend_Buy_Sell_Lines))
                        {
                            CrossoverBothLines_Is_Signal = true;
                            // Caching applies only in the Super_Trend-fed case. A cache hit
                            // returns both LowerBands lines with XX 2.
                            if (Groups[MDINo].OrderBooks[cc].IsEnabled)
                            {
                                Val[0] = new float[Company.LowerBands[0].Length];
                                Val[1] = new float[Company.LowerBands[1].Length];
                                Array.Copy(Company.LowerBands[0], Val[0], Company.LowerBands[0].Length);
                                Array.Copy(Company.LowerBands[1], Val[1], Company.LowerBands[1].Length);
                                XX = 2; return Val;
                            }
                        }
                        // The inputs are resolved as usual. The extra writes to Val[0] on the
                        // SelectSeries paths are replaced when Val is reassigned from
                        // ComputeIndicatorPair.
                        float[] Val1 = null;
                        if (Def.Header47.FirstIndex > MessageTypeCode)
                        {
                            Val = GetStudyValues(MDINo, Def.Header47.FirstIndex - HeaderSize, ndx, out XX);
                            Val1 = Val[Def.Header108.FirstIndex];
                        }
                        else
                        {
                            Val1 = SelectSeries(MDINo, cc, ndx, Def.Header47.FirstIndex);
                            Val[0] = Val1;
                        }
                        float[] Val2 = null;

                        if (Def.Header47.SecondIndex > MessageTypeCode)
                        {
                            Val = GetStudyValues(MDINo, Def.Header47.SecondIndex - HeaderSize, ndx, out XX);
                            Val2 = Val[Def.Header108.SecondIndex];
                        }
                        else
                        {
                            Val2 = SelectSeries(MDINo, cc, ndx, Def.Header47.SecondIndex);
                            Val[0] = Val2;
                        }

                        XX = 2;
                        // Both lines come from ComputeIndicatorPair, scaled by
                        // Variant243G.Multiplier.
                        Val = TradeSimulator.ComputeIndicatorPair(Def.Variant243G.Multiplier, Val1, Val2);
                        // Outside the Super_Trend case nothing is cached, so every call recomputes
                        // the pair.
                        if (CrossoverBothLines_Is_Signal)
                        {
                            Company.LowerBands[0] = new float[Val[0].Length];
                            Company.LowerBands[1] = new float[Val[1].Length];
                            Array.Copy(Val[0], Company.LowerBands[0], Val[0].Length);
                            Array.Copy(Val[1], Company.LowerBands[1], Val[1].Length);
                            Groups[MDINo].OrderBooks[cc].IsEnabled = true;
                            for (int k = 0; k < Groups[MDINo].OrderBooks.Length; k++)
                                if (k != cc && Groups[MDINo].OrderBooks[k].Info.StudyType == Def.StudyType) Groups[MDINo].OrderBooks[k].IsEnabled = false;
                        }
                    }
                    break;

                // Three inputs, from FirstIndex, SecondIndex and ThirdIndex, combined into one
                // percentage line using Variant243F.Param1.
                case TNewStudies.ATR_Percent:
                    {
                        float[] Val3 = null;
                        float[] Val4 = null;
                        float[] Val5;
                        if (Def.Header47.FirstIndex > MessageTypeCode)
                        {
                            Val = GetStudyValues(MDINo, Def.Header47.FirstIndex - HeaderSize, ndx, out XX);
                            Val3 = Val[Def.Header108.FirstIndex];
                        }
                        else
                            Val3 = SelectSeries(MDINo, cc, ndx, Def.Header47.FirstIndex);
                        if (Def.Header47.SecondIndex > MessageTypeCode)
                        {
                            Val = GetStudyValues(MDINo, Def.Header47.SecondIndex - HeaderSize, ndx, out XX);
                            Val4 = Val[Def.Header108.SecondIndex];
                        }
                        else
                            Val4 = SelectSeries(MDINo, cc, ndx, Def.Header47.SecondIndex);
                        if (Def.Header47.ThirdIndex > MessageTypeCode)
                        {
                            Val = GetStudyValues(MDINo, Def.Header47.ThirdIndex - HeaderSize, ndx, out XX);
                            Val5 = Val[Def.Header108.ThirdIndex];
                        }
                        else
                            Val5 = SelectSeries(MDINo, cc, ndx, Def.Header47.ThirdIndex);
                        XX = 1;
                        Val[0] = TradeSimulator.ComputePercentOfAverage(Def.Variant243F.Param1,
                                                  Val3, Val4, Val5);
                    }
                    break;

                // Trailing stop line built from an entry signal, an exit signal and four series
                // inputs. The series inputs come from AlignSelector, BarSpacing, ChoiceEight and
                // FifthComboIndex.
                case TNewStudies.Volatility_Trail_Stoploss_in_Pcnt:
                    {
                        float[][] Signal1 = null;
                        float[][] Signal2 = null;
                        float[] Val00 = null;
                        float[] Val01 = null;
                        float[] Val02 = null;
                        float[] Val03 = null;
                        float[] Entry;
                        float[] Exit;
                        // Each of the four series uses the usual input resolution, with the
                        // Header108 field of the same name choosing the line.
                        if (Def.Header47.AlignSelector > MessageTypeCode)
                        {
                            Val = GetStudyValues(MDINo, Def.Header47.AlignSelector - HeaderSize, ndx, out XX);
                            Val00 = Val[Def.Header108.AlignSelector];
                        }
                        else
                            Val00 = SelectSeries(MDINo, cc, ndx, Def.Header47.AlignSelector);

                        if (Def.Header47.BarSpacing > MessageTypeCode)
                        {
                            Val = GetStudyValues(MDINo, Def.Header47.BarSpacing - HeaderSize, ndx, out XX);
                            Val01 = Val[Def.Header108.BarSpacing];
                        }
                        else
                            Val01 = SelectSeries(MDINo, cc, ndx, Def.Header47.BarSpacing);

                        if (Def.Header47.ChoiceEight > MessageTypeCode)
                        {
                            Val = GetStudyValues(MDINo, Def.Header47.ChoiceEight - HeaderSize, ndx, out XX);
                            Val02 = Val[Def.Header108.ChoiceEight];
                        }
                        else
                            Val02 = SelectSeries(MDINo, cc, ndx, Def.Header47.ChoiceEight);

                        if (Def.Header47.FifthComboIndex > MessageTypeCode)
                        {
                            Val = GetStudyValues(MDINo, Def.Header47.FifthComboIndex - HeaderSize, ndx, out XX);
                            Val03 = Val[Def.Header108.FifthComboIndex];
                        }
                        else
                            Val03 = SelectSeries(MDINo, cc, ndx, Def.Header47.FifthComboIndex);

                        // SecondIndex and FourthIndex must name studies. Signal1 and Signal2 are
                        // read below without a null check.
                        if (Def.Header47.SecondIndex > MessageTypeCode)
                        {
                            Val = GetStudyValues(MDINo, Def.Header47.SecondIndex - HeaderSize, ndx, out XX);
                            Signal1 = Val;
                        }

                        if (Def.Header47.FirstIndex == 0)
                        {
                            Entry = Signal1[1];
                        }
                        else if (Def.Header47.FirstIndex == 1)
                        {
                            Entry = Signal1[0];
                        }
                        else
                        {
                            Entry = Signal1[0];
                            for (Int32 x = 0; x < Entry.Length; ++x)
                                if (Entry[x] == 0F) Entry[x] = 0F;
                                else Entry[x] = 1F;
                        }

                        if (Def.Header47.FourthIndex > MessageTypeCode)
                        {
                            Val = GetStudyValues(MDINo, Def.Header47.FourthIndex - HeaderSize, ndx, out XX);
                            Signal2 = Val;
                        }

                        // ThirdIndex selects the exit line from the FourthIndex study by the same
                        // rule.
                        if (Def.Header47.ThirdIndex == 0)
                        {
                            Exit = Signal2[1];
                        }
                        else if (Def.Header47.ThirdIndex == 1)
                        {
                            Exit = Signal2[0];
                        }
                        else
                        {
                            Exit = Signal2[0];
                            for (Int32 x = 0; x < Exit.Length; ++x)
                                if (Exit[x] == 0F) Exit[x] = 0F;
                                else Exit[x] = 1F;
                        }
                        XX = 1;
                        // ApplyTrailingStop receives Variant243G.Multiplier, the entry and exit
                        // lines, and the four series in order.
                        Val[0] = TradeSimulator.ApplyTrailingStop(
                                                                 Def.Variant243G.Multiplier,
                                                                 Entry,
                                                                 Exit,
                                                                 Val00,
                                                                 Val01,
                                                                 Val02,
                                                                 Val03
                                                         );
                    }
                    break;

                default:
                    // An unknown, non-None type shows its name in a message box and returns the
                    // empty two-slot array with XX 0.
                    if (Func != TNewStudies.None) System.Windows.Forms.MessageBox.Show(Func.ToString());
                    break;
            }

            // Cases that break out return the current Val. This may be an inner study's result
            // array whose slot 0 was replaced, so only the first XX slots should be read.
            return Val;
        }
    }
}
