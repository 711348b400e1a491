/*
 * Packs routing bytes, three 16-bit values, a quantity and three fixed text blocks with no
 * padding, then ends with a TaggedRecord. Quantity sits at offset 9 and Symbol at 34.
 */
using WeifenLuo.WinFormsUI.Docking;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using CalmeTra.Properties;
namespace ColorPickerUi
{
	[StructLayoutAttribute(LayoutKind.Sequential, Pack=1)]
	internal struct OrderRecord
	{
		public byte Route;
		public byte Side;
		public char Venue;
		public ushort Lot;
		public ushort Depth;
		public ushort Tier;
		public int Quantity;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst=20)]
		public char[] Comment;
		public byte Priority;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst=15)]
		public char[] Symbol;
		/// <summary>
		/// Account starts at offset 49 and keeps 20 bytes: 19 characters plus the terminating null.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst=20)]
		public string Account;
		public byte Settled;
		public TaggedRecord Meta;
	}
}
