/*
 * Builds a signal report grid from the first trade of each group and logs each newly added row to
 * a daily text file. RefreshReport filters each signal by the date-range mode chosen in
 * DateRangeGroup and skips any signal whose key is already in ExportLines. Because ExportLines
 * persists between calls, repeated refreshes add only signals not yet shown. The percent, division
 * and label helpers turn raw signal values into display text, and SecondsFromBase converts a time
 * back into the seconds offset from BaseTime that signals store.
 */
using System;
using System.Windows.Forms;
using System.Data.OleDb;
using System.Linq;
using WeifenLuo.WinFormsUI.Docking;
using System.IO;
using ICSharpCode.SharpZipLib.Zip;

namespace CalmeTra
{
	public partial class StrategyForm : DockContent
	{

		#region RefreshReport

		private void RefreshReport()
		{
			int iRowCount = 0;
			char cCallPut;
			float dNetProfitLoss;
			float dNetProfitLoss2;
			float dTradedRate;
			// The tag is read as an int; values 1 to 3 pick a filter below, and any other value
			// lets every signal through.
			int nFilterTypeSelect = ColorPickerUi.ErrorLogger.TagToInt(DateRangeGroup);
			DateTime dFilterDate;
			DateTime dFilterDateSelect = DatePicker.Value;
			for (int m_RepIndx = 0; m_RepIndx < Groups.Length; m_RepIndx++)
			{
				// Only Trades[0] of each group is read, and groups whose signal array is null add
				// no rows.
				if (Groups[m_RepIndx].Trades[0].Signals != null)
				{
					for (int J = 0; J < Groups[m_RepIndx].Trades[0].Signals.Length; J++)
					{
						// Width and Height hold seconds offsets from BaseTime; Width sets the date
						// that modes 2 and 3 filter on.
						dFilterDate = BaseTime.AddSeconds(Groups[m_RepIndx].Trades[0].Signals[J].Width);
						switch (nFilterTypeSelect)
						{
							case 1:
								if (BaseTime.AddSeconds(Groups[m_RepIndx].Trades[0].Signals[J].Height).Date < DateTime.Today.Date && new string(Groups[m_RepIndx].Trades[0].Signals[J].Label, 0, Groups[m_RepIndx].Trades[0].Signals[J].Status) != "4614") continue;
								break;
							case 2:
								if (dFilterDate.Date != dFilterDateSelect.Date) continue;
								break;
							case 3:
								if (dFilterDate.Date < dFilterDateSelect.Date) continue;
								break;
						}

						if (ExportLines.Contains(m_RepIndx + "-" + 0 + "-" + J)) continue;

						// For example, Rate 105, Scale 100 and Ticks 50 give 250 here and -250 for
						// dNetProfitLoss2.
						dNetProfitLoss = (Groups[m_RepIndx].Trades[0].Signals[J].Rate - Groups[m_RepIndx].Trades[0].Signals[J].Scale) * Groups[m_RepIndx].Trades[0].Signals[J].Ticks;
						dNetProfitLoss2 = (Groups[m_RepIndx].Trades[0].Signals[J].Scale - Groups[m_RepIndx].Trades[0].Signals[J].Rate) * Groups[m_RepIndx].Trades[0].Signals[J].Ticks;

						// A blank row goes in at the top, and because iRowCount stays 0, every
						// write below lands in that new row.
						GridSignalReport.Rows.Insert(0, 1);
						GridSignalReport[0, iRowCount].Value = Groups[m_RepIndx].Trades[0].strategyName;
						GridSignalReport[1, iRowCount].Value = Groups[m_RepIndx].Trades[0].ProductCode;
						GridSignalReport[2, iRowCount].Value = Groups[m_RepIndx].Trades[0].strategyName;
						GridSignalReport[3, iRowCount].Value = Groups[m_RepIndx].Trades[0].Signals[J].Ticks;
						GridSignalReport[4, iRowCount].Value = GetSideText(Groups[m_RepIndx].Trades[0].Signals[J].Kind);
						GridSignalReport[5, iRowCount].Value = Groups[m_RepIndx].Trades[0].Signals[J].Ticks;
						GridSignalReport[6, iRowCount].Value = BaseTime.AddSeconds(Groups[m_RepIndx].Trades[0].Signals[J].Width);
						GridSignalReport[7, iRowCount].Value = Groups[m_RepIndx].Trades[0].Signals[J].Scale.ToString("0.00");
						// The label is the first Status characters of the Label char array.
						string m_TxIDCNT = new string(Groups[m_RepIndx].Trades[0].Signals[J].Label, 0, Groups[m_RepIndx].Trades[0].Signals[J].Status);
						// For signals carrying that fixed label, columns 8 and 9 are left empty.
						if (m_TxIDCNT.Trim() != "4614")
						{
							GridSignalReport[8, iRowCount].Value = BaseTime.AddSeconds(Groups[m_RepIndx].Trades[0].Signals[J].Height);
							GridSignalReport[9, iRowCount].Value = Groups[m_RepIndx].Trades[0].Signals[J].Rate.ToString("0.00");
						}
						GridSignalReport[10, iRowCount].Value = new string(Groups[m_RepIndx].Trades[0].Signals[J].Label, 0, Groups[m_RepIndx].Trades[0].Signals[J].Status);
						// Kind 0 is taken as a buy: profit is Rate minus Scale, the traded rate
						// comes from Left, and the side is 'B'. Any other Kind uses the reverse
						// difference, Top and 'S'.
						if (Groups[m_RepIndx].Trades[0].Signals[J].Kind == 0)
						{
							GridSignalReport[11, iRowCount].Value = dNetProfitLoss;
							GridSignalReport[12, iRowCount].Value = 0.ToString("0.00");
							GridSignalReport[13, iRowCount].Value = 0.ToString("0.00");
							dTradedRate = Groups[m_RepIndx].Trades[0].Signals[J].Left;
							cCallPut = 'B';
						}
						else
						{
							GridSignalReport[11, iRowCount].Value = dNetProfitLoss2.ToString("0.00");
							GridSignalReport[12, iRowCount].Value = 0.ToString("0.00");
							GridSignalReport[13, iRowCount].Value = 0.ToString("0.00");
							dTradedRate = Groups[m_RepIndx].Trades[0].Signals[J].Top;
							cCallPut = 'S';
						}
						GridSignalReport[14, iRowCount].Value = 0.ToString("0.00");
						GridSignalReport[15, iRowCount].Value = (dTradedRate - Groups[m_RepIndx].Trades[0].Signals[J].Scale) * Groups[m_RepIndx].Trades[0].Signals[J].Ticks;
						GridSignalReport[16, iRowCount].Value = 0.ToString("0.00");
						GridSignalReport[17, iRowCount].Value = (Groups[m_RepIndx].Trades[0].Signals[J].Scale - Groups[m_RepIndx].Trades[0].Signals[J].Top) * Groups[m_RepIndx].Trades[0].Signals[J].Ticks;

						GridSignalReport[18, iRowCount].Value = 0.ToString("0.00");

						GridSignalReport[19, iRowCount].Value = (GetStatusLabel(Groups[m_RepIndx].Series));

						GridSignalReport[20, iRowCount].Value = Groups[m_RepIndx].Trades[0].LastPrice.ToString("0.00");

						GridSignalReport[23, iRowCount].Value = dTradedRate.ToString("0.00");
						GridSignalReport[16, iRowCount].Value = 0.ToString("0.00");
						// For example, Right 110 and Scale 100 give -10.00 for side 'B' and 10.00
						// for 'S'.
						GridSignalReport[21, iRowCount].Value = (ComputeReturnPercent(Groups[m_RepIndx].Trades[0].Signals[J].Right, Groups[m_RepIndx].Trades[0].Signals[J].Scale, cCallPut)).ToString("0.00");
						GridSignalReport[25, iRowCount].Value = 0.ToString("0.00");

						// When the trade has no last price, the column falls back to the
						// converter's scrip record found through the trade's exchange and scrip
						// indexes.
						if (Groups[m_RepIndx].Trades[0].LastPrice == 0f)
							GridSignalReport[22, iRowCount].Value = converter.Exchanges[Groups[m_RepIndx].Trades[0].ExchangeIndex].ScripRecords[Groups[m_RepIndx].Trades[0].ScripIndex].LastPrice;
						else
							GridSignalReport[22, iRowCount].Value = Groups[m_RepIndx].Trades[0].LastPrice.ToString("0.00");
						GridSignalReport[12, iRowCount].Value = 0.ToString("0.00");
						GridSignalReport[24, iRowCount].Value = 0.ToString("0.00");
						// Columns 27 to 29 hold the group, trade and signal indexes, so a row can
						// be traced back to its entry in Groups.
						GridSignalReport[27, iRowCount].Value = m_RepIndx;
						GridSignalReport[28, iRowCount].Value = 0;
						GridSignalReport[29, iRowCount].Value = J;
						ExportLines.Add(m_RepIndx + "-" + 0 + "-" + J);
						ErrorLogEntries.Add(Groups[m_RepIndx].Trades[0].strategyName + "," +
							Groups[m_RepIndx].Trades[0].strategyName + "," +
							BaseTime.AddSeconds(Groups[m_RepIndx].Trades[0].Signals[J].Width) + "," +
							BaseTime.AddSeconds(Groups[m_RepIndx].Trades[0].Signals[J].Height) + "," + m_RepIndx + "," + 0 + "," + J);
						// A new file is used each day, named with the day, month and two-digit
						// year. It gets one appended line per added row, and the list is cleared
						// so no line is written twice.
						File.AppendAllLines(BroadCastConverterObj.LayoutDirectory + @"\LibDataBase" + DateTime.Today.ToString("ddMMyy") + ".txt", ErrorLogEntries);
						ErrorLogEntries.Clear();
					}

				}
			}
			// The count covers every row in the grid, including rows added by earlier refreshes.
			AlertTitleLabel.Text = "Record Count : " + GridSignalReport.Rows.Count;
		}

