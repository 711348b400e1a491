/*
 * Holds one unpadded record of mixed fields. With Pack=1 and the default ANSI character set, each
 * field follows the previous one directly and each char takes one byte, so the record marshals to
 * 102 bytes.
 */
using System;
using System.ComponentModel;
using WeifenLuo.WinFormsUI.Docking;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using CalmeTra.Properties;
namespace ColorPickerUi
{
	[StructLayoutAttribute(LayoutKind.Sequential, Pack=1)]
	internal struct BarRecord
	{
		public char Marker;
		public int Sequence;
		public byte Group;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst=12)]
		public string Code;
		public int Tick;
		public byte IsActive;
		public byte Mode;
		public int Count;
		public float Weight;
		public ushort Port;
		public long Timestamp;
		public byte Type;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst=50)]
		public string Description;
		public byte Channel;
		public float Ratio;
		public int Offset;
	}
}
