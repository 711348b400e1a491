using System;
using System.Collections.Generic;
using System.Drawing;
using ColorPickerUi;

namespace CalmeTra
{
    public partial class FrmChartNew : System.Windows.Forms.Form
    {
        internal class CandleSettings
        {
            public byte SeriesWidth = 1;
        }

        internal CandleSettings CandleForm = new CandleSettings();
        private int modifyStudyIndex = -1;

        // The study dialog's Apply ends here: the study goes into a free series record (or the one being
        // modified), is registered in its pane, computed and drawn.
        internal void Create_StudiesChart(TNewStudies StudyType, int Pane, Color OutColColor, Color OutBackColor, byte Style, byte SignalFlag)
        {
            int index = modifyStudyIndex;
            modifyStudyIndex = -1;
            if (index < 2)
            {
                for (index = 2; index < Series.Length; index++)
                {
                    if (!Series[index].Flag14)
                        break;
                }
                if (index >= Series.Length)
                    return;
            }
            if (Pane < 0)
                Pane = 0;

            ColorPickerForm d = ChartData;
            int[] inputs = { d.FirstIndex, d.SecondIndex, d.ThirdIndex, d.FourthIndex, d.FifthComboIndex, d.AlignSelector, d.BarSpacing, d.ChoiceEight, d.ChoiceNine, d.ChoiceTen, d.ActionSelector, d.ColorIndex, d.ChannelIndex, d.NinthIndex };
            int[] lines = { d.BaseOffset, d.Length, d.Weight, d.Rank, d.FastPeriod, d.SlowPeriod, d.SignalPeriod, d.ShortPeriod, d.LongPeriod, d.SmoothingPeriod, d.LookbackPeriod, d.EntryBar, d.ExitBar, d.StopBar };
            ushort[] a = new ushort[14];
            ushort[] b = new ushort[14];
            for (int i = 0; i < 14; i++)
            {
                a[i] = (ushort)Math.Max(0, inputs[i]);
                b[i] = (ushort)Math.Max(0, lines[i]);
            }
            Series[index].Header47 = ToTable(a);
            Series[index].Header108 = ToTable(b);
            Series[index].Variant243H = new LegacyQuoteRecord();
            Series[index].Int92 = (int)StudyType;
            BindStudyValues(index, DialogValues(), true);
            Series[index].Byte9 = CandleForm.SeriesWidth;
            Series[index].Byte0 = SignalFlag;
            Series[index].Int104 = 0;
            Series[index].Title = StudyType.ToString().Replace('_', ' ').PadRight(50).Substring(0, 50).ToCharArray();

            Indicators[index].Count = StudyLineCount(StudyType);
            Indicators[index].Styles = new ColorStyle[Indicators[index].Count];
            for (int i = 0; i < Indicators[index].Count; i++)
            {
                Indicators[index].Styles[i].ForeColor = i == 0 ? OutColColor : OutBackColor;
                Indicators[index].Styles[i].BackColor = OutBackColor;
            }
            Indicators[index].IsEnabled = true;
            Indicators[index].IsVisible = true;
            SetSeriesStyle(Pane, index, Style, OutColColor, OutBackColor, StudyType);
            if (StudyType == TNewStudies.Strategy_Pro) ChartData.StoreStrategySettings(ref Series[index]);
            ComputeStudy(index);
            ClearPanel();
        }

        private static UshortTable ToTable(ushort[] v)
        {
            UshortTable t = new UshortTable();
            t.FirstIndex = v[0]; t.SecondIndex = v[1]; t.ThirdIndex = v[2]; t.FourthIndex = v[3];
            t.FifthComboIndex = v[4]; t.AlignSelector = v[5]; t.BarSpacing = v[6]; t.ChoiceEight = v[7];
            t.ChoiceNine = v[8]; t.ChoiceTen = v[9]; t.ActionSelector = v[10]; t.ColorIndex = v[11];
            t.ChannelIndex = v[12]; t.NinthIndex = v[13];
            return t;
        }

        private static int ParseValue(string text)
        {
            return (int)ParseFloat(text);
        }

        private static float ParseFloat(string text)
        {
            float value;
            if (float.TryParse(text, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out value))
                return value;
            return 0f;
        }

