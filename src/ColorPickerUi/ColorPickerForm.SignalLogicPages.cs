/*
 * Loads the form's shared controls for three parameter pages: each method fills its selector lists
 * through FillStudyList using studyCount, makes labels and inputs visible, sets captions, then
 * chooses selections. Every method ends by rebuilding the two-entry ColorCombo, filling the enum
 * list with two bytes and checking one radio button. ShowColorSet and ShowDetailedLayout turn
 * stored values into list positions through FindMatchingItemIndex and the Header108 data in
 * OptionValues. ShowTextColorSet assigns its values straight to SelectedIndex. Lists are filled
 * before any selection so each SelectedIndex refers to items that already exist; no method here
 * hides controls left visible by an earlier page.
 */
using OptionalArgType = ColorPickerUi.PackedRecord;
using ResourceText = ColorPickerUi.EmbeddedStringTable;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;
namespace ColorPickerUi
{
	internal partial class ColorPickerForm : Form
	{
		/// <summary>
		/// Shows three captioned selectors plus the action and color selectors. Every selection is
		/// resolved through OptionValues.Header108, so the entry for each control there must match
		/// the list that was just filled for it.
		/// </summary>
		internal void ShowColorSet(string firstCaption, int firstValue, int actionValue, string secondCaption, int secondValue, int colorValue, string thirdCaption, int thirdValue, byte enumFirst, byte enumSecond, int radioIndex, Color firstColor, Color secondColor, int studyCount, [Optional] OptionalArgType OptionValues)
		{
			this.Controls.FirstLabel.Visible = true;
			this.Controls.SecondLabel.Visible = true;
			this.Controls.ThirdLabel.Visible = true;
			this.Controls.FirstLabel.Text = firstCaption;
			this.Controls.SecondLabel.Text = secondCaption;
			this.Controls.ThirdLabel.Text = thirdCaption;
			// The three index lists get 0 as the second argument, while ActionSelector and
			// ColorIndex get 5 at the next two calls, so their item sets are built differently
			// from the same studyCount.
			this.FillStudyList(this.Controls.FirstIndex, 0, studyCount);
			this.FillStudyList(this.Controls.SecondIndex, 0, studyCount);
			this.FillStudyList(this.Controls.ThirdIndex, 0, studyCount);
			this.FillStudyList(this.Controls.ActionSelector, 5, studyCount);
			this.FillStudyList(this.Controls.ColorIndex, 5, studyCount);
			this.Controls.FirstIndex.Visible = true;
			this.Controls.SecondIndex.Visible = true;
			this.Controls.ThirdIndex.Visible = true;
			this.Controls.ActionSelector.Visible = true;
			this.Controls.ColorIndex.Visible = true;
			// FindMatchingItemIndex maps the incoming value to a position by using the control's
			// Header108 entry and that control's current items, which is why this runs only after
			// all the FillStudyList calls above.
			this.Controls.ActionSelector.SelectedIndex = this.FindMatchingItemIndex(actionValue, OptionValues.Header108.ActionSelector, this.Controls.ActionSelector);
			this.Controls.ColorIndex.SelectedIndex = this.FindMatchingItemIndex(colorValue, OptionValues.Header108.ColorIndex, this.Controls.ColorIndex);
			this.Controls.FirstIndex.SelectedIndex = this.FindMatchingItemIndex(firstValue, OptionValues.Header108.FirstIndex, this.Controls.FirstIndex);
			this.Controls.SecondIndex.SelectedIndex = this.FindMatchingItemIndex(secondValue, OptionValues.Header108.SecondIndex, this.Controls.SecondIndex);
			this.Controls.ThirdIndex.SelectedIndex = this.FindMatchingItemIndex(thirdValue, OptionValues.Header108.ThirdIndex, this.Controls.ThirdIndex);
			// Clearing first stops repeated calls from stacking old entries; inserting at 0 and
			// then 1 into the empty list leaves exactly two items, firstColor then secondColor,
			// each labelled from a fixed resource key.
			this.Controls.ColorCombo.Items.Clear();
			this.Controls.ColorCombo.Items.Insert(0, new TestColorPicker.ColorPicker.ColorInfo(ResourceText.ReadString(43762), firstColor));
			this.Controls.ColorCombo.Items.Insert(1, new TestColorPicker.ColorPicker.ColorInfo(ResourceText.ReadString(43779), secondColor));
			// Index 0 makes the firstColor entry the initial choice every time the page is shown.
			this.Controls.ColorCombo.SelectedIndex = 0;
			// The enum list and the radio group are set last, after the selectors and colors, and
			// take their inputs unchanged from the caller.
			this.PopulateEnumList(enumFirst, enumSecond);
			CheckRadioByIndex(this.Controls.RadioGroup, radioIndex);
		}

