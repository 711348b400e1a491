/*
 * Fills one form with several page layouts. Each Show method first loads its study lists through
 * FillStudyList, then sets captions and reveals the labels, text boxes and lists it uses. It
 * rebuilds the color combo box with one or two named colors and selects the first. Where byte
 * codes are taken, it passes them to PopulateEnumList, and it ends by picking a radio button with
 * CheckRadioByIndex. The only shared state is the Controls member, whose widgets every method
 * writes.
 */
using OptionalArgType = ColorPickerUi.PackedRecord;
using ResourceText = ColorPickerUi.EmbeddedStringTable;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using static TestColorPicker.ColorPicker;
namespace ColorPickerUi
{
	internal partial class ColorPickerForm : System.Windows.Forms.Form
	{

		/// <summary>
		/// Shows four caller-given captions, three study lists and one text box. The list positions
		/// are resolved through FindMatchingItemIndex together with the matching Header108 field of
		/// OptionValues, rather than being assigned directly, and the color list gets only the
		/// default entry.
		/// </summary>
		internal void ShowColorPage(string firstCaption,int firstIndex,string secondCaption,int secondIndex,string thirdCaption,string textValue,string fourthCaption,int fourthIndex,byte firstCode,byte secondCode,int radioIndex,System.Drawing.Color defaultColor,int studyFilter,[Optional]OptionalArgType OptionValues)
		{
			// The first two lists are filled with 0 and the fourth with 2, all under the same
			// studyFilter. Filling must come before the SelectedIndex assignments below, which
			// index into the items loaded here.
			FillStudyList(Controls.FirstIndex,0,studyFilter);
			FillStudyList(Controls.SecondIndex,0,studyFilter);
			FillStudyList(Controls.FourthIndex,2,studyFilter);

			// Visible is only ever set to true in this file, so a control revealed for one page
			// stays visible for the next unless it is hidden outside these methods.
			Controls.FirstLabel.Visible =true;
	    	Controls.SecondLabel.Visible =true;
		
			Controls.FirstLabel.Text =firstCaption;
			Controls.SecondLabel.Text =secondCaption;

			Controls.ThirdLabel.Visible =true;
			Controls.ThirdLabel.Text =thirdCaption;

			Controls.FirstTextBox.Visible =true;

			Controls.FourthLabel.Visible =true;
			Controls.FourthLabel.Text =fourthCaption;
			
			Controls.FirstIndex.Visible=true;
			// Whatever FindMatchingItemIndex returns is written straight to SelectedIndex: -1
			// clears the selection, and any other value outside the loaded items throws
			// ArgumentOutOfRangeException.
			Controls.FirstIndex.SelectedIndex=FindMatchingItemIndex(firstIndex,OptionValues.Header108.FirstIndex,Controls.FirstIndex);
			
			Controls.SecondIndex.Visible=true;
			Controls.SecondIndex.SelectedIndex=FindMatchingItemIndex(secondIndex,OptionValues.Header108.SecondIndex,Controls.SecondIndex);
			
			Controls.FourthIndex.Visible=true;			
			Controls.FourthIndex.SelectedIndex=FindMatchingItemIndex(fourthIndex,OptionValues.Header108.FourthIndex,Controls.FourthIndex);
	    
			Controls.FirstTextBox.Text=textValue;

			// Clearing first keeps colors from an earlier page out of the list; inserting at 0 and
			// then selecting 0 makes the default color the current choice.
			Controls.ColorComboBox.Items.Clear();
			// The same string-table entry labels the default color in every method of this file.
			Controls.ColorComboBox.Items.Insert(0, new ColorInfo(ResourceText.ReadString(43762), defaultColor));
			Controls.ColorComboBox.SelectedIndex=0;
			PopulateEnumList(firstCode,secondCode);
			CheckRadioByIndex(Controls.RadioGroup,radioIndex);
		}
		
#region ShowColorPageOverload
		