        private static int StudyLineCount(TNewStudies study)
        {
            switch (study)
            {
                case TNewStudies.Two_Averages:
                case TNewStudies.ATR_Band:
                case TNewStudies.Average_Band:
                case TNewStudies.Band_Bollinger:
                case TNewStudies.High_Low_Band:
                case TNewStudies.RSI_Up_Down_Average:
                case TNewStudies.MACD:
                case TNewStudies.Stochastics:
                case TNewStudies.Aroon:
                case TNewStudies.Super_Trend:
                    return 2;
                case TNewStudies.Three_Averages:
                case TNewStudies.Keltner_Channel:
                case TNewStudies.Linear_Regression:
                case TNewStudies.Avg_Directional_Movement:
                    return 3;
                case TNewStudies.Heikin_Ashi:
                case TNewStudies.Ichimoku_Cloud:
                    return 4;
                default:
                    return 1;
            }
        }

        // The numbers of the dialog's value boxes that the study's page shows, in box order
        // (all filled boxes when the dialog is not on screen).
        private float[] DialogValues()
        {
            ColorPickerForm d = ChartData;
            string[] texts = { d.StartDateText, d.EndDateText, d.SymbolText, d.ExchangeText, d.FilterText, d.SortText, d.GroupText, d.ColorSchemeText, d.FontText, d.LayoutText };
            System.Windows.Forms.TextBox[] boxes = { d.Controls.txtStartDate, d.Controls.txtEndDate, d.Controls.txtSymbol, d.Controls.txtExchange, d.Controls.txtFilter, d.Controls.txtSort, d.Controls.txtGroup, d.Controls.txtColorScheme, d.Controls.txtFont, d.Controls.txtLayout };
            List<float> values = new List<float>();
            float value;
            for (int i = 0; i < texts.Length; i++)
            {
                if ((!d.Visible || boxes[i].Visible) && float.TryParse(texts[i], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out value))
                    values.Add(value);
            }
            return values.ToArray();
        }

        private int boundCount;

        private void Bind(ref int field, float[] v, int k, bool store)
        {
            boundCount = Math.Max(boundCount, k + 1);
            if (k >= v.Length)
                return;
            if (store)
                field = (int)v[k];
            else
                v[k] = field;
        }

        private void Bind(ref float field, float[] v, int k, bool store)
        {
            boundCount = Math.Max(boundCount, k + 1);
            if (k >= v.Length)
                return;
            if (store)
                field = v[k];
            else
                v[k] = field;
        }

        private void Bind(ref byte field, float[] v, int k, bool store)
        {
            boundCount = Math.Max(boundCount, k + 1);
            if (k >= v.Length)
                return;
            if (store)
                field = (byte)v[k];
            else
                v[k] = field;
        }

