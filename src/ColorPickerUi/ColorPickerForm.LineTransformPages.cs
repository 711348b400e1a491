/*
 * Sets up one shared form to show a different picker page for each kind of call. Each Show method
 * follows the same steps. It fills one or more index combo boxes with FillStudyList, sets the
 * label texts, and makes the needed labels and inputs visible. It then selects the starting items,
 * reloads the color combo with the two given colors, and checks a radio button in OptionGroup.
 * Methods that take options pick each selection with FindMatchingItemIndex, using the matching
 * field of options.Header108, while the others assign the given index directly. None of these
 * methods hides a control; they only set Visible to true.
 */
using OptionalArgType = ColorPickerUi.PackedRecord;
using ResourceText = ColorPickerUi.EmbeddedStringTable;
namespace ColorPickerUi
{
    internal partial class ColorPickerForm : System.Windows.Forms.Form
    {
        internal void ShowTwoColorPickers(int firstIndex, int secondIndex, string valueText, byte listFrom, byte listTo, int optionIndex, System.Drawing.Color firstColor, System.Drawing.Color secondColor, int listKind, [System.Runtime.InteropServices.OptionalAttribute] OptionalArgType options)
        {
            // Both index lists are filled before their SelectedIndex is set below, because a
            // selection can only refer to an item that is already in the list.
            FillStudyList(Controls.FirstIndex, 0, listKind);
            FillStudyList(Controls.SecondIndex, 0, listKind);
            
        Controls.FirstLabel.Text = ResourceText.ReadString(44160);
        Controls.SecondLabel.Text = ResourceText.ReadString(44185);
        Controls.FirstLabel.Visible = true;
        Controls.SecondLabel.Visible = true;
        Controls.FirstIndex.Visible = true;
        Controls.SecondIndex.Visible = true;
        // The selection comes from FindMatchingItemIndex, which gets the passed index, the
        // matching field of options.Header108 and the combo box itself, so the item chosen can
        // differ from firstIndex.
        Controls.FirstIndex.SelectedIndex = FindMatchingItemIndex(firstIndex, options.Header108.FirstIndex, Controls.FirstIndex);
        Controls.SecondIndex.SelectedIndex = FindMatchingItemIndex(secondIndex, options.Header108.SecondIndex, Controls.SecondIndex);
        
            // Clearing first keeps repeated calls from adding more entries. After the two inserts,
            // firstColor sits at position 0 and secondColor at position 1, and selecting 0 makes
            // the first color the starting choice.
            Controls.ColorCombo.Items.Clear();
            Controls.ColorCombo.Items.Insert(0, new TestColorPicker.ColorPicker.ColorInfo(ResourceText.ReadString(43762), firstColor));
            Controls.ColorCombo.Items.Insert(1, new TestColorPicker.ColorPicker.ColorInfo(ResourceText.ReadString(43779), secondColor));
            Controls.ColorCombo.SelectedIndex = 0;

            // The byte range from listFrom to listTo is handed to PopulateEnumList once the color
            // combo is ready.
            PopulateEnumList(listFrom, listTo);
            // The radio button in OptionGroup is chosen by its position, optionIndex.
            CheckRadioByIndex(Controls.OptionGroup, optionIndex);
        }

        /// <summary>
        /// This is the one-list form of ShowTwoColorPickers. Only FirstIndex is filled and shown,
        /// and PopulateEnumList is not called, so the enum list keeps whatever it held before.
        /// </summary>
        internal void ShowSingleColorPicker(int index, int optionIndex, System.Drawing.Color firstColor, System.Drawing.Color secondColor, int listKind, [System.Runtime.InteropServices.OptionalAttribute] OptionalArgType options)
        {
            FillStudyList(Controls.FirstIndex, 0, listKind);

        Controls.FirstLabel.Text = ResourceText.ReadString(43462);
        Controls.FirstLabel.Visible = true;
        Controls.FirstIndex.Visible = true;
        // As in the two-list version, the starting item is resolved against
        // options.Header108.FirstIndex instead of being taken directly.
        Controls.FirstIndex.SelectedIndex = FindMatchingItemIndex(index, options.Header108.FirstIndex, Controls.FirstIndex);
        
            Controls.ColorCombo.Items.Clear();
            Controls.ColorCombo.Items.Insert(0, new TestColorPicker.ColorPicker.ColorInfo(ResourceText.ReadString(43762), firstColor));
            Controls.ColorCombo.Items.Insert(1, new TestColorPicker.ColorPicker.ColorInfo(ResourceText.ReadString(43779), secondColor));
            Controls.ColorCombo.SelectedIndex = 0;

            CheckRadioByIndex(Controls.OptionGroup, optionIndex);
        }

