/*
 * Builds an indicator result for one trade display in a layout group by running a strategy trade
 * simulation over study series. It finds the strategy's order book, turns its Header47 fields into
 * study positions, and fetches each series through GetStudyValues or SelectSeries, disabling every
 * order book from index 2 upward before each fetch. It then picks price columns from the trade's
 * arrays and passes everything, with the Header108 settings, to TradeSimulator.SimulateTrades2.
 * CreateIndicatorResult turns the resulting records into the returned value, and null comes back
 * early when bars are missing, the study type is not Strategy_Pro, or the simulation yields no
 * records.
 */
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
		/// <summary>
		/// Reads Groups[layoutIndex] throughout, so both indexes must be in range for Groups, its
		/// OrderBooks and its Trades; the method also changes shared state, because it leaves the
		/// IsEnabled flag false on order books from index 2 upward.
		/// </summary>
		private IndicatorResult BuildIndicatorResult(
			int layoutIndex, int displayIndex)
		{
			// Receives the count output of every GetStudyValues call; the value is overwritten
			// each time and never read.
			int studyCount;

			TNewStudies studyType =
				(TNewStudies)Groups[layoutIndex].ExchangeInfo.StudyType;

			// Checked before the study type, so a display without bars gives null whatever the
			// group's study type is.
			if (Groups[layoutIndex].Trades[displayIndex].Bars == null)
			{
				return null;
			}

			if (studyType != TNewStudies.Strategy_Pro)
			{
				return null;
			}

			// Stays 0 if no order book from index 2 onward has a matching StudyType, so the later
			// Header47, Variant243H and Header108 reads then come from order book 0.
			int systemPosIndex = 0;

			#region Get System Position Index
			// Starts at 2 and stops at the first match, so order books 0 and 1 are never searched
			// and later duplicates are ignored.
			for (int i = 2; i < Groups[layoutIndex].OrderBooks.Length; i++)
			{
				if (Groups[layoutIndex].OrderBooks[i].Info.StudyType == (int)studyType)
				{
					systemPosIndex = i;
					break;
				}
			}
			#endregion

			// Each of the eight Header47 fields below goes through the same mapping: a value up to
			// MessageTypeCode is used as it is, and a larger value is moved down by HeaderSize.
			// For example, a field that is 3 above MessageTypeCode becomes an index HeaderSize
			// positions lower, still 3 above MessageTypeCode - HeaderSize.
			int startPosSystem;
			if (Groups[layoutIndex].OrderBooks[systemPosIndex].Info.Header47.FirstIndex <= MessageTypeCode)
			{
				startPosSystem = Groups[layoutIndex].OrderBooks[
					systemPosIndex].Info.Header47.FirstIndex;
			}
			else
			{
				startPosSystem = Groups[layoutIndex].OrderBooks[
					systemPosIndex].Info.Header47.FirstIndex - HeaderSize;
			}

			int endPosSystem;
			if (Groups[layoutIndex].OrderBooks[systemPosIndex].Info.Header47.SecondIndex <= MessageTypeCode)
			{
				endPosSystem = Groups[layoutIndex].OrderBooks[
					systemPosIndex].Info.Header47.SecondIndex;
			}
			else
			{
				endPosSystem = Groups[layoutIndex].OrderBooks[
					systemPosIndex].Info.Header47.SecondIndex - HeaderSize;
			}

			int startPosPrimary;
			if (Groups[layoutIndex].OrderBooks[systemPosIndex].Info.Header47.ThirdIndex <= MessageTypeCode)
			{
				startPosPrimary = Groups[layoutIndex].OrderBooks[
					systemPosIndex].Info.Header47.ThirdIndex;
			}
			else
			{
				startPosPrimary = Groups[layoutIndex].OrderBooks[
					systemPosIndex].Info.Header47.ThirdIndex - HeaderSize;
			}

			int entryPos;
			if (Groups[layoutIndex].OrderBooks[systemPosIndex].Info.Header47.FourthIndex <= MessageTypeCode)
			{
				entryPos = Groups[layoutIndex].OrderBooks[
					systemPosIndex].Info.Header47.FourthIndex;
			}
			else
			{
				entryPos = Groups[layoutIndex].OrderBooks[
					systemPosIndex].Info.Header47.FourthIndex - HeaderSize;
			}

			int endPosPrimary;
			if (Groups[layoutIndex].OrderBooks[systemPosIndex].Info.Header47.FifthComboIndex <= MessageTypeCode)
			{
				endPosPrimary = Groups[layoutIndex].OrderBooks[
					systemPosIndex].Info.Header47.FifthComboIndex;
			}
			else
			{
				endPosPrimary = Groups[layoutIndex].OrderBooks[
					systemPosIndex].Info.Header47.FifthComboIndex - HeaderSize;
			}

			int startPosSecondary;
			if (Groups[layoutIndex].OrderBooks[systemPosIndex].Info.Header47.AlignSelector <= MessageTypeCode)
			{
				startPosSecondary = Groups[layoutIndex].OrderBooks[
					systemPosIndex].Info.Header47.AlignSelector;
			}
			else
			{
				startPosSecondary = Groups[layoutIndex].OrderBooks[
					systemPosIndex].Info.Header47.AlignSelector - HeaderSize;
			}

			int endPosSecondary;
			if (Groups[layoutIndex].OrderBooks[systemPosIndex].Info.Header47.BarSpacing <= MessageTypeCode)
			{
				endPosSecondary = Groups[layoutIndex].OrderBooks[
					systemPosIndex].Info.Header47.BarSpacing;
			}
			else
			{
				endPosSecondary = Groups[layoutIndex].OrderBooks[
					systemPosIndex].Info.Header47.BarSpacing - HeaderSize;
			}

			int exitPos;
			if (Groups[layoutIndex].OrderBooks[systemPosIndex].Info.Header47.ChoiceEight <= MessageTypeCode)
			{
				exitPos = Groups[layoutIndex].OrderBooks[
					systemPosIndex].Info.Header47.ChoiceEight;
			}
			else
			{
				exitPos = Groups[layoutIndex].OrderBooks[
					systemPosIndex].Info.Header47.ChoiceEight - HeaderSize;
			}

			// Every fetch below is preceded by this same reset, so each GetStudyValues or
			// SelectSeries call starts with all order books from index 2 upward disabled, whatever
			// the previous call enabled.
			for (int i = 2; i < Groups[layoutIndex].OrderBooks.Length; i++)
			{
				Groups[layoutIndex].OrderBooks[i].IsEnabled = false;
			}

			float[][] rangeData = new float[2][];

			// Range sources are handled differently from the other fields: a small value goes to
			// SelectSeries unchanged, and only a large value is shifted by HeaderSize and read
			// through GetStudyValues.
			if (Groups[layoutIndex].OrderBooks[systemPosIndex].Info.Header47.ChoiceNine <= MessageTypeCode)
			{
				rangeData[0] = SelectSeries(layoutIndex, systemPosIndex, displayIndex,
					Groups[layoutIndex].OrderBooks[systemPosIndex].Info.Header47.ChoiceNine);
			}
			else
			{
				int rangeStart = Groups[layoutIndex].OrderBooks[
					systemPosIndex].Info.Header47.ChoiceNine - HeaderSize;
				// Only the first series of the study is kept as the range start.
				rangeData[0] = GetStudyValues(
					layoutIndex, rangeStart, displayIndex, out studyCount)[0];
			}

			for (int i = 2; i < Groups[layoutIndex].OrderBooks.Length; i++)
			{
				Groups[layoutIndex].OrderBooks[i].IsEnabled = false;
			}

			if (Groups[layoutIndex].OrderBooks[systemPosIndex].Info.Header47.ChoiceTen <= MessageTypeCode)
			{
				rangeData[1] = SelectSeries(layoutIndex, systemPosIndex, displayIndex,
					Groups[layoutIndex].OrderBooks[systemPosIndex].Info.Header47.ChoiceTen);
			}
			else
			{
				int rangeEnd = Groups[layoutIndex].OrderBooks[
					systemPosIndex].Info.Header47.ChoiceTen - HeaderSize;
				// Same as the range start, but ChoiceTen gives the range end and goes into slot 1.
				rangeData[1] = GetStudyValues(
					layoutIndex, rangeEnd, displayIndex, out studyCount)[0];
			}

			for (int i = 2; i < Groups[layoutIndex].OrderBooks.Length; i++)
			{
				Groups[layoutIndex].OrderBooks[i].IsEnabled = false;
			}

			// Eight study results are fetched in order: system start, system end, primary start,
			// entry, primary end, secondary start, secondary end and exit. data4 and data8 feed
			// only the combined pair, and the rest go straight to the simulator.
			float[][] data1 = GetStudyValues(
				layoutIndex, startPosSystem, displayIndex, out studyCount);

			for (int i = 2; i < Groups[layoutIndex].OrderBooks.Length; i++)
			{
				Groups[layoutIndex].OrderBooks[i].IsEnabled = false;
			}

			float[][] data2 = GetStudyValues(
				layoutIndex, endPosSystem, displayIndex, out studyCount);

			for (int i = 2; i < Groups[layoutIndex].OrderBooks.Length; i++)
			{
				Groups[layoutIndex].OrderBooks[i].IsEnabled = false;
			}

			float[][] data3 = GetStudyValues(
				layoutIndex, startPosPrimary, displayIndex, out studyCount);

			for (int i = 2; i < Groups[layoutIndex].OrderBooks.Length; i++)
			{
				Groups[layoutIndex].OrderBooks[i].IsEnabled = false;
			}

			float[][] data4 = GetStudyValues(
				layoutIndex, entryPos, displayIndex, out studyCount);

			for (int i = 2; i < Groups[layoutIndex].OrderBooks.Length; i++)
			{
				Groups[layoutIndex].OrderBooks[i].IsEnabled = false;
			}

			float[][] data5 = GetStudyValues(
				layoutIndex, endPosPrimary, displayIndex, out studyCount);

			for (int i = 2; i < Groups[layoutIndex].OrderBooks.Length; i++)
			{
				Groups[layoutIndex].OrderBooks[i].IsEnabled = false;
			}

			float[][] data6 = GetStudyValues(
				layoutIndex, startPosSecondary, displayIndex, out studyCount);

			for (int i = 2; i < Groups[layoutIndex].OrderBooks.Length; i++)
			{
				Groups[layoutIndex].OrderBooks[i].IsEnabled = false;
			}

			float[][] data7 = GetStudyValues(
				layoutIndex, endPosSecondary, displayIndex, out studyCount);

			for (int i = 2; i < Groups[layoutIndex].OrderBooks.Length; i++)
			{
				Groups[layoutIndex].OrderBooks[i].IsEnabled = false;
			}

			float[][] data8 = GetStudyValues(
				layoutIndex, exitPos, displayIndex, out studyCount);

			float[][] combined = new float[2][];

			// When entry and exit point to the same study, that study is taken to hold both
			// signals: series 0 gives entry and series 1 gives exit. Otherwise each study gives
			// its own first series.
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

			// The three float columns of the trade are the only candidates for the display and
			// position arrays, and all three are also passed to the simulator as they are.
			float[] dataColEntry = Groups[layoutIndex].Trades[displayIndex].Longitude;
			float[] dataColStop = Groups[layoutIndex].Trades[displayIndex].Latitude;
			float[] dataColTake = Groups[layoutIndex].Trades[displayIndex].Heading;
			int[] priceHold = Groups[layoutIndex].Trades[displayIndex].Id;

			// Side chooses the display column: 0 gives Longitude, 1 gives Latitude, and any other
			// value, negative ones included, gives Heading.
			if (Groups[layoutIndex].OrderBooks[
				systemPosIndex].Info.Variant243H.Side == 0)
			{
				dataDisplay = dataColEntry;
			}
			else
			{
				if (Groups[layoutIndex].OrderBooks[
					systemPosIndex].Info.Variant243H.Side == 1)
				{
					dataDisplay = dataColStop;
				}
				else
				{
					dataDisplay = dataColTake;
				}
			}

			// Kind chooses the position column with the same mapping as Side, so both can point to
			// the same array.
			if (Groups[layoutIndex].OrderBooks[
				systemPosIndex].Info.Variant243H.Kind == 0)
			{
				dataPos = dataColEntry;
			}
			else
			{
				if (Groups[layoutIndex].OrderBooks[
					systemPosIndex].Info.Variant243H.Kind == 1)
				{
					dataPos = dataColStop;
				}
				else
				{
					dataPos = dataColTake;
				}
			}

			LongRecord[] records;

			// Takes the six Header108 fields in a fixed order matching the simulator's parameters;
			// FourthIndex is not passed, so reordering these arguments would silently change which
			// setting each parameter gets.
			TradeSimulator.SimulateTrades2(
				data1, data2, data3, data5, data6, data7, combined, rangeData,
				dataDisplay, dataPos, dataColTake, dataColEntry, dataColStop,
				priceHold, Groups[layoutIndex].OrderBooks[systemPosIndex].Info.Variant243H,
				Groups[layoutIndex].Segment,
				Groups[layoutIndex].OrderBooks[systemPosIndex].Info.Header108.FirstIndex,
				Groups[layoutIndex].OrderBooks[systemPosIndex].Info.Header108.SecondIndex,
				Groups[layoutIndex].OrderBooks[systemPosIndex].Info.Header108.ThirdIndex,
				Groups[layoutIndex].OrderBooks[systemPosIndex].Info.Header108.FifthComboIndex,
				Groups[layoutIndex].OrderBooks[systemPosIndex].Info.Header108.AlignSelector,
				Groups[layoutIndex].OrderBooks[systemPosIndex].Info.Header108.BarSpacing,
				out records);

			// A null records array is passed on as null instead of being given to
			// CreateIndicatorResult.
			if (records == null)
			{
				return null;
			}

			return CreateIndicatorResult(layoutIndex, systemPosIndex, records);
		}
	}
}
