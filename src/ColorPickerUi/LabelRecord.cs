/*
 * Code (1 byte), Start (4), Group (1) and Text (12) add up to 1+4+1+12 = 18, which matches the
 * declared Size. Text keeps at most 11 characters plus the null.
 */
using WeifenLuo.WinFormsUI.Docking;
using System.Runtime.InteropServices;
using System.Drawing;
using System.Windows.Forms;
using CalmeTra.Properties;
namespace ColorPickerUi
{
	[StructLayoutAttribute(LayoutKind.Sequential, Pack=1, Size=18)]
	internal struct LabelRecord
	{
		public char Code;
		public int Start;
		public byte Group;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst=12)]
		public string Text;
	}
}
