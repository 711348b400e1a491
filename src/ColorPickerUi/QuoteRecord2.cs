/*
 * Interleaves single bytes with inline character blocks of 15, 10 and 15 bytes. Without padding,
 * Price lands at offset 27, Volume at 31 and Name at 36, for 51 bytes.
 */
using System;
using WeifenLuo.WinFormsUI.Docking;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using CalmeTra.Properties;
namespace ColorPickerUi
{
	[StructLayoutAttribute(LayoutKind.Sequential, Pack=1)]
	internal struct QuoteRecord2
	{
		public byte Kind;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst=15)]
		public char[] Symbol;
		public byte Flags;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst=10)]
		public char[] Code;
		public int Price;
		public int Volume;
		public byte Level;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst=15)]
		public char[] Name;
	}
}
