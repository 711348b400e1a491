using System.Runtime.InteropServices;
namespace ColorPickerUi
{
	// Intraday history request (type 5): the layout of TimedRecord.
	[StructLayoutAttribute(LayoutKind.Sequential, Pack=1)]
	internal struct SyncRecord
	{
		public char Exch;
		public int ScripCode;
		public int _Time;
		public int Refresh;
	}
}