		/// <summary>
		/// Repeats ShowColorPage step for step and in the same order; only the ColorInfo reference
		/// differs, being spelled with its full TestColorPicker.ColorPicker path.
		/// </summary>
		internal void ShowColorPageOverload(string firstCaption,int firstIndex,string secondCaption,int secondIndex,string thirdCaption,string textValue,string fourthCaption,int fourthIndex,byte firstCode,byte secondCode,int radioIndex,System.Drawing.Color defaultColor,int studyFilter,[Optional]OptionalArgType OptionValues)
		{
			FillStudyList(Controls.FirstIndex,0,studyFilter);
			FillStudyList(Controls.SecondIndex,0,studyFilter);
			FillStudyList(Controls.FourthIndex,2,studyFilter);

			Controls.FirstLabel.Visible =true;
	    	Controls.SecondLabel.Visible =true;
		
			Controls.FirstLabel.Text =firstCaption;
			Controls.SecondLabel.Text =secondCaption;

			Controls.ThirdLabel.Visible =true;
			Controls.ThirdLabel.Text =thirdCaption;

			Controls.FirstTextBox.Visible =true;

			Controls.FourthLabel.Visible =true;
			Controls.FourthLabel.Text =fourthCaption;
			
			Controls.FirstIndex.Visible=true;
			Controls.FirstIndex.SelectedIndex=FindMatchingItemIndex(firstIndex,OptionValues.Header108.FirstIndex,Controls.FirstIndex);
			
			Controls.SecondIndex.Visible=true;
			Controls.SecondIndex.SelectedIndex=FindMatchingItemIndex(secondIndex,OptionValues.Header108.SecondIndex,Controls.SecondIndex);
			
			Controls.FourthIndex.Visible=true;			
			Controls.FourthIndex.SelectedIndex=FindMatchingItemIndex(fourthIndex,OptionValues.Header108.FourthIndex,Controls.FourthIndex);
	    
			Controls.FirstTextBox.Text=textValue;

			Controls.ColorComboBox.Items.Clear();
			Controls.ColorComboBox.Items.Insert(0, new TestColorPicker.ColorPicker.ColorInfo(ResourceText.ReadString(43762), defaultColor));
			Controls.ColorComboBox.SelectedIndex=0;
			PopulateEnumList(firstCode,secondCode);
			CheckRadioByIndex(Controls.RadioGroup,radioIndex);
		}
		
#endregion		
#region ShowRangePage
		/// <summary>
		/// All three captions come from fixed string-table entries, not from arguments. The page
		/// uses the third study list instead of the fourth and offers two colors, the default at
		/// position 0 and alternateColor at position 1, with the default selected.
		/// </summary>
		internal void ShowRangePage(int firstIndex,int secondIndex,int thirdIndex,byte firstCode,byte secondCode,int radioIndex,System.Drawing.Color defaultColor,System.Drawing.Color alternateColor,int studyFilter,[Optional]OptionalArgType OptionValues)
		{
			FillStudyList(Controls.FirstIndex,0,studyFilter);
			FillStudyList(Controls.SecondIndex,0,studyFilter);
			FillStudyList(Controls.ThirdIndex,2,studyFilter);

			Controls.FirstLabel.Text =ResourceText.ReadString(44210);
			Controls.SecondLabel.Text =ResourceText.ReadString(44235);
			Controls.ThirdLabel.Text =ResourceText.ReadString(44260);

			Controls.FirstLabel.Visible =true;
			Controls.SecondLabel.Visible =true;
			Controls.ThirdLabel.Visible =true;
			Controls.FirstTextBox.Visible =true;
			// ThirdIndex is revealed here, ahead of its selection below; FourthLabel is not
			// touched by this method.
			Controls.ThirdIndex.Visible =true;

			Controls.FirstIndex.Visible=true;
			Controls.FirstIndex.SelectedIndex=FindMatchingItemIndex(firstIndex,OptionValues.Header108.FirstIndex,Controls.FirstIndex);
			Controls.SecondIndex.Visible=true;
			Controls.SecondIndex.SelectedIndex=FindMatchingItemIndex(secondIndex,OptionValues.Header108.SecondIndex,Controls.SecondIndex);
			// Resolved like the other two lists, here against Header108.ThirdIndex.
			Controls.ThirdIndex.SelectedIndex=FindMatchingItemIndex(thirdIndex,OptionValues.Header108.ThirdIndex,Controls.ThirdIndex);


			Controls.ColorComboBox.Items.Clear();
			Controls.ColorComboBox.Items.Insert(0, new TestColorPicker.ColorPicker.ColorInfo(ResourceText.ReadString(43762), defaultColor));
			Controls.ColorComboBox.Items.Insert(1, new TestColorPicker.ColorPicker.ColorInfo(ResourceText.ReadString(43779), alternateColor));
			Controls.ColorComboBox.SelectedIndex=0;
			PopulateEnumList(firstCode,secondCode);
			CheckRadioByIndex(Controls.RadioGroup,radioIndex);
		}
#endregion		
#region ShowDetailPage