        // The one mapping between the study's dialog values (v[0] = first number its page shows, ...) and the
        // record fields that the study's indicator method reads. store: dialog -> record, else record -> dialog.
        private int BindStudyValues(int index, float[] v, bool store)
        {
            boundCount = 0;
            switch ((TNewStudies)Series[index].Int92)
            {
                case TNewStudies.Average:
                case TNewStudies.Percentage_of_Line:
                    Bind(ref Series[index].Variant243G.Period, v, 0, store);
                    Bind(ref Series[index].Variant243G.Length, v, 1, store);
                    break;
                case TNewStudies.Two_Averages:
                case TNewStudies.Three_Averages:
                case TNewStudies.Average_Band:
                case TNewStudies.Range_Highest:
                case TNewStudies.Range_Lowest:
                    Bind(ref Series[index].Variant243G.Period, v, 0, store);
                    Bind(ref Series[index].Variant243G.Length, v, 1, store);
                    Bind(ref Series[index].Variant243G.MinBars, v, 2, store);
                    break;
                case TNewStudies.Average_Triangular:
                case TNewStudies.Average_Wilder_Smoothening:
                case TNewStudies.Double_Exponential_Moving_Average:
                case TNewStudies.Commodity_Channel_Index:
                case TNewStudies.Rate_of_Change_Abs:
                case TNewStudies.Rate_of_Change_Percent:
                case TNewStudies.Range_Up_Count:
                case TNewStudies.Range_Down_Count:
                case TNewStudies.Aroon:
                case TNewStudies.Aroon_Oscillator:
                case TNewStudies.Shift_of_Line:
                case TNewStudies.Historical_Volatility:
                case TNewStudies.ATR:
                case TNewStudies.ATR_Percent:
                case TNewStudies.Chande_Momentum_Oscillator:
                case TNewStudies.Percent_Band:
                    Bind(ref Series[index].Variant243G.Period, v, 0, store);
                    break;
                case TNewStudies.Money_Flow_Index:
                    Bind(ref Series[index].Variant243G.Length, v, 0, store);
                    break;
                case TNewStudies.Above_Level:
                case TNewStudies.Below_Level:
                case TNewStudies.Cut_Level_Up:
                case TNewStudies.Cut_Level_Down:
                case TNewStudies.Move_Up:
                case TNewStudies.Move_Down:
                    Bind(ref Series[index].Variant243G.Level1, v, 0, store);
                    break;
                case TNewStudies.Relative_Strength_Index:
                case TNewStudies.Relative_Strength_Index_Cutler:
                case TNewStudies.RSI_Up_Down_Average:
                    Bind(ref Series[index].Variant243C.Period, v, 0, store);
                    break;
                case TNewStudies.William_PercentR:
                case TNewStudies.Directional_Movement_Index_Rating:
                case TNewStudies.Avg_Directional_Movement:
                    Bind(ref Series[index].Variant243F.Period, v, 0, store);
                    break;
                case TNewStudies.Stochastics:
                    Bind(ref Series[index].Variant243D.Minimum, v, 0, store);
                    Bind(ref Series[index].Variant243D.Offset, v, 1, store);
                    Bind(ref Series[index].Variant243D.Maximum, v, 2, store);
                    break;
                case TNewStudies.Band_Bollinger:
                case TNewStudies.Band_Percentage:
                    Bind(ref Series[index].Variant243E.Floor, v, 0, store);
                    Bind(ref Series[index].Variant243E.Spread, v, 1, store);
                    break;
                case TNewStudies.Linear_Regression:
                    Bind(ref Series[index].Variant243E.Spread, v, 0, store);
                    Bind(ref Series[index].Variant243E.Floor, v, 1, store);
                    break;
                case TNewStudies.MACD:
                case TNewStudies.MACD_Histogram:
                    Bind(ref Series[index].Variant243A.FastPeriod, v, 0, store);
                    Bind(ref Series[index].Variant243A.SlowPeriod, v, 1, store);
                    Bind(ref Series[index].Variant243A.SignalPeriod, v, 2, store);
                    break;
                case TNewStudies.Trix:
                    Bind(ref Series[index].Variant243A.FastPeriod, v, 0, store);
                    break;
                case TNewStudies.Super_Trend:
                case TNewStudies.ATR_Band:
                case TNewStudies.Keltner_Channel:
                    Bind(ref Series[index].Variant243D.Minimum, v, 0, store);
                    Bind(ref Series[index].Variant243D.Ratio, v, 1, store);
                    Bind(ref Series[index].Variant243D.Offset, v, 2, store);
                    break;
                default:
                    Bind(ref Series[index].Variant243G.Period, v, 0, store);
                    Bind(ref Series[index].Variant243G.Length, v, 1, store);
                    Bind(ref Series[index].Variant243G.MinBars, v, 2, store);
                    Bind(ref Series[index].Variant243G.Level1, v, 3, store);
                    break;
            }
            return boundCount;
        }

        // Input of a study: slot 1..5 = a price field of the bars, 6.. = a line of another study
        // (series = slot - 4, line = the line number the dialog stored with it).
        private float[] GetStudyInput(int slot, int line)
        {
            int count = Bars.Length;
            float[] data = new float[count];
            if (slot >= 6)
            {
                int series = slot - 4;
                if (series < Indicators.Length && Indicators[series].Styles != null && line < Indicators[series].Styles.Length && Indicators[series].Styles[line].Widths != null)
                    Array.Copy(Indicators[series].Styles[line].Widths, data, Math.Min(count, Indicators[series].Styles[line].Widths.Length));
                return data;
            }
            for (int i = 0; i < count; i++)
            {
                switch (slot)
                {
                    case 2: data[i] = Bars[i].Altitude; break;
                    case 3: data[i] = Bars[i].Longitude; break;
                    case 4: data[i] = Bars[i].Latitude; break;
                    case 5: data[i] = Bars[i].Ticks; break;
                    default: data[i] = Bars[i].Heading; break;
                }
            }
            return data;
        }

        private void ComputeAverage(int index, int line, int type, int period, int shift, float[] input)
        {
            if (period <= 0)
                return;
            switch (type)
            {
                case 1:
                    CalculateEMA(index, line, period, shift, input);
                    break;
                case 2:
                    CalculateWMA(index, line, period, shift, input);
                    break;
                default:
                    CalculateSMA(index, line, period, shift, input);
                    break;
            }
        }

