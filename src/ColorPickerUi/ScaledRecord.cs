/*
 * Two one-byte chars push Number to offset 2 and Level to 6. The four floats fill offsets 10
 * through 25, and Volume sits at 26.
 */
using WeifenLuo.WinFormsUI.Docking;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using CalmeTra.Properties;
namespace ColorPickerUi
{
	[StructLayoutAttribute(LayoutKind.Sequential, Pack=1)]
	internal struct ScaledRecord
	{
		public char Code;
		public char Suffix;
		public int Number;
		public int Level;
		public float Open;
		public float High;
		public float Low;
		public float Close;
		public int Volume;
	}
}
