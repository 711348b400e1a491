namespace ColorPickerUi
{
    using System;
    using System.Windows.Forms;

    internal partial class ColorPickerForm : Form
    {
        // Apply of the Strategy_Pro page: the reverse of PopulateControls, into the study's record
        // (signal studies into Header47/Header108, money/stop/rule settings into Variant243H).
        internal void StoreStrategySettings(ref PackedRecord OptionValues)
        {
            DateTime anchor = new DateTime(1980, 1, 1);
            StoreSignal(this.Details.FirstStudy, ref OptionValues.Header47.SecondIndex, ref OptionValues.Header108.SecondIndex);
            StoreSignal(this.Details.FirstField, ref OptionValues.Header47.FourthIndex, ref OptionValues.Header108.FourthIndex);
            StoreSignal(this.Details.FirstAlign, ref OptionValues.Header47.AlignSelector, ref OptionValues.Header108.AlignSelector);
            StoreSignal(this.Details.FirstSpacing, ref OptionValues.Header47.BarSpacing, ref OptionValues.Header108.BarSpacing);
            StoreSignal(this.Details.SecondStudy, ref OptionValues.Header47.ChoiceNine, ref OptionValues.Header108.ChoiceNine);
            StoreSignal(this.Details.SecondField, ref OptionValues.Header47.ActionSelector, ref OptionValues.Header108.ActionSelector);
            StoreSignal(this.Details.SecondChannel, ref OptionValues.Header47.ChannelIndex, ref OptionValues.Header108.ChannelIndex);
            StoreSignal(this.Details.SecondSpacing, ref OptionValues.Header47.NinthIndex, ref OptionValues.Header108.NinthIndex);
            StoreSignal(this.Details.ScriptSignals, ref OptionValues.Header47.FifteenthIndex, ref OptionValues.Header108.FifteenthIndex);
            StoreSignal(this.Details.TradeFilter, ref OptionValues.Header47.SixteenthIndex, ref OptionValues.Header108.SixteenthIndex);
            OptionValues.Header47.FirstIndex = (ushort)Math.Max(0, this.Details.Window.SelectedIndex);
            OptionValues.Header47.ThirdIndex = (ushort)Math.Max(0, this.Details.Comparison.SelectedIndex);
            OptionValues.Header47.FifthComboIndex = (ushort)Math.Max(0, this.Details.Decision.SelectedIndex);
            OptionValues.Header47.ChoiceEight = (ushort)Math.Max(0, this.Details.ExpressionEntry.SelectedIndex);
            OptionValues.Header47.ChoiceTen = (ushort)Math.Max(0, this.Details.DateCounter.SelectedIndex);
            OptionValues.Header47.ColorIndex = (ushort)Math.Max(0, this.Details.SecondColor.SelectedIndex);
            LegacyQuoteRecord s = OptionValues.Variant243H;
            s.Code = (byte)Math.Max(0, this.Details.PriceSource.SelectedIndex);
            s.High = (float)this.Details.HRel.Value;
            s.Open = (float)this.Details.VRel.Value;
            s.Low = (float)this.Details.PriceVit.Value;
            s.Close = (float)this.Details.PriceVini.Value;
            s.StopPrice = (float)this.Details.PriceHit.Value;
            s.Price = (float)this.Details.PriceHini.Value;
            s.IsMarket = (byte)Math.Max(0, this.Details.LenSI.SelectedIndex);
            s.Count = (int)this.Details.LengthInput.Value;
            s.Quantity = (int)this.Details.PeriodInput.Value;
            s.Tolerance = (float)this.Details.ThresholdInput.Value;
            s.Bucket = Convert.ToByte(this.Details.ShowLabels.Checked);
            s.Lane = Convert.ToByte(this.Details.ShowLines.Checked);
            s.Exchange = Convert.ToByte(this.Details.ShowMarkers.Checked);
            CalmeTra.FormStrategySettings f = this.Details.StrategyPanel.StrategySettings;
            s.BidRate = (float)f.Long_Postn_Size.Value;
            s.OfferRate = (float)f.Short_Postn_Size.Value;
            s.OfferQty = (int)f.StartBar.Value;
            s.Timestamp = (int)f.EndBar.Value;
            s.Sequence = (int)f.MaxHoldBars.Value;
            s.BidQty = (int)f.Qty_Near.Value;
            s.OrderId = (int)f.Long_Postn_Risk.Value;
            s.ExecId = (int)f.Short_Postn_Risk.Value;
            s.Level = Convert.ToByte(f.Fixed_Posn_Risk.Checked);
            s.Flag1 = Convert.ToByte(f.Fixed_Quantity.Checked);
            s.Version = (int)f.Quantity_Lots.Value;
            s.Limit = (float)f.Rnd_Trip_Transactn_Cost.Value;
            s.Flag2 = Convert.ToByte(f.ChkBoxAddPL.Checked);
            s.Flag3 = Convert.ToByte(f.Cosec_Loss_Trade.Checked);
            s.Reference = (int)f.StopAfterNoTrades.Value;
            s.IsStop = Convert.ToByte(f.conservativetrail_checkBox.Checked);
            s.IsReduce = Convert.ToByte(f.Agressivestop_checkBox.Checked);
            s.IsIoc = Convert.ToByte(f.Mentalstop.Checked);
            s.Route = Convert.ToByte(f.ignoreOppSig_checkBox.Checked);
            s.Venue = Convert.ToByte(f.afterstoptargethit_checkBox.Checked);
            s.Bid = (float)f.BreakevenTrigger.Value;
            s.Offer = (float)f.BreakevenStop.Value;
            s.Qualifier = Convert.ToByte(f.brkEven_checkBox.Checked);
            s.IsOpening = Convert.ToByte(f.startstoptrail_checkBox.Checked);
            s.IsClosing = Convert.ToByte(f.Ignoreindicator_checkBox.Checked);
            s.IsFok = Convert.ToByte(f.Net_Loss.Checked);
            s.AverageTrade = (float)f.NetLoss.Value;
            s.IsDay = (byte)Math.Max(0, f.Pricelow_comboBox.SelectedIndex);
            s.IsGtc = (byte)Math.Max(0, f.PriceHigh_comboBox.SelectedIndex);
            s.IsAuction = Convert.ToByte(f.ignoresat_checkBox.Checked);
            s.IsHidden = Convert.ToByte(f.nonewposbefr_checkBox.Checked);
            s.Retries = (int)(f.nonewposbfr_Time.Value - anchor).TotalSeconds;
            s.IsIceberg = Convert.ToByte(f.nonewposaftr_checkBox.Checked);
            s.Latency = (int)(f.nonewposaftr_Time.Value - anchor).TotalSeconds;
            s.IsPostOnly = Convert.ToByte(f.closePos_checkBox.Checked);
            s.Priority = (int)(f.closeat_Time.Value - anchor).TotalSeconds;
            OptionValues.Variant243H = s;
        }

        // combo of FillStudyList(kind 0): 0 None, 1..5 a price field, then "series|line label" items, stored as series + 4
        private static void StoreSignal(ComboBox combo, ref ushort slot, ref ushort line)
        {
            int selected = Math.Max(0, combo.SelectedIndex);
            slot = (ushort)selected;
            line = 0;
            string[] parts = selected < combo.Items.Count ? combo.Items[selected].ToString().Split('|') : new string[0];
            int series;
            if (parts.Length < 2 || !int.TryParse(parts[0], out series))
                return;
            slot = (ushort)(series + 4);
            for (int i = 0; i < selected; i++)
            {
                if (combo.Items[i].ToString().StartsWith(parts[0] + "|"))
                    line++;
            }
        }
    }
}
