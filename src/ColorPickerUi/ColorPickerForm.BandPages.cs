/*
 * Each method lays out one variant of the form's prompt. It fills the shared index lists through
 * FillStudyList, writes caption and field text, makes the controls it uses visible and selects
 * their starting entries. Every variant then rebuilds the color combo with two ColorInfo entries
 * for firstColor and secondColor, selects the first, and ends by checking a radio button in
 * RadioPanel through CheckRadioByIndex. Three variants also call PopulateEnumList with a byte
 * range just before that. Lists are filled before any SelectedIndex is assigned so the selection
 * points into items that already exist, and controls are only ever set visible here, never hidden.
 */
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace ColorPickerUi
{
    internal partial class ColorPickerForm : Form
    {
        /// <summary>
        /// Shows the fullest layout: all four captions, the header, footer and note labels, all
        /// four index lists and the three extra text fields. Each index parameter goes straight
        /// into SelectedIndex, so it must be a valid position in the list FillStudyList builds for
        /// that control.
        /// </summary>
        internal void ShowFourChoicePrompt(string firstCaption, int firstIndex, string secondCaption, int secondIndex, string thirdCaption, int thirdIndex, string fourthCaption, int fourthIndex, string footerText, string firstExtraText, string headerText, string secondExtraText, string noteText, string thirdExtraText, int radioIndex, Color firstColor, Color secondColor, int listOption)
        {
            FillStudyList(this.Controls.FirstIndex, 0, listOption);
            FillStudyList(this.Controls.SecondIndex, 0, listOption);
            FillStudyList(this.Controls.ThirdIndex, 0, listOption);
            // Only the fourth list is filled with 7 instead of 0, so fourthIndex must be valid for
            // what FillStudyList puts there for that argument, not for the first three lists.
            FillStudyList(this.Controls.FourthIndex, 7, listOption);
            Controls.FirstCaptionLabel.Visible = true;
            Controls.SecondCaptionLabel.Visible = true;
            Controls.ThirdCaptionLabel.Visible = true;
            Controls.FourthCaptionLabel.Visible = true;
            Controls.FooterLabel.Visible = true;
            Controls.HeaderLabel.Visible = true;
            Controls.NoteLabel.Visible = true;
            Controls.FirstCaptionLabel.Text = firstCaption;
            Controls.SecondCaptionLabel.Text = secondCaption;
            Controls.ThirdCaptionLabel.Text = thirdCaption;
            Controls.FourthCaptionLabel.Text = fourthCaption;
            Controls.FooterLabel.Text = footerText;
            Controls.HeaderLabel.Text = headerText;
            Controls.NoteLabel.Text = noteText;
            Controls.FirstIndex.Visible = true;
            Controls.FirstIndex.SelectedIndex = firstIndex;
            Controls.SecondIndex.Visible = true;
            Controls.SecondIndex.SelectedIndex = secondIndex;
            Controls.ThirdIndex.Visible = true;
            Controls.ThirdIndex.SelectedIndex = thirdIndex;
            Controls.FourthIndex.Visible = true;
            Controls.FourthIndex.SelectedIndex = fourthIndex;
            Controls.FirstExtraField.Text = firstExtraText;
            Controls.SecondExtraField.Text = secondExtraText;
            Controls.ThirdExtraField.Text = thirdExtraText;
            Controls.FirstExtraField.Visible = true;
            Controls.SecondExtraField.Visible = true;
            Controls.ThirdExtraField.Visible = true;
            // Clearing first stops repeated calls from appending more entries. After the two
            // inserts the combo holds firstColor at position 0 and secondColor at position 1, each
            // labelled by a string from EmbeddedStringTable.
            Controls.ColorCombo.Items.Clear();
            Controls.ColorCombo.Items.Insert(0, new TestColorPicker.ColorPicker.ColorInfo(EmbeddedStringTable.ReadString(43762), firstColor));
            Controls.ColorCombo.Items.Insert(1, new TestColorPicker.ColorPicker.ColorInfo(EmbeddedStringTable.ReadString(43779), secondColor));
            // Selecting position 0 makes firstColor the initial choice, whatever an earlier call
            // left selected.
            Controls.ColorCombo.SelectedIndex = 0;
            // Runs last, after every other control is set; CheckRadioByIndex matches radioIndex
            // against the buttons in RadioPanel.
            CheckRadioByIndex(Controls.RadioPanel, radioIndex);
        }

        /// <summary>
        /// Shows three captions taken from EmbeddedStringTable rather than from the caller, the
        /// first two index lists, and CaptionField holding captionText. The fourth caption, the
        /// footer and the extra fields are not touched.
        /// </summary>
        internal void ShowColorPrompt(int firstIndex, int secondIndex, string captionText, byte enumFirst, byte enumLast, int radioIndex, Color firstColor, Color secondColor, int listOption)
        {
            FillStudyList(this.Controls.FirstIndex, 0, listOption);
            FillStudyList(this.Controls.SecondIndex, 0, listOption);
            Controls.FirstCaptionLabel.Text = EmbeddedStringTable.ReadString(10569);
            Controls.SecondCaptionLabel.Text = EmbeddedStringTable.ReadString(10590);
            Controls.ThirdCaptionLabel.Text = EmbeddedStringTable.ReadString(10438);
            Controls.FirstCaptionLabel.Visible = true;
            Controls.SecondCaptionLabel.Visible = true;
            Controls.ThirdCaptionLabel.Visible = true;
            Controls.CaptionField.Visible = true;
            Controls.FirstIndex.Visible = true;
            Controls.SecondIndex.Visible = true;
            Controls.FirstIndex.SelectedIndex = firstIndex;
            Controls.SecondIndex.SelectedIndex = secondIndex;
            Controls.CaptionField.Text = captionText;
            Controls.ColorCombo.Items.Clear();
            Controls.ColorCombo.Items.Insert(0, new TestColorPicker.ColorPicker.ColorInfo(EmbeddedStringTable.ReadString(43762), firstColor));
            Controls.ColorCombo.Items.Insert(1, new TestColorPicker.ColorPicker.ColorInfo(EmbeddedStringTable.ReadString(43779), secondColor));
            Controls.ColorCombo.SelectedIndex = 0;
            // enumFirst and enumLast are bytes, so the range passed to PopulateEnumList lies
            // within 0 to 255. It is filled after the color combo and before the radio selection.
            PopulateEnumList(enumFirst, enumLast);
            CheckRadioByIndex(Controls.RadioPanel, radioIndex);
        }

        /// <summary>
        /// Like ShowColorPrompt, but the first caption comes from title, a fourth caption is shown
        /// and ParameterField receives parameterText. The second list is filled with argument 7
        /// instead of 0, so secondIndex must be valid for that list's contents.
        /// </summary>
        internal void ShowTwoFieldPrompt(string title, int firstIndex, int secondIndex, string caption2, string parameterText, byte enumFirst, byte enumLast, int radioIndex, Color firstColor, Color secondColor, int listOption)
        {
            FillStudyList(this.Controls.FirstIndex, 0, listOption);
            FillStudyList(this.Controls.SecondIndex, 7, listOption);
            Controls.FirstCaptionLabel.Text = title;
            Controls.SecondCaptionLabel.Text = EmbeddedStringTable.ReadString(10609);
            Controls.ThirdCaptionLabel.Text = EmbeddedStringTable.ReadString(10310);
            Controls.FourthCaptionLabel.Text = EmbeddedStringTable.ReadString(44277);
            Controls.FirstCaptionLabel.Visible = true;
            Controls.SecondCaptionLabel.Visible = true;
            Controls.ThirdCaptionLabel.Visible = true;
            Controls.FourthCaptionLabel.Visible = true;
            Controls.CaptionField.Visible = true;
            Controls.ParameterField.Visible = true;
            Controls.CaptionField.Text = caption2;
            Controls.ParameterField.Text = parameterText;
            Controls.FirstIndex.Visible = true;
            Controls.FirstIndex.SelectedIndex = firstIndex;
            Controls.SecondIndex.Visible = true;
            Controls.SecondIndex.SelectedIndex = secondIndex;
            Controls.ColorCombo.Items.Clear();
            Controls.ColorCombo.Items.Insert(0, new TestColorPicker.ColorPicker.ColorInfo(EmbeddedStringTable.ReadString(43762), firstColor));
            Controls.ColorCombo.Items.Insert(1, new TestColorPicker.ColorPicker.ColorInfo(EmbeddedStringTable.ReadString(43779), secondColor));
            Controls.ColorCombo.SelectedIndex = 0;
            PopulateEnumList(enumFirst, enumLast);
            CheckRadioByIndex(Controls.RadioPanel, radioIndex);
        }
        /// <summary>
        /// Like ShowTwoFieldPrompt without the enum list, and it adds the footer label and
        /// FirstExtraField. The two list selections are not raw indexes: FindMatchingItemIndex
        /// turns firstValue and secondValue into positions.
        /// </summary>
        internal void ShowOptionalPrompt(string title, int firstValue, int secondValue, string caption2, string fourthCaption, string parameterText, string footerText, string extraText, int radioIndex, Color firstColor, Color secondColor, int listOption, [Optional] PackedRecord defaultSettings)
        {
            FillStudyList(this.Controls.FirstIndex, 0, listOption);
            FillStudyList(this.Controls.SecondIndex, 7, listOption);
            Controls.FirstCaptionLabel.Text = title;
            Controls.SecondCaptionLabel.Text = EmbeddedStringTable.ReadString(10609);
            Controls.ThirdCaptionLabel.Text = EmbeddedStringTable.ReadString(10310);
            Controls.FourthCaptionLabel.Text = fourthCaption;
            Controls.FooterLabel.Text = footerText;
            Controls.FirstCaptionLabel.Visible = true;
            Controls.SecondCaptionLabel.Visible = true;
            Controls.ThirdCaptionLabel.Visible = true;
            Controls.FourthCaptionLabel.Visible = true;
            Controls.FooterLabel.Visible = true;
            Controls.FirstIndex.Visible = true;
            Controls.SecondIndex.Visible = true;
            Controls.CaptionField.Visible = true;
            Controls.ParameterField.Visible = true;
            Controls.FirstExtraField.Visible = true;
            // Each lookup receives the caller's value, the matching index stored in
            // defaultSettings.Header108 and the list to search, and the position it returns
            // becomes SelectedIndex. The lists are filled above, so the search sees their current
            // items.
            Controls.FirstIndex.SelectedIndex = FindMatchingItemIndex(firstValue, defaultSettings.Header108.FirstIndex, Controls.FirstIndex);
            Controls.SecondIndex.SelectedIndex = FindMatchingItemIndex(secondValue, defaultSettings.Header108.SecondIndex, Controls.SecondIndex);
            Controls.CaptionField.Text = caption2;
            Controls.ParameterField.Text = parameterText;
            Controls.FirstExtraField.Text = extraText;
            Controls.ColorCombo.Items.Clear();
            Controls.ColorCombo.Items.Insert(0, new TestColorPicker.ColorPicker.ColorInfo(EmbeddedStringTable.ReadString(43762), firstColor));
            Controls.ColorCombo.Items.Insert(1, new TestColorPicker.ColorPicker.ColorInfo(EmbeddedStringTable.ReadString(43779), secondColor));
            Controls.ColorCombo.SelectedIndex = 0;
            CheckRadioByIndex(Controls.RadioPanel, radioIndex);
        }

        /// <summary>
        /// Uses the first and third index lists but not the second. The second caption instead
        /// labels ValueField, which shows valueText.
        /// </summary>
        internal void ShowValuePrompt(string firstCaption, int firstIndex, string secondCaption, string valueText, string thirdCaption, int thirdIndex, byte enumFirst, byte enumLast, int radioIndex, Color firstColor, Color secondColor, int listOption)
        {
            FillStudyList(this.Controls.FirstIndex, 0, listOption);
            // The third list is filled with argument 2 while the first uses 0, so thirdIndex must
            // be valid for the third list's own contents.
            FillStudyList(this.Controls.ThirdIndex, 2, listOption);
            Controls.FirstCaptionLabel.Text = firstCaption;
            Controls.SecondCaptionLabel.Text = secondCaption;
            Controls.ThirdCaptionLabel.Text = thirdCaption;
            Controls.FirstCaptionLabel.Visible = true;
            Controls.SecondCaptionLabel.Visible = true;
            Controls.ThirdCaptionLabel.Visible = true;
            Controls.FirstIndex.Visible = true;
            Controls.FirstIndex.SelectedIndex = firstIndex;
            Controls.ThirdIndex.Visible = true;
            Controls.ThirdIndex.SelectedIndex = thirdIndex;
            Controls.ValueField.Visible = true;
            Controls.ValueField.Text = valueText.ToString();
            Controls.ColorCombo.Items.Clear();
            Controls.ColorCombo.Items.Insert(0, new TestColorPicker.ColorPicker.ColorInfo(EmbeddedStringTable.ReadString(43762), firstColor));
            Controls.ColorCombo.Items.Insert(1, new TestColorPicker.ColorPicker.ColorInfo(EmbeddedStringTable.ReadString(43779), secondColor));
            Controls.ColorCombo.SelectedIndex = 0;
            PopulateEnumList(enumFirst, enumLast);
            CheckRadioByIndex(Controls.RadioPanel, radioIndex);
        }
    }
}
