/*
 * Rebuilds the chart's study list and switches off one study while keeping its links to other
 * series consistent. DrawStudyLabels rewrites the list's labels from whichever entries of Series
 * are flagged active. ToggleStudy deactivates one active, removable entry. Optionally it first
 * releases the reference counts it holds on the series it points at and repoints any active series
 * that points at it. It then updates the axis it is drawn on and resets the chart. Both methods
 * share the Series array; ToggleStudy also reads isBusy and changes the axes entries.
 */
using System;
using System.Windows.Forms;
using ColorPickerUi;

namespace CalmeTra
{
    public partial class FrmChartNew : Form
    {
        /// <summary>
        /// Brings the study list's labels in line with the current set of active series; the rows'
        /// labels are cleared first, then each active series writes its own label.
        /// </summary>
        internal void DrawStudyLabels()
        {
            // Blanks the first studyCount rows, so a row whose series has since been deactivated
            // does not keep its old label.
            int num = 0;
            while (num < this.studyCount)
            {
                ColorPickerForm.ClearRadioText(this.ChartData.Controls.StudyList, num);
                num++;
            }
            // The second pass walks every Series entry, not just the first studyCount, and skips
            // any whose Flag14 is false.
            num = 0;
            while (num < this.Series.Length)
            {
                bool isActive = this.Series[num].Flag14;
                if (isActive)
                {
                    // The label text comes from MakeStudyDesc for this index; Byte8, the same
                    // value ToggleStudy uses to pick the series' axis, goes to AppendRadioText
                    // with it.
                    string sDesc = this.MakeStudyDesc(num);
                    ColorPickerForm.AppendRadioText(this.ChartData.Controls.StudyList, sDesc, this.Series[num].Byte8);
                }
                num++;
            }
        }

