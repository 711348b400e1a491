/*
 * Fills the settings form for one study in one of several arrangements, with every value to
 * display passed in as an argument. Each Show method first has FillStudyList load the lists of the
 * combos it uses for the given studyId. It then sets captions, visibility, input text and selected
 * indices, and rebuilds the color picker with a custom and a standard entry. It ends with
 * PopulateEnumList and CheckRadioByIndex. LoadSettingsPanel instead puts GridController on the
 * second tab and writes numeric values into its controls. DescribeStudy builds the display text
 * for a single study from chartForm.
 */
using System.Drawing;
using System.Windows.Forms;

namespace ColorPickerUi {
	internal partial class ColorPickerForm : Form {
		/// <summary>
		/// Builds the label as the id, a spaced dash, then the text chartForm.MakeStudyDesc
		/// returns; for id 12 it reads "12 - " followed by that text.
		/// </summary>
		internal string DescribeStudy (int studyId, int unusedIndex) {
			return studyId + " - " + chartForm.MakeStudyDesc (studyId);
		} 
			
		/// <summary>
		/// Shows four captions, the footer, two input boxes and three combos, filling them from the
		/// arguments; the caller must pass selection indices that fit the lists FillStudyList
		/// builds here.
		/// </summary>
		internal void ShowBasicLayout (string firstCaption, int firstIndex, string secondCaption, string firstInput, string thirdCaption, int upperIndex, int reservedIndex, string fourthCaption, string secondInput, string footerText, int secondModeIndex, byte enumFirst, byte enumSecond, int radioIndex, Color customColor, Color standardColor, int studyId) {
			// Lists are filled before anything else so the SelectedIndex assignments further down
			// point into populated lists; the type list gets 0 as FillStudyList's second argument,
			// the other two get 6.
			FillStudyList (Controls.FirstTypeCombo, 0, studyId);
			FillStudyList (Controls.UpperChoiceCombo, 6, studyId);
			FillStudyList (Controls.SecondModeCombo, 6, studyId);
			
			Controls.FirstCaption.Visible = true;
			Controls.SecondCaption.Visible = true;
			Controls.ThirdCaption.Visible = true;
			Controls.FourthCaption.Visible = true;
			Controls.FooterLabel.Visible = true;
			
			Controls.FirstCaption.Text = firstCaption;
			Controls.SecondCaption.Text = secondCaption;
			Controls.ThirdCaption.Text = thirdCaption;
			Controls.FourthCaption.Text = fourthCaption;
			Controls.FooterLabel.Text = footerText;
			
			Controls.FirstInputBox.Visible = true;
			Controls.SecondInputBox.Visible = true;
			
			Controls.FirstTypeCombo.Visible = true;
			Controls.UpperChoiceCombo.Visible = true;
			Controls.SecondModeCombo.Visible = true;
			
			Controls.FirstTypeCombo.SelectedIndex = firstIndex;
			Controls.UpperChoiceCombo.SelectedIndex = upperIndex;
			Controls.SecondModeCombo.SelectedIndex = secondModeIndex;

			Controls.FirstInputBox.Text = firstInput;
			Controls.SecondInputBox.Text = secondInput;
			
			// Clearing first stops repeated calls from stacking extra entries; afterwards the list
			// holds exactly two items, the custom color at 0 and the standard color at 1.
			Controls.ColorPickerCombo.Items.Clear ();
			Controls.ColorPickerCombo.Items.Insert (0, new TestColorPicker.ColorPicker.ColorInfo ("<Пользовательский>",  customColor));
			Controls.ColorPickerCombo.Items.Insert (1, new TestColorPicker.ColorPicker.ColorInfo ("<Стандартный>",  standardColor));
			// Index 0 makes the custom color the initial selection, whatever standardColor holds.
			Controls.ColorPickerCombo.SelectedIndex = 0;

			PopulateEnumList (enumFirst, enumSecond);
			CheckRadioByIndex (Controls.RadioPanel, radioIndex);
		}
		
