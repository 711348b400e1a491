/*
 * Sets up the shared picker form for several dialog variants. Each Show method fills one to three
 * combo boxes through FillStudyList and sets the label captions, either from fixed
 * EmbeddedStringTable entries or from the caller. It then makes the needed labels and inputs
 * visible, selects each combo's starting item, rebuilds the two-entry color list, and passes the
 * rest to PopulateEnumList and CheckRadioByIndex. None of these methods hides a control. Each
 * combo is filled before its SelectedIndex is set, because a WinForms ComboBox throws on an index
 * outside its item range.
 */
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace ColorPickerUi
{
	internal partial class ColorPickerForm : Form
	{
		/// <summary>
		/// Fills the First and Second combos with the same argument 0 and uses firstValue and
		/// secondValue directly as item indexes. Each value must therefore be -1 or lie between 0
		/// and the item count minus one, or the setter throws.
		/// </summary>
		internal void ShowColorPicker( int firstValue, int secondValue, byte listKind, byte listValue, int alphaIndex, Color firstColor, Color secondColor, int listMode )
		{
			this.FillStudyList( this.Controls.FirstCombo, 0, listMode );
			this.FillStudyList( this.Controls.SecondCombo, 0, listMode );
			this.Controls.FirstLabel.Text = EmbeddedStringTable.ReadString( 44160 );
			this.Controls.SecondLabel.Text = EmbeddedStringTable.ReadString( 44185 );
			this.Controls.FirstLabel.Visible = true;
			this.Controls.SecondLabel.Visible = true;
			this.Controls.FirstCombo.Visible = true;
			this.Controls.FirstCombo.SelectedIndex = firstValue;
			this.Controls.SecondCombo.Visible = true;
			this.Controls.SecondCombo.SelectedIndex = secondValue;
			// Clearing first makes the two inserts land at positions 0 and 1 on every call.
			// Without it, inserting at 0 and 1 would push items left from an earlier call further
			// down the list.
			this.Controls.ColorList.Items.Clear();
			this.Controls.ColorList.Items.Insert( 0, new TestColorPicker.ColorPicker.ColorInfo( EmbeddedStringTable.ReadString( 43762 ), firstColor ) );
			this.Controls.ColorList.Items.Insert( 1, new TestColorPicker.ColorPicker.ColorInfo( EmbeddedStringTable.ReadString( 43779 ), secondColor ) );
			// Selecting index 0 makes firstColor the active entry and raises the list's
			// selection-changed event.
			this.Controls.ColorList.SelectedIndex = 0;
			// listKind, listValue and alphaIndex are passed on unchanged; the radio button picked
			// from AlphaGroup depends on alphaIndex.
			this.PopulateEnumList( listKind, listValue );
			CheckRadioByIndex( this.Controls.AlphaGroup, alphaIndex );
		}

		/// <summary>
		/// Uses the First and Third combos, filled with argument 0 and argument 2 respectively. The
		/// second caption goes above the free-text ValueTextBox rather than a combo.
		/// </summary>
		internal void ShowLabeledPicker( string firstCaption, int firstValue, string secondCaption, string textValue, string thirdCaption, int thirdValue, byte listKind, byte listValue, int alphaIndex, Color firstColor, Color secondColor, int listMode, [Optional] PackedRecord defaults )
		{
			this.FillStudyList( this.Controls.FirstCombo, 0, listMode );
			this.FillStudyList( this.Controls.ThirdCombo, 2, listMode );
			this.Controls.FirstLabel.Text = firstCaption;
			this.Controls.SecondLabel.Text = secondCaption;
			this.Controls.ThirdLabel.Text = thirdCaption;
			this.Controls.FirstLabel.Visible = true;
			this.Controls.SecondLabel.Visible = true;
			this.Controls.ThirdLabel.Visible = true;
			this.Controls.FirstCombo.Visible = true;
			// firstValue is not used as a raw index here. FindMatchingItemIndex receives it along
			// with FirstIndex from defaults.Header108 and the combo, and its result becomes the
			// selection.
			this.Controls.FirstCombo.SelectedIndex = this.FindMatchingItemIndex( firstValue, defaults.Header108.FirstIndex, this.Controls.FirstCombo );
			this.Controls.ThirdCombo.Visible = true;
			this.Controls.ThirdCombo.SelectedIndex = this.FindMatchingItemIndex( thirdValue, defaults.Header108.ThirdIndex, this.Controls.ThirdCombo );
			this.Controls.ValueTextBox.Visible = true;
			// ToString on a string returns that same text, so ValueTextBox shows textValue exactly
			// as given.
			this.Controls.ValueTextBox.Text = textValue.ToString();
			this.Controls.ColorList.Items.Clear();
			this.Controls.ColorList.Items.Insert( 0, new TestColorPicker.ColorPicker.ColorInfo( EmbeddedStringTable.ReadString( 43762 ), firstColor ) );
			this.Controls.ColorList.Items.Insert( 1, new TestColorPicker.ColorPicker.ColorInfo( EmbeddedStringTable.ReadString( 43779 ), secondColor ) );
			this.Controls.ColorList.SelectedIndex = 0;
			this.PopulateEnumList( listKind, listValue );
			CheckRadioByIndex( this.Controls.AlphaGroup, alphaIndex );
		}

		/// <summary>
		/// Runs the same steps in the same order as ShowLabeledPicker and takes the same
		/// parameters. A change made to one method must be copied to the other to keep them alike.
		/// </summary>
		internal void ShowLabeledPickerWithDefaults( string firstCaption, int firstValue, string secondCaption, string textValue, string thirdCaption, int thirdValue, byte listKind, byte listValue, int alphaIndex, Color firstColor, Color secondColor, int listMode, [Optional] PackedRecord defaults )
		{
			this.FillStudyList( this.Controls.FirstCombo, 0, listMode );
			this.FillStudyList( this.Controls.ThirdCombo, 2, listMode );
			this.Controls.FirstLabel.Text = firstCaption;
			this.Controls.SecondLabel.Text = secondCaption;
			this.Controls.ThirdLabel.Text = thirdCaption;
			this.Controls.FirstLabel.Visible = true;
			this.Controls.SecondLabel.Visible = true;
			this.Controls.ThirdLabel.Visible = true;
			this.Controls.FirstCombo.Visible = true;
			this.Controls.FirstCombo.SelectedIndex = this.FindMatchingItemIndex( firstValue, defaults.Header108.FirstIndex, this.Controls.FirstCombo );
			this.Controls.ThirdCombo.Visible = true;
			this.Controls.ThirdCombo.SelectedIndex = this.FindMatchingItemIndex( thirdValue, defaults.Header108.ThirdIndex, this.Controls.ThirdCombo );
			this.Controls.ValueTextBox.Visible = true;
			this.Controls.ValueTextBox.Text = textValue.ToString();
			this.Controls.ColorList.Items.Clear();
			this.Controls.ColorList.Items.Insert( 0, new TestColorPicker.ColorPicker.ColorInfo( EmbeddedStringTable.ReadString( 43762 ), firstColor ) );
			this.Controls.ColorList.Items.Insert( 1, new TestColorPicker.ColorPicker.ColorInfo( EmbeddedStringTable.ReadString( 43779 ), secondColor ) );
			this.Controls.ColorList.SelectedIndex = 0;
			this.PopulateEnumList( listKind, listValue );
			CheckRadioByIndex( this.Controls.AlphaGroup, alphaIndex );
		}

		/// <summary>
		/// Matches ShowLabeledPicker except that ThirdCombo gets its selection before FirstCombo.
		/// Each selection is still computed by FindMatchingItemIndex from its own value and
		/// Header108 index.
		/// </summary>
		internal void ShowTextOnlyPicker( string firstCaption, int firstValue, string secondCaption, string textValue, string thirdCaption, int thirdValue, byte listKind, byte listValue, int alphaIndex, Color firstColor, Color secondColor, int listMode, [Optional] PackedRecord defaults )
		{
			this.FillStudyList( this.Controls.FirstCombo, 0, listMode );
			this.FillStudyList( this.Controls.ThirdCombo, 2, listMode );
			this.Controls.FirstLabel.Text = firstCaption;
			this.Controls.SecondLabel.Text = secondCaption;
			this.Controls.ThirdLabel.Text = thirdCaption;
			this.Controls.FirstLabel.Visible = true;
			this.Controls.SecondLabel.Visible = true;
			this.Controls.ThirdLabel.Visible = true;
			this.Controls.ThirdCombo.Visible = true;
			this.Controls.ThirdCombo.SelectedIndex = this.FindMatchingItemIndex( thirdValue, defaults.Header108.ThirdIndex, this.Controls.ThirdCombo );
			this.Controls.FirstCombo.Visible = true;
			this.Controls.FirstCombo.SelectedIndex = this.FindMatchingItemIndex( firstValue, defaults.Header108.FirstIndex, this.Controls.FirstCombo );
			this.Controls.ValueTextBox.Visible = true;
			this.Controls.ValueTextBox.Text = textValue.ToString();
			this.Controls.ColorList.Items.Clear();
			this.Controls.ColorList.Items.Insert( 0, new TestColorPicker.ColorPicker.ColorInfo( EmbeddedStringTable.ReadString( 43762 ), firstColor ) );
			this.Controls.ColorList.Items.Insert( 1, new TestColorPicker.ColorPicker.ColorInfo( EmbeddedStringTable.ReadString( 43779 ), secondColor ) );
			this.Controls.ColorList.SelectedIndex = 0;
			this.PopulateEnumList( listKind, listValue );
			CheckRadioByIndex( this.Controls.AlphaGroup, alphaIndex );
		}

		/// <summary>
		/// Shows the First, Second and Fourth combos plus ExtraTextBox, all with fixed string-table
		/// captions. FourthCombo is filled with argument 2 and the other two with argument 0.
		/// ThirdLabel and OptionLabel are made visible, but ThirdCombo is not.
		/// </summary>
		internal void ShowAlphaPicker( int firstValue, int secondValue, string textValue, int fourthValue, byte listKind, byte listValue, int alphaIndex, Color firstColor, Color secondColor, int listMode, [Optional] PackedRecord defaults )
		{
			this.FillStudyList( this.Controls.FirstCombo, 0, listMode );
			this.FillStudyList( this.Controls.SecondCombo, 0, listMode );
			this.FillStudyList( this.Controls.FourthCombo, 2, listMode );
			// The First and Second captions reuse the same string-table entries as
			// ShowColorPicker.
			this.Controls.FirstLabel.Text = EmbeddedStringTable.ReadString( 44160 );
			this.Controls.SecondLabel.Text = EmbeddedStringTable.ReadString( 44185 );
			this.Controls.ThirdLabel.Text = EmbeddedStringTable.ReadString( 10438 );
			this.Controls.OptionLabel.Text = EmbeddedStringTable.ReadString( 44260 );
			this.Controls.OptionLabel.Visible = true;
			this.Controls.FirstLabel.Visible = true;
			this.Controls.SecondLabel.Visible = true;
			this.Controls.ThirdLabel.Visible = true;
			this.Controls.ExtraTextBox.Visible = true;
			this.Controls.FirstCombo.Visible = true;
			this.Controls.SecondCombo.Visible = true;
			this.Controls.FourthCombo.Visible = true;
			// All three selections go through FindMatchingItemIndex, each paired with its own
			// Header108 field: FourthIndex, FirstIndex and SecondIndex.
			this.Controls.FourthCombo.SelectedIndex = this.FindMatchingItemIndex( fourthValue, defaults.Header108.FourthIndex, this.Controls.FourthCombo );
			this.Controls.FirstCombo.SelectedIndex = this.FindMatchingItemIndex( firstValue, defaults.Header108.FirstIndex, this.Controls.FirstCombo );
			this.Controls.SecondCombo.SelectedIndex = this.FindMatchingItemIndex( secondValue, defaults.Header108.SecondIndex, this.Controls.SecondCombo );
			// Unlike the labeled pickers, the text goes to ExtraTextBox rather than ValueTextBox
			// and is assigned without a ToString call.
			this.Controls.ExtraTextBox.Text = textValue;
			this.Controls.ColorList.Items.Clear();
			// Builds the same two-entry color list as the other variants, so index 0 holds
			// firstColor and index 1 holds secondColor after each call.
			this.Controls.ColorList.Items.Insert( 0, new TestColorPicker.ColorPicker.ColorInfo( EmbeddedStringTable.ReadString( 43762 ), firstColor ) );
			this.Controls.ColorList.Items.Insert( 1, new TestColorPicker.ColorPicker.ColorInfo( EmbeddedStringTable.ReadString( 43779 ), secondColor ) );
			this.Controls.ColorList.SelectedIndex = 0;
			this.PopulateEnumList( listKind, listValue );
			CheckRadioByIndex( this.Controls.AlphaGroup, alphaIndex );
		}
	}
}
