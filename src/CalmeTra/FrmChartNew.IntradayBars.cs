/*
 * Builds and updates the price bars the chart form draws. IntraDay groups stored trade records and
 * then intraday records into fixed-width time buckets. Configure records the chosen scrip, loads
 * and aggregates its weekly bars, and sets up the axes and series. AppendTick folds the latest
 * live quote into the last bar or opens a new one. Every bar keeps its first rate (Altitude), the
 * running maximum (Longitude), the running minimum (Latitude), the latest rate (Heading) and the
 * summed quantity (Ticks). IntraDay sets DataBarCnt, and AppendTick treats index DataBarCnt - 1 as
 * the last bar.
 */
using System;
using System.Windows.Forms;
using ColorPickerUi;

using WeifenLuo.WinFormsUI.Docking;
using ICSharpCode.SharpZipLib.Checksum;
using nsoftware.IPWorks;

namespace CalmeTra
{
    public partial class FrmChartNew : Form
    {
        #region Intraday
        /// <summary>
        /// Continues after index FNextRHSBarTick, reading TradeChart first and IntradayChart
        /// second, then stores the last index it wrote back in FNextRHSBarTick. Nothing is built
        /// unless IDayBarSize is positive and Flags equals StatusCode + 1.
        /// </summary>
        public void IntraDay()
        {
            int BarID;
            int LastID = -1, BarAggVol = 0;

            // Running quantity total, used to turn the cumulative IntradayChart quantities into
            // per-record amounts.
            LastCumQty = 0;

            LastID = FNextRHSBarTick;
            int qty;

            if (IDayBarSize <= 0)
                return;
            //----------------------------+
            // check if all data is loaded|
            //----------------------------|
            if (Exchanges[FExchPos].ScripRecords[FScripPos].Flags > -1 && Exchanges[FExchPos].ScripRecords[FScripPos].Flags == Exchanges[FExchPos].ScripRecords[FScripPos].StatusCode + 1)
            {
                for (int x = 0; x < Exchanges[FExchPos].ScripRecords[FScripPos].Flags; x++)
                {
                    if (Exchanges[FExchPos].SourceKind == EmbeddedStringTable.ReadString(9806))
                    {
                        // DtTm modulo 86400 is the second of the day, for example 3*86400 + 30000
                        // gives 30000. For this source kind, records earlier than
                        // SessionStartSeconds are skipped.
                        if ((Exchanges[FExchPos].ScripRecords[FScripPos].TradeChart[x].DtTm % 86400) < SessionStartSeconds)
                            continue;
                    }

                    // Integer division gives the bucket number. With IDayBarSize 300, DtTm 1000
                    // and 1150 both give bucket 3, while 1200 gives bucket 4 and starts a new bar.
                    BarID = Exchanges[FExchPos].ScripRecords[FScripPos].TradeChart[x].DtTm / IDayBarSize;
                    // BarAggVol holds the current bar's bucket. It starts at 0 and is kept across
                    // both loops, so an intraday record in the same bucket as the last trade
                    // extends that bar.
                    if (BarID != BarAggVol)
                    {
                        BarAggVol = BarID;
                        LastID++;
                        // The array grows by one slot for each new bar.
                        Array.Resize(ref Bars, Bars.Length + 1);
                        Bars[LastID].Id = Exchanges[FExchPos].ScripRecords[FScripPos].TradeChart[x].DtTm;
                        // All four rates start at the first record's rate. Later records only
                        // lower Latitude, raise Longitude and replace Heading.
                        Bars[LastID].Altitude = Exchanges[FExchPos].ScripRecords[FScripPos].TradeChart[x].Rate;
                        Bars[LastID].Longitude = Exchanges[FExchPos].ScripRecords[FScripPos].TradeChart[x].Rate;
                        Bars[LastID].Latitude = Exchanges[FExchPos].ScripRecords[FScripPos].TradeChart[x].Rate;
                        Bars[LastID].Heading = Exchanges[FExchPos].ScripRecords[FScripPos].TradeChart[x].Rate;
                        Bars[LastID].Ticks = Exchanges[FExchPos].ScripRecords[FScripPos].TradeChart[x].Qty;
                        qty = (int)Exchanges[FExchPos].ScripRecords[FScripPos].TradeChart[x].Qty;
                    }
                    else
                    {
                        // Id follows the newest record, so each bar is stamped with its last
                        // record's time and not with the bucket start.
                        Bars[LastID].Id = Exchanges[FExchPos].ScripRecords[FScripPos].TradeChart[x].DtTm;
                        if (Bars[LastID].Latitude > Exchanges[FExchPos].ScripRecords[FScripPos].TradeChart[x].Rate) Bars[LastID].Latitude = Exchanges[FExchPos].ScripRecords[FScripPos].TradeChart[x].Rate;
                        if (Bars[LastID].Longitude < Exchanges[FExchPos].ScripRecords[FScripPos].TradeChart[x].Rate) Bars[LastID].Longitude = Exchanges[FExchPos].ScripRecords[FScripPos].TradeChart[x].Rate;
                        Bars[LastID].Heading = Exchanges[FExchPos].ScripRecords[FScripPos].TradeChart[x].Rate;
                        qty = (int)Exchanges[FExchPos].ScripRecords[FScripPos].TradeChart[x].Qty;
                        Bars[LastID].Ticks = qty + Bars[LastID].Ticks;
                    }
                    // Trade quantities are per record, so they are added to the running total.
                    LastCumQty += qty;
                }

                for (int x = 0; x < Exchanges[FExchPos].ScripRecords[FScripPos].Mode + 1; x++)
                {

                    if (Exchanges[FExchPos].SourceKind == EmbeddedStringTable.ReadString(9806))
                    {
                        if ((Exchanges[FExchPos].ScripRecords[FScripPos].IntradayChart[x].DtTm % 86400) < SessionStartSeconds)
                            continue;
                    }

                    BarID = Exchanges[FExchPos].ScripRecords[FScripPos].IntradayChart[x].DtTm / IDayBarSize;
                    if (BarID != BarAggVol)
                    {
                        BarAggVol = BarID;
                        LastID++;
                        Array.Resize(ref Bars, Bars.Length + 1);
                        Bars[LastID].Id = Exchanges[FExchPos].ScripRecords[FScripPos].IntradayChart[x].DtTm;
                        Bars[LastID].Altitude = Exchanges[FExchPos].ScripRecords[FScripPos].IntradayChart[x].Rate;
                        Bars[LastID].Longitude = Exchanges[FExchPos].ScripRecords[FScripPos].IntradayChart[x].Rate;
                        Bars[LastID].Latitude = Exchanges[FExchPos].ScripRecords[FScripPos].IntradayChart[x].Rate;
                        Bars[LastID].Heading = Exchanges[FExchPos].ScripRecords[FScripPos].IntradayChart[x].Rate;
                        // IntradayChart Qty is cumulative, so only the growth since the previous
                        // total counts. For example, after trades totalling 500, a record with Qty
                        // 700 adds 200.
                        qty = (int)Exchanges[FExchPos].ScripRecords[FScripPos].IntradayChart[x].Qty - LastCumQty;
                        Bars[LastID].Ticks = qty;
                    }
                    else
                    {
                        Bars[LastID].Id = Exchanges[FExchPos].ScripRecords[FScripPos].IntradayChart[x].DtTm;
                        if (Bars[LastID].Latitude > Exchanges[FExchPos].ScripRecords[FScripPos].IntradayChart[x].Rate) Bars[LastID].Latitude = Exchanges[FExchPos].ScripRecords[FScripPos].IntradayChart[x].Rate;
                        if (Bars[LastID].Longitude < Exchanges[FExchPos].ScripRecords[FScripPos].IntradayChart[x].Rate) Bars[LastID].Longitude = Exchanges[FExchPos].ScripRecords[FScripPos].IntradayChart[x].Rate;
                        Bars[LastID].Heading = Exchanges[FExchPos].ScripRecords[FScripPos].IntradayChart[x].Rate;
                        qty = (int)Exchanges[FExchPos].ScripRecords[FScripPos].IntradayChart[x].Qty - LastCumQty;
                        Bars[LastID].Ticks = qty + Bars[LastID].Ticks;
                    }
                    // The total is replaced rather than added to, so the next record's difference
                    // is taken from this cumulative value.
                    LastCumQty = (int)Exchanges[FExchPos].ScripRecords[FScripPos].IntradayChart[x].Qty;

                }

                // The count is the last bar index plus FMaxRHSBarTick.
                DataBarCnt = LastID + FMaxRHSBarTick;
                FNextRHSBarTick = LastID;
            }
        }
        #endregion

