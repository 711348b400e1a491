/*
 * Marshals to thirteen bytes: a one-byte Code, then Number, Hour and Minute at offsets 1, 5 and 9.
 */
using WeifenLuo.WinFormsUI.Docking;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using CalmeTra.Properties;
namespace ColorPickerUi
{
	[StructLayoutAttribute(LayoutKind.Sequential, Pack=1)]
	internal struct TimedRecord
	{
		public char Code;
		public int Number;
		public int Hour;
		public int Minute;
	}
}
