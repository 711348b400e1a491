/*
 * Has no padding: Number is at 1, Bid at 5 and Side at 7, then three 16-bit values start at 8,
 * Fraction is at 14 and Total at 18, for 22 bytes.
 */
using WeifenLuo.WinFormsUI.Docking;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using CalmeTra.Properties;
namespace ColorPickerUi
{
	[StructLayoutAttribute(LayoutKind.Sequential, Pack=1)]
	internal struct TickRecord
	{
		public char Code;
		public int Number;
		public ushort Bid;
		public char Side;
		public ushort Depth;
		public ushort Spread;
		public ushort Lot;
		public float Fraction;
		public int Total;
	}
}
