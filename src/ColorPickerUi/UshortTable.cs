using System.Runtime.InteropServices;
namespace ColorPickerUi
{
	[StructLayoutAttribute(LayoutKind.Sequential, Pack=1)]
	internal struct UshortTable
	{
		public ushort FirstIndex;
		public ushort SecondIndex;
		public ushort ThirdIndex;
		public ushort FourthIndex;
		public ushort FifthComboIndex;
		public ushort AlignSelector;
		public ushort BarSpacing;
		public ushort ChoiceEight;
		public ushort ChoiceNine;
		public ushort ChoiceTen;
		public ushort ActionSelector;
		public ushort ColorIndex;
		public ushort ChannelIndex;
		public ushort NinthIndex;
		public ushort FifteenthIndex;
		public ushort SixteenthIndex;
		public ushort SeventeenthIndex;
		public ushort EighteenthIndex;
		public ushort NineteenthIndex;
		public ushort TwentiethIndex;
	}
}
