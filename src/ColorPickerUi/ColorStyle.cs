/*
 * Bundles a label, two colors, a bold flag and a set of widths. Widths is an array reference, so
 * copies of the struct share one array.
 */
using WeifenLuo.WinFormsUI.Docking;
using System.Runtime.InteropServices;
using System.Drawing;
using System.Windows.Forms;
using CalmeTra.Properties;
namespace ColorPickerUi
{
	[StructLayoutAttribute(LayoutKind.Sequential, Pack=1)]
	internal struct ColorStyle
	{
		public string Label;
		public Color ForeColor;
		public Color BackColor;
		public bool Bold;
		public float[] Widths;
	}
}
