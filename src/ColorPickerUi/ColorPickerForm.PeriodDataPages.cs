/*
 * Fills the form's shared Controls set for several message layouts. Each Show…Message method makes
 * visible the captions and inputs it needs, loads their text and selections from its arguments,
 * rebuilds ColorSelector with one or two named colors and finally checks a radio button through
 * CheckRadioByIndex. Five methods first load their combo boxes through FillStudyList with a list
 * number and studyId, and three also pass two byte codes to PopulateEnumList. Apart from the four
 * extra controls that ShowCompactMessage hides, nothing here sets Visible to false, so controls
 * shown by an earlier call keep their state.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ColorPickerUi
{
    internal partial class ColorPickerForm : Form
    {


        /// <summary>
        /// Unlike the other methods, this one loads no lists, so FirstIndex and ThirdIndex must
        /// already hold enough items: WinForms throws ArgumentOutOfRangeException for a
        /// SelectedIndex below -1 or at or above Count, and -1 clears the selection.
        /// </summary>
        void ShowDetailedMessage(string firstCaption, int firstIndex, string secondCaption, string firstText, string thirdCaption, int thirdIndex, string fourthCaption, string secondText, int radioIndex, Color firstColor, Color secondColor)
        {
            Controls.FirstCaption.Visible = true;
            Controls.SecondCaption.Visible = true;
            Controls.ThirdCaption.Visible = true;
            Controls.FourthCaption.Visible = true;
            Controls.FirstCaption.Text = firstCaption;
            Controls.SecondCaption.Text = secondCaption;
            Controls.ThirdCaption.Text = thirdCaption;
            Controls.FourthCaption.Text = fourthCaption;
            Controls.FirstTextBox.Visible = true;
            Controls.SecondTextBox.Visible = true;
            Controls.FirstIndex.Visible = true;
            Controls.ThirdIndex.Visible = true;
            Controls.FirstIndex.SelectedIndex = firstIndex;
            Controls.ThirdIndex.SelectedIndex = thirdIndex;
            Controls.FirstTextBox.Text = firstText;
            Controls.SecondTextBox.Text = secondText;
            // Clearing first keeps repeated calls from stacking entries, and it lets Insert(1, …)
            // run: Insert throws when the index exceeds Count, so item 0 must exist before item 1
            // is added.
            Controls.ColorSelector.Items.Clear();
            Controls.ColorSelector.Items.Insert(0, new TestColorPicker.ColorPicker.ColorInfo(EmbeddedStringTable.ReadString(43762), firstColor));
            Controls.ColorSelector.Items.Insert(1, new TestColorPicker.ColorPicker.ColorInfo(EmbeddedStringTable.ReadString(43779), secondColor));
            // Selecting entry 0 makes firstColor the initially chosen color, with secondColor
            // available as the alternative.
            Controls.ColorSelector.SelectedIndex = 0;

            // The radio choice is applied after every other field has been filled.
            CheckRadioByIndex(Controls.RadioGroup, radioIndex);
        }

        internal void ShowAdvancedMessage(string selectorCaption, int selectorValue, string firstCaption, int firstValue, string secondCaption, string firstText, string thirdCaption, int thirdValue, string fourthCaption, string secondText, string footerText, int fifthValue, byte firstEnumCode, byte secondEnumCode, int radioIndex, Color firstColor, Color secondColor, int studyId, [System.Runtime.InteropServices.Optional] PackedRecord defaults)
        {
            // The list numbers differ per control (5, 0, 0, 2), and FirstIndex and ThirdIndex
            // share list 0. The fills run before the SelectedIndex assignments below, so the
            // lookups work against the items just loaded.
            FillStudyList(Controls.ActionSelector, 5, studyId);
            FillStudyList(Controls.FirstIndex, 0, studyId);
            FillStudyList(Controls.ThirdIndex, 0, studyId);
            FillStudyList(Controls.FifthComboIndex, 2, studyId);

            Controls.FirstCaption.Visible = true;
            Controls.SecondCaption.Visible = true;
            Controls.ThirdCaption.Visible = true;
            Controls.FourthCaption.Visible = true;

            Controls.FooterLabel.Visible = true;
            Controls.FirstCaption.Text = firstCaption;
            Controls.SecondCaption.Text = secondCaption;
            Controls.ThirdCaption.Text = thirdCaption;
            Controls.FourthCaption.Text = fourthCaption;
            Controls.FooterLabel.Text = footerText;

            Controls.FirstTextBox.Visible = true;
            Controls.SecondTextBox.Visible = true;
            Controls.ActionSelector.Visible = true;
            Controls.FirstIndex.Visible = true;
            Controls.ThirdIndex.Visible = true;
            Controls.FifthComboIndex.Visible = true;

            // The FindMatchingItemIndex result goes straight into SelectedIndex, so it must fall
            // between -1 and Count - 1 of that combo box. Because defaults is marked Optional with
            // no default value, a caller may omit it and the method then receives the type's
            // default value.
            Controls.ActionSelector.SelectedIndex = FindMatchingItemIndex(selectorValue, defaults.Header108.ActionSelector, Controls.ActionSelector);
            Controls.FirstIndex.SelectedIndex = FindMatchingItemIndex(firstValue, defaults.Header108.FirstIndex, Controls.FirstIndex);
            Controls.ThirdIndex.SelectedIndex = FindMatchingItemIndex(thirdValue, defaults.Header108.ThirdIndex, Controls.ThirdIndex);
            Controls.FifthComboIndex.SelectedIndex = FindMatchingItemIndex(fifthValue, defaults.Header108.FifthComboIndex, Controls.FifthComboIndex);
            Controls.FirstTextBox.Text = firstText;
            Controls.SecondTextBox.Text = secondText;

            // This is the same two-entry rebuild as in the other layouts: clear, insert at 0 and
            // then 1, and select the first entry.
            Controls.ColorSelector.Items.Clear();
            Controls.ColorSelector.Items.Insert(0, new TestColorPicker.ColorPicker.ColorInfo(EmbeddedStringTable.ReadString(43762), firstColor));
            Controls.ColorSelector.Items.Insert(1, new TestColorPicker.ColorPicker.ColorInfo(EmbeddedStringTable.ReadString(43779), secondColor));
            Controls.ColorSelector.SelectedIndex = 0;

            // The two enum codes are handed over only after the selectors and texts are set.
            PopulateEnumList(firstEnumCode, secondEnumCode);

            CheckRadioByIndex(Controls.RadioGroup, radioIndex);
        }

        /// <summary>
        /// This date-range layout uses FirstIndex together with DateIndex and EndDatePicker. It
        /// takes no enum codes and no text boxes.
        /// </summary>
        internal void ShowScheduledMessage(string firstCaption, int firstIndex, string secondCaption, DateTime startDate, string thirdCaption, DateTime endDate, int radioIndex, Color firstColor, Color secondColor, int studyId)
        {
            // Only FirstIndex is loaded here. DateIndex and EndDatePicker take DateTime values
            // instead of list items.
            FillStudyList(Controls.FirstIndex, 0, studyId);

            Controls.FirstCaption.Text = firstCaption;
            Controls.SecondCaption.Text = secondCaption;
            Controls.ThirdCaption.Text = thirdCaption;

            Controls.FirstCaption.Visible = true;
            Controls.SecondCaption.Visible = true;
            Controls.ThirdCaption.Visible = true;
            Controls.FirstIndex.Visible = true;
            Controls.DateIndex.Visible = true;
            Controls.EndDatePicker.Visible = true;

            // firstIndex is used as a raw position in the list just filled, with no
            // FindMatchingItemIndex lookup. For example, 2 selects the third item that
            // FillStudyList loaded.
            Controls.FirstIndex.SelectedIndex = firstIndex;
            Controls.DateIndex.Value = startDate;
            Controls.EndDatePicker.Value = endDate;

            Controls.ColorSelector.Items.Clear();
            Controls.ColorSelector.Items.Insert(0, new TestColorPicker.ColorPicker.ColorInfo(EmbeddedStringTable.ReadString(43762), firstColor));
            Controls.ColorSelector.Items.Insert(1, new TestColorPicker.ColorPicker.ColorInfo(EmbeddedStringTable.ReadString(43779), secondColor));
            Controls.ColorSelector.SelectedIndex = 0;

            CheckRadioByIndex(Controls.RadioGroup, radioIndex);
        }

        /// <summary>
        /// This is the only layout that builds ColorSelector from a single color and hides
        /// controls.
        /// </summary>
        internal void ShowCompactMessage(string firstCaption, int firstValue, string secondCaption, int secondValue, string thirdCaption, string thirdText, byte firstEnumCode, byte secondEnumCode, int radioIndex, Color color, int studyId, [System.Runtime.InteropServices.Optional] PackedRecord defaults)
        {
            FillStudyList(Controls.FirstIndex, 0, studyId);
            // SecondIndex is filled from list 4 here but from list 3 in ShowSimpleMessage, so the
            // same control shows different items depending on the layout.
            FillStudyList(Controls.SecondIndex, 4, studyId);

            Controls.FirstCaption.Text = firstCaption;
            Controls.SecondCaption.Text = secondCaption;
            Controls.ThirdCaption.Text = thirdCaption;

            Controls.FirstCaption.Visible = true;
            Controls.SecondCaption.Visible = true;
            Controls.ThirdCaption.Visible = true;
            Controls.ThirdTextBox.Visible = true;
            Controls.FirstIndex.Visible = true;
            Controls.SecondIndex.Visible = true;

            // Both selections are resolved through FindMatchingItemIndex with their matching
            // defaults.Header108 fields, so omitting defaults affects both the first and the
            // second selection.
            Controls.FirstIndex.SelectedIndex = FindMatchingItemIndex(firstValue, defaults.Header108.FirstIndex, Controls.FirstIndex);
            Controls.SecondIndex.SelectedIndex = FindMatchingItemIndex(secondValue, defaults.Header108.SecondIndex, Controls.SecondIndex);

            Controls.ThirdTextBox.Text = thirdText;

            Controls.ColorSelector.Items.Clear();
            // With one entry, index 0 is the only valid selection, and a second color cannot be
            // chosen in this layout.
            Controls.ColorSelector.Items.Insert(0, new TestColorPicker.ColorPicker.ColorInfo(EmbeddedStringTable.ReadString(43762), color));
            Controls.ColorSelector.SelectedIndex = 0;

            // These four are the only controls any method here sets invisible. Other layouts never
            // set them back to visible.
            Controls.ExtraControl1.Visible = false;
            Controls.ExtraControl2.Visible = false;
            Controls.ExtraControl3.Visible = false;
            Controls.ExtraControl4.Visible = false;

            PopulateEnumList(firstEnumCode, secondEnumCode);

            CheckRadioByIndex(Controls.RadioGroup, radioIndex);
        }

        /// <summary>
        /// Both combo selections are raw positions into freshly filled lists 0 and 3, and no text
        /// boxes or enum codes are involved.
        /// </summary>
        internal void ShowSimpleMessage(string firstCaption, int firstIndex, string secondCaption, int secondIndex, int radioIndex, Color firstColor, Color secondColor, int studyId)
        {
            FillStudyList(Controls.FirstIndex, 0, studyId);
            FillStudyList(Controls.SecondIndex, 3, studyId);

            Controls.FirstCaption.Text = firstCaption;
            Controls.SecondCaption.Text = secondCaption;

            Controls.FirstCaption.Visible = true;
            Controls.SecondCaption.Visible = true;
            Controls.FirstIndex.Visible = true;
            Controls.SecondIndex.Visible = true;

            Controls.FirstIndex.SelectedIndex = firstIndex;
            Controls.SecondIndex.SelectedIndex = secondIndex;

            Controls.ColorSelector.Items.Clear();
            Controls.ColorSelector.Items.Insert(0, new TestColorPicker.ColorPicker.ColorInfo(EmbeddedStringTable.ReadString(43762), firstColor));
            Controls.ColorSelector.Items.Insert(1, new TestColorPicker.ColorPicker.ColorInfo(EmbeddedStringTable.ReadString(43779), secondColor));
            Controls.ColorSelector.SelectedIndex = 0;

            CheckRadioByIndex(Controls.RadioGroup, radioIndex);
        }

        /// <summary>
        /// This is the only public layout method. It pairs FirstIndex (list 0) with FourthIndex
        /// (list 2) and shows FirstTextBox and ThirdTextBox, but not SecondTextBox.
        /// </summary>
        public void ShowStatusMessage(string firstCaption, int firstIndex, string secondCaption, string firstText, string thirdCaption, string thirdText, string fourthCaption, int fourthIndex, byte firstEnumCode, byte secondEnumCode, int radioIndex, Color color, int studyId)
        {
            FillStudyList(Controls.FirstIndex, 0, studyId);
            FillStudyList(Controls.FourthIndex, 2, studyId);

            Controls.FirstCaption.Visible = true;
            Controls.SecondCaption.Visible = true;
            Controls.ThirdCaption.Visible = true;
            Controls.FourthCaption.Visible = true;
            Controls.FirstIndex.Visible = true;
            Controls.FourthIndex.Visible = true;
            Controls.FirstTextBox.Visible = true;
            Controls.ThirdTextBox.Visible = true;

            Controls.FirstCaption.Text = firstCaption;
            Controls.SecondCaption.Text = secondCaption;
            Controls.ThirdCaption.Text = thirdCaption;
            Controls.FourthCaption.Text = fourthCaption;
            // These indexes are applied without FindMatchingItemIndex, so they must already be
            // valid positions in the lists filled above.
            Controls.FirstIndex.SelectedIndex = firstIndex;
            Controls.FourthIndex.SelectedIndex = fourthIndex;
            Controls.FirstTextBox.Text = firstText;
            Controls.ThirdTextBox.Text = thirdText;

            Controls.ColorSelector.Items.Clear();
            // As in ShowCompactMessage, only one color entry is offered.
            Controls.ColorSelector.Items.Insert(0, new TestColorPicker.ColorPicker.ColorInfo(EmbeddedStringTable.ReadString(43762), color));
            Controls.ColorSelector.SelectedIndex = 0;

            PopulateEnumList(firstEnumCode, secondEnumCode);

            CheckRadioByIndex(Controls.RadioGroup, radioIndex);
        }
    }
}
