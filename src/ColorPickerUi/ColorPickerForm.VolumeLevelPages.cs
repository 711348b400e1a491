/*
 * Loads one shared set of form controls for several entry layouts, using values the caller
 * supplies. Each method fills one or more study lists through FillStudyList, writes label captions
 * and text box contents, makes the controls it uses visible, and selects list entries. Every
 * method then rebuilds ColorCombo from scratch with one or two ColorInfo entries named from
 * EmbeddedStringTable, selects its first entry, and ends by checking a radio button in RadioPanel
 * through CheckRadioByIndex. Most methods also pass two byte codes to PopulateEnumList. Nothing
 * here hides a control, so a control that an earlier call showed stays visible through a later
 * call that does not use it.
 */
namespace ColorPickerUi
{
    using System.Drawing;
    using System.Windows.Forms;
    using TestColorPicker;

    internal partial class ColorPickerForm : Form
    {
        // Methods
        internal void ShowColorEntry(string firstLabelText, int firstIndex, string secondLabelText, string secondValue, string thirdLabelText, string thirdValue, string fourthLabelText, int fourthIndex, byte firstCode, byte secondCode, int radioIndex, Color firstColor, int studyKind)
        {
            // The first and fourth lists are filled for studyKind before any SelectedIndex is
            // assigned, so the indices set below refer to the newly loaded items rather than to
            // whatever the lists held before.
            this.FillStudyList(this.Controls.FirstIndex, 0, studyKind);
            this.FillStudyList(this.Controls.FourthIndex, 2, studyKind);
            this.Controls.FirstLabel.Visible = true;
            this.Controls.SecondLabel.Visible = true;
            this.Controls.ThirdLabel.Visible = true;
            this.Controls.FourthLabel.Visible = true;
            this.Controls.FirstIndex.Visible = true;
            this.Controls.FourthIndex.Visible = true;
            this.Controls.FirstValueBox.Visible = true;
            this.Controls.SecondValueBox.Visible = true;
            this.Controls.FirstLabel.Text = firstLabelText;
            this.Controls.SecondLabel.Text = secondLabelText;
            this.Controls.ThirdLabel.Text = thirdLabelText;
            this.Controls.FourthLabel.Text = fourthLabelText;
            // firstIndex and fourthIndex must lie within the items that FillStudyList has just
            // loaded into these two lists.
            this.Controls.FirstIndex.SelectedIndex = firstIndex;
            this.Controls.FourthIndex.SelectedIndex = fourthIndex;
            // The parameter secondValue goes into FirstValueBox and thirdValue into
            // SecondValueBox, so the value names are one step ahead of the box names.
            this.Controls.FirstValueBox.Text = secondValue;
            this.Controls.SecondValueBox.Text = thirdValue;
            // Clearing first means Insert(0, ...) builds a one-item list, so the SelectedIndex of
            // 0 set below is always in range. This layout offers only the firstColor entry.
            this.Controls.ColorCombo.Items.Clear();
            this.Controls.ColorCombo.Items.Insert(0, new ColorPicker.ColorInfo(EmbeddedStringTable.ReadString(43762), firstColor));
            this.Controls.ColorCombo.SelectedIndex = 0;
            // PopulateEnumList runs after the color list is rebuilt and before the radio
            // selection, and receives both codes unchanged.
            this.PopulateEnumList(firstCode, secondCode);
            CheckRadioByIndex(this.Controls.RadioPanel, radioIndex);
        }