		/// <summary>
		/// Takes no OptionValues, so both list positions are assigned straight from firstIndex and
		/// secondIndex. The caller must pass -1 or a position inside the lists as filled below, or
		/// the assignment throws ArgumentOutOfRangeException.
		/// </summary>
		internal void ShowDetailPage(string title,int firstIndex,int secondIndex,string caption,string parameterText,byte firstCode,byte secondCode,int radioIndex,System.Drawing.Color defaultColor,System.Drawing.Color alternateColor,int studyFilter)
		{
			FillStudyList(Controls.FirstIndex,0,studyFilter);
			// The second list is filled with 7 where the first uses 0, under the same studyFilter.
			FillStudyList(Controls.SecondIndex,7,studyFilter);
	    	// Only the first caption comes from the caller; the other three are fixed string-table
	    	// entries.
	    	Controls.FirstLabel.Text =title;
			Controls.SecondLabel.Text =ResourceText.ReadString(10609);
			Controls.ThirdLabel.Text =ResourceText.ReadString(10310);
			Controls.FourthLabel.Text =ResourceText.ReadString(44277);

			Controls.FirstLabel.Visible =true;
			Controls.SecondLabel.Visible =true;
			Controls.ThirdLabel.Visible =true;
			Controls.FourthLabel.Visible =true;
			Controls.FirstTextBox.Visible =true;
			Controls.SecondTextBox.Visible =true;

			// caption goes into the first text box rather than a label, and parameterText goes
			// into the second text box.
			Controls.FirstTextBox.Text =caption;
			Controls.SecondTextBox.Text =parameterText;
			Controls.FirstIndex.Visible=true;
			Controls.FirstIndex.SelectedIndex=firstIndex;
			Controls.SecondIndex.Visible=true;
			Controls.SecondIndex.SelectedIndex=secondIndex;




			Controls.ColorComboBox.Items.Clear();
			Controls.ColorComboBox.Items.Insert(0, new TestColorPicker.ColorPicker.ColorInfo(ResourceText.ReadString(43762), defaultColor));
			Controls.ColorComboBox.Items.Insert(1, new TestColorPicker.ColorPicker.ColorInfo(ResourceText.ReadString(43779), alternateColor));
			Controls.ColorComboBox.SelectedIndex=0;
			PopulateEnumList(firstCode,secondCode);
			CheckRadioByIndex(Controls.RadioGroup,radioIndex);
		}
#endregion		
#region ShowNotePage

		/// <summary>
		/// Shows one study list, two captions and the multi-line note box. Unlike the pages above,
		/// it takes no byte codes and never calls PopulateEnumList.
		/// </summary>
		internal void ShowNotePage(string title,int firstIndex,string noteText,int radioIndex,string subtitle,System.Drawing.Color defaultColor,System.Drawing.Color alternateColor,int studyFilter)
		{
			FillStudyList(Controls.FirstIndex,0,studyFilter);

			Controls.FirstLabel.Visible=true;
	    	Controls.FirstLabel.Text=title;
			Controls.SecondLabel.Visible=true;
			Controls.SecondLabel.Text=subtitle;
			Controls.FirstIndex.Visible=true;
			// Assigned directly, as in ShowDetailPage, so firstIndex must fit the list loaded by
			// the single FillStudyList call above.
			Controls.FirstIndex.SelectedIndex=firstIndex;
			Controls.NoteTextBox.Visible=true;
			Controls.NoteTextBox.Text=noteText;
			Controls.ColorComboBox.Items.Clear();
			Controls.ColorComboBox.Items.Insert(0, new TestColorPicker.ColorPicker.ColorInfo(ResourceText.ReadString(43762), defaultColor));
			Controls.ColorComboBox.Items.Insert(1, new TestColorPicker.ColorPicker.ColorInfo(ResourceText.ReadString(43779), alternateColor));
			Controls.ColorComboBox.SelectedIndex=0;
			CheckRadioByIndex(Controls.RadioGroup,radioIndex);
		}
#endregion		
#region ShowMultiLinePage

		/// <summary>
		/// Uses the note box as ShowNotePage does, plus the first text box and a third caption; it
		/// also skips PopulateEnumList.
		/// </summary>
		internal void ShowMultiLinePage(string title,int firstIndex,string secondCaption,string noteText,string thirdCaption,string textValue,int radioIndex,System.Drawing.Color defaultColor,System.Drawing.Color alternateColor,int studyFilter)
		{
	    	FillStudyList(Controls.FirstIndex,0,studyFilter);

			Controls.FirstLabel.Visible =true;
			Controls.SecondLabel.Visible =true;
			Controls.ThirdLabel.Visible =true;
			Controls.FirstLabel.Text =title;
			Controls.SecondLabel.Text =secondCaption;
			Controls.ThirdLabel.Text =thirdCaption;
			Controls.NoteTextBox.Visible =true;
			Controls.FirstTextBox.Visible =true;
			Controls.NoteTextBox.Text =noteText;
			Controls.FirstTextBox.Text =textValue;
			Controls.FirstIndex.Visible=true;
			Controls.FirstIndex.SelectedIndex=firstIndex;
			// Rebuilt with the same two entries in the same order as the other two-color pages, so
			// position 0 is the default color when the page opens.
			Controls.ColorComboBox.Items.Clear();
			Controls.ColorComboBox.Items.Insert(0, new TestColorPicker.ColorPicker.ColorInfo(ResourceText.ReadString(43762), defaultColor));
			Controls.ColorComboBox.Items.Insert(1, new TestColorPicker.ColorPicker.ColorInfo(ResourceText.ReadString(43779), alternateColor));
			Controls.ColorComboBox.SelectedIndex=0;
			// As in every method here, the radio choice is applied last, after the lists, captions
			// and text are set.
			CheckRadioByIndex(Controls.RadioGroup,radioIndex);
		}
#endregion		
	}
}
