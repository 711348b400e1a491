/*
 * Fills the form's shared controls for several display modes. Each method turns on a set of
 * labels, selector combos and text boxes, copies text or selections from its arguments, and then
 * ends with the same color step. That step resets the color combo to exactly two ColorInfo
 * entries, selects the first, and calls PopulateEnumList and CheckRadioByIndex. Selector combos
 * are filled through FillStudyList with studyKind before any SelectedIndex is assigned, so the
 * indices refer to freshly built item lists. None of these methods sets Visible to false, so
 * controls shown by an earlier call stay visible.
 */
namespace ColorPickerUi
{
	using static TestColorPicker.ColorPicker;
	using System.Drawing;
	using System.Drawing.Drawing2D;
	using System.Runtime.InteropServices;
	using System.Windows.Forms;
	using ICSharpCode.SharpZipLib.Zip;
	using nsoftware.IPWorks;
	
	internal partial class ColorPickerForm : Form
	{
		/// <summary>
		/// Rebuilds only the color, enum and radio state and leaves labels and selectors untouched.
		/// Afterwards the color combo holds firstColor at index 0 and secondColor at index 1,
		/// captioned with table strings 43762 and 43779.
		/// </summary>
		internal void ApplyColorPair(int radioIndex, byte enumFirst, byte enumSecond, Color firstColor, Color secondColor, int studyKind)
		{
			// Clearing first keeps the list at exactly two entries. Without it, a second call
			// would insert the new pair at indices 0 and 1 and push the old pair down to indices 2
			// and 3.
			Controls.ColorCombo.Items.Clear();
			Controls.ColorCombo.Items.Insert(0, new ColorInfo(EmbeddedStringTable.ReadString(43762), firstColor));
			Controls.ColorCombo.Items.Insert(1, new ColorInfo(EmbeddedStringTable.ReadString(43779), secondColor));
			// Selecting only after both inserts makes index 0 point at the firstColor entry.
			Controls.ColorCombo.SelectedIndex = 0;
			// The enum list and the radio choice are set after the colors, in the same order in
			// every method here.
			PopulateEnumList(enumFirst, enumSecond);
			CheckRadioByIndex(Controls.RadioGroup, radioIndex);
		}
		/// <summary>
		/// Runs the same steps as ApplyColorPair line for line, so any change to one must be copied
		/// to the other to keep them matching.
		/// </summary>
		internal void ReapplyColorPair(int radioIndex, byte enumFirst, byte enumSecond, Color firstColor, Color secondColor, int studyKind)
		{
			Controls.ColorCombo.Items.Clear();
			Controls.ColorCombo.Items.Insert(0, new ColorInfo(EmbeddedStringTable.ReadString(43762), firstColor));
			Controls.ColorCombo.Items.Insert(1, new ColorInfo(EmbeddedStringTable.ReadString(43779), secondColor));
			Controls.ColorCombo.SelectedIndex = 0;
			PopulateEnumList(enumFirst, enumSecond);
			CheckRadioByIndex(Controls.RadioGroup, radioIndex);
		}
		/// <summary>
		/// Shows two selectors, four labels and the caption and parameter boxes, then applies the
		/// shared color step. Only Label1 takes caller text; Label2 to Label4 read from the string
		/// table.
		/// </summary>
		internal void ShowResultDetails(string firstLabelText, int firstIndex, int secondIndex, string caption, string parameterText, byte enumFirst, byte enumSecond, int radioIndex, Color firstColor, Color secondColor, int studyKind)
		{
			// Both lists are filled before their SelectedIndex is set, so firstIndex and
			// secondIndex must fall within the item counts that FillStudyList produces for this
			// studyKind.
			FillStudyList(Controls.FirstIndex, 0, studyKind);
			FillStudyList(Controls.SecondIndex, 7, studyKind);
			
			Controls.Label1.Text = firstLabelText;
			Controls.Label2.Text = EmbeddedStringTable.ReadString(10609);
			Controls.Label3.Text = EmbeddedStringTable.ReadString(10310);
			Controls.Label4.Text = EmbeddedStringTable.ReadString(44277);

			// One chained assignment sets all six controls to true.
			Controls.Label1.Visible
				= Controls.Label2.Visible
				= Controls.Label3.Visible
				= Controls.Label4.Visible
				= Controls.CaptionBox.Visible
				= Controls.ParameterBox.Visible
				= true;

			Controls.CaptionBox.Text = caption;
			Controls.ParameterBox.Text = parameterText;

			Controls.FirstIndex.Visible = true;
			Controls.FirstIndex.SelectedIndex = firstIndex;
			Controls.SecondIndex.Visible = true;
			Controls.SecondIndex.SelectedIndex = secondIndex;
			
			Controls.ColorCombo.Items.Clear();
			Controls.ColorCombo.Items.Insert(0, new ColorInfo(EmbeddedStringTable.ReadString(43762), firstColor));
			Controls.ColorCombo.Items.Insert(1, new ColorInfo(EmbeddedStringTable.ReadString(43779), secondColor));
			Controls.ColorCombo.SelectedIndex = 0;
			PopulateEnumList(enumFirst, enumSecond);
			CheckRadioByIndex(Controls.RadioGroup, radioIndex);
		}

