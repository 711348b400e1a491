/*
 * Configures one shared set of form controls into five different layouts. Each method fills
 * dropdown lists, writes caption text, switches controls on, loads the caller's selections and
 * values, and rebuilds a two-entry color list. Every method follows the same order: FillStudyList
 * first, then captions, then Visible flags, then SelectedIndex and Text values, then the color
 * list, and CheckRadioByIndex on RadioPanel last. Captions are read from EmbeddedStringTable by
 * numeric id. The layouts differ only in which shared controls they touch and whether a caption
 * comes from the table or from an argument. listOption is passed unchanged to every FillStudyList
 * call.
 */
using System.Windows.Forms;
using TestColorPicker;
using System.Drawing;

namespace ColorPickerUi
{
    internal partial class ColorPickerForm : Form
    {
        /// <summary>
        /// Sets up the widest layout: four selectors, three value boxes, the caller's title and six
        /// table captions. Each index argument becomes a SelectedIndex, so it must fit the list
        /// FillStudyList builds for its control. firstColor and secondColor become the two color
        /// entries, and radioIndex picks the radio button.
        /// </summary>
        internal void ShowFullPicker(string caption, int firstIndex, int secondIndex, string firstValue, int fourthIndex, string secondValue, int alignIndex, string thirdValue, int radioIndex, Color firstColor, Color secondColor, int listOption)
        {
            // Lists are filled before any SelectedIndex below is set, so those indices point into
            // the new items.
            FillStudyList(Controls.FirstIndex, 0, listOption);
            // FirstIndex is filled with 0 as the second argument, while every other selector in
            // these layouts gets 7.
            FillStudyList(Controls.SecondIndex, 7, listOption);
            FillStudyList(Controls.FourthIndex, 7, listOption);
            FillStudyList(Controls.AlignSelector, 7, listOption);
            // Only the title comes from the caller here; the remaining captions are looked up by
            // id in EmbeddedStringTable.
            Controls.TitleLabel.Text = caption;
            Controls.FirstCaption.Text = EmbeddedStringTable.ReadString(11700);
            Controls.SecondCaption.Text = EmbeddedStringTable.ReadString(11723);
            Controls.ThirdCaption.Text = EmbeddedStringTable.ReadString(11750);
            Controls.FooterLabel.Text = EmbeddedStringTable.ReadString(11771);
            Controls.HeaderLabel.Text = EmbeddedStringTable.ReadString(10609);
            Controls.FourthCaption.Text = EmbeddedStringTable.ReadString(10310);
            Controls.TitleLabel.Visible = true;
            Controls.FirstCaption.Visible = true;
            Controls.SecondCaption.Visible = true;
            Controls.ThirdCaption.Visible = true;
            Controls.FooterLabel.Visible = true;
            Controls.HeaderLabel.Visible = true;
            Controls.FourthCaption.Visible = true;
            Controls.FirstValueBox.Visible = true;
            Controls.SecondValueBox.Visible = true;
            Controls.ThirdValueBox.Visible = true;
            Controls.SecondIndex.Visible = true;
            Controls.FourthIndex.Visible = true;
            Controls.AlignSelector.Visible = true;
            // Selections and texts are assigned only after the lists are filled and the controls
            // are made visible. FirstIndex is shown and selected last, after the value boxes.
            Controls.SecondIndex.SelectedIndex = secondIndex;
            Controls.FirstValueBox.Text = firstValue;
            Controls.FourthIndex.SelectedIndex = fourthIndex;
            Controls.SecondValueBox.Text = secondValue;
            Controls.AlignSelector.SelectedIndex = alignIndex;
            Controls.ThirdValueBox.Text = thirdValue;
            Controls.FirstIndex.Visible = true;
            Controls.FirstIndex.SelectedIndex = firstIndex;
            // Clearing first keeps repeated calls from stacking entries. Insert(1) relies on
            // Insert(0) having just made the count 1. Each ColorInfo pairs a table-read label with
            // one color argument.
            Controls.ColorList.Items.Clear();
            Controls.ColorList.Items.Insert(0, new TestColorPicker.ColorPicker.ColorInfo(EmbeddedStringTable.ReadString(43762), firstColor));
            Controls.ColorList.Items.Insert(1, new TestColorPicker.ColorPicker.ColorInfo(EmbeddedStringTable.ReadString(43779), secondColor));
            // Selecting 0 makes firstColor's entry the active one after every call.
            Controls.ColorList.SelectedIndex = 0;
            // The radio choice is applied last, after all other controls hold their new values.
            CheckRadioByIndex(Controls.RadioPanel, radioIndex);
        }

