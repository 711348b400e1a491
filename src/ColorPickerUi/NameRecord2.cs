/*
 * An id and a 16-bit tag come before 60 inline bytes of text at offset 6; 59 of those bytes hold
 * characters and one holds the terminating null.
 */
using WeifenLuo.WinFormsUI.Docking;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using CalmeTra.Properties;
namespace ColorPickerUi
{
	[StructLayoutAttribute(LayoutKind.Sequential, Pack=1)]
	internal struct NameRecord2
	{
		public int Id;
		public ushort Tag;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst=60)]
		public string Text;
	}
}