		/// <summary>
		/// Shows nine selectors, ten table-text labels and the count box, then applies the shared
		/// color step. Every selector's position is resolved from a value rather than taken as a
		/// raw index.
		/// </summary>
		internal void ShowFullSettings(int firstValue, int secondValue, 
			int thirdValue, int fourthValue, int fifthValue, int alignValue,
			int barSpacingValue, int choiceEightValue, int countValue, int choiceTenValue,
			byte enumFirst, byte enumSecond, int radioIndex, Color firstColor,
			Color secondColor, int studyKind, [Optional] PackedRecord defaults)
		{
			// Every selector is refilled before any selection is made; ChoiceTen alone is filled
			// with 2 instead of 0.
			FillStudyList(Controls.FirstIndex, 0, studyKind);
			FillStudyList(Controls.SecondIndex, 0, studyKind);
			FillStudyList(Controls.ThirdIndex, 0, studyKind);
			FillStudyList(Controls.FourthIndex, 0, studyKind);
			FillStudyList(Controls.FifthComboIndex, 0, studyKind);
			FillStudyList(Controls.AlignSelector, 0, studyKind);
			FillStudyList(Controls.BarSpacing, 0, studyKind);
			FillStudyList(Controls.ChoiceEight, 0, studyKind);
			FillStudyList(Controls.ChoiceTen, 2, studyKind);
			
			Controls.Label1.Visible
				= Controls.Label2.Visible
				= Controls.Label3.Visible
				= Controls.Label4.Visible
				= Controls.FooterLabel.Visible
				= Controls.HeaderLabel.Visible
				= Controls.Label5.Visible
				= Controls.Label6.Visible
				= Controls.Label7.Visible
				= Controls.Label8.Visible
				= true;
			
			Controls.Label1.Text = EmbeddedStringTable.ReadString(43913);
			Controls.Label2.Text = EmbeddedStringTable.ReadString(43926);
			Controls.Label3.Text = EmbeddedStringTable.ReadString(43939);
			Controls.Label4.Text = EmbeddedStringTable.ReadString(43952);
			Controls.FooterLabel.Text = EmbeddedStringTable.ReadString(43965);
			Controls.HeaderLabel.Text = EmbeddedStringTable.ReadString(43978);
			Controls.Label5.Text = EmbeddedStringTable.ReadString(43991);
			Controls.Label6.Text = EmbeddedStringTable.ReadString(44004);
			Controls.Label7.Text = EmbeddedStringTable.ReadString(44017);
			Controls.Label8.Text = EmbeddedStringTable.ReadString(10449);

			Controls.FirstIndex.Visible
				= Controls.SecondIndex.Visible
				= Controls.ThirdIndex.Visible
				= Controls.FourthIndex.Visible
				= Controls.FifthComboIndex.Visible
				= Controls.AlignSelector.Visible
				= Controls.BarSpacing.Visible
				= Controls.ChoiceEight.Visible
				= Controls.ChoiceTen.Visible
				= true;

			// Each SelectedIndex comes from FindMatchingItemIndex. It receives the caller's value,
			// the same-named field of defaults.Header108 and the combo being set, so the search
			// runs against the lists filled above.
			Controls.ChoiceTen.SelectedIndex = FindMatchingItemIndex(choiceTenValue, defaults.Header108.ChoiceTen, Controls.ChoiceTen);
			Controls.FirstIndex.SelectedIndex = FindMatchingItemIndex(firstValue, defaults.Header108.FirstIndex, Controls.FirstIndex);
			Controls.SecondIndex.SelectedIndex = FindMatchingItemIndex(secondValue, defaults.Header108.SecondIndex, Controls.SecondIndex);
			Controls.ThirdIndex.SelectedIndex = FindMatchingItemIndex(thirdValue, defaults.Header108.ThirdIndex, Controls.ThirdIndex);
			Controls.FourthIndex.SelectedIndex = FindMatchingItemIndex(fourthValue, defaults.Header108.FourthIndex, Controls.FourthIndex);
			Controls.FifthComboIndex.SelectedIndex = FindMatchingItemIndex(fifthValue, defaults.Header108.FifthComboIndex, Controls.FifthComboIndex);
			Controls.AlignSelector.SelectedIndex = FindMatchingItemIndex(alignValue, defaults.Header108.AlignSelector, Controls.AlignSelector);
			Controls.BarSpacing.SelectedIndex = FindMatchingItemIndex(barSpacingValue, defaults.Header108.BarSpacing, Controls.BarSpacing);
			Controls.ChoiceEight.SelectedIndex = FindMatchingItemIndex(choiceEightValue, defaults.Header108.ChoiceEight, Controls.ChoiceEight);
			
			// The count is shown as decimal text, so 12 becomes "12".
			Controls.CountTextBox.Visible = true;
			Controls.CountTextBox.Text = countValue.ToString();
			
			Controls.ColorCombo.Items.Clear();
			Controls.ColorCombo.Items.Insert(0, new ColorInfo(EmbeddedStringTable.ReadString(43762), firstColor));
			Controls.ColorCombo.Items.Insert(1, new ColorInfo(EmbeddedStringTable.ReadString(43779), secondColor));
			Controls.ColorCombo.SelectedIndex = 0;
			PopulateEnumList(enumFirst, enumSecond);
			CheckRadioByIndex(Controls.RadioGroup, radioIndex);
		}

