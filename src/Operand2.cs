using System;

/// <summary>
/// One value on CodeEmitter's stack or in one of its slots, held as 32 bits.
/// </summary>
internal abstract class Operand2 {
    private readonly uint bits;

    protected Operand2(uint bits) {
        this.bits = bits;
    }

    public Operand2 Copy() {
        return (Operand2)MemberwiseClone();
    }

    public virtual uint ToUInt322() {
        return bits;
    }

    public int ToInt32() {
        return (int)ToUInt322();
    }
}

internal sealed class IntValue : Operand2 {
    public IntValue(int value) : base((uint)value) {
    }

    /// <summary>
    /// Multiplies the two values as longs and keeps the low 32 bits of the product.
    /// </summary>
    public static Operand2 MultiplyLongShort(Operand2 left, Operand2 right) {
        return new IntValue((int)((long)left.ToInt32() * right.ToInt32()));
    }
}

/// <summary>
/// The cast to uint sign-extends, so -1 is held as 0xFFFFFFFF.
/// </summary>
internal sealed class SByteValue : Operand2 {
    public SByteValue(sbyte value) : base((uint)value) {
    }
}

internal sealed class UShortValue : Operand2 {
    public UShortValue(ushort value) : base(value) {
    }
}

internal sealed class ByteValue : Operand2 {
    public ByteValue(byte value) : base(value) {
    }
}

internal sealed class ObjectValue : Operand2 {
    private readonly object value;

    public ObjectValue(object value) : base(0) {
        this.value = value;
    }

    public override uint ToUInt322() {
        throw new InvalidCastException("An object reference has no integer value.");
    }
}
