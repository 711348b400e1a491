/*
 * Fills the picker form's lists and its results grid from fixed strings and chart state.
 * FillStudyList clears a combo box and fills it with one of eight fixed lists. For kind 0 it adds
 * fixed entries plus one entry per eligible chart series or series line, and it calls
 * BuildStudyLabel to name each line of a multi-line study. OnCategoryChanged fills the first
 * column of ResultsGrid with study names filtered by category, and OnGridKeyPress lets the user
 * jump to a row by typing its first characters. Fixed display text is read from
 * EmbeddedStringTable by numeric key, and chart data is read through the chartForm field.
 */
namespace ColorPickerUi
{
    using CalmeTra;
    using System;
    using System.Drawing;
    using System.Globalization;
    using System.Windows.Forms;

    internal partial class ColorPickerForm : Form
    {
        /// <summary>
        /// Clears ColorList, adds a Red entry and a Blue ColorInfo entry, each named by a table
        /// string, then selects the first entry; index 0 is valid only because two entries were
        /// added just before.
        /// </summary>
        internal void LoadColorChoices()
        {
            this.Controls.ColorList.Items.Clear();
            int num = this.Controls.ColorList.Items.Add(new TestColorPicker.ColorPicker.ColorInfo(EmbeddedStringTable.ReadString(0xb040), System.Drawing.Color.Red));
            int num2 = this.Controls.ColorList.Items.Add(new TestColorPicker.ColorPicker.ColorInfo(EmbeddedStringTable.ReadString(0xb051), System.Drawing.Color.Blue));
            this.Controls.ColorList.SelectedIndex = 0;
        }

        /// <summary>
        /// Shows this form modally with chartForm as its owner. Any exception raised while the
        /// dialog is shown is passed to ErrorLogger and not rethrown, so the caller gets no signal
        /// that it failed.
        /// </summary>
        internal void ShowChartDialog(FrmChartNew chart)
        {
            try
            {
                base.ShowDialog(this.chartForm);
            }
            catch (Exception exception)
            {
                ErrorLogger.LogError(exception);
            }
        }