        /// <summary>
        /// Does nothing unless the series is both active (Flag14) and removable (Flag10); when it
        /// acts, it only ever clears Flag14. With unlinkDependents true it also undoes cross-series
        /// links in both directions before the series is switched off.
        /// </summary>
        internal void ToggleStudy(int studyIndex, bool unlinkDependents)
        {
            bool isActive = this.Series[studyIndex].Flag14;
            if (isActive)
            {
                bool removable = this.Series[studyIndex].Flag10;
                if (removable)
                {
                    // Returns at once when the apply button's caption equals string table entry
                    // 743 and no busy state is set; nothing is changed in that case.
                    bool locked = this.ChartData.ApplyButton.Text == EmbeddedStringTable.ReadString(743) && !this.isBusy;
                    if (locked)
                    {
                        return;
                    }
                    // Int100 counts how many other series' Header47 fields point at this one, as
                    // the decrement pass below shows. While busy, a series with a nonzero count is
                    // left active and only the message is shown. When not busy, a nonzero count
                    // does not block removal.
                    bool flag = this.Series[studyIndex].Int100 > 0 && this.isBusy;
                    if (flag)
                    {
                        DialogResult dialogResult = MessageBox.Show(this, EmbeddedStringTable.ReadString(12467), EmbeddedStringTable.ReadString(2293), MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                    }
                    else
                    {
                        // Skipping this block leaves the link fields and counts untouched, but the
                        // axis, flag and reset steps after it still run.
                        bool flag2 = unlinkDependents;
                        if (flag2)
                        {
                            // Each Header47 field stores a target series index plus 4, and values
                            // below 6 (targets 0 and 1) are not counted links. For example,
                            // FirstIndex 9 names Series[5], whose Int100 drops by one. FirstIndex
                            // 5 gives 1, which is less than 2, so it is skipped.
                            bool flag3 = this.Series[studyIndex].Header47.FirstIndex - 4 < 2;
                            if (!flag3)
                            {
                                PackedRecord[] series = this.Series;
                                int firstIndex = this.Series[studyIndex].Header47.FirstIndex;
                                // Releases this series' hold on its target; the subtraction has no
                                // lower bound, so a count already at zero would go negative.
                                series[firstIndex - 4].Int100 = series[firstIndex - 4].Int100 - 1;
                            }
                            // The same test and decrement repeat for each of the twenty Header47
                            // fields, one block per field. A series that names one target in two
                            // fields releases it twice, matching two holds.
                            flag3 = this.Series[studyIndex].Header47.SecondIndex - 4 < 2;
                            if (!flag3)
                            {
                                PackedRecord[] series = this.Series;
                                int secondIndex = this.Series[studyIndex].Header47.SecondIndex;
                                series[secondIndex - 4].Int100 = series[secondIndex - 4].Int100 - 1;
                            }
                            flag3 = this.Series[studyIndex].Header47.ThirdIndex - 4 < 2;
                            if (!flag3)
                            {
                                PackedRecord[] series = this.Series;
                                int thirdIndex = this.Series[studyIndex].Header47.ThirdIndex;
                                series[thirdIndex - 4].Int100 = series[thirdIndex - 4].Int100 - 1;
                            }
                            flag3 = this.Series[studyIndex].Header47.FourthIndex - 4 < 2;
                            if (!flag3)
                            {
                                PackedRecord[] series = this.Series;
                                int fourthIndex = this.Series[studyIndex].Header47.FourthIndex;
                                series[fourthIndex - 4].Int100 = series[fourthIndex - 4].Int100 - 1;
                            }
                            // Fields named for selectors, spacing or colour use the same plus-4
                            // encoding here, so any value of 6 or more in them is treated as a
                            // series link.
                            flag3 = this.Series[studyIndex].Header47.FifthComboIndex - 4 < 2;
                            if (!flag3)
                            {
                                PackedRecord[] series = this.Series;
                                int fifthComboIndex = this.Series[studyIndex].Header47.FifthComboIndex;
                                series[fifthComboIndex - 4].Int100 = series[fifthComboIndex - 4].Int100 - 1;
                            }
                            flag3 = this.Series[studyIndex].Header47.AlignSelector - 4 < 2;
                            if (!flag3)
                            {
                                PackedRecord[] series = this.Series;
                                int alignSelector = this.Series[studyIndex].Header47.AlignSelector;
                                series[alignSelector - 4].Int100 = series[alignSelector - 4].Int100 - 1;
                            }
                            flag3 = this.Series[studyIndex].Header47.BarSpacing - 4 < 2;
                            if (!flag3)
                            {
                                PackedRecord[] series = this.Series;
                                int barSpacing = this.Series[studyIndex].Header47.BarSpacing;
                                series[barSpacing - 4].Int100 = series[barSpacing - 4].Int100 - 1;
                            }
                            flag3 = this.Series[studyIndex].Header47.ChoiceEight - 4 < 2;
                            if (!flag3)
                            {
                                PackedRecord[] series = this.Series;
                                int choiceEight = this.Series[studyIndex].Header47.ChoiceEight;
                                series[choiceEight - 4].Int100 = series[choiceEight - 4].Int100 - 1;
                            }
                            flag3 = this.Series[studyIndex].Header47.ChoiceNine - 4 < 2;
                            if (!flag3)
                            {
                                PackedRecord[] series = this.Series;
                                int choiceNine = this.Series[studyIndex].Header47.ChoiceNine;
                                series[choiceNine - 4].Int100 = series[choiceNine - 4].Int100 - 1;
                            }
                            flag3 = this.Series[studyIndex].Header47.ChoiceTen - 4 < 2;
                            if (!flag3)
                            {
                                PackedRecord[] series = this.Series;
                                int choiceTen = this.Series[studyIndex].Header47.ChoiceTen;
                                series[choiceTen - 4].Int100 = series[choiceTen - 4].Int100 - 1;
                            }
                            // ActionSelector, ColorIndex and ChannelIndex follow the same rule;
                            // keep this list of fields identical to the one in the repointing loop
                            // below, or counts and links drift apart.
                            flag3 = this.Series[studyIndex].Header47.ActionSelector - 4 < 2;
                            if (!flag3)
                            {
                                PackedRecord[] series = this.Series;
                                int actionSelector = this.Series[studyIndex].Header47.ActionSelector;
                                series[actionSelector - 4].Int100 = series[actionSelector - 4].Int100 - 1;
                            }
                            flag3 = this.Series[studyIndex].Header47.ColorIndex - 4 < 2;
                            if (!flag3)
                            {
                                PackedRecord[] series = this.Series;
                                int colorIndex = this.Series[studyIndex].Header47.ColorIndex;
                                series[colorIndex - 4].Int100 = series[colorIndex - 4].Int100 - 1;
                            }
                            flag3 = this.Series[studyIndex].Header47.ChannelIndex - 4 < 2;
                            if (!flag3)
                            {
                                PackedRecord[] series = this.Series;
                                int channelIndex = this.Series[studyIndex].Header47.ChannelIndex;
                                series[channelIndex - 4].Int100 = series[channelIndex - 4].Int100 - 1;
                            }
                            flag3 = this.Series[studyIndex].Header47.NinthIndex - 4 < 2;
                            if (!flag3)
                            {
                                PackedRecord[] series = this.Series;
                                int ninthIndex = this.Series[studyIndex].Header47.NinthIndex;
                                series[ninthIndex - 4].Int100 = series[ninthIndex - 4].Int100 - 1;
                            }
                            flag3 = this.Series[studyIndex].Header47.FifteenthIndex - 4 < 2;
                            if (!flag3)
                            {
                                PackedRecord[] series = this.Series;
                                int fifteenthIndex = this.Series[studyIndex].Header47.FifteenthIndex;
                                series[fifteenthIndex - 4].Int100 = series[fifteenthIndex - 4].Int100 - 1;
                            }
                            flag3 = this.Series[studyIndex].Header47.SixteenthIndex - 4 < 2;
                            if (!flag3)
                            {
                                PackedRecord[] series = this.Series;
                                int sixteenthIndex = this.Series[studyIndex].Header47.SixteenthIndex;
                                series[sixteenthIndex - 4].Int100 = series[sixteenthIndex - 4].Int100 - 1;
                            }
                            flag3 = this.Series[studyIndex].Header47.SeventeenthIndex - 4 < 2;
                            if (!flag3)
                            {
                                PackedRecord[] series = this.Series;
                                int seventeenthIndex = this.Series[studyIndex].Header47.SeventeenthIndex;
                                series[seventeenthIndex - 4].Int100 = series[seventeenthIndex - 4].Int100 - 1;
                            }
                            flag3 = this.Series[studyIndex].Header47.EighteenthIndex - 4 < 2;
                            if (!flag3)
                            {
                                PackedRecord[] series = this.Series;
                                int eighteenthIndex = this.Series[studyIndex].Header47.EighteenthIndex;
                                series[eighteenthIndex - 4].Int100 = series[eighteenthIndex - 4].Int100 - 1;
                            }
                            flag3 = this.Series[studyIndex].Header47.NineteenthIndex - 4 < 2;
                            if (!flag3)
                            {
                                PackedRecord[] series = this.Series;
                                int nineteenthIndex = this.Series[studyIndex].Header47.NineteenthIndex;
                                series[nineteenthIndex - 4].Int100 = series[nineteenthIndex - 4].Int100 - 1;
                            }
                            // This twentieth field is the last to be released; Flag14 is still
                            // true here, and it is not cleared until after the repointing loop.
                            flag3 = this.Series[studyIndex].Header47.TwentiethIndex - 4 < 2;
                            if (!flag3)
                            {
                                PackedRecord[] series = this.Series;
                                int twentiethIndex = this.Series[studyIndex].Header47.TwentiethIndex;
                                series[twentiethIndex - 4].Int100 = series[twentiethIndex - 4].Int100 - 1;
                            }
                            // The scan starts at 2 because indices 0 and 1 are never counted as
                            // link targets by the rule above.
                            int num = 2;
                            while (num < this.Series.Length)
                            {
                                // Only active series are repointed; an inactive series that still
                                // names studyIndex keeps that value.
                                bool isActive2 = this.Series[num].Flag14;
                                if (isActive2)
                                {
                                    // A field matches when its value minus 4 equals studyIndex.
                                    // For example, with studyIndex 7, a field holding 11 matches.
                                    bool flag6 = this.Series[num].Header47.FirstIndex - 4 == studyIndex;
                                    if (flag6)
                                    {
                                        // The value 1 gives 1 - 4 = -3, below the threshold of 2,
                                        // so a later removal of this series will not decrement any
                                        // count for this field.
                                        this.Series[num].Header47.FirstIndex = 1;
                                    }
                                    flag6 = this.Series[num].Header47.SecondIndex - 4 == studyIndex;
                                    if (flag6)
                                    {
                                        this.Series[num].Header47.SecondIndex = 1;
                                    }
                                    flag6 = this.Series[num].Header47.ThirdIndex - 4 == studyIndex;
                                    if (flag6)
                                    {
                                        this.Series[num].Header47.ThirdIndex = 1;
                                    }
                                    flag6 = this.Series[num].Header47.FourthIndex - 4 == studyIndex;
                                    if (flag6)
                                    {
                                        this.Series[num].Header47.FourthIndex = 1;
                                    }
                                    flag6 = this.Series[num].Header47.FifthComboIndex - 4 == studyIndex;
                                    if (flag6)
                                    {
                                        this.Series[num].Header47.FifthComboIndex = 1;
                                    }
                                    flag6 = this.Series[num].Header47.AlignSelector - 4 == studyIndex;
                                    if (flag6)
                                    {
                                        this.Series[num].Header47.AlignSelector = 1;
                                    }
                                    flag6 = this.Series[num].Header47.BarSpacing - 4 == studyIndex;
                                    if (flag6)
                                    {
                                        this.Series[num].Header47.BarSpacing = 1;
                                    }
                                    flag6 = this.Series[num].Header47.ChoiceEight - 4 == studyIndex;
                                    if (flag6)
                                    {
                                        this.Series[num].Header47.ChoiceEight = 1;
                                    }
                                    flag6 = this.Series[num].Header47.ChoiceNine - 4 == studyIndex;
                                    if (flag6)
                                    {
                                        this.Series[num].Header47.ChoiceNine = 1;
                                    }
                                    flag6 = this.Series[num].Header47.ChoiceTen - 4 == studyIndex;
                                    if (flag6)
                                    {
                                        this.Series[num].Header47.ChoiceTen = 1;
                                    }
                                    flag6 = this.Series[num].Header47.ActionSelector - 4 == studyIndex;
                                    if (flag6)
                                    {
                                        this.Series[num].Header47.ActionSelector = 1;
                                    }
                                    flag6 = this.Series[num].Header47.ColorIndex - 4 == studyIndex;
                                    if (flag6)
                                    {
                                        this.Series[num].Header47.ColorIndex = 1;
                                    }
                                    flag6 = this.Series[num].Header47.ChannelIndex - 4 == studyIndex;
                                    if (flag6)
                                    {
                                        this.Series[num].Header47.ChannelIndex = 1;
                                    }
                                    flag6 = this.Series[num].Header47.NinthIndex - 4 == studyIndex;
                                    if (flag6)
                                    {
                                        this.Series[num].Header47.NinthIndex = 1;
                                    }
                                    flag6 = this.Series[num].Header47.FifteenthIndex - 4 == studyIndex;
                                    if (flag6)
                                    {
                                        this.Series[num].Header47.FifteenthIndex = 1;
                                    }
                                    flag6 = this.Series[num].Header47.SixteenthIndex - 4 == studyIndex;
                                    if (flag6)
                                    {
                                        this.Series[num].Header47.SixteenthIndex = 1;
                                    }
                                    flag6 = this.Series[num].Header47.SeventeenthIndex - 4 == studyIndex;
                                    if (flag6)
                                    {
                                        this.Series[num].Header47.SeventeenthIndex = 1;
                                    }
                                    flag6 = this.Series[num].Header47.EighteenthIndex - 4 == studyIndex;
                                    if (flag6)
                                    {
                                        this.Series[num].Header47.EighteenthIndex = 1;
                                    }
                                    flag6 = this.Series[num].Header47.NineteenthIndex - 4 == studyIndex;
                                    if (flag6)
                                    {
                                        this.Series[num].Header47.NineteenthIndex = 1;
                                    }
                                    flag6 = this.Series[num].Header47.TwentiethIndex - 4 == studyIndex;
                                    if (flag6)
                                    {
                                        this.Series[num].Header47.TwentiethIndex = 1;
                                    }
                                }
                                num++;
                            }
                        }
                        // Byte8 selects the series' axis; Depth is decremented once per removal
                        // whether or not links were undone.
                        this.axes[(int)this.Series[studyIndex].Byte8].Depth--;
                        // Axis 0 stays visible even when its depth reaches zero. For example,
                        // Byte8 3 with Depth going from 1 to 0 hides axis 3, while Byte8 0 in the
                        // same case stays shown.
                        bool flag7 = this.axes[(int)this.Series[studyIndex].Byte8].Depth > 0 || this.Series[studyIndex].Byte8 == 0;
                        if (!flag7)
                        {
                            this.axes[(int)this.Series[studyIndex].Byte8].IsVisible = false;
                        }
                        // Removes the series from its axis' selection list; IndexOf and RemoveAt
                        // drop only the first occurrence if the index was listed twice.
                        flag7 = this.axes[(int)this.Series[studyIndex].Byte8].Selected.Contains(studyIndex);
                        if (flag7)
                        {
                            int index = this.axes[(int)this.Series[studyIndex].Byte8].Selected.IndexOf(studyIndex);
                            this.axes[(int)this.Series[studyIndex].Byte8].Selected.RemoveAt(index);
                        }
                        // Clearing the flag after the link passes matters: the repointing loop
                        // checks Flag14, so the series itself is still scanned while its own
                        // fields are examined.
                        this.Series[studyIndex].Flag14 = false;
                        // After the flag is cleared, the slot is reset, the panel cleared, the
                        // minimum and maximum recomputed, and the chart invalidated for repaint.
                        // The study list labels are not rebuilt here; DrawStudyLabels does that.
                        this.ResetScripSlot(studyIndex);
                        this.ClearPanel();
                        this.BasicsMinMax();
                        this.chartPanel.Invalidate();
                    }
                }
            }
        }
    }
}
