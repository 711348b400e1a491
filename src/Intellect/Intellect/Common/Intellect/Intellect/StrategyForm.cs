using System;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;
using ColorPickerUi;

namespace CalmeTra
{
    public partial class StrategyForm : DockContent
    {

        private float[][] GetStudyValues(Int32 MDINo, Int32 cc, Int32 ndx, out Int32 XX)
        {
            var Def = Groups[MDINo].Studies[cc].Definition;
            var Company = Groups[MDINo].nameColumn[ndx];
            TNewStudies Func = (TNewStudies)Def.NewStudyNo;
            float[][] Val = new float[2][];
            XX = 0;
            switch (Func)
            {
                case TNewStudies.Average_Traded_Price:
                    {
                        if (Groups[MDINo].Studies[cc].Already_Called)
                        {
                            Val[0] = new float[Company.AverageTradedPriceCache.Length];
                            Array.Copy(Company.AverageTradedPriceCache, Val[0], Company.AverageTradedPriceCache.Length);
                            XX = 1; return Val;
                        }
                        XX = 1;
                        Val[0] = TradeSimulator.CarryOverDailyValues(Company.Highs, Company.Lows, Company.Closes, Company.quantityColumn, Company.Dates);
                        Groups[MDINo].nameColumn[ndx].AverageTradedPriceCache = new float[Val[0].Length];
                        Array.Copy(Val[0], Groups[MDINo].nameColumn[ndx].AverageTradedPriceCache, Val[0].Length);
                        Groups[MDINo].Studies[cc].Already_Called = true;
                    }
                    break;

                case TNewStudies.ATR_Band:
                    {
                        if (Groups[MDINo].Studies[cc].Already_Called)
                        {
                            Val[0] = new float[Company.AtrBandCache.Length];
                            Array.Copy(Company.AtrBandCache, Val[0], Company.AtrBandCache.Length);
                            XX = 1; return Val;
                        }
                        float[] Val1;
                        if (Def.Inputs.Line1 > MessageTypeCode)
                        {
                            Val = GetStudyValues(MDINo, Def.Inputs.Line1 - HeaderSize, ndx, out XX);
                            Val1 = Val[Def.Outputs.Line1];
                        }
                        else
                            Val1 = SelectSeries(MDINo, cc, ndx, Def.Inputs.Line1);
                        XX = 2;
                        Val = TradeSimulator.ComputeVolatilityBands(Def.BandSettings.BandType, Def.BandSettings.AveragePeriod,
                                                                    Def.BandSettings.RangePeriod, Def.BandSettings.Threshold,
                                                                    Company.Highs, Company.Lows, Company.Closes, Val1);
                        Groups[MDINo].nameColumn[ndx].AtrBandCache = new float[Val[0].Length];
                        Array.Copy(Val[0], Groups[MDINo].nameColumn[ndx].AtrBandCache, Val[0].Length);
                        Groups[MDINo].Studies[cc].Already_Called = true;
                    }
                    break;

                case TNewStudies.Equal_To_Lines:
                case TNewStudies.Cut_Line_Up:
                case TNewStudies.Cut_Line_Down:
                case TNewStudies.Above_Line:
                case TNewStudies.Below_Line:
                    {
                        float[] Val1;
                        float[] Val2;
                        if (Def.Inputs.Line1 > MessageTypeCode)
                        {
                            Val = GetStudyValues(MDINo, Def.Inputs.Line1 - HeaderSize, ndx, out XX);
                            Val1 = Val[Def.Outputs.Line1];
                        }
                        else
                            Val1 = SelectSeries(MDINo, cc, ndx, Def.Inputs.Line1);
                        if (Def.Inputs.Line2 > MessageTypeCode)
                        {
                            Val = GetStudyValues(MDINo, Def.Inputs.Line2 - HeaderSize, ndx, out XX);
                            Val2 = Val[Def.Outputs.Line2];
                        }
                        else
                            Val2 = SelectSeries(MDINo, cc, ndx, Def.Inputs.Line2);
                        float[] Params = GetParameterValues(MDINo, cc, ndx, Def.ParameterNo);
                        XX = 1;
                        if (Func == TNewStudies.Equal_To_Lines)
                            Val[0] = TradeSimulator.SelectWhenEqual(Val1, Val2, Params);
                        else if (Func == TNewStudies.Cut_Line_Up)
                            Val[0] = TradeSimulator.SelectSeriesCrossAbove(Val1, Val2, Params);
                        else if (Func == TNewStudies.Cut_Line_Down)
                            Val[0] = TradeSimulator.SelectSeriesCrossBelow(Val1, Val2, Params);
                        else if (Func == TNewStudies.Above_Line)
                            Val[0] = TradeSimulator.HoldAfterRise(Def.Settings.Level, Def.Settings.Bars, Val1, Val2, Params);
                        else
                            Val[0] = TradeSimulator.HoldAfterFall(Def.Settings.Level, Def.Settings.Bars, Val1, Val2, Params);
                    }
                    break;

                case TNewStudies.Above_Level:
                case TNewStudies.Binary_Operations:
                case TNewStudies.Cut_Level_Up:
                case TNewStudies.Cut_Level_Down:
                    {
                        float[] Val1;
                        if (Def.Inputs.Line1 > MessageTypeCode)
                        {
                            Val = GetStudyValues(MDINo, Def.Inputs.Line1 - HeaderSize, ndx, out XX);
                            Val1 = Val[Def.Outputs.Line1];
                        }
                        else
                            Val1 = SelectSeries(MDINo, cc, ndx, Def.Inputs.Line1);
                        float[] Params = GetParameterValues(MDINo, cc, ndx, Def.ParameterNo);
                        XX = 1;
                        if (Func == TNewStudies.Above_Level)
                            Val[0] = TradeSimulator.FillShortRuns(Def.Settings.Level, Def.Settings.Period, Val1, Params);
                        else if (Func == TNewStudies.Binary_Operations)
                            Val[0] = TradeSimulator.FilterByComparison(Def.Settings.Period, Def.Settings.Level, Val1, Params);
                        else if (Func == TNewStudies.Cut_Level_Up)
                            Val[0] = TradeSimulator.SelectCrossAbove(Def.LineSettings.Threshold, Val1, Params);
                        else
                            Val[0] = TradeSimulator.SelectCrossBelow(Def.LineSettings.Threshold, Val1, Params);
                    }
                    break;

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
                        if (Def.Inputs.Line1 > MessageTypeCode)
                        {
                            Val = GetStudyValues(MDINo, Def.Inputs.Line1 - HeaderSize, ndx, out XX);
                            Val1 = Val[Def.Outputs.Line1];
                        }
                        else
                            Val1 = SelectSeries(MDINo, cc, ndx, Def.Inputs.Line1);
                        XX = 1;
                        if (Func == TNewStudies.Carry_Forward_Rate)
                            Val[0] = TradeSimulator.LagWithFill(Val1);
                        else if (Func == TNewStudies.Move_Up)
                            Val[0] = TradeSimulator.FilterRisingRuns(Def.LineSettings.Period, Val1);
                        else if (Func == TNewStudies.Move_Down)
                            Val[0] = TradeSimulator.FilterFallingRuns(Def.LineSettings.Period, Val1);
                        else if (Func == TNewStudies.Range_Highest)
                            Val[0] = TradeSimulator.RollingMax(Def.RangeSettings.Length, Def.RangeSettings.Offset, Val1);
                        else if (Func == TNewStudies.Range_Lowest)
                            Val[0] = TradeSimulator.RollingMin(Def.RangeSettings.Length, Def.RangeSettings.Offset, Val1);
                        else if (Func == TNewStudies.Days_High)
                            Val[0] = TradeSimulator.FilterBySessionTime(Def.Settings.Count, Val1, Company.Dates, Company.Times);
                        else if (Func == TNewStudies.Days_Low)
                            Val[0] = TradeSimulator.SampleAtTimeOfDay(Def.Settings.Count, Val1, Company.Dates, Company.Times);
                        else
                            Val[0] = TradeSimulator.ShiftFromFirstPositive(Def.ShiftCount, Val1);
                    }
                    break;

                case TNewStudies.Highest_Of_Lines:
                case TNewStudies.Lowest_Of_Lines:
                case TNewStudies.Pcnt_Change_of_Line_Extended:
                    {
                        float[] Val1;
                        float[] Val2;
                        if (Def.Inputs.Line1 > MessageTypeCode)
                        {
                            Val = GetStudyValues(MDINo, Def.Inputs.Line1 - HeaderSize, ndx, out XX);
                            Val1 = Val[Def.Outputs.Line1];
                        }
                        else
                            Val1 = SelectSeries(MDINo, cc, ndx, Def.Inputs.Line1);
                        if (Def.Inputs.Line2 > MessageTypeCode)
                        {
                            Val = GetStudyValues(MDINo, Def.Inputs.Line2 - HeaderSize, ndx, out XX);
                            Val2 = Val[Def.Outputs.Line2];
                        }
                        else
                            Val2 = SelectSeries(MDINo, cc, ndx, Def.Inputs.Line2);
                        XX = 1;
                        if (Func == TNewStudies.Highest_Of_Lines)
                            Val[0] = TradeSimulator.ElementwiseMin(Val1, Val2);
                        else if (Func == TNewStudies.Lowest_Of_Lines)
                            Val[0] = TradeSimulator.ElementwiseMax(Val1, Val2);
                        else
                            Val[0] = TradeSimulator.PercentChangeLagged(Def.LineSettings.Lookback, Def.LineSettings.Period, Val1, Val2);
                    }
                    break;

                case TNewStudies.Super_Trend:
                    {
                        if (Groups[MDINo].Studies[cc].Already_Called)
                        {
                            Val[0] = new float[Company.SuperTrendCache.Length];
                            Array.Copy(Company.SuperTrendCache, Val[0], Company.SuperTrendCache.Length);
                            XX = 1; return Val;
                        }
                        XX = 1;
                        Val[0] = TradeSimulator.ComputeChannelBands(Def.TrendSettings.Length, Def.TrendSettings.Factor, Def.TrendSettings.Offset,
                                                                    Company.Highs, Company.Lows, Company.Closes);
                        Groups[MDINo].nameColumn[ndx].SuperTrendCache = new float[Val[0].Length];
                        Array.Copy(Val[0], Groups[MDINo].nameColumn[ndx].SuperTrendCache, Val[0].Length);
                        Groups[MDINo].Studies[cc].Already_Called = true;
                    }
                    break;

                case TNewStudies.Volume_Weighted_Average_Price:
                    {
                        if (Groups[MDINo].Studies[cc].Already_Called)
                        {
                            Val[0] = new float[Company.VwapCache.Length];
                            Array.Copy(Company.VwapCache, Val[0], Company.VwapCache.Length);
                            XX = 1; return Val;
                        }
                        XX = 1;
                        Val[0] = TradeSimulator.ComputeSessionVwap(Company.Highs, Company.Lows, Company.Closes, Company.quantityColumn, Company.Dates);
                        Groups[MDINo].nameColumn[ndx].VwapCache = new float[Val[0].Length];
                        Array.Copy(Val[0], Groups[MDINo].nameColumn[ndx].VwapCache, Val[0].Length);
                        Groups[MDINo].Studies[cc].Already_Called = true;
                    }
                    break;

                case TNewStudies.Super_Trend_Buy_Sell_Lines:
                    {
                        if (Groups[MDINo].Studies[cc].Already_Called)
                        {
                            Val[0] = new float[Company.SuperTrendLinesCache[0].Length];
                            Val[1] = new float[Company.SuperTrendLinesCache[1].Length];
                            Array.Copy(Company.SuperTrendLinesCache[0], Val[0], Company.SuperTrendLinesCache[0].Length);
                            Array.Copy(Company.SuperTrendLinesCache[1], Val[1], Company.SuperTrendLinesCache[1].Length);
                            XX = 2; return Val;
                        }
                        XX = 2;
                        Val = TradeSimulator.BuildChannelBands(Def.Settings.Multiplier, Def.Settings.SecondMultiplier,
                                                               Def.Settings.Period, Def.Settings.Count,
                                                               Company.Highs, Company.Lows, Company.Closes);
                        Company.SuperTrendLinesCache[0] = new float[Val[0].Length];
                        Company.SuperTrendLinesCache[1] = new float[Val[1].Length];
                        Array.Copy(Val[0], Company.SuperTrendLinesCache[0], Val[0].Length);
                        Array.Copy(Val[1], Company.SuperTrendLinesCache[1], Val[1].Length);
                        Groups[MDINo].Studies[cc].Already_Called = true;
                    }
                    break;


                case TNewStudies.Anding_of_Signals:
                    {
                        float[][] TempBool = new float[Def.SignalCount][];
                        Byte And_Condition = (Byte)Def.Inputs.Line10;
                        Int32 Parm1 = Def.Inputs.Line9;
                        for (Int32 Cnt = 0; Cnt < Def.SignalCount; ++Cnt)
                        {
                            Int32 NDX1;
                            Int32 Sub1;
                            if (Cnt == 0)
                            {
                                NDX1 = Def.Inputs.Line1;
                                Sub1 = Def.Outputs.Line1;
                            }
                            else if (Cnt == 1)
                            {
                                NDX1 = Def.Inputs.Line2;
                                Sub1 = Def.Outputs.Line2;
                            }
                            else if (Cnt == 2)
                            {
                                NDX1 = Def.Inputs.Line3;
                                Sub1 = Def.Outputs.Line3;
                            }
                            else if (Cnt == 3)
                            {
                                NDX1 = Def.Inputs.Line4;
                                Sub1 = Def.Outputs.Line4;
                            }
                            else if (Cnt == 4)
                            {
                                NDX1 = Def.Inputs.Line5;
                                Sub1 = Def.Outputs.Line5;
                            }
                            else if (Cnt == 5)
                            {
                                NDX1 = Def.Inputs.Line6;
                                Sub1 = Def.Outputs.Line6;
                            }
                            else if (Cnt == 6)
                            {
                                NDX1 = Def.Inputs.Line7;
                                Sub1 = Def.Outputs.Line7;
                            }
                            else if (Cnt == 7)
                            {
                                NDX1 = Def.Inputs.Line8;
                                Sub1 = Def.Outputs.Line8;
                            }
                            else if (Cnt == 8)
                            {
                                NDX1 = Def.Inputs.Line9;
                                Sub1 = Def.Outputs.Line9;
                            }
                            else if (Cnt == 9)
                            {
                                NDX1 = Def.Inputs.Line10;
                                Sub1 = Def.Outputs.Line10;
                            }
                            else
                                break;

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

                            for (Int32 x1 = 0; x1 < TempBool[Cnt].Length; ++x1)
                                if (TempBool[Cnt][x1] > 0F) TempBool[Cnt][x1] = 1F;
                        }

                        XX = 2;
                        Val = TradeSimulator.BuildSignalMatrix(TempBool, Def.SignalCount, Parm1, And_Condition);
                    }
                    break;

                case TNewStudies.Signal_Last:
                    {
                        float[][] TempBool0 = new float[2][];
                        Int32 NDX2 = Def.Inputs.Mode1;
                        Int32 NDX3 = Def.Inputs.Mode2;

                        if (Def.Inputs.Line1 > MessageTypeCode)
                        {
                            Val = GetStudyValues(MDINo, Def.Inputs.Line1 - HeaderSize, ndx, out XX);
                            if (XX >= 2 && NDX2 == 0) TempBool0[0] = Val[1];
                            else TempBool0[0] = Val[0];
                        }
                        if (Def.Inputs.Line2 > MessageTypeCode)
                        {
                            Val = GetStudyValues(MDINo, Def.Inputs.Line2 - HeaderSize, ndx, out XX);
                            if (XX >= 2 && NDX3 == 0) TempBool0[1] = Val[1];
                            else TempBool0[1] = Val[0];
                        }
                        XX = 1;
                        Val[0] = TradeSimulator.BuildSignalDirections(TempBool0,
                                                                 Def.Inputs.Line1,
                                                                 Def.Inputs.Line2
                                                                );
                    }
                    break;

                case TNewStudies.Highest_Rate_Bet_2_Signals:
                    {
                        float[][] TempBool1 = null;
                        float[][] TempBool2 = null;
                        float[] Rate;
                        TempBool1 = new float[2][];
                        TempBool2 = new float[2][];
                        if (Def.Inputs.Line2 > MessageTypeCode)
                        {
                            Val = GetStudyValues(MDINo, Def.Inputs.Line2 - HeaderSize, ndx, out XX);
                            TempBool1[0] = Val[0];
                            TempBool1[1] = TempBool1[0];
                            if (XX > 1) { TempBool1[0] = Val[0]; TempBool1[1] = Val[1]; }
                        }
                        if (Def.Inputs.Line4 > MessageTypeCode)
                        {
                            Val = GetStudyValues(MDINo, Def.Inputs.Line4 - HeaderSize, ndx, out XX);
                            TempBool2[0] = Val[0];
                            TempBool2[1] = TempBool2[0];
                            if (XX > 1) { TempBool2[0] = Val[0]; TempBool2[1] = Val[1]; }
                        }
                        if (Def.Inputs.Line5 > MessageTypeCode)
                        {
                            Val = GetStudyValues(MDINo, Def.Inputs.Line5 - HeaderSize, ndx, out XX);
                            Rate = Val[Def.Outputs.Line5];
                        }
                        else
                            Rate = SelectSeries(MDINo, cc, ndx, Def.Inputs.Line5);
                        XX = 1;
                        Val[0] = TradeSimulator.TrackMaxBetweenSignals(Def.Inputs.Line1,
                                                                     Def.Inputs.Line3, TempBool1, TempBool2, Rate);
                    }
                    break;

                case TNewStudies.Last_Signal_To_Rate:
                    {
                        float[][] TempBool3 = null;
                        float[] Rate;
                        if (Def.Inputs.Line1 > MessageTypeCode)
                        {
                            Val = GetStudyValues(MDINo, Def.Inputs.Line1 - HeaderSize, ndx, out XX);
                            TempBool3 = Val;
                            if (XX > 1) { TempBool3[0] = Val[0]; TempBool3[1] = Val[1]; }
                        }
                        if (Def.Inputs.Line2 > MessageTypeCode)
                        {
                            Val = GetStudyValues(MDINo, Def.Inputs.Line2 - HeaderSize, ndx, out XX);
                            Rate = Val[Def.Outputs.Line2];
                        }
                        else
                            Rate = SelectSeries(MDINo, cc, ndx, Def.Inputs.Line2);
                        XX = 1;
                        Val[0] = TradeSimulator.ApplySignalOffset(
                                                                 Def.Inputs.Mode1,
                                                                 TempBool3,
                                                                 Rate,
                                                                 Def.Settings.Count,
                                                                 Def.Settings.Multiplier,
                                                                 Def.Inputs.Line5);
                    }
                    break;

                case TNewStudies.Last_Two_Singals_To_Rate:
                    {
                        float[][] TempBool5 = null;
                        float[][] TempBool6 = null;
                        float[] Rate;
                        TempBool5 = new float[2][];
                        TempBool6 = new float[2][];
                        if (Def.Inputs.Line1 > MessageTypeCode)
                        {
                            Val = GetStudyValues(MDINo, Def.Inputs.Line1 - HeaderSize, ndx, out XX);
                            TempBool5[0] = Val[0];
                            TempBool5[1] = TempBool5[0];
                            if (XX > 1) { TempBool5[0] = Val[0]; TempBool5[1] = Val[1]; }
                        }
                        if (Def.Inputs.Line2 > MessageTypeCode)
                        {
                            Val = GetStudyValues(MDINo, Def.Inputs.Line2 - HeaderSize, ndx, out XX);
                            TempBool6[0] = Val[0];
                            TempBool6[1] = TempBool6[0];
                            if (XX > 1) { TempBool6[0] = Val[0]; TempBool6[1] = Val[1]; }
                        }
                        if (Def.Inputs.Line4 > MessageTypeCode)
                        {
                            Val = GetStudyValues(MDINo, Def.Inputs.Line4 - HeaderSize, ndx, out XX);
                            Rate = Val[Def.Outputs.Line4];
                        }
                        else
                            Rate = SelectSeries(MDINo, cc, ndx, Def.Inputs.Line4);
                        XX = 1;
                        Val[0] = TradeSimulator.ApplyFilteredSignalOffset(
                                                                 Def.Inputs.Mode1,
                                                                 Def.Inputs.Mode2,
                                                                 Def.Inputs.Line6,
                                                                 Def.Settings.Count,
                                                                 Def.Settings.Multiplier,
                                                                 TempBool5,
                                                                 Rate,
                                                                 TempBool6);
                    }
                    break;

                case TNewStudies.Lowest_Rate_Bet_2_Signals:
                    {
                        float[][] TempBool7 = null;
                        float[][] TempBool8 = null;
                        float[] Rate;
                        TempBool7 = new float[2][];
                        TempBool8 = new float[2][];
                        if (Def.Inputs.Line2 > MessageTypeCode)
                        {
                            Val = GetStudyValues(MDINo, Def.Inputs.Line2 - HeaderSize, ndx, out XX);
                            TempBool7[0] = Val[0];
                            TempBool7[1] = TempBool7[0];
                            if (XX > 1) { TempBool7[0] = Val[0]; TempBool7[1] = Val[1]; }
                        }
                        if (Def.Inputs.Line4 > MessageTypeCode)
                        {
                            Val = GetStudyValues(MDINo, Def.Inputs.Line4 - HeaderSize, ndx, out XX);
                            TempBool8[0] = Val[0];
                            TempBool8[1] = TempBool8[0];
                            if (XX > 1) { TempBool8[0] = Val[0]; TempBool8[1] = Val[1]; }
                        }
                        if (Def.Inputs.Line5 > MessageTypeCode)
                        {
                            Val = GetStudyValues(MDINo, Def.Inputs.Line5 - HeaderSize, ndx, out XX);
                            Rate = Val[Def.Outputs.Line5];
                        }
                        else
                            Rate = SelectSeries(MDINo, cc, ndx, Def.Inputs.Line5);
                        XX = 1;
                        Val[0] = TradeSimulator.TrackMinBetweenSignals(
                                                                 Def.Inputs.Line1,
                                                                 Def.Inputs.Line3,
                                                                 TempBool7,
                                                                 TempBool8,
                                                                 Rate);
                    }
                    break;

                case TNewStudies.Signal_Crossover:
                    {
                        Boolean CrossoverBothLines_Is_Signal = false;
                        Int32 Sig1 = Def.Inputs.Line1 - HeaderSize;
                        Int32 Sig2 = Def.Inputs.Line2 - HeaderSize;
                        if ((Sig1 >= 0 && Groups[MDINo].Studies[Sig1].Definition.NewStudyNo == (Int32)TNewStudies.Super_Trend) ||
                            (Sig2 >= 0 && Groups[MDINo].Studies[Sig2].Definition.NewStudyNo == (Int32)TNewStudies.Super_Trend) ||
                            (Sig1 >= 0 && Groups[MDINo].Studies[Sig1].Definition.NewStudyNo == (Int32)TNewStudies.Super_Trend_Buy_Sell_Lines) ||
                            (Sig2 >= 0 && Groups[MDINo].Studies[Sig2].Definition.NewStudyNo == (Int32)TNewStudies.Super_Trend_Buy_Sell_Lines))
                        {
                            CrossoverBothLines_Is_Signal = true;
                            if (Groups[MDINo].Studies[cc].Already_Called)
                            {
                                Val[0] = new float[Company.SaveBuffer01[0].Length];
                                Val[1] = new float[Company.SaveBuffer01[1].Length];
                                Array.Copy(Company.SaveBuffer01[0], Val[0], Company.SaveBuffer01[0].Length);
                                Array.Copy(Company.SaveBuffer01[1], Val[1], Company.SaveBuffer01[1].Length);
                                XX = 2; return Val;
                            }
                        }
                        float[] Val1 = null;
                        if (Def.Inputs.Line1 > MessageTypeCode)
                        {
                            Val = GetStudyValues(MDINo, Def.Inputs.Line1 - HeaderSize, ndx, out XX);
                            Val1 = Val[Def.Outputs.Line1];
                        }
                        else
                        {
                            Val1 = SelectSeries(MDINo, cc, ndx, Def.Inputs.Line1);
                            Val[0] = Val1;
                        }
                        float[] Val2 = null;

                        if (Def.Inputs.Line2 > MessageTypeCode)
                        {
                            Val = GetStudyValues(MDINo, Def.Inputs.Line2 - HeaderSize, ndx, out XX);
                            Val2 = Val[Def.Outputs.Line2];
                        }
                        else
                        {
                            Val2 = SelectSeries(MDINo, cc, ndx, Def.Inputs.Line2);
                            Val[0] = Val2;
                        }

                        XX = 2;
                        Val = TradeSimulator.ComputeIndicatorPair(Def.Settings.Multiplier, Val1, Val2);
                        if (CrossoverBothLines_Is_Signal)
                        {
                            Company.SaveBuffer01[0] = new float[Val[0].Length];
                            Company.SaveBuffer01[1] = new float[Val[1].Length];
                            Array.Copy(Val[0], Company.SaveBuffer01[0], Val[0].Length);
                            Array.Copy(Val[1], Company.SaveBuffer01[1], Val[1].Length);
                            Groups[MDINo].Studies[cc].Already_Called = true;
                        }
                    }
                    break;

                case TNewStudies.ATR_Percent:
                    {
                        float[] Val3 = null;
                        float[] Val4 = null;
                        float[] Val5;
                        if (Def.Inputs.Line1 > MessageTypeCode)
                        {
                            Val = GetStudyValues(MDINo, Def.Inputs.Line1 - HeaderSize, ndx, out XX);
                            Val3 = Val[Def.Outputs.Line1];
                        }
                        else
                            Val3 = SelectSeries(MDINo, cc, ndx, Def.Inputs.Line1);
                        if (Def.Inputs.Line2 > MessageTypeCode)
                        {
                            Val = GetStudyValues(MDINo, Def.Inputs.Line2 - HeaderSize, ndx, out XX);
                            Val4 = Val[Def.Outputs.Line2];
                        }
                        else
                            Val4 = SelectSeries(MDINo, cc, ndx, Def.Inputs.Line2);
                        if (Def.Inputs.Line3 > MessageTypeCode)
                        {
                            Val = GetStudyValues(MDINo, Def.Inputs.Line3 - HeaderSize, ndx, out XX);
                            Val5 = Val[Def.Outputs.Line3];
                        }
                        else
                            Val5 = SelectSeries(MDINo, cc, ndx, Def.Inputs.Line3);
                        XX = 1;
                        Val[0] = TradeSimulator.ComputePercentOfAverage(Def.LineSettings.Lookback,
                                                  Val3, Val4, Val5);
                    }
                    break;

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
                        if (Def.Inputs.Line6 > MessageTypeCode)
                        {
                            Val = GetStudyValues(MDINo, Def.Inputs.Line6 - HeaderSize, ndx, out XX);
                            Val00 = Val[Def.Outputs.Line6];
                        }
                        else
                            Val00 = SelectSeries(MDINo, cc, ndx, Def.Inputs.Line6);

                        if (Def.Inputs.Line7 > MessageTypeCode)
                        {
                            Val = GetStudyValues(MDINo, Def.Inputs.Line7 - HeaderSize, ndx, out XX);
                            Val01 = Val[Def.Outputs.Line7];
                        }
                        else
                            Val01 = SelectSeries(MDINo, cc, ndx, Def.Inputs.Line7);

                        if (Def.Inputs.Line8 > MessageTypeCode)
                        {
                            Val = GetStudyValues(MDINo, Def.Inputs.Line8 - HeaderSize, ndx, out XX);
                            Val02 = Val[Def.Outputs.Line8];
                        }
                        else
                            Val02 = SelectSeries(MDINo, cc, ndx, Def.Inputs.Line8);

                        if (Def.Inputs.Line5 > MessageTypeCode)
                        {
                            Val = GetStudyValues(MDINo, Def.Inputs.Line5 - HeaderSize, ndx, out XX);
                            Val03 = Val[Def.Outputs.Line5];
                        }
                        else
                            Val03 = SelectSeries(MDINo, cc, ndx, Def.Inputs.Line5);

                        if (Def.Inputs.Line2 > MessageTypeCode)
                        {
                            Val = GetStudyValues(MDINo, Def.Inputs.Line2 - HeaderSize, ndx, out XX);
                            Signal1 = Val;
                        }

                        if (Def.Inputs.Line1 == 0)
                        {
                            Entry = Signal1[1];
                        }
                        else if (Def.Inputs.Line1 == 1)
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

                        if (Def.Inputs.Line4 > MessageTypeCode)
                        {
                            Val = GetStudyValues(MDINo, Def.Inputs.Line4 - HeaderSize, ndx, out XX);
                            Signal2 = Val;
                        }

                        if (Def.Inputs.Line3 == 0)
                        {
                            Exit = Signal2[1];
                        }
                        else if (Def.Inputs.Line3 == 1)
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
                        Val[0] = TradeSimulator.ApplyTrailingStop(
                                                                 Def.Settings.Multiplier,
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
                    if (Func != TNewStudies.None) System.Windows.Forms.MessageBox.Show(Func.ToString());
                    break;
            }

            return Val;
        }
    }
}
