/*
 * Holds a one-byte Session, a DateTime and several flag bytes set between inline character blocks
 * of 20, 20 and 250 ANSI chars, all laid out in declaration order with no padding.
 */
using System;
using WeifenLuo.WinFormsUI.Docking;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using CalmeTra.Properties;
namespace ColorPickerUi
{
	[StructLayoutAttribute(LayoutKind.Sequential, Pack=1)]
	internal struct SessionRecord
	{
		public char Session;
		public DateTime Date;
		public byte IsOpen;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst=20)]
		public char[] Account;
		public byte Phase;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst=20)]
		public char[] Reference;
		public byte Step;
		public byte Mode;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst=250)]
		public char[] Notes;
	}
}
