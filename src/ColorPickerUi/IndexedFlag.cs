/*
 * Marshals to five unpadded bytes: a four-byte Index at offset 0 and Flag at offset 4.
 */
using System;
using WeifenLuo.WinFormsUI.Docking;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using CalmeTra.Properties;
namespace ColorPickerUi
{
	[StructLayoutAttribute(LayoutKind.Sequential, Pack=1)]
	internal struct IndexedFlag
	{
		internal int Index;
		internal byte Flag;
	}
}
