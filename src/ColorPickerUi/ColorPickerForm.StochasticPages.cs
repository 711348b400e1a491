/*
 * These methods set up the color-picker form for several prompt layouts, each a different mix of
 * labels, text boxes, index lists and level panels. Each Show method fills its index lists, sets
 * label captions, makes the controls it needs visible and copies the caller's values into them.
 * Every method then rebuilds the color combo from the two given colors and checks the style radio
 * by index. The Show methods only ever set Visible to true, so a control shown by one layout stays
 * visible until HideColorControls or other code hides it.
 */
using OptionalArgType = ColorPickerUi.PackedRecord;
using ResourceText = ColorPickerUi.EmbeddedStringTable;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace ColorPickerUi
{
    partial class ColorPickerForm : Form
    {
        /// <summary>
        /// Shows a layout with three text boxes, one index list, four labels and both level panels.
        /// The caller passes captions only as plain text values; the label captions come from the
        /// embedded string table by id.
        /// </summary>
        internal void ShowColorSelection(
            string firstText,
            string secondText,
            int thirdIndex,
            string thirdText,
            int styleIndex,
            Color firstColor,
            Color secondColor,
            string firstLevelText,
            string secondLevelText,
            int studyType)
        {
            // The list must be filled before its SelectedIndex is set further down, because that
            // index refers to the items this call loads.
            this.FillStudyList(this.Controls.ThirdIndex,
                7, studyType);
            this.Controls.FirstLabel.Text = ResourceText.ReadString(43297);
            this.Controls.SecondLabel.Text = ResourceText.ReadString(45049);
            this.Controls.ThirdLabel.Text = ResourceText.ReadString(43259);
            // ThirdLabel and FourthLabel read the same string id, so both show the same caption.
            this.Controls.FourthLabel.Text = ResourceText.ReadString(43259);
            this.Controls.FirstLabel.Visible = true;
            this.Controls.SecondLabel.Visible = true;
            this.Controls.ThirdLabel.Visible = true;
            this.Controls.FourthLabel.Visible = true;
            this.Controls.FirstTextBox.Visible = true;
            this.Controls.SecondTextBox.Visible = true;
            this.Controls.ThirdTextBox.Visible = true;
            this.Controls.ThirdIndex.Visible = true;
            // thirdIndex is used as a raw position in the freshly filled list, so it must fall
            // within the items FillStudyList loaded.
            this.Controls.ThirdIndex.SelectedIndex = thirdIndex;
            this.Controls.FirstTextBox.Text = firstText;
            this.Controls.SecondTextBox.Text = secondText;
            this.Controls.ThirdTextBox.Text = thirdText;
            // Clearing first keeps repeated calls from piling up entries, so the combo always ends
            // with exactly two items.
            this.Controls.ColorCombo.Items.Clear();
            // Inserting at 0 and then at 1 into the emptied list leaves the first color first;
            // each ColorInfo pairs a caption from the string table with its color.
            this.Controls.ColorCombo.Items.Insert(0,
                new TestColorPicker.ColorPicker.ColorInfo(ResourceText.ReadString(43762), firstColor));
            this.Controls.ColorCombo.Items.Insert(1,
                new TestColorPicker.ColorPicker.ColorInfo(ResourceText.ReadString(43779),
                secondColor));
            // Selecting index 0 only works after both inserts, and it makes the first color the
            // starting choice.
            this.Controls.ColorCombo.SelectedIndex = 0;
            this.Controls.FirstLevelPanel.Visible = true;
            this.Controls.SecondLevelPanel.Visible = true;
            // The level text boxes are filled after their panels are made visible.
            this.Controls.FirstLevelTextBox.Text = firstLevelText;
            this.Controls.SecondLevelTextBox.Text = secondLevelText;
            // The style radio is checked last, after the rest of the layout is in place, using
            // styleIndex as the position of the radio within StyleGroup.
            CheckRadioByIndex(this.Controls.StyleGroup,
                styleIndex);
         }

        /// <summary>
        /// Shows two index lists, three labels and the fourth text box, plus the enum list built
        /// from enumKind and enumSelection. Unlike ShowSimpleColorPrompt, the list selections are
        /// not raw positions: each goes through FindMatchingItemIndex together with a value from
        /// defaults.Header108.
        /// </summary>
        internal void ShowExtendedColorOptions(
            int firstIndex,
            int secondIndex,
            string fourthText,
            byte enumKind,
            byte enumSelection,
            int styleIndex,
            Color firstColor,
            Color secondColor,
            int studyType,
            [Optional]OptionalArgType defaults)
        {
            // Both lists are filled with the same kind argument, so they offer the same items
            // before either selection is made.
            this.FillStudyList(this.Controls.FirstIndex,
                0, studyType);
            this.FillStudyList(this.Controls.SecondIndex,
                0, studyType);

            this.Controls.FirstLabel.Visible = true;
            this.Controls.SecondLabel.Visible = true;
            this.Controls.ThirdLabel.Visible = true;
            this.Controls.FirstLabel.Text = ResourceText.ReadString(10818);
            this.Controls.SecondLabel.Text =ResourceText.ReadString(10858);
            this.Controls.ThirdLabel.Text = ResourceText.ReadString(45076);
            this.Controls.FourthTextBox.Visible = true;
            this.Controls.FourthTextBox.Text = fourthText;
            this.Controls.FirstIndex.Visible = true;
            this.Controls.SecondIndex.Visible = true;
            // The stored value and its default from the record go to FindMatchingItemIndex, which
            // searches the given list's items; the index it returns becomes the selection.
            this.Controls.FirstIndex.SelectedIndex = this.FindMatchingItemIndex(firstIndex,
                defaults.Header108.FirstIndex,
                this.Controls.FirstIndex);
            this.Controls.SecondIndex.SelectedIndex =this.FindMatchingItemIndex(secondIndex,
                defaults.Header108.SecondIndex,
                this.Controls.SecondIndex);
            this.Controls.ColorCombo.Items.Clear();
            this.Controls.ColorCombo.Items.Insert(0,
                new TestColorPicker.ColorPicker.ColorInfo(ResourceText.ReadString(43762), firstColor));
            this.Controls.ColorCombo.Items.Insert(1,
                new TestColorPicker.ColorPicker.ColorInfo(ResourceText.ReadString(43779), secondColor));
            this.Controls.ColorCombo.SelectedIndex = 0;
            // PopulateEnumList receives the two bytes unchanged; it runs after the color combo is
            // rebuilt and before the style radio is checked.
            this.PopulateEnumList(enumKind, enumSelection);
            CheckRadioByIndex(this.Controls.StyleGroup,
                styleIndex);
        }

        /// <summary>
        /// Shows the action selector and both index lists, with two labels and the enum list. All
        /// three selections are resolved through FindMatchingItemIndex against the matching
        /// Header108 fields, so each list must be filled first.
        /// </summary>
        internal void ShowTripleColorOptions(
            int actionIndex,
            int firstIndex,
            int secondIndex,
            byte enumKind,
            byte enumSelection,
            int styleIndex,
            Color firstColor,
            Color secondColor,
            int studyType,
            [Optional]OptionalArgType defaults)
        {
            this.FillStudyList(this.Controls.ActionSelector,
                5, studyType);
            this.FillStudyList(this.Controls.FirstIndex,
                0, studyType);
            // SecondIndex is filled with a different kind argument from FirstIndex, so the two
            // lists may hold different items.
            this.FillStudyList(this.Controls.SecondIndex,
                2, studyType);

            this.Controls.FirstLabel.Visible = true;
            this.Controls.SecondLabel.Visible = true;
            this.Controls.FirstLabel.Text =ResourceText.ReadString(45105);
            this.Controls.SecondLabel.Text = ResourceText.ReadString(10449);
            this.Controls.ActionSelector.Visible = true;
            this.Controls.FirstIndex.Visible = true;
            this.Controls.SecondIndex.Visible = true;
            // The action selector is resolved the same way as the index lists, pairing actionIndex
            // with its own Header108 default.
            this.Controls.ActionSelector.SelectedIndex = this.FindMatchingItemIndex(actionIndex,
                defaults.Header108.ActionSelector,
                this.Controls.ActionSelector);
            this.Controls.FirstIndex.SelectedIndex = this.FindMatchingItemIndex(firstIndex,
                defaults.Header108.FirstIndex,
                 this.Controls.FirstIndex);
            this.Controls.SecondIndex.SelectedIndex =this.FindMatchingItemIndex(secondIndex,
                defaults.Header108.SecondIndex,
                this.Controls.SecondIndex);
            this.Controls.ColorCombo.Items.Clear();
            this.Controls.ColorCombo.Items.Insert(0,
                new TestColorPicker.ColorPicker.ColorInfo(ResourceText.ReadString(43762), firstColor));
            this.Controls.ColorCombo.Items.Insert(1,
                new TestColorPicker.ColorPicker.ColorInfo(ResourceText.ReadString(43779), secondColor));
            this.Controls.ColorCombo.SelectedIndex = 0;
            this.PopulateEnumList(enumKind, enumSelection);
            CheckRadioByIndex(this.Controls.StyleGroup,
                styleIndex);
        }

        /// <summary>
        /// Shows one index list, two labels and the second text box. Here both captions come from
        /// the caller instead of the string table.
        /// </summary>
        internal void ShowSimpleColorPrompt(
            string title,
            int firstIndex,
            string secondText,
            int styleIndex,
            string secondCaption,
            Color firstColor,
            Color secondColor,
            int studyType)
        {
            this.FillStudyList(this.Controls.FirstIndex,
                0, studyType);
            this.Controls.FirstLabel.Visible = true;
            this.Controls.FirstLabel.Text = title;
            this.Controls.SecondLabel.Visible = true;
            this.Controls.SecondLabel.Text = secondCaption;
            this.Controls.FirstIndex.Visible = true;
            // firstIndex is assigned directly rather than through FindMatchingItemIndex, so it
            // must be a valid position in the list filled above.
            this.Controls.FirstIndex.SelectedIndex = firstIndex;
            this.Controls.SecondTextBox.Visible = true;
            this.Controls.SecondTextBox.Text = secondText;
            this.Controls.ColorCombo.Items.Clear();
            this.Controls.ColorCombo.Items.Insert(0,
                new TestColorPicker.ColorPicker.ColorInfo(ResourceText.ReadString(43762), firstColor));
            this.Controls.ColorCombo.Items.Insert(1,
                new TestColorPicker.ColorPicker.ColorInfo(ResourceText.ReadString(43779), secondColor));
            this.Controls.ColorCombo.SelectedIndex = 0;
            CheckRadioByIndex(this.Controls.StyleGroup,
                styleIndex);
        }

        /// <summary>
        /// Shows one index list, three caller-supplied captions and the second and fourth text
        /// boxes.
        /// </summary>
        internal void ShowFourFieldPrompt(
            string title,
            int firstIndex,
            string secondCaption,
            string secondText,
            string thirdCaption,
            string fourthText,
            int styleIndex,
            Color firstColor,
            Color secondColor,
            int studyType)
        {
            this.FillStudyList(this.Controls.FirstIndex,
                0, studyType);

            this.Controls.FirstLabel.Visible = true;
            this.Controls.SecondLabel.Visible = true;
            this.Controls.ThirdLabel.Visible = true;
            this.Controls.FirstLabel.Text = title;
            this.Controls.SecondLabel.Text = secondCaption;
            this.Controls.ThirdLabel.Text = thirdCaption;
            this.Controls.SecondTextBox.Visible = true;
            this.Controls.FourthTextBox.Visible = true;
            this.Controls.SecondTextBox.Text = secondText;
            this.Controls.FourthTextBox.Text = fourthText;
            this.Controls.FirstIndex.Visible = true;
            // As in ShowSimpleColorPrompt, the index is a direct position, set only after
            // FillStudyList has loaded the list.
            this.Controls.FirstIndex.SelectedIndex = firstIndex;
            this.Controls.ColorCombo.Items.Clear();
            this.Controls.ColorCombo.Items.Insert(0,
                new TestColorPicker.ColorPicker.ColorInfo(ResourceText.ReadString(43762), firstColor));
            this.Controls.ColorCombo.Items.Insert(1,
                new TestColorPicker.ColorPicker.ColorInfo(ResourceText.ReadString(43779), secondColor));
            this.Controls.ColorCombo.SelectedIndex = 0;
            CheckRadioByIndex(this.Controls.StyleGroup,
                styleIndex);
        }

        /// <summary>
        /// Rebuilds only the color combo, the enum list and the style radio, leaving the visibility
        /// and contents of the other controls as they are.
        /// </summary>
        void RefreshColorItems(
            int styleIndex,
            byte enumKind,
            byte enumSelection,
            Color firstColor,
            Color secondColor,
            int studyType,
            [Optional]OptionalArgType defaults)
        {
            this.Controls.ColorCombo.Items.Clear();
            this.Controls.ColorCombo.Items.Insert(0,
                new TestColorPicker.ColorPicker.ColorInfo(ResourceText.ReadString(43762), firstColor));
            this.Controls.ColorCombo.Items.Insert(1,
                new TestColorPicker.ColorPicker.ColorInfo(ResourceText.ReadString(43779), secondColor));
            this.Controls.ColorCombo.SelectedIndex = 0;
            this.PopulateEnumList(enumKind, enumSelection);
            CheckRadioByIndex(this.Controls.StyleGroup,
                styleIndex);
        }

        /// <summary>
        /// Runs the same steps in the same order as RefreshColorItems: color combo, then enum list,
        /// then style radio.
        /// </summary>
        void RefreshColorChoices(
            int styleIndex,
            byte enumKind,
            byte enumSelection,
            Color firstColor,
            Color secondColor,
            int studyType,
            [Optional]OptionalArgType defaults)
        {
            this.Controls.ColorCombo.Items.Clear();
            this.Controls.ColorCombo.Items.Insert(0,
                new TestColorPicker.ColorPicker.ColorInfo(ResourceText.ReadString(43762), firstColor));
            this.Controls.ColorCombo.Items.Insert(1,
                new TestColorPicker.ColorPicker.ColorInfo(ResourceText.ReadString(43779), secondColor));
            this.Controls.ColorCombo.SelectedIndex = 0;
            this.PopulateEnumList(enumKind, enumSelection);
            CheckRadioByIndex(this.Controls.StyleGroup,
                styleIndex);
        }
        /// <summary>
        /// Hides the labels, text boxes, extra fields and both level panels, but leaves the index
        /// lists and action selector as they were. The color combo is still rebuilt and the style
        /// radio still checked, so color and style stay selectable after the other controls are
        /// hidden.
        /// </summary>
        internal void HideColorControls(
            int styleIndex,
            Color firstColor,
            Color secondColor)
        {
            this.Controls.FirstLabel.Visible = false;
            this.Controls.SecondLabel.Visible = false;
            this.Controls.ThirdLabel.Visible = false;
            this.Controls.FourthLabel.Visible = false;
            this.Controls.ThirdLabel.Visible = false;
            this.Controls.FourthLabel.Visible = false;
            this.Controls.FooterLabel.Visible = false;
            this.Controls.HeaderLabel.Visible = false;
            this.Controls.FourthTextBox.Visible = false;
            this.Controls.ThirdTextBox.Visible = false;
            this.Controls.FifthField.Visible = false;
            this.Controls.SixthField.Visible = false;
            this.Controls.FirstTextBox.Visible = false;
            this.Controls.SecondTextBox.Visible = false;
            // The combo is rebuilt with the same two entries as in the Show methods, so a later
            // Show call starts from the same two choices.
            this.Controls.ColorCombo.Items.Clear();
            this.Controls.ColorCombo.Items.Insert(0,
                new TestColorPicker.ColorPicker.ColorInfo(ResourceText.ReadString(43762), firstColor));
            this.Controls.ColorCombo.Items.Insert(1,
                new TestColorPicker.ColorPicker.ColorInfo(ResourceText.ReadString(43779), secondColor));
            this.Controls.ColorCombo.SelectedIndex = 0;
            this.Controls.FirstLevelPanel.Visible = false;
            this.Controls.SecondLevelPanel.Visible = false;
            // As in every method here, the style radio is checked as the final step.
            CheckRadioByIndex(this.Controls.StyleGroup,
                styleIndex);
        }
    }
}
