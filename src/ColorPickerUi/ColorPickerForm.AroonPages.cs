/*
 * Four layout methods configure one shared set of form controls for different pages. Each makes a
 * chosen group of labels, text boxes and selectors visible and sets their text or selected index,
 * from arguments or from fixed keys in EmbeddedStringTable. Each then rebuilds ColorCombo with
 * exactly two ColorInfo entries, selects the first, and finally checks a radio button in
 * RadioGroup by position. None of the methods hides a control, so controls shown by an earlier
 * call stay visible unless something else hides them.
 */
namespace ColorPickerUi
{
    using System.Drawing;
    using System.Windows.Forms;

    internal partial class ColorPickerForm : Form
    {
        /// <summary>
        /// Fills six label and value pairs straight from the arguments. The fifth label text goes
        /// to FooterLabel and the sixth to HeaderLabel, while value5Text and value6Text go to
        /// ValueBox5 and ValueBox6. This is the only method here that shows and fills all six value
        /// boxes, and the only one that is private.
        /// </summary>
        private void ApplyFirstLayout(string label1Text, string value1Text, string label2Text, string value2Text, string label3Text, string value3Text, string label4Text, string value4Text, string label5Text, string value5Text, string label6Text, string value6Text, int radioIndex, Color firstColor, Color secondColor)
        {
            this.Controls.Label1.Visible = true;
            this.Controls.Label2.Visible = true;
            this.Controls.Label3.Visible = true;
            this.Controls.Label4.Visible = true;
            this.Controls.FooterLabel.Visible = true;
            this.Controls.HeaderLabel.Visible = true;
            this.Controls.Label1.Text = label1Text;
            this.Controls.Label2.Text = label2Text;
            this.Controls.Label3.Text = label3Text;
            this.Controls.Label4.Text = label4Text;
            this.Controls.FooterLabel.Text = label5Text;
            this.Controls.HeaderLabel.Text = label6Text;
            this.Controls.ValueBox1.Visible = true;
            this.Controls.ValueBox2.Visible = true;
            this.Controls.ValueBox3.Visible = true;
            this.Controls.ValueBox4.Visible = true;
            this.Controls.ValueBox5.Visible = true;
            this.Controls.ValueBox6.Visible = true;
            this.Controls.ValueBox1.Text = value1Text;
            this.Controls.ValueBox2.Text = value2Text;
            this.Controls.ValueBox3.Text = value3Text;
            this.Controls.ValueBox4.Text = value4Text;
            this.Controls.ValueBox5.Text = value5Text;
            this.Controls.ValueBox6.Text = value6Text;
            // The list is cleared before inserting, so a second call does not stack extra entries.
            // Inserting at 0 and then at 1 on the empty list gives the order first colour, then
            // second colour. Both entry captions come from the string table rather than from the
            // caller.
            this.Controls.ColorCombo.Items.Clear();
            this.Controls.ColorCombo.Items.Insert(0, new TestColorPicker.ColorPicker.ColorInfo(EmbeddedStringTable.ReadString(0xaaf2), firstColor));
            this.Controls.ColorCombo.Items.Insert(1, new TestColorPicker.ColorPicker.ColorInfo(EmbeddedStringTable.ReadString(0xab03), secondColor));
            // This selects the entry built from firstColor, so after every layout call the first
            // colour is the one shown.
            this.Controls.ColorCombo.SelectedIndex = 0;
            // The radio button is checked last, after the other controls already hold their new
            // values.
            CheckRadioByIndex(this.Controls.RadioGroup, radioIndex);
        }