        private void SetLine(int index, int line, float[] values)
        {
            Indicators[index].Styles[line].Widths = new float[Bars.Length];
            Array.Copy(values, Indicators[index].Styles[line].Widths, Math.Min(values.Length, Bars.Length));
        }

        private float[] CombineLines(float[] first, float[] second, char op)
        {
            float[] result = new float[first.Length];
            for (int i = 0; i < result.Length; i++)
            {
                switch (op)
                {
                    case '+': result[i] = first[i] + second[i]; break;
                    case '-': result[i] = first[i] - second[i]; break;
                    case '*': result[i] = first[i] * second[i]; break;
                    case '/': result[i] = second[i] == 0f ? 0f : first[i] / second[i]; break;
                    default: result[i] = (first[i] + second[i]) / 2f; break;
                }
            }
            return result;
        }

        // Runs the computation of study Series[index] with the chart's indicator methods (or TradeSimulator's).
        internal void ComputeStudy(int index)
        {
            if (Bars == null || Bars.Length == 0)
                return;
            if (ComputeBacktestStudy(index))
                return;
            UshortTable inp = Series[index].Header47;
            UshortTable line = Series[index].Header108;
            FloatRecord p = Series[index].Variant243G;
            float[] first = GetStudyInput(inp.FirstIndex, line.FirstIndex);
            float[] second = GetStudyInput(inp.SecondIndex, line.SecondIndex);
            float[] open = GetStudyInput(2, 0);
            float[] high = GetStudyInput(3, 0);
            float[] low = GetStudyInput(4, 0);
            float[] close = GetStudyInput(1, 0);
            long[] volume = new long[Bars.Length];
            for (int i = 0; i < Bars.Length; i++)
                volume[i] = Bars[i].Ticks;
            try
            {
                switch ((TNewStudies)Series[index].Int92)
                {
                    case TNewStudies.Average:
                        ComputeAverage(index, 0, inp.SecondIndex, p.Period, p.Length, first);
                        break;
                    case TNewStudies.Two_Averages:
                        ComputeAverage(index, 0, inp.SecondIndex, p.Period, 0, first);
                        ComputeAverage(index, 1, inp.SecondIndex, p.Length, 0, first);
                        break;
                    case TNewStudies.Three_Averages:
                        ComputeAverage(index, 0, inp.SecondIndex, p.Period, 0, first);
                        ComputeAverage(index, 1, inp.SecondIndex, p.Length, 0, first);
                        ComputeAverage(index, 2, inp.SecondIndex, p.MinBars, 0, first);
                        break;
                    case TNewStudies.Average_Triangular:
                        ComputeAverage(index, 0, 0, p.Period, 0, first);
                        ComputeAverage(index, 0, 0, p.Period, 0, (float[])Indicators[index].Styles[0].Widths.Clone());
                        break;
                    case TNewStudies.Average_Wilder_Smoothening:
                        ComputeAverage(index, 0, 1, p.Period * 2 - 1, 0, first);
                        break;
                    case TNewStudies.Average_Adaptive:
                        CalculateAdaptiveAverage(index, 0, p.Period, 0, first);
                        break;
                    case TNewStudies.Double_Exponential_Moving_Average:
                        ComputeDoubleEma(index, 0, first);
                        break;
                    case TNewStudies.Band_Bollinger:
                        CalculateStdDevBands(index, 0, first);
                        break;
                    case TNewStudies.Average_Band:
                        ComputeAverage(index, 0, 0, p.Period, 0, first);
                        ComputeAverage(index, 1, 0, p.Length, 0, first);
                        break;
                    case TNewStudies.Linear_Regression:
                        ComputeLinearRegression(index, 0, first);
                        break;
                    case TNewStudies.Super_Trend:
                        ComputeSuperTrend(index, 0, high, low, close, first);
                        break;
                    case TNewStudies.ATR:
                        CalculateAtrSeries(index, 0, p.Period, high, low, close);
                        break;
                    case TNewStudies.Relative_Strength_Index:
                    case TNewStudies.Relative_Strength_Index_Cutler:
                        ComputeRelativeStrengthIndex2(index, 0, first);
                        break;
                    case TNewStudies.RSI_Up_Down_Average:
                        UpdateIndicator(index, 0, first);
                        break;
                    case TNewStudies.Stochastics:
                        ComputeStochasticSeries(index, 0);
                        CalculateSMA(index, 1, Series[index].Variant243D.Maximum, 0, (float[])Indicators[index].Styles[0].Widths.Clone());
                        break;
                    case TNewStudies.William_PercentR:
                        CalculateWilliamsR(index, 0, high, low, close);
                        break;
                    case TNewStudies.Avg_Directional_Movement:
                        CalculateDirectionalIndex(index, 0, high, low, close);
                        break;
                    case TNewStudies.MACD:
                        CalculateMACD(index, 0, first);
                        CalculateMovingAverage(index, 1, Series[index].Variant243A.SignalPeriod, Series[index].Variant243A.MaType, 0, (float[])Indicators[index].Styles[0].Widths.Clone());
                        break;
                    case TNewStudies.MACD_Histogram:
                        CalculateMacdDifference(index, 0, first);
                        break;
                    case TNewStudies.Commodity_Channel_Index:
                        CalculateCci(index, 0, high, low, close);
                        break;
                    case TNewStudies.Money_Flow_Index:
                        CalculateMfi(index, 0, high, low, close, volume);
                        break;
                    case TNewStudies.Chande_Momentum_Oscillator:
                        CalculateMomentumOscillator(index, 0, first, p.Period);
                        break;
                    case TNewStudies.Aroon:
                        CalculateAroon(index, 0, high, low);
                        break;
                    case TNewStudies.Trix:
                        CalculateTrix(index, (float[])first.Clone());
                        break;
                    case TNewStudies.Rate_of_Change_Percent:
                        ComputePercentChange(index, 0, first);
                        break;
                    case TNewStudies.Volume_Weighted_Average_Price:
                        CalculateVwap(index, 0);
                        break;
                    case TNewStudies.Heikin_Ashi:
                        ComputeHeikinAshi(index, 0);
                        break;
                    case TNewStudies.Value_Traded:
                        ComputeVolumeProduct(index, 0, first);
                        break;
                    case TNewStudies.Range_Highest:
                        SetLine(index, 0, TradeSimulator.RollingMax(p.Period, 0, first));
                        break;
                    case TNewStudies.Range_Lowest:
                        SetLine(index, 0, TradeSimulator.RollingMin(p.Period, 0, first));
                        break;
                    case TNewStudies.Range_Up_Count:
                        CountRisingRun(index, 0, first);
                        break;
                    case TNewStudies.Range_Down_Count:
                        CountFallingRun(index, 0, first);
                        break;
                    case TNewStudies.Line_Absolute:
                        ComputeAbsoluteValues(index, 0, first);
                        break;
                    case TNewStudies.Cumm_Sum_Of_Line:
                        ComputeRunningSum(index, 0, first);
                        break;
                    case TNewStudies.Cumm_Avg_Of_Line:
                        ComputeRunningAverage(index, 0, first);
                        break;
                    case TNewStudies.Shift_of_Line:
                        SetLine(index, 0, TradeSimulator.ShiftSeries(first, p.Period));
                        break;
                    case TNewStudies.Highest_Of_Lines:
                        SetLine(index, 0, TradeSimulator.ElementwiseMax(first, second));
                        break;
                    case TNewStudies.Lowest_Of_Lines:
                        SetLine(index, 0, TradeSimulator.ElementwiseMin(first, second));
                        break;
                    case TNewStudies.Sum_Of_Lines:
                        SetLine(index, 0, CombineLines(first, second, '+'));
                        break;
                    case TNewStudies.Diff_Of_Lines:
                        SetLine(index, 0, CombineLines(first, second, '-'));
                        break;
                    case TNewStudies.Multiply_Of_Lines:
                        SetLine(index, 0, CombineLines(first, second, '*'));
                        break;
                    case TNewStudies.Ratio_Of_Lines:
                        SetLine(index, 0, CombineLines(first, second, '/'));
                        break;
                    case TNewStudies.Average_of_Lines:
                        SetLine(index, 0, CombineLines(first, second, 'a'));
                        break;
                    case TNewStudies.Cut_Level_Up:
                        SetLine(index, 0, TradeSimulator.SelectCrossAbove(p.Level1, first, close));
                        break;
                    case TNewStudies.Cut_Level_Down:
                        SetLine(index, 0, TradeSimulator.SelectCrossBelow(p.Level1, first, close));
                        break;
                    case TNewStudies.Cut_Line_Up:
                        SetLine(index, 0, TradeSimulator.SelectSeriesCrossAbove(first, second, close));
                        break;
                    case TNewStudies.Cut_Line_Down:
                        SetLine(index, 0, TradeSimulator.SelectSeriesCrossBelow(first, second, close));
                        break;
                    case TNewStudies.Equal_To_Lines:
                        SetLine(index, 0, TradeSimulator.SelectWhenEqual(first, second, close));
                        break;
                    default:
                        break;
                }
                int count = Indicators[index].Styles.Length;
                Indicators[index].Count = 0;
                for (int k = 0; k < count; k++)
                    ConfigureSeries(index, k, MakeStudyDesc(index), Indicators[index].Styles[k].ForeColor, Indicators[index].Styles[k].BackColor, true);
            }
            catch (Exception ex)
            {
                ErrorLogger.LogError(ex);
            }
        }

