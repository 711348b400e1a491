// Stand-in for the TestColorPicker library's ColorPicker: an owner-drawn combo box of named colours.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace TestColorPicker
{
	public class ColorPicker : ComboBox
	{
		public class ColorInfo
		{
			private string text;
			private Color color;

			public ColorInfo(string text, Color color)
			{
				this.text = text;
				this.color = color;
			}

			public string Text
			{
				get { return text; }
			}

			public Color Color
			{
				get { return color; }
			}
		}

		public ColorPicker()
		{
			DrawMode = DrawMode.OwnerDrawFixed;
			DropDownStyle = ComboBoxStyle.DropDownList;
		}

		public void AddStandardColors()
		{
			Items.Clear();
			foreach (KnownColor known in Enum.GetValues(typeof(KnownColor)))
			{
				Color color = Color.FromKnownColor(known);
				if (!color.IsSystemColor && color.A == 255)
				{
					Items.Add(new ColorInfo(color.Name, color));
				}
			}
		}

		public new ColorInfo SelectedItem
		{
			get { return base.SelectedItem as ColorInfo; }
			set { base.SelectedItem = value; }
		}

		public new string SelectedText
		{
			get { return SelectedItem == null ? string.Empty : SelectedItem.Text; }
			set
			{
				for (int i = 0; i < Items.Count; i++)
				{
					ColorInfo info = Items[i] as ColorInfo;
					if (info != null && string.Compare(info.Text, value, StringComparison.OrdinalIgnoreCase) == 0)
					{
						SelectedIndex = i;
						return;
					}
				}
			}
		}

		public new Color SelectedValue
		{
			get { return SelectedItem == null ? Color.Empty : SelectedItem.Color; }
			set
			{
				for (int i = 0; i < Items.Count; i++)
				{
					ColorInfo info = Items[i] as ColorInfo;
					if (info != null && info.Color.ToArgb() == value.ToArgb())
					{
						SelectedIndex = i;
						return;
					}
				}
			}
		}

		protected override void OnDrawItem(DrawItemEventArgs e)
		{
			e.DrawBackground();
			if (e.Index >= 0)
			{
				ColorInfo info = Items[e.Index] as ColorInfo;
				if (info != null)
				{
					Rectangle swatch = new Rectangle(e.Bounds.Left + 2, e.Bounds.Top + 2, 2 * e.Bounds.Height, e.Bounds.Height - 5);
					using (SolidBrush brush = new SolidBrush(info.Color))
					{
						e.Graphics.FillRectangle(brush, swatch);
					}
					e.Graphics.DrawRectangle(Pens.Black, swatch);
					TextRenderer.DrawText(e.Graphics, info.Text, e.Font, new Point(swatch.Right + 4, e.Bounds.Top + 1), e.ForeColor);
				}
			}
			e.DrawFocusRectangle();
			base.OnDrawItem(e);
		}
	}
}