        /// <summary>
        /// Replaces the items of target with the list chosen by listKind. A listKind outside 0 to 7
        /// leaves target empty, because the items are cleared before the switch. excludedIndex only
        /// matters for kind 0, where it keeps one series out of the list.
        /// </summary>
        internal void FillStudyList(ComboBox target, int listKind, int excludedIndex)
        {
            target.Items.Clear();
            switch (listKind)
            {
                // Kind 0 starts with six fixed entries, then appends the chart's studies.
                case 0:
                    target.Items.Add(EmbeddedStringTable.ReadString(0x3e61));
                    target.Items.Add(EmbeddedStringTable.ReadString(0x498c));
                    target.Items.Add(EmbeddedStringTable.ReadString(0x3e6a));
                    target.Items.Add(EmbeddedStringTable.ReadString(0x495e));
                    target.Items.Add(EmbeddedStringTable.ReadString(0x4976));
                    target.Items.Add(EmbeddedStringTable.ReadString(0x4293));
                    // The series scan starts at index 2, so the first two series are never
                    // offered. A series is listed only when Flag14 is set and it is not the
                    // excluded one.
                    for (int i = 2; i < this.chartForm.Series.Length; i++)
                    {
                        if (this.chartForm.Series[i].Flag14 && (i != excludedIndex))
                        {
                            string item = this.chartForm.MakeStudyDesc(i);
                            // A study with one indicator line gets one entry using its
                            // description; a study with several lines gets one entry per line,
                            // labelled by BuildStudyLabel.
                            if (this.chartForm.Indicators[i].Count == 1)
                            {
                                if (!target.Items.Contains(item))
                                {
                                    // Entry text is the series index, a separator string from the
                                    // table, then the label; for series 3 it reads "3" + separator
                                    // + label.
                                    target.Items.Add(i + EmbeddedStringTable.ReadString(0x153) + item);
                                }
                            }
                            else
                            {
                                for (int m = 0; m < this.chartForm.Indicators[i].Count; m++)
                                {
                                    string str2 = this.BuildStudyLabel(i, m, item);
                                    // BuildStudyLabel returns null for lines it has no label for,
                                    // and those lines are left out of the list.
                                    if (str2 != null)
                                    {
                                        if (!target.Items.Contains(str2))
                                        {
                                            target.Items.Add(i + EmbeddedStringTable.ReadString(0x153) + str2);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    return;

                // Kinds 1 to 7 are fixed lists of two to seven table strings and use no chart
                // data.
                case 1:
                    target.Items.Add(EmbeddedStringTable.ReadString(0x164));
                    target.Items.Add(EmbeddedStringTable.ReadString(0x113));
                    target.Items.Add(EmbeddedStringTable.ReadString(0x161));
                    target.Items.Add(EmbeddedStringTable.ReadString(0x107));
                    target.Items.Add(EmbeddedStringTable.ReadString(0xe4));
                    target.Items.Add(EmbeddedStringTable.ReadString(0xe9));
                    return;

                case 2:
                    target.Items.Add(EmbeddedStringTable.ReadString(0xb066));
                    target.Items.Add(EmbeddedStringTable.ReadString(0xb06d));
                    target.Items.Add(EmbeddedStringTable.ReadString(0xb076));
                    return;

                case 3:
                    target.Items.Add(EmbeddedStringTable.ReadString(0xb081));
                    target.Items.Add(EmbeddedStringTable.ReadString(0xb08c));
                    target.Items.Add(EmbeddedStringTable.ReadString(0xb095));
                    target.Items.Add(EmbeddedStringTable.ReadString(0xb0a4));
                    return;

                case 4:
                    target.Items.Add(EmbeddedStringTable.ReadString(0x53b3));
                    target.Items.Add(EmbeddedStringTable.ReadString(0x53c4));
                    target.Items.Add(EmbeddedStringTable.ReadString(0xb0b1));
                    target.Items.Add(EmbeddedStringTable.ReadString(0xb0be));
                    target.Items.Add(EmbeddedStringTable.ReadString(0xb0cd));
                    target.Items.Add(EmbeddedStringTable.ReadString(0xb0de));
                    target.Items.Add(EmbeddedStringTable.ReadString(0x62c8));
                    return;

                case 5:
                    target.Items.Add(EmbeddedStringTable.ReadString(0xb0eb));
                    target.Items.Add(EmbeddedStringTable.ReadString(0xb100));
                    target.Items.Add(EmbeddedStringTable.ReadString(0xb117));
                    return;

                case 6:
                    target.Items.Add(EmbeddedStringTable.ReadString(0x280a));
                    target.Items.Add(EmbeddedStringTable.ReadString(0x2801));
                    return;

                case 7:
                    target.Items.Add(EmbeddedStringTable.ReadString(0xb12c));
                    target.Items.Add(EmbeddedStringTable.ReadString(0x60cc));
                    target.Items.Add(EmbeddedStringTable.ReadString(0xb139));
                    target.Items.Add(EmbeddedStringTable.ReadString(0x1027));
                    target.Items.Add(EmbeddedStringTable.ReadString(0xb14a));
                    return;
            }
        }

        /// <summary>
        /// Names one line of a multi-line study as description plus a suffix string and the line
        /// number. The result starts as a table string chosen by the series' Byte87 value (0x56 or
        /// 80), or null for any other value. The switch then overwrites it for the study types it
        /// lists, and types not listed keep that starting value.
        /// </summary>
        public string BuildStudyLabel(int seriesIndex, int lineIndex, string description)
        {
            string str = null;
            if (this.chartForm.Series[seriesIndex].Byte87 == 0x56)
            {
                str = EmbeddedStringTable.ReadString(0xfdf);
            }
            if (this.chartForm.Series[seriesIndex].Byte87 == 80)
            {
                str = EmbeddedStringTable.ReadString(0xfec);
            }
            switch ((TNewStudies) this.chartForm.Series[seriesIndex].StudyType)
            {
                case TNewStudies.Two_Averages:
                case TNewStudies.Three_Averages:
                    str = description + EmbeddedStringTable.ReadString(0xb15b) + lineIndex;
                    break;

                case TNewStudies.ATR_Band:
                case TNewStudies.Band_Bollinger:
                case TNewStudies.RSI_Up_Down_Average:
                    if (lineIndex == 0)
                    {
                        str = description + EmbeddedStringTable.ReadString(0xb166) + lineIndex;
                    }
                    else
                    {
                        str = description + EmbeddedStringTable.ReadString(0xb175) + lineIndex;
                    }
                    break;

                case TNewStudies.High_Low_Band:
                    if (lineIndex == 0)
                    {
                        str = description + EmbeddedStringTable.ReadString(0xb184) + lineIndex;
                    }
                    else
                    {
                        str = description + EmbeddedStringTable.ReadString(0xb175) + lineIndex;
                    }
                    break;

                case TNewStudies.Keltner_Channel:
                    str = description + EmbeddedStringTable.ReadString(0xb193) + lineIndex;
                    break;

                case TNewStudies.Avg_Directional_Movement:
                case TNewStudies.Commodity_Channel_Index:
                    str = description + EmbeddedStringTable.ReadString(0xb19c) + lineIndex;
                    break;

                case TNewStudies.Q_Stick:
                case TNewStudies.Rate_of_Change_Abs:
                case TNewStudies.Rate_of_Change_Percent:
                case TNewStudies.Trix:
                case TNewStudies.Relative_Strength_Index:
                case TNewStudies.Stochastics:
                case TNewStudies.Relative_Strength_Index_Cutler:
                case TNewStudies.MACD_Histogram:
                case TNewStudies.MACD:
                    if (lineIndex == 0)
                    {
                        str = description + EmbeddedStringTable.ReadString(0xb19c) + lineIndex;
                    }
                    else
                    {
                        str = description + EmbeddedStringTable.ReadString(0xb15b) + lineIndex;
                    }
                    break;

                case TNewStudies.Super_Trend_Buy_Sell_Lines:
                    if (lineIndex == 0)
                    {
                        str = description + EmbeddedStringTable.ReadString(0xb1a9) + lineIndex;
                    }
                    else
                    {
                        str = description + EmbeddedStringTable.ReadString(0xb1b4) + lineIndex;
                    }
                    break;

                case TNewStudies.Anding_of_Signals:
                case TNewStudies.Oring_Signals:
                case TNewStudies.Signal_Crossover:
                case TNewStudies.Signal_Last:
                case TNewStudies.Signal_Reentry:
                case TNewStudies.Signal_Overbought_Sold:
                case TNewStudies.Not_Of_Signal:
                case TNewStudies.Signal_Bollinger_Fast:
                case TNewStudies.Signal_Bollinger_Slow:
                case TNewStudies.Island_Reversal:
                case TNewStudies.Average_CrossOver:
                case TNewStudies.Signal_MACD_Crossing_Average:
                case TNewStudies.Signal_MACD_Crossing_Zero:
                case TNewStudies.Signal_Two_Avg_Crossover:
                case TNewStudies.Signal_Key_Reveral:
                case TNewStudies.Signal_Key_Reveral_Major:
                case TNewStudies.Signal_Parabolic_SAR:
                case TNewStudies.Signal_Range_Breakout:
                case TNewStudies.Signal_RSI_Cutting_Avg:
                case TNewStudies.Signal_RSI_Over_Bought_Sell:
                case TNewStudies.Signal_SuperTrend:
                case TNewStudies.Is_SuperTrend_Bearish:
                case TNewStudies.Is_SuperTrend_Bullish:
                case TNewStudies.Saudagar_ATT:
                case TNewStudies.Signal_Runaway_Gap:
                case TNewStudies.Signal_Stoch_Crossing_Average:
                case TNewStudies.Signal_Stoch_Over_Bought_Sell:
                case TNewStudies.Last_Signal_To_Rate:
                case TNewStudies.Last_Two_Singals_To_Rate:
                case TNewStudies.Highest_Rate_Bet_2_Signals:
                case TNewStudies.Lowest_Rate_Bet_2_Signals:
                case TNewStudies.Volatility_Trail_StopLoss_in_Rs:
                    if (lineIndex == 0)
                    {
                        str = description;
                    }
                    break;
            }
            return str;
        }

        /// <summary>
        /// Type-ahead search over ResultsGrid. Letters and digits build a search buffer in
        /// ThemeText. The first row whose named cell starts with that buffer, ignoring case under
        /// the invariant culture, is selected and scrolled into view. Other keys are ignored, and
        /// exceptions are logged rather than thrown.
        /// </summary>
        private void OnGridKeyPress(object sender, KeyPressEventArgs e)
        {
            try
            {
                if (char.IsLetterOrDigit(e.KeyChar))
                {
                    DateTime now = DateTime.Now;
                    // A pause of 1.5 seconds or more since LastUpdated starts a new search.
                    // LastUpdated moves only on a match, so after a key with no match the pause is
                    // still counted from the last match. For example, typing "r" then "s" within
                    // 1.5 s searches for "rs".
                    if ((now - this.LastUpdated).TotalSeconds >= 1.5)
                    {
                        this.ThemeText = string.Empty;
                    }
                    this.ThemeText = this.ThemeText + e.KeyChar;
                    // Rows with a null cell value are skipped. The scan stops at the first match,
                    // so an earlier row wins over later rows with the same prefix.
                    for (int i = 0; i < this.ResultsGrid.Rows.Count; i++)
                    {
                        if ((this.ResultsGrid.Rows[i].Cells[EmbeddedStringTable.ReadString(0x4794)].Value != null) && this.ResultsGrid.Rows[i].Cells[EmbeddedStringTable.ReadString(0x4794)].Value.ToString().StartsWith(this.ThemeText, true, CultureInfo.InvariantCulture))
                        {
                            this.ResultsGrid.ClearSelection();
                            this.ResultsGrid.Rows[i].Cells[EmbeddedStringTable.ReadString(0x4794)].Selected = true;
                            this.ResultsGrid.FirstDisplayedScrollingRowIndex = i;
                            this.ResultsGrid.Refresh();
                            this.LastUpdated = now;
                            break;
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                ErrorLogger.LogError(exception);
            }
        }

        /// <summary>
        /// Lists in column 0 of ResultsGrid the studies that belong to the chosen category. The
        /// category text becomes an enum name by replacing spaces with underscores and one table
        /// string with another, and it is then parsed case-sensitively. Only studies other than
        /// None for which IsStudySupported returns false are listed.
        /// </summary>
        private void OnCategoryChanged(object sender, EventArgs e)
        {
            TNewStudiesCategories categories;
            string strA = this.CategoryBox.Text.ToString().Replace(' ', '_').Replace(EmbeddedStringTable.ReadString(0x177), EmbeddedStringTable.ReadString(0x9f60));
            if (TNewStudiesCategories.TryParse(strA, out categories))
            {
                // A category's numeric value marks the start of its range. A study belongs to it
                // when the study's value runs from that value to 1000 above it, inclusive; for
                // example, a category of 2000 takes studies 2000 through 3000.
                int num = (int) categories;
                this.StudyCount = 0;
                foreach (TNewStudies studies in Enum.GetValues(typeof(TNewStudies)))
                {
                    if ((studies != TNewStudies.None) && !this.IsStudySupported(studies))
                    {
                        int num2 = (int) studies;
                        if ((num2 >= num) && (num2 <= (num + 0x3e8)))
                        {
                            this.StudyCount++;
                        }
                    }
                }
                // The first pass only counts matches, so RowCount can be set before filling. Both
                // passes use the same test, so num3 never reaches RowCount.
                int num3 = 0;
                this.ResultsGrid.RowCount = this.StudyCount;
                foreach (TNewStudies studies2 in Enum.GetValues(typeof(TNewStudies)))
                {
                    if ((studies2 != TNewStudies.None) && !this.IsStudySupported(studies2))
                    {
                        int num4 = (int) studies2;
                        if ((num4 >= num) && (num4 <= (num + 0x3e8)))
                        {
                            // Display names reverse the parse mapping: underscores become spaces,
                            // and the second table string is turned back into the first.
                            this.ResultsGrid[0, num3].Value = studies2.ToString().Replace('_', ' ').Replace(EmbeddedStringTable.ReadString(0x9f60), EmbeddedStringTable.ReadString(0x177));
                            num3++;
                        }
                    }
                }
            }
            else
            {
                // Text that fails to parse and equals this table string leaves the grid as it is.
                // Any other unparsed text lists every study that passes the same filter, with no
                // category range.
                if (strA == EmbeddedStringTable.ReadString(0x93b1))
                {
                    return;
                }
                this.StudyCount = Enum.GetNames(typeof(TNewStudies)).Length;
                int num5 = 0;
                // RowCount is first set to one less than the number of enum names, leaving room
                // for every name except None, then trimmed to the rows actually filled. StudyCount
                // keeps the full name count.
                this.ResultsGrid.RowCount = this.StudyCount - 1;
                foreach (TNewStudies studies3 in Enum.GetValues(typeof(TNewStudies)))
                {
                    if ((studies3 != TNewStudies.None) && !this.IsStudySupported(studies3))
                    {
                        this.ResultsGrid[0, num5].Value = studies3.ToString().Replace('_', ' ').Replace(EmbeddedStringTable.ReadString(0x9f60), EmbeddedStringTable.ReadString(0x177));
                        num5++;
                    }
                }
                this.ResultsGrid.RowCount = num5;
            }
        }
    }
}