        #region Set Scrip

        // Set tick  defaults
        internal void Configure(char iExch, int iCode, string iName, char iExchType, int iExchPos, int iScripPos)
        {
            // The exchange, code and positions stored here are read by IntraDay and AppendTick.
            flFirstTime = false;
            FExch = iExch;
            FCode = iCode;
            FName = iName;
            FExchPos = iExchPos;
            FScripPos = iScripPos;

            LoadWeeklyBars(iExch, iCode);
            // Period '7' goes to AggregateWeeklyBars below and to GetPeriodKey in AppendTick.
            FChartPeriod = '7';

            int tkn = 0;

            // When the exchange index is 1, the cache is keyed by the token that GetULTokenCode
            // returns for the scrip name under NSE. Otherwise it is keyed by the scrip code.
            if (ErrorLogger.GetExchangeIndex(iExch, iCode) == 1)
            {
                tkn = broadCastConverter.GetULTokenCode(FName, TNewExchangesIntellect.NSE);
                CopyBarsFromCache(iExch, tkn);
            }
            else
                CopyBarsFromCache(iExch, iCode);

            AggregateWeeklyBars(FChartPeriod);

            if (broadCastConverter.IsPaused)
                BroadCastType(BroadCastConverterObj.PluginDirectory + broadCastConverter.AccountId + FName + EmbeddedStringTable.ReadString(12722));
            axes[0].Depth = 1;
            axes[0].IsVisible = true;

            Series[0].Flag14 = true;
            Series[0].Flag10 = true;

            // The second axis and Series[1] are shown only while ShowHighLow is ticked. The axis
            // Depth drops to 0 when it is hidden.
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

            // The range is computed only after the bars are loaded and aggregated. Invalidate then
            // repaints the chart with it.
            BasicsMinMax();
            chartPanel.Invalidate();
        }
        #endregion

