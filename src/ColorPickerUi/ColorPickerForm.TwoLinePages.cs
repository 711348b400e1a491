/*
 * Sets up the form for one of several page layouts, each entry point following the same order of
 * steps. First FillStudyList fills the combo boxes the page needs. Captions are set from arguments
 * or from EmbeddedStringTable, the page's controls are made visible, and their starting values are
 * set. The two-entry colour combo is rebuilt from the two colours passed in, then PopulateEnumList
 * receives the two byte codes and CheckRadioByIndex picks a radio button in RadioGroup. Visibility
 * is only ever set to true here, so any control a method does not touch keeps the visibility it
 * already had.
 */
using System.Windows.Forms;
using System.Drawing;

namespace ColorPickerUi
{
    partial class ColorPickerForm : Form
    {
        /// <summary>
        /// Builds a page with three captioned rows taken from the arguments: two combos and the
        /// value text box. Each selection index must fit the list that FillStudyList has just
        /// loaded.
        /// </summary>
        internal void ShowColorDialog(string firstCaption , int firstSelection , string secondCaption, string valueText , string thirdCaption , int thirdSelection , byte firstListCode , byte secondListCode , int radioIndex , Color firstColor , Color secondColor , int listMode)
        {
            // The combos are filled before their SelectedIndex is set, because the index is
            // checked against the items present at that moment. FirstCombo is filled with 0 and
            // ThirdCombo with 2, so the two lists can differ.
            FillStudyList(Controls.FirstCombo, 0,listMode);
            FillStudyList(Controls.ThirdCombo, 2, listMode);
            Controls.FirstLabel.Text = firstCaption;
            Controls.SecondLabel.Text = secondCaption;
            Controls.ThirdLabel.Text = thirdCaption ;

            Controls.FirstLabel.Visible = true;
            Controls.SecondLabel.Visible = true;
            Controls.ThirdLabel.Visible = true;
            Controls.FirstCombo.Visible = true;
            // ComboBox accepts -1 to clear the selection or 0 up to Count-1. Any other value
            // throws ArgumentOutOfRangeException and leaves the rest of the page unset. Setting
            // the index also raises SelectedIndexChanged.
            Controls.FirstCombo.SelectedIndex = firstSelection;

            Controls.ThirdCombo.Visible = true;
            Controls.ThirdCombo.SelectedIndex = thirdSelection ;
            Controls.ValueTextBox.Visible = true;
            // valueText must not be null, because ToString is called on it before the assignment.
            Controls.ValueTextBox.Text = valueText.ToString();

            // Clearing first and then inserting at 0 and 1 always leaves exactly two entries.
            // Index 0 holds firstColor and index 1 holds secondColor, whatever the combo held
            // before.
            Controls.ColorComboBox.Items.Clear();
            Controls.ColorComboBox.Items.Insert(0, new TestColorPicker.ColorPicker.ColorInfo(EmbeddedStringTable.ReadString(43762), firstColor));
            Controls.ColorComboBox.Items.Insert(1, new TestColorPicker.ColorPicker.ColorInfo(EmbeddedStringTable.ReadString(43779), secondColor));
            // Index 0 makes firstColor the starting choice.
            Controls.ColorComboBox.SelectedIndex = 0;
            // The enum list and radio button are set last, after all combos and text are in place.
            PopulateEnumList(firstListCode,secondListCode);
            CheckRadioByIndex(Controls.RadioGroup,radioIndex);
        }
        /// <summary>
        /// Builds a two-row page with a check box in place of the third row. The first combo's
        /// starting item is resolved through FindMatchingItemIndex rather than used directly.
        /// </summary>
        internal void ShowColorDialogWithCheck(string firstCaption, int firstSelection, string secondCaption, string valueText , int checkState, byte firstListCode , byte secondListCode , int radioIndex , Color firstColor , Color secondColor , int listMode, PackedRecord options = default(PackedRecord))
        {
            FillStudyList(Controls.FirstCombo, 0,listMode);
            Controls.FirstLabel.Text = firstCaption;
            Controls.SecondLabel.Text = secondCaption ; 

            Controls.FirstLabel.Visible = true;
            Controls.SecondLabel.Visible = true;
            Controls.OptionCheckBox.Visible = true;

            // A checkState of 1 checks the box and 0 clears it. Any other value, for example 2,
            // leaves Checked as it was before the call.
            if( checkState == 1)
                Controls.OptionCheckBox.Checked = true ;
            if (checkState == 0)
                Controls.OptionCheckBox.Checked = false;
            
            Controls.OptionCheckBox.Text = EmbeddedStringTable.ReadString(44121);

            Controls.FirstCombo.Visible = true;
            // FindMatchingItemIndex receives the requested selection, options.Header108.FirstIndex
            // and the filled combo. Its result must be a valid index for FirstCombo.
            Controls.FirstCombo.SelectedIndex = FindMatchingItemIndex(firstSelection, options.Header108.FirstIndex, Controls.FirstCombo); 
            
            Controls.ValueTextBox.Visible = true;
            Controls.ValueTextBox.Text = valueText.ToString();

            Controls.ColorComboBox.Items.Clear();
            Controls.ColorComboBox.Items.Insert(0, new TestColorPicker.ColorPicker.ColorInfo(EmbeddedStringTable.ReadString(43762), firstColor));
            Controls.ColorComboBox.Items.Insert(1, new TestColorPicker.ColorPicker.ColorInfo(EmbeddedStringTable.ReadString(43779), secondColor));
            Controls.ColorComboBox.SelectedIndex = 0;

            PopulateEnumList(firstListCode,secondListCode);

            CheckRadioByIndex(Controls.RadioGroup ,radioIndex);
                
        }
        /// <summary>
        /// Builds a two-combo page whose three captions come from EmbeddedStringTable, not from
        /// arguments. Both combos are filled with the same first argument 0 and the same listMode,
        /// so an index picks the same position in each list.
        /// </summary>
        internal void ShowGradientDialog(int firstSelection , int secondSelection, string valueText , byte firstListCode , byte secondListCode , int radioIndex , Color firstColor , Color secondColor , int listMode)
        {
            FillStudyList(Controls.FirstCombo, 0 ,listMode);
            FillStudyList(Controls.SecondCombo, 0, listMode);
            Controls.FirstLabel.Text = EmbeddedStringTable.ReadString(44160) ;
            Controls.SecondLabel.Text = EmbeddedStringTable.ReadString(44185);
            Controls.ThirdLabel.Text = EmbeddedStringTable.ReadString(10438);

            Controls.FirstLabel.Visible = true;
            Controls.SecondLabel.Visible = true;
            Controls.ThirdLabel.Visible = true;
            // This page shows AltValueTextBox rather than ValueTextBox. valueText is assigned
            // directly, and a null value gives an empty box, as the TextBox setter does for null.
            Controls.AltValueTextBox.Visible = true;

            Controls.FirstCombo.Visible = true;
            Controls.SecondCombo.Visible = true;
            Controls.FirstCombo.SelectedIndex = firstSelection ;
            // Both indexes are applied directly and must fit their lists, or
            // ArgumentOutOfRangeException is thrown.
            Controls.SecondCombo.SelectedIndex = secondSelection;
            Controls.AltValueTextBox.Text = valueText;

            Controls.ColorComboBox.Items.Clear();
            Controls.ColorComboBox.Items.Insert(0, new TestColorPicker.ColorPicker.ColorInfo(EmbeddedStringTable.ReadString(43762), firstColor));
            Controls.ColorComboBox.Items.Insert(1, new TestColorPicker.ColorPicker.ColorInfo(EmbeddedStringTable.ReadString(43779), secondColor ));
            Controls.ColorComboBox.SelectedIndex = 0;

            PopulateEnumList(firstListCode, secondListCode);

            CheckRadioByIndex(Controls.RadioGroup, radioIndex);
        }
        /// <summary>
        /// Carries out the same steps, in the same order and with the same captions and controls,
        /// as ShowGradientDialog.
        /// </summary>
        internal void ShowGradientDialogAlt(int firstSelection , int secondSelection, string valueText , byte firstListCode , byte secondListCode , int radioIndex , Color firstColor , Color secondColor , int listMode)
        {
            FillStudyList(Controls.FirstCombo, 0 ,listMode);
            FillStudyList(Controls.SecondCombo, 0, listMode);

            Controls.FirstLabel.Text = EmbeddedStringTable.ReadString(44160); 
            Controls.SecondLabel.Text = EmbeddedStringTable.ReadString(44185); 
            Controls.ThirdLabel.Text = EmbeddedStringTable.ReadString(10438); 

            Controls.FirstLabel.Visible = true;
            Controls.SecondLabel.Visible = true;
            Controls.ThirdLabel.Visible = true;
            Controls.AltValueTextBox.Visible = true;

            Controls.FirstCombo.Visible = true;
            Controls.SecondCombo.Visible = true;
            Controls.FirstCombo.SelectedIndex = firstSelection ;
            Controls.SecondCombo.SelectedIndex = secondSelection;
            Controls.AltValueTextBox.Text = valueText;

            Controls.ColorComboBox.Items.Clear();
            Controls.ColorComboBox.Items.Insert(0, new TestColorPicker.ColorPicker.ColorInfo(EmbeddedStringTable.ReadString(43762), firstColor));
            Controls.ColorComboBox.Items.Insert(1, new TestColorPicker.ColorPicker.ColorInfo(EmbeddedStringTable.ReadString(43779), secondColor));
            Controls.ColorComboBox.SelectedIndex = 0;

            PopulateEnumList(firstListCode,secondListCode);

            CheckRadioByIndex(Controls.RadioGroup, radioIndex);
        }

