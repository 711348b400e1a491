/*
 * Runs a strategy parameter sweep from a '|'-separated file whose first row names the parameters
 * and whose later rows each hold one set of values. RunBatch picks one of two paths. With
 * HistorySelectCheck ticked, AssignFileToTask and ApplyNextJob queue the rows to a pool of
 * SampleFeatureExtractor workers. Otherwise BuildResultLines writes each row's values into the
 * group's OrderBooks, computes trade statistics, and RunBatch saves the rows to an .html file.
 * ReportBatchProgress shows the row count in ParamGrid.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using nsoftware.IPWorks;
using ICSharpCode.SharpZipLib.GZip;
using System.Net.Sockets;
using System.Net;using System.Diagnostics;using CalmeTra;using ColorPickerUi;using WeifenLuo.WinFormsUI.Docking;namespace CalmeTra{
public partial class StrategyForm : DockContent
{
/// <summary>
/// DoWork handler. The WorkerState passed as e.Argument is shared by every step below and carries
/// the job, the file path and the grid position.
/// </summary>
private void RunBatch(object sender, System.ComponentModel.DoWorkEventArgs e)
{
WorkerState state = (WorkerState)e.Argument;
if (HistorySelectCheck.Checked)
{
// Creates MaxRetryCount workers, each numbered from 1 and each calling back into ProcessRow.
state.Items = new SampleFeatureExtractor[MaxRetryCount];
state.Progress = 0;
state.Messages = new List<string>();
for (int i = 0; i < MaxRetryCount; i++)
{
state.Items[i] = new SampleFeatureExtractor(1, this, new ReplyHandler(ProcessRow), i + 1);
}
// Adds one ReportItems entry keyed by JobId, so AssignFileToTask can find where to put this job's
// pending rows.
int j = ReportItems.Length;
Array.Resize(ref ReportItems, j + 1);
ReportItems[j].Major = state.JobId;
ReportItems[j].Labels = new List<string>();
AssignFileToTask(state);
// -1 is Timeout.Infinite, so this background thread never leaves DoWork; the queued workers carry
// the job from here.
System.Threading.Thread.Sleep(-1);
}
else
{
List<string> resultLines = BuildResultLines(state);
string suffix = "";
// Futures gets "_Futures", both forex series get "_Forex", and any other series gets no suffix on
// the export directory.
if (Groups[state.JobId].Series == SeriesType.Futures)
suffix = "_Futures";
if (Groups[state.JobId].Series == SeriesType.InstitutionalForex)
suffix = "_Forex";
if (Groups[state.JobId].Series == SeriesType.RetailForex)
suffix = "_Forex";
// The timestamp uses dots instead of colons because colons are not allowed in Windows file names.
// WriteAllLines does not create folders, so the strategy-name folder must already exist.
string exportPath = BroadCastConverterObj.ExportDirectory + suffix + @"\" + Groups[state.JobId].Trades[0].strategyName + @"\" + DateTime.Now.ToString("dd.MM.yyyy HH.mm.ss") + ".html";
System.IO.File.WriteAllLines(exportPath, resultLines);
}
}
/// <summary>
/// Column 3 shows "RowCount/progress". Column 4 shows an integer percentage, for example 25 of 200
/// gives 2500/200 = 12, so RowCount must not be zero.
/// </summary>
private void ReportBatchProgress(object sender, System.ComponentModel.ProgressChangedEventArgs e)
{
WorkerState state = (WorkerState)e.UserState;
ParamGrid[3, state.ColumnCount].Value = state.RowCount + @"/" + e.ProgressPercentage;
ParamGrid[4, state.ColumnCount].Value = System.Convert.ToInt32((e.ProgressPercentage * 100 / state.RowCount));
}
/// <summary>
/// The output keeps each input row and appends eight comma-separated statistics, computed after
/// that row's values are applied to Groups[JobId].
/// </summary>
private List<string> BuildResultLines(WorkerState state)
{
long reportedCount = 0;
List<string> resultLines = new List<string>();
string filePath = state.Title;
string[] fileLines = System.IO.File.ReadAllLines(filePath);
string headerStr = fileLines[0];
string[] headers = headerStr.Split('|');
resultLines.Add(headerStr + @",Total Trades,Winning Trades,Losing Trades,% Winning Trades,% Losing Trades,Net Profit,Profit Factor,Avg. Profit per Trade");
for (int lineIndex = 1; lineIndex < fileLines.Length; lineIndex++)
{
string line = fileLines[lineIndex];
string[] values = line.Split('|');
int j = 0;
// j counts only the values actually used, so it moves forward only for headers whose study type
// and logic type take a parameter. Headers for Above_Line, Cut_Line_Down and unlisted types use no
// value.
for (int headerIndex = 0; headerIndex < headers.Length; headerIndex++)
{
// A header is "name.studyIndex[.logicType]". Part 1 indexes OrderBooks, and part 2 picks which
// field of a multi-parameter study gets set. For example, "x.2.1" on an Above_Level study sets
// Variant243G.Level1 of OrderBooks[2].
string[] studyAndIndex = headers[headerIndex].Split('.');
int studyIndex = System.Convert.ToInt32(studyAndIndex[1]);
TNewStudies studyName = (TNewStudies)Groups[state.JobId].OrderBooks[studyIndex].Info.StudyType;
switch (studyName)
{
case TNewStudies.Above_Line:
case TNewStudies.Cut_Line_Down:
default: break;
case TNewStudies.Above_Level:
int logic_type = System.Convert.ToInt32(studyAndIndex[2]);
if (logic_type == 1)
{
Groups[state.JobId].OrderBooks[studyIndex].Info.Variant243G.Level1 = System.Convert.ToSingle(values[j]);
j++;
}
else if (logic_type == 2)
{
Groups[state.JobId].OrderBooks[studyIndex].Info.Variant243G.Length = System.Convert.ToInt32(values[j]);
j++;
}
break;
case TNewStudies.ATR_Band:
logic_type = System.Convert.ToInt32(studyAndIndex[2]);
if (logic_type == 1)
{
Groups[state.JobId].OrderBooks[studyIndex].Info.Variant243A.FastPeriod = System.Convert.ToInt32(values[j]);
j++;
}
else if (logic_type == 2)
{
Groups[state.JobId].OrderBooks[studyIndex].Info.Variant243A.SlowPeriod = System.Convert.ToInt32(values[j]);
j++;
}
else if (logic_type == 3)
{
Groups[state.JobId].OrderBooks[studyIndex].Info.Variant243A.APerChange = System.Convert.ToSingle(values[j]);
j++;
}
break;
case TNewStudies.Cut_Level_Up:
case TNewStudies.Cut_Level_Down:
Groups[state.JobId].OrderBooks[studyIndex].Info.Variant243F.Level = System.Convert.ToSingle(values[j]);
j++;
break;
case TNewStudies.Binary_Operations:
Groups[state.JobId].OrderBooks[studyIndex].Info.Variant243G.Level1 = System.Convert.ToSingle(values[j]);
j++;
break;
case TNewStudies.Range_Highest:
case TNewStudies.Range_Lowest:
Groups[state.JobId].OrderBooks[studyIndex].Info.Variant243C.Period = System.Convert.ToInt32(values[j]);
j++;
break;
case TNewStudies.ATR_Percent:
Groups[state.JobId].OrderBooks[studyIndex].Info.Variant243F.Param1 = System.Convert.ToInt32(values[j]);
j++;
break;
case TNewStudies.Volatility_Trail_Stoploss_in_Pcnt:
Groups[state.JobId].OrderBooks[studyIndex].Info.Variant243G.Multiplier = System.Convert.ToSingle(values[j]);
j++;
break;
case TNewStudies.Super_Trend:
logic_type = System.Convert.ToInt32(studyAndIndex[2]);
if (logic_type == 1)
{
Groups[state.JobId].OrderBooks[studyIndex].Info.Variant243D.Minimum = System.Convert.ToInt32(values[j]);
j++;
}
else if (logic_type == 2)
{
Groups[state.JobId].OrderBooks[studyIndex].Info.Variant243D.Ratio = System.Convert.ToSingle(values[j]);
j++;
}
break;
case TNewStudies.Super_Trend_Buy_Sell_Lines:
logic_type = System.Convert.ToInt32(studyAndIndex[2]);
if (logic_type == 1)
{
Groups[state.JobId].OrderBooks[studyIndex].Info.Variant243G.Period = System.Convert.ToInt32(values[j]);
j++;
}
else if (logic_type == 2)
{
Groups[state.JobId].OrderBooks[studyIndex].Info.Variant243G.Multiplier = System.Convert.ToSingle(values[j]);
j++;
}
else if (logic_type == 3)
{
Groups[state.JobId].OrderBooks[studyIndex].Info.Variant243G.Step = System.Convert.ToSingle(values[j]);
j++;
}
break;
// For Strategy_Pro only a header whose trimmed name is exactly "Stop Loss in Pcnt" is used; any
// other name uses no value.
case TNewStudies.Strategy_Pro:
switch (studyAndIndex[0].Trim())
{
case "Stop Loss in Pcnt":
Groups[state.JobId].OrderBooks[studyIndex].Info.Variant243H.High = System.Convert.ToSingle(values[j]);
j++;
break;
}
break;
}
}
// Statistics are worked out from the study parameters just written, so this must come after the
// header loop.
IndicatorResult tradeStatistics = BuildIndicatorResult(state.JobId, 0);
float fLastTradePcnt = ((float)(tradeStatistics.WinningTrades + tradeStatistics.LosingTrades));
// Percentages round away from zero, so 12.5 becomes 13. Average profit is NetProfit divided by
// total trades, or 0 with no trades; for example 150 over 4 is 37.5, which truncates to 37.
headerStr = line + "," + (tradeStatistics.WinningTrades + tradeStatistics.LosingTrades) + "," + (tradeStatistics.WinningTrades) + "," + (tradeStatistics.LosingTrades) + "," + Math.Round(tradeStatistics.WinningRatio * 100, MidpointRounding.AwayFromZero) + "," + Math.Round(tradeStatistics.LosingRatio * 100, MidpointRounding.AwayFromZero) + "," + Math.Truncate(tradeStatistics.NetProfit) + "," + Math.Truncate(tradeStatistics.ProfitFactor) + "," + Math.Truncate((fLastTradePcnt == 0 ? 0 : tradeStatistics.NetProfit / fLastTradePcnt));
resultLines.Add(headerStr);
reportedCount++;
// The progress value is the number of rows done so far, which ReportBatchProgress shows against
// RowCount.
state.Worker.ReportProgress((int)reportedCount, state);
}
return resultLines;
}
/// <summary>
/// Copies the file's data rows into the first ReportItems entry whose Major matches JobId. If none
/// matches, nothing is queued.
/// </summary>
private void AssignFileToTask(WorkerState state)
{
string filePath = state.Title;
string[] fileLines = System.IO.File.ReadAllLines(filePath);
string headerStr = fileLines[0];
state.Messages.Add(headerStr + @",Total Trades,Winning Trades,Losing Trades,% Winning Trades,% Losing Trades,Net Profit,Profit Factor,Avg. Profit per Trade");
for (int itemIndex = 0; itemIndex < ReportItems.Length; itemIndex++)
{
if (ReportItems[itemIndex].Major == state.JobId)
{
ReportItems[itemIndex].Name = headerStr;
ReportItems[itemIndex].Labels.AddRange(fileLines);
// Takes out the header row so Labels holds only data rows, in file order.
ReportItems[itemIndex].Labels.RemoveAt(0);
ApplyNextJob(state, itemIndex);
return;
}
}
}
/// <summary>
/// Sends pending rows in order, each to the first worker whose State is On. When no worker is On it
/// returns with the rest still in Labels.
/// </summary>
private void ApplyNextJob(WorkerState state, int itemIndex)
{
while (ReportItems[itemIndex].Labels.Count != 0)
{
int freeIndex = -1;
for (int workerIndex = 0; workerIndex < MaxRetryCount; workerIndex++)
{
if (state.Items[workerIndex].State == SwitchState.On)
{
freeIndex = workerIndex;
break;
}
}
if (freeIndex < 0)
return;
string[] headersArr = ReportItems[itemIndex].Name.Split('|');
string resultLine = ReportItems[itemIndex].Labels[0];
ReportItems[itemIndex].Labels.RemoveAt(0);
// Files and Status live on the shared state, so each send overwrites them; the last row sent is
// what they hold.
state.Files = headersArr;
state.Status = resultLine;
// Each record gets new Trades and OrderBooks arrays filled by Array.Copy, plus a link back to
// state through Settlement.
ScripDetailRecord record = new ScripDetailRecord();
record.Segment = Groups[state.JobId].Segment;
record.Code = Groups[state.JobId].Code;
record.Settlement = state;
record.Trades = new ProductSeries[Groups[state.JobId].Trades.Length];
Array.Copy(Groups[state.JobId].Trades, record.Trades, Groups[state.JobId].Trades.Length);
record.Status = Groups[state.JobId].Status;
record.Flags = Groups[state.JobId].Flags;
record.Series = Groups[state.JobId].Series;
record.ExchangeInfo = Groups[state.JobId].ExchangeInfo;
record.OrderBooks = new OptionalItem[Groups[state.JobId].OrderBooks.Length];
Array.Copy(Groups[state.JobId].OrderBooks, record.OrderBooks, Groups[state.JobId].OrderBooks.Length);
state.Items[freeIndex].Enqueue(record);
}
}
}
}