        /// <summary>
        /// Sets up a smaller layout with FirstIndex and ThirdIndex instead of SecondIndex and
        /// FourthIndex. It uses HintBox and ParameterBox instead of the value boxes: hint goes to
        /// HintBox and caption2 goes to ParameterBox.
        /// </summary>
        internal void ShowSimplePicker(string title, int firstIndex, string hint, int optionIndex, string caption2, int radioIndex, Color firstColor, Color secondColor, int listOption)
        {
            FillStudyList(Controls.FirstIndex, 0, listOption);
            // ThirdIndex gets the same second argument, 7, as the secondary selectors in the other
            // layouts, so optionIndex must fit that list.
            FillStudyList(Controls.ThirdIndex, 7, listOption);
            Controls.TitleLabel.Text = title;
            Controls.FirstCaption.Text = EmbeddedStringTable.ReadString(44294);
            Controls.SecondCaption.Text = EmbeddedStringTable.ReadString(10609);
            Controls.ThirdCaption.Text = EmbeddedStringTable.ReadString(10310);
            Controls.TitleLabel.Visible = true;
            Controls.FirstCaption.Visible = true;
            Controls.SecondCaption.Visible = true;
            Controls.ThirdCaption.Visible = true;
            Controls.FirstIndex.Visible = true;
            Controls.ThirdIndex.Visible = true;
            Controls.HintBox.Visible = true;
            Controls.ParameterBox.Visible = true;
            Controls.FirstIndex.SelectedIndex = firstIndex;
            Controls.ThirdIndex.SelectedIndex = optionIndex;
            Controls.HintBox.Text = hint;
            Controls.ParameterBox.Text = caption2;
            // Builds the same two-entry color list as every other layout: labels from ids 43762
            // and 43779, with firstColor at index 0 and selected.
            Controls.ColorList.Items.Clear();
            Controls.ColorList.Items.Insert(0, new TestColorPicker.ColorPicker.ColorInfo(EmbeddedStringTable.ReadString(43762), firstColor));
            Controls.ColorList.Items.Insert(1, new TestColorPicker.ColorPicker.ColorInfo(EmbeddedStringTable.ReadString(43779), secondColor));
            Controls.ColorList.SelectedIndex = 0;
            CheckRadioByIndex(Controls.RadioPanel, radioIndex);
        }

        /// <summary>
        /// Unlike the other layouts, the third caption and the footer come from arguments (caption,
        /// footerText) rather than the string table. caption2 fills FirstValueBox, parameterText
        /// fills ParameterBox and secondValue fills SecondValueBox.
        /// </summary>
        internal void ShowTextPicker(string heading, int firstIndex, int optionIndex, string caption2, string caption, string parameterText, string footerText, string secondValue, int radioIndex, Color firstColor, Color secondColor, int listOption)
        {
            FillStudyList(Controls.FirstIndex, 0, listOption);
            FillStudyList(Controls.SecondIndex, 7, listOption);
            Controls.TitleLabel.Text = heading;
            Controls.FirstCaption.Text = EmbeddedStringTable.ReadString(10609);
            Controls.SecondCaption.Text = EmbeddedStringTable.ReadString(10310);
            Controls.ThirdCaption.Text = caption;
            Controls.FooterLabel.Text = footerText;
            Controls.TitleLabel.Visible = true;
            Controls.FirstCaption.Visible = true;
            Controls.SecondCaption.Visible = true;
            Controls.ThirdCaption.Visible = true;
            Controls.FooterLabel.Visible = true;
            Controls.FirstIndex.Visible = true;
            Controls.SecondIndex.Visible = true;
            Controls.FirstValueBox.Visible = true;
            Controls.ParameterBox.Visible = true;
            Controls.SecondValueBox.Visible = true;
            // optionIndex is applied to SecondIndex, which was filled with 7 above.
            Controls.FirstIndex.SelectedIndex = firstIndex;
            Controls.SecondIndex.SelectedIndex = optionIndex;
            Controls.FirstValueBox.Text = caption2;
            Controls.ParameterBox.Text = parameterText;
            Controls.SecondValueBox.Text = secondValue;
            Controls.ColorList.Items.Clear();
            Controls.ColorList.Items.Insert(0, new TestColorPicker.ColorPicker.ColorInfo(EmbeddedStringTable.ReadString(43762), firstColor));
            Controls.ColorList.Items.Insert(1, new TestColorPicker.ColorPicker.ColorInfo(EmbeddedStringTable.ReadString(43779), secondColor));
            Controls.ColorList.SelectedIndex = 0;
            CheckRadioByIndex(Controls.RadioPanel, radioIndex);
        }