        internal string MakeStudyDesc(int Index)
        {
            string desc = new string(Series[Index].Title).Trim();
            float[] v = new float[10];
            int n = BindStudyValues(Index, v, false);
            string values = "";
            for (int i = 0; i < n; i++)
                values = values + (i > 0 ? "," : "") + v[i].ToString(System.Globalization.CultureInfo.InvariantCulture);
            if (values != "")
                desc = desc + " (" + values + ")";
            return desc;
        }

        internal string[] lstEnumNames
        {
            get
            {
                string[] names = new string[Series.Length];
                for (int i = 0; i < Series.Length; i++)
                    names[i] = Series[i].Flag14 ? MakeStudyDesc(i) : "";
                return names;
            }
        }

        internal List<string>[] lstEnumRight
        {
            get
            {
                List<string>[] right = new List<string>[Series.Length];
                for (int i = 0; i < Series.Length; i++)
                {
                    right[i] = new List<string>();
                    for (int j = 0; j < Indicators[i].Count; j++)
                        right[i].Add(MakeStudyDesc(i) + " " + j);
                }
                return right;
            }
        }

        // Modify a study: the dialog (tab 1 already selected by the caller) shows the study's page with its saved
        // values and applies into the same record.
        internal void MenuSubtract(int Index)
        {
            float[] v = new float[10];
            int n = BindStudyValues(Index, v, false);
            Array.Resize(ref v, n);
            modifyStudyIndex = Index;
            ChartData.LoadStudyPage((TNewStudies)Series[Index].Int92, Series[Index].Header47, v);
            ChartData.ShowChartDialog(this);
        }