		/// <summary>
		/// Like ShowResultDetails, but all four label texts and both box texts come from the
		/// caller, and both selectors are filled with 0.
		/// </summary>
		internal void ShowShortResult(string label1Text, int firstIndex, 
			string label2Text, int secondIndex, string label3Text, 
			string captionText, string label4Text, string parameterText,
			byte enumFirst, byte enumSecond, int radioIndex, Color firstColor,
			Color secondColor, int studyKind)
		{
			FillStudyList(Controls.FirstIndex, 0, studyKind);
			FillStudyList(Controls.SecondIndex, 0, studyKind);

			Controls.Label1.Visible
				= Controls.Label2.Visible
				= Controls.Label3.Visible
				= Controls.Label4.Visible
				= true;
			
			Controls.Label1.Text = label1Text;
			Controls.Label2.Text = label2Text;
			Controls.Label3.Text = label3Text;
			Controls.Label4.Text = label4Text;

			Controls.CaptionBox.Visible
				= Controls.ParameterBox.Visible
				= true;

			Controls.CaptionBox.Text = captionText;
			Controls.ParameterBox.Text = parameterText;

			// firstIndex and secondIndex are raw positions, unlike the value lookups in
			// ShowFullSettings, so they must suit the freshly filled lists.
			Controls.FirstIndex.Visible = true;
			Controls.FirstIndex.SelectedIndex = firstIndex;
			
			Controls.SecondIndex.Visible = true;
			Controls.SecondIndex.SelectedIndex = secondIndex;
			
			// The same two-entry color reset and enum and radio step as in the other methods.
			Controls.ColorCombo.Items.Clear();
			Controls.ColorCombo.Items.Insert(0, new ColorInfo(EmbeddedStringTable.ReadString(43762), firstColor));
			Controls.ColorCombo.Items.Insert(1, new ColorInfo(EmbeddedStringTable.ReadString(43779), secondColor));
			Controls.ColorCombo.SelectedIndex = 0;
			PopulateEnumList(enumFirst, enumSecond);
			CheckRadioByIndex(Controls.RadioGroup, radioIndex);
		}
	}
}
