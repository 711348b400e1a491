/*
 * ActionCallback is a delegate that takes no arguments and returns nothing. SizedQuote places an
 * int Level, four floats and an int Volume end to end.
 */
using WeifenLuo.WinFormsUI.Docking;
using System.Runtime.InteropServices;
using System.Drawing;
using System.Windows.Forms;
using CalmeTra.Properties;
namespace ColorPickerUi
{
	internal delegate void ActionCallback();

	[StructLayoutAttribute(LayoutKind.Sequential, Pack=1, Size=22)]
	internal struct SizedQuote
	{
		public int Level;
		public float Open;
		public float High;
		public float Low;
		public float Close;
		public int Volume;
	}
}
