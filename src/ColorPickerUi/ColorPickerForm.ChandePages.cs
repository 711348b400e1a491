using System;
using System.Drawing;
using System.Windows.Forms;

namespace ColorPickerUi
{
	internal partial class ColorPickerForm : Form
	{
		internal void ShowFirstPage(string title, int firstIndex, string firstCaption, string firstValue, string secondCaption, int thirdIndex, string thirdCaption, string secondValue, int radioIndex, Color noFillColor, Color blackColor, string prefix, string suffix, int listKey)
		{
			FillStudyList(Controls.FirstIndex, 0, listKey);
			FillStudyList(Controls.ThirdIndex, 7, listKey);
			Controls.TitleLabel.Visible = true;
			Controls.FirstCaptionLabel.Visible = true;
			Controls.SecondCaptionLabel.Visible = true;
			Controls.ThirdCaptionLabel.Visible = true;
			Controls.TitleLabel.Text = title;
			Controls.FirstCaptionLabel.Text = firstCaption;
			Controls.SecondCaptionLabel.Text = secondCaption;
			Controls.ThirdCaptionLabel.Text = thirdCaption;
			Controls.FirstValueLabel.Visible = true;
			Controls.FirstValueLabel.Text = firstValue;
			Controls.SecondValueLabel.Visible = true;
			Controls.SecondValueLabel.Text = secondValue;
			// The list must be filled before SelectedIndex is set, or an out-of-range index throws
			// ArgumentOutOfRangeException.
			Controls.FirstIndex.Visible = true;
			Controls.FirstIndex.SelectedIndex = firstIndex;
			Controls.ThirdIndex.Visible = true;
			Controls.ThirdIndex.SelectedIndex = thirdIndex;
			// The list is cleared first so repeated calls always leave exactly two entries, with
			// the no-fill entry selected.
			Controls.ColorSelector.Items.Clear();
			Controls.ColorSelector.Items.Insert(0, new TestColorPicker.ColorPicker.ColorInfo(EmbeddedStringTable.ReadString(43762), noFillColor));
			Controls.ColorSelector.Items.Insert(1, new TestColorPicker.ColorPicker.ColorInfo(EmbeddedStringTable.ReadString(43779), blackColor));
			Controls.ColorSelector.SelectedIndex = 0;
			Controls.ExtraOptionLabel.Visible = true;
			Controls.ExtraOptionPanel.Visible = true;
			Controls.PrefixBox.Text = prefix;
			Controls.SuffixBox.Text = suffix;
			CheckRadioByIndex(Controls.RadioGroup, radioIndex);
		}

