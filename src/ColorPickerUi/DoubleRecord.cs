/*
 * Packs an id, five 16-bit values and several doubles with no padding. Open therefore sits
 * unaligned at offset 14, and the record spans 62 bytes.
 */
using WeifenLuo.WinFormsUI.Docking;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using CalmeTra.Properties;
namespace ColorPickerUi
{
	[StructLayoutAttribute(LayoutKind.Sequential, Pack=1)]
	internal struct DoubleRecord
	{
		public int Id;
		public ushort Port1;
		public ushort Port2;
		public ushort Port3;
		public ushort Port4;
		public ushort Port5;
		public double Open;
		public double High;
		public double Low;
		public int Hour;
		public int Minute;
		public double Close;
		public double Settlement;
	}
}
