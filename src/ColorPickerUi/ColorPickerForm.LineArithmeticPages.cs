/*
 * Lays out the form's controls for one prompt at a time. Each Show method fills its index lists
 * through FillStudyList, writes captions and values, makes the controls it needs visible, and then
 * calls SetColorChoices and CheckRadioByIndex. ShowSimplePrompt, ShowInfoPrompt, ShowNoticePrompt
 * and ShowWarningPrompt all forward unchanged to ShowSingleChoicePrompt, so they produce the same
 * layout. In every method a list is filled before its SelectedIndex is set, so the index refers to
 * the freshly loaded items. No method here sets Visible to false, so controls shown by an earlier
 * prompt keep their visibility.
 */
using System.Drawing;
using System.Windows.Forms;

namespace ColorPickerUi
{
    internal partial class ColorPickerForm : Form
    {

        /// <summary>
        /// Rebuilds the color combo box with exactly two entries, each pairing a caption from the
        /// string table with a color: entry 0 holds firstColor and entry 1 holds secondColor.
        /// </summary>
        private void SetColorChoices(Color firstColor, Color secondColor)
        {
            ComboBox colors = Controls.ColorComboBox;
            // Clearing first keeps the list at two items across repeated prompts. It also makes
            // Insert at 1 valid, because the insert at 0 has just brought the count to one.
            colors.Items.Clear();
            colors.Items.Insert(0, new TestColorPicker.ColorPicker.ColorInfo(EmbeddedStringTable.ReadString(43762), firstColor));
            colors.Items.Insert(1, new TestColorPicker.ColorPicker.ColorInfo(EmbeddedStringTable.ReadString(43779), secondColor));
            // Selecting index 0 makes firstColor the default choice each time a prompt is shown.
            colors.SelectedIndex = 0;
        }

        /// <summary>
        /// Shared body of the four forwarding prompts. It shows two labels, the FirstIndex list and
        /// FirstTextBox; SecondLabel gets a caption although no second list is made visible here.
        /// </summary>
        private void ShowSingleChoicePrompt(string firstCaption, int firstIndex, string valueText, int radioIndex, string secondCaption, Color firstColor, Color secondColor, int studyKind)
        {
            // Every FillStudyList call in this file passes 0 as the second argument and forwards
            // studyKind unchanged.
            FillStudyList(Controls.FirstIndex, 0, studyKind);
            Controls.FirstLabel.Visible = true;
            Controls.FirstLabel.Text = firstCaption;
            Controls.SecondLabel.Visible = true;
            Controls.SecondLabel.Text = secondCaption;
            Controls.FirstIndex.Visible = true;
            Controls.FirstIndex.SelectedIndex = firstIndex;
            Controls.FirstTextBox.Visible = true;
            Controls.FirstTextBox.Text = valueText;
            SetColorChoices(firstColor, secondColor);
            // Runs last, after the colors are set, and checks the radio button in RadioPanel at
            // position radioIndex.
            CheckRadioByIndex(Controls.RadioPanel, radioIndex);
        }

        /// <summary>
        /// Shows three labels, the FirstIndex and ThirdIndex lists and one text box. It is one of
        /// the two methods here that also loads the enum list.
        /// </summary>
        internal void ShowFullPrompt(string firstCaption, int firstIndex, string secondCaption, string valueText, string thirdCaption, int thirdIndex, byte enumFrom, byte enumTo, int radioIndex, Color firstColor, Color secondColor, int studyKind)
        {
            FillStudyList(Controls.FirstIndex, 0, studyKind);
            FillStudyList(Controls.ThirdIndex, 0, studyKind);
            Controls.FirstLabel.Text = firstCaption;
            Controls.SecondLabel.Text = secondCaption;
            Controls.ThirdLabel.Text = thirdCaption;
            Controls.FirstLabel.Visible = true;
            Controls.SecondLabel.Visible = true;
            Controls.ThirdLabel.Visible = true;
            Controls.FirstIndex.Visible = true;
            Controls.FirstIndex.SelectedIndex = firstIndex;
            Controls.ThirdIndex.Visible = true;
            Controls.ThirdIndex.SelectedIndex = thirdIndex;
            Controls.FirstTextBox.Visible = true;
            Controls.FirstTextBox.Text = valueText;
            SetColorChoices(firstColor, secondColor);
            // The byte range enumFrom to enumTo is passed through unchanged; ShowSpinnerPrompt is
            // the only other caller in this file.
            PopulateEnumList(enumFrom, enumTo);
            CheckRadioByIndex(Controls.RadioPanel, radioIndex);
        }

