/*
 * Reads the study dialog's controls into form properties and asks the chart form to build a study
 * chart, then resets and closes the dialog. The apply handler acts only when IsDirty is false. It
 * returns early if the status label is empty. Otherwise it parses a series of combo boxes whose
 * text is either plain or pipe-delimited, reads grid, date, width and colour settings, and passes
 * the study kind, row, two colours, chart type and filter byte to chartForm.Create_StudiesChart.
 * FindSeriesIndex does a separate search over chartForm.lstEnumNames and lstEnumRight to map a
 * flat index back to a group position and an index within that group.
 */
using CalmeTra;
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;
namespace ColorPickerUi
{
    internal partial class ColorPickerForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Any exception is logged and swallowed, so a failure before Close leaves the dialog open
        /// with whatever properties were already assigned.
        /// </summary>
        private void ApplyButtonClick(object sender, EventArgs e)
        {
            string[] arrTemp;
            // Added to the leading number of every pipe-delimited combo text, so a text starting
            // with "3|" gives 7, while plain texts use SelectedIndex without this shift.
            int iLengthDiff = 4;
            // ChartType is reset before parsing so that, when the parameter combo has no
            // selection, the chart is built with None.
            ChartType = CalmeTra.chartTypes1.None;

            try
            {
                Color str_studyColor;
                Color str_studyColor_2_Level;
                bool has_Parsed;
                string v_PlotTyp_strIndicator;
                byte globUpDownVal;

                if (!IsDirty)
                {
                    PreviousRow = GetSingleRadioIndex(Controls.grpStudies);

                    // Returning here skips ResetControls and Close, so the dialog stays open;
                    // PreviousRow has already been updated.
                    if (StatusLabel.Text == "")
                        return;

                    StartDateText = Controls.txtStartDate.Text;
                    EndDateText = Controls.txtEndDate.Text;
                    SymbolText = Controls.txtSymbol.Text;
                    ExchangeText = Controls.txtExchange.Text;
                    FilterText = Controls.txtFilter.Text;
                    SortText = Controls.txtSort.Text;
                    GroupText = Controls.txtGroup.Text;
                    ColorSchemeText = Controls.txtColorScheme.Text;
                    FontText = Controls.txtFont.Text;
                    LayoutText = Controls.txtLayout.Text;

                    // Pipe parsing, repeated for each combo below: "3|x|20" splits into three
                    // parts, giving FirstIndex = 3 + 4 = 7 and BaseOffset = 20; "3|x" has two
                    // parts and leaves BaseOffset at 0; text with no pipe, including empty text,
                    // splits into one part and takes SelectedIndex. A non-numeric first or third
                    // part makes Convert.ToInt32 throw, which ends the handler in the catch block.
                    arrTemp = Controls.FirstIndex.Text.Split('|');
                    if (arrTemp.Length > 1)
                    {
                        FirstIndex = System.Convert.ToInt32(arrTemp[0]) + iLengthDiff;
                        RedChannel = GetSuffixCode(arrTemp);
                        BaseOffset = 0;
                        // The third part is read only when there are at least three parts and the
                        // last part differs from both table strings; otherwise the value keeps the
                        // 0 set just above.
                        if (!(arrTemp.Length <= 2) && System.Convert.ToString(arrTemp[arrTemp.Length - 1]) != EmbeddedStringTable.ReadString(9531) && System.Convert.ToString(arrTemp[arrTemp.Length - 1]) != EmbeddedStringTable.ReadString(9039))
                        {
                            BaseOffset = System.Convert.ToInt32(arrTemp[2]);
                        }
                    }
                    else
                        FirstIndex = Controls.FirstIndex.SelectedIndex;

                    // Same scheme as the first combo, feeding SecondIndex, GreenChannel and
                    // Length.
                    arrTemp = Controls.SecondIndex.Text.Split('|');
                    if (arrTemp.Length > 1)
                    {
                        SecondIndex = System.Convert.ToInt32(arrTemp[0]) + iLengthDiff;
                        GreenChannel = GetSuffixCode(arrTemp);
                        Length = 0;
                        if (!(arrTemp.Length <= 2) && System.Convert.ToString(arrTemp[arrTemp.Length - 1]) != EmbeddedStringTable.ReadString(9531) && System.Convert.ToString(arrTemp[arrTemp.Length - 1]) != EmbeddedStringTable.ReadString(9039))
                        {
                            Length = System.Convert.ToInt32(arrTemp[2]);
                        }
                    }
                    else
                        SecondIndex = Controls.SecondIndex.SelectedIndex;

                    // Same scheme, feeding ThirdIndex, BlueChannel and Weight.
                    arrTemp = Controls.ThirdIndex.Text.Split('|');
                    if (arrTemp.Length > 1)
                    {
                        ThirdIndex = System.Convert.ToInt32(arrTemp[0]) + iLengthDiff;
                        BlueChannel = GetSuffixCode(arrTemp);
                        Weight = 0;
                        if (!(arrTemp.Length <= 2) && System.Convert.ToString(arrTemp[arrTemp.Length - 1]) != EmbeddedStringTable.ReadString(9531) && System.Convert.ToString(arrTemp[arrTemp.Length - 1]) != EmbeddedStringTable.ReadString(9039))
                        {
                            Weight = System.Convert.ToInt32(arrTemp[2]);
                        }
                    }
                    else
                        ThirdIndex = Controls.ThirdIndex.SelectedIndex;

                    arrTemp = Controls.FourthIndex.Text.Split('|');
                    if (arrTemp.Length > 1)
                    {
                        FourthIndex = System.Convert.ToInt32(arrTemp[0]) + iLengthDiff;
                        AlphaChannel = GetSuffixCode(arrTemp);
                        Rank = 0;
                        if (!(arrTemp.Length <= 2) && System.Convert.ToString(arrTemp[arrTemp.Length - 1]) != EmbeddedStringTable.ReadString(9531) && System.Convert.ToString(arrTemp[arrTemp.Length - 1]) != EmbeddedStringTable.ReadString(9039))
                        {
                            Rank = System.Convert.ToInt32(arrTemp[2]);
                        }
                    }
                    else
                        FourthIndex = Controls.FourthIndex.SelectedIndex;

                    // Same scheme, feeding FifthComboIndex, HueValue and FastPeriod; the remaining
                    // combos follow the identical pattern with their own target properties.
                    arrTemp = Controls.FifthComboIndex.Text.Split('|');
                    if (arrTemp.Length > 1)
                    {
                        FifthComboIndex = System.Convert.ToInt32(arrTemp[0]) + iLengthDiff;
                        HueValue = GetSuffixCode(arrTemp);
                        FastPeriod = 0;
                        if (!(arrTemp.Length <= 2) && System.Convert.ToString(arrTemp[arrTemp.Length - 1]) != EmbeddedStringTable.ReadString(9531) && System.Convert.ToString(arrTemp[arrTemp.Length - 1]) != EmbeddedStringTable.ReadString(9039))
                        {
                            FastPeriod = System.Convert.ToInt32(arrTemp[2]);
                        }
                    }
                    else
                        FifthComboIndex = Controls.FifthComboIndex.SelectedIndex;

                    arrTemp = Controls.AlignSelector.Text.Split('|');
                    if (arrTemp.Length > 1)
                    {
                        AlignSelector = System.Convert.ToInt32(arrTemp[0]) + iLengthDiff;
                        SaturationValue = GetSuffixCode(arrTemp);
                        SlowPeriod = 0;
                        if (!(arrTemp.Length <= 2) && System.Convert.ToString(arrTemp[arrTemp.Length - 1]) != EmbeddedStringTable.ReadString(9531) && System.Convert.ToString(arrTemp[arrTemp.Length - 1]) != EmbeddedStringTable.ReadString(9039))
                        {
                            SlowPeriod = System.Convert.ToInt32(arrTemp[2]);
                        }
                    }
                    else
                        AlignSelector = Controls.AlignSelector.SelectedIndex;

                    arrTemp = Controls.BarSpacing.Text.Split('|');
                    if (arrTemp.Length > 1)
                    {
                        BarSpacing = System.Convert.ToInt32(arrTemp[0]) + iLengthDiff;
                        BrightnessValue = GetSuffixCode(arrTemp);
                        SignalPeriod = 0;
                        if (!(arrTemp.Length <= 2) && System.Convert.ToString(arrTemp[arrTemp.Length - 1]) != EmbeddedStringTable.ReadString(9531) && System.Convert.ToString(arrTemp[arrTemp.Length - 1]) != EmbeddedStringTable.ReadString(9039))
                        {
                            SignalPeriod = System.Convert.ToInt32(arrTemp[2]);
                        }
                    }
                    else
                        BarSpacing = Controls.BarSpacing.SelectedIndex;

                    arrTemp = Controls.ChoiceEight.Text.Split('|');
                    if (arrTemp.Length > 1)
                    {
                        ChoiceEight = System.Convert.ToInt32(arrTemp[0]) + iLengthDiff;
                        ContrastValue = GetSuffixCode(arrTemp);
                        ShortPeriod = 0;
                        if (!(arrTemp.Length <= 2) && System.Convert.ToString(arrTemp[arrTemp.Length - 1]) != EmbeddedStringTable.ReadString(9531) && System.Convert.ToString(arrTemp[arrTemp.Length - 1]) != EmbeddedStringTable.ReadString(9039))
                        {
                            ShortPeriod = System.Convert.ToInt32(arrTemp[2]);
                        }
                    }
                    else
                        ChoiceEight = Controls.ChoiceEight.SelectedIndex;

                    arrTemp = Controls.ChoiceNine.Text.Split('|');
                    if (arrTemp.Length > 1)
                    {
                        ChoiceNine = System.Convert.ToInt32(arrTemp[0]) + iLengthDiff;
                        GammaValue = GetSuffixCode(arrTemp);
                        LongPeriod = 0;
                        if (!(arrTemp.Length <= 2) && System.Convert.ToString(arrTemp[arrTemp.Length - 1]) != EmbeddedStringTable.ReadString(9531) && System.Convert.ToString(arrTemp[arrTemp.Length - 1]) != EmbeddedStringTable.ReadString(9039))
                        {
                            LongPeriod = System.Convert.ToInt32(arrTemp[2]);
                        }
                    }
                    else
                        ChoiceNine = Controls.ChoiceNine.SelectedIndex;

                    // When the text has at least three parts, the optional integer is always taken
                    // from the third part, even if the text has more than three parts.
                    arrTemp = Controls.ChoiceTen.Text.Split('|');
                    if (arrTemp.Length > 1)
                    {
                        ChoiceTen = System.Convert.ToInt32(arrTemp[0]) + iLengthDiff;
                        OpacityByte = GetSuffixCode(arrTemp);
                        SmoothingPeriod = 0;
                        if (!(arrTemp.Length <= 2) && System.Convert.ToString(arrTemp[arrTemp.Length - 1]) != EmbeddedStringTable.ReadString(9531) && System.Convert.ToString(arrTemp[arrTemp.Length - 1]) != EmbeddedStringTable.ReadString(9039))
                        {
                            SmoothingPeriod = System.Convert.ToInt32(arrTemp[2]);
                        }
                    }
                    else
                        ChoiceTen = Controls.ChoiceTen.SelectedIndex;

                    arrTemp = Controls.ActionSelector.Text.Split('|');
                    if (arrTemp.Length > 1)
                    {
                        ActionSelector = System.Convert.ToInt32(arrTemp[0]) + iLengthDiff;
                        ShadeByte = GetSuffixCode(arrTemp);
                        LookbackPeriod = 0;
                        if (!(arrTemp.Length <= 2) && System.Convert.ToString(arrTemp[arrTemp.Length - 1]) != EmbeddedStringTable.ReadString(9531) && System.Convert.ToString(arrTemp[arrTemp.Length - 1]) != EmbeddedStringTable.ReadString(9039))
                        {
                            LookbackPeriod = System.Convert.ToInt32(arrTemp[2]);
                        }
                    }
                    else
                        ActionSelector = Controls.ActionSelector.SelectedIndex;

                    arrTemp = Controls.ColorIndex.Text.Split('|');
                    if (arrTemp.Length > 1)
                    {
                        ColorIndex = System.Convert.ToInt32(arrTemp[0]) + iLengthDiff;
                        TintByte = GetSuffixCode(arrTemp);
                        EntryBar = 0;
                        if (!(arrTemp.Length <= 2) && System.Convert.ToString(arrTemp[arrTemp.Length - 1]) != EmbeddedStringTable.ReadString(9531) && System.Convert.ToString(arrTemp[arrTemp.Length - 1]) != EmbeddedStringTable.ReadString(9039))
                        {
                            EntryBar = System.Convert.ToInt32(arrTemp[2]);
                        }
                    }
                    else
                        ColorIndex = Controls.ColorIndex.SelectedIndex;

                    arrTemp = Controls.ChannelIndex.Text.Split('|');
                    if (arrTemp.Length > 1)
                    {
                        ChannelIndex = System.Convert.ToInt32(arrTemp[0]) + iLengthDiff;
                        EdgeByte = GetSuffixCode(arrTemp);
                        ExitBar = 0;
                        if (!(arrTemp.Length <= 2) && System.Convert.ToString(arrTemp[arrTemp.Length - 1]) != EmbeddedStringTable.ReadString(9531) && System.Convert.ToString(arrTemp[arrTemp.Length - 1]) != EmbeddedStringTable.ReadString(9039))
                        {
                            ExitBar = System.Convert.ToInt32(arrTemp[2]);
                        }
                    }
                    else
                        ChannelIndex = Controls.ChannelIndex.SelectedIndex;

                    // Last combo in the sequence; every block resets its third-part property to 0
                    // before the optional read, so a value from an earlier apply never carries
                    // over.
                    arrTemp = Controls.NinthIndex.Text.Split('|');
                    if (arrTemp.Length > 1)
                    {
                        NinthIndex = System.Convert.ToInt32(arrTemp[0]) + iLengthDiff;
                        FillByte = GetSuffixCode(arrTemp);
                        StopBar = 0;
                        if (!(arrTemp.Length <= 2) && System.Convert.ToString(arrTemp[arrTemp.Length - 1]) != EmbeddedStringTable.ReadString(9531) && System.Convert.ToString(arrTemp[arrTemp.Length - 1]) != EmbeddedStringTable.ReadString(9039))
                        {
                            StopBar = System.Convert.ToInt32(arrTemp[2]);
                        }
                    }
                    else
                        NinthIndex = Controls.NinthIndex.SelectedIndex;

                    // Grid settings are stored as raw selected indexes, so an empty selection
                    // stores -1.
                    UpperBound = GridController.FirstTypeCombo.SelectedIndex;
                    LowerBound = GridController.FirstModeCombo.SelectedIndex;
                    Multiplier = GridController.UpperChoiceCombo.SelectedIndex;
                    Offset = GridController.LowerChoiceCombo.SelectedIndex;
                    Opacity = GridController.SecondModeCombo.SelectedIndex;
                    Level = GridController.ThirdModeCombo.SelectedIndex;
                    HeaderColor = GridController.GreenBar.BackColor;
                    SelectionColor = GridController.RedBar.BackColor;
                    // ToOADate gives days since 30 December 1899 as a double, and the int cast
                    // drops the fractional time of day, so noon on a day and midnight of that day
                    // give the same number.
                    DateIndex = (int)Controls.DateIndex.Value.ToOADate();
                    ColumnWidth = (int)Controls.txtDateTo.Value.ToOADate();
                    // A null selected item converts to 0; a value above 255 makes Convert.ToByte
                    // throw.
                    chartForm.CandleForm.SeriesWidth = System.Convert.ToByte(Controls.comboSeriesWidth.SelectedItem);
                    // Selecting index 0 and then 1 is how the two colours are read, which leaves
                    // the combo on its second item when it has one. An empty list makes this
                    // assignment throw.
                    Controls.cboStudyColor1x.SelectedIndex = 0;
                    str_studyColor = Controls.cboStudyColor1x.SelectedItem.Color;
                    // White is the second colour whenever the combo holds only one item.
                    str_studyColor_2_Level = Color.White;

                    if (Controls.cboStudyColor1x.Items.Count > 1)
                    {
                        Controls.cboStudyColor1x.SelectedIndex = 1;
                        str_studyColor_2_Level = Controls.cboStudyColor1x.SelectedItem.Color;
                    }

                    has_Parsed = true;

                    // Both a selection and a non-empty list are needed before the chart type is
                    // parsed from the selected item's text.
                    if (Controls.cboParameter1x.SelectedIndex != -1 && Controls.cboParameter1x.Items.Count != 0)
                    {
                        v_PlotTyp_strIndicator = Controls.cboParameter1x.SelectedItem.ToString();
                        // On failure, TryParse writes the enum's default value into ChartType
                        // instead of leaving the None set at the start.
                        has_Parsed = Enum.TryParse(v_PlotTyp_strIndicator, out ChartType);
                    }

                    // The double cast keeps only the low eight bits in unchecked arithmetic, so a
                    // value above 255 wraps.
                    globUpDownVal = (byte)(int)StudyFilterState;

                    // These study kinds require PreviousRow to be at least 2.
                    if (StudyKind == CalmeTra.TNewStudies.MACD || StudyKind == CalmeTra.TNewStudies.MACD_Histogram || StudyKind == CalmeTra.TNewStudies.Band_Percentage
                      || StudyKind == CalmeTra.TNewStudies.Chande_Momentum_Oscillator || StudyKind == CalmeTra.TNewStudies.On_Balance_Volume)
                    {
                        // The message box is informational only; its result is not used, and
                        // PreviousRow is replaced with the last radio index before the chart is
                        // created.
                        if (PreviousRow < 2)
                        {
                            DialogResult input = MessageBox.Show("You must have 2 or more indicators active... You want to add?", "Must Have more than one Indicator", MessageBoxButtons.OK, MessageBoxIcon.Information);
                            PreviousRow = GetLastRadioIndex(Controls.grpStudies);
                        }
                    }

                    // Checked selects tab 1; otherwise tab 0.
                    if (Controls.ckAbsoluteRange.Checked)
                        ActiveTab = 1;
                    else
                    {
                        if (!Controls.ckAbsoluteRange.Checked)
                            ActiveTab = 0;
                    }

                    // The parsed chart type is narrowed to a byte, so its underlying value must
                    // fit in 0 to 255.
                    chartForm.Create_StudiesChart(StudyKind, PreviousRow, str_studyColor, str_studyColor_2_Level, (byte)(int)ChartType, globUpDownVal);
                }

                // These steps run whether or not IsDirty was set, so a dirty form closes without
                // creating a chart.
                ResetControls();
                Close();
                DefaultTitle = EmbeddedStringTable.ReadString(9024);
                Separator = ' ';
                CategoryBox.Select();
            }
            catch (Exception ep)
            {
                // Exceptions from parsing, conversion or chart creation all arrive here.
                ErrorLogger.LogError(ep);
            }
        }

