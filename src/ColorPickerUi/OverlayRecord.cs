using System.Runtime.InteropServices;
namespace ColorPickerUi
{
	// One 30-byte IQS broadcast record: 10-byte header, then a 20-byte payload read per Selector.
	[StructLayoutAttribute(LayoutKind.Explicit, Pack=1)]
	internal struct OverlayRecord
	{
		[FieldOffsetAttribute(0)]
		public byte Marker;
		[FieldOffsetAttribute(1)]
		public int LeadingInt;
		[FieldOffsetAttribute(5)]
		public int TrailingInt;
		[FieldOffsetAttribute(9)]
		public byte Selector;

		// 'A' trade
		[FieldOffsetAttribute(10)]
		public float Scalar;
		[FieldOffsetAttribute(14)]
		public int Counter;
		[FieldOffsetAttribute(18)]
		public int Offset;
		[FieldOffsetAttribute(22)]
		public float Weight;
		[FieldOffsetAttribute(26)]
		public int Checksum;

		// 'B'..'F' depth
		[FieldOffsetAttribute(10)]
		public float RawScalar;
		[FieldOffsetAttribute(14)]
		public int RawCounter;
		[FieldOffsetAttribute(18)]
		public ushort RawShort;
		[FieldOffsetAttribute(20)]
		public float RawAngle;
		[FieldOffsetAttribute(24)]
		public int RawOffset;
		[FieldOffsetAttribute(28)]
		public ushort RawFlags;

		// 'G'
		[FieldOffsetAttribute(10)]
		public float PitchValue;
		[FieldOffsetAttribute(14)]
		public float RollValue;
		[FieldOffsetAttribute(18)]
		public float YawValue;
		[FieldOffsetAttribute(22)]
		public float HeadingValue;

		// 'g'
		[FieldOffsetAttribute(10)]
		public float TiltValue;
		[FieldOffsetAttribute(14)]
		public float TwistValue;

		// 'H' index, in the slots of 'A'
		[FieldOffsetAttribute(10)]
		public float LiftValue;
		[FieldOffsetAttribute(14)]
		public int LiftCount;
		[FieldOffsetAttribute(18)]
		public int LiftOffset;
		[FieldOffsetAttribute(22)]
		public float LiftScale;

		// 'I', 'i'
		[FieldOffsetAttribute(10)]
		public ushort PortA;
		[FieldOffsetAttribute(12)]
		public ushort PortB;
		[FieldOffsetAttribute(14)]
		public ushort PortC;
		[FieldOffsetAttribute(16)]
		public int PortWide;
		[FieldOffsetAttribute(20)]
		public int PortSpan;
		[FieldOffsetAttribute(24)]
		public ushort PortFlagA;

		// 'm'
		[FieldOffsetAttribute(10)]
		public int WordA;
		[FieldOffsetAttribute(14)]
		public int WordB;
		[FieldOffsetAttribute(18)]
		public int WordC;

		// 'p'
		[FieldOffsetAttribute(10)]
		public short ShortE;

		// 'q'
		[FieldOffsetAttribute(10)]
		public int LongA;
		[FieldOffsetAttribute(14)]
		public short ShortF;
		[FieldOffsetAttribute(16)]
		public short ShortG;
		[FieldOffsetAttribute(18)]
		public short ShortH;
		[FieldOffsetAttribute(20)]
		public short ShortI;
		[FieldOffsetAttribute(22)]
		public uint UnsignedC;
		[FieldOffsetAttribute(26)]
		public float RealD;

		// 's'
		[FieldOffsetAttribute(10)]
		public short ShortK;
		[FieldOffsetAttribute(12)]
		public short ShortL;

		// 't'
		[FieldOffsetAttribute(10)]
		public float FloatA;
		[FieldOffsetAttribute(14)]
		public int FloatCount;
		[FieldOffsetAttribute(18)]
		public int FloatTail;
		[FieldOffsetAttribute(22)]
		public float FloatB;
		[FieldOffsetAttribute(26)]
		public int FloatFlags;

		// 'W'
		[FieldOffsetAttribute(10)]
		public float RealA;
		[FieldOffsetAttribute(14)]
		public float RealB;
		[FieldOffsetAttribute(18)]
		public int RealCount;

		// 'X'
		[FieldOffsetAttribute(10)]
		public uint UnsignedA;
		[FieldOffsetAttribute(14)]
		public uint UnsignedB;
		[FieldOffsetAttribute(18)]
		public int BlockA;
		[FieldOffsetAttribute(22)]
		public int BlockB;
		[FieldOffsetAttribute(26)]
		public int BlockC;

		// 'Y'
		[FieldOffsetAttribute(10)]
		public byte BitsA;

		// 'y' (byte 10: exchange)
		[FieldOffsetAttribute(11)]
		public byte NarrowB;
		[FieldOffsetAttribute(12)]
		public byte NarrowC;
		[FieldOffsetAttribute(13)]
		public byte NarrowD;

		// 'Z'
		[FieldOffsetAttribute(10)]
		public int IndexBase;
		[FieldOffsetAttribute(14)]
		public float IndexScale;
		[FieldOffsetAttribute(18)]
		public int IndexA;

		// 'z'
		[FieldOffsetAttribute(10)]
		public float GainA;
		[FieldOffsetAttribute(14)]
		public float GainB;
		[FieldOffsetAttribute(18)]
		public float GainC;
		[FieldOffsetAttribute(22)]
		public float GainD;
		[FieldOffsetAttribute(26)]
		public float GainE;
	}
}