        /// <summary>
        /// Like ShowGradientDialog but with two different captions and no third label or value text
        /// box. Both selections go through FindMatchingItemIndex, paired with
        /// options.Header108.FirstIndex and SecondIndex in turn.
        /// </summary>
        internal void ShowGradientDialogWithOptional(int firstSelection , int secondSelection, string valueText , byte firstListCode , byte secondListCode , int radioIndex , Color firstColor , Color secondColor , int listMode, PackedRecord options=default(PackedRecord))
        {
            FillStudyList(Controls.FirstCombo, 0 , listMode);
            FillStudyList(Controls.SecondCombo, 0 , listMode);
            
            Controls.FirstLabel.Text = EmbeddedStringTable.ReadString(44210) ; 
            Controls.SecondLabel.Text = EmbeddedStringTable.ReadString(44235); 

            Controls.FirstLabel.Visible = true;
            Controls.SecondLabel.Visible = true;
            Controls.FirstCombo.Visible = true;
            Controls.SecondCombo.Visible = true;

            Controls.FirstCombo.SelectedIndex = FindMatchingItemIndex(firstSelection, options.Header108.FirstIndex, Controls.FirstCombo);
            // SecondCombo is resolved after FirstCombo, so FirstCombo's SelectedIndexChanged has
            // already fired by then.
            Controls.SecondCombo.SelectedIndex = FindMatchingItemIndex(secondSelection, options.Header108.SecondIndex, Controls.SecondCombo);

            Controls.ColorComboBox.Items.Clear();
            Controls.ColorComboBox.Items.Insert(0, new TestColorPicker.ColorPicker.ColorInfo(EmbeddedStringTable.ReadString(43762), firstColor));
            Controls.ColorComboBox.Items.Insert(1, new TestColorPicker.ColorPicker.ColorInfo(EmbeddedStringTable.ReadString(43779), secondColor));
            Controls.ColorComboBox.SelectedIndex = 0;

            PopulateEnumList(firstListCode,secondListCode);

            CheckRadioByIndex(Controls.RadioGroup, radioIndex);
        }
        /// <summary>
        /// Carries out the same steps, in the same order and with the same captions and controls,
        /// as ShowGradientDialog.
        /// </summary>
        internal void ShowGradientDialogCopy(int firstSelection , int secondSelection, string valueText , byte firstListCode , byte secondListCode , int radioIndex , Color firstColor , Color secondColor , int listMode)
        {
            FillStudyList(Controls.FirstCombo, 0 ,listMode);
            FillStudyList(Controls.SecondCombo, 0 , listMode);

            Controls.FirstLabel.Text = EmbeddedStringTable.ReadString(44160); 
            Controls.SecondLabel.Text = EmbeddedStringTable.ReadString(44185); 
            Controls.ThirdLabel.Text = EmbeddedStringTable.ReadString(10438); 

            Controls.FirstLabel.Visible = true;
            Controls.SecondLabel.Visible = true;
            Controls.ThirdLabel.Visible = true;
            Controls.AltValueTextBox.Visible = true;

            Controls.FirstCombo.Visible = true;
            Controls.SecondCombo.Visible = true;
            Controls.FirstCombo.SelectedIndex = firstSelection ;
            Controls.SecondCombo.SelectedIndex = secondSelection;
            Controls.AltValueTextBox.Text = valueText;

            Controls.ColorComboBox.Items.Clear();
            Controls.ColorComboBox.Items.Insert(0, new TestColorPicker.ColorPicker.ColorInfo(EmbeddedStringTable.ReadString(43762), firstColor));
            Controls.ColorComboBox.Items.Insert(1, new TestColorPicker.ColorPicker.ColorInfo(EmbeddedStringTable.ReadString(43779), secondColor));
            Controls.ColorComboBox.SelectedIndex = 0;

            // As in the other layouts, the enum list and radio selection come after the colour
            // combo.
            PopulateEnumList(firstListCode,secondListCode);

            CheckRadioByIndex(Controls.RadioGroup,radioIndex);
        }
    }
}
