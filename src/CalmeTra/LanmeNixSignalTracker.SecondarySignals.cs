using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace CalmeTra
{
    public partial class LanmeNixSignalTracker : Form
    {
		private void ProcessSignal(LanmeNixSignalRecord record)
		{
			try
			{
				DateTime signalTime;
				DateTime parsedTime;
				float lastRate;
				int rowIndex = -1;
				int compareResult = -1;
				char exchange = System.Convert.ToChar(record.Exch);
				int exchangeIndex = ColorPickerUi.ErrorLogger.GetExchangeIndex(exchange, record.Code);
				int scripIndex = this.TradeSymbols[exchangeIndex].FindScripIndex(record.Code);
				string scripName = System.Convert.ToString(this.TradeSymbols[exchangeIndex].GetScripName(record.Code));
				this.isActiveSignal = this.activeKeys.Contains(new Tuple<char, int>(exchange, record.Code));
				signalTime = this.baseTime.AddSeconds(record.SignalTime);
				string signalinfo = new string(record.Status).Trim();
				bool duplicate = false;
				foreach (Tuple<char, char, char, int, DateTime, DateTime> entry in this.positionHistory)
				{
					if (entry.Item1 == 'D' && entry.Item2 == record.Action && entry.Item3 == record.Exch && entry.Item4 == record.Code)
					{
						if (this.activeStatuses.Contains(signalinfo))
						{
							if (entry.Item5 == signalTime)
							{
								duplicate = true;
							}
						}
						else if (entry.Item6 == signalTime)
						{
							duplicate = true;
						}
						if (duplicate)
						{
							return;
						}
					}
				}
				if (!this.activeStatuses.Contains(signalinfo))
				{
					DateTime rowTime = new DateTime(1980, 1, 1, 0, 0, 0);
					string actionName = this.ActionName(record.Action);
					int timeCompare = 0;
					signalinfo = this.BuildSignalText(0f, 0f, 0f, actionName, false);
					DateTime signalMoment = rowTime.AddSeconds(record.SignalTime);
					for (int i = 0; i < this.dgvSecondary.Rows.Count; i++)
					{
						int code = System.Convert.ToInt32(this.dgvSecondary[15, i].Value);
						if (this.activeStatuses.Contains(this.dgvSecondary[10, i].Value.ToString()))
						{
							bool result = DateTime.TryParse(this.dgvSecondary[11, i].Value.ToString(), out rowTime);
							timeCompare = DateTime.Compare(signalMoment, rowTime);
							if (code == record.Code && timeCompare > 0 && actionName == this.dgvSecondary[0, i].Value.ToString())
							{
								this.dgvSecondary.Rows[i].DefaultCellStyle.ForeColor = System.Drawing.Color.White;
								this.dgvSecondary.Rows[i].Cells[10].Value = signalinfo;
								this.dgvSecondary.Rows[i].Cells[12].Value = this.baseTime.AddSeconds(record.SignalTime).ToString();
								this.dgvSecondary.Rows[i].Cells[4].Value = record.SignalRate;
								float spread = this.CalculateSpreadPercent(record.SignalRate, System.Convert.ToSingle(this.dgvSecondary.Rows[i].Cells[2].Value), record.Action);
								float ratio = this.SafeDivide(spread, System.Convert.ToSingle(this.dgvSecondary.Rows[i].Cells[13].Value));
								this.dgvSecondary.Rows[i].Cells[7].Value = spread;
								this.dgvSecondary.Rows[i].Cells[8].Value = ratio;
								this.dgvSecondary.Rows[i].Cells[0].Value = this.ActionName(record.Action) + ColorPickerUi.EmbeddedStringTable.ReadString(56766);
								this.dgvSecondary.Rows[i].Cells[1].Style.BackColor = this.dgvSecondary.Rows[i].Cells[2].Style.BackColor;
								this.dgvSecondary.Rows[i].Cells[1].Style.ForeColor = System.Drawing.Color.White;
								if (this.autoTradeCheck.Checked)
								{
									this.dgvSecondary.Rows[i].Visible = false;
								}
								DateTime historyTime = default(DateTime);
								this.ProcessSignal(record, 64);
								for (int j = 0; j < this.historyGrid.Rows.Count; j++)
								{
									if (DateTime.TryParse(this.historyGrid[12, j].Value.ToString(), out historyTime) && this.historyGrid[10, j].Value.ToString().Trim() == this.dgvSecondary[10, i].Value.ToString().Trim() && record.SignalTime == this.SecondsSinceSessionStart(historyTime) && this.historyGrid[16, j].Value.ToString().Trim() == ColorPickerUi.EmbeddedStringTable.ReadString(2194) && System.Convert.ToInt32(this.historyGrid[15, j].Value) == record.Code)
									{
										this.historyGrid.Rows[j].Cells[11].Value = this.dgvSecondary.Rows[i].Cells[11].Value;
										this.historyGrid.Rows[j].Cells[2].Value = this.dgvSecondary.Rows[i].Cells[2].Value.ToString();
										this.historyGrid.Rows[j].Cells[3].Value = this.dgvSecondary.Rows[i].Cells[3].Value;
										this.historyGrid.Rows[j].Cells[4].Value = record.SignalRate;
										this.historyGrid.Rows[j].Cells[5].Value = this.dgvSecondary.Rows[i].Cells[5].Value;
										this.historyGrid.Rows[j].Cells[6].Value = this.dgvSecondary.Rows[i].Cells[6].Value;
										this.historyGrid.Rows[j].Cells[7].Value = spread;
										this.historyGrid.Rows[j].Cells[8].Value = ratio;
										this.historyGrid.Rows[j].Cells[9].Value = this.dgvSecondary.Rows[i].Cells[9].Value;
										this.historyGrid.Rows[j].Cells[13].Value = this.dgvSecondary.Rows[i].Cells[13].Value;
										this.activeKeys.Remove(new Tuple<char, int>(exchange, record.Code));
									}
								}
								this.positionHistory.Add(new Tuple<char, char, char, int, DateTime, DateTime>('D', System.Convert.ToChar(record.Action), System.Convert.ToChar(record.Exch), record.Code, System.Convert.ToDateTime(this.dgvSecondary.Rows[i].Cells[11].Value), System.Convert.ToDateTime(this.dgvSecondary.Rows[i].Cells[12].Value)));
								return;
							}
						}
					}
					return;
				}
				lastRate = this.TradeSymbols[exchangeIndex].ScripRecords[scripIndex].PriceChange;
				if (lastRate == 0f)
				{
					lastRate = this.TradeSymbols[exchangeIndex].ScripRecords[scripIndex].ClosePrice;
				}
				float signalRate = record.SignalRate;
				float gain = this.CalculateSpreadPercent(lastRate, signalRate, record.Action);
				float peakGain = this.CalculateGainPercent(record.PeakPrice, signalRate, record.Action);
				float entryLoss = this.CalculateLossPercent(record.EntryStopLoss, signalRate, record.Action);
				float painRate = this.SafeDivide(gain, entryLoss);
				float gainMax = this.SafeRatio(peakGain, entryLoss);
				if (this.isActiveSignal)
				{
					for (int i = 0; i < this.dgvSecondary.Rows.Count; i++)
					{
						bool result = DateTime.TryParse(this.dgvSecondary[11, i].Value.ToString(), out parsedTime);
						if (result)
						{
							compareResult = DateTime.Compare(signalTime, parsedTime);
							if (System.Convert.ToChar(this.dgvSecondary[14, i].Value) == exchange && System.Convert.ToInt32(this.dgvSecondary[15, i].Value) == record.Code && compareResult == 0)
							{
								rowIndex = i;
								break;
							}
						}
					}
					if (rowIndex < 0)
					{
						return;
					}
					float currentStop = System.Convert.ToSingle(this.dgvSecondary[3, rowIndex].Value);
					float stopLoss = (float)record.StopLoss;
					if (currentStop != stopLoss && this.activeStatuses.Contains(this.dgvSecondary[10, rowIndex].Value.ToString()))
					{
						this.dgvSecondary[3, rowIndex].Value = record.StopLoss;
						this.dgvSecondary[10, rowIndex].Value = this.BuildSignalText((float)record.SignalRate, (float)record.EntryStopLoss, (float)record.StopLoss, this.ActionName(record.Action), true);
					}
					this.dgvSecondary.ClearSelection();
					return;
				}
				LanmeNixSignalTracker.FirstMirrorRowInserter inserter = new LanmeNixSignalTracker.FirstMirrorRowInserter();
				inserter.form = this;
				float signalPrice = 0f;
				string entryTime;
				string exitTime;
				if (this.activeStatuses.Contains(signalinfo.Trim()))
				{
					entryTime = this.baseTime.AddSeconds(record.SignalTime).ToString();
					exitTime = "";
					signalPrice = record.SignalRate;
				}
				else
				{
					entryTime = "";
					exitTime = this.baseTime.AddSeconds(record.SignalTime).ToString();
					signalPrice = 0f;
				}
				if (this.activeStatuses.Contains(new string(record.Status).Trim()))
				{
					signalinfo = this.BuildSignalText((float)record.SignalRate, (float)record.EntryStopLoss, (float)record.StopLoss, this.ActionName(record.Action), true);
				}
				else
				{
					signalinfo = this.BuildSignalText(0f, 0f, 0f, this.ActionName(record.Action), false);
				}
				string actionStatus = this.ActionName(record.Action);
				string stockname = scripName;
				float stopLevel = (float)record.StopLoss;
				float peakPrice = (float)record.PeakPrice;
				float gainEval = gain;
				float painRate2 = painRate;
				float gainMax2 = gainMax;
				float entryRate = entryLoss;
				char exchangeCode = exchange;
				int scripCode = record.Code;
				object[] array = new object[16];
				array[0] = actionStatus;
				array[1] = stockname;
				array[2] = signalPrice;
				array[3] = stopLevel;
				array[4] = lastRate;
				array[5] = peakPrice;
				array[6] = peakGain;
				array[7] = gainEval;
				array[8] = painRate2;
				array[9] = gainMax2;
				array[10] = signalinfo;
				array[11] = entryTime;
				array[12] = exitTime;
				array[13] = entryRate;
				array[14] = exchangeCode;
				array[15] = scripCode;
				inserter.rowValues = array;
				this.dgvSecondary.Invoke(new System.Action(inserter.InsertRow));
				if (!this.activeStatuses.Contains(signalinfo) && this.autoTradeCheck.Checked)
				{
					this.dgvSecondary.Rows[0].Visible = false;
				}
				this.activeKeys.Add(new Tuple<char, int>(exchange, record.Code));
				if (this.NotifyCheckBox.Checked)
				{
					string header = ColorPickerUi.EmbeddedStringTable.ReadString(2194);
					string actionText = this.ActionName(record.Action);
					string statusPart = new string(record.Status);
					string scripText = System.Convert.ToString(this.TradeSymbols[exchangeIndex].GetScripName(record.Code));
					if (statusPart.Trim() != ColorPickerUi.EmbeddedStringTable.ReadString(14476))
					{
						actionText += ColorPickerUi.EmbeddedStringTable.ReadString(56777);
					}
					this.notificationText = string.Concat(new string[]
					{
						header,
						ColorPickerUi.EmbeddedStringTable.ReadString(239),
						scripText,
						ColorPickerUi.EmbeddedStringTable.ReadString(239),
						actionText
					});
					this.lastNotification = this.notificationText;
					this.taskbarNotifier.Invoke(new MethodInvoker(this.ShowPendingAlert));
				}
				if (this.SoundCheckBox.Checked)
				{
					System.Media.SystemSounds.Exclamation.Play();
				}
				string finalStatus = new string(record.Status).Trim();
				if (this.activeStatuses.Contains(finalStatus))
				{
					if (actionStatus == ColorPickerUi.EmbeddedStringTable.ReadString(15295))
					{
						this.dgvSecondary.Rows[0].DefaultCellStyle.ForeColor = LanmeNixSignalTracker.activeColor;
						this.dgvSecondary[1, 0].Style.ForeColor = System.Drawing.Color.Black;
						this.dgvSecondary[1, 0].Style.BackColor = LanmeNixSignalTracker.activeColor;
					}
					else
					{
						this.dgvSecondary.Rows[0].DefaultCellStyle.ForeColor = LanmeNixSignalTracker.downColor;
						this.dgvSecondary[1, 0].Style.ForeColor = System.Drawing.Color.Black;
						this.dgvSecondary[1, 0].Style.BackColor = LanmeNixSignalTracker.downColor;
					}
				}
				else
				{
					if (actionStatus == ColorPickerUi.EmbeddedStringTable.ReadString(15295))
					{
						this.dgvSecondary[0, 0].Value = ColorPickerUi.EmbeddedStringTable.ReadString(56788);
					}
					if (actionStatus == ColorPickerUi.EmbeddedStringTable.ReadString(15302))
					{
						this.dgvSecondary[0, 0].Value = ColorPickerUi.EmbeddedStringTable.ReadString(56805);
					}
					for (int i = 0; i < this.dgvSecondary.Columns.Count; i++)
					{
						this.dgvSecondary.Rows[0].DefaultCellStyle.ForeColor = System.Drawing.Color.White;
					}
				}
				this.dgvSecondary.ClearSelection();
			}
			catch (Exception ex)
			{
				ColorPickerUi.ErrorLogger.LogError(ex);
			}
		}
    }
}
