/*
 * Marshals to ten unpadded bytes: Code at 0, Start at 1, End at 5 and Separator at 9.
 */
using WeifenLuo.WinFormsUI.Docking;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using CalmeTra.Properties;
namespace ColorPickerUi
{
	[StructLayoutAttribute(LayoutKind.Sequential, Pack=1)]
	internal struct KeyRange
	{
		public char Code;
		public int Start;
		public int End;
		public char Separator;
	}
}
