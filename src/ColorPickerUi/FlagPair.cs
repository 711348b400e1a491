/*
 * Marshals to four unpadded bytes: two one-byte ANSI chars, then a 16-bit Rank at offset 2.
 */
using WeifenLuo.WinFormsUI.Docking;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using CalmeTra.Properties;
namespace ColorPickerUi
{
	[StructLayoutAttribute(LayoutKind.Sequential, Pack=1)]
	internal struct FlagPair
	{
		public char Code;
		public char Suffix;
		public ushort Rank;
	}
}