        /// <summary>
        /// This has the same steps as ShowSingleColorPicker, except that index is used directly as
        /// the selection and no options record is read.
        /// </summary>
        internal void ShowSingleColorPickerIndexed(int index, int optionIndex, System.Drawing.Color firstColor, System.Drawing.Color secondColor, int listKind)
        {
            FillStudyList(Controls.FirstIndex, 0, listKind);

        Controls.FirstLabel.Text = ResourceText.ReadString(43462);
        Controls.FirstLabel.Visible = true;
        Controls.FirstIndex.Visible = true;
        // On a WinForms ComboBox, assigning -1 clears the selection, and any value below -1 or at
        // or above the item count throws ArgumentOutOfRangeException. So index must fit the list
        // that FillStudyList just built.
        Controls.FirstIndex.SelectedIndex = index;
        
            Controls.ColorCombo.Items.Clear();
            Controls.ColorCombo.Items.Insert(0, new TestColorPicker.ColorPicker.ColorInfo(ResourceText.ReadString(43762), firstColor));
            Controls.ColorCombo.Items.Insert(1, new TestColorPicker.ColorPicker.ColorInfo(ResourceText.ReadString(43779), secondColor));
            Controls.ColorCombo.SelectedIndex = 0;
        
            CheckRadioByIndex(Controls.OptionGroup, optionIndex);
        }

        /// <summary>
        /// The body matches ShowSingleColorPickerIndexed step for step: one list, a direct index,
        /// both colors, and the radio choice.
        /// </summary>
        internal void ShowIndexedColorPicker(int index, int optionIndex, System.Drawing.Color firstColor, System.Drawing.Color secondColor, int listKind)
        {
            FillStudyList(Controls.FirstIndex, 0, listKind);

        Controls.FirstLabel.Text = ResourceText.ReadString(43462);
        Controls.FirstLabel.Visible = true;
        Controls.FirstIndex.Visible = true;
        Controls.FirstIndex.SelectedIndex = index;
        
            Controls.ColorCombo.Items.Clear();
            Controls.ColorCombo.Items.Insert(0, new TestColorPicker.ColorPicker.ColorInfo(ResourceText.ReadString(43762), firstColor));
            Controls.ColorCombo.Items.Insert(1, new TestColorPicker.ColorPicker.ColorInfo(ResourceText.ReadString(43779), secondColor));
            Controls.ColorCombo.SelectedIndex = 0;
        
            CheckRadioByIndex(Controls.OptionGroup, optionIndex);
        }

        /// <summary>
        /// This is again identical to ShowSingleColorPickerIndexed, with a direct index and no enum
        /// list.
        /// </summary>
        internal void ShowPlainColorPicker(int index, int optionIndex, System.Drawing.Color firstColor, System.Drawing.Color secondColor, int listKind)
        {
            FillStudyList(Controls.FirstIndex, 0, listKind);

        Controls.FirstLabel.Text = ResourceText.ReadString(43462);
        Controls.FirstLabel.Visible = true;
        Controls.FirstIndex.Visible = true;
        Controls.FirstIndex.SelectedIndex = index;
        
            Controls.ColorCombo.Items.Clear();
            Controls.ColorCombo.Items.Insert(0, new TestColorPicker.ColorPicker.ColorInfo(ResourceText.ReadString(43762), firstColor));
            Controls.ColorCombo.Items.Insert(1, new TestColorPicker.ColorPicker.ColorInfo(ResourceText.ReadString(43779), secondColor));
            Controls.ColorCombo.SelectedIndex = 0;
        
            CheckRadioByIndex(Controls.OptionGroup, optionIndex);
        }

        /// <summary>
        /// This is the two-list page without options. firstIndex and secondIndex are assigned
        /// directly, so each must be valid for its freshly filled list.
        /// </summary>
        internal void ShowTwoColorPickerIndexed(int firstIndex, int secondIndex, byte listFrom, byte listTo, int optionIndex, System.Drawing.Color firstColor, System.Drawing.Color secondColor, int listKind)
        {
            FillStudyList(Controls.FirstIndex, 0, listKind);
            FillStudyList(Controls.SecondIndex, 0, listKind);

        Controls.FirstLabel.Text = ResourceText.ReadString(44160);
        Controls.SecondLabel.Text = ResourceText.ReadString(44185);
        Controls.FirstLabel.Visible = true;
        Controls.SecondLabel.Visible = true;
        Controls.FirstIndex.Visible = true;
        // Each SelectedIndex is set right after its combo is made visible, and only after both
        // FillStudyList calls above have run.
        Controls.FirstIndex.SelectedIndex = firstIndex;
        Controls.SecondIndex.Visible = true;
        Controls.SecondIndex.SelectedIndex = secondIndex;
        
            Controls.ColorCombo.Items.Clear();
            Controls.ColorCombo.Items.Insert(0, new TestColorPicker.ColorPicker.ColorInfo(ResourceText.ReadString(43762), firstColor));
            Controls.ColorCombo.Items.Insert(1, new TestColorPicker.ColorPicker.ColorInfo(ResourceText.ReadString(43779), secondColor));
            Controls.ColorCombo.SelectedIndex = 0;

            PopulateEnumList(listFrom, listTo);
            CheckRadioByIndex(Controls.OptionGroup, optionIndex);
        }

