/*
 * Loads values into this form's controls for four different page layouts. Each method writes
 * caller-supplied text into labels and text controls, fills selector lists through FillStudyList,
 * sets selector indices, rebuilds the two-entry color combo, and checks a radio button in
 * textSizeGroup. All four methods work on the same controls reached through this.Controls, so
 * calling one after another overwrites what the earlier call set. Inside each method the selector
 * lists are filled before their SelectedIndex is assigned.
 */
using TestColorPicker;

using System.Drawing;
using System.Windows.Forms;

namespace ColorPickerUi
{
	/// <summary>
	/// A form to edit data 
	/// </summary>
	internal partial class ColorPickerForm : Form
	{
		/// <summary>
		/// Shows and fills six selectors and eight text controls. Each selector's index comes from
		/// FindMatchingItemIndex, using the field of defaults.Header108 with the same name as the
		/// selector. After that the color combo is rebuilt, r and g go to PopulateEnumList, and a
		/// text size radio button is checked.
		/// </summary>
		internal void ApplyPrimaryLayout(
			string text0,
			int selection1,
			string text2,
			int selection3,
			string text4,
			int selection5,
			string text6,
			int selection7,
			string text8, string text9, string text10,
			int selection11,
			string text12,
			string text13,
			string text14,
			int selection15,
			byte r, byte g, int selection, Color selectioncolor, Color Y1Color, int studyCount,
			[System.Runtime.InteropServices.Optional] PackedRecord defaults)
		{
			// Every list gets the same studyCount, but the second argument varies by control: 5
			// for ActionSelector and ColorIndex, 2 for AlignSelector and 0 for the rest.
			FillStudyList(this.Controls.ActionSelector, 5, studyCount);
			FillStudyList(this.Controls.FirstIndex, 0, studyCount);
			FillStudyList(this.Controls.ColorIndex, 5, studyCount);
			FillStudyList(this.Controls.SecondIndex, 0, studyCount);
			FillStudyList(this.Controls.FourthIndex, 0, studyCount);
			FillStudyList(this.Controls.AlignSelector, 2, studyCount);

			// These controls are made visible here, so a previous layout that hid them does not
			// leave them hidden.
			this.Controls.pdata0.Visible = true;
			this.Controls.pdata2.Visible = true;
			this.Controls.pdata4.Visible = true;
			this.Controls.pdata6.Visible = true;
			this.Controls.FooterLabel.Visible = true;
			this.Controls.HeaderLabel.Visible = true;

			//Set default text for each item
			this.Controls.pdata0.Text = text2;
			// Text arguments are matched to controls by their order in this list, not by equal
			// numbers: text2 goes to pdata0, text6 to pdata2, and text14 to HeaderLabel.
			this.Controls.pdata2.Text = text6;
			this.Controls.pdata4.Text = text8;
			this.Controls.pdata6.Text = text10;
			this.Controls.FooterLabel.Text = text12;
			this.Controls.HeaderLabel.Text = text14;

			this.Controls.pdata5.Visible = true;
			this.Controls.pdata9.Visible = true;
			this.Controls.FirstIndex.Visible = true;
			this.Controls.ActionSelector.Visible = true;
			this.Controls.SecondIndex.Visible = true;
			this.Controls.ColorIndex.Visible = true;
			this.Controls.FourthIndex.Visible = true;
			this.Controls.AlignSelector.Visible = true;

			//Set selected indices.
			this.Controls.ActionSelector.SelectedIndex = FindMatchingItemIndex(selection1, defaults.Header108.ActionSelector, this.Controls.ActionSelector);
			// Each lookup gets the caller's selection, the matching default from
			// defaults.Header108 and the control itself. Its return value becomes SelectedIndex,
			// which is why the lists must be filled first.
			this.Controls.FirstIndex.SelectedIndex = FindMatchingItemIndex(selection3, defaults.Header108.FirstIndex, this.Controls.FirstIndex);
			this.Controls.ColorIndex.SelectedIndex = FindMatchingItemIndex(selection5, defaults.Header108.ColorIndex, this.Controls.ColorIndex);
			this.Controls.SecondIndex.SelectedIndex = FindMatchingItemIndex(selection7, defaults.Header108.SecondIndex, this.Controls.SecondIndex);
			this.Controls.FourthIndex.SelectedIndex = FindMatchingItemIndex(selection11, defaults.Header108.FourthIndex, this.Controls.FourthIndex);
			this.Controls.AlignSelector.SelectedIndex = FindMatchingItemIndex(selection15, defaults.Header108.AlignSelector, this.Controls.AlignSelector);

			this.Controls.pdata5.Text = text9;
			this.Controls.pdata9.Text = text13;

			// Color Picker Variables
			this.Controls.comboBoxColorPickerAlpha.Items.Clear();
			// Clearing first means repeated calls leave exactly two entries instead of piling them
			// up. Inserting at 1 only works because index 0 was filled by the line before.
			this.Controls.comboBoxColorPickerAlpha.Items.Insert(0, new ColorPicker.ColorInfo("Cut line", selectioncolor));
			this.Controls.comboBoxColorPickerAlpha.Items.Insert(1, new ColorPicker.ColorInfo("Phase equilibrium line", Y1Color));
			// Index 0 makes the cut line color the current entry whenever a layout is applied.
			this.Controls.comboBoxColorPickerAlpha.SelectedIndex = 0;
			// The two bytes are passed on unchanged. Any list they describe is built after the
			// color combo is ready.
			PopulateEnumList(r, g);
			//Set selected index.
			CheckRadioByIndex(this.Controls.textSizeGroup, selection);
		}

