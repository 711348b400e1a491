/*
 * Fills and shows the form's option controls in one of two layouts: a short one with three
 * captioned lists plus action and color selectors, and an extended one that adds more lists,
 * labels and two text fields. Both methods run in the same order. They fill every list through
 * FillStudyList with the shared listMode, then show the labels and lists and set each selection.
 * Last, they rebuild the two-entry color combo box, fill the enum list and set the radio group.
 * Stored values are turned into list positions by FindMatchingItemIndex, using the field of
 * optionValues.Header108 that matches each list.
 */
using OptionalArgType = ColorPickerUi.PackedRecord;
using ResourceText = ColorPickerUi.EmbeddedStringTable;
using System.Windows.Forms;
using System.Drawing;
using TestColorPicker;

namespace ColorPickerUi
{
    using System.Runtime.InteropServices;

    internal partial class ColorPickerForm : Form
    {
        /// <summary>
        /// In this shorter layout, actionValue and colorValue are used directly as positions, while
        /// the three numbered lists go through the FindMatchingItemIndex lookup.
        /// </summary>
        internal void ShowColorOptions(string firstCaption, int firstValue, int actionValue, string secondCaption, int secondValue, int colorValue, string thirdCaption, int thirdValue, byte enumFirst, byte enumSecond, int radioIndex, Color primaryColor, Color secondaryColor, int listMode, [Optional] OptionalArgType optionValues)
        {
            // The lists are filled before any SelectedIndex is assigned below, so each selection
            // has items to point at. The action and color selectors get 5 as the second argument,
            // and the numbered lists get 0.
            FillStudyList(Controls.FirstIndex, 0, listMode);
            FillStudyList(Controls.SecondIndex, 0, listMode);
            FillStudyList(Controls.ThirdIndex, 0, listMode);
            FillStudyList(Controls.ActionSelector, 5, listMode);
            FillStudyList(Controls.ColorIndex, 5, listMode);

            Controls.FirstLabel.Visible = true;
            Controls.SecondLabel.Visible = true;
            Controls.ThirdLabel.Visible = true;
            Controls.FirstLabel.Text = firstCaption;
            Controls.SecondLabel.Text = secondCaption;
            Controls.ThirdLabel.Text = thirdCaption;
            Controls.FirstIndex.Visible = true;
            Controls.SecondIndex.Visible = true;
            Controls.ThirdIndex.Visible = true;
            Controls.ActionSelector.Visible = true;
            Controls.ColorIndex.Visible = true;
            // These take raw list positions with no lookup. For example, actionValue 2 selects the
            // third item of ActionSelector, whatever that item holds.
            Controls.ActionSelector.SelectedIndex = actionValue;
            Controls.ColorIndex.SelectedIndex = colorValue;

            // Each value is passed with its Header108 field and the list itself, and the returned
            // position becomes the selection.
            Controls.FirstIndex.SelectedIndex = FindMatchingItemIndex(firstValue, optionValues.Header108.FirstIndex, Controls.FirstIndex);
            Controls.SecondIndex.SelectedIndex = FindMatchingItemIndex(secondValue, optionValues.Header108.SecondIndex, Controls.SecondIndex);
            Controls.ThirdIndex.SelectedIndex = FindMatchingItemIndex(thirdValue, optionValues.Header108.ThirdIndex, Controls.ThirdIndex);

            // Clearing first leaves exactly two entries: position 0 holds the primary color and
            // position 1 the secondary color. Each is paired with a caption read from the embedded
            // string table, and selecting 0 shows the primary entry.
            Controls.ColorComboBox.Items.Clear();
            Controls.ColorComboBox.Items.Insert(0, new ColorPicker.ColorInfo(ResourceText.ReadString(43762), primaryColor));
            Controls.ColorComboBox.Items.Insert(1, new ColorPicker.ColorInfo(ResourceText.ReadString(43779), secondaryColor));
            Controls.ColorComboBox.SelectedIndex = 0;

            // The enum list and the radio group are set after every list and the color box are in
            // place, from the two enum bytes and radioIndex.
            PopulateEnumList(enumFirst, enumSecond);

            CheckRadioByIndex(Controls.RadioGroup, radioIndex);
        }