        /// <summary>
        /// This is the widest page. It fills three index lists, and FourthIndex is filled with a
        /// second argument of 2 instead of 0. It also shows ThirdText for valueText and draws every
        /// label text from the string table.
        /// </summary>
        internal void ShowFullColorPicker(int firstIndex, int secondIndex, string valueText, int fourthIndex, byte listFrom, byte listTo, int optionIndex, System.Drawing.Color firstColor, System.Drawing.Color secondColor, int listKind, [System.Runtime.InteropServices.OptionalAttribute] OptionalArgType options)
        {
            FillStudyList(Controls.FirstIndex, 0, listKind);
            FillStudyList(Controls.SecondIndex, 0, listKind);
            FillStudyList(Controls.FourthIndex, 2, listKind);

        Controls.FirstLabel.Text = ResourceText.ReadString(44160);
        Controls.SecondLabel.Text = ResourceText.ReadString(44185);
        Controls.ThirdLabel.Text = ResourceText.ReadString(10438);
        Controls.FourthLabel.Text = ResourceText.ReadString(44260);
        Controls.FirstLabel.Visible = true;
        Controls.SecondLabel.Visible = true;
        Controls.ThirdLabel.Visible = true;
        Controls.ThirdText.Visible = true;
        Controls.FourthLabel.Visible = true;
        Controls.FourthIndex.Visible = true;
        Controls.FirstIndex.Visible = true;
        Controls.SecondIndex.Visible = true;
        // FourthIndex is resolved first, then FirstIndex and SecondIndex. Each lookup reads its
        // own Header108 field and its own combo, so their order does not change the results.
        Controls.FourthIndex.SelectedIndex = FindMatchingItemIndex(fourthIndex, options.Header108.FourthIndex, Controls.FourthIndex);
        Controls.FirstIndex.SelectedIndex = FindMatchingItemIndex(firstIndex, options.Header108.FirstIndex, Controls.FirstIndex);
        Controls.SecondIndex.SelectedIndex = FindMatchingItemIndex(secondIndex, options.Header108.SecondIndex, Controls.SecondIndex);
        // valueText is copied to ThirdText as it is, with no checking or formatting.
        Controls.ThirdText.Text = valueText;
        
            Controls.ColorCombo.Items.Clear();
            Controls.ColorCombo.Items.Insert(0, new TestColorPicker.ColorPicker.ColorInfo(ResourceText.ReadString(43762), firstColor));
            Controls.ColorCombo.Items.Insert(1, new TestColorPicker.ColorPicker.ColorInfo(ResourceText.ReadString(43779), secondColor));
            Controls.ColorCombo.SelectedIndex = 0;

            PopulateEnumList(listFrom, listTo);
            CheckRadioByIndex(Controls.OptionGroup, optionIndex);
        }

        /// <summary>
        /// Here the caller supplies all three label texts instead of reading them from the string
        /// table. Only FirstIndex and ThirdIndex are filled, and ValueText shows the value next to
        /// SecondLabel.
        /// </summary>
        internal void ShowLabeledColorPicker(string firstLabel, int firstIndex, string secondLabel, string valueText, string thirdLabel, int thirdIndex, byte listFrom, byte listTo, int optionIndex, System.Drawing.Color firstColor, System.Drawing.Color secondColor, int listKind, [System.Runtime.InteropServices.OptionalAttribute] OptionalArgType options)
        {
            FillStudyList(Controls.FirstIndex, 0, listKind);
            FillStudyList(Controls.ThirdIndex, 2, listKind);

        Controls.FirstLabel.Text = firstLabel;
        Controls.SecondLabel.Text = secondLabel;
        Controls.ThirdLabel.Text = thirdLabel;
        Controls.FirstLabel.Visible = true;
        Controls.SecondLabel.Visible = true;
        Controls.ThirdLabel.Visible = true;
        Controls.ThirdIndex.Visible = true;
        // ThirdIndex was filled with 2 as its second FillStudyList argument, and its selection is
        // resolved against options.Header108.ThirdIndex.
        Controls.ThirdIndex.SelectedIndex = FindMatchingItemIndex(thirdIndex, options.Header108.ThirdIndex, Controls.ThirdIndex);
        Controls.FirstIndex.Visible = true;
        Controls.FirstIndex.SelectedIndex = FindMatchingItemIndex(firstIndex, options.Header108.FirstIndex, Controls.FirstIndex);
        Controls.ValueText.Visible = true;
        // Calling ToString on a string gives back the same text. A null valueText makes this line
        // throw NullReferenceException before the colors and the radio button are set.
        Controls.ValueText.Text = valueText.ToString();
        
            // The color combo is rebuilt in the same way as on every other page, with firstColor
            // at 0 and secondColor at 1.
            Controls.ColorCombo.Items.Clear();
            Controls.ColorCombo.Items.Insert(0, new TestColorPicker.ColorPicker.ColorInfo(ResourceText.ReadString(43762), firstColor));
            Controls.ColorCombo.Items.Insert(1, new TestColorPicker.ColorPicker.ColorInfo(ResourceText.ReadString(43779), secondColor));
            Controls.ColorCombo.SelectedIndex = 0;

            PopulateEnumList(listFrom, listTo);
            CheckRadioByIndex(Controls.OptionGroup, optionIndex);
        }
        
    }
}
