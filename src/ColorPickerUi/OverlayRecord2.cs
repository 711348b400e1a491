/*
 * Places every field at an explicit byte offset. The leading fields run from 0 to 48, and seven
 * different structs all start at offset 49 and share the same bytes.
 */
using WeifenLuo.WinFormsUI.Docking;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using CalmeTra.Properties;
namespace ColorPickerUi
{
	[StructLayoutAttribute(LayoutKind.Explicit, Pack=1)]
	internal struct OverlayRecord2
	{
		[FieldOffsetAttribute(0)]
		public int Number;
		[FieldOffsetAttribute(4)]
		public byte Code;
		[FieldOffsetAttribute(5)]
		public byte Flag1;
		[FieldOffsetAttribute(6)]
		public byte Flag2;
		[FieldOffsetAttribute(7)]
		public ushort Port;
		/// <summary>
		/// The next field is at 13 because a bool marshals as a four-byte BOOL, so IsReady covers
		/// offsets 9 to 12. IsClosed at 17 follows the same rule.
		/// </summary>
		[FieldOffsetAttribute(9)]
		public bool IsReady;
		[FieldOffsetAttribute(13)]
		public int Count;
		[FieldOffsetAttribute(17)]
		public bool IsClosed;
		[FieldOffsetAttribute(21)]
		public int Sample1;
		[FieldOffsetAttribute(25)]
		public int Sample2;
		[FieldOffsetAttribute(29)]
		public byte Status1;
		[FieldOffsetAttribute(30)]
		public byte Status2;
		[FieldOffsetAttribute(31)]
		public byte Status3;
		[FieldOffsetAttribute(32)]
		public byte Status4;
		[FieldOffsetAttribute(33)]
		public int Total1;
		[FieldOffsetAttribute(37)]
		public int Total2;
		[FieldOffsetAttribute(41)]
		public int Total3;
		[FieldOffsetAttribute(45)]
		public int Total4;
		/// <summary>
		/// Pair, Alt, Extra, LeftSpread, RightSpread, Stamp and Block overlap, so writing one
		/// changes what the others read. The struct's size is 49 bytes plus the size of the largest
		/// of them.
		/// </summary>
		[FieldOffsetAttribute(49)]
		public RangePair Pair;
		[FieldOffsetAttribute(49)]
		public PriceBandRecord Alt;
		[FieldOffsetAttribute(49)]
		public GridRecord Extra;
		[FieldOffsetAttribute(49)]
		public PriceLadderRecord LeftSpread;
		[FieldOffsetAttribute(49)]
		public PriceLadderRecord RightSpread;
		[FieldOffsetAttribute(49)]
		public DepthLadderRecord Stamp;
		[FieldOffsetAttribute(49)]
		public FlagBlock Block;
	}
}