		/// <summary>
		/// Used only within this class. It fills no selectors: it shows ten text controls and
		/// copies textN into pdataN, except that text8 goes to FooterLabel because no pdata8 is
		/// used here.
		/// </summary>
		private void ApplySecondaryLayout(
			string text0,
			string text1,
			string text2,
			string text3,
			string text4,
			string text5,
			string text6,
			string text7,
			string text8,
			string text9,
			byte r, byte g, int selection, Color selectioncolor, Color Y1Color)
		{
			this.Controls.pdata0.Visible = true;
			this.Controls.pdata2.Visible = true;
			this.Controls.pdata4.Visible = true;
			this.Controls.pdata6.Visible = true;
			this.Controls.FooterLabel.Visible = true;

			//Set default text for each item
			this.Controls.pdata0.Text = text0;
			this.Controls.pdata2.Text = text2;
			this.Controls.pdata4.Text = text4;
			this.Controls.pdata6.Text = text6;
			this.Controls.FooterLabel.Text = text8;

			// This second group is the odd-numbered pdata controls, which ApplyPrimaryLayout
			// partly leaves untouched.
			this.Controls.pdata1.Visible = true;
			this.Controls.pdata3.Visible = true;
			this.Controls.pdata5.Visible = true;
			this.Controls.pdata7.Visible = true;
			this.Controls.pdata9.Visible = true;

			this.Controls.pdata1.Text = text1;
			this.Controls.pdata3.Text = text3;
			this.Controls.pdata5.Text = text5;
			this.Controls.pdata7.Text = text7;
			this.Controls.pdata9.Text = text9;

			// Color Picker Variables
			this.Controls.comboBoxColorPickerAlpha.Items.Clear();
			this.Controls.comboBoxColorPickerAlpha.Items.Insert(0, new ColorPicker.ColorInfo("Cut line", selectioncolor));
			this.Controls.comboBoxColorPickerAlpha.Items.Insert(1, new ColorPicker.ColorInfo("Phase equilibrium line", Y1Color));
			this.Controls.comboBoxColorPickerAlpha.SelectedIndex = 0;
			PopulateEnumList(r, g);
			//Set selected index.
			CheckRadioByIndex(this.Controls.textSizeGroup, selection);
		}