        internal void ModifyStudy(int Index)
        {
            MenuSubtract(Index);
        }

        // The value range of every study pane from its studies' lines (the layout clears it on each paint).
        private void UpdateStudyRanges()
        {
            for (int i = 2; i < Series.Length && i < Indicators.Length; i++)
            {
                if (!Series[i].Flag14 || !Series[i].Flag10 || Indicators[i].Styles == null || Series[i].Byte8 < 2)
                    continue;
                for (int k = 0; k < Indicators[i].Styles.Length; k++)
                {
                    if (Indicators[i].Styles[k].Widths != null)
                        UpdateChannelRange(Indicators[i].Styles[k].Widths, Series[i].Byte8);
                }
            }
        }

        // Computes again every study of the chart (after a template was opened).
        internal void RecomputeStudies()
        {
            for (int i = 2; i < Series.Length; i++)
            {
                if (!Series[i].Flag14 || Series[i].Int92 == 0)
                    continue;
                Indicators[i].Count = StudyLineCount((TNewStudies)Series[i].Int92);
                if (Indicators[i].Styles == null || Indicators[i].Styles.Length < Indicators[i].Count)
                {
                    Indicators[i].Styles = new ColorStyle[Indicators[i].Count];
                    for (int k = 0; k < Indicators[i].Count; k++)
                    {
                        Indicators[i].Styles[k].ForeColor = k == 0 ? Color.FromArgb(Series[i].Byte2, Series[i].Byte3, Series[i].Byte4) : Color.FromArgb(Series[i].Byte5, Series[i].Byte6, Series[i].Byte7);
                        Indicators[i].Styles[k].BackColor = Color.FromArgb(Series[i].Byte5, Series[i].Byte6, Series[i].Byte7);
                    }
                }
                Indicators[i].IsEnabled = true;
                Indicators[i].IsVisible = true;
                ComputeStudy(i);
            }
        }
    }
}
