using System;
using ColorPickerUi;

namespace CalmeTra
{
	public partial class FrmChartNew : System.Windows.Forms.Form
	{
		// Strategy_Pro: the signal studies picked on the strategy page are back-tested by TradeSimulator.SimulateTrades2
		// with the settings record (Variant243H); the trades go to barSeries (the trade list), the 7 result lines to the study.
		private bool ComputeBacktestStudy(int index)
		{
			if ((TNewStudies)Series[index].StudyType != TNewStudies.Strategy_Pro)
				return false;
			UshortTable inp = Series[index].Header47;
			UshortTable line = Series[index].Header108;
			int count = Bars.Length;
			float[] highs = new float[count];
			float[] lows = new float[count];
			float[] closes = new float[count];
			int[] times = new int[count];
			for (int i = 0; i < count; i++)
			{
				highs[i] = Bars[i].Longitude;
				lows[i] = Bars[i].Latitude;
				closes[i] = Bars[i].Heading;
				times[i] = Bars[i].Id;
			}
			float[][] stopLines = { StrategyInput(inp.BarSpacing, line.BarSpacing), StrategyInput(inp.NinthIndex, line.NinthIndex) };
			float[][] referencePrices = { GetStudyInput(inp.FifteenthIndex, line.FifteenthIndex), GetStudyInput(inp.SixteenthIndex, line.SixteenthIndex) };
			LongRecord[] trades;
			// signal lines mark a signal bar with a non-zero value: column 2 makes SimulateTrades2 take any non-zero as 1
			float[][] result = TradeSimulator.SimulateTrades2(StrategySignals(inp.SecondIndex, line.SecondIndex), StrategySignals(inp.FourthIndex, line.FourthIndex),
				StrategySignals(inp.AlignSelector, line.AlignSelector), StrategySignals(inp.ChoiceNine, line.ChoiceNine), StrategySignals(inp.ActionSelector, line.ActionSelector),
				StrategySignals(inp.ChannelIndex, line.ChannelIndex), stopLines, referencePrices, highs, lows, closes, highs, lows, times,
				Series[index].Variant243H, FChartPeriod, 2, 2, 2, 2, 2, 2, out trades);
			barSeries = trades;
			// the trade-list menu item (hidden until the chart holds a strategy study)
			hiddenMenuItem.Visible = true;
			ColorStyle first = Indicators[index].Styles != null && Indicators[index].Styles.Length > 0 ? Indicators[index].Styles[0] : new ColorStyle();
			Indicators[index].Count = result.Length;
			Indicators[index].Styles = new ColorStyle[result.Length];
			for (int k = 0; k < result.Length; k++)
			{
				Indicators[index].Styles[k].ForeColor = first.ForeColor;
				Indicators[index].Styles[k].BackColor = first.BackColor;
				Indicators[index].Styles[k].Widths = result[k];
			}
			return true;
		}

		private float[] StrategyInput(int slot, int line)
		{
			return slot == 0 ? null : GetStudyInput(slot, line);
		}

		private float[][] StrategySignals(int slot, int line)
		{
			return slot == 0 ? null : new float[][] { GetStudyInput(slot, line) };
		}
	}
}
