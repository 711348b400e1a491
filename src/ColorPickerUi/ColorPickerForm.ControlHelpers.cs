using ResourceText = ColorPickerUi.EmbeddedStringTable;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;


namespace ColorPickerUi
{
	internal partial class ColorPickerForm : Form
	{
		internal void ResetControls()
		{
			this.Controls.EntryList.Items.Clear();
			this.Controls.PrimaryLabelTop.Visible = false;
			this.Controls.PrimaryLabelHigh.Visible = false;
			this.Controls.PrimaryLabelMid.Visible = false;
			this.Controls.PrimaryLabelLow.Visible = false;
			this.Controls.SecondaryLabelTop.Visible = false;
			this.Controls.SecondaryLabelSub.Visible = false;
			this.Controls.SecondaryLabelMid.Visible = false;
			this.Controls.SecondaryLabelLow.Visible = false;
			this.Controls.MeasureLabelC.Visible = false;
			this.Controls.MeasureLabelG.Visible = false;
			this.Controls.ExtraLabelA.Visible = false;
			this.Controls.ExtraLabelB.Visible = false;
			this.Controls.FirstTextBox.Visible = false;
			this.Controls.SecondTextBox.Visible = false;
			this.Controls.ThirdTextBox.Visible = false;
			this.Controls.ExtraFieldA.Visible = false;
			this.Controls.ExtraFieldB.Visible = false;
			this.Controls.ExtraFieldC.Visible = false;
			this.Controls.ExtraFieldD.Visible = false;
			this.Controls.ExtraFieldE.Visible = false;
			this.Controls.ExtraFieldF.Visible = false;
			this.Controls.GroupMeasures.Visible = false;
			this.Controls.FirstCombo.Visible = false;
			this.Controls.SecondCombo.Visible = false;
			this.Controls.ThirdCombo.Visible = false;
			this.Controls.FourthCombo.Visible = false;
			this.Controls.FifthCombo.Visible = false;
			this.Controls.AlignCombo.Visible = false;
			this.Controls.BarSpacingInput.Visible = false;
			this.Controls.ChoiceEightCombo.Visible = false;
			this.Controls.ChoiceNineCombo.Visible = false;
			this.Controls.ChoiceTenCombo.Visible = false;
			this.Controls.ActionCombo.Visible = false;
			this.Controls.ColorIndexCombo.Visible = false;
			this.Controls.ChannelCombo.Visible = false;
			this.Controls.NinthCombo.Visible = false;
			this.Controls.ExtraFieldG.Visible = false;
			this.Controls.ExtraFieldH.Visible = false;
			this.Controls.DatePicker.Visible = false;
			this.Controls.EndDatePicker.Visible = false;
			this.Controls.DatePicker.ShowUpDown = false;
			this.Controls.DatePicker.CustomFormat = ResourceText.ReadString(45032);
			this.Controls.DatePicker.Format = DateTimePickerFormat.Custom;
			this.Controls.ValueField.Visible = false;
			this.Controls.ValueField.ResetText();
			this.Controls.PathTextBox.Text = "";
			this.Controls.SecretTextBox.Text = "";
			this.Controls.SecretTextBox.Visible = false;
			this.Controls.SecretLabel.Visible = false;
			this.Controls.ModeCombo.SelectedIndex = 0;
			this.Details.PathTextBox.Text = "";
			this.Details.SecretTextBox.Text = "";
			this.Details.SecretTextBox.Visible = false;
			this.Details.SecretLabel.Visible = false;
			this.Controls.OptionalPanel.Visible = false;
			this.Controls.FirstTextBox.ReadOnly = false;
		}

		private void HideOnClose(object sender, FormClosingEventArgs e)
		{
			e.Cancel = !base.Modal;
			base.Hide();
		}

		private void HideOnClick(object sender, EventArgs e)
		{
			base.Close();
		}

		public static void CheckRadioByIndex(Control container, int index)
		{
			int num = NoSelection;
			SortedDictionary<int, RadioButton> sortedDictionary = new SortedDictionary<int, RadioButton>();
			foreach (Control control in container.Controls)
			{
				RadioButton radioButton = control as RadioButton;
				if (radioButton != null)
				{
					sortedDictionary.Add(radioButton.TabIndex, radioButton);
				}
			}
			foreach (int key in sortedDictionary.Keys)
			{
				num++;
				sortedDictionary[key].Checked = (num == index);
			}
		}

		public static int GetSingleRadioIndex(GroupBox groupBox)
		{
			int result;
			try
			{
				IEnumerable<RadioButton> enumerable = groupBox.Controls.OfType<RadioButton>();
				if (IsRadioChecked == null)
				{
					IsRadioChecked = new Func<RadioButton, bool>(rb => rb.Checked);
				}
				result = enumerable.SingleOrDefault(IsRadioChecked).TabIndex;
			}
			catch
			{
				result = -1;
			}
			return result;
		}

		public static int GetLastRadioIndex(Control container)
		{
			int result;
			try
			{
				IEnumerable<RadioButton> enumerable = container.Controls.OfType<RadioButton>();
				if (IsRadioSelected == null)
				{
					IsRadioSelected = new Func<RadioButton, bool>(rb => rb.Text == "");
				}
				result = enumerable.Last(IsRadioSelected).TabIndex;
			}
			catch (Exception ex)
			{
				ErrorLogger.LogError(ex);
				result = -1;
			}
			return result;
		}

