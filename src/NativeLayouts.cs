/*
 * Declares fixed binary layouts as plain structs, whose field order and widths decide their byte
 * image when marshaled or copied as raw memory. Six of the eight carry Pack = 1, so their fields
 * sit back to back with no padding. StatusRecord and LayoutRecord take the default sequential
 * layout with natural alignment instead. UInt32Pair and RecordHeader are nested inside
 * ExtendedRecord, ExtendedInfo and WrappedHeader, so resizing either one shifts every later offset
 * in those structs.
 */
using System.Runtime.InteropServices;

internal static class NativeLayouts
{
    /// <summary>
    /// 20 bytes with no padding: two ushorts, three uints, then two ushorts. Length is at offset 4,
    /// Offset at 8, Checksum at 12 and Flags at 16.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct RecordHeader
    {
        public ushort Major;
        public ushort Minor;
        public uint Length;
        public uint Offset;
        public uint Checksum;
        public ushort Flags;
        public ushort Reserved;
    }

    /// <summary>
    /// 224 bytes: Kind, Tag and Mode fill 4 bytes, nine uints reach 40, six ushorts reach 52, four
    /// uints reach 68, Level and Side reach 72, six uints reach 96, and the sixteen 8-byte pairs
    /// fill the rest from offset 96.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct ExtendedRecord
    {
        public ushort Kind;
        public byte Tag;
        public byte Mode;
        public uint Size1;
        public uint Size2;
        public uint Count;
        public uint Stride;
        public uint BaseValue;
        public uint Limit;
        public uint Head;
        public uint Tail;
        public uint Capacity;
        public ushort Width;
        public ushort Height;
        public ushort Left;
        public ushort Top;
        public ushort Right;
        public ushort Bottom;
        public uint Price;
        public uint Volume;
        public uint Bid;
        public uint Ask;
        public ushort Level;
        public ushort Side;
        public uint Time;
        public uint Date;
        public uint Sequence;
        public uint Revision;
        public uint Hash;
        public uint Signature;
        public UInt32Pair FirstPair;
        public UInt32Pair SecondPair;
        public UInt32Pair ThirdPair;
        public UInt32Pair FourthPair;
        public UInt32Pair FifthPair;
        public UInt32Pair SixthPair;
        public UInt32Pair SeventhPair;
        public UInt32Pair EighthPair;
        public UInt32Pair NinthPair;
        public UInt32Pair TenthPair;
        public UInt32Pair EleventhPair;
        public UInt32Pair TwelfthPair;
        public UInt32Pair ThirteenthPair;
        public UInt32Pair FourteenthPair;
        public UInt32Pair FifteenthPair;
        public UInt32Pair SixteenthPair;
    }

    /// <summary>
    /// Without a StructLayout attribute the default sequential layout aligns each field naturally.
    /// Ticks comes first and every later field already falls on its own boundary, so the struct is
    /// 40 bytes with Payload at 36; inserting a field can add padding.
    /// </summary>
    public struct StatusRecord
    {
        public long Ticks;
        public uint Flags;
        public uint Low;
        public uint High;
        public uint Open;
        public uint Close;
        public uint Extra;
        public ushort Code;
        public ushort Index;
        public uint Payload;
    }

    /// <summary>
    /// Thirty ushort slots fill 60 bytes, so Checksum sits at offset 60 in a 64-byte image.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct CodeTable
    {
        public ushort Slot00;
        public ushort Slot01;
        public ushort Slot02;
        public ushort Slot03;
        public ushort Slot04;
        public ushort Slot05;
        public ushort Slot06;
        public ushort Slot07;
        public ushort Slot08;
        public ushort Slot09;
        public ushort Slot10;
        public ushort Slot11;
        public ushort Slot12;
        public ushort Slot13;
        public ushort Slot14;
        public ushort Slot15;
        public ushort Slot16;
        public ushort Slot17;
        public ushort Slot18;
        public ushort Slot19;
        public ushort Slot20;
        public ushort Slot21;
        public ushort Slot22;
        public ushort Slot23;
        public ushort Slot24;
        public ushort Slot25;
        public ushort Slot26;
        public ushort Slot27;
        public ushort Slot28;
        public ushort Slot29;
        public uint Checksum;
    }

    /// <summary>
    /// Low occupies the first 4 bytes and High the next 4, for 8 bytes per pair.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct UInt32Pair
    {
        public uint Low;
        public uint High;
    }

    /// <summary>
    /// Default sequential layout again; every field lands on a 4-byte boundary, giving 40 bytes.
    /// </summary>
    public struct LayoutRecord
    {
        public uint Id;
        public uint Seq;
        public ushort Kind;
        public ushort Flags;
        public uint Offset;
        public uint Length;
        public uint Start;
        public uint End;
        public uint Stamp;
        public uint Hash;
        public uint Tail;
    }

    /// <summary>
    /// Count takes the first 4 bytes, so the nested 20-byte header starts at offset 4 and the whole
    /// struct is 24 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct WrappedHeader
    {
        public uint Count;
        public RecordHeader Header;
    }

    /// <summary>
    /// 240 bytes. It matches ExtendedRecord's field widths only through offset 8. The ulong Stamp
    /// at 24 and the 64-bit Time, Date, Sequence and Revision fields move its pairs to start at
    /// offset 112 rather than 96.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct ExtendedInfo
    {
        public ushort Kind;
        public byte Tag;
        public byte Mode;
        public uint Size;
        public uint Offset;
        public uint Count;
        public uint BaseValue;
        public uint Limit;
        public ulong Stamp;
        public uint Head;
        public uint Tail;
        public ushort Width;
        public ushort Height;
        public ushort Left;
        public ushort Top;
        public ushort Right;
        public ushort Bottom;
        public uint Price;
        public uint Volume;
        public uint Bid;
        public uint Ask;
        public ushort Level;
        public ushort Side;
        public ulong Time;
        public ulong Date;
        public ulong Sequence;
        public ulong Revision;
        public uint Hash;
        public uint Signature;
        public UInt32Pair FirstPair;
        public UInt32Pair SecondPair;
        public UInt32Pair ThirdPair;
        public UInt32Pair FourthPair;
        public UInt32Pair FifthPair;
        public UInt32Pair SixthPair;
        public UInt32Pair SeventhPair;
        public UInt32Pair EighthPair;
        public UInt32Pair NinthPair;
        public UInt32Pair TenthPair;
        public UInt32Pair EleventhPair;
        public UInt32Pair TwelfthPair;
        public UInt32Pair ThirteenthPair;
        public UInt32Pair FourteenthPair;
        public UInt32Pair FifteenthPair;
        public UInt32Pair SixteenthPair;
    }
}
