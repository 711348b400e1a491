using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace ColorPickerUi
{
    /// <summary>
    /// Offsets are fixed byte positions, so moving or resizing a field shifts what is read at every
    /// later offset. Each bool has a four-byte slot before the next field.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Pack=1)]
    internal struct PackedRecord
    {
        [FieldOffset(0)] public byte Byte0;
        [FieldOffset(1)] public byte Byte1;
        [FieldOffset(2)] public byte Byte2;
        [FieldOffset(3)] public byte Byte3;
        [FieldOffset(4)] public byte Byte4;
        [FieldOffset(5)] public byte Byte5;
        [FieldOffset(6)] public byte Byte6;
        [FieldOffset(7)] public byte Byte7;
        [FieldOffset(8)] public byte Byte8;
        [FieldOffset(9)] public byte Byte9;
        [FieldOffset(10)] public bool Flag10;
        [FieldOffset(14)] public bool Flag14;
        [FieldOffset(18)] public int Int18;
        [FieldOffset(22)] public int Int22;
        [FieldOffset(26)] public int Int26;
        [FieldOffset(30)] public int Int30;
        [FieldOffset(34)] public bool Flag34;
        [FieldOffset(38)] public float Single38;
        [FieldOffset(42)] public float Single42;
        [FieldOffset(46)] public byte Byte46;
        /// <summary>
        /// The next field starts at 87, so this table has at most 40 bytes.
        /// </summary>
        [FieldOffset(47)] public UshortTable Header47;
        [FieldOffset(87)] public byte Byte87;
        [FieldOffset(88)] public int Int88;
        [FieldOffset(92)] public int StudyType;
        [FieldOffset(96)] public byte Byte96;
        [FieldOffset(97)] public byte Byte97;
        [FieldOffset(98)] public byte Byte98;
        [FieldOffset(99)] public byte Byte99;
        [FieldOffset(100)] public int Int100;
        [FieldOffset(104)] public int Int104;
        [FieldOffset(108)] public UshortTable Header108;
        [FieldOffset(149)] public ByteTable Trade149;
        [FieldOffset(170)] public byte Byte170;
        [FieldOffset(171)] public Buffer50 TitleBuffer;
        [FieldOffset(221)] public byte Byte221;
        [FieldOffset(222)] public Buffer20 CodeBuffer;
        [FieldOffset(242)] public byte Byte242;
        /// <summary>
        /// All eight variants overlay the same bytes from 243, and writing one overwrites the
        /// others. Read only the variant the record was filled as.
        /// </summary>
        [FieldOffset(243)] public QuoteRecord Variant243A;
        [FieldOffset(243)] public TimedRecord2 Variant243B;
        [FieldOffset(243)] public FlaggedRecord Variant243C;
        [FieldOffset(243)] public Metrics Variant243D;
        [FieldOffset(243)] public PriceBand Variant243E;
        [FieldOffset(243)] public MeasurementSet Variant243F;
        [FieldOffset(243)] public FloatRecord Variant243G;
        [FieldOffset(243)] public LegacyQuoteRecord Variant243H;

        /// <summary>
        /// Size reserves 20 bytes; Value only marks the first of them for pointer access.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Size=20)]
        [System.Runtime.CompilerServices.UnsafeValueType]
        public struct Buffer20
        {
            public byte Value;
        }

        [StructLayout(LayoutKind.Sequential, Size=50)]
        [System.Runtime.CompilerServices.UnsafeValueType]
        public struct Buffer50
        {
            public byte Value;
        }

        /// <summary>
        /// Returns all 50 bytes as chars, one per byte, with no trimming at a zero byte.
        /// </summary>
        public unsafe char[] Title
        {
            get {
                char[] text = new char[50];
                fixed (byte* ptr = &TitleBuffer.Value) {
                    var ptr2 = ptr;
                    for (int i = 0; i < text.Length; i++) {
                        text[i] = (char)(*(ptr2++));
                    }
                }
                return text;
            }
            // Value must hold at most 50 chars. Each char is cut to its low byte, and bytes past
            // value's length keep their previous contents.
            set {
                char[] array = value;
                fixed (byte* ptr = &TitleBuffer.Value) {
                    byte* ptr2 = ptr;
                    for (int i = 0; i < array.Length; i++) {
                        *(ptr2++) = (byte)array[i];
                    }
                }
            }
        }
        public unsafe char[] Code
        {
            get {
                char[] text = new char[20];
                fixed (byte* ptr = &CodeBuffer.Value) {
                    var ptr2 = ptr;
                    for (int i = 0; i < text.Length; i++) {
                        text[i] = (char)(*(ptr2++));
                    }
                }
                return text;
            }
            // Same rules as Title, with a limit of 20 chars.
            set {
                char[] array = value;
                fixed (byte* ptr = &CodeBuffer.Value) {
                    byte* ptr2 = ptr;
                    for (int i = 0; i < array.Length; i++) {
                        *(ptr2++) = (byte)array[i];
                    }
                }
            }
        }
    }
}