		/// <summary>
		/// Shows five captions, three selectors and two free-text boxes. Unlike the other two
		/// methods there is no OptionValues lookup, so firstValue, secondValue and thirdValue must
		/// already be list positions; for example, firstValue 2 selects the third item that
		/// FillStudyList placed in FirstIndex.
		/// </summary>
		internal void ShowTextColorSet(string firstCaption, int firstValue, string secondCaption, int secondValue, string thirdCaption, int thirdValue, string fourthCaption, string firstText, string fifthCaption, string secondText, byte enumFirst, byte enumSecond, int radioIndex, Color firstColor, Color secondColor, int studyCount)
		{
			// These fills must come before the SelectedIndex assignments below, because those
			// indices count items in the freshly filled lists.
			this.FillStudyList(this.Controls.FirstIndex, 0, studyCount);
			this.FillStudyList(this.Controls.SecondIndex, 0, studyCount);
			this.FillStudyList(this.Controls.ThirdIndex, 0, studyCount);
			this.Controls.FirstLabel.Visible = true;
			this.Controls.SecondLabel.Visible = true;
			this.Controls.ThirdLabel.Visible = true;
			this.Controls.FourthLabel.Visible = true;
			this.Controls.FooterLabel.Visible = true;
			this.Controls.FirstLabel.Text = firstCaption;
			this.Controls.SecondLabel.Text = secondCaption;
			this.Controls.ThirdLabel.Text = thirdCaption;
			this.Controls.FourthLabel.Text = fourthCaption;
			// The fifth caption goes to FooterLabel; there is no separate fifth label on this
			// page.
			this.Controls.FooterLabel.Text = fifthCaption;
			this.Controls.FirstIndex.Visible = true;
			this.Controls.FirstIndex.SelectedIndex = firstValue;
			this.Controls.SecondIndex.Visible = true;
			this.Controls.SecondIndex.SelectedIndex = secondValue;
			this.Controls.ThirdIndex.Visible = true;
			this.Controls.ThirdIndex.SelectedIndex = thirdValue;
			// The two strings are shown as given, with no parsing or formatting.
			this.Controls.FirstValueBox.Text = firstText;
			this.Controls.SecondValueBox.Text = secondText;
			this.Controls.FirstValueBox.Visible = true;
			this.Controls.SecondValueBox.Visible = true;
			this.PopulateEnumList(enumFirst, enumSecond);
			this.Controls.ColorCombo.Items.Clear();
			this.Controls.ColorCombo.Items.Insert(0, new TestColorPicker.ColorPicker.ColorInfo(ResourceText.ReadString(43762), firstColor));
			this.Controls.ColorCombo.Items.Insert(1, new TestColorPicker.ColorPicker.ColorInfo(ResourceText.ReadString(43779), secondColor));
			this.Controls.ColorCombo.SelectedIndex = 0;
			CheckRadioByIndex(this.Controls.RadioGroup, radioIndex);
		}

