/*
 * Runs the Strategy_Pro study setup for one trade entry of one group through the trade simulator,
 * then keeps that entry's stored signal list in step with the signals it produces. Strategy
 * parameters come from the matching order book's headers. Each is turned into a study series by
 * GetStudyValues or SelectSeries, and the results go to TradeSimulator.SimulateTrades2. The
 * returned arrows are compared with Trades[...].Signals, and each change is reported through
 * WriteSignalBatch or WriteSignalRecord, followed by ProcessSignalRows. Contract records and a
 * listing file are built only when their check boxes are ticked.
 */
using System;
using System.Collections.Generic;
using System.IO;
using WeifenLuo.WinFormsUI.Docking;
using ColorPickerUi;

namespace CalmeTra
{
    public partial class StrategyForm : DockContent
    {
        /// <summary>
        /// Returns the contract records built from the simulated signals. It returns an empty array
        /// when the entry has no bars, when the group's study type is anything other than
        /// Strategy_Pro, or when HistoryArchiveCheck is off.
        /// </summary>
        private ContractRecord[] BuildStudySeries(int pIntellectUserAccount, int pPortfolioIndex)
        {
            TNewStudies i_NewStudies;
            // Starts as an empty array rather than null, so every early return gives callers
            // something safe to take Length of.
            ContractRecord[] pContracts = new ContractRecord[0];
            // The group's study type selects the switch case below. Only Strategy_Pro has a case,
            // so any other value falls straight through to the final return.
            i_NewStudies = (TNewStudies)Groups[pIntellectUserAccount].ExchangeInfo.StudyType;
            int pResizeArrow = -1;
            int iIndex;
            int i_Period1, i_Period2, i_Period3, i_Period4, i_Period5, i_Period6, i_Period7, i_Period8, i_TriggerPeriod1, i_TriggerPeriod2;
            int i_Level1, i_Level2, i_Level3, i_Level4, i_Level5, i_Level6;
            float[][] pTriggers, pStudy1, pStudy2, pStudy3, pStudy4, pStudy5, pStudy6, pStudy7, pStudy8, pCombined;
            float[] pEntrySeries; float[] pExitSeries; float[] pSeriesA; float[] pSeriesB; float[] pSeriesC;
            int[] pTimeSeries;
            LongRecord[] pArrowsArray;
            float[][] pTradeSeries;
            string file; string arrowstring;
            List<string> systeminfo;
            // Without bars there is nothing to simulate, so the entry's signals are left
            // untouched.
            if (Groups[pIntellectUserAccount].Trades[pPortfolioIndex].Bars == null) return pContracts;
            switch (i_NewStudies)
            {
                case TNewStudies.Strategy_Pro:
                    iIndex = 0;
                    // Finds the first order book from index 2 upward whose study type matches. If
                    // none matches, iIndex stays 0 and book 0's settings are used for everything
                    // that follows.
                    for (int lp = 2; lp < Groups[pIntellectUserAccount].OrderBooks.Length; lp++)
                    {
                        if (Groups[pIntellectUserAccount].OrderBooks[lp].Info.StudyType == (int)i_NewStudies)
                        {
                            iIndex = lp;
                            break;
                        }
                    }
                    // Each of the eight Header47 fields is read the same way. A value above
                    // MessageTypeCode is reduced by HeaderSize, while any other value is used as
                    // is. For example, a stored MessageTypeCode + 3 becomes MessageTypeCode + 3 -
                    // HeaderSize.
                    if (Groups[pIntellectUserAccount].OrderBooks[iIndex].Info.Header47.FirstIndex > MessageTypeCode)
                        i_Period1 = Groups[pIntellectUserAccount].OrderBooks[iIndex].Info.Header47.FirstIndex - HeaderSize;
                    else i_Period1 = Groups[pIntellectUserAccount].OrderBooks[iIndex].Info.Header47.FirstIndex;
                    if (Groups[pIntellectUserAccount].OrderBooks[iIndex].Info.Header47.SecondIndex > MessageTypeCode)
                        i_Period2 = Groups[pIntellectUserAccount].OrderBooks[iIndex].Info.Header47.SecondIndex - HeaderSize;
                    else i_Period2 = Groups[pIntellectUserAccount].OrderBooks[iIndex].Info.Header47.SecondIndex;
                    if (Groups[pIntellectUserAccount].OrderBooks[iIndex].Info.Header47.ThirdIndex > MessageTypeCode)
                        i_Period3 = Groups[pIntellectUserAccount].OrderBooks[iIndex].Info.Header47.ThirdIndex - HeaderSize;
                    else i_Period3 = Groups[pIntellectUserAccount].OrderBooks[iIndex].Info.Header47.ThirdIndex;
                    if (Groups[pIntellectUserAccount].OrderBooks[iIndex].Info.Header47.FourthIndex > MessageTypeCode)
                        i_Period4 = Groups[pIntellectUserAccount].OrderBooks[iIndex].Info.Header47.FourthIndex - HeaderSize;
                    else i_Period4 = Groups[pIntellectUserAccount].OrderBooks[iIndex].Info.Header47.FourthIndex;
                    if (Groups[pIntellectUserAccount].OrderBooks[iIndex].Info.Header47.FifthComboIndex > MessageTypeCode)
                        i_Period5 = Groups[pIntellectUserAccount].OrderBooks[iIndex].Info.Header47.FifthComboIndex - HeaderSize;
                    else i_Period5 = Groups[pIntellectUserAccount].OrderBooks[iIndex].Info.Header47.FifthComboIndex;
                    if (Groups[pIntellectUserAccount].OrderBooks[iIndex].Info.Header47.AlignSelector > MessageTypeCode)
                        i_Period6 = Groups[pIntellectUserAccount].OrderBooks[iIndex].Info.Header47.AlignSelector - HeaderSize;
                    else i_Period6 = Groups[pIntellectUserAccount].OrderBooks[iIndex].Info.Header47.AlignSelector;
                    if (Groups[pIntellectUserAccount].OrderBooks[iIndex].Info.Header47.BarSpacing > MessageTypeCode)
                        i_Period7 = Groups[pIntellectUserAccount].OrderBooks[iIndex].Info.Header47.BarSpacing - HeaderSize;
                    else i_Period7 = Groups[pIntellectUserAccount].OrderBooks[iIndex].Info.Header47.BarSpacing;
                    if (Groups[pIntellectUserAccount].OrderBooks[iIndex].Info.Header47.ChoiceEight > MessageTypeCode)
                        i_Period8 = Groups[pIntellectUserAccount].OrderBooks[iIndex].Info.Header47.ChoiceEight - HeaderSize;
                    else i_Period8 = Groups[pIntellectUserAccount].OrderBooks[iIndex].Info.Header47.ChoiceEight;
                    // IsEnabled is reset to false on every order book from index 2 before each
                    // study lookup. This keeps flags left over from one lookup from carrying into
                    // the next, so this loop has to stay directly in front of each GetStudyValues
                    // or SelectSeries call.
                    for (int lp = 2; lp < Groups[pIntellectUserAccount].OrderBooks.Length; lp++)
                    {
                        Groups[pIntellectUserAccount].OrderBooks[lp].IsEnabled = false;
                    }
                    pTriggers = new float[2][];
                    // A trigger value above MessageTypeCode is treated as a study number and only
                    // the first row of that study is kept. Any other value goes unchanged to
                    // SelectSeries, together with the matching book index.
                    if (Groups[pIntellectUserAccount].OrderBooks[iIndex].Info.Header47.ChoiceNine > MessageTypeCode)
                    {
                        i_TriggerPeriod1 = Groups[pIntellectUserAccount].OrderBooks[iIndex].Info.Header47.ChoiceNine - HeaderSize;
                        pTriggers[0] = GetStudyValues(pIntellectUserAccount, i_TriggerPeriod1, pPortfolioIndex, out pResizeArrow)[0];
                    }
                    else pTriggers[0] = SelectSeries(pIntellectUserAccount, iIndex, pPortfolioIndex, Groups[pIntellectUserAccount].OrderBooks[iIndex].Info.Header47.ChoiceNine);
                    for (int lp = 2; lp < Groups[pIntellectUserAccount].OrderBooks.Length; lp++)
                    {
                        Groups[pIntellectUserAccount].OrderBooks[lp].IsEnabled = false;
                    }
                    if (Groups[pIntellectUserAccount].OrderBooks[iIndex].Info.Header47.ChoiceTen > MessageTypeCode)
                    {
                        i_TriggerPeriod2 = Groups[pIntellectUserAccount].OrderBooks[iIndex].Info.Header47.ChoiceTen - HeaderSize;
                        pTriggers[1] = GetStudyValues(pIntellectUserAccount, i_TriggerPeriod2, pPortfolioIndex, out pResizeArrow)[0];
                    }
                    else pTriggers[1] = SelectSeries(pIntellectUserAccount, iIndex, pPortfolioIndex, Groups[pIntellectUserAccount].OrderBooks[iIndex].Info.Header47.ChoiceTen);
                    for (int lp = 2; lp < Groups[pIntellectUserAccount].OrderBooks.Length; lp++)
                    {
                        Groups[pIntellectUserAccount].OrderBooks[lp].IsEnabled = false;
                    }
                    // Each of the eight offset values picks a study, and the full set of rows it
                    // returns is kept. pResizeArrow is overwritten by every call.
                    pStudy1 = GetStudyValues(pIntellectUserAccount, i_Period1, pPortfolioIndex, out pResizeArrow);
                    for (int lp = 2; lp < Groups[pIntellectUserAccount].OrderBooks.Length; lp++)
                    {
                        Groups[pIntellectUserAccount].OrderBooks[lp].IsEnabled = false;
                    }
                    pStudy2 = GetStudyValues(pIntellectUserAccount, i_Period2, pPortfolioIndex, out pResizeArrow);
                    for (int lp = 2; lp < Groups[pIntellectUserAccount].OrderBooks.Length; lp++)
                    {
                        Groups[pIntellectUserAccount].OrderBooks[lp].IsEnabled = false;
                    }
                    pStudy3 = GetStudyValues(pIntellectUserAccount, i_Period3, pPortfolioIndex, out pResizeArrow);
                    for (int lp = 2; lp < Groups[pIntellectUserAccount].OrderBooks.Length; lp++)
                    {
                        Groups[pIntellectUserAccount].OrderBooks[lp].IsEnabled = false;
                    }
                    pStudy4 = GetStudyValues(pIntellectUserAccount, i_Period4, pPortfolioIndex, out pResizeArrow);
                    for (int lp = 2; lp < Groups[pIntellectUserAccount].OrderBooks.Length; lp++)
                    {
                        Groups[pIntellectUserAccount].OrderBooks[lp].IsEnabled = false;
                    }
                    pStudy5 = GetStudyValues(pIntellectUserAccount, i_Period5, pPortfolioIndex, out pResizeArrow);
                    for (int lp = 2; lp < Groups[pIntellectUserAccount].OrderBooks.Length; lp++)
                    {
                        Groups[pIntellectUserAccount].OrderBooks[lp].IsEnabled = false;
                    }
                    pStudy6 = GetStudyValues(pIntellectUserAccount, i_Period6, pPortfolioIndex, out pResizeArrow);
                    for (int lp = 2; lp < Groups[pIntellectUserAccount].OrderBooks.Length; lp++)
                    {
                        Groups[pIntellectUserAccount].OrderBooks[lp].IsEnabled = false;
                    }
                    pStudy7 = GetStudyValues(pIntellectUserAccount, i_Period7, pPortfolioIndex, out pResizeArrow);
                    for (int lp = 2; lp < Groups[pIntellectUserAccount].OrderBooks.Length; lp++)
                    {
                        Groups[pIntellectUserAccount].OrderBooks[lp].IsEnabled = false;
                    }
                    pStudy8 = GetStudyValues(pIntellectUserAccount, i_Period8, pPortfolioIndex, out pResizeArrow);
                    // The six level settings come from Header108's FirstIndex, SecondIndex,
                    // ThirdIndex, FifthComboIndex, AlignSelector and BarSpacing, in that order.
                    i_Level1 = Groups[pIntellectUserAccount].OrderBooks[iIndex].Info.Header108.FirstIndex;
                    i_Level2 = Groups[pIntellectUserAccount].OrderBooks[iIndex].Info.Header108.SecondIndex;
                    i_Level3 = Groups[pIntellectUserAccount].OrderBooks[iIndex].Info.Header108.ThirdIndex;
                    i_Level4 = Groups[pIntellectUserAccount].OrderBooks[iIndex].Info.Header108.FifthComboIndex;
                    i_Level5 = Groups[pIntellectUserAccount].OrderBooks[iIndex].Info.Header108.AlignSelector;
                    i_Level6 = Groups[pIntellectUserAccount].OrderBooks[iIndex].Info.Header108.BarSpacing;
                    // Studies 4 and 8 reach the simulator only through this pair. Normally it
                    // holds the first row of each.
                    pCombined = new float[2][];
                    pCombined[0] = pStudy4[0];
                    pCombined[1] = pStudy8[0];
                    // When both settings name the same study, say both are 5, taking row 0 twice
                    // would give identical rows. Row 1 of study 8 is used as the second row
                    // instead.
                    if (i_Period4 == i_Period8)
                    {
                        pCombined[0] = pStudy4[0];
                        pCombined[1] = pStudy8[1];
                    }
                    pSeriesA = Groups[pIntellectUserAccount].Trades[pPortfolioIndex].Longitude;
                    pSeriesB = Groups[pIntellectUserAccount].Trades[pPortfolioIndex].Latitude;
                    pSeriesC = Groups[pIntellectUserAccount].Trades[pPortfolioIndex].Heading;
                    pTimeSeries = Groups[pIntellectUserAccount].Trades[pPortfolioIndex].Id;
                    // Side picks the entry series and Kind picks the exit series: 0 gives
                    // Longitude, 1 gives Latitude, and any other value, such as 2 or 7, gives
                    // Heading.
                    if (Groups[pIntellectUserAccount].OrderBooks[iIndex].Info.Variant243H.Side == 0) pEntrySeries = pSeriesA;
                    else if (Groups[pIntellectUserAccount].OrderBooks[iIndex].Info.Variant243H.Side == 1) pEntrySeries = pSeriesB;
                    else pEntrySeries = pSeriesC;
                    if (Groups[pIntellectUserAccount].OrderBooks[iIndex].Info.Variant243H.Kind == 0) pExitSeries = pSeriesA;
                    else if (Groups[pIntellectUserAccount].OrderBooks[iIndex].Info.Variant243H.Kind == 1) pExitSeries = pSeriesB;
                    else pExitSeries = pSeriesC;
                    // The simulator receives studies 1, 2, 3, 5, 6 and 7 directly, with 4 and 8
                    // coming through pCombined. The three price-like series are also passed in the
                    // order Heading, Longitude, Latitude, after the chosen entry and exit series.
                    // The arrows come back through the out parameter.
                    pTradeSeries = TradeSimulator.SimulateTrades2(pStudy1, pStudy2, pStudy3, pStudy5, pStudy6, pStudy7, pCombined, pTriggers, pEntrySeries, pExitSeries, pSeriesC, pSeriesA, pSeriesB, pTimeSeries, Groups[pIntellectUserAccount].OrderBooks[iIndex].Info.Variant243H, Groups[pIntellectUserAccount].Segment, i_Level1, i_Level2, i_Level3, i_Level4, i_Level5, i_Level6, out pArrowsArray);
                    // On the first run, or when the stored list is empty, the new arrows replace
                    // the stored list as a whole and are written in one batch.
                    if (Groups[pIntellectUserAccount].Trades[pPortfolioIndex].Signals == null || (pArrowsArray != null && Groups[pIntellectUserAccount].Trades[pPortfolioIndex].Signals.Length == 0))
                    {
                        Array.Resize(ref Groups[pIntellectUserAccount].Trades[pPortfolioIndex].Signals, pArrowsArray.Length);
                        Groups[pIntellectUserAccount].Trades[pPortfolioIndex].Signals = pArrowsArray;
                        WriteSignalBatch(pIntellectUserAccount, pPortfolioIndex, pArrowsArray);
                        ProcessSignalRows();
                    }
                    else if (Groups[pIntellectUserAccount].Trades[pPortfolioIndex].Signals.Length > 0 && pArrowsArray.Length >= Groups[pIntellectUserAccount].Trades[pPortfolioIndex].Signals.Length)
                    {
                        // This branch runs only when the stored list is non-empty and the new list
                        // is at least as long. If the new list is shorter, nothing is written.
                        // cnLI is the index of the last stored signal.
                        int cnLI = Groups[pIntellectUserAccount].Trades[pPortfolioIndex].Signals.Length - 1;
                        // Only the first Status characters of each Label are compared, so
                        // characters beyond that count never count as a change.
                        string tmplstsignal = new string(Groups[pIntellectUserAccount].Trades[pPortfolioIndex].Signals[cnLI].Label, 0, (int)Groups[pIntellectUserAccount].Trades[pPortfolioIndex].Signals[cnLI].Status);
                        string armlstsignal = new string(pArrowsArray[cnLI].Label, 0, (int)pArrowsArray[cnLI].Status);

                        // A longer list means at least one new signal has appeared since the last
                        // run.
                        if (pArrowsArray.Length > Groups[pIntellectUserAccount].Trades[pPortfolioIndex].Signals.Length)
                        {
                            if (pArrowsArray.Length >= 2)
                            {
                                // If the newest arrow's Version matches the previous arrow's
                                // Revision, or its Width matches the previous arrow's Height, the
                                // newest arrow is linked to the one before it.
                                if (pArrowsArray[pArrowsArray.Length - 1].Version == pArrowsArray[pArrowsArray.Length - 2].Revision || pArrowsArray[pArrowsArray.Length - 1].Width == pArrowsArray[pArrowsArray.Length - 2].Height)
                                {
                                    file = logFilePath;
                                    // Appends one line to the log file with the current time,
                                    // exchange, product code, strategy name, the side text of the
                                    // last stored arrow's Kind and the group's status label.
                                    File.AppendAllText(file, EmbeddedStringTable.ReadString(30457) + DateTime.Now.ToString(EmbeddedStringTable.ReadString(30462)) + EmbeddedStringTable.ReadString(30969) + Groups[pIntellectUserAccount].Trades[pPortfolioIndex].Exchange.ToString() + EmbeddedStringTable.ReadString(31012) + Groups[pIntellectUserAccount].Trades[pPortfolioIndex].ProductCode.ToString() + EmbeddedStringTable.ReadString(31012) + Groups[pIntellectUserAccount].Trades[pPortfolioIndex].strategyName + EmbeddedStringTable.ReadString(31019) + GetSideText(pArrowsArray[cnLI].Kind) + EmbeddedStringTable.ReadString(31044) + GetStatusLabel(Groups[pIntellectUserAccount].Series));
                                    // The previous arrow's Status and Label are copied into the
                                    // last stored entry before the stored list is replaced. It is
                                    // then written with record code 1.
                                    Groups[pIntellectUserAccount].Trades[pPortfolioIndex].Signals[cnLI].Status = pArrowsArray[pArrowsArray.Length - 2].Status;
                                    Groups[pIntellectUserAccount].Trades[pPortfolioIndex].Signals[cnLI].Label = pArrowsArray[pArrowsArray.Length - 2].Label;

                                    WriteSignalRecord(pIntellectUserAccount, pPortfolioIndex, 1, pArrowsArray[pArrowsArray.Length - 2]);
                                    ProcessSignalRows();
                                }
                            }
                            // The stored list now refers to the same array the simulator returned,
                            // and the newest arrow is written with record code 0.
                            Array.Resize(ref Groups[pIntellectUserAccount].Trades[pPortfolioIndex].Signals, pArrowsArray.Length);
                            Groups[pIntellectUserAccount].Trades[pPortfolioIndex].Signals = pArrowsArray;
                            WriteSignalRecord(pIntellectUserAccount, pPortfolioIndex, 0, pArrowsArray[pArrowsArray.Length - 1]);


                            // cnLI is moved to the new last index, so the Left and Top checks
                            // below look at the newest signal.
                            cnLI = Groups[pIntellectUserAccount].Trades[pPortfolioIndex].Signals.Length - 1;
                            ProcessSignalRows();
                        }
                        else
                        {
                            // When the lists are the same length, a change in Right takes
                            // priority. Only if Right is unchanged is a change in label text
                            // written. The label update copies Status, Label and Height together
                            // with record code 1.
                            if (pArrowsArray[cnLI].Right != Groups[pIntellectUserAccount].Trades[pPortfolioIndex].Signals[cnLI].Right)
                            {
                                Groups[pIntellectUserAccount].Trades[pPortfolioIndex].Signals[cnLI].Right = pArrowsArray[cnLI].Right;
                                WriteSignalRecord(pIntellectUserAccount, pPortfolioIndex, 2, pArrowsArray[cnLI]);
                                ProcessSignalRows();
                            }
                            else if (tmplstsignal != armlstsignal)
                            {
                                Groups[pIntellectUserAccount].Trades[pPortfolioIndex].Signals[cnLI].Status = pArrowsArray[cnLI].Status;
                                Groups[pIntellectUserAccount].Trades[pPortfolioIndex].Signals[cnLI].Label = pArrowsArray[cnLI].Label;
                                Groups[pIntellectUserAccount].Trades[pPortfolioIndex].Signals[cnLI].Height = pArrowsArray[cnLI].Height;
                                WriteSignalRecord(pIntellectUserAccount, pPortfolioIndex, 1, pArrowsArray[cnLI]);
                                ProcessSignalRows();
                            }
                        }
                        // Kind 0 accepts a new Left only when it is larger, and Kind 1 accepts a
                        // new Top only when it is smaller. Each update is written with its own
                        // record code, 3 or 4. After the growth branch, Signals and pArrowsArray
                        // are the same array, so these checks find no difference there.
                        if (pArrowsArray[cnLI].Kind == 0)
                        {
                            if (pArrowsArray[cnLI].Left > Groups[pIntellectUserAccount].Trades[pPortfolioIndex].Signals[cnLI].Left)
                            {
                                Groups[pIntellectUserAccount].Trades[pPortfolioIndex].Signals[cnLI].Left = pArrowsArray[cnLI].Left;
                                WriteSignalRecord(pIntellectUserAccount, pPortfolioIndex, 3, pArrowsArray[cnLI]);
                                ProcessSignalRows();
                            }
                        }
                        if (pArrowsArray[cnLI].Kind == 1)
                        {
                            if (pArrowsArray[cnLI].Top < Groups[pIntellectUserAccount].Trades[pPortfolioIndex].Signals[cnLI].Top)
                            {
                                Groups[pIntellectUserAccount].Trades[pPortfolioIndex].Signals[cnLI].Top = pArrowsArray[cnLI].Top;
                                WriteSignalRecord(pIntellectUserAccount, pPortfolioIndex, 4, pArrowsArray[cnLI]);
                                ProcessSignalRows();
                            }
                        }
                    }
                    // Contract records are built only when the simulator produced a series and the
                    // archive box is ticked. They become the method's return value.
                    if (HistoryArchiveCheck.Checked && pTradeSeries != null)
                    {
                        pContracts = BuildContractRecords(pIntellectUserAccount, iIndex, pArrowsArray);
                    }
                    // With auto refresh on, every arrow is listed in a text file. The first line
                    // is a header string, followed by one line per arrow.
                    if (AutoRefreshCheck.Checked && pTradeSeries != null)
                    {
                        systeminfo = new List<string>();
                        systeminfo.Add(EmbeddedStringTable.ReadString(31079));
                        for (int lp = 0; lp < pArrowsArray.Length; lp++)
                        {
                            // Fields are joined with the same separator string. Width and Height
                            // are seconds added to BaseTime, so a Width of 3600 prints as one hour
                            // after BaseTime. Unlike the comparison above, the whole Label array
                            // is printed here.
                            object[] lgm = { pArrowsArray[lp].Sequence, EmbeddedStringTable.ReadString(330), pArrowsArray[lp].Kind, EmbeddedStringTable.ReadString(330), BaseTime.AddSeconds((double)pArrowsArray[lp].Width), EmbeddedStringTable.ReadString(330), pArrowsArray[lp].Scale, EmbeddedStringTable.ReadString(330), BaseTime.AddSeconds((double)pArrowsArray[lp].Height), EmbeddedStringTable.ReadString(330), pArrowsArray[lp].Rate, EmbeddedStringTable.ReadString(330), new string(pArrowsArray[lp].Label, 0, pArrowsArray[lp].Label.Length) };
                            arrowstring = string.Concat(lgm);
                            systeminfo.Add(arrowstring);
                        }
                        // The file path is built from the strategy directory, the exchange, the
                        // strategy name and the name of the study type.
                        object[] lg = { BroadCastConverterObj.StrategyDirectory, EmbeddedStringTable.ReadString(18352), Groups[pIntellectUserAccount].Trades[pPortfolioIndex].Exchange, EmbeddedStringTable.ReadString(239), Groups[pIntellectUserAccount].Trades[pPortfolioIndex].strategyName, EmbeddedStringTable.ReadString(31186), Convert.ToString(i_NewStudies), EmbeddedStringTable.ReadString(31189) };
                        // WriteAllLines replaces any earlier file at that path, so the file always
                        // holds only the latest full list.
                        File.WriteAllLines(string.Concat(lg), systeminfo);
                    }
                    break;
            }
            // Reached by every path that does not return early, including study types with no
            // case. In those cases pContracts is still the empty array.
            return pContracts;
        }
    }
}
