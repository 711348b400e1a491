using System;
using System.Windows.Forms;
using ColorPickerUi;
using WeifenLuo.WinFormsUI.Docking;
using IO = System.IO;
using ICSharpCode.SharpZipLib.Zip;

namespace CalmeTra
{
    public partial class StrategyForm : DockContent
    {
		private IndicatorResult BuildIndicatorResult(
			int layoutIndex, int displayIndex)
		{
			int studyCount;

			TNewStudies studyType =
				(TNewStudies)Groups[layoutIndex].ExchangeInfo.StudyType;

			if (Groups[layoutIndex].Trades[displayIndex].BarPosition == null)
			{
				return null;
			}

			if (studyType != TNewStudies.Strategy_Pro)
			{
				return null;
			}

			int systemPosIndex = 0;

			#region Get System Position Index
			for (int i = 2; i < Groups[layoutIndex].OrderBooks.Length; i++)
			{
				if (Groups[layoutIndex].OrderBooks[i].Settings.StudyType == (int)studyType)
				{
					systemPosIndex = i;
					break;
				}
			}
			#endregion

			int startPosSystem;
			if (Groups[layoutIndex].OrderBooks[systemPosIndex].Settings.ProInputSettings.StartDate <= MessageTypeCode)
			{
				startPosSystem = Groups[layoutIndex].OrderBooks[
					systemPosIndex].Settings.ProInputSettings.StartDate;
			}
			else
			{
				startPosSystem = Groups[layoutIndex].OrderBooks[
					systemPosIndex].Settings.ProInputSettings.StartDate - HeaderSize;
			}

			int endPosSystem;
			if (Groups[layoutIndex].OrderBooks[systemPosIndex].Settings.ProInputSettings.EndDate <= MessageTypeCode)
			{
				endPosSystem = Groups[layoutIndex].OrderBooks[
					systemPosIndex].Settings.ProInputSettings.EndDate;
			}
			else
			{
				endPosSystem = Groups[layoutIndex].OrderBooks[
					systemPosIndex].Settings.ProInputSettings.EndDate - HeaderSize;
			}

			int startPosPrimary;
			if (Groups[layoutIndex].OrderBooks[systemPosIndex].Settings.ProInputSettings.StartPosPrimary <= MessageTypeCode)
			{
				startPosPrimary = Groups[layoutIndex].OrderBooks[
					systemPosIndex].Settings.ProInputSettings.StartPosPrimary;
			}
			else
			{
				startPosPrimary = Groups[layoutIndex].OrderBooks[
					systemPosIndex].Settings.ProInputSettings.StartPosPrimary - HeaderSize;
			}

			int entryPos;
			if (Groups[layoutIndex].OrderBooks[systemPosIndex].Settings.ProInputSettings.EntryPos <= MessageTypeCode)
			{
				entryPos = Groups[layoutIndex].OrderBooks[
					systemPosIndex].Settings.ProInputSettings.EntryPos;
			}
			else
			{
				entryPos = Groups[layoutIndex].OrderBooks[
					systemPosIndex].Settings.ProInputSettings.EntryPos - HeaderSize;
			}

			int endPosPrimary;
			if (Groups[layoutIndex].OrderBooks[systemPosIndex].Settings.ProInputSettings.EndPosPrimary <= MessageTypeCode)
			{
				endPosPrimary = Groups[layoutIndex].OrderBooks[
					systemPosIndex].Settings.ProInputSettings.EndPosPrimary;
			}
			else
			{
				endPosPrimary = Groups[layoutIndex].OrderBooks[
					systemPosIndex].Settings.ProInputSettings.EndPosPrimary - HeaderSize;
			}

			int startPosSecondary;
			if (Groups[layoutIndex].OrderBooks[systemPosIndex].Settings.ProInputSettings.StartPosSecondary <= MessageTypeCode)
			{
				startPosSecondary = Groups[layoutIndex].OrderBooks[
					systemPosIndex].Settings.ProInputSettings.StartPosSecondary;
			}
			else
			{
				startPosSecondary = Groups[layoutIndex].OrderBooks[
					systemPosIndex].Settings.ProInputSettings.StartPosSecondary - HeaderSize;
			}

			int endPosSecondary;
			if (Groups[layoutIndex].OrderBooks[systemPosIndex].Settings.ProInputSettings.EndPosSecondary <= MessageTypeCode)
			{
				endPosSecondary = Groups[layoutIndex].OrderBooks[
					systemPosIndex].Settings.ProInputSettings.EndPosSecondary;
			}
			else
			{
				endPosSecondary = Groups[layoutIndex].OrderBooks[
					systemPosIndex].Settings.ProInputSettings.EndPosSecondary - HeaderSize;
			}

			int exitPos;
			if (Groups[layoutIndex].OrderBooks[systemPosIndex].Settings.ProInputSettings.ExitPos <= MessageTypeCode)
			{
				exitPos = Groups[layoutIndex].OrderBooks[
					systemPosIndex].Settings.ProInputSettings.ExitPos;
			}
			else
			{
				exitPos = Groups[layoutIndex].OrderBooks[
					systemPosIndex].Settings.ProInputSettings.ExitPos - HeaderSize;
			}

			for (int i = 2; i < Groups[layoutIndex].OrderBooks.Length; i++)
			{
				Groups[layoutIndex].OrderBooks[i].Checked = false;
			}

			float[][] rangeData = new float[2][];

			if (Groups[layoutIndex].OrderBooks[systemPosIndex].Settings.ProInputSettings.RangeStart <= MessageTypeCode)
			{
				rangeData[0] = SelectSeries(layoutIndex, systemPosIndex, displayIndex,
					Groups[layoutIndex].OrderBooks[systemPosIndex].Settings.ProInputSettings.RangeStart);
			}
			else
			{
				int rangeStart = Groups[layoutIndex].OrderBooks[
					systemPosIndex].Settings.ProInputSettings.RangeStart - HeaderSize;
				rangeData[0] = GetStudyValues(
					layoutIndex, rangeStart, displayIndex, out studyCount)[0];
			}

			for (int i = 2; i < Groups[layoutIndex].OrderBooks.Length; i++)
			{
				Groups[layoutIndex].OrderBooks[i].Checked = false;
			}

			if (Groups[layoutIndex].OrderBooks[systemPosIndex].Settings.ProInputSettings.RangeEnd <= MessageTypeCode)
			{
				rangeData[1] = SelectSeries(layoutIndex, systemPosIndex, displayIndex,
					Groups[layoutIndex].OrderBooks[systemPosIndex].Settings.ProInputSettings.RangeEnd);
			}
			else
			{
				int rangeEnd = Groups[layoutIndex].OrderBooks[
					systemPosIndex].Settings.ProInputSettings.RangeEnd - HeaderSize;
				rangeData[1] = GetStudyValues(
					layoutIndex, rangeEnd, displayIndex, out studyCount)[0];
			}

			for (int i = 2; i < Groups[layoutIndex].OrderBooks.Length; i++)
			{
				Groups[layoutIndex].OrderBooks[i].Checked = false;
			}

			float[][] data1 = GetStudyValues(
				layoutIndex, startPosSystem, displayIndex, out studyCount);

			for (int i = 2; i < Groups[layoutIndex].OrderBooks.Length; i++)
			{
				Groups[layoutIndex].OrderBooks[i].Checked = false;
			}

			float[][] data2 = GetStudyValues(
				layoutIndex, endPosSystem, displayIndex, out studyCount);

			for (int i = 2; i < Groups[layoutIndex].OrderBooks.Length; i++)
			{
				Groups[layoutIndex].OrderBooks[i].Checked = false;
			}

			float[][] data3 = GetStudyValues(
				layoutIndex, startPosPrimary, displayIndex, out studyCount);

			for (int i = 2; i < Groups[layoutIndex].OrderBooks.Length; i++)
			{
				Groups[layoutIndex].OrderBooks[i].Checked = false;
			}

			float[][] data4 = GetStudyValues(
				layoutIndex, entryPos, displayIndex, out studyCount);

			for (int i = 2; i < Groups[layoutIndex].OrderBooks.Length; i++)
			{
				Groups[layoutIndex].OrderBooks[i].Checked = false;
			}

			float[][] data5 = GetStudyValues(
				layoutIndex, endPosPrimary, displayIndex, out studyCount);

			for (int i = 2; i < Groups[layoutIndex].OrderBooks.Length; i++)
			{
				Groups[layoutIndex].OrderBooks[i].Checked = false;
			}

			float[][] data6 = GetStudyValues(
				layoutIndex, startPosSecondary, displayIndex, out studyCount);

			for (int i = 2; i < Groups[layoutIndex].OrderBooks.Length; i++)
			{
				Groups[layoutIndex].OrderBooks[i].Checked = false;
			}

			float[][] data7 = GetStudyValues(
				layoutIndex, endPosSecondary, displayIndex, out studyCount);

			for (int i = 2; i < Groups[layoutIndex].OrderBooks.Length; i++)
			{
				Groups[layoutIndex].OrderBooks[i].Checked = false;
			}

			float[][] data8 = GetStudyValues(
				layoutIndex, exitPos, displayIndex, out studyCount);

			float[][] combined = new float[2][];

			if (entryPos == exitPos)
			{
				combined[0] = data4[0];
				combined[1] = data8[1];
			}
			else
			{
				combined[0] = data4[0];
				combined[1] = data8[0];
			}

			float[] dataDisplay;
			float[] dataPos;

			float[] dataColEntry = Groups[layoutIndex].Trades[displayIndex].DataSeriesEntry;
			float[] dataColStop = Groups[layoutIndex].Trades[displayIndex].DataSeriesStop;
			float[] dataColTake = Groups[layoutIndex].Trades[displayIndex].DataSeriesTake;
			int[] priceHold = Groups[layoutIndex].Trades[displayIndex].DataPriceHold;

			if (Groups[layoutIndex].OrderBooks[
				systemPosIndex].Settings.ProTradeSettings.EntryLimitAtClose == 0)
			{
				dataDisplay = dataColEntry;
			}
			else
			{
				if (Groups[layoutIndex].OrderBooks[
					systemPosIndex].Settings.ProTradeSettings.EntryLimitAtClose == 1)
				{
					dataDisplay = dataColStop;
				}
				else
				{
					dataDisplay = dataColTake;
				}
			}

			if (Groups[layoutIndex].OrderBooks[
				systemPosIndex].Settings.ProTradeSettings.StopLimitAtClose == 0)
			{
				dataPos = dataColEntry;
			}
			else
			{
				if (Groups[layoutIndex].OrderBooks[
					systemPosIndex].Settings.ProTradeSettings.StopLimitAtClose == 1)
				{
					dataPos = dataColStop;
				}
				else
				{
					dataPos = dataColTake;
				}
			}

			LongRecord[] records;

			TradeSimulator.SimulateTrades2(
				data1, data2, data3, data5, data6, data7, combined, rangeData,
				dataDisplay, dataPos, dataColTake, dataColEntry, dataColStop,
				priceHold, Groups[layoutIndex].OrderBooks[systemPosIndex].Settings.ProTradeSettings,
				Groups[layoutIndex].Segment,
				Groups[layoutIndex].OrderBooks[systemPosIndex].Settings.ProInputSettings.SimParam1,
				Groups[layoutIndex].OrderBooks[systemPosIndex].Settings.ProInputSettings.SimParam2,
				Groups[layoutIndex].OrderBooks[systemPosIndex].Settings.ProInputSettings.SimParam3,
				Groups[layoutIndex].OrderBooks[systemPosIndex].Settings.ProInputSettings.SimParam4,
				Groups[layoutIndex].OrderBooks[systemPosIndex].Settings.ProInputSettings.SimParam5,
				Groups[layoutIndex].OrderBooks[systemPosIndex].Settings.ProInputSettings.SimParam6,
				out records);

			if (records == null)
			{
				return null;
			}

			return CreateIndicatorResult(layoutIndex, systemPosIndex, records);
		}
	}
}
