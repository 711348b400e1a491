/*
 * Turns the selected scrip's trade and intraday tick records into price bars, copies a chosen bar
 * field into indicator widths, fills combo boxes with signal and condition studies, and applies
 * options-panel settings to the chart. BuildRHSBars works on the exchange and scrip at FExchPos
 * and FScripPos, appends bars starting from FNextRHSBarTick, then stores the new index back there
 * so the next call carries on. The two combo-filling methods scan Series from index 2 upward and
 * filter by study type through IsSignalCategory and IsSignalCondition. LoadChartSetting sets
 * margin, axis and chart-type fields, then calls ClearPanel.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using ColorPickerUi;

namespace CalmeTra
{
    public partial class FrmChartNew : Form
    {
        /// <summary>
        /// Byte97 picks which bar field is written into the width at barIndex. Values 1 and 5 take
        /// Longitude, 2 and 6 take Latitude, 3 and 7 take Heading, and 4 and 8 take Altitude. As
        /// BuildRHSBars fills them, these hold a bucket's highest rate, lowest rate, last rate and
        /// first rate.
        /// </summary>
        private void CopySeriesValues(int seriesIndex, int styleIndex, int barIndex)
        {
            if (Series[seriesIndex].Byte97 == 1 || Series[seriesIndex].Byte97 == 5)
            {
                Indicators[seriesIndex].Styles[styleIndex].Widths[barIndex] = Bars[barIndex].Longitude;
            }
            else if (Series[seriesIndex].Byte97 == 2 || Series[seriesIndex].Byte97 == 6)
            {
                Indicators[seriesIndex].Styles[styleIndex].Widths[barIndex] = Bars[barIndex].Latitude;
            }
            else if (Series[seriesIndex].Byte97 == 3 || Series[seriesIndex].Byte97 == 7)
            {
                Indicators[seriesIndex].Styles[styleIndex].Widths[barIndex] = Bars[barIndex].Heading;
            }
            else if (Series[seriesIndex].Byte97 == 4 || Series[seriesIndex].Byte97 == 8)
            {
                Indicators[seriesIndex].Styles[styleIndex].Widths[barIndex] = Bars[barIndex].Altitude;
            }
            else
            {
                // Any other Byte97 value, including 0, falls back to Longitude.
                Indicators[seriesIndex].Styles[styleIndex].Widths[barIndex] = Bars[barIndex].Longitude;
            }
        }

        /// <summary>
        /// Runs only when Flags is not negative and equals StatusCode + 1. It reads Flags trade
        /// records first, then Mode intraday records, and puts both into the same run of bars.
        /// </summary>
        internal void BuildRHSBars()// New Bar Creation Logic
        {
            // Because iBarNumber starts at 0, the first record whose bucket is nonzero opens a new
            // bar.
            int iBarNumber = 0;
            int nIndex = -1;
            LastCumQty = 0;
            // nIndex carries on from the previous call's last bar index, and each new bucket moves
            // it up by one.
            nIndex = FNextRHSBarTick;            
            if (Exchanges[FExchPos].ScripRecords[FScripPos].Flags > -1 && Exchanges[FExchPos].ScripRecords[FScripPos].Flags == Exchanges[FExchPos].ScripRecords[FScripPos].StatusCode + 1)
            {
                for (int i = 0; i < Exchanges[FExchPos].ScripRecords[FScripPos].Flags; i++)
                {
                    if (Exchanges[FExchPos].SourceKind == "NYMEX")
                    {
                        // DtTm % 86400 gives the seconds into the day. For NYMEX, records earlier
                        // than SessionStartSeconds are skipped. For example, a stamp 3600 seconds
                        // into a day is dropped if the session starts later than that.
                        if (Exchanges[FExchPos].ScripRecords[FScripPos].TradeChart[i].DtTm % (86400) < SessionStartSeconds)
                        {
                            continue;
                        }
                    }

                    // Integer division groups records into bars of IDayBarSize seconds. With a
                    // size of 300, DtTm 1000 falls in bucket 3 and 1250 in bucket 4, so they land
                    // in separate bars.
                    int timeBucket = (int)Exchanges[FExchPos].ScripRecords[FScripPos].TradeChart[i].DtTm / IDayBarSize;
                    if (iBarNumber != timeBucket)
                    {
                        iBarNumber = timeBucket;
                        nIndex++;

                        // The array grows by one slot for each new bucket.
                        Array.Resize(ref Bars, Bars.Length + 1);
                        Bars[nIndex].Id = Exchanges[FExchPos].ScripRecords[FScripPos].TradeChart[i].DtTm;
                        // A new bar sets all four price fields to its first rate. Altitude keeps
                        // that opening value, Longitude becomes the running high, Latitude the
                        // running low, and Heading the latest rate.
                        Bars[nIndex].Altitude = Exchanges[FExchPos].ScripRecords[FScripPos].TradeChart[i].Rate;
                        Bars[nIndex].Longitude = Exchanges[FExchPos].ScripRecords[FScripPos].TradeChart[i].Rate;
                        Bars[nIndex].Latitude = Exchanges[FExchPos].ScripRecords[FScripPos].TradeChart[i].Rate;
                        Bars[nIndex].Heading = Exchanges[FExchPos].ScripRecords[FScripPos].TradeChart[i].Rate;
                        Bars[nIndex].Ticks = Exchanges[FExchPos].ScripRecords[FScripPos].TradeChart[i].Qty;
                    }
                    else
                    {
                        // Id moves forward to the newest timestamp seen in the bucket.
                        Bars[nIndex].Id = Exchanges[FExchPos].ScripRecords[FScripPos].TradeChart[i].DtTm;
                        if (Bars[nIndex].Longitude < Exchanges[FExchPos].ScripRecords[FScripPos].TradeChart[i].Rate)
                            Bars[nIndex].Longitude = Exchanges[FExchPos].ScripRecords[FScripPos].TradeChart[i].Rate;
                        if (Bars[nIndex].Latitude > Exchanges[FExchPos].ScripRecords[FScripPos].TradeChart[i].Rate)
                            Bars[nIndex].Latitude = Exchanges[FExchPos].ScripRecords[FScripPos].TradeChart[i].Rate;
                        Bars[nIndex].Heading = Exchanges[FExchPos].ScripRecords[FScripPos].TradeChart[i].Rate;
                        int temp = (int)Exchanges[FExchPos].ScripRecords[FScripPos].TradeChart[i].Qty;
                        Bars[nIndex].Ticks = temp + Bars[nIndex].Ticks;
                    }

                    // Trade quantities are summed so the intraday loop can turn its cumulative
                    // quantities into increments.
                    LastCumQty += (int)(Exchanges[FExchPos].ScripRecords[FScripPos].TradeChart[i].Qty);
                }
                
                // iBarNumber and nIndex carry over from the trade loop, so an intraday record in
                // the same bucket as the last trade merges into that bar.
                for (int j = 0; j < Exchanges[FExchPos].ScripRecords[FScripPos].Mode; j++)
                {
                    if (Exchanges[FExchPos].SourceKind == "NYMEX")
                    {
                        if (Exchanges[FExchPos].ScripRecords[FScripPos].IntradayChart[j].DtTm % (86400) < SessionStartSeconds)
                        {
                            continue;
                        }
                    }

                    int timeBucket = (int)Exchanges[FExchPos].ScripRecords[FScripPos].IntradayChart[j].DtTm / IDayBarSize;
                    if (iBarNumber != timeBucket)
                    {
                        iBarNumber = timeBucket;
                        nIndex++;

                        Array.Resize(ref Bars, Bars.Length + 1);
                        Bars[nIndex].Id = Exchanges[FExchPos].ScripRecords[FScripPos].IntradayChart[j].DtTm;
                        Bars[nIndex].Altitude = Exchanges[FExchPos].ScripRecords[FScripPos].IntradayChart[j].Rate;
                        Bars[nIndex].Longitude = Exchanges[FExchPos].ScripRecords[FScripPos].IntradayChart[j].Rate;
                        Bars[nIndex].Latitude = Exchanges[FExchPos].ScripRecords[FScripPos].IntradayChart[j].Rate;
                        Bars[nIndex].Heading = Exchanges[FExchPos].ScripRecords[FScripPos].IntradayChart[j].Rate;
                        // IntradayChart Qty is treated as a running total. For example, if
                        // LastCumQty is 500 and Qty is 650, the bar is credited with 150.
                        Bars[nIndex].Ticks = (int)(Exchanges[FExchPos].ScripRecords[FScripPos].IntradayChart[j].Qty - LastCumQty);
                    }
                    else
                    {
                        Bars[nIndex].Id = Exchanges[FExchPos].ScripRecords[FScripPos].IntradayChart[j].DtTm;
                        if (Bars[nIndex].Longitude < Exchanges[FExchPos].ScripRecords[FScripPos].IntradayChart[j].Rate)
                            Bars[nIndex].Longitude = Exchanges[FExchPos].ScripRecords[FScripPos].IntradayChart[j].Rate;
                        if (Bars[nIndex].Latitude > Exchanges[FExchPos].ScripRecords[FScripPos].IntradayChart[j].Rate)
                            Bars[nIndex].Latitude = Exchanges[FExchPos].ScripRecords[FScripPos].IntradayChart[j].Rate;
                        Bars[nIndex].Heading = Exchanges[FExchPos].ScripRecords[FScripPos].IntradayChart[j].Rate;
                        int temp = (int)(Exchanges[FExchPos].ScripRecords[FScripPos].IntradayChart[j].Qty - LastCumQty);
                        Bars[nIndex].Ticks = temp + Bars[nIndex].Ticks;
                    }

                    // LastCumQty is replaced here rather than added to, because Qty is already
                    // cumulative.
                    LastCumQty = (int)(Exchanges[FExchPos].ScripRecords[FScripPos].IntradayChart[j].Qty);
                }

                // Reverses the whole Bars array, so the element appended last ends up at index 0.
                Bars = Bars.Reverse().ToArray();
                // FNextRHSBarTick is saved so the next call keeps numbering from the last bar
                // built here.
                DataBarCnt = nIndex + FMaxRHSBarTick;
                FNextRHSBarTick = nIndex;
            }
        }//BuildRHSBars

        /// <summary>
        /// BorS 3 asks for both Long and Short entries, 1 for Long only, and 0 for Short only.
        /// Series 0 and 1, series whose Flag14 is false, the current study and non-signal study
        /// types are all skipped. Each entry reads as "index_label_Long" or "index_label_Short".
        /// </summary>
        public void GetBuySellSignals(ComboBox c, int BorS)
        {
            c.Items.Clear();
            try
            {
                for (int i = 2; i < Series.Length; i++)
                {
                    // An exception while handling one series is ignored, and the loop goes on to
                    // the next series.
                    try
                    {
                        if (!Series[i].Flag14)
                            continue;
                        if (CurrSelectedStudy == i)
                            continue;

                        string stdLabel = MakeStudyDesc(i);
                        if (!this.IsSignalCategory(Series[i].StudyType))
                            continue;
                        for (int j = 0; j < Indicators[i].Count; j++)
                        {
                            string sSignal = ChartData.BuildStudyLabel(i, j, stdLabel);
                            // A null label skips only this line of the indicator; the other lines
                            // are still tried.
                            if (sSignal == null)
                                continue;
                            // A two-line indicator is offered purely by BorS, and ChoiceTen is not
                            // checked. A BorS value other than 0, 1 or 3 adds nothing.
                            if (Indicators[i].Count == 2)
                            {
                                if (BorS == 3)
                                {
                                    c.Items.Add(i + "_" + sSignal + "_Long");
                                    c.Items.Add(i + "_" + sSignal + "_Short");
                                    continue;
                                }
                                else if (BorS == 1)
                                {
                                    c.Items.Add(i + "_" + sSignal + "_Long");
                                    continue;
                                }
                                else if (BorS == 0)
                                {
                                    c.Items.Add(i + "_" + sSignal + "_Short");
                                    continue;
                                }
                                continue;
                            }
                            // A one-line indicator needs ChoiceTen to match BorS: 0 with 3 gives
                            // both entries, 1 with 1 gives Long, and 2 with 0 gives Short. Any
                            // other pair, such as ChoiceTen 1 with BorS 3, adds nothing.
                            // Indicators with any other line count add nothing either.
                            if (Indicators[i].Count == 1)
                            {
                                if (Series[i].Header47.ChoiceTen == 0 && BorS == 3)
                                {
                                    c.Items.Add(i + "_" + sSignal + "_Long");
                                    c.Items.Add(i + "_" + sSignal + "_Short");
                                    continue;
                                }
                                else if (Series[i].Header47.ChoiceTen == 1 && BorS == 1)//if BuySignal
                                {
                                    c.Items.Add(i + "_" + sSignal + "_Long");
                                    continue;
                                }
                                else if (Series[i].Header47.ChoiceTen == 2 && BorS == 0)//if SellSignal
                                {
                                    c.Items.Add(i + "_" + sSignal + "_Short");
                                    continue;
                                }
                                continue;
                            }
                        }//for
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            catch (Exception ek)
            {
                ErrorLogger.LogError(ek);
            }

        }//GetBuySellSignals

        /// <summary>
        /// Unlike GetBuySellSignals, this does not clear the combo box first and does not skip
        /// CurrSelectedStudy. Each entry is "index_label".
        /// </summary>
        public void GetConditionsSignals(ComboBox c)//Conditions
        {
            try
            {
                for (int i = 2; i < Series.Length; i++)
                {
                    try
                    {
                        if (!Series[i].Flag14)
                            continue;

                        string stdLabel = MakeStudyDesc(i);
                        if (this.IsSignalCondition(Series[i].StudyType))
                            c.Items.Add(i + "_" + stdLabel);
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            catch (Exception ek)
            {
                ErrorLogger.LogError(ek);
            }
        }//GetConditionsSignals

        /// <summary>
        /// Returns true only for a value strictly between 28000 and 30000. So 28000 and 30000
        /// return false, while 28001 and 29999 return true.
        /// </summary>
        public bool IsSignalCategory(int Num)
        {
            if (!(Num <= 28000 || Num >= 30000))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns true only for a value strictly between 13000 and 14000, that is 13001 through
        /// 13999.
        /// </summary>
        public bool IsSignalCondition(int Num)
        {
            if (!(Num <= 13000 || Num >= 14000))
            {
                return true;
            }
            return false;
        }

        public void LoadChartSetting()
        {
            if (optionsPanel.ShowAxisLabels.Checked)
            {
                // With axis labels shown, the right margin widens to 110 and compactMode is turned
                // on. Otherwise the margin is 50 and compactMode is off.
                rightMargin = 110;
                compactMode = true;
            }
            else
            {
                rightMargin = 50;
                compactMode = false;
            }

            if (optionsPanel.ShowHighLow.Checked)
            {
                // The visibility of axes[1] and Series[1].Flag10 are switched together, so they
                // always match the high/low option.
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

            if (optionsPanel.ChartTypeCombo.SelectedIndex < 0)
            {
                // With no chart type selected, the chart falls back to type 3. Otherwise the
                // selected index is mapped through GetChartType.
                this.ChartType = 3;
            }
            else
            {
                this.ChartType = GetChartType(optionsPanel.ChartTypeCombo.SelectedIndex);
            }

            // Called last, after the margin, axis and chart type fields above have all been
            // updated.
            this.ClearPanel();

        }
    }
}