		/// <summary>
		/// Follows the same steps as ShowBasicLayout on a wider form: eight labels, four study
		/// combos and five input boxes made visible. SeventhInputBox and EighthInputBox receive
		/// text, but their visibility is left as it is.
		/// </summary>
		internal void ShowExtendedLayout (string firstCaption, int firstIndex, string secondCaption, int modeIndex, string thirdCaption, int upperIndex, string fourthCaption, int lowerIndex, string footerText, string thirdInput, string headerText, string fourthInput, string sixthCaption, string fifthInput, string seventhCaption, string sixthInput, byte enumFirst, byte enumSecond, int radioIndex, Color customColor, Color standardColor, string seventhInput, string eighthInput, int studyId) {
			FillStudyList (Controls.FirstTypeCombo, 0, studyId);
			FillStudyList (Controls.FirstModeCombo, 0, studyId);
			FillStudyList (Controls.UpperChoiceCombo, 0, studyId);
			// LowerChoiceCombo gets 7 as FillStudyList's second argument, while the other three
			// combos get 0.
			FillStudyList (Controls.LowerChoiceCombo, 7, studyId);
			
			Controls.FirstCaption.Visible = true;
			Controls.SecondCaption.Visible = true;
			Controls.ThirdCaption.Visible = true;
			Controls.FourthCaption.Visible = true;
			Controls.FooterLabel.Visible = true;
			Controls.HeaderLabel.Visible = true;
			Controls.SixthCaption.Visible = true;
			Controls.SeventhCaption.Visible = true;
			
			Controls.FirstCaption.Text = firstCaption;
			Controls.SecondCaption.Text = secondCaption;
			Controls.ThirdCaption.Text = thirdCaption;
			Controls.FourthCaption.Text = fourthCaption;
			Controls.FooterLabel.Text = footerText;
			Controls.HeaderLabel.Text = headerText;
			Controls.SixthCaption.Text = sixthCaption;
			Controls.SeventhCaption.Text = seventhCaption;
			
			Controls.FirstTypeCombo.Visible = true;
			Controls.FirstTypeCombo.SelectedIndex = firstIndex;
			Controls.FirstModeCombo.Visible = true;
			Controls.FirstModeCombo.SelectedIndex = modeIndex;
			Controls.UpperChoiceCombo.Visible = true;
			Controls.UpperChoiceCombo.SelectedIndex = upperIndex;
			Controls.LowerChoiceCombo.Visible = true;
			Controls.LowerChoiceCombo.SelectedIndex = upperIndex;
			// Only lowerIndex remains selected after this line, because it replaces the upperIndex
			// assigned just before.
			Controls.LowerChoiceCombo.SelectedIndex = lowerIndex;
			
			Controls.ThirdInputBox.Text = thirdInput;
			
			Controls.FourthInputBox.Text = fourthInput;
			Controls.FifthInputBox.Text = fifthInput;
			Controls.SixthInputBox.Text = sixthInput;
			
			Controls.SecondInputBox.Visible = true;
			Controls.ThirdInputBox.Visible = true;
			Controls.FourthInputBox.Visible = true;
			Controls.FifthInputBox.Visible = true;
			Controls.SixthInputBox.Visible = true;
			
			Controls.SeventhInputBox.Text = seventhInput;
			Controls.EighthInputBox.Text = eighthInput;
			
			Controls.ColorPickerCombo.Items.Clear ();
			Controls.ColorPickerCombo.Items.Insert (0, new TestColorPicker.ColorPicker.ColorInfo ("<Пользовательский>",  customColor));
			Controls.ColorPickerCombo.Items.Insert (1, new TestColorPicker.ColorPicker.ColorInfo ("<Стандартный>",  standardColor));
			Controls.ColorPickerCombo.SelectedIndex = 0;
			
			PopulateEnumList (enumFirst, enumSecond);
			CheckRadioByIndex (Controls.RadioPanel, radioIndex);
		}
		
		/// <summary>
		/// Unlike the Show methods, takes numbers rather than captions and writes them into the
		/// GridController panel, which it first mounts on the second tab.
		/// </summary>
		internal void LoadSettingsPanel (int firstType, int firstMode, int upperChoice, int lowerChoice, int secondMode, int thirdMode, int firstValue, int secondValue, float decimalValue, int source, float sixValue, float sevenValue, float eightValue, float nineValue, float tenValue, float elevenValue, int option, byte enumFirst, byte enumSecond, int radioIndex, Color customColor, Color standardColor, int studyId) {
			// Clearing tab page 1 (the second tab) and then adding GridController leaves that
			// panel as the page's only control, so repeated calls do not pile up copies.
			MainTabs.TabPages[1].Controls.Clear ();
			MainTabs.TabPages[1].Controls.Add(GridController);

			// Only these four combos are rebuilt for studyId; SecondModeCombo, ThirdModeCombo,
			// SourceCombo and OptionCombo receive indices against whatever items they already
			// hold.
			FillStudyList (GridController.FirstTypeCombo, 0, studyId);
			FillStudyList (GridController.FirstModeCombo, 0, studyId);
			FillStudyList (GridController.UpperChoiceCombo, 0, studyId);
			FillStudyList (GridController.LowerChoiceCombo, 0, studyId);
			
			GridController.FirstTypeCombo.SelectedIndex = firstType;
			GridController.FirstModeCombo.SelectedIndex = firstMode;
			GridController.UpperChoiceCombo.SelectedIndex = upperChoice;
			GridController.LowerChoiceCombo.SelectedIndex = lowerChoice;
			GridController.SecondModeCombo.SelectedIndex = secondMode;
			GridController.ThirdModeCombo.SelectedIndex = thirdMode;
			
			GridController.FirstValueBox.Value = firstValue;
			GridController.SecondValueBox.Value = secondValue;
			// Float arguments are cast explicitly to decimal, and a NaN or infinite float throws
			// OverflowException at the cast; the int values above convert implicitly.
			GridController.DecimalValueBox.Value = (decimal) decimalValue;
			GridController.SourceCombo.SelectedIndex = source;
			GridController.SixValueBox.Value = (decimal) sixValue;
			GridController.SevenValueBox.Value = (decimal) sevenValue;
			GridController.EightValueBox.Value = (decimal) eightValue;
			GridController.NineValueBox.Value = (decimal) nineValue;
			GridController.TenValueBox.Value = (decimal) tenValue;
			GridController.ElevenValueBox.Value = (decimal) elevenValue;
			
			GridController.OptionCombo.SelectedIndex = option;
			
			PopulateEnumList (enumFirst, enumSecond);
			
			// The color picker and radio panel still come from Controls rather than
			// GridController, so this method updates both panels.
			Controls.ColorPickerCombo.Items.Clear ();
			Controls.ColorPickerCombo.Items.Insert (0, new TestColorPicker.ColorPicker.ColorInfo ("<Пользовательский>",  customColor));
			Controls.ColorPickerCombo.Items.Insert (1, new TestColorPicker.ColorPicker.ColorInfo ("<Стандартный>",  standardColor));
			Controls.ColorPickerCombo.SelectedIndex = 0;
			
			CheckRadioByIndex (Controls.RadioPanel, radioIndex);
		}
		
