using System;
using System.Windows.Forms;
using ColorPickerUi;

using WeifenLuo.WinFormsUI.Docking;
using ICSharpCode.SharpZipLib.Checksums;
using nsoftware.IPWorks;

namespace CalmeTra
{
    public partial class FrmChartNew : Form
    {
        #region Intraday
        public void IntraDay()
        {
            int BarID;
            int LastID = -1, BarAggVol = 0;

            LastCumQty = 0;

            LastID = FNextRHSBarTick;
            int qty;

            if (IDayBarSize <= 0)
                return;
            //----------------------------+
            // check if all data is loaded|
            //----------------------------|
            if (Exchanges[FExchPos].ScripRecords[FScripPos].TickCount > -1 && Exchanges[FExchPos].ScripRecords[FScripPos].TickCount == Exchanges[FExchPos].ScripRecords[FScripPos].LastTickIndex + 1)
            {
                for (int x = 0; x < Exchanges[FExchPos].ScripRecords[FScripPos].TickCount; x++)
                {
                    if (Exchanges[FExchPos].SourceKind == EmbeddedStringTable.ReadString(9806))
                    {
                        if ((Exchanges[FExchPos].ScripRecords[FScripPos].TickData[x].DtTm % 86400) < SessionStartSeconds)
                            continue;
                    }

                    BarID = Exchanges[FExchPos].ScripRecords[FScripPos].TickData[x].DtTm / IDayBarSize;
                    if (BarID != BarAggVol)
                    {
                        BarAggVol = BarID;
                        LastID++;
                        Array.Resize(ref Bars, Bars.Length + 1);
                        Bars[LastID].Id = Exchanges[FExchPos].ScripRecords[FScripPos].TickData[x].DtTm;
                        Bars[LastID].Altitude = Exchanges[FExchPos].ScripRecords[FScripPos].TickData[x].Rate;
                        Bars[LastID].Longitude = Exchanges[FExchPos].ScripRecords[FScripPos].TickData[x].Rate;
                        Bars[LastID].Latitude = Exchanges[FExchPos].ScripRecords[FScripPos].TickData[x].Rate;
                        Bars[LastID].Heading = Exchanges[FExchPos].ScripRecords[FScripPos].TickData[x].Rate;
                        Bars[LastID].Ticks = Exchanges[FExchPos].ScripRecords[FScripPos].TickData[x].Qty;
                        qty = (int)Exchanges[FExchPos].ScripRecords[FScripPos].TickData[x].Qty;
                    }
                    else
                    {
                        Bars[LastID].Id = Exchanges[FExchPos].ScripRecords[FScripPos].TickData[x].DtTm;
                        if (Bars[LastID].Latitude > Exchanges[FExchPos].ScripRecords[FScripPos].TickData[x].Rate) Bars[LastID].Latitude = Exchanges[FExchPos].ScripRecords[FScripPos].TickData[x].Rate;
                        if (Bars[LastID].Longitude < Exchanges[FExchPos].ScripRecords[FScripPos].TickData[x].Rate) Bars[LastID].Longitude = Exchanges[FExchPos].ScripRecords[FScripPos].TickData[x].Rate;
                        Bars[LastID].Heading = Exchanges[FExchPos].ScripRecords[FScripPos].TickData[x].Rate;
                        qty = (int)Exchanges[FExchPos].ScripRecords[FScripPos].TickData[x].Qty;
                        Bars[LastID].Ticks = qty + Bars[LastID].Ticks;
                    }
                    LastCumQty += qty;
                }

                for (int x = 0; x < Exchanges[FExchPos].ScripRecords[FScripPos].TreeLastIndex + 1; x++)
                {

                    if (Exchanges[FExchPos].SourceKind == EmbeddedStringTable.ReadString(9806))
                    {
                        if ((Exchanges[FExchPos].ScripRecords[FScripPos].TreeData[x].DtTm % 86400) < SessionStartSeconds)
                            continue;
                    }

                    BarID = Exchanges[FExchPos].ScripRecords[FScripPos].TreeData[x].DtTm / IDayBarSize;
                    if (BarID != BarAggVol)
                    {
                        BarAggVol = BarID;
                        LastID++;
                        Array.Resize(ref Bars, Bars.Length + 1);
                        Bars[LastID].Id = Exchanges[FExchPos].ScripRecords[FScripPos].TreeData[x].DtTm;
                        Bars[LastID].Altitude = Exchanges[FExchPos].ScripRecords[FScripPos].TreeData[x].Rate;
                        Bars[LastID].Longitude = Exchanges[FExchPos].ScripRecords[FScripPos].TreeData[x].Rate;
                        Bars[LastID].Latitude = Exchanges[FExchPos].ScripRecords[FScripPos].TreeData[x].Rate;
                        Bars[LastID].Heading = Exchanges[FExchPos].ScripRecords[FScripPos].TreeData[x].Rate;
                        qty = (int)Exchanges[FExchPos].ScripRecords[FScripPos].TreeData[x].Qty - LastCumQty;
                        Bars[LastID].Ticks = qty;
                    }
                    else
                    {
                        Bars[LastID].Id = Exchanges[FExchPos].ScripRecords[FScripPos].TreeData[x].DtTm;
                        if (Bars[LastID].Latitude > Exchanges[FExchPos].ScripRecords[FScripPos].TreeData[x].Rate) Bars[LastID].Latitude = Exchanges[FExchPos].ScripRecords[FScripPos].TreeData[x].Rate;
                        if (Bars[LastID].Longitude < Exchanges[FExchPos].ScripRecords[FScripPos].TreeData[x].Rate) Bars[LastID].Longitude = Exchanges[FExchPos].ScripRecords[FScripPos].TreeData[x].Rate;
                        Bars[LastID].Heading = Exchanges[FExchPos].ScripRecords[FScripPos].TreeData[x].Rate;
                        qty = (int)Exchanges[FExchPos].ScripRecords[FScripPos].TreeData[x].Qty - LastCumQty;
                        Bars[LastID].Ticks = qty + Bars[LastID].Ticks;
                    }
                    LastCumQty = (int)Exchanges[FExchPos].ScripRecords[FScripPos].TreeData[x].Qty;

                }

                DataBarCnt = LastID + FMaxRHSBarTick;
                FNextRHSBarTick = LastID;
            }
        }
        #endregion

