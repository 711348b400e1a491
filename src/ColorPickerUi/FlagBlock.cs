/*
 * Puts three one-byte flags directly after a PriceLevelRecord, with no padding between them.
 */
using System;
using WeifenLuo.WinFormsUI.Docking;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using CalmeTra.Properties;
namespace ColorPickerUi
{
	[StructLayoutAttribute(LayoutKind.Sequential, Pack=1)]
	internal struct FlagBlock
	{
		public PriceLevelRecord Range;
		public byte Flag1;
		public byte Flag2;
		public byte Flag3;
	}
}
