/*
 * Configures one shared set of form controls into one of five page layouts, each method taking the
 * captions, selections, texts, two colors and an option index to show. Each method follows the
 * same path: fill combo lists through FillStudyList with the caller's studyType, set label
 * captions and visibility, select combo entries, set text boxes, rebuild the two-entry ColorCombo,
 * then tick a radio button in OptionGroup through CheckRadioByIndex. Three of the methods also
 * pass two byte values to PopulateEnumList. These methods only ever set Visible to true, so a
 * control shown by an earlier call stays visible unless something else hides it.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using static TestColorPicker.ColorPicker;
using System.Runtime.InteropServices;

namespace ColorPickerUi
{
    internal partial class ColorPickerForm : Form
    {
        /// <summary>
        /// Shows three label rows, the first and third combos, the value text box, both colors and
        /// the enum list. firstIndex and thirdIndex are assigned directly, so each must be -1 or
        /// below the item count FillStudyList leaves in its combo, or the ComboBox setter throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        internal void ShowBasicPage(string firstLabel, int firstIndex, string secondLabel, string valueText, string thirdLabel, int thirdIndex, byte enumFirst, byte enumSecond, int optionIndex, Color firstColor, Color secondColor, int studyType)
        {
            // Lists are filled before any SelectedIndex assignment below, because selecting an
            // index in an unfilled or shorter list would be out of range.
            this.FillStudyList(Controls.FirstCombo, 0, studyType);
            this.FillStudyList(Controls.ThirdCombo, 2, studyType);

            Controls.FirstLabel.Text = firstLabel;
            Controls.SecondLabel.Text = secondLabel;
            Controls.ThirdLabel.Text = thirdLabel;

            Controls.FirstLabel.Visible = true;
            Controls.SecondLabel.Visible = true;
            Controls.ThirdLabel.Visible = true;
            Controls.FirstCombo.Visible = true;
            Controls.FirstCombo.SelectedIndex = firstIndex;
            Controls.ThirdCombo.Visible = true;
            Controls.ThirdCombo.SelectedIndex = thirdIndex;
            Controls.ValueTextBox.Visible = true;
            Controls.ValueTextBox.Text = valueText.ToString();
            // Clearing first stops repeated calls from stacking entries, so afterwards ColorCombo
            // holds exactly two items: index 0 with firstColor and index 1 with secondColor, each
            // under a caption read from EmbeddedStringTable.
            Controls.ColorCombo.Items.Clear();
            Controls.ColorCombo.Items.Insert(0, (Object)new ColorInfo(EmbeddedStringTable.ReadString(43762), firstColor));
            Controls.ColorCombo.Items.Insert(1, (Object)new ColorInfo(EmbeddedStringTable.ReadString(43779), secondColor));
            // Index 0 makes firstColor the initial choice.
            Controls.ColorCombo.SelectedIndex = 0;
            this.PopulateEnumList(enumFirst, enumSecond);
            CheckRadioByIndex(Controls.OptionGroup, optionIndex);
        }

        /// <summary>
        /// The smallest layout: only FirstCombo is filled and shown, and PopulateEnumList is not
        /// called, so the enum list keeps whatever an earlier call put there.
        /// </summary>
        internal void ShowSimplePage(string firstLabel, int firstIndex, string valueText, int optionIndex, string secondLabel, Color firstColor, Color secondColor, int studyType)
        {
            this.FillStudyList(Controls.FirstCombo, 0, studyType);

            Controls.FirstLabel.Visible = true;
            Controls.FirstLabel.Text = firstLabel;

            Controls.SecondLabel.Visible = true;
            Controls.SecondLabel.Text = secondLabel;

            Controls.FirstCombo.Visible = true;
            Controls.FirstCombo.SelectedIndex = firstIndex;

            Controls.ValueTextBox.Visible = true;
            Controls.ValueTextBox.Text = valueText;
            Controls.ColorCombo.Items.Clear();
            Controls.ColorCombo.Items.Insert(0, (Object)new ColorInfo(EmbeddedStringTable.ReadString(43762), firstColor));
            Controls.ColorCombo.Items.Insert(1, (Object)new ColorInfo(EmbeddedStringTable.ReadString(43779), secondColor));
            Controls.ColorCombo.SelectedIndex = 0;

            CheckRadioByIndex(Controls.OptionGroup, optionIndex);
        }

        /// <summary>
        /// Shows four label rows, two combos and two text boxes; the second and third captions come
        /// from EmbeddedStringTable instead of parameters. SecondCombo is filled with 7 as
        /// FillStudyList's second argument where FirstCombo uses 0.
        /// </summary>
        internal void ShowDetailedPage(string firstLabel, int firstIndex, int secondIndex, string extraText, string fourthLabel, string firstText, byte enumFirst, byte enumSecond, int optionIndex, Color firstColor, Color secondColor, int studyType, [Optional] PackedRecord defaults)
        {
            this.FillStudyList(Controls.FirstCombo, 0, studyType);
            this.FillStudyList(Controls.SecondCombo, 7, studyType);

            Controls.FirstLabel.Text = firstLabel;
            Controls.SecondLabel.Text = EmbeddedStringTable.ReadString(10609);
            Controls.ThirdLabel.Text = EmbeddedStringTable.ReadString(10310);
            Controls.FourthLabel.Text = fourthLabel;

            Controls.FirstLabel.Visible = true;
            Controls.SecondLabel.Visible = true;
            Controls.ThirdLabel.Visible = true;
            Controls.FourthLabel.Visible = true;

            Controls.FirstCombo.Visible = true;
            Controls.SecondCombo.Visible = true;
            Controls.ExtraTextBox.Visible = true;
            Controls.FirstTextBox.Visible = true;

            // The selection is not firstIndex itself but what FindMatchingItemIndex returns from
            // the requested index, the matching field of defaults.Header108 and the combo;
            // SecondCombo follows the same pattern.
            Controls.FirstCombo.SelectedIndex = this.FindMatchingItemIndex(firstIndex, defaults.Header108.FirstIndex, Controls.FirstCombo);
            Controls.SecondCombo.SelectedIndex = this.FindMatchingItemIndex(secondIndex, defaults.Header108.SecondIndex, Controls.SecondCombo);
            Controls.ExtraTextBox.Text = extraText;
            Controls.FirstTextBox.Text = firstText;
            Controls.ColorCombo.Items.Clear();
            Controls.ColorCombo.Items.Insert(0, (Object)new ColorInfo(EmbeddedStringTable.ReadString(43762), firstColor));
            Controls.ColorCombo.Items.Insert(1, (Object)new ColorInfo(EmbeddedStringTable.ReadString(43779), secondColor));
            Controls.ColorCombo.SelectedIndex = 0;

            this.PopulateEnumList(enumFirst, enumSecond);
            CheckRadioByIndex(Controls.OptionGroup, optionIndex);
        }

        /// <summary>
        /// The widest layout: seven labels, three combos all filled with the same 0 argument, and
        /// four text boxes, with no value text box and no PopulateEnumList call.
        /// </summary>
        internal void ShowExtendedPage(string firstLabel, int firstIndex, string secondLabel, int secondIndex, string thirdLabel, int thirdIndex, string fourthLabel, string firstText, string footerText, string secondText, string headerText, string thirdText, string lastLabel, string fourthText, int optionIndex, Color firstColor, Color secondColor, int studyType, [Optional] PackedRecord defaults)
        {
            this.FillStudyList(Controls.FirstCombo, 0, studyType);
            this.FillStudyList(Controls.SecondCombo, 0, studyType);
            this.FillStudyList(Controls.ThirdCombo, 0, studyType);

            Controls.FirstLabel.Visible = true;
            Controls.SecondLabel.Visible = true;
            Controls.ThirdLabel.Visible = true;

            Controls.FourthLabel.Visible = true;
            Controls.FooterLabel.Visible = true;

            Controls.HeaderLabel.Visible = true;
            Controls.LastLabel.Visible = true;

            Controls.FirstLabel.Text = firstLabel;
            Controls.SecondLabel.Text = secondLabel;
            Controls.ThirdLabel.Text = thirdLabel;

            Controls.FourthLabel.Text = fourthLabel;
            Controls.FooterLabel.Text = footerText;
            Controls.HeaderLabel.Text = headerText;
            Controls.LastLabel.Text = lastLabel;

            Controls.FirstCombo.Visible = true;
            // Each combo pairs its requested index with the same-named field of
            // defaults.Header108: firstIndex with FirstIndex, secondIndex with SecondIndex,
            // thirdIndex with ThirdIndex.
            Controls.FirstCombo.SelectedIndex = FindMatchingItemIndex(firstIndex, defaults.Header108.FirstIndex, Controls.FirstCombo);
            Controls.SecondCombo.Visible = true;
            Controls.SecondCombo.SelectedIndex = FindMatchingItemIndex(secondIndex, defaults.Header108.SecondIndex, Controls.SecondCombo);
            Controls.ThirdCombo.Visible = true;
            Controls.ThirdCombo.SelectedIndex = FindMatchingItemIndex(thirdIndex, defaults.Header108.ThirdIndex, Controls.ThirdCombo);

            Controls.FirstTextBox.Text = firstText;
            Controls.SecondTextBox.Text = secondText;
            Controls.ThirdTextBox.Text = thirdText;
            Controls.FourthTextBox.Text = fourthText;
            Controls.FirstTextBox.Visible = true;
            Controls.SecondTextBox.Visible = true;
            Controls.ThirdTextBox.Visible = true;
            Controls.FourthTextBox.Visible = true;
            Controls.ColorCombo.Items.Clear();
            Controls.ColorCombo.Items.Insert(0, (Object)new ColorInfo(EmbeddedStringTable.ReadString(43762), firstColor));
            Controls.ColorCombo.Items.Insert(1, (Object)new ColorInfo(EmbeddedStringTable.ReadString(43779), secondColor));
            Controls.ColorCombo.SelectedIndex = 0;

            CheckRadioByIndex(Controls.OptionGroup, optionIndex);
        }

        /// <summary>
        /// Joins ShowBasicPage's value text box and enum list with fourth and footer labels and two
        /// text boxes. ThirdCombo is filled with 7 while FirstCombo uses 0, and both indices are
        /// assigned directly, so each must fit its own list.
        /// </summary>
        internal void ShowCompactPage(string firstLabel, int firstIndex, string secondLabel, string valueText, string thirdLabel, int thirdIndex, string fourthLabel, string firstText, string footerText, string secondText, byte enumFirst, byte enumSecond, int optionIndex, Color firstColor, Color secondColor, int studyType)
        {
            this.FillStudyList(Controls.FirstCombo, 0, studyType);
            this.FillStudyList(Controls.ThirdCombo, 7, studyType);

            Controls.FirstLabel.Visible = true;
            Controls.SecondLabel.Visible = true;
            Controls.ThirdLabel.Visible = true;

            Controls.FourthLabel.Visible = true;
            Controls.FooterLabel.Visible = true;

            Controls.FirstLabel.Text = firstLabel;
            Controls.SecondLabel.Text = secondLabel;
            Controls.ThirdLabel.Text = thirdLabel;

            Controls.FourthLabel.Text = fourthLabel;
            Controls.FooterLabel.Text = footerText;

            Controls.ValueTextBox.Visible = true;
            Controls.ThirdCombo.Visible = true;
            Controls.FirstTextBox.Visible = true;
            Controls.SecondTextBox.Visible = true;

            Controls.ValueTextBox.Text = valueText;
            // ThirdCombo is selected before FirstCombo is shown; both lists were filled at the
            // top, so neither assignment depends on the other.
            Controls.ThirdCombo.SelectedIndex = thirdIndex;
            Controls.FirstTextBox.Text = firstText;
            Controls.SecondTextBox.Text = secondText;

            Controls.FirstCombo.Visible = true;
            Controls.FirstCombo.SelectedIndex = firstIndex;
            Controls.ColorCombo.Items.Clear();
            Controls.ColorCombo.Items.Insert(0, (Object)new ColorInfo(EmbeddedStringTable.ReadString(43762), firstColor));
            Controls.ColorCombo.Items.Insert(1, (Object)new ColorInfo(EmbeddedStringTable.ReadString(43779), secondColor));
            Controls.ColorCombo.SelectedIndex = 0;

            // enumFirst and enumSecond reach PopulateEnumList unchanged, as in ShowBasicPage and
            // ShowDetailedPage.
            this.PopulateEnumList(enumFirst, enumSecond);
            CheckRadioByIndex(Controls.OptionGroup, optionIndex);
        }
    }
}