        /// <summary>
        /// Searches the name groups starting at index 2 for the first group cc and position xx
        /// where cc + xx equals idx_Hourly - 4. It returns idx = cc + 4 and rightToUse = xx on a
        /// match. lstEnumRight must have an entry for every index below lstEnumNames.Length.
        /// </summary>
        internal void FindSeriesIndex(int idx_Hourly, out int idx, out int rightToUse)
        {
            // With two or fewer name groups the loop never runs, and both outputs stay 0.
            idx = 0;
            int baseIdx;
            string strTemp = "";
            rightToUse = 0;
            bool isOK = false;
            int cc = 2;

            // Groups 0 and 1 are never searched.
            while (cc < chartForm.lstEnumNames.Length)
            {
                baseIdx = idx_Hourly - 4;
                // This preset is what the caller gets when nothing matches: idx_Hourly - 8, with
                // rightToUse left at 0. Each new group overwrites it with the same value.
                idx = baseIdx - 4;
                int xx = 0;

                while (xx < chartForm.lstEnumRight[cc].Count)
                {
                    // An empty label ends the scan of this group early, so positions after it
                    // cannot match.
                    strTemp = BuildStudyLabel(cc, xx, "");
                    if (strTemp == "")
                        break;
                    // Example: idx_Hourly 10 gives baseIdx 6, which matches cc 2 at xx 4 if that
                    // group has at least five non-empty labels. This sets idx = 6 - 4 + 4 = 6 and
                    // rightToUse = 4.
                    if (baseIdx == cc + xx)
                    {
                        idx = baseIdx - xx + 4;
                        rightToUse = xx;
                        isOK = true;
                        break;
                    }

                    xx += 1;
                }

                // The first match wins, so the lowest group that reaches the target position is
                // chosen.
                if (isOK)
                    return;

                cc += 1;
            }
        }
    }
}
