/*
 * Lays out two inline character blocks and three small numbers with no padding: Symbol begins at
 * offset 22 and Rank at 38, for 40 bytes.
 */
using WeifenLuo.WinFormsUI.Docking;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using CalmeTra.Properties;
namespace ColorPickerUi
{
	[StructLayoutAttribute(LayoutKind.Sequential, Pack=1)]
	internal struct CodeRecord
	{
		[MarshalAs(UnmanagedType.ByValArray, SizeConst=20)]
		public char[] Comment;
		public byte Side;
		public byte Enabled;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst=15)]
		public char[] Symbol;
		public byte Priority;
		public ushort Rank;
	}
}
