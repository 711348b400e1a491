/*
 * Fills the form's shared control set for five page layouts. Each method sets caption text on a
 * chosen group of labels, selects entries in index lists, writes text boxes and makes those
 * controls visible. Every method then rebuilds the color list as exactly two entries, labelled by
 * two resource strings and holding the two passed colors, and selects the first. Each one ends by
 * checking an option in the option panel by index. The two internal methods that take a study
 * count fill three index lists before selecting in them, while the others select in lists as they
 * already stand. No method sets Visible to false, so controls revealed by an earlier call stay
 * visible after a later one.
 */
using ResourceText = ColorPickerUi.EmbeddedStringTable;
using System.Windows.Forms;
using System.Drawing;

namespace ColorPickerUi {
	partial class ColorPickerForm : System.Windows.Forms.Form {
		/// <summary>
		/// Takes captions for five labels, three list selections, two value-box texts, two bytes
		/// handed to PopulateEnumList, an option index and two colors. studyCount goes, together
		/// with 0, to FillStudyList for each of the three index lists.
		/// </summary>
		internal void ShowColorResult(string firstCaption, int firstIndex, string secondCaption, int secondIndex, string thirdCaption, int thirdIndex, string fourthCaption, string firstValue, string footerCaption, string secondValue, byte enumFirst, byte enumSecond, int optionIndex, Color firstColor, Color secondColor, int studyCount) {
			// The lists are filled before their SelectedIndex is set below, so the requested
			// indices have entries to point at. For a ComboBox, an index at or beyond the item
			// count would throw ArgumentOutOfRangeException.
			FillStudyList(Controls.FirstIndex, 0, studyCount);
			FillStudyList(Controls.SecondIndex, 0, studyCount);
			FillStudyList(Controls.ThirdIndex, 0, studyCount);
			Controls.FirstLabel.Visible = true;
			Controls.SecondLabel.Visible = true;
			Controls.ThirdLabel.Visible = true;
			Controls.FourthLabel.Visible = true;
			Controls.FooterLabel.Visible = true;
			Controls.FirstLabel.Text = firstCaption;
			Controls.SecondLabel.Text = secondCaption;
			Controls.ThirdLabel.Text = thirdCaption;
			Controls.FourthLabel.Text = fourthCaption;
			Controls.FooterLabel.Text = footerCaption;
			Controls.FirstIndex.Visible = true;
			Controls.FirstIndex.SelectedIndex = firstIndex;
			Controls.SecondIndex.Visible = true;
			Controls.SecondIndex.SelectedIndex = secondIndex;
			Controls.ThirdIndex.Visible = true;
			Controls.ThirdIndex.SelectedIndex = thirdIndex;
			// Text is written before Visible is set, so each box appears already holding its
			// value.
			Controls.FirstValueBox.Text = firstValue;
			Controls.SecondValueBox.Text = secondValue;
			Controls.FirstValueBox.Visible = true;
			Controls.SecondValueBox.Visible = true;
			PopulateEnumList(enumFirst, enumSecond);
			// Clearing first keeps repeated calls from stacking color entries. After it, inserting
			// at 0 and then at 1 leaves exactly two items with firstColor's entry first. The
			// insert at 1 is valid only because index 0 was filled just before.
			Controls.ColorCombo.Items.Clear();
			Controls.ColorCombo.Items.Insert(0, (object) new TestColorPicker.ColorPicker.ColorInfo (ResourceText.ReadString(43762), firstColor));
			Controls.ColorCombo.Items.Insert(1, (object) new TestColorPicker.ColorPicker.ColorInfo (ResourceText.ReadString(43779), secondColor));
			// Selecting 0 makes firstColor's entry the current color whenever the page is shown.
			Controls.ColorCombo.SelectedIndex = 0;
			CheckRadioByIndex(Controls.OptionPanel, optionIndex);
		}
		/// <summary>
		/// Uses FirstInputBox and SecondInputBox rather than the value boxes and touches no index
		/// list. It therefore has no selection step that depends on list contents.
		/// </summary>
		private void ShowTwoLabelResult(string firstCaption, string firstInput, string secondCaption, string secondInput, byte enumFirst, byte enumSecond, int optionIndex, Color firstColor, Color secondColor) {
			Controls.FirstLabel.Visible = true;
			Controls.SecondLabel.Visible = true;
			Controls.FirstLabel.Text = firstCaption;
			Controls.SecondLabel.Text = secondCaption;
			Controls.FirstInputBox.Visible = true;
			Controls.SecondInputBox.Visible = true;
			Controls.FirstInputBox.Text = firstInput;
			Controls.SecondInputBox.Text = secondInput;
			Controls.ColorCombo.Items.Clear();
			// Same two-entry rebuild as in the other methods: the first resource string pairs with
			// firstColor and the second with secondColor.
			Controls.ColorCombo.Items.Insert(0, (object) new TestColorPicker.ColorPicker.ColorInfo (ResourceText.ReadString(43762), firstColor));
			Controls.ColorCombo.Items.Insert(1, (object) new TestColorPicker.ColorPicker.ColorInfo (ResourceText.ReadString(43779), secondColor));
			Controls.ColorCombo.SelectedIndex = 0;
			PopulateEnumList(enumFirst, enumSecond);
			CheckRadioByIndex(Controls.OptionPanel, optionIndex);
		}
		/// <summary>
		/// Adds the header label and a fifth index list to the four-caption layout, and writes the
		/// first and third value boxes while leaving the second untouched. It takes no study count
		/// and calls neither FillStudyList nor PopulateEnumList. firstIndex, secondIndex,
		/// thirdIndex and fifthIndex must therefore fall within items the lists already hold.
		/// </summary>
		private void ShowExtendedResult(string firstCaption, int firstIndex, string secondCaption, int secondIndex, string thirdCaption, int thirdIndex, string fourthCaption, string firstValue, string footerCaption, int fifthIndex, string headerCaption, string thirdValue, int optionIndex, Color firstColor, Color secondColor) {
			Controls.FirstLabel.Visible = true;
			Controls.SecondLabel.Visible = true;
			Controls.ThirdLabel.Visible = true;
			Controls.FourthLabel.Visible = true;
			Controls.FooterLabel.Visible = true;
			Controls.HeaderLabel.Visible = true;
			Controls.FirstLabel.Text = firstCaption;
			Controls.SecondLabel.Text = secondCaption;
			Controls.ThirdLabel.Text = thirdCaption;
			Controls.FourthLabel.Text = fourthCaption;
			Controls.FooterLabel.Text = footerCaption;
			Controls.HeaderLabel.Text = headerCaption;
			Controls.FirstIndex.Visible = true;
			Controls.FirstIndex.SelectedIndex = firstIndex;
			Controls.SecondIndex.Visible = true;
			Controls.SecondIndex.SelectedIndex = secondIndex;
			Controls.ThirdIndex.Visible = true;
			Controls.ThirdIndex.SelectedIndex = thirdIndex;
			// The fifth list is shown here and in no other method of this class.
			Controls.FifthComboIndex.Visible = true;
			Controls.FifthComboIndex.SelectedIndex = fifthIndex;
			Controls.FirstValueBox.Text = firstValue;
			Controls.ThirdValueBox.Text = thirdValue;
			Controls.FirstValueBox.Visible = true;
			Controls.ThirdValueBox.Visible = true;
			Controls.ColorCombo.Items.Clear();
			Controls.ColorCombo.Items.Insert(0, (object) new TestColorPicker.ColorPicker.ColorInfo (ResourceText.ReadString(43762), firstColor));
			Controls.ColorCombo.Items.Insert(1, (object) new TestColorPicker.ColorPicker.ColorInfo (ResourceText.ReadString(43779), secondColor));
			Controls.ColorCombo.SelectedIndex = 0;
			CheckRadioByIndex(Controls.OptionPanel, optionIndex);
		}
		/// <summary>
		/// Widest layout: seven captions, four index lists and the second through fourth value
		/// boxes, with FirstValueBox left as it was. Like ShowExtendedResult it neither fills lists
		/// nor calls PopulateEnumList, so every index passed in must already be valid for its list.
		/// </summary>
		private void ShowFullReport(string firstCaption, int firstIndex, string secondCaption, int secondIndex, string thirdCaption, int thirdIndex, string fourthCaption, int fourthIndex, string footerCaption, string secondValue, string headerCaption, string thirdValue, string extraCaption, string fourthValue, int optionIndex, Color firstColor, Color secondColor) {
			Controls.FirstLabel.Visible = true;
			Controls.SecondLabel.Visible = true;
			Controls.ThirdLabel.Visible = true;
			Controls.FourthLabel.Visible = true;
			Controls.FooterLabel.Visible = true;
			Controls.HeaderLabel.Visible = true;
			Controls.ExtraLabel.Visible = true;
			Controls.FirstLabel.Text = firstCaption;
			Controls.SecondLabel.Text = secondCaption;
			Controls.ThirdLabel.Text = thirdCaption;
			Controls.FourthLabel.Text = fourthCaption;
			Controls.FooterLabel.Text = footerCaption;
			Controls.HeaderLabel.Text = headerCaption;
			Controls.ExtraLabel.Text = extraCaption;
			Controls.FirstIndex.Visible = true;
			Controls.FirstIndex.SelectedIndex = firstIndex;
			Controls.SecondIndex.Visible = true;
			Controls.SecondIndex.SelectedIndex = secondIndex;
			Controls.ThirdIndex.Visible = true;
			Controls.ThirdIndex.SelectedIndex = thirdIndex;
			// FourthIndex is selected only in this method, again relying on the items it already
			// holds.
			Controls.FourthIndex.Visible = true;
			Controls.FourthIndex.SelectedIndex = fourthIndex;
			Controls.SecondValueBox.Text = secondValue;
			Controls.ThirdValueBox.Text = thirdValue;
			Controls.FourthValueBox.Text = fourthValue;
			Controls.SecondValueBox.Visible = true;
			Controls.ThirdValueBox.Visible = true;
			Controls.FourthValueBox.Visible = true;
			Controls.ColorCombo.Items.Clear();
			Controls.ColorCombo.Items.Insert(0, (object) new TestColorPicker.ColorPicker.ColorInfo (ResourceText.ReadString(43762), firstColor));
			Controls.ColorCombo.Items.Insert(1, (object) new TestColorPicker.ColorPicker.ColorInfo (ResourceText.ReadString(43779), secondColor));
			Controls.ColorCombo.SelectedIndex = 0;
			CheckRadioByIndex(Controls.OptionPanel, optionIndex);
		}
		/// <summary>
		/// Same steps as ShowColorResult plus the header label and the third value box, filled from
		/// headerCaption and thirdValue. The three index lists are refilled from studyCount before
		/// the selections are applied.
		/// </summary>
		internal void ShowColorResultWithSummary(string firstCaption, int firstIndex, string secondCaption, int secondIndex, string thirdCaption, int thirdIndex, string fourthCaption, string firstValue, string footerCaption, string secondValue, string headerCaption, string thirdValue, byte enumFirst, byte enumSecond, int optionIndex, Color firstColor, Color secondColor, int studyCount) {
			FillStudyList(Controls.FirstIndex, 0, studyCount);
			FillStudyList(Controls.SecondIndex, 0, studyCount);
			FillStudyList(Controls.ThirdIndex, 0, studyCount);
			Controls.FirstLabel.Visible = true;
			Controls.SecondLabel.Visible = true;
			Controls.ThirdLabel.Visible = true;
			Controls.FourthLabel.Visible = true;
			Controls.FooterLabel.Visible = true;
			Controls.HeaderLabel.Visible = true;
			Controls.FirstLabel.Text = firstCaption;
			Controls.SecondLabel.Text = secondCaption;
			Controls.ThirdLabel.Text = thirdCaption;
			Controls.FourthLabel.Text = fourthCaption;
			Controls.FooterLabel.Text = footerCaption;
			Controls.HeaderLabel.Text = headerCaption;
			Controls.FirstIndex.Visible = true;
			Controls.FirstIndex.SelectedIndex = firstIndex;
			Controls.SecondIndex.Visible = true;
			Controls.SecondIndex.SelectedIndex = secondIndex;
			Controls.ThirdIndex.Visible = true;
			Controls.ThirdIndex.SelectedIndex = thirdIndex;
			Controls.FirstValueBox.Text = firstValue;
			Controls.SecondValueBox.Text = secondValue;
			Controls.ThirdValueBox.Text = thirdValue;
			Controls.FirstValueBox.Visible = true;
			Controls.SecondValueBox.Visible = true;
			Controls.ThirdValueBox.Visible = true;
			// As in ShowColorResult, PopulateEnumList runs after the text fields are written and
			// before the color list is rebuilt.
			PopulateEnumList(enumFirst, enumSecond);
			Controls.ColorCombo.Items.Clear();
			Controls.ColorCombo.Items.Insert(0, (object) new TestColorPicker.ColorPicker.ColorInfo (ResourceText.ReadString(43762), firstColor));
			Controls.ColorCombo.Items.Insert(1, (object) new TestColorPicker.ColorPicker.ColorInfo (ResourceText.ReadString(43779), secondColor));
			Controls.ColorCombo.SelectedIndex = 0;
			CheckRadioByIndex(Controls.OptionPanel, optionIndex);
		}
	}
}
