/*
 * Sets up one of several settings pages on the form by filling a shared set of controls. Each Show
 * method loads study lists into its combo boxes, sets the label captions, makes the page's
 * controls visible, applies the caller's values, rebuilds the two-entry color list and then checks
 * a mode radio button. All methods write to the same Controls set, so the method called last
 * decides the captions, selections and colors. Each list is filled before its SelectedIndex is
 * set. The methods only turn controls on and never hide one.
 */
using System;
using System.Drawing;
using System.Windows.Forms;


namespace ColorPickerUi
{
	internal partial class ColorPickerForm : Form
	{
		#region Methods

		/// <summary>
		/// Builds the page with three study combos and a value text box. Its four captions come
		/// from fixed string-table entries, not from the caller as on the date and text pages.
		/// </summary>
		internal void ShowColorPage(int firstIndex, int secondIndex, int thirdIndex, string valueText, int selectedOption, Color firstColor, Color secondColor, int studyId)
		{
			// Every combo is filled before its SelectedIndex is set below, because a ComboBox
			// throws ArgumentOutOfRangeException for an index at or past its item count (-1 is
			// allowed and clears the selection).
			FillStudyList(Controls.FirstCombo, 0, studyId);
			FillStudyList(Controls.SecondCombo, 0, studyId);
			FillStudyList(Controls.ThirdCombo, 0, studyId);

			Controls.FirstLabel.Text = EmbeddedStringTable.ReadString(43462);
			Controls.SecondLabel.Text = EmbeddedStringTable.ReadString(44071);
			Controls.ThirdLabel.Text = EmbeddedStringTable.ReadString(44096);
			// FourthLabel and ValueTextBox are set and shown only by this method among those here.
			Controls.FourthLabel.Text = EmbeddedStringTable.ReadString(10438);

			Controls.FirstLabel.Visible = true;
			Controls.SecondLabel.Visible = true;
			Controls.ThirdLabel.Visible = true;
			Controls.FourthLabel.Visible = true;
			Controls.ValueTextBox.Visible = true;
			Controls.FirstCombo.Visible = true;
			Controls.SecondCombo.Visible = true;
			Controls.ThirdCombo.Visible = true;

			// These indexes must fit the lists filled above; for example, firstIndex 3 needs at
			// least four items in FirstCombo.
			Controls.FirstCombo.SelectedIndex = firstIndex;
			Controls.SecondCombo.SelectedIndex = secondIndex;
			Controls.ThirdCombo.SelectedIndex = thirdIndex;
			Controls.ValueTextBox.Text = valueText;

			// Clearing first keeps exactly two entries. Without it, each call would insert a new
			// pair ahead of the old entries and stale colors would pile up below.
			Controls.ColorCombo.Items.Clear();
			// Each entry is built from a string-table caption and one caller color: index 0 holds
			// firstColor and index 1 holds secondColor.
			Controls.ColorCombo.Items.Insert(0, new TestColorPicker.ColorPicker.ColorInfo(EmbeddedStringTable.ReadString(43762), firstColor));
			Controls.ColorCombo.Items.Insert(1, new TestColorPicker.ColorPicker.ColorInfo(EmbeddedStringTable.ReadString(43779), secondColor));
			// Selecting index 0 shows firstColor, whatever was selected before the clear.
			Controls.ColorCombo.SelectedIndex = 0;

			// Runs last, after every list and value is in place; selectedOption is passed through
			// unchanged.
			CheckRadioByIndex(Controls.ModeGroup, selectedOption);
		}

		/// <summary>
		/// Builds a date-range page with one study combo, start and end date pickers and three
		/// caller-supplied captions.
		/// </summary>
		internal void ShowDateRangePage(string firstCaption, int firstIndex, string secondCaption, DateTime startDate, string thirdCaption, DateTime endDate, int selectedOption, Color firstColor, Color secondColor, int studyId)
		{
			// Only FirstCombo is refilled here, so SecondCombo and ThirdCombo keep whatever items
			// they already held.
			FillStudyList(Controls.FirstCombo, 0, studyId);

			Controls.FirstLabel.Text = firstCaption;
			Controls.SecondLabel.Text = secondCaption;
			Controls.ThirdLabel.Text = thirdCaption;

			Controls.FirstLabel.Visible = true;
			Controls.SecondLabel.Visible = true;
			Controls.ThirdLabel.Visible = true;
			Controls.FirstCombo.Visible = true;
			Controls.StartDatePicker.Visible = true;
			Controls.EndDatePicker.Visible = true;

			Controls.FirstCombo.SelectedIndex = firstIndex;
			// DateTimePicker.Value throws ArgumentOutOfRangeException for a date outside the
			// picker's MinDate and MaxDate. The two dates are set independently, so a start later
			// than the end is taken as given.
			Controls.StartDatePicker.Value = startDate;
			Controls.EndDatePicker.Value = endDate;

			// Rebuilt the same way as on the other pages, so index 0 is firstColor and index 1 is
			// secondColor.
			Controls.ColorCombo.Items.Clear();
			Controls.ColorCombo.Items.Insert(0, new TestColorPicker.ColorPicker.ColorInfo(EmbeddedStringTable.ReadString(43762), firstColor));
			Controls.ColorCombo.Items.Insert(1, new TestColorPicker.ColorPicker.ColorInfo(EmbeddedStringTable.ReadString(43779), secondColor));
			Controls.ColorCombo.SelectedIndex = 0;

			CheckRadioByIndex(Controls.ModeGroup, selectedOption);
		}

