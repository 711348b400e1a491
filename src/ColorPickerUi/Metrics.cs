/*
 * Holds nine numeric fields with no padding. IsValid marshals as a four-byte BOOL at offset 13, so
 * Ratio starts at 17 and the record ends at byte 33.
 */
using WeifenLuo.WinFormsUI.Docking;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using CalmeTra.Properties;
namespace ColorPickerUi
{
	[StructLayoutAttribute(LayoutKind.Sequential, Pack=1)]
	internal struct Metrics
	{
		public int Minimum;
		public int Maximum;
		public byte Scale;
		public int Offset;
		public bool IsValid;
		public float Ratio;
		public float Weight;
		public int Sequence;
		public int Total;
	}
}