        /// <summary>
        /// Shares ShowTextPicker's selectors and value and parameter boxes, but takes its third
        /// caption from the table. It adds a PopulateEnumList call with the enumStart and enumEnd
        /// bytes.
        /// </summary>
        internal void ShowColorSwatch(string name, int firstIndex, int optionIndex, string caption2, string parameterText, byte enumStart, byte enumEnd, int radioIndex, Color firstColor, Color secondColor, int listOption)
        {
            FillStudyList(Controls.FirstIndex, 0, listOption);
            FillStudyList(Controls.SecondIndex, 7, listOption);
            Controls.TitleLabel.Text = name;
            Controls.FirstCaption.Text = EmbeddedStringTable.ReadString(10609);
            Controls.SecondCaption.Text = EmbeddedStringTable.ReadString(10310);
            Controls.ThirdCaption.Text = EmbeddedStringTable.ReadString(44277);
            Controls.TitleLabel.Visible = true;
            Controls.FirstCaption.Visible = true;
            Controls.SecondCaption.Visible = true;
            Controls.ThirdCaption.Visible = true;
            Controls.FirstValueBox.Visible = true;
            Controls.ParameterBox.Visible = true;
            Controls.FirstValueBox.Text = caption2;
            Controls.ParameterBox.Text = parameterText;
            Controls.FirstIndex.Visible = true;
            Controls.FirstIndex.SelectedIndex = firstIndex;
            Controls.SecondIndex.Visible = true;
            Controls.SecondIndex.SelectedIndex = optionIndex;
            Controls.ColorList.Items.Clear();
            Controls.ColorList.Items.Insert(0, new TestColorPicker.ColorPicker.ColorInfo(EmbeddedStringTable.ReadString(43762), firstColor));
            Controls.ColorList.Items.Insert(1, new TestColorPicker.ColorPicker.ColorInfo(EmbeddedStringTable.ReadString(43779), secondColor));
            Controls.ColorList.SelectedIndex = 0;
            // Runs after the color list is set up and before the radio choice; both byte bounds
            // are passed through unchanged.
            PopulateEnumList(enumStart, enumEnd);
            CheckRadioByIndex(Controls.RadioPanel, radioIndex);
        }

        /// <summary>
        /// Uses the same controls as ShowSimplePicker, with note in HintBox and caption2 in
        /// ParameterBox, plus two extra strings.
        /// </summary>
        internal void ShowLabeledPicker(string title, int firstIndex, string note, int optionIndex, string caption2, int radioIndex, Color firstColor, Color secondColor, string firstExtra, string secondExtra, int listOption)
        {
            FillStudyList(Controls.FirstIndex, 0, listOption);
            FillStudyList(Controls.ThirdIndex, 7, listOption);
            Controls.TitleLabel.Text = title;
            // Table id 11248 fills the slot where ShowSimplePicker uses 44294; the other two
            // captions match.
            Controls.FirstCaption.Text = EmbeddedStringTable.ReadString(11248);
            Controls.SecondCaption.Text = EmbeddedStringTable.ReadString(10609);
            Controls.ThirdCaption.Text = EmbeddedStringTable.ReadString(10310);
            Controls.TitleLabel.Visible = true;
            Controls.FirstCaption.Visible = true;
            Controls.SecondCaption.Visible = true;
            Controls.ThirdCaption.Visible = true;
            Controls.FirstIndex.Visible = true;
            Controls.ThirdIndex.Visible = true;
            Controls.HintBox.Visible = true;
            Controls.ParameterBox.Visible = true;
            Controls.FirstIndex.SelectedIndex = firstIndex;
            Controls.HintBox.Text = note;
            Controls.ThirdIndex.SelectedIndex = optionIndex;
            Controls.ParameterBox.Text = caption2;
            Controls.ColorList.Items.Clear();
            Controls.ColorList.Items.Insert(0, new TestColorPicker.ColorPicker.ColorInfo(EmbeddedStringTable.ReadString(43762), firstColor));
            Controls.ColorList.Items.Insert(1, new TestColorPicker.ColorPicker.ColorInfo(EmbeddedStringTable.ReadString(43779), secondColor));
            Controls.ColorList.SelectedIndex = 0;
            // This step turns on the two extra labels, and the next lines write firstExtra and
            // secondExtra into the two extra boxes.
            Controls.FirstExtraLabel.Visible = true;
            Controls.SecondExtraLabel.Visible = true;
            Controls.FirstExtraBox.Text = firstExtra;
            Controls.SecondExtraBox.Text = secondExtra;
            // As in every layout, the radio selection ends the setup.
            CheckRadioByIndex(Controls.RadioPanel, radioIndex);
        }
    }
}