		/// <summary>
		/// Runs the same steps with the same parameters as ShowDateRangePage, so both leave the
		/// controls in the same state.
		/// </summary>
		internal void ShowDateRangeSecondaryPage(string firstCaption, int firstIndex, string secondCaption, DateTime startDate, string thirdCaption, DateTime endDate, int selectedOption, Color firstColor, Color secondColor, int studyId)
		{
			FillStudyList(Controls.FirstCombo, 0, studyId);

			Controls.FirstLabel.Text = firstCaption;
			Controls.SecondLabel.Text = secondCaption;
			Controls.ThirdLabel.Text = thirdCaption;

			Controls.FirstLabel.Visible = true;
			Controls.SecondLabel.Visible = true;
			Controls.ThirdLabel.Visible = true;
			Controls.FirstCombo.Visible = true;
			Controls.StartDatePicker.Visible = true;
			Controls.EndDatePicker.Visible = true;

			Controls.FirstCombo.SelectedIndex = firstIndex;
			Controls.StartDatePicker.Value = startDate;
			Controls.EndDatePicker.Value = endDate;

			// Clearing before inserting keeps the color list at two entries across repeated calls.
			Controls.ColorCombo.Items.Clear();
			Controls.ColorCombo.Items.Insert(0, new TestColorPicker.ColorPicker.ColorInfo(EmbeddedStringTable.ReadString(43762), firstColor));
			Controls.ColorCombo.Items.Insert(1, new TestColorPicker.ColorPicker.ColorInfo(EmbeddedStringTable.ReadString(43779), secondColor));
			Controls.ColorCombo.SelectedIndex = 0;

			CheckRadioByIndex(Controls.ModeGroup, selectedOption);
		}

		/// <summary>
		/// Builds a text page with two study combos, a parameter text box and an enumeration range.
		/// The three text-page methods below run the same steps in the same order.
		/// </summary>
		internal void ShowTextPageOne(string firstCaption, int firstIndex, string secondCaption, string parameterText, string thirdCaption, int thirdIndex, byte enumStart, byte enumEnd, int selectedOption, Color firstColor, Color secondColor, int studyId)
		{
			FillStudyList(Controls.FirstCombo, 0, studyId);
			// Both combos are filled before their indexes are set below. ThirdCombo is passed 2
			// where FirstCombo gets 0.
			FillStudyList(Controls.ThirdCombo, 2, studyId);

			Controls.FirstLabel.Text = firstCaption;
			Controls.SecondLabel.Text = secondCaption;
			Controls.ThirdLabel.Text = thirdCaption;

			Controls.FirstLabel.Visible = true;
			Controls.SecondLabel.Visible = true;
			Controls.ThirdLabel.Visible = true;
			Controls.FirstCombo.Visible = true;
			// Each selection is set right after its combo is shown, which is still after both
			// lists were filled at the top.
			Controls.FirstCombo.SelectedIndex = firstIndex;
			Controls.ThirdCombo.Visible = true;
			Controls.ThirdCombo.SelectedIndex = thirdIndex;
			Controls.ParameterTextBox.Visible = true;
			// Calling ToString on a null parameterText throws NullReferenceException, so callers
			// must pass a non-null string.
			Controls.ParameterTextBox.Text = parameterText.ToString();

			Controls.ColorCombo.Items.Clear();
			Controls.ColorCombo.Items.Insert(0, new TestColorPicker.ColorPicker.ColorInfo(EmbeddedStringTable.ReadString(43762), firstColor));
			Controls.ColorCombo.Items.Insert(1, new TestColorPicker.ColorPicker.ColorInfo(EmbeddedStringTable.ReadString(43779), secondColor));
			Controls.ColorCombo.SelectedIndex = 0;

			// enumStart and enumEnd are bytes, so each lies between 0 and 255. The enum list is
			// filled after the color list and before the radio check.
			PopulateEnumList(enumStart, enumEnd);
			CheckRadioByIndex(Controls.ModeGroup, selectedOption);
		}