        /// <summary>
        /// Mixes text boxes with list selectors. Labels 1 to 8 take their text from the arguments,
        /// ValueBox3, 5, 7 and 8 take the value strings, and four selectors take indexes. enumFirst
        /// and enumSecond are passed through to PopulateEnumList. Parameter names do not follow
        /// control names: label5Text goes to FooterLabel and label6Text to HeaderLabel.
        /// </summary>
        internal void ApplySecondLayout(string label1Text, int firstIndex, string label2Text, int secondIndex, string label3Text, string value3Text, string label4Text, int fourthIndex, string label5Text, string value5Text, string label6Text, int alignIndex, string label7Text, string value7Text, string label8Text, string value8Text, byte enumFirst, byte enumSecond, int radioIndex, Color firstColor, Color secondColor, int studyFilter)
        {
            // The four selectors are filled before any SelectedIndex is set, because each index
            // refers to a position in the freshly filled list. FirstIndex is filled with second
            // argument 0, and the other three with 7. All four use the same studyFilter.
            this.FillStudyList(this.Controls.FirstIndex, 0, studyFilter);
            this.FillStudyList(this.Controls.SecondIndex, 7, studyFilter);
            this.FillStudyList(this.Controls.FourthIndex, 7, studyFilter);
            this.FillStudyList(this.Controls.AlignSelector, 7, studyFilter);
            this.Controls.Label1.Visible = true;
            this.Controls.Label2.Visible = true;
            this.Controls.Label3.Visible = true;
            this.Controls.Label4.Visible = true;
            this.Controls.FooterLabel.Visible = true;
            this.Controls.HeaderLabel.Visible = true;
            this.Controls.Label7.Visible = true;
            this.Controls.Label8.Visible = true;
            this.Controls.Label1.Text = label1Text;
            this.Controls.Label2.Text = label2Text;
            this.Controls.Label3.Text = label3Text;
            this.Controls.Label4.Text = label4Text;
            this.Controls.FooterLabel.Text = label5Text;
            this.Controls.HeaderLabel.Text = label6Text;
            this.Controls.Label7.Text = label7Text;
            this.Controls.Label8.Text = label8Text;
            // Only ValueBox3, 5, 7 and 8 are shown in this layout. Boxes 1, 2, 4 and 6 are left as
            // they were, because selectors take those places in the layout.
            this.Controls.ValueBox3.Visible = true;
            this.Controls.ValueBox5.Visible = true;
            this.Controls.ValueBox7.Visible = true;
            this.Controls.ValueBox8.Visible = true;
            this.Controls.SecondIndex.Visible = true;
            this.Controls.FourthIndex.Visible = true;
            this.Controls.AlignSelector.Visible = true;
            this.Controls.SecondIndex.SelectedIndex = secondIndex;
            this.Controls.FourthIndex.SelectedIndex = fourthIndex;
            this.Controls.AlignSelector.SelectedIndex = alignIndex;
            this.Controls.ValueBox3.Text = value3Text;
            this.Controls.ValueBox5.Text = value5Text;
            this.Controls.ValueBox7.Text = value7Text;
            this.Controls.ValueBox8.Text = value8Text;
            // FirstIndex is shown and given its index after the text boxes are filled. Its list
            // was already filled above, so the order within this block does not affect which item
            // is selected.
            this.Controls.FirstIndex.Visible = true;
            this.Controls.FirstIndex.SelectedIndex = firstIndex;
            this.Controls.ColorCombo.Items.Clear();
            this.Controls.ColorCombo.Items.Insert(0, new TestColorPicker.ColorPicker.ColorInfo(EmbeddedStringTable.ReadString(0xaaf2), firstColor));
            this.Controls.ColorCombo.Items.Insert(1, new TestColorPicker.ColorPicker.ColorInfo(EmbeddedStringTable.ReadString(0xab03), secondColor));
            this.Controls.ColorCombo.SelectedIndex = 0;
            // The enum list is filled after the colour entries and before the radio button, using
            // the two byte arguments unchanged.
            this.PopulateEnumList(enumFirst, enumSecond);
            CheckRadioByIndex(this.Controls.RadioGroup, radioIndex);
        }

        /// <summary>
        /// Shows two selectors and one text box under three labels whose texts come from fixed
        /// string-table keys, not from the caller. It also shows the two option panels and writes
        /// the caller's strings into OptionTextA and OptionTextB. Both selectors are filled with
        /// second argument 0 before their indexes are set.
        /// </summary>
        internal void ApplyThirdLayout(int firstIndex, int secondIndex, string value3Text, int radioIndex, Color firstColor, Color secondColor, string optionTextA, string optionTextB, int studyFilter)
        {
            this.FillStudyList(this.Controls.FirstIndex, 0, studyFilter);
            this.FillStudyList(this.Controls.SecondIndex, 0, studyFilter);
            this.Controls.Label1.Text = EmbeddedStringTable.ReadString(0xac80);
            this.Controls.Label2.Text = EmbeddedStringTable.ReadString(0xac99);
            this.Controls.Label3.Text = EmbeddedStringTable.ReadString(0x28c6);
            this.Controls.Label1.Visible = true;
            this.Controls.Label2.Visible = true;
            this.Controls.Label3.Visible = true;
            this.Controls.ValueBox3.Visible = true;
            this.Controls.FirstIndex.Visible = true;
            this.Controls.SecondIndex.Visible = true;
            this.Controls.FirstIndex.SelectedIndex = firstIndex;
            this.Controls.SecondIndex.SelectedIndex = secondIndex;
            this.Controls.ValueBox3.Text = value3Text;
            this.Controls.ColorCombo.Items.Clear();
            this.Controls.ColorCombo.Items.Insert(0, new TestColorPicker.ColorPicker.ColorInfo(EmbeddedStringTable.ReadString(0xaaf2), firstColor));
            this.Controls.ColorCombo.Items.Insert(1, new TestColorPicker.ColorPicker.ColorInfo(EmbeddedStringTable.ReadString(0xab03), secondColor));
            this.Controls.ColorCombo.SelectedIndex = 0;
            // The panels are made visible and their text fields are set separately: OptionPanelA
            // and OptionPanelB are shown, while OptionTextA and OptionTextB receive the text.
            this.Controls.OptionPanelA.Visible = true;
            this.Controls.OptionPanelB.Visible = true;
            this.Controls.OptionTextA.Text = optionTextA;
            this.Controls.OptionTextB.Text = optionTextB;
            CheckRadioByIndex(this.Controls.RadioGroup, radioIndex);
        }

