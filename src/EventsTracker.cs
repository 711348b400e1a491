using AppResources = ColorPickerUi;
using System;
using System.Linq;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;

namespace CalmeTra
{
    public partial class EventsTracker : WeifenLuo.WinFormsUI.Docking.DockContent
    {
        internal void EvaluateAlerts(IBcastCompleteRec ibcastData)
        {
            int[] Filters =
            {
                'A' , 'G'
            };

            if (!Filters.Contains(ibcastData.ZJunk3))
                return;

            int indexForExchange = AppResources.ErrorLogger.GetExchangeIndex(ibcastData.ExchChar, ibcastData.ScripCode);

            int indexProduct = exchangeBooks[indexForExchange].GetProductLotIndex(ibcastData.ScripCode);

            if (indexProduct < 0) return;

            int[] absoluteValue = new int[] { 0, 2, 7 };

            string message;

            if (titleCheckBox.Checked)
            {
                if (!charOffsets.Contains(Tuple.Create(ibcastData.ExchChar, indexProduct)))
                {
                    return;
                }
            }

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

            if (ibcastData.ScripCode >= exchangeBooks[indexForExchange].MinimumTokenNumber && ibcastData.ScripCode <= exchangeBooks[indexForExchange].MaximumTokenNumber)
                return;

            if (limitCheckBox.Checked)
            {
                lowLimit = Convert.ToSingle(lowLimitTextBox.Text);
                highLimit = Convert.ToSingle(highLimitTextBox.Text);
                if (highLimit <= lowLimit)
                {
                    DialogResult dialogResult;
                    dialogResult = MessageBox.Show(AppResources.EmbeddedStringTable.ReadString(48210), AppResources.EmbeddedStringTable.ReadString(2293), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                if (lowLimit >= exchangeBooks[indexForExchange].Products[indexProduct].priorClose ||
                    highLimit < exchangeBooks[indexForExchange].Products[indexProduct].priorClose)
                    return;
            }

            if (alertEnableCheckBox.Checked)
            {
                alertValue = Convert.ToSingle(alertValueTextBox.Text);
                priceStep = Convert.ToSingle(Math.Round((double)(exchangeBooks[indexForExchange].Products[indexProduct].averageVolume * exchangeBooks[indexForExchange].Products[indexProduct].priorClose / 1e+07f), 2));

                if (alertValue >= priceStep)
                    return;
            }

            alertThreshold = UpdateTypicalPrice(ref exchangeBooks[indexForExchange].Products[indexProduct]);

            // Typical price of the prior session.
            double normAvg;
            if (exchangeBooks[indexForExchange].Products[indexProduct].priorHigh > 0f && exchangeBooks[indexForExchange].Products[indexProduct].priorLow > 0f && exchangeBooks[indexForExchange].Products[indexProduct].priorClose > 0f)
            {
                normAvg = Math.Round((double)((exchangeBooks[indexForExchange].Products[indexProduct].priorHigh + exchangeBooks[indexForExchange].Products[indexProduct].priorLow + exchangeBooks[indexForExchange].Products[indexProduct].priorClose) / 3f), 2);
            }
            else
            {
                normAvg = 0d;
            }

            if (CheckBoxAtHighOfDay.Checked && exchangeBooks[indexForExchange].Products[indexProduct].today.high > exchangeBooks[indexForExchange].Products[indexProduct].recordedHigh && exchangeBooks[indexForExchange].Products[indexProduct].previousLastPrice != exchangeBooks[indexForExchange].Products[indexProduct].today.low && exchangeBooks[indexForExchange].Products[indexProduct].recordedHigh != 0f
                && ibcastData.ZJunk3 == 'G')
            {
                message = AppResources.EmbeddedStringTable.ReadString(48919) + exchangeBooks[indexForExchange].Products[indexProduct].today.high;
                AddQuoteRow(true, message, indexForExchange, indexProduct);

                if (optionCheckBox08.Checked && exchangeBooks[indexForExchange].Products[indexProduct].today.high >= exchangeBooks[indexForExchange].Products[indexProduct].yearHigh && exchangeBooks[indexForExchange].Products[indexProduct].previousLastPrice != exchangeBooks[indexForExchange].Products[indexProduct].today.low && exchangeBooks[indexForExchange].Products[indexProduct].recordedHigh != 0f && absoluteValue.Contains(indexForExchange) && (!IsExcludedScrip(ibcastData)) && ibcastData.ZJunk3 == 'G')
                {
                    message = AppResources.EmbeddedStringTable.ReadString(48942) + exchangeBooks[indexForExchange].Products[indexProduct].yearHigh + AppResources.EmbeddedStringTable.ReadString(48989) + exchangeBooks[indexForExchange].Products[indexProduct].lastPrice;
                    AddQuoteRow(true, message, indexForExchange, indexProduct);
                }
            }

            if (CheckBoxAtLowOfDay.Checked && exchangeBooks[indexForExchange].Products[indexProduct].today.low < exchangeBooks[indexForExchange].Products[indexProduct].recordedLow && exchangeBooks[indexForExchange].Products[indexProduct].previousLastPrice != exchangeBooks[indexForExchange].Products[indexProduct].today.high && exchangeBooks[indexForExchange].Products[indexProduct].recordedLow != 0f
                && ibcastData.ZJunk3 == 'G')
            {
                message = AppResources.EmbeddedStringTable.ReadString(49016) + exchangeBooks[indexForExchange].Products[indexProduct].today.low;
                AddQuoteRow(false, message, indexForExchange, indexProduct);

                if (optionCheckBox07.Checked && exchangeBooks[indexForExchange].Products[indexProduct].today.low <= exchangeBooks[indexForExchange].Products[indexProduct].yearLow && exchangeBooks[indexForExchange].Products[indexProduct].previousLastPrice != exchangeBooks[indexForExchange].Products[indexProduct].today.high && exchangeBooks[indexForExchange].Products[indexProduct].yearLow != 0f && absoluteValue.Contains(indexForExchange) && (!IsExcludedScrip(ibcastData)) && ibcastData.ZJunk3 == 'G')
                {
                    message = AppResources.EmbeddedStringTable.ReadString(49037) + exchangeBooks[indexForExchange].Products[indexProduct].yearLow + AppResources.EmbeddedStringTable.ReadString(48989) + exchangeBooks[indexForExchange].Products[indexProduct].lastPrice;
                    AddQuoteRow(false, message, indexForExchange, indexProduct);
                }
            }

            if (openCheckBox.Checked && exchangeBooks[indexForExchange].Products[indexProduct].aboveHigh && exchangeBooks[indexForExchange].Products[indexProduct].aboveHighRaised == false)
            {
                message = AppResources.EmbeddedStringTable.ReadString(49082) + exchangeBooks[indexForExchange].Products[indexProduct].priorHigh;
                AddQuoteRow(true, message, indexForExchange, indexProduct);
                exchangeBooks[indexForExchange].Products[indexProduct].aboveHighRaised = true;
            }

            if (optionCheckBox13.Checked && exchangeBooks[indexForExchange].Products[indexProduct].belowLow && exchangeBooks[indexForExchange].Products[indexProduct].belowLowRaised == false)
            {
                message = AppResources.EmbeddedStringTable.ReadString(49147) + exchangeBooks[indexForExchange].Products[indexProduct].priorLow;
                AddQuoteRow(false, message, indexForExchange, indexProduct);
                exchangeBooks[indexForExchange].Products[indexProduct].belowLowRaised = true;
            }

            if (optionCheckBox12.Checked && exchangeBooks[indexForExchange].Products[indexProduct].aboveHigh && exchangeBooks[indexForExchange].Products[indexProduct].highCrossRaised == false && exchangeBooks[indexForExchange].Products[indexProduct].lastPrice > exchangeBooks[indexForExchange].Products[indexProduct].priorHigh && exchangeBooks[indexForExchange].Products[indexProduct].previousLastPrice < exchangeBooks[indexForExchange].Products[indexProduct].priorHigh)
            {
                message = AppResources.EmbeddedStringTable.ReadString(49214) + exchangeBooks[indexForExchange].Products[indexProduct].priorHigh + AppResources.EmbeddedStringTable.ReadString(49289) + exchangeBooks[indexForExchange].Products[indexProduct].lastPrice;
                AddQuoteRow(true, message, indexForExchange, indexProduct);
                exchangeBooks[indexForExchange].Products[indexProduct].highCrossRaised = true;
            }

            if (optionCheckBox11.Checked && exchangeBooks[indexForExchange].Products[indexProduct].belowLow && exchangeBooks[indexForExchange].Products[indexProduct].lowCrossRaised == false && exchangeBooks[indexForExchange].Products[indexProduct].lastPrice < exchangeBooks[indexForExchange].Products[indexProduct].priorLow && exchangeBooks[indexForExchange].Products[indexProduct].previousLastPrice > exchangeBooks[indexForExchange].Products[indexProduct].priorLow)
            {
                message = AppResources.EmbeddedStringTable.ReadString(49318) + exchangeBooks[indexForExchange].Products[indexProduct].priorLow + AppResources.EmbeddedStringTable.ReadString(49289) + exchangeBooks[indexForExchange].Products[indexProduct].lastPrice;
                AddQuoteRow(false, message, indexForExchange, indexProduct);
                exchangeBooks[indexForExchange].Products[indexProduct].lowCrossRaised = true;
            }

            if (optionCheckBox02.Checked && exchangeBooks[indexForExchange].Products[indexProduct].totalBuyQuantity > exchangeBooks[indexForExchange].Products[indexProduct].totalSellQuantity && exchangeBooks[indexForExchange].Products[indexProduct].totalSellQuantity != 0)
            {
                message = AppResources.EmbeddedStringTable.ReadString(49395) + exchangeBooks[indexForExchange].Products[indexProduct].totalBuyQuantity + AppResources.EmbeddedStringTable.ReadString(49458) + exchangeBooks[indexForExchange].Products[indexProduct].totalSellQuantity;
                AddQuoteRow(true, message, indexForExchange, indexProduct);
            }

            if (optionCheckBox01.Checked && exchangeBooks[indexForExchange].Products[indexProduct].totalBuyQuantity < exchangeBooks[indexForExchange].Products[indexProduct].totalSellQuantity && exchangeBooks[indexForExchange].Products[indexProduct].totalSellQuantity != 0)
            {
                message = AppResources.EmbeddedStringTable.ReadString(49483) + exchangeBooks[indexForExchange].Products[indexProduct].totalBuyQuantity + AppResources.EmbeddedStringTable.ReadString(49458) + exchangeBooks[indexForExchange].Products[indexProduct].totalSellQuantity;
                AddQuoteRow(false, message, indexForExchange, indexProduct);
            }

            if (optionCheckBox06.Checked && exchangeBooks[indexForExchange].Products[indexProduct].referencePrice != 0d && exchangeBooks[indexForExchange].Products[indexProduct].referencePrice > exchangeBooks[indexForExchange].Products[indexProduct].lastPrice && exchangeBooks[indexForExchange].Products[indexProduct].previousLastPrice > exchangeBooks[indexForExchange].Products[indexProduct].crossLevel)
            {
                message = AppResources.EmbeddedStringTable.ReadString(49546) + exchangeBooks[indexForExchange].Products[indexProduct].crossLevel.ToString();
                AddQuoteRow(true, message, indexForExchange, indexProduct);
            }

            if (optionCheckBox05.Checked && exchangeBooks[indexForExchange].Products[indexProduct].referencePrice != 0d && exchangeBooks[indexForExchange].Products[indexProduct].lastPrice > exchangeBooks[indexForExchange].Products[indexProduct].referencePrice && exchangeBooks[indexForExchange].Products[indexProduct].crossLevel > exchangeBooks[indexForExchange].Products[indexProduct].previousLastPrice)
            {
                message = AppResources.EmbeddedStringTable.ReadString(49587) + exchangeBooks[indexForExchange].Products[indexProduct].crossLevel.ToString();
                AddQuoteRow(false, message, indexForExchange, indexProduct);
            }

            if (optionCheckBox04.Checked && exchangeBooks[indexForExchange].Products[indexProduct].lastPrice != 0d && normAvg != 0d && normAvg > exchangeBooks[indexForExchange].Products[indexProduct].lastPrice && normAvg < exchangeBooks[indexForExchange].Products[indexProduct].previousLastPrice)
            {
                message = AppResources.EmbeddedStringTable.ReadString(49628) + normAvg.ToString() + AppResources.EmbeddedStringTable.ReadString(48989) + exchangeBooks[indexForExchange].Products[indexProduct].lastPrice;
                AddQuoteRow(true, message, indexForExchange, indexProduct);
            }

            if (optionCheckBox03.Checked && exchangeBooks[indexForExchange].Products[indexProduct].lastPrice != 0d && normAvg != 0d && normAvg < exchangeBooks[indexForExchange].Products[indexProduct].lastPrice && normAvg > exchangeBooks[indexForExchange].Products[indexProduct].previousLastPrice)
            {
                message = AppResources.EmbeddedStringTable.ReadString(49667) + normAvg.ToString() + AppResources.EmbeddedStringTable.ReadString(48989) + exchangeBooks[indexForExchange].Products[indexProduct].lastPrice;
                AddQuoteRow(false, message, indexForExchange, indexProduct);
            }

            openPrice = 2d * normAvg - exchangeBooks[indexForExchange].Products[indexProduct].priorLow;
            if (alertCheckBox04.Checked && exchangeBooks[indexForExchange].Products[indexProduct].lastPrice != 0d && normAvg != 0d && Math.Round(openPrice, 2) > exchangeBooks[indexForExchange].Products[indexProduct].lastPrice && Math.Round(openPrice, 2) < exchangeBooks[indexForExchange].Products[indexProduct].previousLastPrice)
            {
                message = AppResources.EmbeddedStringTable.ReadString(49706) + Math.Round(openPrice, 2).ToString() + AppResources.EmbeddedStringTable.ReadString(48989) + exchangeBooks[indexForExchange].Products[indexProduct].lastPrice;
                AddQuoteRow(true, message, indexForExchange, indexProduct);
            }

            highPrice = 2d * normAvg - exchangeBooks[indexForExchange].Products[indexProduct].priorHigh;
            if (alertCheckBox01.Checked && exchangeBooks[indexForExchange].Products[indexProduct].lastPrice != 0d && normAvg != 0d && Math.Round(highPrice, 2) < exchangeBooks[indexForExchange].Products[indexProduct].lastPrice && Math.Round(highPrice, 2) > exchangeBooks[indexForExchange].Products[indexProduct].previousLastPrice)
            {
                message = AppResources.EmbeddedStringTable.ReadString(49753) + Math.Round(highPrice, 2).ToString() + AppResources.EmbeddedStringTable.ReadString(48989) + exchangeBooks[indexForExchange].Products[indexProduct].lastPrice;
                AddQuoteRow(false, message, indexForExchange, indexProduct);
            }

            lowPrice = normAvg + (openPrice - highPrice);
            if (alertCheckBox03.Checked && exchangeBooks[indexForExchange].Products[indexProduct].lastPrice != 0d && normAvg != 0d && lowPrice < exchangeBooks[indexForExchange].Products[indexProduct].previousLastPrice && lowPrice > exchangeBooks[indexForExchange].Products[indexProduct].lastPrice)
            {
                message = AppResources.EmbeddedStringTable.ReadString(49794) + Math.Round(lowPrice, 2).ToString() + AppResources.EmbeddedStringTable.ReadString(48989) + exchangeBooks[indexForExchange].Products[indexProduct].lastPrice;
                AddQuoteRow(true, message, indexForExchange, indexProduct);
            }

            closePrice = normAvg - (openPrice - highPrice);
            if (alertCheckBox02.Checked && exchangeBooks[indexForExchange].Products[indexProduct].lastPrice != 0d && normAvg != 0d && closePrice > exchangeBooks[indexForExchange].Products[indexProduct].previousLastPrice && closePrice < exchangeBooks[indexForExchange].Products[indexProduct].lastPrice)
            {
                message = AppResources.EmbeddedStringTable.ReadString(49841) + Math.Round(closePrice, 2).ToString() + AppResources.EmbeddedStringTable.ReadString(48989) + exchangeBooks[indexForExchange].Products[indexProduct].lastPrice;
                AddQuoteRow(false, message, indexForExchange, indexProduct);
            }

            previousClose = exchangeBooks[indexForExchange].Products[indexProduct].priorHigh + 2d * (normAvg - exchangeBooks[indexForExchange].Products[indexProduct].priorLow);
            if (sortCheckBox02.Checked && exchangeBooks[indexForExchange].Products[indexProduct].lastPrice != 0d && normAvg != 0d && previousClose < exchangeBooks[indexForExchange].Products[indexProduct].previousLastPrice && previousClose > exchangeBooks[indexForExchange].Products[indexProduct].lastPrice)
            {
                message = AppResources.EmbeddedStringTable.ReadString(49882) + Math.Round(previousClose, 2).ToString() + AppResources.EmbeddedStringTable.ReadString(48989) + exchangeBooks[indexForExchange].Products[indexProduct].lastPrice;
                AddQuoteRow(true, message, indexForExchange, indexProduct);
            }

            averagePrice = exchangeBooks[indexForExchange].Products[indexProduct].priorLow - 2d * (exchangeBooks[indexForExchange].Products[indexProduct].priorHigh - normAvg);
            if (sortCheckBox01.Checked && exchangeBooks[indexForExchange].Products[indexProduct].lastPrice != 0d && normAvg != 0d && averagePrice > exchangeBooks[indexForExchange].Products[indexProduct].previousLastPrice && averagePrice < exchangeBooks[indexForExchange].Products[indexProduct].lastPrice)
            {
                message = AppResources.EmbeddedStringTable.ReadString(49929) + Math.Round(averagePrice, 2).ToString() + AppResources.EmbeddedStringTable.ReadString(48989) + exchangeBooks[indexForExchange].Products[indexProduct].lastPrice;
                AddQuoteRow(false, message, indexForExchange, indexProduct);
            }

            if (alertCheckBox07.Checked && exchangeBooks[indexForExchange].Products[indexProduct].depth[0].bidQuantity > Math.Max(500d, 0.05 * exchangeBooks[indexForExchange].Products[indexProduct].today.volume))
            {
                message = AppResources.EmbeddedStringTable.ReadString(49970) + exchangeBooks[indexForExchange].Products[indexProduct].depth[0].bidQuantity.ToString();
                AddQuoteRow(true, message, indexForExchange, indexProduct);
            }

            if (alertCheckBox05.Checked && exchangeBooks[indexForExchange].Products[indexProduct].depth[0].askQuantity > Math.Max(500d, 0.05 * exchangeBooks[indexForExchange].Products[indexProduct].today.volume))
            {
                message = AppResources.EmbeddedStringTable.ReadString(50001) + exchangeBooks[indexForExchange].Products[indexProduct].depth[0].askQuantity.ToString();
                AddQuoteRow(false, message, indexForExchange, indexProduct);
            }

            if (alertCheckBox06.Checked && exchangeBooks[indexForExchange].Products[indexProduct].lastTradedQuantity > Math.Max(500d, 0.02 * exchangeBooks[indexForExchange].Products[indexProduct].today.volume))
            {
                message = AppResources.EmbeddedStringTable.ReadString(50034) + exchangeBooks[indexForExchange].Products[indexProduct].lastTradedQuantity.ToString();
                AddQuoteRow(true, message, indexForExchange, indexProduct);
            }

            if (alertCheckBox08.Checked && exchangeBooks[indexForExchange].Products[indexProduct].volumeAlertRaised == false && exchangeBooks[indexForExchange].Products[indexProduct].today.volume > exchangeBooks[indexForExchange].Products[indexProduct].averageVolume && exchangeBooks[indexForExchange].Products[indexProduct].averageVolume != 0d)
            {
                message = AppResources.EmbeddedStringTable.ReadString(50061) + Convert.ToInt64(exchangeBooks[indexForExchange].Products[indexProduct].averageVolume).ToString();
                AddQuoteRow(true, message, indexForExchange, indexProduct);
                exchangeBooks[indexForExchange].Products[indexProduct].volumeAlertRaised = true;
            }

            if (detailCheckBox02.Checked && exchangeBooks[indexForExchange].Products[indexProduct].lastPrice != 0d && exchangeBooks[indexForExchange].Products[indexProduct].previousLastPrice > exchangeBooks[indexForExchange].Products[indexProduct].priorHigh && exchangeBooks[indexForExchange].Products[indexProduct].lastPrice < exchangeBooks[indexForExchange].Products[indexProduct].priorHigh)
            {
                message = AppResources.EmbeddedStringTable.ReadString(50130) + exchangeBooks[indexForExchange].Products[indexProduct].priorHigh + AppResources.EmbeddedStringTable.ReadString(50185) + exchangeBooks[indexForExchange].Products[indexProduct].lastPrice;
                AddQuoteRow(true, message, indexForExchange, indexProduct);
            }

            if (detailCheckBox01.Checked && exchangeBooks[indexForExchange].Products[indexProduct].lastPrice != 0d && exchangeBooks[indexForExchange].Products[indexProduct].previousLastPrice < exchangeBooks[indexForExchange].Products[indexProduct].priorLow && exchangeBooks[indexForExchange].Products[indexProduct].lastPrice > exchangeBooks[indexForExchange].Products[indexProduct].priorLow)
            {
                message = AppResources.EmbeddedStringTable.ReadString(50210) + exchangeBooks[indexForExchange].Products[indexProduct].priorLow + AppResources.EmbeddedStringTable.ReadString(48989) + exchangeBooks[indexForExchange].Products[indexProduct].lastPrice;
                AddQuoteRow(false, message, indexForExchange, indexProduct);
            }

            if (optionCheckBox10.Checked && exchangeBooks[indexForExchange].Products[indexProduct].depth[0].bidPrice == 0f && exchangeBooks[indexForExchange].Status == TNewExchangeStatus.nesOpen)
            {
                message = AppResources.EmbeddedStringTable.ReadString(50263);
                AddQuoteRow(false, message, indexForExchange, indexProduct);
            }

            if (optionCheckBox09.Checked && exchangeBooks[indexForExchange].Products[indexProduct].depth[0].askPrice == 0f && exchangeBooks[indexForExchange].Status == TNewExchangeStatus.nesOpen)
            {
                message = AppResources.EmbeddedStringTable.ReadString(50282);
                AddQuoteRow(true, message, indexForExchange, indexProduct);
            }

            grid.Columns[1].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            grid.Columns[2].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            grid.Columns[4].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            grid.Columns[5].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            grid.Columns[6].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
        }
    }
}