		public static void AppendRadioText(Control container, string text, int index)
		{
			SortedDictionary<int, RadioButton> sortedDictionary = new SortedDictionary<int, RadioButton>();
			foreach (Control control in container.Controls)
			{
				RadioButton radioButton = control as RadioButton;
				if (radioButton != null)
				{
					sortedDictionary.Add(radioButton.TabIndex, radioButton);
				}
			}
			if (sortedDictionary[index].Text != "")
			{
				sortedDictionary[index].Text = sortedDictionary[index].Text + ResourceText.ReadString(330) + text;
				return;
			}
			sortedDictionary[index].Text = text;
		}

		public static void ClearRadioText(Control container, int index)
		{
			SortedDictionary<int, RadioButton> sortedDictionary = new SortedDictionary<int, RadioButton>();
			foreach (Control control in container.Controls)
			{
				RadioButton radioButton = control as RadioButton;
				if (radioButton != null)
				{
					sortedDictionary.Add(radioButton.TabIndex, radioButton);
				}
			}
			sortedDictionary[index].Text = "";
		}

		private void SelectTabOnCellClick(object sender, DataGridViewCellEventArgs e)
		{
			if (e.RowIndex < 0)
			{
				return;
			}
			this.MainTabs.SelectTab(1);
		}

		internal void ShowEntryEditor(string title, int firstIndex, int secondIndex, string firstText, string lowLabelText, string secondText, byte enumStart, byte enumEnd, int radioIndex, Color firstColor, Color secondColor, int listOption)
		{
			FillStudyList(this.Controls.FirstCombo, 0, listOption);
			FillStudyList(this.Controls.SecondCombo, 7, listOption);
			this.Controls.PrimaryLabelTop.Text = title;
			this.Controls.PrimaryLabelHigh.Text = ResourceText.ReadString(10609);
			this.Controls.PrimaryLabelMid.Text = ResourceText.ReadString(10310);
			this.Controls.PrimaryLabelLow.Text = lowLabelText;
			this.Controls.PrimaryLabelTop.Visible = true;
			this.Controls.PrimaryLabelHigh.Visible = true;
			this.Controls.PrimaryLabelMid.Visible = true;
			this.Controls.PrimaryLabelLow.Visible = true;
			this.Controls.FirstCombo.Visible = true;
			this.Controls.SecondCombo.Visible = true;
			this.Controls.FirstTextBox.Visible = true;
			this.Controls.SecondTextBox.Visible = true;
			this.Controls.FirstCombo.SelectedIndex = firstIndex + BaseOffset;
			this.Controls.SecondCombo.SelectedIndex = secondIndex;
			this.Controls.FirstTextBox.Text = firstText;
			this.Controls.SecondTextBox.Text = secondText;
			this.Controls.ColorSelector.Items.Clear();
			this.Controls.ColorSelector.Items.Insert(0, new TestColorPicker.ColorPicker.ColorInfo(ResourceText.ReadString(43762), firstColor));
			this.Controls.ColorSelector.Items.Insert(1, new TestColorPicker.ColorPicker.ColorInfo(ResourceText.ReadString(43779), secondColor));
			this.Controls.ColorSelector.SelectedIndex = 0;
			this.PopulateEnumList(enumStart, enumEnd);
			ColorPickerForm.CheckRadioByIndex(this.Controls.RadioGroup, radioIndex);
		}

		internal void ShowEntryWithOptions(string title, int firstIndex, int secondIndex, string firstText, int fourthIndex, string thirdText, int radioIndex, Color firstColor, Color secondColor, int listOption)
		{
			FillStudyList(this.Controls.FirstCombo, 0, listOption);
			FillStudyList(this.Controls.SecondCombo, 7, listOption);
			FillStudyList(this.Controls.FourthCombo, 7, listOption);
			this.Controls.PrimaryLabelTop.Text = title;
			this.Controls.PrimaryLabelHigh.Text = ResourceText.ReadString(44317);
			this.Controls.PrimaryLabelMid.Text = ResourceText.ReadString(44344);
			this.Controls.PrimaryLabelLow.Text = ResourceText.ReadString(44375);
			this.Controls.SecondaryLabelTop.Text = ResourceText.ReadString(44402);
			this.Controls.PrimaryLabelTop.Visible = true;
			this.Controls.PrimaryLabelHigh.Visible = true;
			this.Controls.PrimaryLabelMid.Visible = true;
			this.Controls.PrimaryLabelLow.Visible = true;
			this.Controls.SecondaryLabelTop.Visible = true;
			this.Controls.SecondCombo.Visible = true;
			this.Controls.FourthCombo.Visible = true;
			this.Controls.FirstTextBox.Visible = true;
			this.Controls.SecondTextBox.Visible = true;
			this.Controls.ThirdTextBox.Visible = true;
			this.Controls.FirstTextBox.Text = firstText;
			this.Controls.ThirdTextBox.Text = thirdText;
			this.Controls.FirstCombo.Visible = true;
			this.Controls.FirstCombo.SelectedIndex = firstIndex;
			this.Controls.SecondCombo.SelectedIndex = secondIndex;
			this.Controls.FourthCombo.SelectedIndex = fourthIndex;
			this.Controls.ColorSelector.Items.Clear();
			this.Controls.ColorSelector.Items.Insert(0, new TestColorPicker.ColorPicker.ColorInfo(ResourceText.ReadString(43762), firstColor));
			this.Controls.ColorSelector.Items.Insert(1, new TestColorPicker.ColorPicker.ColorInfo(ResourceText.ReadString(43779), secondColor));
			this.Controls.ColorSelector.SelectedIndex = 0;
			ColorPickerForm.CheckRadioByIndex(this.Controls.RadioGroup, radioIndex);
		}

		internal void RefreshRadioGroup(int radioIndex, int listOption)
		{
			ColorPickerForm.CheckRadioByIndex(this.Controls.RadioGroup, radioIndex);
		}
	}
}