        /// <summary>
        /// In the extended layout, every selection, including action and color, is resolved through
        /// FindMatchingItemIndex with its own Header108 field.
        /// </summary>
        internal void ShowExtendedOptions(string firstCaption, int firstValue, int actionValue, string secondCaption, int secondValue, int colorValue, string thirdCaption, int thirdValue, int channelValue, string fourthCaption, int fourthValue, int ninthValue, string footerText, int fifthValue, string headerText, string firstFieldText, string extraCaption, string secondFieldText, byte enumFirst, byte enumSecond, int radioIndex, Color primaryColor, Color secondaryColor, int listMode, [Optional] OptionalArgType optionValues)
        {
            FillStudyList(Controls.FirstIndex, 0, listMode);
            FillStudyList(Controls.SecondIndex, 0, listMode);
            FillStudyList(Controls.ThirdIndex, 0, listMode);
            FillStudyList(Controls.FourthIndex, 0, listMode);
            FillStudyList(Controls.FifthComboIndex, 0, listMode);
            // The four selector lists here get 5 as the second FillStudyList argument, and the
            // five numbered lists get 0.
            FillStudyList(Controls.ActionSelector, 5, listMode);
            FillStudyList(Controls.ColorIndex, 5, listMode);
            FillStudyList(Controls.ChannelIndex, 5, listMode);
            FillStudyList(Controls.NinthIndex, 5, listMode);
            Controls.FirstLabel.Visible = true;
            Controls.SecondLabel.Visible = true;
            Controls.ThirdLabel.Visible = true;
            Controls.FourthLabel.Visible = true;
            Controls.FooterLabel.Visible = true;
            Controls.HeaderLabel.Visible = true;
            Controls.ExtraLabel.Visible = true;

            Controls.FirstLabel.Text = firstCaption;
            Controls.SecondLabel.Text = secondCaption;
            Controls.ThirdLabel.Text = thirdCaption;

            Controls.FourthLabel.Text = fourthCaption;
            Controls.FooterLabel.Text = footerText;
            Controls.HeaderLabel.Text = headerText;
            Controls.ExtraLabel.Text = extraCaption;

            Controls.FirstTextField.Visible = true;
            Controls.SecondTextField.Visible = true;
            Controls.FirstIndex.Visible = true;
            Controls.SecondIndex.Visible = true;
            Controls.ThirdIndex.Visible = true;
            Controls.FourthIndex.Visible = true;
            Controls.FifthComboIndex.Visible = true;
            Controls.ActionSelector.Visible = true;
            Controls.ColorIndex.Visible = true;
            Controls.ChannelIndex.Visible = true;
            Controls.NinthIndex.Visible = true;
            // Unlike in ShowColorOptions, actionValue and colorValue here are looked up like the
            // other lists instead of being used as positions.
            Controls.ActionSelector.SelectedIndex = FindMatchingItemIndex(actionValue, optionValues.Header108.ActionSelector, Controls.ActionSelector);
            Controls.ColorIndex.SelectedIndex = FindMatchingItemIndex(colorValue, optionValues.Header108.ColorIndex, Controls.ColorIndex);
            Controls.FirstIndex.SelectedIndex = FindMatchingItemIndex(firstValue, optionValues.Header108.FirstIndex, Controls.FirstIndex);
            Controls.SecondIndex.SelectedIndex = FindMatchingItemIndex(secondValue, optionValues.Header108.SecondIndex, Controls.SecondIndex);
            Controls.ThirdIndex.SelectedIndex = FindMatchingItemIndex(thirdValue, optionValues.Header108.ThirdIndex, Controls.ThirdIndex);
            Controls.FourthIndex.SelectedIndex = FindMatchingItemIndex(fourthValue, optionValues.Header108.FourthIndex, Controls.FourthIndex);
            Controls.FifthComboIndex.SelectedIndex = FindMatchingItemIndex(fifthValue, optionValues.Header108.FifthComboIndex, Controls.FifthComboIndex);
            Controls.ChannelIndex.SelectedIndex = FindMatchingItemIndex(channelValue, optionValues.Header108.ChannelIndex, Controls.ChannelIndex);
            Controls.NinthIndex.SelectedIndex = FindMatchingItemIndex(ninthValue, optionValues.Header108.NinthIndex, Controls.NinthIndex);
            // The two text fields take their text as given, with no lookup.
            Controls.FirstTextField.Text = firstFieldText;
            Controls.SecondTextField.Text = secondFieldText;

            // This is the same two-entry color rebuild as in ShowColorOptions, clearing first so
            // positions 0 and 1 hold the primary and secondary colors.
            Controls.ColorComboBox.Items.Clear();
            Controls.ColorComboBox.Items.Insert(0, new ColorPicker.ColorInfo(ResourceText.ReadString(43762), primaryColor));
            Controls.ColorComboBox.Items.Insert(1, new ColorPicker.ColorInfo(ResourceText.ReadString(43779), secondaryColor));
            Controls.ColorComboBox.SelectedIndex = 0;

            PopulateEnumList(enumFirst, enumSecond);

            CheckRadioByIndex(Controls.RadioGroup, radioIndex);
        }
    }
}