		internal void ShowSecondPage(string title, int firstIndex, int secondIndex, string firstDetail, int fourthIndex, string secondDetail, int alignIndex, string thirdDetail, int radioIndex, Color noFillColor, Color blackColor, int listKey)
		{
			FillStudyList(Controls.FirstIndex, 0, listKey);
			FillStudyList(Controls.SecondIndex, 7, listKey);
			FillStudyList(Controls.FourthIndex, 7, listKey);
			FillStudyList(Controls.AlignSelector, 7, listKey);
			Controls.TitleLabel.Text = title;
			Controls.FirstCaptionLabel.Text = EmbeddedStringTable.ReadString(44761);
			Controls.SecondCaptionLabel.Text = EmbeddedStringTable.ReadString(44784);
			Controls.ThirdCaptionLabel.Text = EmbeddedStringTable.ReadString(44811);
			Controls.FooterLabel.Text = EmbeddedStringTable.ReadString(44834);
			Controls.HeaderLabel.Text = EmbeddedStringTable.ReadString(44861);
			Controls.FourthCaptionLabel.Text = EmbeddedStringTable.ReadString(44884);
			Controls.TitleLabel.Visible = true;
			Controls.FirstCaptionLabel.Visible = true;
			Controls.SecondCaptionLabel.Visible = true;
			Controls.ThirdCaptionLabel.Visible = true;
			Controls.FooterLabel.Visible = true;
			Controls.HeaderLabel.Visible = true;
			Controls.FourthCaptionLabel.Visible = true;
			Controls.FirstDetailLabel.Visible = true;
			Controls.SecondDetailLabel.Visible = true;
			Controls.ThirdDetailLabel.Visible = true;
			Controls.FirstDetailLabel.Text = firstDetail;
			Controls.SecondDetailLabel.Text = secondDetail;
			Controls.ThirdDetailLabel.Text = thirdDetail;
			Controls.FirstIndex.Visible = true;
			Controls.FirstIndex.SelectedIndex = firstIndex;
			Controls.SecondIndex.Visible = true;
			Controls.SecondIndex.SelectedIndex = secondIndex;
			Controls.FourthIndex.Visible = true;
			Controls.FourthIndex.SelectedIndex = fourthIndex;
			Controls.AlignSelector.Visible = true;
			Controls.AlignSelector.SelectedIndex = alignIndex;
			Controls.ColorSelector.Items.Clear();
			Controls.ColorSelector.Items.Insert(0, new TestColorPicker.ColorPicker.ColorInfo(EmbeddedStringTable.ReadString(43762), noFillColor));
			Controls.ColorSelector.Items.Insert(1, new TestColorPicker.ColorPicker.ColorInfo(EmbeddedStringTable.ReadString(43779), blackColor));
			Controls.ColorSelector.SelectedIndex = 0;
			CheckRadioByIndex(Controls.RadioGroup, radioIndex);
		}

		/// <summary>
		/// Returns the index of the item matching position and code, or 0 when nothing matches.
		/// Items are cast to string, so a non-string item throws.
		/// </summary>
		private int FindMatchingItemIndex(int position, int code, ComboBox comboBox)
		{
			int num = 0;
			foreach (string item in comboBox.Items)
			{
				string text = item;
				char[] separator = new char[1] { '|' };
				string[] array = text.Split(separator);
				if (array.Length > 1)
				{
					// Each pipe-delimited item's first field is compared with position minus 4, so
					// position 10 matches items starting with "6". A non-numeric first field makes
					// Convert.ToInt32 throw.
					if (Convert.ToInt32(array[0]) != position - 4)
					{
						continue;
					}
					num = Convert.ToInt32(comboBox.Items.IndexOf(item));
				}
				if (array.Length > 2 && Convert.ToString(array[array.Length - 1]) != EmbeddedStringTable.ReadString(9531) && Convert.ToString(array[array.Length - 1]) != EmbeddedStringTable.ReadString(9039))
				{
					if (Convert.ToInt32(array[0]) != position - 4)
					{
						continue;
					}
					if (Convert.ToInt32(array[2]) != code)
					{
						continue;
					}
					// A match here on both position and code stops the search; any other match
					// only records the index and may be overwritten by a later item.
					num = Convert.ToInt32(comboBox.Items.IndexOf(item));
					break;
				}
				// Items with a single field, or whose last field is one of the two excluded
				// values, match by their own list index instead.
				if (Convert.ToInt32(comboBox.Items.IndexOf(item)) == position)
				{
					num = Convert.ToInt32(comboBox.Items.IndexOf(item));
				}
			}
			return num;
		}

		/// <summary>
		/// Maps the last part to 1, 0 or 2. An empty or null array is swallowed by the catch and
		/// yields 0.
		/// </summary>
		private byte GetSuffixCode(string[] parts)
		{
			byte result = 0;
			try
			{
				if (parts[parts.Length - 1] == EmbeddedStringTable.ReadString(9531))
				{
					result = 1;
				}
				else if (parts[parts.Length - 1] == EmbeddedStringTable.ReadString(9039))
				{
					result = 0;
				}
				else
				{
					result = 2;
				}
			}
			catch (Exception)
			{
			}
			return result;
		}
	}
}
