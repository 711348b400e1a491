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
            Series[index].StudyType = (int)StudyType;
            BindStudyValues(index, DialogValues(), true);
            // the page's (Short Avg.) type box: CalculateMACD takes one type for both averages, CalculateMacdDifference also for its signal
            if (StudyType == TNewStudies.MACD || StudyType == TNewStudies.MACD_Histogram || StudyType == TNewStudies.ATR_Band)
                Series[index].Variant243A.MaType = (byte)a[1];
            if (StudyType == TNewStudies.Summation_between_Dates || StudyType == TNewStudies.Highest_between_Dates || StudyType == TNewStudies.Lowest_between_Dates)
            {
                // the page's date pickers (OLE dates); intraday bar times are seconds from 1980
                Series[index].Variant243G.Length = FChartPeriod == 'I' ? (d.DateIndex - 28855) * 86400 : d.DateIndex;
                Series[index].Variant243G.MinBars = FChartPeriod == 'I' ? (d.ColumnWidth - 28854) * 86400 : d.ColumnWidth;
            }
            if (StudyType == TNewStudies.Days_High || StudyType == TNewStudies.Days_Low)
                Series[index].Variant243G.Period = (int)d.Controls.DateIndex.Value.TimeOfDay.TotalSeconds;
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
                case TNewStudies.Band_Percentage:
                case TNewStudies.Percent_Band:
                case TNewStudies.Two_Lines:
                case TNewStudies.Aroon_Oscillator:
                case TNewStudies.Super_Trend_Buy_Sell_Lines:
                    return 2;
                case TNewStudies.Three_Averages:
                case TNewStudies.Keltner_Channel:
                case TNewStudies.Linear_Regression:
                case TNewStudies.Avg_Directional_Movement:
                case TNewStudies.Directional_Movement_Index_Rating:
                    return 3;
                case TNewStudies.Heikin_Ashi:
                case TNewStudies.Ichimoku_Cloud:
                case TNewStudies.Signal_Swing_Reversal:
                    return 4;
                case TNewStudies.Level_Lines:
                    return 6;
                default:
                    // signal studies: a buy line and a sell line
                    return study >= TNewStudies.Anding_of_Signals && study <= TNewStudies.Signal_Swing_Reversal ? 2 : 1;
            }
        }

        // The numbers of the dialog's value boxes that the study's page shows, in box order, which is the page's
        // order (all filled boxes when the dialog is not on screen).
        private float[] DialogValues()
        {
            ColorPickerForm d = ChartData;
            string[] texts = { d.StartDateText, d.EndDateText, d.SymbolText, d.ExchangeText, d.FilterText, d.SortText, d.GroupText, d.ColorSchemeText, d.FontText, d.LayoutText };
            System.Windows.Forms.TextBox[] boxes = { d.Controls.txtStartDate, d.Controls.txtEndDate, d.Controls.txtSymbol, d.Controls.txtExchange, d.Controls.txtFilter, d.Controls.txtSort, d.Controls.txtGroup, d.Controls.txtColorScheme, d.Controls.txtFont, d.Controls.txtLayout };
            List<float> values = new List<float>();
            float value;
            for (int i = 0; i < texts.Length; i++)
            {
                if ((!d.Visible || ((PageTextBox)boxes[i]).Shown) && float.TryParse(texts[i], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out value))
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

        // The one mapping between the study's dialog values (v[0] = first number its page shows, ...) and the
        // record fields that the study's indicator method reads. store: dialog -> record, else record -> dialog.
        private int BindStudyValues(int index, float[] v, bool store)
        {
            boundCount = 0;
            switch ((TNewStudies)Series[index].StudyType)
            {
                case TNewStudies.Average:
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
                case TNewStudies.Q_Stick:
                case TNewStudies.Range_Prcnt_Up_Lowest:
                case TNewStudies.Range_Prcnt_Down_Highest:
                case TNewStudies.Period_Percent_Range:
                    Bind(ref Series[index].Variant243G.Period, v, 0, store);
                    break;
                case TNewStudies.Money_Flow_Index:
                    Bind(ref Series[index].Variant243G.Length, v, 0, store);
                    break;
                case TNewStudies.Strategy_Basic:
                case TNewStudies.Strategy_Pro:
                    // their fields hold the strategy's settings
                    break;
                case TNewStudies.Cut_Level_Up:
                case TNewStudies.Cut_Level_Down:
                case TNewStudies.Binary_Operations:
                case TNewStudies.Above_Line:
                case TNewStudies.Below_Line:
                case TNewStudies.Swing:
                case TNewStudies.Gann_Swing:
                case TNewStudies.Swing_Gann:
                case TNewStudies.Prev_Swing_Top:
                case TNewStudies.Prev_Swing_Bottom:
                    Bind(ref Series[index].Variant243G.Level1, v, 0, store);
                    break;
                case TNewStudies.Above_Level:
                case TNewStudies.Below_Level:
                    Bind(ref Series[index].Variant243G.Level1, v, 0, store);
                    Bind(ref Series[index].Variant243G.Length, v, 1, store);
                    break;
                case TNewStudies.Move_Up:
                case TNewStudies.Move_Down:
                    Bind(ref Series[index].Variant243F.Period, v, 0, store);
                    break;
                case TNewStudies.Line_Raise_To:
                case TNewStudies.Pcnt_Change_of_Line_Extended:
                    Bind(ref Series[index].Variant243F.Param1, v, 0, store);
                    Bind(ref Series[index].Variant243F.Period, v, 1, store);
                    break;
                case TNewStudies.Percentage_of_Line:
                    Bind(ref Series[index].Variant243F.Param1, v, 0, store);
                    break;
                case TNewStudies.Percent_Band:
                case TNewStudies.Line_Addition:
                case TNewStudies.Line_Subtraction:
                case TNewStudies.Line_Multiple:
                case TNewStudies.Line_Division:
                    Bind(ref Series[index].Variant243B.SecondValue, v, 0, store);
                    break;
                case TNewStudies.Signal_Range_Breakout:
                case TNewStudies.Signal_Key_Reveral_Major:
                    Bind(ref Series[index].Variant243B.FirstValue, v, 0, store);
                    break;
                case TNewStudies.Composite_Line:
                    Bind(ref Series[index].Variant243G.Multiplier, v, 0, store);
                    Bind(ref Series[index].Variant243G.Step, v, 1, store);
                    break;
                case TNewStudies.Level_Lines:
                    Bind(ref Series[index].Variant243G.Level1, v, 0, store);
                    Bind(ref Series[index].Variant243G.Level2, v, 1, store);
                    Bind(ref Series[index].Variant243G.Level3, v, 2, store);
                    Bind(ref Series[index].Variant243G.Level4, v, 3, store);
                    Bind(ref Series[index].Variant243G.Level5, v, 4, store);
                    Bind(ref Series[index].Variant243G.Level6, v, 5, store);
                    break;
                case TNewStudies.Parabolic_SAR:
                case TNewStudies.Signal_Parabolic_SAR:
                    Bind(ref Series[index].Variant243G.Step, v, 0, store);
                    Bind(ref Series[index].Variant243G.Multiplier, v, 1, store);
                    break;
                case TNewStudies.Signal_SuperTrend:
                case TNewStudies.Is_SuperTrend_Bearish:
                    Bind(ref Series[index].Variant243G.Length, v, 0, store);
                    Bind(ref Series[index].Variant243G.Step, v, 1, store);
                    break;
                case TNewStudies.Is_SuperTrend_Bullish:
                    Bind(ref Series[index].Variant243G.Period, v, 0, store);
                    Bind(ref Series[index].Variant243G.Step, v, 1, store);
                    break;
                case TNewStudies.Super_Trend_Buy_Sell_Lines:
                    Bind(ref Series[index].Variant243G.Period, v, 0, store);
                    Bind(ref Series[index].Variant243G.Multiplier, v, 1, store);
                    Bind(ref Series[index].Variant243G.Step, v, 2, store);
                    Bind(ref Series[index].Variant243G.Length, v, 3, store);
                    break;
                case TNewStudies.Signal_Crossover:
                case TNewStudies.Volatility_Trail_Stoploss_in_Pcnt:
                    Bind(ref Series[index].Variant243G.Multiplier, v, 0, store);
                    break;
                case TNewStudies.RSquared:
                    Bind(ref Series[index].Variant243D.Minimum, v, 0, store);
                    break;
                case TNewStudies.Noise_Percent_Free_Rate:
                    Bind(ref Series[index].Variant243F.Param1, v, 0, store);
                    break;
                case TNewStudies.Volatility_Trail_StopLoss_in_Rs:
                    Bind(ref Series[index].Variant243G.Level1, v, 0, store);
                    break;
                case TNewStudies.Signal_Reentry:
                    Bind(ref Series[index].Variant243G.Period, v, 0, store);
                    Bind(ref Series[index].Variant243G.Level1, v, 1, store);
                    break;
                case TNewStudies.Dynamic_Momentum_Index:
                case TNewStudies.Saudagar_ATT:
                    // fixed periods in their methods: nothing to bind
                    break;
                case TNewStudies.Last_Signal_To_Rate:
                case TNewStudies.Last_Two_Singals_To_Rate:
                    Bind(ref Series[index].Variant243G.Period, v, 0, store);
                    Bind(ref Series[index].Variant243G.Multiplier, v, 1, store);
                    break;
                case TNewStudies.Signal_Overbought_Sold:
                    Bind(ref Series[index].Variant243F.Level, v, 0, store);
                    Bind(ref Series[index].Variant243F.Param1, v, 1, store);
                    break;
                case TNewStudies.Average_Chande_Vidya:
                    Bind(ref Series[index].Variant243D.Minimum, v, 0, store);
                    Bind(ref Series[index].Variant243D.Offset, v, 0, store);
                    break;
                case TNewStudies.Relative_Momentum_Index:
                    Bind(ref Series[index].Variant243C.Lookback, v, 0, store);
                    Bind(ref Series[index].Variant243C.Period, v, 1, store);
                    break;
                case TNewStudies.Signal_RSI_Cutting_Avg:
                    Bind(ref Series[index].Variant243C.Period, v, 0, store);
                    break;
                case TNewStudies.Signal_RSI_Over_Bought_Sell:
                    Bind(ref Series[index].Variant243C.Period, v, 0, store);
                    Bind(ref Series[index].Single38, v, 1, store);
                    Bind(ref Series[index].Single42, v, 2, store);
                    break;
                case TNewStudies.Chande_Range_Action_Verification_Index:
                    Bind(ref Series[index].Variant243A.SignalPeriod, v, 0, store);
                    Bind(ref Series[index].Variant243A.FastPeriod, v, 1, store);
                    break;
                case TNewStudies.Average_CrossOver:
                    Bind(ref Series[index].Variant243A.SignalPeriod, v, 0, store);
                    break;
                case TNewStudies.Signal_MACD_Crossing_Average:
                case TNewStudies.Signal_MACD_Crossing_Zero:
                case TNewStudies.Signal_Two_Avg_Crossover:
                    Bind(ref Series[index].Variant243A.FastPeriod, v, 0, store);
                    Bind(ref Series[index].Variant243A.SlowPeriod, v, 1, store);
                    Bind(ref Series[index].Variant243A.SignalPeriod, v, 2, store);
                    break;
                case TNewStudies.ATR_Band:
                    Bind(ref Series[index].Variant243A.FastPeriod, v, 0, store);
                    Bind(ref Series[index].Variant243A.SlowPeriod, v, 1, store);
                    Bind(ref Series[index].Variant243A.APerChange, v, 2, store);
                    break;
                case TNewStudies.Directional_Trend_Index:
                    Bind(ref Series[index].Variant243D.Minimum, v, 0, store);
                    Bind(ref Series[index].Variant243D.Maximum, v, 1, store);
                    Bind(ref Series[index].Variant243D.Offset, v, 2, store);
                    break;
                case TNewStudies.Signal_Stoch_Crossing_Average:
                case TNewStudies.Signal_Stoch_Over_Bought_Sell:
                    Bind(ref Series[index].Variant243D.Offset, v, 0, store);
                    Bind(ref Series[index].Variant243D.Minimum, v, 1, store);
                    Bind(ref Series[index].Variant243D.Maximum, v, 2, store);
                    break;
                case TNewStudies.Relative_Strength_Index:
                case TNewStudies.Relative_Strength_Index_Cutler:
                case TNewStudies.RSI_Up_Down_Average:
                    Bind(ref Series[index].Variant243C.Period, v, 0, store);
                    break;
                case TNewStudies.William_PercentR:
                case TNewStudies.Directional_Movement_Index_Rating:
                case TNewStudies.Anding_of_Signals:
                case TNewStudies.Oring_Signals:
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
                case TNewStudies.Signal_Bollinger_Fast:
                case TNewStudies.Signal_Bollinger_Slow:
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
                    Bind(ref Series[index].Variant243D.Minimum, v, 0, store);
                    Bind(ref Series[index].Variant243D.Ratio, v, 1, store);
                    Bind(ref Series[index].Variant243D.Offset, v, 2, store);
                    break;
                case TNewStudies.Keltner_Channel:
                    Bind(ref Series[index].Variant243D.Minimum, v, 0, store);
                    Bind(ref Series[index].Variant243D.Offset, v, 1, store);
                    Bind(ref Series[index].Variant243D.Ratio, v, 2, store);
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
                // the line a method writes to is the study's line count so far (Count), as ConfigureSeries counts them
                Indicators[index].Count = 0;
                switch ((TNewStudies)Series[index].StudyType)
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
                        CalculateMovingAverage(index, 1, Series[index].Variant243A.SignalPeriod, (byte)inp.AlignSelector, 0, (float[])Indicators[index].Styles[0].Widths.Clone());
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
                        ComputeOtherStudy(index, inp, line, first, second, open, high, low, close, volume);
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

        // The studies of the dialog's other pages: each one's indicator method of the chart (or of TradeSimulator,
        // with the fields SampleFeatureExtractor.EvaluateStudy passes it).
        private void ComputeOtherStudy(int index, UshortTable inp, UshortTable line, float[] first, float[] second, float[] open, float[] high, float[] low, float[] close, long[] volume)
        {
            FloatRecord p = Series[index].Variant243G;
            int[] times = new int[Bars.Length];
            for (int i = 0; i < Bars.Length; i++)
                times[i] = Bars[i].Id;
            switch ((TNewStudies)Series[index].StudyType)
            {
                case TNewStudies.Average_Chande_Vidya:
                    ApplyAdaptiveMovingAverage(index, 0, first);
                    break;
                case TNewStudies.Average_Traded_Price:
                    SetLine(index, 0, TradeSimulator.CarryOverDailyValues(high, low, close, volume, times));
                    break;
                case TNewStudies.ATR_Band:
                    SetLines(index, TradeSimulator.ComputeVolatilityBands(Series[index].Variant243A.MaType, Series[index].Variant243A.FastPeriod, Series[index].Variant243A.SlowPeriod, Series[index].Variant243A.APerChange, high, low, close, first));
                    break;
                case TNewStudies.Band_Percentage:
                    ComputeSlopeRatio(index, 0, first);
                    break;
                case TNewStudies.High_Low_Band:
                    ComputeRangeBands(index, 0, high, low);
                    break;
                case TNewStudies.Keltner_Channel:
                    ComputeSuperTrend(index, 0, high, low, close, first);
                    break;
                case TNewStudies.Percent_Band:
                    FillPercentBands(index, 0, first);
                    break;
                case TNewStudies.Binary_Operations:
                    SetLine(index, 0, TradeSimulator.FilterByComparison(p.Length, p.Level1, first, close));
                    break;
                case TNewStudies.Above_Line:
                    SetLine(index, 0, TradeSimulator.HoldAfterRise(p.Level1, p.MinBars, first, second, close));
                    break;
                case TNewStudies.Below_Line:
                    SetLine(index, 0, TradeSimulator.HoldAfterFall(p.Level1, p.MinBars, first, second, close));
                    break;
                case TNewStudies.Above_Level:
                    SetLine(index, 0, TradeSimulator.FillShortRuns(p.Level1, p.Length, first, close));
                    break;
                case TNewStudies.Below_Level:
                    CountConsecutiveBelow(index, 0, p.Level1, p.Length, 0, first);
                    break;
                case TNewStudies.Move_Up:
                    SetLine(index, 0, TradeSimulator.FilterRisingRuns(Series[index].Variant243F.Period, first));
                    break;
                case TNewStudies.Move_Down:
                    SetLine(index, 0, TradeSimulator.FilterFallingRuns(Series[index].Variant243F.Period, first));
                    break;
                case TNewStudies.Line_Addition:
                    OffsetSeries(index, 0, first);
                    break;
                case TNewStudies.Line_Subtraction:
                    SubtractBaseline(index, 0, first);
                    break;
                case TNewStudies.Line_Multiple:
                    ScaleSeries(index, 0, first);
                    break;
                case TNewStudies.Line_Division:
                    DivideSeries(index, 0, first);
                    break;
                case TNewStudies.Line_Raise_To:
                    ComputePowerSeries(index, 0, first);
                    break;
                case TNewStudies.Pcnt_Change_of_Line_Extended:
                    SetLine(index, 0, TradeSimulator.PercentChangeLagged(Series[index].Variant243F.Param1, Series[index].Variant243F.Period, first, second));
                    break;
                case TNewStudies.Carry_Forward_Rate:
                    SetLine(index, 0, TradeSimulator.LagWithFill(first));
                    break;
                case TNewStudies.Carry_Backward_Rate:
                    ShiftValuesLeft(index, 0, first);
                    break;
                case TNewStudies.Line_Performance:
                    NormalizeToBase(index, 0, first, inp.SecondIndex);
                    break;
                case TNewStudies.Composite_Line:
                    WeightedSum(index, 0, first, second);
                    break;
                case TNewStudies.Percentage_of_Line:
                    ScaleByPercent(index, 0, first);
                    break;
                case TNewStudies.Two_Lines:
                    StoreSeriesPair(index, 0, first, second);
                    break;
                case TNewStudies.Sum_of_Lines10:
                    AccumulateRows(index, 0, InputLines(index, inp, line));
                    break;
                case TNewStudies.Max_of_Lines10:
                    MergeMinSeries(index, 0, InputLines(index, inp, line));
                    break;
                case TNewStudies.Min_of_Lines10:
                    MergeMaxSeries(index, 0, InputLines(index, inp, line));
                    break;
                case TNewStudies.Level_Lines:
                    Series[index].Variant243G.Period = 1;
                    CopyPriceSeries(index, 0);
                    break;
                case TNewStudies.Range_Prcnt_Up_Lowest:
                    ComputeRelativeChange(index, 0, first);
                    break;
                case TNewStudies.Range_Prcnt_Down_Highest:
                    ComputePercentChange(index, 0, first);
                    break;
                case TNewStudies.Period_Percent_Range:
                    ComputeNormalizedDifference(index, 0, first);
                    break;
                case TNewStudies.Summation_between_Dates:
                    ComputeCumulativeSum(index, 0, first, Bars);
                    break;
                case TNewStudies.Highest_between_Dates:
                    ComputeHighBand(index, 0, first, Bars);
                    break;
                case TNewStudies.Lowest_between_Dates:
                    ComputeLowBand(index, 0, first, Bars);
                    break;
                case TNewStudies.Directional_Movement_Index_Rating:
                    ComputeMidpointLine(index, 0, high, low, close);
                    break;
                case TNewStudies.Chande_Range_Action_Verification_Index:
                    FillPercentDeviation(index, 0, first);
                    break;
                case TNewStudies.Q_Stick:
                    SubtractSeries(index, 0, close, open);
                    CalculateSMA(index, 0, p.Period, 0, (float[])Indicators[index].Styles[0].Widths.Clone());
                    break;
                case TNewStudies.Rate_of_Change_Abs:
                    ComputePercentChange(index, 0, first, p.Period, 'A');
                    break;
                case TNewStudies.Relative_Momentum_Index:
                    ComputeRelativeStrengthIndex(index, 0, first);
                    break;
                case TNewStudies.Directional_Trend_Index:
                    ComputeDirectionalMovement(index, 0);
                    break;
                case TNewStudies.Aroon_Oscillator:
                    ComputeDifferenceLine(index, 0, high, low);
                    break;
                case TNewStudies.Another_Period_Data_Point:
                    AggregateByPeriod(index, 0);
                    break;
                case TNewStudies.Super_Trend_Buy_Sell_Lines:
                    SetLines(index, TradeSimulator.BuildChannelBands(p.Multiplier, p.Step, p.Length, p.Period, high, low, close));
                    break;
                case TNewStudies.Ichimoku_Cloud:
                    ComputeTenkanSen(index, 0);
                    Indicators[index].Count = 1;
                    ComputeKijunSen(index, 1);
                    Indicators[index].Count = 2;
                    ComputeSpanAverage(index, 2);
                    Indicators[index].Count = 3;
                    ComputeSenkouSpanB(index, 3);
                    break;
                case TNewStudies.Swing:
                    BuildSwingLine(index, 0, high, low);
                    break;
                case TNewStudies.Gann_Swing:
                    CalculateZigZagSeries(index, 0, p.Level1, high, low);
                    break;
                case TNewStudies.Swing_Gann:
                    ComputeRunningMinimum(index, 0, high, low);
                    break;
                case TNewStudies.Prev_Swing_Top:
                    ForwardFillSecondSeries(index, 0, high, low);
                    break;
                case TNewStudies.Prev_Swing_Bottom:
                    ForwardFillFirstSeries(index, 0, high, low);
                    break;
                case TNewStudies.Parabolic_SAR:
                    FillZigZagSeries(index, 0, high, low);
                    break;
                case TNewStudies.Anding_of_Signals:
                    SetLines(index, TradeSimulator.BuildSignalMatrix(SignalLines(index, inp, line), Series[index].Byte46, p.Period, (byte)inp.ChoiceTen));
                    break;
                case TNewStudies.Oring_Signals:
                    // no OR counterpart of BuildSignalMatrix exists: the picked signals are combined bar by bar
                    float[][] signals = SignalLines(index, inp, line);
                    float[] any = signals[0];
                    for (int k = 1; k < signals.Length; k++)
                        any = TradeSimulator.ElementwiseMax(any, signals[k]);
                    SetLine(index, 0, any);
                    break;
                case TNewStudies.Not_Of_Signal:
                    // no method for it exists: 1 where the picked signal line has none
                    float[] not = new float[first.Length];
                    for (int i = 0; i < not.Length; i++)
                        not[i] = first[i] > 0f ? 0f : 1f;
                    SetLine(index, 0, not);
                    break;
                case TNewStudies.Signal_Crossover:
                    SetLines(index, TradeSimulator.ComputeIndicatorPair(p.Multiplier, first, second));
                    break;
                case TNewStudies.Signal_Last:
                    SetLine(index, 0, TradeSimulator.BuildSignalDirections(new float[][] { first, second }, inp.FirstIndex, inp.SecondIndex));
                    break;
                case TNewStudies.Signal_Overbought_Sold:
                    RangeDataPoints(index, 0, first);
                    break;
                case TNewStudies.Signal_Bollinger_Fast:
                    CalculateStdDevBands(index, 0, first);
                    MarkBandCrossings(new float[][] { (float[])Indicators[index].Styles[0].Widths.Clone(), (float[])Indicators[index].Styles[1].Widths.Clone() }, first, index, 0);
                    break;
                case TNewStudies.Signal_Bollinger_Slow:
                    CalculateStdDevBands(index, 0, first);
                    MarkLineCrossings(new float[][] { (float[])Indicators[index].Styles[0].Widths.Clone(), (float[])Indicators[index].Styles[1].Widths.Clone() }, first, index, 0);
                    break;
                case TNewStudies.Island_Reversal:
                    MarkTurningPoints(index, 0, high, low);
                    break;
                case TNewStudies.Average_CrossOver:
                    MarkSmoothedSeries(index, 0, first);
                    break;
                case TNewStudies.Signal_MACD_Crossing_Average:
                    MarkMacdHistogramCrossings(index, 0, first);
                    break;
                case TNewStudies.Signal_MACD_Crossing_Zero:
                case TNewStudies.Signal_Two_Avg_Crossover:
                    BuildHistogramBands(index, 0, first);
                    break;
                case TNewStudies.Signal_Key_Reveral:
                    MarkPivotCrossings(index, 0, close, high, low);
                    break;
                case TNewStudies.Signal_Key_Reveral_Major:
                    MarkPivotPoints(index, 0, close, high, low);
                    break;
                case TNewStudies.Signal_Parabolic_SAR:
                    FillSelectedSeries(index, 0, high, low);
                    break;
                case TNewStudies.Signal_Range_Breakout:
                    FillEnvelopeSeries(index, 0, first);
                    break;
                case TNewStudies.Signal_RSI_Cutting_Avg:
                    FillPivotSeries(index, 0, first);
                    break;
                case TNewStudies.Signal_RSI_Over_Bought_Sell:
                    FillThresholdSeries(index, 0, first);
                    break;
                case TNewStudies.Signal_SuperTrend:
                    FillAveragedSeries(index, 0, high, low, close);
                    break;
                case TNewStudies.Is_SuperTrend_Bearish:
                    FillStepSeries(index, 0, high, low, close);
                    break;
                case TNewStudies.Is_SuperTrend_Bullish:
                    ApplyTraceThreshold(index, 0, high, low, close);
                    break;
                case TNewStudies.Signal_Runaway_Gap:
                    MarkDirectionChanges(index, 0, high, low);
                    break;
                case TNewStudies.Signal_Stoch_Crossing_Average:
                    MarkCrossovers(index, 0);
                    break;
                case TNewStudies.Signal_Stoch_Over_Bought_Sell:
                    RangeDataPointsExt(index, 0, close, high, low);
                    break;
                case TNewStudies.Signal_Swing_Reversal:
                    BuildChannelLines(index, 0, high, low, close, open, null);
                    break;
                case TNewStudies.Last_Signal_To_Rate:
                    SetLine(index, 0, TradeSimulator.ApplySignalOffset(inp.ActionSelector, new float[][] { first, first }, second, p.Period, p.Multiplier, inp.FifthComboIndex));
                    break;
                case TNewStudies.Last_Two_Singals_To_Rate:
                    SetLine(index, 0, TradeSimulator.ApplyFilteredSignalOffset(inp.ActionSelector, inp.ColorIndex, inp.AlignSelector, p.Period, p.Multiplier, SignalPair(inp.FirstIndex, line.FirstIndex), GetStudyInput(inp.FourthIndex, line.FourthIndex), SignalPair(inp.SecondIndex, line.SecondIndex)));
                    break;
                case TNewStudies.Days_High:
                case TNewStudies.Days_Low:
                    // the chart's own sessions: the days of its bars
                    List<int> days = new List<int>();
                    foreach (int t in times)
                        if (!days.Contains(t / 86400))
                            days.Add(t / 86400);
                    if ((TNewStudies)Series[index].StudyType == TNewStudies.Days_High)
                        SetLine(index, 0, TradeSimulator.FilterBySessionTime(p.Period, first, times, days.ToArray()));
                    else
                        SetLine(index, 0, TradeSimulator.SampleAtTimeOfDay(p.Period, first, times, days.ToArray()));
                    break;
                case TNewStudies.Highest_Rate_Bet_2_Signals:
                    SetLine(index, 0, TradeSimulator.TrackMaxBetweenSignals(inp.FirstIndex, inp.ThirdIndex, new float[][] { second, second }, SignalPair(inp.FourthIndex, line.FourthIndex), GetStudyInput(inp.FifthComboIndex, line.FifthComboIndex)));
                    break;
                case TNewStudies.Lowest_Rate_Bet_2_Signals:
                    SetLine(index, 0, TradeSimulator.TrackMinBetweenSignals(inp.FirstIndex, inp.ThirdIndex, new float[][] { second, second }, SignalPair(inp.FourthIndex, line.FourthIndex), GetStudyInput(inp.FifthComboIndex, line.FifthComboIndex)));
                    break;
                case TNewStudies.Volatility_Trail_Stoploss_in_Pcnt:
                    SetLine(index, 0, TradeSimulator.ApplyTrailingStop(p.Multiplier, second, GetStudyInput(inp.FourthIndex, line.FourthIndex), high, low, close, GetStudyInput(inp.FifthComboIndex, line.FifthComboIndex)));
                    break;
                case TNewStudies.ATR_Percent:
                    ComputePercentRatio(index, 0, high, low, close);
                    break;
                case TNewStudies.Historical_Volatility:
                    ComputeRelativeSeries(index, 0, first);
                    break;
                case TNewStudies.On_Balance_Volume:
                    CalculateOnBalanceVolume(index, 0);
                    break;
                case TNewStudies.RSquared:
                    ComputeBandStatistics(index, 0, first, second);
                    break;
                case TNewStudies.Dynamic_Momentum_Index:
                    ComputeWeightedAverage(index, 0, first);
                    break;
                case TNewStudies.Noise_Percent_Free_Rate:
                    ExponentialSmooth(index, 0, first);
                    break;
                case TNewStudies.Volatility_Trail_StopLoss_in_Rs:
                    FillSeriesWithDelta(index, 0, SignalPair(inp.FirstIndex, line.FirstIndex), SignalPair(inp.SecondIndex, line.SecondIndex), GetStudyInput(inp.ThirdIndex, line.ThirdIndex), GetStudyInput(inp.FourthIndex, line.FourthIndex));
                    break;
                case TNewStudies.Signal_Reentry:
                    ComputeCrossoverSignals(index, 0, SignalPair(inp.FirstIndex, line.FirstIndex), SignalPair(inp.SecondIndex, line.SecondIndex), SignalPair(inp.ThirdIndex, line.ThirdIndex), SignalPair(inp.FourthIndex, line.FourthIndex), GetStudyInput(inp.FifthComboIndex, line.FifthComboIndex));
                    break;
                case TNewStudies.Saudagar_ATT:
                    SetLines(index, TradeSimulator.ComputeSwingChannels(GetStudyInput(inp.FirstIndex, line.FirstIndex), GetStudyInput(inp.SecondIndex, line.SecondIndex), GetStudyInput(inp.FourthIndex, line.FourthIndex)));
                    break;
            }
        }

        private void SetLines(int index, float[][] lines)
        {
            for (int k = 0; k < lines.Length && k < Indicators[index].Styles.Length; k++)
                if (lines[k] != null)
                    SetLine(index, k, lines[k]);
        }

        // The lines picked in the study's input boxes (the 10-line studies); Param1 = their number.
        private float[][] InputLines(int index, UshortTable inp, UshortTable line)
        {
            int[] slots = { inp.FirstIndex, inp.SecondIndex, inp.ThirdIndex, inp.FourthIndex, inp.FifthComboIndex, inp.AlignSelector, inp.BarSpacing };
            int[] lines = { line.FirstIndex, line.SecondIndex, line.ThirdIndex, line.FourthIndex, line.FifthComboIndex, line.AlignSelector, line.BarSpacing };
            List<float[]> rows = new List<float[]>();
            for (int k = 0; k < slots.Length; k++)
                if (slots[k] != 0)
                    rows.Add(GetStudyInput(slots[k], lines[k]));
            Series[index].Variant243F.Param1 = rows.Count;
            return rows.ToArray();
        }

        // Signals of the picked lines, a bar with a value counting as 1 (as EvaluateStudy); Byte46 = their number.
        private float[][] SignalLines(int index, UshortTable inp, UshortTable line)
        {
            float[][] rows = InputLines(index, inp, line);
            if (rows.Length < 2)
                rows = new float[][] { GetStudyInput(inp.FirstIndex, line.FirstIndex), GetStudyInput(inp.SecondIndex, line.SecondIndex) };
            foreach (float[] row in rows)
                for (int i = 0; i < row.Length; i++)
                    if (row[i] > 0f)
                        row[i] = 1f;
            Series[index].Byte46 = (byte)rows.Length;
            return rows;
        }

        // The buy and sell lines of a signal study picked as input (line 0 and 1 of its series).
        private float[][] SignalPair(int slot, int line)
        {
            return new float[][] { GetStudyInput(slot, 0), GetStudyInput(slot, slot >= 6 ? 1 : 0) };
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
            ChartData.LoadStudyPage((TNewStudies)Series[Index].StudyType, Series[Index].Header47, v);
            ChartData.ShowChartDialog(this);
            modifyStudyIndex = -1;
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
                if (!Series[i].Flag14 || Series[i].StudyType == 0)
                    continue;
                Indicators[i].Count = StudyLineCount((TNewStudies)Series[i].StudyType);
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
