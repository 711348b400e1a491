/*
 * Groups eleven nested records and a trailing string into one value type whose unmanaged layout
 * follows declaration order with no padding.
 */
using System;
using WeifenLuo.WinFormsUI.Docking;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using CalmeTra.Properties;
namespace ColorPickerUi
{
	/// <summary>
	/// Pack=1 places each field directly after the previous one, so reordering, inserting or
	/// resizing a field shifts every later offset.
	/// </summary>
	[StructLayoutAttribute(LayoutKind.Sequential, Pack=1)]
	internal struct CompositeRecord
	{
		public SubscriptionRecord Header;
		public NameRecord2 Name;
		public FlagPair Flags;
		public TickRecord Quote;
		public CalmeTra.LanmeNixSignalRecord TradeSignal;
		public SessionRecord Session;
		public ExtendedBlock Extended;
		public SignalBlock Signals;
		public SizedQuote Metrics;
		public CalmeTra.TEODDataReplyRecord Price;
		public IndexedFlag Marker;
		/// <summary>
		/// A string field makes the struct non-blittable, so marshaling must copy and convert it
		/// rather than pin it.
		/// </summary>
		public string Comment;
	}
}