        /// <summary>
        /// Follows the same pattern as ShowColorEntry, but with three labels, one value box and two
        /// color entries. The int thirdValue is used as the selected index of ThirdIndex, not as
        /// text.
        /// </summary>
        internal void ShowDualColorEntry(string firstLabelText, int firstIndex, string secondLabelText, string valueText, string thirdLabelText, int thirdValue, byte firstCode, byte secondCode, int radioIndex, Color firstColor, Color secondColor, int studyKind)
        {
            this.FillStudyList(this.Controls.FirstIndex, 0, studyKind);
            this.FillStudyList(this.Controls.ThirdIndex, 2, studyKind);
            this.Controls.FirstLabel.Text = firstLabelText;
            this.Controls.SecondLabel.Text = secondLabelText;
            this.Controls.ThirdLabel.Text = thirdLabelText;
            this.Controls.FirstLabel.Visible = true;
            this.Controls.SecondLabel.Visible = true;
            this.Controls.ThirdLabel.Visible = true;
            this.Controls.FirstIndex.Visible = true;
            this.Controls.FirstIndex.SelectedIndex = firstIndex;
            this.Controls.ThirdIndex.Visible = true;
            this.Controls.ThirdIndex.SelectedIndex = thirdValue;
            this.Controls.FirstValueBox.Visible = true;
            // valueText is already a string, so ToString returns the same text. A null valueText
            // throws NullReferenceException here instead of leaving the box empty.
            this.Controls.FirstValueBox.Text = valueText.ToString();
            this.Controls.ColorCombo.Items.Clear();
            // After Clear, inserting at 0 and then at 1 gives the order firstColor, secondColor.
            // Index 1 is valid only because index 0 was inserted first.
            this.Controls.ColorCombo.Items.Insert(0, new ColorPicker.ColorInfo(EmbeddedStringTable.ReadString(43762), firstColor));
            this.Controls.ColorCombo.Items.Insert(1, new ColorPicker.ColorInfo(EmbeddedStringTable.ReadString(43779), secondColor));
            this.Controls.ColorCombo.SelectedIndex = 0;
            this.PopulateEnumList(firstCode, secondCode);
            CheckRadioByIndex(this.Controls.RadioPanel, radioIndex);
        }

        /// <summary>
        /// Sets the first label to a string from EmbeddedStringTable rather than a caller caption,
        /// and loads the first study list and the two colors. It changes no visibility, does not
        /// set FirstIndex's selection, and does not call PopulateEnumList.
        /// </summary>
        internal void ShowColorPairPrompt(int promptIndex, int radioIndex, Color firstColor, Color secondColor, int studyKind)
        {
            this.FillStudyList(this.Controls.FirstIndex, 0, studyKind);
            this.Controls.FirstLabel.Text = EmbeddedStringTable.ReadString(43462);
            this.Controls.ColorCombo.Items.Clear();
            this.Controls.ColorCombo.Items.Insert(0, new ColorPicker.ColorInfo(EmbeddedStringTable.ReadString(43762), firstColor));
            this.Controls.ColorCombo.Items.Insert(1, new ColorPicker.ColorInfo(EmbeddedStringTable.ReadString(43779), secondColor));
            this.Controls.ColorCombo.SelectedIndex = 0;
            CheckRadioByIndex(this.Controls.RadioPanel, radioIndex);
        }

        /// <summary>
        /// Refreshes only the color list, the enum list and the radio choice. Labels, study lists
        /// and text boxes stay as they are.
        /// </summary>
        internal void ReloadColorItems(int radioIndex, byte firstCode, byte secondCode, Color firstColor, Color secondColor, int studyKind)
        {
            this.Controls.ColorCombo.Items.Clear();
            this.Controls.ColorCombo.Items.Insert(0, new ColorPicker.ColorInfo(EmbeddedStringTable.ReadString(43762), firstColor));
            this.Controls.ColorCombo.Items.Insert(1, new ColorPicker.ColorInfo(EmbeddedStringTable.ReadString(43779), secondColor));
            this.Controls.ColorCombo.SelectedIndex = 0;
            this.PopulateEnumList(firstCode, secondCode);
            CheckRadioByIndex(this.Controls.RadioPanel, radioIndex);
        }