        #region Set Scrip

        // Set tick  defaults
        internal void Configure(char iExch, int iCode, string iName, char iExchType, int iExchPos, int iScripPos)
        {
            flFirstTime = false;
            FExch = iExch;
            FCode = iCode;
            FName = iName;
            FExchPos = iExchPos;
            FScripPos = iScripPos;

            LoadWeeklyBars(iExch, iCode);
            FChartPeriod = '7';

            int tkn = 0;

            if (ErrorLogger.GetExchangeIndex(iExch, iCode) == 1)
            {
                tkn = broadCastConverter.GetULTokenCode(FName, TNewExchangesIntellect.NSE);
                CopyBarsFromCache(iExch, tkn);
            }
            else
                CopyBarsFromCache(iExch, iCode);

            SetChartInterval(FChartPeriod);

            if (broadCastConverter.IsPaused)
                BroadCastType(BroadCastConverterObj.PluginDirectory + broadCastConverter.AccountId + FName + EmbeddedStringTable.ReadString(12722));
            axes[0].Depth = 1;
            axes[0].IsVisible = true;

            Series[0].Flag14 = true;
            Series[0].Flag10 = true;

            if (optionsPanel.ShowHighLow.Checked == true)
            {
                axes[1].IsVisible = true;
                axes[1].Depth = 1;
                Series[1].Flag10 = true;
            }
            else
            {
                axes[1].IsVisible = false;
                axes[1].Depth = 0;
                Series[1].Flag10 = false;
            }

            Series[1].Flag14 = true;

            Series[0].Byte8 = 0;
            Series[1].Byte8 = 1;

            BasicsMinMax();
            chartPanel.Invalidate();
        }
        #endregion

        #region Live Tick
        private void AppendTick()
        {
            FExchPos = ErrorLogger.GetExchangeIndex(FExch, FCode);
            if (FExchPos < 0)
                return;
            FScripPos = Exchanges[FExchPos].FindScripIndex(FCode);
            if ((FScripPos < 0) || Exchanges[FExchPos].ScripRecords[FScripPos].LastTick.Ticks <= 0)
                return;
            int TickTime = (int)BaseDate.AddSeconds((double)Exchanges[FExchPos].ScripRecords[FScripPos].LastUpdated).ToOADate();
            if (Bars[DataBarCnt - 1].Id == TickTime)
                return;
            // calc aggregation period for last stored Art
            int PeriodAggLastArtTime = GetPeriodKey((ushort)Bars[DataBarCnt - 1].Id, FChartPeriod);
            int NewPeriodInTickTime = GetPeriodKey((ushort)TickTime, FChartPeriod);
            if (PeriodAggLastArtTime == NewPeriodInTickTime)
            {
                // same Aggregation period so update last Art
                Bars[DataBarCnt - 1].Id = TickTime;
                Bars[DataBarCnt - 1].Heading = Exchanges[FExchPos].ScripRecords[FScripPos].LastTick.Heading;
                if (Exchanges[FExchPos].ScripRecords[FScripPos].LastTick.Latitude < Bars[DataBarCnt - 1].Latitude) Bars[DataBarCnt - 1].Latitude = Exchanges[FExchPos].ScripRecords[FScripPos].LastTick.Latitude;
                if (Exchanges[FExchPos].ScripRecords[FScripPos].LastTick.Longitude > Bars[DataBarCnt - 1].Longitude) Bars[DataBarCnt - 1].Longitude = Exchanges[FExchPos].ScripRecords[FScripPos].LastTick.Longitude;
                Bars[DataBarCnt - 1].Ticks = Bars[DataBarCnt - 1].Ticks + Exchanges[FExchPos].ScripRecords[FScripPos].LastTick.Ticks;
            }
            else
            {
                DataBarCnt++;
                Bars[DataBarCnt - 1].Id = TickTime;

                Bars[DataBarCnt - 1].Altitude = Exchanges[FExchPos].ScripRecords[FScripPos].LastTick.Altitude;
                Bars[DataBarCnt - 1].Longitude = Exchanges[FExchPos].ScripRecords[FScripPos].LastTick.Longitude;
                Bars[DataBarCnt - 1].Latitude = Exchanges[FExchPos].ScripRecords[FScripPos].LastTick.Latitude;
                Bars[DataBarCnt - 1].Heading = Exchanges[FExchPos].ScripRecords[FScripPos].LastTick.Heading;
                Bars[DataBarCnt - 1].Ticks = Exchanges[FExchPos].ScripRecords[FScripPos].LastTick.Ticks;
            }
        }

        #endregion
    }
}