        /// <summary>
        /// Uses only selectors. All ten labels take their text from fixed string-table keys, and
        /// ten selectors take the given indexes. Unlike the second and third layouts, it fills none
        /// of the lists itself, so each index must fit items the selectors already hold.
        /// </summary>
        internal void ApplyFourthLayout(int firstIndex, int secondIndex, int thirdIndex, int fourthIndex, int fifthIndex, int alignIndex, int barSpacingIndex, int eighthIndex, int ninthIndex, int tenthIndex, byte enumFirst, byte enumSecond, int radioIndex, Color firstColor, Color secondColor)
        {
            this.Controls.Label1.Visible = true;
            this.Controls.Label2.Visible = true;
            this.Controls.Label3.Visible = true;
            this.Controls.Label4.Visible = true;
            this.Controls.FooterLabel.Visible = true;
            this.Controls.HeaderLabel.Visible = true;
            this.Controls.Label7.Visible = true;
            this.Controls.Label8.Visible = true;
            this.Controls.Label9.Visible = true;
            this.Controls.Label10.Visible = true;
            this.Controls.Label1.Text = EmbeddedStringTable.ReadString(0xab89);
            this.Controls.Label2.Text = EmbeddedStringTable.ReadString(0xab96);
            this.Controls.Label3.Text = EmbeddedStringTable.ReadString(0xaba3);
            this.Controls.Label4.Text = EmbeddedStringTable.ReadString(0xabb0);
            this.Controls.FooterLabel.Text = EmbeddedStringTable.ReadString(0xabbd);
            this.Controls.HeaderLabel.Text = EmbeddedStringTable.ReadString(0xabca);
            this.Controls.Label7.Text = EmbeddedStringTable.ReadString(0xabd7);
            this.Controls.Label8.Text = EmbeddedStringTable.ReadString(0xabe4);
            this.Controls.Label9.Text = EmbeddedStringTable.ReadString(0xad91);
            this.Controls.Label10.Text = EmbeddedStringTable.ReadString(0xad9e);
            this.Controls.FirstIndex.Visible = true;
            this.Controls.SecondIndex.Visible = true;
            this.Controls.ThirdIndex.Visible = true;
            this.Controls.FourthIndex.Visible = true;
            this.Controls.FifthComboIndex.Visible = true;
            this.Controls.AlignSelector.Visible = true;
            this.Controls.BarSpacing.Visible = true;
            this.Controls.ChoiceEight.Visible = true;
            this.Controls.ChoiceNine.Visible = true;
            this.Controls.ChoiceTen.Visible = true;
            // Indexes are assigned in parameter order, one to each selector. For example,
            // barSpacingIndex goes to BarSpacing and tenthIndex goes to ChoiceTen.
            this.Controls.FirstIndex.SelectedIndex = firstIndex;
            this.Controls.SecondIndex.SelectedIndex = secondIndex;
            this.Controls.ThirdIndex.SelectedIndex = thirdIndex;
            this.Controls.FourthIndex.SelectedIndex = fourthIndex;
            this.Controls.FifthComboIndex.SelectedIndex = fifthIndex;
            this.Controls.AlignSelector.SelectedIndex = alignIndex;
            this.Controls.BarSpacing.SelectedIndex = barSpacingIndex;
            this.Controls.ChoiceEight.SelectedIndex = eighthIndex;
            this.Controls.ChoiceNine.SelectedIndex = ninthIndex;
            this.Controls.ChoiceTen.SelectedIndex = tenthIndex;
            this.Controls.ColorCombo.Items.Clear();
            this.Controls.ColorCombo.Items.Insert(0, new TestColorPicker.ColorPicker.ColorInfo(EmbeddedStringTable.ReadString(0xaaf2), firstColor));
            this.Controls.ColorCombo.Items.Insert(1, new TestColorPicker.ColorPicker.ColorInfo(EmbeddedStringTable.ReadString(0xab03), secondColor));
            this.Controls.ColorCombo.SelectedIndex = 0;
            // As in the second layout, the enum list is filled from the two byte arguments before
            // the radio button is checked.
            this.PopulateEnumList(enumFirst, enumSecond);
            CheckRadioByIndex(this.Controls.RadioGroup, radioIndex);
        }
    }
}
