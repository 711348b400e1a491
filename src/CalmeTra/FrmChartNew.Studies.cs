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
            Series[index].Variant243G.Period = ParseValue(d.StartDateText);
            Series[index].Variant243G.Length = ParseValue(d.EndDateText);
            Series[index].Variant243G.MinBars = ParseValue(d.SymbolText);
            Series[index].Variant243G.Level1 = ParseFloat(d.ExchangeText);
            Series[index].Variant243G.Multiplier = ParseFloat(d.FilterText);
            Series[index].Variant243G.Step = ParseFloat(d.SortText);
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
                case TNewStudies.Band_Bollinger:
                case TNewStudies.High_Low_Band:
                case TNewStudies.RSI_Up_Down_Average:
                case TNewStudies.MACD:
                case TNewStudies.MACD_Histogram:
                case TNewStudies.Stochastics:
                    return 2;
                case TNewStudies.Three_Averages:
                case TNewStudies.Keltner_Channel:
                    return 3;
                default:
                    return 1;
            }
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

        // Runs the computation of study Series[index] with the chart's indicator methods.
        internal void ComputeStudy(int index)
        {
            UshortTable inp = Series[index].Header47;
            UshortTable line = Series[index].Header108;
            FloatRecord p = Series[index].Variant243G;
            float[] first = GetStudyInput(inp.FirstIndex, line.FirstIndex);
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
                default:
                    break;
            }
        }

        internal string MakeStudyDesc(int Index)
        {
            string desc = new string(Series[Index].Title).Trim();
            if (Series[Index].Variant243G.Period > 0)
                desc = desc + " (" + Series[Index].Variant243G.Period + ")";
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

        // Modify a study: the dialog (tab 1 already selected by the caller) applies into the same record.
        internal void MenuSubtract(int Index)
        {
            modifyStudyIndex = Index;
            ChartData.ShowChartDialog(this);
        }

        internal void ModifyStudy(int Index)
        {
            MenuSubtract(Index);
        }
    }
}