        /// <summary>
        /// captionText becomes SecondLabel's text, and labelText becomes FirstLabel's. This layout
        /// fills one study list, shows one value box and offers two colors, with no
        /// PopulateEnumList call.
        /// </summary>
        internal void ShowLabeledColorPair(string labelText, int selectedIndex, string entryText, int radioIndex, string captionText, Color firstColor, Color secondColor, int studyKind)
        {
            this.FillStudyList(this.Controls.FirstIndex, 0, studyKind);
            this.Controls.FirstLabel.Visible = true;
            this.Controls.FirstLabel.Text = labelText;
            this.Controls.SecondLabel.Visible = true;
            this.Controls.SecondLabel.Text = captionText;
            this.Controls.FirstIndex.Visible = true;
            this.Controls.FirstIndex.SelectedIndex = selectedIndex;
            this.Controls.FirstValueBox.Visible = true;
            this.Controls.FirstValueBox.Text = entryText;
            this.Controls.ColorCombo.Items.Clear();
            this.Controls.ColorCombo.Items.Insert(0, new ColorPicker.ColorInfo(EmbeddedStringTable.ReadString(43762), firstColor));
            this.Controls.ColorCombo.Items.Insert(1, new ColorPicker.ColorInfo(EmbeddedStringTable.ReadString(43779), secondColor));
            this.Controls.ColorCombo.SelectedIndex = 0;
            CheckRadioByIndex(this.Controls.RadioPanel, radioIndex);
        }

        /// <summary>
        /// The widest layout: it fills four study lists, with the fourth getting a different second
        /// argument, and sets eight labels, several value boxes, NoteBox and CommentBox. The
        /// visibility of NoteBox and CommentBox is not changed here.
        /// </summary>
        internal void ShowFullDetailsForm(string firstLabelText, int firstIndex, string secondLabelText, int secondValue, string thirdLabelText, int thirdValue, string fourthLabelText, int fourthIndex, string footerText, string footerValue, string headerText, string headerValue, string fifthLabelText, string fifthValue, string sixthLabelText, string sixthValue, byte firstCode, byte secondCode, int radioIndex, Color firstColor, Color secondColor, string noteText, string commentText, int studyKind)
        {
            // All four lists are filled before any label or selection is touched, so each
            // SelectedIndex assigned below indexes loaded items.
            this.FillStudyList(this.Controls.FirstIndex, 0, studyKind);
            this.FillStudyList(this.Controls.SecondIndex, 0, studyKind);
            this.FillStudyList(this.Controls.ThirdIndex, 0, studyKind);
            this.FillStudyList(this.Controls.FourthIndex, 7, studyKind);
            this.Controls.FirstLabel.Visible = true;
            this.Controls.SecondLabel.Visible = true;
            this.Controls.ThirdLabel.Visible = true;
            this.Controls.FourthLabel.Visible = true;
            this.Controls.FooterLabel.Visible = true;
            this.Controls.HeaderLabel.Visible = true;
            this.Controls.FifthLabel.Visible = true;
            this.Controls.SixthLabel.Visible = true;
            this.Controls.FirstLabel.Text = firstLabelText;
            this.Controls.SecondLabel.Text = secondLabelText;
            this.Controls.ThirdLabel.Text = thirdLabelText;
            this.Controls.FourthLabel.Text = fourthLabelText;
            this.Controls.FooterLabel.Text = footerText;
            this.Controls.HeaderLabel.Text = headerText;
            this.Controls.FifthLabel.Text = fifthLabelText;
            this.Controls.SixthLabel.Text = sixthLabelText;
            this.Controls.FirstIndex.Visible = true;
            this.Controls.FirstIndex.SelectedIndex = firstIndex;
            this.Controls.SecondIndex.Visible = true;
            this.Controls.SecondIndex.SelectedIndex = secondValue;
            this.Controls.ThirdIndex.Visible = true;
            this.Controls.ThirdIndex.SelectedIndex = thirdValue;
            this.Controls.FourthIndex.Visible = true;
            this.Controls.FourthIndex.SelectedIndex = thirdValue;
            this.Controls.FourthIndex.SelectedIndex = fourthIndex;
            // The footer, header, fifth and sixth boxes get their text before they are made
            // visible.
            this.Controls.FooterValueBox.Text = footerValue;
            this.Controls.HeaderValueBox.Text = headerValue;
            this.Controls.FifthValueBox.Text = fifthValue;
            this.Controls.SixthValueBox.Text = sixthValue;
            this.Controls.ThirdValueBox.Visible = true;
            this.Controls.FooterValueBox.Visible = true;
            this.Controls.HeaderValueBox.Visible = true;
            this.Controls.FifthValueBox.Visible = true;
            this.Controls.SixthValueBox.Visible = true;
            // NoteBox and CommentBox take noteText and commentText directly, whatever their
            // current visibility.
            this.Controls.NoteBox.Text = noteText;
            this.Controls.CommentBox.Text = commentText;
            // This is the same two-entry rebuild as the other layouts, so the first entry,
            // firstColor, ends up selected.
            this.Controls.ColorCombo.Items.Clear();
            this.Controls.ColorCombo.Items.Insert(0, new ColorPicker.ColorInfo(EmbeddedStringTable.ReadString(43762), firstColor));
            this.Controls.ColorCombo.Items.Insert(1, new ColorPicker.ColorInfo(EmbeddedStringTable.ReadString(43779), secondColor));
            this.Controls.ColorCombo.SelectedIndex = 0;
            this.PopulateEnumList(firstCode, secondCode);
            CheckRadioByIndex(this.Controls.RadioPanel, radioIndex);
        }