		/// <summary>
		/// Fills the four study combos with 0 and the action and color-index combos with 5. It then
		/// shows five labels, six combos and ThirdInputBox.
		/// </summary>
		internal void ShowAlternateLayout (string firstCaption, int firstIndex, int actionIndex, string secondCaption, int modeIndex, int colorIndex, string thirdCaption, int upperIndex, string fourthCaption, int lowerIndex, string footerText, string thirdInput, byte enumFirst, byte enumSecond, int radioIndex, Color customColor, Color standardColor, int studyId) {
			FillStudyList (Controls.FirstTypeCombo, 0, studyId);
			FillStudyList (Controls.FirstModeCombo, 0, studyId);
			FillStudyList (Controls.UpperChoiceCombo, 0, studyId);
			FillStudyList (Controls.LowerChoiceCombo, 0, studyId);
			
			FillStudyList (Controls.ActionCombo, 5, studyId);
			FillStudyList (Controls.ColorIndexCombo, 5, studyId);
			
			Controls.FirstCaption.Visible = true;
			Controls.SecondCaption.Visible = true;
			Controls.ThirdCaption.Visible = true;
			Controls.FourthCaption.Visible = true;
			Controls.FooterLabel.Visible = true;
			
			Controls.FirstCaption.Text = firstCaption;
			Controls.SecondCaption.Text = secondCaption;
			Controls.ThirdCaption.Text = thirdCaption;
			Controls.FourthCaption.Text = fourthCaption;
			Controls.FooterLabel.Text = footerText;
			
			Controls.FirstTypeCombo.Visible = true;
			Controls.FirstModeCombo.Visible = true;
			Controls.UpperChoiceCombo.Visible = true;
			Controls.LowerChoiceCombo.Visible = true;
			Controls.ActionCombo.Visible = true;
			Controls.ColorIndexCombo.Visible = true;
			
			Controls.ActionCombo.SelectedIndex = actionIndex;
			// colorIndex selects within ColorIndexCombo; it is separate from ColorPickerCombo,
			// which is rebuilt below and still starts on the custom entry.
			Controls.ColorIndexCombo.SelectedIndex = colorIndex;
			
			Controls.FirstTypeCombo.SelectedIndex = firstIndex;
			Controls.FirstModeCombo.SelectedIndex = modeIndex;
			Controls.UpperChoiceCombo.SelectedIndex = upperIndex;
			Controls.LowerChoiceCombo.SelectedIndex = lowerIndex;
			
			Controls.ThirdInputBox.Visible = true;
			Controls.ThirdInputBox.Text = thirdInput;
			
			Controls.ColorPickerCombo.Items.Clear ();
			Controls.ColorPickerCombo.Items.Insert (0, new TestColorPicker.ColorPicker.ColorInfo ("<Пользовательский>",  customColor));
			Controls.ColorPickerCombo.Items.Insert (1, new TestColorPicker.ColorPicker.ColorInfo ("<Стандартный>",  standardColor));
			Controls.ColorPickerCombo.SelectedIndex = 0;
			
			PopulateEnumList (enumFirst, enumSecond);
			CheckRadioByIndex (Controls.RadioPanel, radioIndex);
		}
	}
}
