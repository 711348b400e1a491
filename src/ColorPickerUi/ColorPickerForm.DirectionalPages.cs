/*
 * Prepares the form's shared controls for three different pages. Each method fills its selection
 * lists, sets label texts from the embedded string table, makes that page's controls visible and
 * restores the passed-in selections. All three rebuild the color combo with exactly two entries
 * built from the two colors, and each ends by checking a radio button by position. Lists are
 * filled before their SelectedIndex is set, so each index refers to the freshly filled items. No
 * method here sets any control's Visible to false, so controls shown by an earlier page stay
 * shown.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using TestColorPicker;

namespace ColorPickerUi
{
	internal partial class ColorPickerForm : Form
	{
		/// <summary>
		/// Shows three lists, each filled for studyType starting at 0, along with the caption box;
		/// firstIndex, secondIndex and thirdIndex select into FirstIndex, SecondIndex and
		/// ThirdIndex in that order.
		/// </summary>
		internal void ShowColorChoices(int firstIndex, int secondIndex, int thirdIndex, string caption, int radioIndex, Color firstColor, Color secondColor, int studyType)
		{
			FillStudyList(Controls.FirstIndex, 0, studyType);
			FillStudyList(Controls.SecondIndex, 0, studyType);
			FillStudyList(Controls.ThirdIndex, 0, studyType);
			Controls.FirstLabel.Text = EmbeddedStringTable.ReadString(43462);
			Controls.SecondLabel.Text = EmbeddedStringTable.ReadString(44071);
			Controls.ThirdLabel.Text = EmbeddedStringTable.ReadString(44096);
			Controls.FourthLabel.Text = EmbeddedStringTable.ReadString(10438);
			Controls.FirstLabel.Visible = true;
			Controls.SecondLabel.Visible = true;
			Controls.ThirdLabel.Visible = true;
			Controls.FourthLabel.Visible = true;
			Controls.CaptionBox.Visible = true;
			Controls.FirstIndex.Visible = true;
			Controls.SecondIndex.Visible = true;
			Controls.ThirdIndex.Visible = true;
			Controls.FirstIndex.SelectedIndex = firstIndex;
			Controls.SecondIndex.SelectedIndex = secondIndex;
			Controls.ThirdIndex.SelectedIndex = thirdIndex;
			Controls.CaptionBox.Text = caption;
			// Clearing first stops entries from an earlier page piling up, so the combo ends with
			// exactly two items: index 0 holds firstColor, index 1 holds secondColor, and index 0
			// is selected.
			Controls.ColorCombo.Items.Clear();
			Controls.ColorCombo.Items.Insert(0, new ColorPicker.ColorInfo(EmbeddedStringTable.ReadString(43762), firstColor));
			Controls.ColorCombo.Items.Insert(1, new ColorPicker.ColorInfo(EmbeddedStringTable.ReadString(43779), secondColor));
			Controls.ColorCombo.SelectedIndex = 0;
			// Checks the radio button at radioIndex within RadioGroup, after the color entries are
			// in place.
			CheckRadioByIndex(Controls.RadioGroup, radioIndex);
		}

		/// <summary>
		/// Shows one list plus a checkbox and a value box. The list's selection is not passed as an
		/// index but looked up from selectedValue and settings.Header108.FirstIndex through
		/// FindMatchingItemIndex.
		/// </summary>
		internal void ShowTextPrompt(string firstText, int selectedValue, string secondText, string promptValue, int checkState, byte enumFirst, byte enumLast, int radioIndex, Color firstColor, Color secondColor, int studyType, [Optional] PackedRecord settings)
		{
			FillStudyList(Controls.FirstIndex, 0, studyType);
			Controls.FirstLabel.Text = firstText;
			Controls.SecondLabel.Text = secondText;
			Controls.FirstLabel.Visible = true;
			Controls.SecondLabel.Visible = true;
			Controls.OptionCheckBox.Visible = true;
			// Only 1 checks the box and only 0 unchecks it; any other checkState, such as 2,
			// leaves its current state unchanged.
			bool checkOn = checkState == 1;
			if (checkOn)
			{
				Controls.OptionCheckBox.Checked = true;
			}
			bool checkOff = checkState == 0;
			if (checkOff)
			{
				Controls.OptionCheckBox.Checked = false;
			}
			Controls.OptionCheckBox.Text = EmbeddedStringTable.ReadString(44121);
			Controls.FirstIndex.Visible = true;
			// Depends on FirstIndex having been refilled at the top of this method, so the match
			// is searched among the current items.
			Controls.FirstIndex.SelectedIndex = FindMatchingItemIndex(selectedValue, settings.Header108.FirstIndex, Controls.FirstIndex);
			Controls.PromptValueBox.Visible = true;
			Controls.PromptValueBox.Text = promptValue.ToString();
			Controls.ColorCombo.Items.Clear();
			Controls.ColorCombo.Items.Insert(0, new ColorPicker.ColorInfo(EmbeddedStringTable.ReadString(43762), firstColor));
			Controls.ColorCombo.Items.Insert(1, new ColorPicker.ColorInfo(EmbeddedStringTable.ReadString(43779), secondColor));
			Controls.ColorCombo.SelectedIndex = 0;
			// Passes the enumFirst and enumLast bounds to PopulateEnumList before the radio choice
			// is applied.
			PopulateEnumList(enumFirst, enumLast);
			CheckRadioByIndex(Controls.RadioGroup, radioIndex);
		}

		/// <summary>
		/// Shows ten lists with ten labels. The index arguments map in order: sixthIndex goes to
		/// AlignSelector, seventhIndex to BarSpacing, and eighthIndex through tenthIndex to
		/// ChoiceEight through ChoiceTen.
		/// </summary>
		internal void ShowNumericOptions(int firstIndex, int secondIndex, int thirdIndex, int fourthIndex, int fifthIndex, int sixthIndex, int seventhIndex, int eighthIndex, int ninthIndex, int tenthIndex, byte enumFirst, byte enumLast, int radioIndex, Color firstColor, Color secondColor, int studyType)
		{
			FillStudyList(Controls.FirstIndex, 0, studyType);
			FillStudyList(Controls.SecondIndex, 0, studyType);
			FillStudyList(Controls.ThirdIndex, 0, studyType);
			FillStudyList(Controls.FourthIndex, 0, studyType);
			FillStudyList(Controls.FifthComboIndex, 0, studyType);
			FillStudyList(Controls.AlignSelector, 0, studyType);
			FillStudyList(Controls.BarSpacing, 0, studyType);
			FillStudyList(Controls.ChoiceEight, 0, studyType);
			FillStudyList(Controls.ChoiceNine, 0, studyType);
			FillStudyList(Controls.ChoiceTen, 0, studyType);
			Controls.FirstLabel.Visible = true;
			Controls.SecondLabel.Visible = true;
			Controls.ThirdLabel.Visible = true;
			Controls.FourthLabel.Visible = true;
			// FooterLabel and HeaderLabel take the fifth and sixth label places here, matching the
			// order in which the ten label texts are assigned below.
			Controls.FooterLabel.Visible = true;
			Controls.HeaderLabel.Visible = true;
			Controls.SeventhLabel.Visible = true;
			Controls.EighthLabel.Visible = true;
			Controls.NinthLabel.Visible = true;
			Controls.TenthLabel.Visible = true;
			Controls.FirstLabel.Text = EmbeddedStringTable.ReadString(43913);
			Controls.SecondLabel.Text = EmbeddedStringTable.ReadString(43926);
			Controls.ThirdLabel.Text = EmbeddedStringTable.ReadString(43939);
			Controls.FourthLabel.Text = EmbeddedStringTable.ReadString(43952);
			Controls.FooterLabel.Text = EmbeddedStringTable.ReadString(43965);
			Controls.HeaderLabel.Text = EmbeddedStringTable.ReadString(43978);
			Controls.SeventhLabel.Text = EmbeddedStringTable.ReadString(43991);
			Controls.EighthLabel.Text = EmbeddedStringTable.ReadString(44004);
			Controls.NinthLabel.Text = EmbeddedStringTable.ReadString(44433);
			Controls.TenthLabel.Text = EmbeddedStringTable.ReadString(44446);
			Controls.FirstIndex.Visible = true;
			Controls.SecondIndex.Visible = true;
			Controls.ThirdIndex.Visible = true;
			Controls.FourthIndex.Visible = true;
			Controls.FifthComboIndex.Visible = true;
			Controls.AlignSelector.Visible = true;
			Controls.BarSpacing.Visible = true;
			Controls.ChoiceEight.Visible = true;
			Controls.ChoiceNine.Visible = true;
			Controls.ChoiceTen.Visible = true;
			Controls.FirstIndex.SelectedIndex = firstIndex;
			Controls.SecondIndex.SelectedIndex = secondIndex;
			Controls.ThirdIndex.SelectedIndex = thirdIndex;
			Controls.FourthIndex.SelectedIndex = fourthIndex;
			Controls.FifthComboIndex.SelectedIndex = fifthIndex;
			Controls.AlignSelector.SelectedIndex = sixthIndex;
			Controls.BarSpacing.SelectedIndex = seventhIndex;
			Controls.ChoiceEight.SelectedIndex = eighthIndex;
			Controls.ChoiceNine.SelectedIndex = ninthIndex;
			Controls.ChoiceTen.SelectedIndex = tenthIndex;
			// Same two-entry rebuild as the other pages, leaving the firstColor entry selected.
			Controls.ColorCombo.Items.Clear();
			Controls.ColorCombo.Items.Insert(0, new ColorPicker.ColorInfo(EmbeddedStringTable.ReadString(43762), firstColor));
			Controls.ColorCombo.Items.Insert(1, new ColorPicker.ColorInfo(EmbeddedStringTable.ReadString(43779), secondColor));
			Controls.ColorCombo.SelectedIndex = 0;
			PopulateEnumList(enumFirst, enumLast);
			CheckRadioByIndex(Controls.RadioGroup, radioIndex);
		}
	}
}
