/*
 * Configures the color picker form's shared controls for several page layouts. Each Show method
 * fills one to three study lists through FillStudyList with the caller's studyKind, sets caption
 * texts, shows the controls that layout uses and selects the starting items. Caption texts come
 * either from ResourceText.ReadString entries or from caller strings. Every method rebuilds
 * ColorList with exactly two ColorInfo entries, firstColor then secondColor, and ends with
 * CheckRadioByIndex on RadioPanel; most also call PopulateEnumList with the byte range. All state
 * lives in the form's Controls members, and none of these methods sets Visible to false.
 */
using OptionalArgType = ColorPickerUi.PackedRecord;
using ResourceText = ColorPickerUi.EmbeddedStringTable;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace ColorPickerUi
{
    internal partial class ColorPickerForm : Form
    {

        /// <summary>
        /// Builds the two-list layout: both study lists get the same studyKind, the three captions
        /// get fixed resource strings, and title goes into SingleValueText.
        /// </summary>
        internal void ShowColorPicker(int firstIndex, int secondIndex, string title, byte enumStart, byte enumEnd, int radioIndex, Color firstColor, Color secondColor, int studyKind)
        {
            // The start argument is always 0 here, so the lists are built the same way for every
            // caller and only studyKind varies.
            this.FillStudyList(this.Controls.FirstIndex, 0, studyKind);
            this.FillStudyList(this.Controls.SecondIndex, 0, studyKind);
            this.Controls.FirstCaption.Visible = true;
            this.Controls.SecondCaption.Visible = true;
            this.Controls.ThirdCaption.Visible = true;
            this.Controls.FirstCaption.Text = ResourceText.ReadString(0x2a42);
            this.Controls.SecondCaption.Text = ResourceText.ReadString(0x2a6a);
            this.Controls.ThirdCaption.Text = ResourceText.ReadString(0xac08);
            this.Controls.SingleValueText.Visible = true;
            this.Controls.SingleValueText.Text = title;
            this.Controls.FirstIndex.Visible = true;
            this.Controls.SecondIndex.Visible = true;
            // These selections are set after FillStudyList has run on the same controls, so
            // firstIndex and secondIndex refer to whatever items those calls left there, not to
            // any earlier contents.
            this.Controls.FirstIndex.SelectedIndex = firstIndex;
            this.Controls.SecondIndex.SelectedIndex = secondIndex;
            // Clearing first guarantees exactly two entries afterwards. With an empty list,
            // Insert(0) adds firstColor and Insert(1) then appends secondColor, giving index 0 =
            // firstColor and index 1 = secondColor.
            this.Controls.ColorList.Items.Clear();
            this.Controls.ColorList.Items.Insert(0, new TestColorPicker.ColorPicker.ColorInfo(ResourceText.ReadString(0xaaf2), firstColor));
            this.Controls.ColorList.Items.Insert(1, new TestColorPicker.ColorPicker.ColorInfo(ResourceText.ReadString(0xab03), secondColor));
            // Index 0 is the entry holding firstColor, so the first color starts out selected.
            this.Controls.ColorList.SelectedIndex = 0;
            // The enum range and the radio choice are applied last, after the lists and colors are
            // in place.
            this.PopulateEnumList(enumStart, enumEnd);
            CheckRadioByIndex(this.Controls.RadioPanel, radioIndex);
        }

        /// <summary>
        /// Runs the same steps in the same order as ShowColorPicker, with the same resource
        /// strings, so both produce the same control state for the same arguments.
        /// </summary>
        internal void ShowColorPickerSecond(int firstIndex, int secondIndex, string title, byte enumStart, byte enumEnd, int radioIndex, Color firstColor, Color secondColor, int studyKind)
        {
            this.FillStudyList(this.Controls.FirstIndex, 0, studyKind);
            this.FillStudyList(this.Controls.SecondIndex, 0, studyKind);
            this.Controls.FirstCaption.Visible = true;
            this.Controls.SecondCaption.Visible = true;
            this.Controls.ThirdCaption.Visible = true;
            this.Controls.FirstCaption.Text = ResourceText.ReadString(0x2a42);
            this.Controls.SecondCaption.Text = ResourceText.ReadString(0x2a6a);
            this.Controls.ThirdCaption.Text = ResourceText.ReadString(0xac08);
            this.Controls.SingleValueText.Visible = true;
            this.Controls.SingleValueText.Text = title;
            this.Controls.FirstIndex.Visible = true;
            this.Controls.SecondIndex.Visible = true;
            this.Controls.FirstIndex.SelectedIndex = firstIndex;
            this.Controls.SecondIndex.SelectedIndex = secondIndex;
            this.Controls.ColorList.Items.Clear();
            this.Controls.ColorList.Items.Insert(0, new TestColorPicker.ColorPicker.ColorInfo(ResourceText.ReadString(0xaaf2), firstColor));
            this.Controls.ColorList.Items.Insert(1, new TestColorPicker.ColorPicker.ColorInfo(ResourceText.ReadString(0xab03), secondColor));
            this.Controls.ColorList.SelectedIndex = 0;
            this.PopulateEnumList(enumStart, enumEnd);
            CheckRadioByIndex(this.Controls.RadioPanel, radioIndex);
        }

        /// <summary>
        /// Redoes only the tail of ShowColorPicker: the two-entry color list, the enum range and
        /// the radio choice. Captions, study lists and visibility are left as they are. The
        /// studyKind argument is not read here.
        /// </summary>
        internal void RefreshColorList(int radioIndex, byte enumStart, byte enumEnd, Color firstColor, Color secondColor, int studyKind)
        {
            this.Controls.ColorList.Items.Clear();
            this.Controls.ColorList.Items.Insert(0, new TestColorPicker.ColorPicker.ColorInfo(ResourceText.ReadString(0xaaf2), firstColor));
            this.Controls.ColorList.Items.Insert(1, new TestColorPicker.ColorPicker.ColorInfo(ResourceText.ReadString(0xab03), secondColor));
            this.Controls.ColorList.SelectedIndex = 0;
            this.PopulateEnumList(enumStart, enumEnd);
            CheckRadioByIndex(this.Controls.RadioPanel, radioIndex);
        }

        /// <summary>
        /// Builds the three-list layout with caller-supplied captions, value texts and footer. Only
        /// the header label uses a resource string.
        /// </summary>
        internal void ShowColorPickerWithLabels(
            string firstCaption, int firstValue, 
            string secondCaption, int secondValue, 
            string thirdCaption, int thirdValue, 
            string fourthCaption, string firstText, 
            string footerText, string secondText, 
            string thirdText, byte enumStart,
            byte enumEnd, int radioIndex, 
            Color firstColor, Color secondColor, 
            int studyKind, [Optional]
        OptionalArgType options)
        {
            // All three study lists, including ThirdIndex, are filled here because each one gets a
            // selection further down.
            this.FillStudyList(this.Controls.FirstIndex, 0, studyKind);
            this.FillStudyList(this.Controls.SecondIndex, 0, studyKind);
            this.FillStudyList(this.Controls.ThirdIndex, 0, studyKind);
            this.Controls.FirstCaption.Visible = true;
            this.Controls.SecondCaption.Visible = true;
            this.Controls.ThirdCaption.Visible = true;
            this.Controls.FourthCaption.Visible = true;
            this.Controls.FooterLabel.Visible = true;
            this.Controls.HeaderLabel.Visible = true;
            this.Controls.FirstCaption.Text = firstCaption;
            this.Controls.SecondCaption.Text = secondCaption;
            this.Controls.ThirdCaption.Text = thirdCaption;
            this.Controls.FourthCaption.Text = fourthCaption;
            this.Controls.FooterLabel.Text = footerText;
            this.Controls.HeaderLabel.Text = ResourceText.ReadString(0x289e);
            this.Controls.FirstIndex.Visible = true;
            // Instead of taking an index directly, each list's selection is whatever
            // FindMatchingItemIndex returns for the caller's value, the matching field of
            // options.Header108 and that same list. The lookup therefore depends on the items
            // FillStudyList just added.
            this.Controls.FirstIndex.SelectedIndex = FindMatchingItemIndex(firstValue, options.Header108.FirstIndex, this.Controls.FirstIndex);
            this.Controls.SecondIndex.Visible = true;
            this.Controls.SecondIndex.SelectedIndex = FindMatchingItemIndex(secondValue, options.Header108.SecondIndex, this.Controls.SecondIndex);
            this.Controls.ThirdIndex.Visible = true;
            this.Controls.ThirdIndex.SelectedIndex = FindMatchingItemIndex(thirdValue, options.Header108.ThirdIndex, this.Controls.ThirdIndex);
            this.Controls.FirstValue.Text=firstText;
            this.Controls.SecondValue.Text = secondText; 
            this.Controls.ThirdValue.Text = thirdText;
            this.Controls.FirstValue.Visible = true;
            this.Controls.SecondValue.Visible = true;
            this.Controls.ThirdValue.Visible = true;
            // Unlike the other methods, PopulateEnumList runs here before the color list is
            // rebuilt rather than after it.
            this.PopulateEnumList(enumStart, enumEnd);
            this.Controls.ColorList.Items.Clear();
            this.Controls.ColorList.Items.Insert(0, new TestColorPicker.ColorPicker.ColorInfo(ResourceText.ReadString(0xaaf2), firstColor));
            this.Controls.ColorList.Items.Insert(1, new TestColorPicker.ColorPicker.ColorInfo(ResourceText.ReadString(0xab03), secondColor));
            this.Controls.ColorList.SelectedIndex = 0;
            CheckRadioByIndex(this.Controls.RadioPanel, radioIndex);
        }

        /// <summary>
        /// Two-list layout with a fixed caption set that differs from ShowColorPicker's. It adds
        /// two extra panels whose texts come from the caller and takes no enum range, so
        /// PopulateEnumList is not called.
        /// </summary>
        internal void ShowColorPickerWithCaptions(
            int firstIndex, int secondIndex, 
            string title, int radioIndex, 
            Color firstColor, Color secondColor, 
            string firstExtraText, string secondExtraText, int studyKind)
        {
            this.FillStudyList(this.Controls.FirstIndex, 0, studyKind);
            this.FillStudyList(this.Controls.SecondIndex, 0, studyKind);
            // Caption texts are assigned before the captions are made visible; the order of these
            // two steps does not change the result.
            this.Controls.FirstCaption.Text = ResourceText.ReadString(0xac80);
            this.Controls.SecondCaption.Text = ResourceText.ReadString(0xac99);
            this.Controls.ThirdCaption.Text = ResourceText.ReadString(0x28c6);
            this.Controls.FirstCaption.Visible = true;
            this.Controls.SecondCaption.Visible = true;
            this.Controls.ThirdCaption.Visible = true;
            this.Controls.SingleValueText.Visible = true;
            this.Controls.FirstIndex.Visible = true;
            this.Controls.SecondIndex.Visible = true;
            this.Controls.FirstIndex.SelectedIndex = firstIndex;
            this.Controls.SecondIndex.SelectedIndex = secondIndex;
            this.Controls.SingleValueText.Text = title;
            this.Controls.ColorList.Items.Clear();
            this.Controls.ColorList.Items.Insert(0, new TestColorPicker.ColorPicker.ColorInfo(ResourceText.ReadString(0xaaf2), firstColor));
            this.Controls.ColorList.Items.Insert(1, new TestColorPicker.ColorPicker.ColorInfo(ResourceText.ReadString(0xab03), secondColor));
            this.Controls.ColorList.SelectedIndex = 0;
            // Both extra panels are shown, and both extra texts are then written, on every call of
            // this method.
            this.Controls.FirstExtraPanel.Visible = true;
            this.Controls.SecondExtraPanel.Visible = true;
            this.Controls.FirstExtraText.Text = firstExtraText;
            this.Controls.SecondExtraText.Text= secondExtraText;
            CheckRadioByIndex(this.Controls.RadioPanel, radioIndex);
        }

        /// <summary>
        /// Single-list layout: only FirstIndex is filled and shown, the first and second captions
        /// come from the caller, and valueText goes into SingleValueText.
        /// </summary>
        internal void ShowSingleColorPicker
            (string caption, int selectedIndex, string valueText, int radioIndex, string secondCaption, Color firstColor, 
            Color secondColor, int studyKind)
        {
            // Only the first study list is filled; SecondIndex and ThirdIndex are not touched by
            // this method.
            this.FillStudyList(this.Controls.FirstIndex, 0, studyKind);
            this.Controls.FirstCaption.Visible = true;
            this.Controls.FirstCaption.Text = caption;
            this.Controls.SecondCaption.Visible = true;
            this.Controls.SecondCaption.Text = secondCaption;
            this.Controls.FirstIndex.Visible = true;
            this.Controls.FirstIndex.SelectedIndex = selectedIndex;
            this.Controls.SingleValueText.Visible = true;
            this.Controls.SingleValueText.Text = valueText;
            this.Controls.ColorList.Items.Clear();
            this.Controls.ColorList.Items.Insert(0, new TestColorPicker.ColorPicker.ColorInfo(ResourceText.ReadString(0xaaf2), firstColor));
            this.Controls.ColorList.Items.Insert(1, new TestColorPicker.ColorPicker.ColorInfo(ResourceText.ReadString(0xab03), secondColor));
            this.Controls.ColorList.SelectedIndex = 0;
            // As in every method here, the radio choice is applied last, after the color list has
            // been rebuilt.
            CheckRadioByIndex(this.Controls.RadioPanel, radioIndex);
        }
    }
}