		/// <summary>
		/// Shows nine selectors and one number box, with ten fixed captions read from the resource
		/// table instead of caller-supplied text. Nine of the ten values are resolved through
		/// OptionValues.Header108, and numberValue is shown as plain text.
		/// </summary>
		internal void ShowDetailedLayout(int firstValue, int secondValue, int thirdValue, int fourthValue, int fifthValue, int alignValue, int spacingValue, int eighthValue, int numberValue, int tenthValue, byte enumFirst, byte enumSecond, int radioIndex, Color firstColor, Color secondColor, int studyCount, [Optional] OptionalArgType OptionValues)
		{
			this.FillStudyList(this.Controls.FirstIndex, 0, studyCount);
			this.FillStudyList(this.Controls.SecondIndex, 0, studyCount);
			this.FillStudyList(this.Controls.ThirdIndex, 0, studyCount);
			this.FillStudyList(this.Controls.FourthIndex, 0, studyCount);
			this.FillStudyList(this.Controls.FifthComboIndex, 0, studyCount);
			this.FillStudyList(this.Controls.AlignSelector, 0, studyCount);
			this.FillStudyList(this.Controls.BarSpacing, 0, studyCount);
			this.FillStudyList(this.Controls.ChoiceEight, 0, studyCount);
			// ChoiceTen is the only list on this page built with 2 as the second argument; the
			// other eight use 0.
			this.FillStudyList(this.Controls.ChoiceTen, 2, studyCount);
			this.Controls.FirstLabel.Visible = true;
			this.Controls.SecondLabel.Visible = true;
			this.Controls.ThirdLabel.Visible = true;
			this.Controls.FourthLabel.Visible = true;
			this.Controls.FooterLabel.Visible = true;
			this.Controls.HeaderLabel.Visible = true;
			this.Controls.SeventhLabel.Visible = true;
			this.Controls.EighthLabel.Visible = true;
			this.Controls.NinthLabel.Visible = true;
			this.Controls.TenthLabel.Visible = true;
			// These keys make the captions the same on every call, whatever values are passed in.
			this.Controls.FirstLabel.Text = ResourceText.ReadString(43913);
			this.Controls.SecondLabel.Text = ResourceText.ReadString(43926);
			this.Controls.ThirdLabel.Text = ResourceText.ReadString(43939);
			this.Controls.FourthLabel.Text = ResourceText.ReadString(43952);
			this.Controls.FooterLabel.Text = ResourceText.ReadString(43965);
			this.Controls.HeaderLabel.Text = ResourceText.ReadString(43978);
			this.Controls.SeventhLabel.Text = ResourceText.ReadString(43991);
			this.Controls.EighthLabel.Text = ResourceText.ReadString(44004);
			this.Controls.NinthLabel.Text = ResourceText.ReadString(44017);
			this.Controls.TenthLabel.Text = ResourceText.ReadString(10449);
			this.Controls.FirstIndex.Visible = true;
			this.Controls.SecondIndex.Visible = true;
			this.Controls.ThirdIndex.Visible = true;
			this.Controls.FourthIndex.Visible = true;
			this.Controls.FifthComboIndex.Visible = true;
			this.Controls.AlignSelector.Visible = true;
			this.Controls.BarSpacing.Visible = true;
			this.Controls.ChoiceEight.Visible = true;
			this.Controls.ChoiceTen.Visible = true;
			// Each lookup pairs a value with the Header108 entry of the same control. When adding
			// a selector, give it a matching FillStudyList call above and a Header108 member.
			this.Controls.ChoiceTen.SelectedIndex = this.FindMatchingItemIndex(tenthValue, OptionValues.Header108.ChoiceTen, this.Controls.ChoiceTen);
			this.Controls.FirstIndex.SelectedIndex = this.FindMatchingItemIndex(firstValue, OptionValues.Header108.FirstIndex, this.Controls.FirstIndex);
			this.Controls.SecondIndex.SelectedIndex = this.FindMatchingItemIndex(secondValue, OptionValues.Header108.SecondIndex, this.Controls.SecondIndex);
			this.Controls.ThirdIndex.SelectedIndex = this.FindMatchingItemIndex(thirdValue, OptionValues.Header108.ThirdIndex, this.Controls.ThirdIndex);
			this.Controls.FourthIndex.SelectedIndex = this.FindMatchingItemIndex(fourthValue, OptionValues.Header108.FourthIndex, this.Controls.FourthIndex);
			this.Controls.FifthComboIndex.SelectedIndex = this.FindMatchingItemIndex(fifthValue, OptionValues.Header108.FifthComboIndex, this.Controls.FifthComboIndex);
			this.Controls.AlignSelector.SelectedIndex = this.FindMatchingItemIndex(alignValue, OptionValues.Header108.AlignSelector, this.Controls.AlignSelector);
			this.Controls.BarSpacing.SelectedIndex = this.FindMatchingItemIndex(spacingValue, OptionValues.Header108.BarSpacing, this.Controls.BarSpacing);
			this.Controls.ChoiceEight.SelectedIndex = this.FindMatchingItemIndex(eighthValue, OptionValues.Header108.ChoiceEight, this.Controls.ChoiceEight);
			this.Controls.NumberBox.Visible = true;
			// int.ToString() formats with the current culture, so 12 shows as "12"; any later code
			// that reads NumberBox back has to parse that text.
			this.Controls.NumberBox.Text = numberValue.ToString();
			// Rebuilds the two color entries exactly as the other two pages do, with firstColor
			// selected by default.
			this.Controls.ColorCombo.Items.Clear();
			this.Controls.ColorCombo.Items.Insert(0, new TestColorPicker.ColorPicker.ColorInfo(ResourceText.ReadString(43762), firstColor));
			this.Controls.ColorCombo.Items.Insert(1, new TestColorPicker.ColorPicker.ColorInfo(ResourceText.ReadString(43779), secondColor));
			this.Controls.ColorCombo.SelectedIndex = 0;
			this.PopulateEnumList(enumFirst, enumSecond);
			CheckRadioByIndex(this.Controls.RadioGroup, radioIndex);
		}
	}
}