		#endregion

		internal float ComputeChangePercent(float TradeRate, float EntryRate, char side)
		{
			float percent;
			// A zero in either rate gives 0, so no division by zero happens. Trade 110 with entry
			// 100 gives 10 for 'B' and -10 for any other side.
			if (TradeRate == 0 || EntryRate == 0) return 0;
			if (side == 'B') percent = ((TradeRate - EntryRate) / EntryRate) * 100;
			else percent = ((EntryRate - TradeRate) / EntryRate) * 100;
			return percent;
		}

		internal float ComputeSignedPercent(float SellRT, float RT, char side)
		{
			float percent = 0;
			if (SellRT == 0 || RT == 0) return 0;
			if (side == 'B') percent = ((SellRT - RT) / RT) * 100;
			else percent = ((RT - SellRT) / RT) * 100;
			return percent;
		}

		internal float ComputeReturnPercent(float targetRate, float EntryRate, char side)
		{
			float percent;
			if (targetRate == 0 || EntryRate == 0) return 0;
			// This is the opposite sign of ComputeChangePercent: a buy whose target is above entry
			// gives a negative percent.
			if (side == 'B') percent = ((EntryRate - targetRate) / EntryRate) * 100;
			else percent = ((targetRate - EntryRate) / EntryRate) * 100;
			return percent;
		}

		internal float DivideOrZero(float ProfitLoss, float LotSize)
		{
			// A zero in either argument returns 0 instead of dividing; 500 over 25 gives 20.
			if (ProfitLoss == 0 || LotSize == 0) return 0;
			float result = ProfitLoss / LotSize;
			return result;
		}

		internal float SafeDivide(float value, float LotSize)
		{
			if (value == 0 || LotSize == 0) return 0;
			float result = value / LotSize;
			return result;
		}

		private string GetStatusLabel(byte status)
		{
			string label = "";
			// Codes 63, 64 and 65 map to labels, and any other code gives an empty string.
			switch (status)
			{
				case 63:
					label = "Buy";
					break;
				case 64:
					label = "Sell";
					break;
				case 65:
					label = "Auto Sq";
					break;
			}
			return label;
		}

		private string GetSideText(byte side)
		{
			string text = "";
			// Only 0 means BUY; every other value is shown as SELL.
			if (side == 0)
				text = "BUY";
			else
				text = "SELL";
			return text;
		}

		internal int SecondsFromBase(DateTime time)
		{
			// This reverses BaseTime.AddSeconds, and the int cast drops any fractional seconds.
			int seconds = (int)(time - BaseTime).TotalSeconds;
			return seconds;
		}
	}
}
