/*
 * Starts with a ten-byte KeyRange, so Checksum sits at offset 10 and the 19-byte Payload fills
 * offsets 11 to 29.
 */
using System;
using WeifenLuo.WinFormsUI.Docking;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using CalmeTra.Properties;
namespace ColorPickerUi
{
	[StructLayoutAttribute(LayoutKind.Sequential, Pack=1)]
	internal struct NestedBlock
	{
		public KeyRange Range;
		public byte Checksum;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst=19)]
		public char[] Payload;
	}
}
