/*
 * Loads one saved options record into the form's details tab and strategy settings panel. Each
 * combo box is first refilled by FillStudyList for the chosen series and only then given its
 * selection, because the saved values are positions or texts within those refilled lists. Study
 * and field selections come from Header47 and are applied only when the series' StudyType is above
 * zero. Numeric inputs, checkboxes and time pickers are set from Variant243H in every case. The
 * enum list, color combo and option radio group are refreshed last.
 */
namespace ColorPickerUi
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    internal partial class ColorPickerForm : Form
    {
        /// <summary>
        /// OptionValues supplies every stored selection and value. listKind and listValue go
        /// unchanged to PopulateEnumList. firstColor and secondColor become the two color combo
        /// entries. strategyIndex picks the series in chartForm.Series and is passed to every
        /// FillStudyList call.
        /// </summary>
        internal void PopulateControls(PackedRecord OptionValues, byte listKind, byte listValue, Color firstColor, Color secondColor, int strategyIndex)
        {
            // Base date for turning stored second counts into time picker values; for example,
            // 3600 seconds becomes 1 January 1980 at 01:00:00.
            DateTime anchor = new DateTime(1980, 1, 1);
            // The tab is cleared and the existing Details panel is added back, so the page holds
            // only that panel and it is reused rather than rebuilt.
            this.MainTabs.TabPages[1].Controls.Clear();
            this.MainTabs.TabPages[1].Controls.Add(this.Details);
            // Each list is filled before any SelectedIndex is set; setting an index on an empty or
            // shorter list would be out of range.
            FillStudyList(this.Details.FirstStudy, 0, strategyIndex);
            FillStudyList(this.Details.FirstField, 0, strategyIndex);
            FillStudyList(this.Details.FirstAlign, 0, strategyIndex);
            FillStudyList(this.Details.FirstSpacing, 0, strategyIndex);
            DateTime now;
            string str;
            // Saved selections apply only when the series has a study type above zero. Otherwise
            // the lists stay filled with whatever selection FillStudyList left.
            if (chartForm.Series[strategyIndex].StudyType > 0)
            {
                // A stored value below 5 maps to one fixed entry from the string table. From 5
                // upward, the value minus 4 and Header108's matching field are passed to
                // DescribeStudy to build the item text; for example, a stored 7 gives
                // DescribeStudy(3, ...).
                if (OptionValues.Header47.SecondIndex < 5)
                {
                    str = EmbeddedStringTable.ReadString(15969);
                }
                else
                {
                    str = DescribeStudy(OptionValues.Header47.SecondIndex - 4, OptionValues.Header108.SecondIndex);
                }
                // The study is chosen by matching text, not by position. IndexOf gives -1 when no
                // item matches, and -1 leaves the combo with no selection.
                this.Details.FirstStudy.SelectedIndex = this.Details.FirstStudy.Items.IndexOf(str);
                this.Details.FirstField.SelectedIndex = (int)OptionValues.Header47.FourthIndex;
                this.Details.FirstAlign.SelectedIndex = (int)OptionValues.Header47.AlignSelector;
                // A positive Header108.BarSpacing shifts the stored spacing index up by one. For
                // example, a stored 2 selects item 3 in that case and item 2 otherwise.
                if (OptionValues.Header108.BarSpacing <= 0)
                {
                    this.Details.FirstSpacing.SelectedIndex = (int)OptionValues.Header47.BarSpacing;
                }
                else
                {
                    this.Details.FirstSpacing.SelectedIndex = OptionValues.Header47.BarSpacing + 1;
                }
                this.Details.Window.SelectedIndex = (int)OptionValues.Header47.FirstIndex;
                this.Details.Comparison.SelectedIndex = (int)OptionValues.Header47.ThirdIndex;
                this.Details.Decision.SelectedIndex = (int)OptionValues.Header47.FifthComboIndex;
            }
            FillStudyList(this.Details.SecondStudy, 0, strategyIndex);
            FillStudyList(this.Details.SecondField, 0, strategyIndex);
            FillStudyList(this.Details.SecondChannel, 0, strategyIndex);
            FillStudyList(this.Details.SecondSpacing, 0, strategyIndex);
            if (chartForm.Series[strategyIndex].StudyType > 0)
            {
                // The second study follows the same rule as the first, using ChoiceNine: a fixed
                // entry below 5, otherwise DescribeStudy with the value minus 4.
                if (OptionValues.Header47.ChoiceNine < 5)
                {
                    str = EmbeddedStringTable.ReadString(15969);
                }
                else
                {
                    str = DescribeStudy(OptionValues.Header47.ChoiceNine - 4, OptionValues.Header108.ChoiceNine);
                }
                this.Details.SecondStudy.SelectedIndex = this.Details.SecondStudy.Items.IndexOf(str);
                this.Details.SecondField.SelectedIndex = (int)OptionValues.Header47.ActionSelector;
                this.Details.SecondChannel.SelectedIndex = (int)OptionValues.Header47.ChannelIndex;
                // The same one-place shift applies to the second spacing list when
                // Header108.NinthIndex is positive.
                if (OptionValues.Header108.NinthIndex <= 0)
                {
                    this.Details.SecondSpacing.SelectedIndex = (int)OptionValues.Header47.NinthIndex;
                }
                else
                {
                    this.Details.SecondSpacing.SelectedIndex = OptionValues.Header47.NinthIndex + 1;
                }
                this.Details.ExpressionEntry.SelectedIndex = (int)OptionValues.Header47.ChoiceEight;
                this.Details.DateCounter.SelectedIndex = (int)OptionValues.Header47.ChoiceTen;
                this.Details.SecondColor.SelectedIndex = (int)OptionValues.Header47.ColorIndex;
            }
            // The price settings are set whatever the study type is. The values pass through float
            // before decimal, and NumericUpDown.Value throws if the result falls outside the
            // control's Minimum to Maximum range.
            this.Details.PriceSource.SelectedIndex = (int)OptionValues.Variant243H.Code;
            this.Details.HRel.Value = (decimal)(float)OptionValues.Variant243H.High;
            this.Details.VRel.Value = (decimal)(float)OptionValues.Variant243H.Open;
            this.Details.PriceVit.Value = (decimal)(float)OptionValues.Variant243H.Low;
            this.Details.PriceVini.Value = (decimal)(float)OptionValues.Variant243H.Close;
            this.Details.PriceHit.Value = (decimal)(float)OptionValues.Variant243H.StopPrice;
            this.Details.PriceHini.Value = (decimal)(float)OptionValues.Variant243H.Price;
            this.Details.LenSI.SelectedIndex = (int)OptionValues.Variant243H.IsMarket;
            // The script signal list and the trade filter list are each refilled and then selected
            // under their own StudyType check.
            FillStudyList(this.Details.ScriptSignals, 0, strategyIndex);
            if (chartForm.Series[strategyIndex].StudyType > 0)
            {
                this.Details.ScriptSignals.SelectedIndex = (int)OptionValues.Header47.FifteenthIndex;
            }
            FillStudyList(this.Details.TradeFilter, 0, strategyIndex);
            if (chartForm.Series[strategyIndex].StudyType > 0)
            {
                this.Details.TradeFilter.SelectedIndex = (int)OptionValues.Header47.SixteenthIndex;
            }
            this.Details.LengthInput.Value = (decimal)OptionValues.Variant243H.Count;
            this.Details.PeriodInput.Value = (decimal)OptionValues.Variant243H.Quantity;
            this.Details.ThresholdInput.Value = (decimal)(float)OptionValues.Variant243H.Tolerance;
            // Convert.ToBoolean makes any nonzero number true, so these checkboxes are ticked for
            // any stored value other than zero.
            this.Details.ShowLabels.Checked = Convert.ToBoolean(OptionValues.Variant243H.Bucket);
            this.Details.ShowLines.Checked = Convert.ToBoolean(OptionValues.Variant243H.Lane);
            this.Details.ShowMarkers.Checked = Convert.ToBoolean(OptionValues.Variant243H.Exchange);
            this.Details.Priority.Value = (decimal)(float)OptionValues.Variant243H.Priority;
            this.Details.StrategyPanel.StrategySettings.Long_Postn_Size.Value = Convert.ToInt32(OptionValues.Variant243H.BidRate);
            this.Details.StrategyPanel.StrategySettings.Short_Postn_Size.Value = Convert.ToInt32(OptionValues.Variant243H.OfferRate);
            // A failure here, such as a bar number outside the control's range, is logged, and the
            // rest of the settings still load.
            try
            {
                // Start and end bars are loaded only when neither the start-date radio button nor
                // the end-date radio button is checked.
                if (!(StrategySettings.Startdate_radioButton.Checked || StrategySettings.endDate_radioButton.Checked))
                {
                    this.Details.StrategyPanel.StrategySettings.StartBar.Value = Convert.ToInt32(OptionValues.Variant243H.OfferQty);
                    this.Details.StrategyPanel.StrategySettings.EndBar.Value = Convert.ToInt32(OptionValues.Variant243H.Timestamp);
                }
            }
            catch (Exception x)
            {
                ErrorLogger.LogError(x);
            }
            this.Details.StrategyPanel.StrategySettings.MaxHoldBars.Value = Convert.ToInt32(OptionValues.Variant243H.Sequence);
            this.Details.StrategyPanel.StrategySettings.Qty_Near.Value = Convert.ToInt32(OptionValues.Variant243H.BidQty);
            this.Details.StrategyPanel.StrategySettings.Long_Postn_Risk.Value = Convert.ToInt32(OptionValues.Variant243H.OrderId);
            this.Details.StrategyPanel.StrategySettings.Short_Postn_Risk.Value = Convert.ToInt32(OptionValues.Variant243H.ExecId);
            this.Details.StrategyPanel.StrategySettings.Fixed_Posn_Risk.Checked = Convert.ToBoolean(OptionValues.Variant243H.Level);
            this.Details.StrategyPanel.StrategySettings.Fixed_Quantity.Checked = Convert.ToBoolean(OptionValues.Variant243H.Flag1);
            // When both Level and Flag1 are zero, neither the fixed-risk box nor the
            // fixed-quantity box was ticked above, so the fixed position size option is checked
            // instead.
            if (OptionValues.Variant243H.Level == 0 && OptionValues.Variant243H.Flag1 == 0)
            {
                this.Details.StrategyPanel.StrategySettings.Fixd_Posn_Size.Checked = true;
            }
            this.Details.StrategyPanel.StrategySettings.Quantity_Lots.Value = Convert.ToInt32(OptionValues.Variant243H.Version);
            this.Details.StrategyPanel.StrategySettings.Rnd_Trip_Transactn_Cost.Value = Convert.ToDecimal(OptionValues.Variant243H.Limit);
            this.Details.StrategyPanel.StrategySettings.ChkBoxAddPL.Checked = Convert.ToBoolean(OptionValues.Variant243H.Flag2);
            this.Details.StrategyPanel.StrategySettings.Cosec_Loss_Trade.Checked = Convert.ToBoolean(OptionValues.Variant243H.Flag3);
            this.Details.StrategyPanel.StrategySettings.StopAfterNoTrades.Value = Convert.ToInt32(OptionValues.Variant243H.Reference);
            this.Details.StrategyPanel.StrategySettings.conservativetrail_checkBox.Checked = Convert.ToBoolean(OptionValues.Variant243H.IsStop);
            this.Details.StrategyPanel.StrategySettings.Agressivestop_checkBox.Checked = Convert.ToBoolean(OptionValues.Variant243H.IsReduce);
            this.Details.StrategyPanel.StrategySettings.Mentalstop.Checked = Convert.ToBoolean(OptionValues.Variant243H.IsIoc);
            this.Details.StrategyPanel.StrategySettings.ignoreOppSig_checkBox.Checked = Convert.ToBoolean(OptionValues.Variant243H.Route);
            this.Details.StrategyPanel.StrategySettings.afterstoptargethit_checkBox.Checked = Convert.ToBoolean(OptionValues.Variant243H.Venue);
            this.Details.StrategyPanel.StrategySettings.BreakevenTrigger.Value = Convert.ToDecimal(OptionValues.Variant243H.Bid);
            this.Details.StrategyPanel.StrategySettings.BreakevenStop.Value = Convert.ToDecimal(OptionValues.Variant243H.Offer);
            this.Details.StrategyPanel.StrategySettings.brkEven_checkBox.Checked = Convert.ToBoolean(OptionValues.Variant243H.Qualifier);
            this.Details.StrategyPanel.StrategySettings.startstoptrail_checkBox.Checked = Convert.ToBoolean(OptionValues.Variant243H.IsOpening);
            this.Details.StrategyPanel.StrategySettings.Ignoreindicator_checkBox.Checked = Convert.ToBoolean(OptionValues.Variant243H.IsClosing);
            this.Details.StrategyPanel.StrategySettings.Net_Loss.Checked = Convert.ToBoolean(OptionValues.Variant243H.IsFok);
            this.Details.StrategyPanel.StrategySettings.NetLoss.Value = (decimal)OptionValues.Variant243H.AverageTrade;
            this.Details.StrategyPanel.StrategySettings.Pricelow_comboBox.SelectedIndex = (int)OptionValues.Variant243H.IsDay;
            this.Details.StrategyPanel.StrategySettings.PriceHigh_comboBox.SelectedIndex = (int)OptionValues.Variant243H.IsGtc;
            // A value of exactly 1 enables the no-new-positions-before time. Retries is read as
            // seconds after the anchor; for example, 34200 gives 09:30:00. For the D, W, Q, M, H
            // and Y chart periods the picker is first set from an OLE Automation date, but the
            // seconds-based assignment after the check sets its final value in every case.
            if (OptionValues.Variant243H.IsHidden == 1)
            {
                this.Details.StrategyPanel.StrategySettings.nonewposbefr_checkBox.Checked = Convert.ToBoolean(OptionValues.Variant243H.IsHidden);
                if (chartForm.FChartPeriod == 'D' || chartForm.FChartPeriod == 'W' || chartForm.FChartPeriod == 'Q' || chartForm.FChartPeriod == 'M' || chartForm.FChartPeriod == 'H' || chartForm.FChartPeriod == 'Y')
                {
                    this.Details.StrategyPanel.StrategySettings.nonewposbfr_Time.Value = DateTime.FromOADate((double)OptionValues.Variant243H.Retries);
                }
                now = anchor.AddSeconds((double)OptionValues.Variant243H.Retries);
                this.Details.StrategyPanel.StrategySettings.nonewposbfr_Time.Value = now;
            }
            else
            {
                // For any other value, the checkbox follows the field's truth value and the picker
                // shows a text from the string table instead of a time.
                this.Details.StrategyPanel.StrategySettings.nonewposbefr_checkBox.Checked = Convert.ToBoolean(OptionValues.Variant243H.IsHidden);
                this.Details.StrategyPanel.StrategySettings.nonewposbfr_Time.Text = EmbeddedStringTable.ReadString(44461);
            }
            // The no-new-positions-after time uses the same pattern, with IsIceberg as the switch
            // and Latency as the stored time.
            if (OptionValues.Variant243H.IsIceberg == 1)
            {
                this.Details.StrategyPanel.StrategySettings.nonewposaftr_checkBox.Checked = Convert.ToBoolean(OptionValues.Variant243H.IsIceberg);
                if (chartForm.FChartPeriod == 'D' || chartForm.FChartPeriod == 'W' || chartForm.FChartPeriod == 'Q' || chartForm.FChartPeriod == 'M' || chartForm.FChartPeriod == 'H' || chartForm.FChartPeriod == 'Y')
                {
                    this.Details.StrategyPanel.StrategySettings.nonewposaftr_Time.Value = DateTime.FromOADate((double)OptionValues.Variant243H.Latency);
                }
                now = anchor.AddSeconds((double)OptionValues.Variant243H.Latency);
                this.Details.StrategyPanel.StrategySettings.nonewposaftr_Time.Value = now;
            }
            else
            {
                this.Details.StrategyPanel.StrategySettings.nonewposaftr_checkBox.Checked = Convert.ToBoolean(OptionValues.Variant243H.IsIceberg);
                this.Details.StrategyPanel.StrategySettings.nonewposaftr_Time.Text = EmbeddedStringTable.ReadString(44494);
            }
            // The close-positions time uses the same pattern, with IsPostOnly as the switch and
            // Priority as the seconds value. Priority also fills the Priority input earlier in
            // this method.
            if (OptionValues.Variant243H.IsPostOnly == 1)
            {
                this.Details.StrategyPanel.StrategySettings.closePos_checkBox.Checked = Convert.ToBoolean(OptionValues.Variant243H.IsPostOnly);
                if (chartForm.FChartPeriod == 'D' || chartForm.FChartPeriod == 'W' || chartForm.FChartPeriod == 'Q' || chartForm.FChartPeriod == 'M' || chartForm.FChartPeriod == 'H' || chartForm.FChartPeriod == 'Y')
                {
                    this.Details.StrategyPanel.StrategySettings.closeat_Time.Value = DateTime.FromOADate((double)OptionValues.Variant243H.Priority);
                }
                now = anchor.AddSeconds((double)OptionValues.Variant243H.Priority);
                this.Details.StrategyPanel.StrategySettings.closeat_Time.Value = now;
            }
            else
            {
                this.Details.StrategyPanel.StrategySettings.closePos_checkBox.Checked = Convert.ToBoolean(OptionValues.Variant243H.IsPostOnly);
                this.Details.StrategyPanel.StrategySettings.closeat_Time.Text = EmbeddedStringTable.ReadString(44527);
            }
            // The enum list is refreshed from the listKind and listValue arguments and does not
            // depend on the record.
            PopulateEnumList(listKind, listValue);
            // The color combo is rebuilt with exactly two entries: index 0 pairs a table label
            // with firstColor, and index 1 pairs a table label with secondColor. The first entry
            // is then selected.
            Controls.ColorCombo.Items.Clear();
            Controls.ColorCombo.Items.Insert(0, new TestColorPicker.ColorPicker.ColorInfo(EmbeddedStringTable.ReadString(43762), firstColor));
            Controls.ColorCombo.Items.Insert(1, new TestColorPicker.ColorPicker.ColorInfo(EmbeddedStringTable.ReadString(43779), secondColor));
            Controls.ColorCombo.SelectedIndex = 0;
            // The radio button in OptionGroup is selected by position using the record's Byte8
            // value.
            CheckRadioByIndex(Controls.OptionGroup, OptionValues.Byte8);
        }
    }
}