        /// <summary>
        /// The widest layout: four labels, two lists and two text boxes. Captions and visibility
        /// are set first, then the list selections, then the text values.
        /// </summary>
        internal void ShowExtendedPrompt(string firstCaption, int firstIndex, string secondCaption, string firstValue, string thirdCaption, int thirdIndex, string fourthCaption, string secondValue, int radioIndex, Color firstColor, Color secondColor, int studyKind)
        {
            FillStudyList(Controls.FirstIndex, 0, studyKind);
            FillStudyList(Controls.ThirdIndex, 0, studyKind);
            Controls.FirstLabel.Visible = true;
            Controls.SecondLabel.Visible = true;
            Controls.ThirdLabel.Visible = true;
            Controls.FourthLabel.Visible = true;
            Controls.FirstLabel.Text = firstCaption;
            Controls.SecondLabel.Text = secondCaption;
            Controls.ThirdLabel.Text = thirdCaption;
            Controls.FourthLabel.Text = fourthCaption;
            Controls.FirstTextBox.Visible = true;
            Controls.SecondTextBox.Visible = true;
            Controls.FirstIndex.Visible = true;
            Controls.ThirdIndex.Visible = true;
            // Both lists were filled just above, so firstIndex and thirdIndex are chosen from
            // their new items.
            Controls.FirstIndex.SelectedIndex = firstIndex;
            Controls.ThirdIndex.SelectedIndex = thirdIndex;
            Controls.FirstTextBox.Text = firstValue;
            Controls.SecondTextBox.Text = secondValue;
            SetColorChoices(firstColor, secondColor);
            CheckRadioByIndex(Controls.RadioPanel, radioIndex);
        }

        /// <summary>
        /// Passes its arguments in the same order to the shared body; the info, notice and warning
        /// variants below do the same.
        /// </summary>
        internal void ShowSimplePrompt(string firstCaption, int firstIndex, string valueText, int radioIndex, string secondCaption, Color firstColor, Color secondColor, int studyKind)
        {
            ShowSingleChoicePrompt(firstCaption, firstIndex, valueText, radioIndex, secondCaption, firstColor, secondColor, studyKind);
        }

        internal void ShowInfoPrompt(string firstCaption, int firstIndex, string valueText, int radioIndex, string secondCaption, Color firstColor, Color secondColor, int studyKind)
        {
            ShowSingleChoicePrompt(firstCaption, firstIndex, valueText, radioIndex, secondCaption, firstColor, secondColor, studyKind);
        }

        internal void ShowNoticePrompt(string firstCaption, int firstIndex, string valueText, int radioIndex, string secondCaption, Color firstColor, Color secondColor, int studyKind)
        {
            ShowSingleChoicePrompt(firstCaption, firstIndex, valueText, radioIndex, secondCaption, firstColor, secondColor, studyKind);
        }

        internal void ShowWarningPrompt(string firstCaption, int firstIndex, string valueText, int radioIndex, string secondCaption, Color firstColor, Color secondColor, int studyKind)
        {
            ShowSingleChoicePrompt(firstCaption, firstIndex, valueText, radioIndex, secondCaption, firstColor, secondColor, studyKind);
        }

        /// <summary>
        /// Label captions come from the string table, not from parameters. The lists filled are
        /// FirstIndex and SecondIndex, and the value goes into ValueTextBox rather than
        /// FirstTextBox.
        /// </summary>
        internal void ShowSpinnerPrompt(int firstIndex, int secondIndex, string valueText, byte enumFrom, byte enumTo, int radioIndex, Color firstColor, Color secondColor, int studyKind)
        {
            FillStudyList(Controls.FirstIndex, 0, studyKind);
            FillStudyList(Controls.SecondIndex, 0, studyKind);
            Controls.FirstLabel.Text = EmbeddedStringTable.ReadString(44160);
            Controls.SecondLabel.Text = EmbeddedStringTable.ReadString(44185);
            // ThirdLabel is captioned and shown even though no third list is made visible in this
            // method.
            Controls.ThirdLabel.Text = EmbeddedStringTable.ReadString(10438);
            Controls.FirstLabel.Visible = true;
            Controls.SecondLabel.Visible = true;
            Controls.ThirdLabel.Visible = true;
            // ValueTextBox is only shown here; the other prompts write their values to
            // FirstTextBox or SecondTextBox.
            Controls.ValueTextBox.Visible = true;
            Controls.FirstIndex.Visible = true;
            Controls.SecondIndex.Visible = true;
            Controls.FirstIndex.SelectedIndex = firstIndex;
            Controls.SecondIndex.SelectedIndex = secondIndex;
            Controls.ValueTextBox.Text = valueText;
            SetColorChoices(firstColor, secondColor);
            PopulateEnumList(enumFrom, enumTo);
            CheckRadioByIndex(Controls.RadioPanel, radioIndex);
        }

        /// <summary>
        /// Minimal layout: one table-captioned label and one list, plus the color and radio setup.
        /// It uses no text box and no enum list.
        /// </summary>
        internal void ShowBasicPrompt(int firstIndex, int radioIndex, Color firstColor, Color secondColor, int studyKind)
        {
            FillStudyList(Controls.FirstIndex, 0, studyKind);
            Controls.FirstLabel.Text = EmbeddedStringTable.ReadString(43462);
            Controls.FirstLabel.Visible = true;
            Controls.FirstIndex.Visible = true;
            Controls.FirstIndex.SelectedIndex = firstIndex;
            SetColorChoices(firstColor, secondColor);
            CheckRadioByIndex(Controls.RadioPanel, radioIndex);
        }
    }
}
