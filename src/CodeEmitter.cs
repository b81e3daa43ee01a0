public partial class CodeEmitter {

    private void ReplayLastRecord() {
        short index = source.ReadInt16Negated();
        Operand2 record = channel.GetAt(index);
        // The copy is stacked before the integer is read and pushed, so the integer ends up on
        // top.
        channel.Add(record.Copy());
        int value = source.ReadUInt32Offset();
        channel.Add(new IntValue(value));
    }

    private void SendSignedByte() {
        byte value = source.ReadByteStepped();
        // The cast keeps the bit pattern, so bytes above 127 become negative values.
        channel.Add(new SByteValue((sbyte)value));
    }

    private void SendUnsignedShort() {
        short a = source.ReadInt164();
        // The cast keeps the bits, so negative shorts become values from 32768 to 65535.
        channel.Add(new UShortValue((ushort)a));
    }
}