        #region Live Tick
        private void AppendTick()
        {
            // The positions are looked up again from FExch and FCode on each tick instead of
            // reusing the stored ones.
            FExchPos = ErrorLogger.GetExchangeIndex(FExch, FCode);
            if (FExchPos < 0)
                return;
            FScripPos = Exchanges[FExchPos].FindScripIndex(FCode);
            // A Counter of zero or less is treated as no new quote, so nothing changes.
            if ((FScripPos < 0) || Exchanges[FExchPos].ScripRecords[FScripPos].BidOffer.Counter <= 0)
                return;
            // ToOADate returns days as a double, and the int cast drops the fraction, so 45000.75
            // becomes 45000. TickTime is therefore a whole day number.
            int TickTime = (int)BaseDate.AddSeconds((double)Exchanges[FExchPos].ScripRecords[FScripPos].Volume).ToOADate();
            // A tick on the same day number as the last bar returns without updating it.
            if (Bars[DataBarCnt - 1].Id == TickTime)
                return;
            // calc aggregation period for last stored Art
            int PeriodAggLastArtTime = GetPeriodKey((ushort)Bars[DataBarCnt - 1].Id, FChartPeriod);
            // The ushort casts keep only the low 16 bits, so the period keys are computed from
            // values modulo 65536.
            int NewPeriodInTickTime = GetPeriodKey((ushort)TickTime, FChartPeriod);
            if (PeriodAggLastArtTime == NewPeriodInTickTime)
            {
                // same Aggregation period so update last Art
                Bars[DataBarCnt - 1].Id = TickTime;
                // In the same period, the latest rate replaces Heading, YawValue can only lower
                // Latitude, RollValue can only raise Longitude, and Counter is added to Ticks.
                Bars[DataBarCnt - 1].Heading = Exchanges[FExchPos].ScripRecords[FScripPos].BidOffer.LastRate;
                if (Exchanges[FExchPos].ScripRecords[FScripPos].BidOffer.YawValue < Bars[DataBarCnt - 1].Latitude) Bars[DataBarCnt - 1].Latitude = Exchanges[FExchPos].ScripRecords[FScripPos].BidOffer.YawValue;
                if (Exchanges[FExchPos].ScripRecords[FScripPos].BidOffer.RollValue > Bars[DataBarCnt - 1].Longitude) Bars[DataBarCnt - 1].Longitude = Exchanges[FExchPos].ScripRecords[FScripPos].BidOffer.RollValue;
                Bars[DataBarCnt - 1].Ticks = Bars[DataBarCnt - 1].Ticks + Exchanges[FExchPos].ScripRecords[FScripPos].BidOffer.Counter;
            }
            else
            {
                // The new bar is written at the incremented index without resizing, so Bars must
                // already hold a slot at DataBarCnt - 1.
                DataBarCnt++;
                Bars[DataBarCnt - 1].Id = TickTime;

                Bars[DataBarCnt - 1].Altitude = Exchanges[FExchPos].ScripRecords[FScripPos].BidOffer.PitchValue;
                Bars[DataBarCnt - 1].Longitude = Exchanges[FExchPos].ScripRecords[FScripPos].BidOffer.RollValue;
                Bars[DataBarCnt - 1].Latitude = Exchanges[FExchPos].ScripRecords[FScripPos].BidOffer.YawValue;
                Bars[DataBarCnt - 1].Heading = Exchanges[FExchPos].ScripRecords[FScripPos].BidOffer.LastRate;
                Bars[DataBarCnt - 1].Ticks = Exchanges[FExchPos].ScripRecords[FScripPos].BidOffer.Counter;
            }
        }

        #endregion
    }
}
