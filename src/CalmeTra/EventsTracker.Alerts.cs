/*
 * Checks each incoming broadcast record against the alert conditions selected on the tracker and
 * adds a grid row for each condition that holds. EvaluateAlerts finds the record's exchange book
 * and scrip slot in exchangeBooks. It then runs a chain of early exits: message type, key set, run
 * state, empty selection, token range, price band and value floor. After that it tests each
 * selected condition against that same stored record. Some conditions set once-only flags on the
 * record, and several derived price levels are kept in class fields, so the record and those
 * fields carry state from one call to the next.
 */
using AppResources = ColorPickerUi;
using System;
using System.Linq;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;

namespace CalmeTra
{
    public partial class EventsTracker : WeifenLuo.WinFormsUI.Docking.DockContent
    {
        /// <summary>
        /// Runs once per broadcast record. Every check after the guards is independent, so one
        /// record can add several rows. Conditions come in pairs, and AddQuoteRow gets true for one
        /// side of each pair and false for the other.
        /// </summary>
        internal void EvaluateAlerts(IBcastCompleteRec ibcastData)
        {
            // The char literals are stored as their int codes, so Contains compares ZJunk3
            // numerically. A record whose ZJunk3 is neither 'A' nor 'G' is dropped before any
            // lookup.
            int[] Filters =
            {
                'A' , 'G'
            };

            if (!Filters.Contains(ibcastData.ZJunk3))
                return;

            // The exchange index picks the book in exchangeBooks, and every later read and write
            // goes through that book, so it must be a valid index into exchangeBooks.
            int indexForExchange = AppResources.ErrorLogger.GetExchangeIndex(ibcastData.ExchChar, ibcastData.ScripCode);

            int indexProduct = exchangeBooks[indexForExchange].FindScripIndex(ibcastData.ScripCode);

            // A negative scrip index means the scrip is not in this book, and the method returns
            // before ScripRecords is touched.
            if (indexProduct < 0) return;

            // Exchange indices 0, 2 and 7 are the only ones for which the nested Rho and Theta
            // alerts below can fire. Contains is tested against indexForExchange, not against the
            // scrip.
            int[] absoluteValue = new int[] { 0, 2, 7 };

            string message;

            if (titleCheckBox.Checked)
            {
                // While titleCheckBox is checked, only records whose (ExchChar, indexProduct) pair
                // is in charOffsets go on. Tuple equality compares the two values, so a freshly
                // built tuple matches a stored one holding the same pair.
                if (!charOffsets.Contains(Tuple.Create(ibcastData.ExchChar, indexProduct)))
                {
                    return;
                }
            }

            // No alerts are evaluated while startButton is disabled.
            if (startButton.Enabled == false)
                return;

            // Nothing to evaluate when no condition is selected.
            if (CheckBoxAtHighOfDay.Checked == false && CheckBoxAtLowOfDay.Checked == false && optionCheckBox12.Checked == false &&
                optionCheckBox11.Checked == false && optionCheckBox06.Checked == false && optionCheckBox05.Checked == false &&
                optionCheckBox10.Checked == false && optionCheckBox09.Checked == false && optionCheckBox08.Checked == false &&
                optionCheckBox07.Checked == false && optionCheckBox04.Checked == false && optionCheckBox03.Checked == false &&
                alertCheckBox04.Checked == false && alertCheckBox01.Checked == false && alertCheckBox03.Checked == false &&
                alertCheckBox02.Checked == false && alertCheckBox07.Checked == false && alertCheckBox05.Checked == false &&
                alertCheckBox06.Checked == false && alertCheckBox08.Checked == false && detailCheckBox02.Checked == false &&
                detailCheckBox01.Checked == false && openCheckBox.Checked == false && optionCheckBox13.Checked == false &&
                optionCheckBox02.Checked == false && optionCheckBox01.Checked == false && sortCheckBox02.Checked == false &&
                sortCheckBox01.Checked == false)
                return;

            // Scrip codes inside the book's StartToken to EndToken range, both ends inclusive, are
            // skipped. For example, with 1000 and 1999, code 1500 returns here and code 2000 goes
            // on.
            if (ibcastData.ScripCode >= exchangeBooks[indexForExchange].StartToken && ibcastData.ScripCode <= exchangeBooks[indexForExchange].EndToken)
                return;

            if (limitCheckBox.Checked)
            {
                float parsedLow, parsedHigh;
                // Both limit boxes are re-read on every call. If either fails to parse, the record
                // is skipped silently and lowLimit and highLimit keep their previous values.
                if (!float.TryParse(lowLimitTextBox.Text, out parsedLow) || !float.TryParse(highLimitTextBox.Text, out parsedHigh))
                    return;
                lowLimit = parsedLow;
                highLimit = parsedHigh;
                // An inverted or equal band counts as a setup error. ToggleRunState is called with
                // this and EventArgs.Empty before the modal warning is shown, and the record is
                // dropped.
                if (highLimit <= lowLimit)
                {
                    DialogResult dialogResult;
                    ToggleRunState(this, EventArgs.Empty);
                    dialogResult = MessageBox.Show(AppResources.EmbeddedStringTable.ReadString(48210), AppResources.EmbeddedStringTable.ReadString(2293), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                // The last price must lie in the half-open band (lowLimit, highLimit]. With limits
                // 100 and 200, a price of 100 is skipped, 150 and 200 pass, and 200.5 is skipped.
                if (lowLimit >= exchangeBooks[indexForExchange].ScripRecords[indexProduct].LastPrice ||
                    highLimit < exchangeBooks[indexForExchange].ScripRecords[indexProduct].LastPrice)
                    return;
            }

            if (alertEnableCheckBox.Checked)
            {
                float parsedAlert;
                if (!float.TryParse(alertValueTextBox.Text, out parsedAlert))
                    return;
                alertValue = parsedAlert;
                // priceStep is AverageVolume times LastPrice divided by 1e7, rounded to two
                // places. For example, 200000 and 500 give 1e8 / 1e7 = 10.00; an alertValue of 5
                // goes on, while 10 or 12 returns here.
                priceStep = Convert.ToSingle(Math.Round((double)(exchangeBooks[indexForExchange].ScripRecords[indexProduct].AverageVolume * exchangeBooks[indexForExchange].ScripRecords[indexProduct].LastPrice / 1e+07f), 2));

                if (alertValue >= priceStep)
                    return;
            }

            // The record is passed by ref, so any change UpdateTypicalPrice makes lands in the
            // stored element of ScripRecords. Its return value goes into the alertThreshold field.
            alertThreshold = UpdateTypicalPrice(ref exchangeBooks[indexForExchange].ScripRecords[indexProduct]);

            // Typical price of the prior session.
            double normAvg;
            // normAvg stays 0 unless PrevDayClose, FinalDayClose and LastPrice are all positive.
            // Every level-based check below tests normAvg != 0, so one missing value turns them
            // all off. For example, 110, 100 and 105 give (110 + 100 + 105) / 3 = 105.00.
            if (exchangeBooks[indexForExchange].ScripRecords[indexProduct].PrevDayClose > 0f && exchangeBooks[indexForExchange].ScripRecords[indexProduct].FinalDayClose > 0f && exchangeBooks[indexForExchange].ScripRecords[indexProduct].LastPrice > 0f)
            {
                normAvg = Math.Round((double)((exchangeBooks[indexForExchange].ScripRecords[indexProduct].PrevDayClose + exchangeBooks[indexForExchange].ScripRecords[indexProduct].FinalDayClose + exchangeBooks[indexForExchange].ScripRecords[indexProduct].LastPrice) / 3f), 2);
            }
            else
            {
                normAvg = 0d;
            }

            // This block and its nested check also require ZJunk3 == 'G', so 'A' records pass the
            // entry filter but never reach them. Fee != 0 keeps an unset Fee from matching any
            // positive RollValue.
            if (CheckBoxAtHighOfDay.Checked && exchangeBooks[indexForExchange].ScripRecords[indexProduct].BidOffer.RollValue > exchangeBooks[indexForExchange].ScripRecords[indexProduct].Fee && exchangeBooks[indexForExchange].ScripRecords[indexProduct].AveragePrice != exchangeBooks[indexForExchange].ScripRecords[indexProduct].BidOffer.YawValue && exchangeBooks[indexForExchange].ScripRecords[indexProduct].Fee != 0f
                && ibcastData.ZJunk3 == 'G')
            {
                message = AppResources.EmbeddedStringTable.ReadString(48919) + exchangeBooks[indexForExchange].ScripRecords[indexProduct].BidOffer.RollValue;
                AddQuoteRow(true, message, indexForExchange, indexProduct);

                // Runs only after the outer row has been added, and adds further conditions:
                // RollValue at or above a nonzero Rho, an exchange index in absoluteValue, and
                // IsExcludedScrip returning false.
                if (optionCheckBox08.Checked && exchangeBooks[indexForExchange].ScripRecords[indexProduct].BidOffer.RollValue >= exchangeBooks[indexForExchange].ScripRecords[indexProduct].Rho && exchangeBooks[indexForExchange].ScripRecords[indexProduct].AveragePrice != exchangeBooks[indexForExchange].ScripRecords[indexProduct].BidOffer.YawValue && exchangeBooks[indexForExchange].ScripRecords[indexProduct].Rho != 0f && absoluteValue.Contains(indexForExchange) && (!IsExcludedScrip(ibcastData)) && ibcastData.ZJunk3 == 'G')
                {
                    message = AppResources.EmbeddedStringTable.ReadString(48942) + exchangeBooks[indexForExchange].ScripRecords[indexProduct].Rho + AppResources.EmbeddedStringTable.ReadString(48989) + exchangeBooks[indexForExchange].ScripRecords[indexProduct].PriceChange;
                    AddQuoteRow(true, message, indexForExchange, indexProduct);
                }
            }

            // Mirror of the block above on the other side: YawValue below a nonzero Tax,
            // AveragePrice different from RollValue, and rows passed with false.
            if (CheckBoxAtLowOfDay.Checked && exchangeBooks[indexForExchange].ScripRecords[indexProduct].BidOffer.YawValue < exchangeBooks[indexForExchange].ScripRecords[indexProduct].Tax && exchangeBooks[indexForExchange].ScripRecords[indexProduct].AveragePrice != exchangeBooks[indexForExchange].ScripRecords[indexProduct].BidOffer.RollValue && exchangeBooks[indexForExchange].ScripRecords[indexProduct].Tax != 0f
                && ibcastData.ZJunk3 == 'G')
            {
                message = AppResources.EmbeddedStringTable.ReadString(49016) + exchangeBooks[indexForExchange].ScripRecords[indexProduct].BidOffer.YawValue;
                AddQuoteRow(false, message, indexForExchange, indexProduct);

                // Nested like the Rho check: YawValue at or below a nonzero Theta, with the same
                // exchange and exclusion conditions.
                if (optionCheckBox07.Checked && exchangeBooks[indexForExchange].ScripRecords[indexProduct].BidOffer.YawValue <= exchangeBooks[indexForExchange].ScripRecords[indexProduct].Theta && exchangeBooks[indexForExchange].ScripRecords[indexProduct].AveragePrice != exchangeBooks[indexForExchange].ScripRecords[indexProduct].BidOffer.RollValue && exchangeBooks[indexForExchange].ScripRecords[indexProduct].Theta != 0f && absoluteValue.Contains(indexForExchange) && (!IsExcludedScrip(ibcastData)) && ibcastData.ZJunk3 == 'G')
                {
                    message = AppResources.EmbeddedStringTable.ReadString(49037) + exchangeBooks[indexForExchange].ScripRecords[indexProduct].Theta + AppResources.EmbeddedStringTable.ReadString(48989) + exchangeBooks[indexForExchange].ScripRecords[indexProduct].PriceChange;
                    AddQuoteRow(false, message, indexForExchange, indexProduct);
                }
            }

            // RittenAHigh is set after the row is added, so this record does not raise the alert
            // again while the flag stays true, even if AHigh stays set. The ALow block below uses
            // RittenALow the same way.
            if (openCheckBox.Checked && exchangeBooks[indexForExchange].ScripRecords[indexProduct].AHigh && exchangeBooks[indexForExchange].ScripRecords[indexProduct].RittenAHigh == false)
            {
                message = AppResources.EmbeddedStringTable.ReadString(49082) + exchangeBooks[indexForExchange].ScripRecords[indexProduct].PrevDayClose;
                AddQuoteRow(true, message, indexForExchange, indexProduct);
                exchangeBooks[indexForExchange].ScripRecords[indexProduct].RittenAHigh = true;
            }

            if (optionCheckBox13.Checked && exchangeBooks[indexForExchange].ScripRecords[indexProduct].ALow && exchangeBooks[indexForExchange].ScripRecords[indexProduct].RittenALow == false)
            {
                message = AppResources.EmbeddedStringTable.ReadString(49147) + exchangeBooks[indexForExchange].ScripRecords[indexProduct].FinalDayClose;
                AddQuoteRow(false, message, indexForExchange, indexProduct);
                exchangeBooks[indexForExchange].ScripRecords[indexProduct].RittenALow = true;
            }

            // Needs AHigh, PriceChange above PrevDayClose, and AveragePrice below it. It keeps its
            // own RittenGainers flag, separate from RittenAHigh, so both alerts can fire once each
            // for the same record.
            if (optionCheckBox12.Checked && exchangeBooks[indexForExchange].ScripRecords[indexProduct].AHigh && exchangeBooks[indexForExchange].ScripRecords[indexProduct].RittenGainers == false && exchangeBooks[indexForExchange].ScripRecords[indexProduct].PriceChange > exchangeBooks[indexForExchange].ScripRecords[indexProduct].PrevDayClose && exchangeBooks[indexForExchange].ScripRecords[indexProduct].AveragePrice < exchangeBooks[indexForExchange].ScripRecords[indexProduct].PrevDayClose)
            {
                message = AppResources.EmbeddedStringTable.ReadString(49214) + exchangeBooks[indexForExchange].ScripRecords[indexProduct].PrevDayClose + AppResources.EmbeddedStringTable.ReadString(49289) + exchangeBooks[indexForExchange].ScripRecords[indexProduct].PriceChange;
                AddQuoteRow(true, message, indexForExchange, indexProduct);
                exchangeBooks[indexForExchange].ScripRecords[indexProduct].RittenGainers = true;
            }

            // Mirror using ALow and FinalDayClose: AveragePrice above FinalDayClose, PriceChange
            // below it, and RittenLosers as the once-only flag.
            if (optionCheckBox11.Checked && exchangeBooks[indexForExchange].ScripRecords[indexProduct].ALow && exchangeBooks[indexForExchange].ScripRecords[indexProduct].RittenLosers == false && exchangeBooks[indexForExchange].ScripRecords[indexProduct].PriceChange < exchangeBooks[indexForExchange].ScripRecords[indexProduct].FinalDayClose && exchangeBooks[indexForExchange].ScripRecords[indexProduct].AveragePrice > exchangeBooks[indexForExchange].ScripRecords[indexProduct].FinalDayClose)
            {
                message = AppResources.EmbeddedStringTable.ReadString(49318) + exchangeBooks[indexForExchange].ScripRecords[indexProduct].FinalDayClose + AppResources.EmbeddedStringTable.ReadString(49289) + exchangeBooks[indexForExchange].ScripRecords[indexProduct].PriceChange;
                AddQuoteRow(false, message, indexForExchange, indexProduct);
                exchangeBooks[indexForExchange].ScripRecords[indexProduct].RittenLosers = true;
            }

            // Both total checks require a nonzero SellTotal, so a record with no sell total raises
            // neither. Equal totals also raise neither.
            if (optionCheckBox02.Checked && exchangeBooks[indexForExchange].ScripRecords[indexProduct].BuyTotal > exchangeBooks[indexForExchange].ScripRecords[indexProduct].SellTotal && exchangeBooks[indexForExchange].ScripRecords[indexProduct].SellTotal != 0)
            {
                message = AppResources.EmbeddedStringTable.ReadString(49395) + exchangeBooks[indexForExchange].ScripRecords[indexProduct].BuyTotal + AppResources.EmbeddedStringTable.ReadString(49458) + exchangeBooks[indexForExchange].ScripRecords[indexProduct].SellTotal;
                AddQuoteRow(true, message, indexForExchange, indexProduct);
            }

            if (optionCheckBox01.Checked && exchangeBooks[indexForExchange].ScripRecords[indexProduct].BuyTotal < exchangeBooks[indexForExchange].ScripRecords[indexProduct].SellTotal && exchangeBooks[indexForExchange].ScripRecords[indexProduct].SellTotal != 0)
            {
                message = AppResources.EmbeddedStringTable.ReadString(49483) + exchangeBooks[indexForExchange].ScripRecords[indexProduct].BuyTotal + AppResources.EmbeddedStringTable.ReadString(49458) + exchangeBooks[indexForExchange].ScripRecords[indexProduct].SellTotal;
                AddQuoteRow(false, message, indexForExchange, indexProduct);
            }

            // A DividendYield of 0 disables both checks. This one needs DividendYield above
            // PriceChange and AveragePrice above Vega; the next check reverses both comparisons.
            if (optionCheckBox06.Checked && exchangeBooks[indexForExchange].ScripRecords[indexProduct].DividendYield != 0d && exchangeBooks[indexForExchange].ScripRecords[indexProduct].DividendYield > exchangeBooks[indexForExchange].ScripRecords[indexProduct].PriceChange && exchangeBooks[indexForExchange].ScripRecords[indexProduct].AveragePrice > exchangeBooks[indexForExchange].ScripRecords[indexProduct].Vega)
            {
                message = AppResources.EmbeddedStringTable.ReadString(49546) + exchangeBooks[indexForExchange].ScripRecords[indexProduct].Vega.ToString();
                AddQuoteRow(true, message, indexForExchange, indexProduct);
            }

            if (optionCheckBox05.Checked && exchangeBooks[indexForExchange].ScripRecords[indexProduct].DividendYield != 0d && exchangeBooks[indexForExchange].ScripRecords[indexProduct].PriceChange > exchangeBooks[indexForExchange].ScripRecords[indexProduct].DividendYield && exchangeBooks[indexForExchange].ScripRecords[indexProduct].Vega > exchangeBooks[indexForExchange].ScripRecords[indexProduct].AveragePrice)
            {
                message = AppResources.EmbeddedStringTable.ReadString(49587) + exchangeBooks[indexForExchange].ScripRecords[indexProduct].Vega.ToString();
                AddQuoteRow(false, message, indexForExchange, indexProduct);
            }

            // Fires when normAvg lies strictly between PriceChange below and AveragePrice above.
            // For example, normAvg 105, PriceChange 104 and AveragePrice 106 fire here; the next
            // check needs the opposite order.
            if (optionCheckBox04.Checked && exchangeBooks[indexForExchange].ScripRecords[indexProduct].PriceChange != 0d && normAvg != 0d && normAvg > exchangeBooks[indexForExchange].ScripRecords[indexProduct].PriceChange && normAvg < exchangeBooks[indexForExchange].ScripRecords[indexProduct].AveragePrice)
            {
                message = AppResources.EmbeddedStringTable.ReadString(49628) + normAvg.ToString() + AppResources.EmbeddedStringTable.ReadString(48989) + exchangeBooks[indexForExchange].ScripRecords[indexProduct].PriceChange;
                AddQuoteRow(true, message, indexForExchange, indexProduct);
            }

            if (optionCheckBox03.Checked && exchangeBooks[indexForExchange].ScripRecords[indexProduct].PriceChange != 0d && normAvg != 0d && normAvg < exchangeBooks[indexForExchange].ScripRecords[indexProduct].PriceChange && normAvg > exchangeBooks[indexForExchange].ScripRecords[indexProduct].AveragePrice)
            {
                message = AppResources.EmbeddedStringTable.ReadString(49667) + normAvg.ToString() + AppResources.EmbeddedStringTable.ReadString(48989) + exchangeBooks[indexForExchange].ScripRecords[indexProduct].PriceChange;
                AddQuoteRow(false, message, indexForExchange, indexProduct);
            }

            // The six levels below are stored in fields and derive from normAvg N, PrevDayClose P
            // and FinalDayClose F: openPrice = 2N − F, highPrice = 2N − P, lowPrice = N + (P − F),
            // closePrice = N − (P − F), previousClose = P + 2(N − F), averagePrice = F − 2(P − N).
            // For example, P 110, F 100 and N 105 give 110, 100, 115, 95, 120 and 90. The levels
            // are assigned even when N is 0, and the checks then skip through normAvg != 0.
            openPrice = 2d * normAvg - exchangeBooks[indexForExchange].ScripRecords[indexProduct].FinalDayClose;
            // openPrice and highPrice are rounded to two places before they are compared. The four
            // later levels are compared unrounded and rounded only for the message.
            if (alertCheckBox04.Checked && exchangeBooks[indexForExchange].ScripRecords[indexProduct].PriceChange != 0d && normAvg != 0d && Math.Round(openPrice, 2) > exchangeBooks[indexForExchange].ScripRecords[indexProduct].PriceChange && Math.Round(openPrice, 2) < exchangeBooks[indexForExchange].ScripRecords[indexProduct].AveragePrice)
            {
                message = AppResources.EmbeddedStringTable.ReadString(49706) + Math.Round(openPrice, 2).ToString() + AppResources.EmbeddedStringTable.ReadString(48989) + exchangeBooks[indexForExchange].ScripRecords[indexProduct].PriceChange;
                AddQuoteRow(true, message, indexForExchange, indexProduct);
            }

            highPrice = 2d * normAvg - exchangeBooks[indexForExchange].ScripRecords[indexProduct].PrevDayClose;
            if (alertCheckBox01.Checked && exchangeBooks[indexForExchange].ScripRecords[indexProduct].PriceChange != 0d && normAvg != 0d && Math.Round(highPrice, 2) < exchangeBooks[indexForExchange].ScripRecords[indexProduct].PriceChange && Math.Round(highPrice, 2) > exchangeBooks[indexForExchange].ScripRecords[indexProduct].AveragePrice)
            {
                message = AppResources.EmbeddedStringTable.ReadString(49753) + Math.Round(highPrice, 2).ToString() + AppResources.EmbeddedStringTable.ReadString(48989) + exchangeBooks[indexForExchange].ScripRecords[indexProduct].PriceChange;
                AddQuoteRow(false, message, indexForExchange, indexProduct);
            }

            lowPrice = normAvg + (openPrice - highPrice);
            // The level must be above PriceChange and below AveragePrice. With the example
            // lowPrice of 115, this fires for PriceChange 112 and AveragePrice 118.
            if (alertCheckBox03.Checked && exchangeBooks[indexForExchange].ScripRecords[indexProduct].PriceChange != 0d && normAvg != 0d && lowPrice < exchangeBooks[indexForExchange].ScripRecords[indexProduct].AveragePrice && lowPrice > exchangeBooks[indexForExchange].ScripRecords[indexProduct].PriceChange)
            {
                message = AppResources.EmbeddedStringTable.ReadString(49794) + Math.Round(lowPrice, 2).ToString() + AppResources.EmbeddedStringTable.ReadString(48989) + exchangeBooks[indexForExchange].ScripRecords[indexProduct].PriceChange;
                AddQuoteRow(true, message, indexForExchange, indexProduct);
            }

            closePrice = normAvg - (openPrice - highPrice);
            // closePrice works the other way: it must be below PriceChange and above AveragePrice.
            // With the example value of 95, PriceChange 97 and AveragePrice 93 fire it.
            if (alertCheckBox02.Checked && exchangeBooks[indexForExchange].ScripRecords[indexProduct].PriceChange != 0d && normAvg != 0d && closePrice > exchangeBooks[indexForExchange].ScripRecords[indexProduct].AveragePrice && closePrice < exchangeBooks[indexForExchange].ScripRecords[indexProduct].PriceChange)
            {
                message = AppResources.EmbeddedStringTable.ReadString(49841) + Math.Round(closePrice, 2).ToString() + AppResources.EmbeddedStringTable.ReadString(48989) + exchangeBooks[indexForExchange].ScripRecords[indexProduct].PriceChange;
                AddQuoteRow(false, message, indexForExchange, indexProduct);
            }

            previousClose = exchangeBooks[indexForExchange].ScripRecords[indexProduct].PrevDayClose + 2d * (normAvg - exchangeBooks[indexForExchange].ScripRecords[indexProduct].FinalDayClose);
            if (sortCheckBox02.Checked && exchangeBooks[indexForExchange].ScripRecords[indexProduct].PriceChange != 0d && normAvg != 0d && previousClose < exchangeBooks[indexForExchange].ScripRecords[indexProduct].AveragePrice && previousClose > exchangeBooks[indexForExchange].ScripRecords[indexProduct].PriceChange)
            {
                message = AppResources.EmbeddedStringTable.ReadString(49882) + Math.Round(previousClose, 2).ToString() + AppResources.EmbeddedStringTable.ReadString(48989) + exchangeBooks[indexForExchange].ScripRecords[indexProduct].PriceChange;
                AddQuoteRow(true, message, indexForExchange, indexProduct);
            }

            averagePrice = exchangeBooks[indexForExchange].ScripRecords[indexProduct].FinalDayClose - 2d * (exchangeBooks[indexForExchange].ScripRecords[indexProduct].PrevDayClose - normAvg);
            if (sortCheckBox01.Checked && exchangeBooks[indexForExchange].ScripRecords[indexProduct].PriceChange != 0d && normAvg != 0d && averagePrice > exchangeBooks[indexForExchange].ScripRecords[indexProduct].AveragePrice && averagePrice < exchangeBooks[indexForExchange].ScripRecords[indexProduct].PriceChange)
            {
                message = AppResources.EmbeddedStringTable.ReadString(49929) + Math.Round(averagePrice, 2).ToString() + AppResources.EmbeddedStringTable.ReadString(48989) + exchangeBooks[indexForExchange].ScripRecords[indexProduct].PriceChange;
                AddQuoteRow(false, message, indexForExchange, indexProduct);
            }

            // The size threshold is the larger of 500 and 5% of BidOffer.Counter. A Counter of
            // 20000 gives 1000, while 4000 gives 200, so the floor of 500 applies.
            if (alertCheckBox07.Checked && exchangeBooks[indexForExchange].ScripRecords[indexProduct].Depth[0].RawCounter > Math.Max(500d, 0.05 * exchangeBooks[indexForExchange].ScripRecords[indexProduct].BidOffer.Counter))
            {
                message = AppResources.EmbeddedStringTable.ReadString(49970) + exchangeBooks[indexForExchange].ScripRecords[indexProduct].Depth[0].RawCounter.ToString();
                AddQuoteRow(true, message, indexForExchange, indexProduct);
            }

            // Same threshold as above, tested against RawOffset on the first depth entry.
            if (alertCheckBox05.Checked && exchangeBooks[indexForExchange].ScripRecords[indexProduct].Depth[0].RawOffset > Math.Max(500d, 0.05 * exchangeBooks[indexForExchange].ScripRecords[indexProduct].BidOffer.Counter))
            {
                message = AppResources.EmbeddedStringTable.ReadString(50001) + exchangeBooks[indexForExchange].ScripRecords[indexProduct].Depth[0].RawOffset.ToString();
                AddQuoteRow(false, message, indexForExchange, indexProduct);
            }

            // OpenInterest uses 2% with the same floor of 500. A Counter of 40000 gives a
            // threshold of 800.
            if (alertCheckBox06.Checked && exchangeBooks[indexForExchange].ScripRecords[indexProduct].OpenInterest > Math.Max(500d, 0.02 * exchangeBooks[indexForExchange].ScripRecords[indexProduct].BidOffer.Counter))
            {
                message = AppResources.EmbeddedStringTable.ReadString(50034) + exchangeBooks[indexForExchange].ScripRecords[indexProduct].OpenInterest.ToString();
                AddQuoteRow(true, message, indexForExchange, indexProduct);
            }

            // AverageVolume must be nonzero, and RittenContributors limits this alert to once per
            // record while the flag stays true. Convert.ToInt64 rounds the average to a whole
            // number for the message, with ties going to the even number.
            if (alertCheckBox08.Checked && exchangeBooks[indexForExchange].ScripRecords[indexProduct].RittenContributors == false && exchangeBooks[indexForExchange].ScripRecords[indexProduct].BidOffer.Counter > exchangeBooks[indexForExchange].ScripRecords[indexProduct].AverageVolume && exchangeBooks[indexForExchange].ScripRecords[indexProduct].AverageVolume != 0d)
            {
                message = AppResources.EmbeddedStringTable.ReadString(50061) + Convert.ToInt64(exchangeBooks[indexForExchange].ScripRecords[indexProduct].AverageVolume).ToString();
                AddQuoteRow(true, message, indexForExchange, indexProduct);
                exchangeBooks[indexForExchange].ScripRecords[indexProduct].RittenContributors = true;
            }

            // Fires when PrevDayClose lies strictly between PriceChange below and AveragePrice
            // above. A PriceChange of 0 skips it.
            if (detailCheckBox02.Checked && exchangeBooks[indexForExchange].ScripRecords[indexProduct].PriceChange != 0d && exchangeBooks[indexForExchange].ScripRecords[indexProduct].AveragePrice > exchangeBooks[indexForExchange].ScripRecords[indexProduct].PrevDayClose && exchangeBooks[indexForExchange].ScripRecords[indexProduct].PriceChange < exchangeBooks[indexForExchange].ScripRecords[indexProduct].PrevDayClose)
            {
                message = AppResources.EmbeddedStringTable.ReadString(50130) + exchangeBooks[indexForExchange].ScripRecords[indexProduct].PrevDayClose + AppResources.EmbeddedStringTable.ReadString(50185) + exchangeBooks[indexForExchange].ScripRecords[indexProduct].PriceChange;
                AddQuoteRow(true, message, indexForExchange, indexProduct);
            }

            // Mirror using FinalDayClose: AveragePrice below it and PriceChange above it.
            if (detailCheckBox01.Checked && exchangeBooks[indexForExchange].ScripRecords[indexProduct].PriceChange != 0d && exchangeBooks[indexForExchange].ScripRecords[indexProduct].AveragePrice < exchangeBooks[indexForExchange].ScripRecords[indexProduct].FinalDayClose && exchangeBooks[indexForExchange].ScripRecords[indexProduct].PriceChange > exchangeBooks[indexForExchange].ScripRecords[indexProduct].FinalDayClose)
            {
                message = AppResources.EmbeddedStringTable.ReadString(50210) + exchangeBooks[indexForExchange].ScripRecords[indexProduct].FinalDayClose + AppResources.EmbeddedStringTable.ReadString(48989) + exchangeBooks[indexForExchange].ScripRecords[indexProduct].PriceChange;
                AddQuoteRow(false, message, indexForExchange, indexProduct);
            }

            // Fires only while the book's ExchangeStatus is nesOpen and the first depth entry's
            // RawScalar is exactly 0. The next check does the same with RawAngle. Depth must hold
            // at least one entry.
            if (optionCheckBox10.Checked && exchangeBooks[indexForExchange].ScripRecords[indexProduct].Depth[0].RawScalar == 0f && exchangeBooks[indexForExchange].ExchangeStatus == TNewExchangeStatus.nesOpen)
            {
                message = AppResources.EmbeddedStringTable.ReadString(50263);
                AddQuoteRow(false, message, indexForExchange, indexProduct);
            }

            if (optionCheckBox09.Checked && exchangeBooks[indexForExchange].ScripRecords[indexProduct].Depth[0].RawAngle == 0f && exchangeBooks[indexForExchange].ExchangeStatus == TNewExchangeStatus.nesOpen)
            {
                message = AppResources.EmbeddedStringTable.ReadString(50282);
                AddQuoteRow(true, message, indexForExchange, indexProduct);
            }

            // Alignment is reapplied on every call that gets past the early exits, whether or not
            // a row was added. Columns 0 and 3 are left unchanged, and grid needs at least seven
            // columns.
            grid.Columns[1].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            grid.Columns[2].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            grid.Columns[4].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            grid.Columns[5].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            grid.Columns[6].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
        }
    }
}