		/// <summary>
		/// Sets text on nine controls and fills five selectors, but never sets Visible. A control
		/// therefore shows its new text only if it was already visible. Unlike the other layouts,
		/// indices are assigned straight from the arguments, with no lookup against defaults.
		/// </summary>
		internal void ApplyDetailLayout(
			string text0,
			int selection1,
			string text2,
			int selection3,
			string text4,
			string text5,
			string text6,
			int selection7,
			string text8, string text9, string text10,
			string text11,
			string text12,
			int selection13,
			string text14,
			int selection15,
			string text16,
			string text17,
			byte r, byte g,
			int selection,
			Color selectioncolor,
			Color Y1Color,
			int studyCount)
		{
			//Set default text for each item
			this.Controls.pdata0.Text = text0;
			this.Controls.pdata2.Text = text2;
			this.Controls.pdata4.Text = text4;
			this.Controls.pdata6.Text = text6;
			this.Controls.FooterLabel.Text = text8;
			this.Controls.HeaderLabel.Text = text10;
			this.Controls.pdata12.Text = text12;
			this.Controls.pdata14.Text = text14;
			this.Controls.pdata16.Text = text16;

			// Filling happens before the index assignments below, so those indices point into
			// populated lists.
			FillStudyList(this.Controls.FirstIndex, 0, studyCount);
			FillStudyList(this.Controls.SecondIndex, 0, studyCount);
			FillStudyList(this.Controls.FourthIndex, 0, studyCount);
			FillStudyList(this.Controls.BarSpacing, 0, studyCount);
			FillStudyList(this.Controls.ChoiceEight, 0, studyCount);

			this.Controls.pdata5.Text = text5;
			this.Controls.pdata9.Text = text9;
			this.Controls.pdata11.Text = text11;
			this.Controls.pdata17.Text = text17;

			//Set selected indices.
			this.Controls.FirstIndex.SelectedIndex = selection1;
			// A raw selection value must lie between -1 and the number of items FillStudyList
			// added. Otherwise a WinForms ComboBox or ListBox throws ArgumentOutOfRangeException.
			this.Controls.SecondIndex.SelectedIndex = selection3;
			this.Controls.FourthIndex.SelectedIndex = selection7;
			this.Controls.BarSpacing.SelectedIndex = selection13;
			this.Controls.ChoiceEight.SelectedIndex = selection15;

			// Color Picker Variables
			this.Controls.comboBoxColorPickerAlpha.Items.Clear();
			this.Controls.comboBoxColorPickerAlpha.Items.Insert(0, new ColorPicker.ColorInfo("Cut line", selectioncolor));
			this.Controls.comboBoxColorPickerAlpha.Items.Insert(1, new ColorPicker.ColorInfo("Phase equilibrium line", Y1Color));
			this.Controls.comboBoxColorPickerAlpha.SelectedIndex = 0;
			PopulateEnumList(r, g);
			//Set selected index.
			CheckRadioByIndex(this.Controls.textSizeGroup, selection);
		}

		/// <summary>
		/// Works like ApplyPrimaryLayout but with only four selectors and two labels. It takes no r
		/// or g and does not call PopulateEnumList, so whatever that list last held is left as it
		/// was.
		/// </summary>
		internal void ApplyColorLayout(
			int selection1,
			int selection3,
			int selection5,
			int selection7,
			int selection,
			Color selectioncolor,
			Color Y1Color,
			int studyCount,
			[System.Runtime.InteropServices.Optional] PackedRecord defaults)
		{
			FillStudyList(this.Controls.ActionSelector, 5, studyCount);
			FillStudyList(this.Controls.FirstIndex, 0, studyCount);
			FillStudyList(this.Controls.ColorIndex, 5, studyCount);
			FillStudyList(this.Controls.SecondIndex, 0, studyCount);

			this.Controls.pdata0.Visible = true;
			this.Controls.pdata2.Visible = true;

			//Set default text for each item
			this.Controls.pdata0.Text = EmbeddedStringTable.ReadString(44560);
			// These two label texts are read from EmbeddedStringTable by key, not passed in by the
			// caller.
			this.Controls.pdata2.Text = EmbeddedStringTable.ReadString(44575);

			this.Controls.ActionSelector.Visible = true;
			this.Controls.FirstIndex.Visible = true;
			this.Controls.ColorIndex.Visible = true;
			this.Controls.SecondIndex.Visible = true;

			//Set selected indices.
			this.Controls.ActionSelector.SelectedIndex = FindMatchingItemIndex(selection1, defaults.Header108.ActionSelector, this.Controls.ActionSelector);
			// ColorIndex is assigned before FirstIndex here, but each lookup uses only its own
			// control and default.
			this.Controls.ColorIndex.SelectedIndex = FindMatchingItemIndex(selection5, defaults.Header108.ColorIndex, this.Controls.ColorIndex);
			this.Controls.FirstIndex.SelectedIndex = FindMatchingItemIndex(selection3, defaults.Header108.FirstIndex, this.Controls.FirstIndex);
			this.Controls.SecondIndex.SelectedIndex = FindMatchingItemIndex(selection7, defaults.Header108.SecondIndex, this.Controls.SecondIndex);

			// Color Picker Variables
			this.Controls.comboBoxColorPickerAlpha.Items.Clear();
			// Same two-entry rebuild as the other layouts, so the cut line color ends up selected
			// here too.
			this.Controls.comboBoxColorPickerAlpha.Items.Insert(0, new ColorPicker.ColorInfo("Cut line", selectioncolor));
			this.Controls.comboBoxColorPickerAlpha.Items.Insert(1, new ColorPicker.ColorInfo("Phase equilibrium line", Y1Color));
			this.Controls.comboBoxColorPickerAlpha.SelectedIndex = 0;
			//Set selected index.
			CheckRadioByIndex(this.Controls.textSizeGroup, selection);
		}
	}
}