		/// <summary>
		/// Same steps and parameters as ShowTextPageOne; a null parameterText throws here as well.
		/// </summary>
		internal void ShowTextPageTwo(string firstCaption, int firstIndex, string secondCaption, string parameterText, string thirdCaption, int thirdIndex, byte enumStart, byte enumEnd, int selectedOption, Color firstColor, Color secondColor, int studyId)
		{
			FillStudyList(Controls.FirstCombo, 0, studyId);
			FillStudyList(Controls.ThirdCombo, 2, studyId);

			Controls.FirstLabel.Text = firstCaption;
			Controls.SecondLabel.Text = secondCaption;
			Controls.ThirdLabel.Text = thirdCaption;

			Controls.FirstLabel.Visible = true;
			Controls.SecondLabel.Visible = true;
			Controls.ThirdLabel.Visible = true;
			Controls.FirstCombo.Visible = true;
			Controls.FirstCombo.SelectedIndex = firstIndex;
			Controls.ThirdCombo.Visible = true;
			Controls.ThirdCombo.SelectedIndex = thirdIndex;
			Controls.ParameterTextBox.Visible = true;
			Controls.ParameterTextBox.Text = parameterText.ToString();

			Controls.ColorCombo.Items.Clear();
			Controls.ColorCombo.Items.Insert(0, new TestColorPicker.ColorPicker.ColorInfo(EmbeddedStringTable.ReadString(43762), firstColor));
			Controls.ColorCombo.Items.Insert(1, new TestColorPicker.ColorPicker.ColorInfo(EmbeddedStringTable.ReadString(43779), secondColor));
			Controls.ColorCombo.SelectedIndex = 0;

			PopulateEnumList(enumStart, enumEnd);
			CheckRadioByIndex(Controls.ModeGroup, selectedOption);
		}

		/// <summary>
		/// Same steps and parameters as ShowTextPageOne, including the fill-before-select order for
		/// both combos.
		/// </summary>
		internal void ShowTextPageThree(string firstCaption, int firstIndex, string secondCaption, string parameterText, string thirdCaption, int thirdIndex, byte enumStart, byte enumEnd, int selectedOption, Color firstColor, Color secondColor, int studyId)
		{
			FillStudyList(Controls.FirstCombo, 0, studyId);
			FillStudyList(Controls.ThirdCombo, 2, studyId);

			Controls.FirstLabel.Text = firstCaption;
			Controls.SecondLabel.Text = secondCaption;
			Controls.ThirdLabel.Text = thirdCaption;

			Controls.FirstLabel.Visible = true;
			Controls.SecondLabel.Visible = true;
			Controls.ThirdLabel.Visible = true;
			Controls.FirstCombo.Visible = true;
			Controls.FirstCombo.SelectedIndex = firstIndex;
			Controls.ThirdCombo.Visible = true;
			Controls.ThirdCombo.SelectedIndex = thirdIndex;
			Controls.ParameterTextBox.Visible = true;
			Controls.ParameterTextBox.Text = parameterText.ToString();

			Controls.ColorCombo.Items.Clear();
			Controls.ColorCombo.Items.Insert(0, new TestColorPicker.ColorPicker.ColorInfo(EmbeddedStringTable.ReadString(43762), firstColor));
			Controls.ColorCombo.Items.Insert(1, new TestColorPicker.ColorPicker.ColorInfo(EmbeddedStringTable.ReadString(43779), secondColor));
			Controls.ColorCombo.SelectedIndex = 0;

			PopulateEnumList(enumStart, enumEnd);
			CheckRadioByIndex(Controls.ModeGroup, selectedOption);
		}

		/// <summary>
		/// Same steps and parameters as ShowTextPageOne; the radio check again comes last.
		/// </summary>
		internal void ShowTextPageFour(string firstCaption, int firstIndex, string secondCaption, string parameterText, string thirdCaption, int thirdIndex, byte enumStart, byte enumEnd, int selectedOption, Color firstColor, Color secondColor, int studyId)
		{
			FillStudyList(Controls.FirstCombo, 0, studyId);
			FillStudyList(Controls.ThirdCombo, 2, studyId);

			Controls.FirstLabel.Text = firstCaption;
			Controls.SecondLabel.Text = secondCaption;
			Controls.ThirdLabel.Text = thirdCaption;

			Controls.FirstLabel.Visible = true;
			Controls.SecondLabel.Visible = true;
			Controls.ThirdLabel.Visible = true;
			Controls.FirstCombo.Visible = true;
			Controls.FirstCombo.SelectedIndex = firstIndex;
			Controls.ThirdCombo.Visible = true;
			Controls.ThirdCombo.SelectedIndex = thirdIndex;
			Controls.ParameterTextBox.Visible = true;
			Controls.ParameterTextBox.Text = parameterText.ToString();

			Controls.ColorCombo.Items.Clear();
			Controls.ColorCombo.Items.Insert(0, new TestColorPicker.ColorPicker.ColorInfo(EmbeddedStringTable.ReadString(43762), firstColor));
			Controls.ColorCombo.Items.Insert(1, new TestColorPicker.ColorPicker.ColorInfo(EmbeddedStringTable.ReadString(43779), secondColor));
			Controls.ColorCombo.SelectedIndex = 0;

			// The byte range is passed through unchanged, after the color list has been rebuilt.
			PopulateEnumList(enumStart, enumEnd);
			CheckRadioByIndex(Controls.ModeGroup, selectedOption);
		}

		#endregion
	}
}
