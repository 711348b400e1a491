/*
 * Pairs a count and three flags with an array of ColorStyle entries. Nothing here ties Count to
 * Styles.Length.
 */
using WeifenLuo.WinFormsUI.Docking;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using CalmeTra.Properties;
namespace ColorPickerUi
{
	[StructLayoutAttribute(LayoutKind.Sequential, Pack=1)]
	internal struct GroupFlags
	{
		public int Count;
		public bool IsEnabled;
		public bool IsVisible;
		public bool IsLocked;
		public ColorStyle[] Styles;
	}
}
