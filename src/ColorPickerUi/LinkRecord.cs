/*
 * Places a CalmeTra.THeaderRecord first, followed by two one-byte chars and two one-byte flags,
 * four bytes in all after the header.
 */
using WeifenLuo.WinFormsUI.Docking;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using CalmeTra.Properties;
namespace ColorPickerUi
{
	[StructLayoutAttribute(LayoutKind.Sequential, Pack=1)]
	internal struct LinkRecord
	{
		public CalmeTra.THeaderRecord Header;
		public char Code;
		public char Suffix;
		public byte IsPrimary;
		public byte IsSecondary;
	}
}
