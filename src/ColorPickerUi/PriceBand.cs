/*
 * Marshals to thirteen unpadded bytes: Band at 0, Floor at 1, Spread at 5 and Sequence at 9.
 */
using WeifenLuo.WinFormsUI.Docking;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using CalmeTra.Properties;
namespace ColorPickerUi
{
	[StructLayoutAttribute(LayoutKind.Sequential, Pack=1)]
	internal struct PriceBand
	{
		public byte Band;
		public int Floor;
		public float Spread;
		public int Sequence;
	}
}
