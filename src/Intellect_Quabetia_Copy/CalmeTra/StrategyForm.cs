using System;
using System.Collections.Generic;
using System.IO;
using WeifenLuo.WinFormsUI.Docking;
using ColorPickerUi;

namespace CalmeTra
{
    public partial class StrategyForm : DockContent
    {
        private ContractRecord[] BuildStudySeries(int pIntellectUserAccount, int pPortfolioIndex)
        {
            TNewStudies i_NewStudies;
            ContractRecord[] pContracts = new ContractRecord[0];
            i_NewStudies = (TNewStudies)Groups[pIntellectUserAccount].StudySettings.StrategyType;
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
            if (Groups[pIntellectUserAccount].nameColumn[pPortfolioIndex].BarPosition == null) return pContracts;
            switch (i_NewStudies)
            {
                case TNewStudies.Strategy_Pro:
                    iIndex = 0;
                    for (int lp = 2; lp < Groups[pIntellectUserAccount].pPortfolios.Length; lp++)
                    {
                        if (Groups[pIntellectUserAccount].pPortfolios[lp].SymbolSettings.StrategyType == (int)i_NewStudies)
                        {
                            iIndex = lp;
                            break;
                        }
                    }
                    if (Groups[pIntellectUserAccount].pPortfolios[iIndex].SymbolSettings.Periods.StudyPeriod1 > MessageTypeCode)
                        i_Period1 = Groups[pIntellectUserAccount].pPortfolios[iIndex].SymbolSettings.Periods.StudyPeriod1 - HeaderSize;
                    else i_Period1 = Groups[pIntellectUserAccount].pPortfolios[iIndex].SymbolSettings.Periods.StudyPeriod1;
                    if (Groups[pIntellectUserAccount].pPortfolios[iIndex].SymbolSettings.Periods.StudyPeriod2 > MessageTypeCode)
                        i_Period2 = Groups[pIntellectUserAccount].pPortfolios[iIndex].SymbolSettings.Periods.StudyPeriod2 - HeaderSize;
                    else i_Period2 = Groups[pIntellectUserAccount].pPortfolios[iIndex].SymbolSettings.Periods.StudyPeriod2;
                    if (Groups[pIntellectUserAccount].pPortfolios[iIndex].SymbolSettings.Periods.StudyPeriod3 > MessageTypeCode)
                        i_Period3 = Groups[pIntellectUserAccount].pPortfolios[iIndex].SymbolSettings.Periods.StudyPeriod3 - HeaderSize;
                    else i_Period3 = Groups[pIntellectUserAccount].pPortfolios[iIndex].SymbolSettings.Periods.StudyPeriod3;
                    if (Groups[pIntellectUserAccount].pPortfolios[iIndex].SymbolSettings.Periods.StudyPeriod4 > MessageTypeCode)
                        i_Period4 = Groups[pIntellectUserAccount].pPortfolios[iIndex].SymbolSettings.Periods.StudyPeriod4 - HeaderSize;
                    else i_Period4 = Groups[pIntellectUserAccount].pPortfolios[iIndex].SymbolSettings.Periods.StudyPeriod4;
                    if (Groups[pIntellectUserAccount].pPortfolios[iIndex].SymbolSettings.Periods.StudyPeriod5 > MessageTypeCode)
                        i_Period5 = Groups[pIntellectUserAccount].pPortfolios[iIndex].SymbolSettings.Periods.StudyPeriod5 - HeaderSize;
                    else i_Period5 = Groups[pIntellectUserAccount].pPortfolios[iIndex].SymbolSettings.Periods.StudyPeriod5;
                    if (Groups[pIntellectUserAccount].pPortfolios[iIndex].SymbolSettings.Periods.StudyPeriod6 > MessageTypeCode)
                        i_Period6 = Groups[pIntellectUserAccount].pPortfolios[iIndex].SymbolSettings.Periods.StudyPeriod6 - HeaderSize;
                    else i_Period6 = Groups[pIntellectUserAccount].pPortfolios[iIndex].SymbolSettings.Periods.StudyPeriod6;
                    if (Groups[pIntellectUserAccount].pPortfolios[iIndex].SymbolSettings.Periods.StudyPeriod7 > MessageTypeCode)
                        i_Period7 = Groups[pIntellectUserAccount].pPortfolios[iIndex].SymbolSettings.Periods.StudyPeriod7 - HeaderSize;
                    else i_Period7 = Groups[pIntellectUserAccount].pPortfolios[iIndex].SymbolSettings.Periods.StudyPeriod7;
                    if (Groups[pIntellectUserAccount].pPortfolios[iIndex].SymbolSettings.Periods.StudyPeriod8 > MessageTypeCode)
                        i_Period8 = Groups[pIntellectUserAccount].pPortfolios[iIndex].SymbolSettings.Periods.StudyPeriod8 - HeaderSize;
                    else i_Period8 = Groups[pIntellectUserAccount].pPortfolios[iIndex].SymbolSettings.Periods.StudyPeriod8;
                    for (int lp = 2; lp < Groups[pIntellectUserAccount].pPortfolios.Length; lp++)
                    {
                        Groups[pIntellectUserAccount].pPortfolios[lp].NeedRecalc = false;
                    }
                    pTriggers = new float[2][];
                    if (Groups[pIntellectUserAccount].pPortfolios[iIndex].SymbolSettings.Periods.TriggerPeriod1 > MessageTypeCode)
                    {
                        i_TriggerPeriod1 = Groups[pIntellectUserAccount].pPortfolios[iIndex].SymbolSettings.Periods.TriggerPeriod1 - HeaderSize;
                        pTriggers[0] = GetStudyValues(pIntellectUserAccount, i_TriggerPeriod1, pPortfolioIndex, out pResizeArrow)[0];
                    }
                    else pTriggers[0] = SelectSeries(pIntellectUserAccount, iIndex, pPortfolioIndex, Groups[pIntellectUserAccount].pPortfolios[iIndex].SymbolSettings.Periods.TriggerPeriod1);
                    for (int lp = 2; lp < Groups[pIntellectUserAccount].pPortfolios.Length; lp++)
                    {
                        Groups[pIntellectUserAccount].pPortfolios[lp].NeedRecalc = false;
                    }
                    if (Groups[pIntellectUserAccount].pPortfolios[iIndex].SymbolSettings.Periods.TriggerPeriod2 > MessageTypeCode)
                    {
                        i_TriggerPeriod2 = Groups[pIntellectUserAccount].pPortfolios[iIndex].SymbolSettings.Periods.TriggerPeriod2 - HeaderSize;
                        pTriggers[1] = GetStudyValues(pIntellectUserAccount, i_TriggerPeriod2, pPortfolioIndex, out pResizeArrow)[0];
                    }
                    else pTriggers[1] = SelectSeries(pIntellectUserAccount, iIndex, pPortfolioIndex, Groups[pIntellectUserAccount].pPortfolios[iIndex].SymbolSettings.Periods.TriggerPeriod2);
                    for (int lp = 2; lp < Groups[pIntellectUserAccount].pPortfolios.Length; lp++)
                    {
                        Groups[pIntellectUserAccount].pPortfolios[lp].NeedRecalc = false;
                    }
                    pStudy1 = GetStudyValues(pIntellectUserAccount, i_Period1, pPortfolioIndex, out pResizeArrow);
                    for (int lp = 2; lp < Groups[pIntellectUserAccount].pPortfolios.Length; lp++)
                    {
                        Groups[pIntellectUserAccount].pPortfolios[lp].NeedRecalc = false;
                    }
                    pStudy2 = GetStudyValues(pIntellectUserAccount, i_Period2, pPortfolioIndex, out pResizeArrow);
                    for (int lp = 2; lp < Groups[pIntellectUserAccount].pPortfolios.Length; lp++)
                    {
                        Groups[pIntellectUserAccount].pPortfolios[lp].NeedRecalc = false;
                    }
                    pStudy3 = GetStudyValues(pIntellectUserAccount, i_Period3, pPortfolioIndex, out pResizeArrow);
                    for (int lp = 2; lp < Groups[pIntellectUserAccount].pPortfolios.Length; lp++)
                    {
                        Groups[pIntellectUserAccount].pPortfolios[lp].NeedRecalc = false;
                    }
                    pStudy4 = GetStudyValues(pIntellectUserAccount, i_Period4, pPortfolioIndex, out pResizeArrow);
                    for (int lp = 2; lp < Groups[pIntellectUserAccount].pPortfolios.Length; lp++)
                    {
                        Groups[pIntellectUserAccount].pPortfolios[lp].NeedRecalc = false;
                    }
                    pStudy5 = GetStudyValues(pIntellectUserAccount, i_Period5, pPortfolioIndex, out pResizeArrow);
                    for (int lp = 2; lp < Groups[pIntellectUserAccount].pPortfolios.Length; lp++)
                    {
                        Groups[pIntellectUserAccount].pPortfolios[lp].NeedRecalc = false;
                    }
                    pStudy6 = GetStudyValues(pIntellectUserAccount, i_Period6, pPortfolioIndex, out pResizeArrow);
                    for (int lp = 2; lp < Groups[pIntellectUserAccount].pPortfolios.Length; lp++)
                    {
                        Groups[pIntellectUserAccount].pPortfolios[lp].NeedRecalc = false;
                    }
                    pStudy7 = GetStudyValues(pIntellectUserAccount, i_Period7, pPortfolioIndex, out pResizeArrow);
                    for (int lp = 2; lp < Groups[pIntellectUserAccount].pPortfolios.Length; lp++)
                    {
                        Groups[pIntellectUserAccount].pPortfolios[lp].NeedRecalc = false;
                    }
                    pStudy8 = GetStudyValues(pIntellectUserAccount, i_Period8, pPortfolioIndex, out pResizeArrow);
                    i_Level1 = Groups[pIntellectUserAccount].pPortfolios[iIndex].SymbolSettings.Periods.Level1;
                    i_Level2 = Groups[pIntellectUserAccount].pPortfolios[iIndex].SymbolSettings.Periods.Level2;
                    i_Level3 = Groups[pIntellectUserAccount].pPortfolios[iIndex].SymbolSettings.Periods.Level3;
                    i_Level4 = Groups[pIntellectUserAccount].pPortfolios[iIndex].SymbolSettings.Periods.Level4;
                    i_Level5 = Groups[pIntellectUserAccount].pPortfolios[iIndex].SymbolSettings.Periods.Level5;
                    i_Level6 = Groups[pIntellectUserAccount].pPortfolios[iIndex].SymbolSettings.Periods.Level6;
                    pCombined = new float[2][];
                    pCombined[0] = pStudy4[0];
                    pCombined[1] = pStudy8[0];
                    if (i_Period4 == i_Period8)
                    {
                        pCombined[0] = pStudy4[0];
                        pCombined[1] = pStudy8[1];
                    }
                    pSeriesA = Groups[pIntellectUserAccount].nameColumn[pPortfolioIndex].PriceSeriesA;
                    pSeriesB = Groups[pIntellectUserAccount].nameColumn[pPortfolioIndex].PriceSeriesB;
                    pSeriesC = Groups[pIntellectUserAccount].nameColumn[pPortfolioIndex].PriceSeriesC;
                    pTimeSeries = Groups[pIntellectUserAccount].nameColumn[pPortfolioIndex].TimeSeries;
                    if (Groups[pIntellectUserAccount].pPortfolios[iIndex].SymbolSettings.TradeSettings.EntrySource == 0) pEntrySeries = pSeriesA;
                    else if (Groups[pIntellectUserAccount].pPortfolios[iIndex].SymbolSettings.TradeSettings.EntrySource == 1) pEntrySeries = pSeriesB;
                    else pEntrySeries = pSeriesC;
                    if (Groups[pIntellectUserAccount].pPortfolios[iIndex].SymbolSettings.TradeSettings.ExitSource == 0) pExitSeries = pSeriesA;
                    else if (Groups[pIntellectUserAccount].pPortfolios[iIndex].SymbolSettings.TradeSettings.ExitSource == 1) pExitSeries = pSeriesB;
                    else pExitSeries = pSeriesC;
                    pTradeSeries = TradeSimulator.SimulateTrades2(pStudy1, pStudy2, pStudy3, pStudy5, pStudy6, pStudy7, pCombined, pTriggers, pEntrySeries, pExitSeries, pSeriesC, pSeriesA, pSeriesB, pTimeSeries, Groups[pIntellectUserAccount].pPortfolios[iIndex].SymbolSettings.TradeSettings, Groups[pIntellectUserAccount].TradeMode, i_Level1, i_Level2, i_Level3, i_Level4, i_Level5, i_Level6, out pArrowsArray);
                    if (Groups[pIntellectUserAccount].nameColumn[pPortfolioIndex].ArrowList == null || (pArrowsArray != null && Groups[pIntellectUserAccount].nameColumn[pPortfolioIndex].ArrowList.Length == 0))
                    {
                        Array.Resize(ref Groups[pIntellectUserAccount].nameColumn[pPortfolioIndex].ArrowList, pArrowsArray.Length);
                        Groups[pIntellectUserAccount].nameColumn[pPortfolioIndex].ArrowList = pArrowsArray;
                        WriteSignalBatch(pIntellectUserAccount, pPortfolioIndex, pArrowsArray);
                        ProcessSignalRows();
                    }
                    else if (Groups[pIntellectUserAccount].nameColumn[pPortfolioIndex].ArrowList.Length > 0)
                    {
                        int cnLI = Groups[pIntellectUserAccount].nameColumn[pPortfolioIndex].ArrowList.Length - 1;
                        string tmplstsignal = new string(Groups[pIntellectUserAccount].nameColumn[pPortfolioIndex].ArrowList[cnLI].Label, 0, (int)Groups[pIntellectUserAccount].nameColumn[pPortfolioIndex].ArrowList[cnLI].Status);
                        string armlstsignal = new string(pArrowsArray[cnLI].Label, 0, (int)pArrowsArray[cnLI].Status);

                        if (pArrowsArray.Length > Groups[pIntellectUserAccount].nameColumn[pPortfolioIndex].ArrowList.Length)
                        {
                            if (pArrowsArray.Length >= 2)
                            {
                                if (pArrowsArray[pArrowsArray.Length - 1].Version == pArrowsArray[pArrowsArray.Length - 2].Revision || pArrowsArray[pArrowsArray.Length - 1].Width == pArrowsArray[pArrowsArray.Length - 2].Height)
                                {
                                    file = logFilePath;
                                    File.AppendAllText(file, EmbeddedStringTable.ReadString(30457) + DateTime.Now.ToString(EmbeddedStringTable.ReadString(30462)) + EmbeddedStringTable.ReadString(30969) + Groups[pIntellectUserAccount].nameColumn[pPortfolioIndex].Exchange.ToString() + EmbeddedStringTable.ReadString(31012) + Groups[pIntellectUserAccount].nameColumn[pPortfolioIndex].ProductCode.ToString() + EmbeddedStringTable.ReadString(31012) + Groups[pIntellectUserAccount].nameColumn[pPortfolioIndex].strategyName + EmbeddedStringTable.ReadString(31019) + GetSideText(pArrowsArray[cnLI].Kind) + EmbeddedStringTable.ReadString(31044) + GetStatusLabel(Groups[pIntellectUserAccount].ConnectionStatus));
                                    Groups[pIntellectUserAccount].nameColumn[pPortfolioIndex].ArrowList[cnLI].Status = pArrowsArray[pArrowsArray.Length - 2].Status;
                                    Groups[pIntellectUserAccount].nameColumn[pPortfolioIndex].ArrowList[cnLI].Label = pArrowsArray[pArrowsArray.Length - 2].Label;

                                    WriteSignalRecord(pIntellectUserAccount, pPortfolioIndex, 1, pArrowsArray[pArrowsArray.Length - 2]);
                                    ProcessSignalRows();
                                }
                            }
                            Array.Resize(ref Groups[pIntellectUserAccount].nameColumn[pPortfolioIndex].ArrowList, pArrowsArray.Length);
                            Groups[pIntellectUserAccount].nameColumn[pPortfolioIndex].ArrowList = pArrowsArray;
                            WriteSignalRecord(pIntellectUserAccount, pPortfolioIndex, 0, pArrowsArray[pArrowsArray.Length - 1]);


                            cnLI = Groups[pIntellectUserAccount].nameColumn[pPortfolioIndex].ArrowList.Length - 1;
                            ProcessSignalRows();
                        }
                        else
                        {
                            if (pArrowsArray[cnLI].Right != Groups[pIntellectUserAccount].nameColumn[pPortfolioIndex].ArrowList[cnLI].Right)
                            {
                                Groups[pIntellectUserAccount].nameColumn[pPortfolioIndex].ArrowList[cnLI].Right = pArrowsArray[cnLI].Right;
                                WriteSignalRecord(pIntellectUserAccount, pPortfolioIndex, 2, pArrowsArray[cnLI]);
                                ProcessSignalRows();
                            }
                            else if (tmplstsignal != armlstsignal)
                            {
                                Groups[pIntellectUserAccount].nameColumn[pPortfolioIndex].ArrowList[cnLI].Status = pArrowsArray[cnLI].Status;
                                Groups[pIntellectUserAccount].nameColumn[pPortfolioIndex].ArrowList[cnLI].Label = pArrowsArray[cnLI].Label;
                                Groups[pIntellectUserAccount].nameColumn[pPortfolioIndex].ArrowList[cnLI].Height = pArrowsArray[cnLI].Height;
                                WriteSignalRecord(pIntellectUserAccount, pPortfolioIndex, 1, pArrowsArray[cnLI]);
                                ProcessSignalRows();
                            }
                        }
                        if (pArrowsArray[cnLI].Kind == 0)
                        {
                            if (pArrowsArray[cnLI].Left > Groups[pIntellectUserAccount].nameColumn[pPortfolioIndex].ArrowList[cnLI].Left)
                            {
                                Groups[pIntellectUserAccount].nameColumn[pPortfolioIndex].ArrowList[cnLI].Left = pArrowsArray[cnLI].Left;
                                WriteSignalRecord(pIntellectUserAccount, pPortfolioIndex, 3, pArrowsArray[cnLI]);
                                ProcessSignalRows();
                            }
                        }
                        if (pArrowsArray[cnLI].Kind == 1)
                        {
                            if (pArrowsArray[cnLI].Top < Groups[pIntellectUserAccount].nameColumn[pPortfolioIndex].ArrowList[cnLI].Top)
                            {
                                Groups[pIntellectUserAccount].nameColumn[pPortfolioIndex].ArrowList[cnLI].Top = pArrowsArray[cnLI].Top;
                                WriteSignalRecord(pIntellectUserAccount, pPortfolioIndex, 4, pArrowsArray[cnLI]);
                                ProcessSignalRows();
                            }
                        }
                    }
                    if (HistoryArchiveCheck.Checked && pTradeSeries != null)
                    {
                        pContracts = BuildContractRecords(pIntellectUserAccount, iIndex, pArrowsArray);
                    }
                    if (AutoRefreshCheck.Checked && pTradeSeries != null)
                    {
                        systeminfo = new List<string>();
                        systeminfo.Add(EmbeddedStringTable.ReadString(31079));
                        for (int lp = 0; lp < pArrowsArray.Length; lp++)
                        {
                            object[] lgm = { pArrowsArray[lp].Sequence, EmbeddedStringTable.ReadString(330), pArrowsArray[lp].Kind, EmbeddedStringTable.ReadString(330), BaseTime.AddSeconds((double)pArrowsArray[lp].Width), EmbeddedStringTable.ReadString(330), pArrowsArray[lp].Scale, EmbeddedStringTable.ReadString(330), BaseTime.AddSeconds((double)pArrowsArray[lp].Height), EmbeddedStringTable.ReadString(330), pArrowsArray[lp].Rate, EmbeddedStringTable.ReadString(330), new string(pArrowsArray[lp].Label, 0, pArrowsArray[lp].Label.Length) };
                            arrowstring = string.Concat(lgm);
                            systeminfo.Add(arrowstring);
                        }
                        object[] lg = { BroadCastConverterObj.StrategyDirectory, EmbeddedStringTable.ReadString(18352), Groups[pIntellectUserAccount].nameColumn[pPortfolioIndex].Exchange, EmbeddedStringTable.ReadString(239), Groups[pIntellectUserAccount].nameColumn[pPortfolioIndex].strategyName, EmbeddedStringTable.ReadString(31186), Convert.ToString(i_NewStudies), EmbeddedStringTable.ReadString(31189) };
                        File.WriteAllLines(string.Concat(lg), systeminfo);
                    }
                    break;
            }
            return pContracts;
        }
    }
}