        /// <summary>
        /// The second to fourth captions come after the three value texts in the parameter list.
        /// One study list is filled, three value boxes are shown and filled, and then two colors
        /// are offered.
        /// </summary>
        internal void ShowDetailedEntry(string firstLabelText, int firstIndex, string firstValueText, string secondValueText, string thirdValueText, int radioIndex, string secondCaption, string thirdCaption, string fourthCaption, byte firstCode, byte secondCode, Color firstColor, Color secondColor, int studyKind)
        {
            this.FillStudyList(this.Controls.FirstIndex, 0, studyKind);
            this.Controls.FirstLabel.Text = firstLabelText;
            this.Controls.SecondLabel.Text = secondCaption;
            this.Controls.ThirdLabel.Text = thirdCaption;
            this.Controls.FourthLabel.Text = fourthCaption;
            this.Controls.FirstLabel.Visible = true;
            this.Controls.SecondLabel.Visible = true;
            this.Controls.ThirdLabel.Visible = true;
            this.Controls.FourthLabel.Visible = true;
            this.Controls.FirstValueBox.Visible = true;
            this.Controls.SecondValueBox.Visible = true;
            this.Controls.ThirdValueBox.Visible = true;
            this.Controls.FirstIndex.Visible = true;
            this.Controls.FirstValueBox.Text = firstValueText;
            this.Controls.SecondValueBox.Text = secondValueText;
            this.Controls.ThirdValueBox.Text = thirdValueText;
            // This selection comes after FillStudyList at the start of the method, which is the
            // order that matters. Its position relative to the text box writes has no effect.
            this.Controls.FirstIndex.SelectedIndex = firstIndex;
            this.Controls.ColorCombo.Items.Clear();
            this.Controls.ColorCombo.Items.Insert(0, new ColorPicker.ColorInfo(EmbeddedStringTable.ReadString(43762), firstColor));
            this.Controls.ColorCombo.Items.Insert(1, new ColorPicker.ColorInfo(EmbeddedStringTable.ReadString(43779), secondColor));
            this.Controls.ColorCombo.SelectedIndex = 0;
            // The enum list and radio selection are applied last, after the color list is rebuilt,
            // just as in the other layouts that call PopulateEnumList.
            this.PopulateEnumList(firstCode, secondCode);
            CheckRadioByIndex(this.Controls.RadioPanel, radioIndex);
        }
    }
}
