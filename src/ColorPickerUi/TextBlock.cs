/*
 * Puts a flag byte before each of two inline text blocks: Title fills offsets 1 to 40, Flag2 is at
 * 41, and Caption fills 42 to 71.
 */
using WeifenLuo.WinFormsUI.Docking;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using CalmeTra.Properties;
namespace ColorPickerUi
{
	[StructLayoutAttribute(LayoutKind.Sequential, Pack=1)]
	internal struct TextBlock
	{
		public byte Flag1;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst=40)]
		public char[] Title;
		public byte Flag2;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst=30)]
		public char[] Caption;
	}
}
