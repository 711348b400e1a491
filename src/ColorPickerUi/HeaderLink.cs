/*
 * Follows a CalmeTra.THeaderRecord directly with a one-byte Code and then a four-byte Index, with
 * no padding.
 */
using System;
using WeifenLuo.WinFormsUI.Docking;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using CalmeTra.Properties;
namespace ColorPickerUi
{
	[StructLayoutAttribute(LayoutKind.Sequential, Pack=1)]
	internal struct HeaderLink
	{
		public CalmeTra.THeaderRecord Header;
		public char Code;
		public int Index;
	}
}
