using System.Runtime.InteropServices;
namespace ColorPickerUi
{
	[StructLayoutAttribute(LayoutKind.Sequential, Pack=1)]
	internal struct CharCell
	{
		public char Symbol;
	}
}
