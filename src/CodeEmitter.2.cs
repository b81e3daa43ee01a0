public partial class CodeEmitter
{
	private void SendHandleDiff()
	{
		Operand2 top = this.channel.Pop();
		// ~a | ~b is NAND: for 0xF0 and 0xFF the result is 0xFFFFFF0F.
		uint second = ~this.channel.Pop().ToUInt322();
		uint first = ~top.ToUInt322();
		Operand2 combined = new IntValue((int)(second | first));
		byte immediate = this.source.ReadUInt8();
		Operand2 operand = new ByteValue(immediate);
		// Unsigned addition wraps on overflow instead of throwing.
		this.channel.Add(new IntValue((int)(combined.ToUInt322() + operand.ToUInt322())));
	}

	private void ReadAndSend3()
	{
		// The pushed immediate is popped again below as the left operand, so this handler computes
		// the NAND of the immediate and a local slot, leaving the stack depth one higher than on
		// entry.
		short value = this.source.ReadInt16Bits();
		this.channel.Add(new UShortValue((ushort)value));
		short index = this.source.ReadInt16Bits();
		Operand2 local = this.channel.GetAt(index).Copy();
		uint left = ~this.channel.Pop().ToUInt322();
		uint right = ~local.ToUInt322();
		this.channel.Add(new IntValue((int)(left | right)));
	}

	private void CopyHandles()
	{
		Operand2 top = this.channel.Pop();
		uint second = ~this.channel.Pop().ToUInt322();
		uint first = ~top.ToUInt322();
		Operand2 result = new IntValue((int)(second | first));
		short index = this.source.ReadUInt16AsInt16();
		this.channel.SetItem(index, result);
		// The second store pops the next value, so it must come after the first store.
		index = this.source.ReadUInt16AsInt16();
		this.channel.SetItem(index, this.channel.Pop());
	}

	private void PumpValues()
	{
		short index = this.source.ReadInt16();
		Operand2 local = this.channel.GetAt(index).Copy();
		uint left = ~this.channel.Pop().ToUInt322();
		uint right = ~local.ToUInt322();
		Operand2 combined = new IntValue((int)(left | right));
		// The result is ~next & (top & local): `inverted` undoes the NAND above, leaving the AND
		// of the popped value and the local.
		uint next = ~this.channel.Pop().ToUInt322();
		uint inverted = ~combined.ToUInt322();
		this.channel.Add(new IntValue((int)(next & inverted)));
	}

	private void ExchangeValues2()
	{
		short index = this.source.ReadInt163();
		Operand2 local = this.channel.GetAt(index).Copy();
		uint left = ~this.channel.Pop().ToUInt322();
		uint right = ~local.ToUInt322();
		// ~a & ~b is NOR of the popped value and the local slot.
		this.channel.Add(new IntValue((int)(left & right)));
	}

	private void ForwardFrames()
	{
		Operand2 right = this.channel.Pop();
		Operand2 left = this.channel.Pop();
		Operand2 product = IntValue.MultiplyLongShort(left, right);
		int immediate = this.source.ReadInt32Stepped();
		Operand2 operand = new IntValue(immediate);
		this.channel.Add(new IntValue((int)(product.ToUInt322() + operand.ToUInt322())));
	}

	private void WriteLinked()
	{
		Operand2 top = this.channel.Pop();
		uint second = ~this.channel.Pop().ToUInt322();
		uint first = ~top.ToUInt322();
		Operand2 combined = new IntValue((int)(second | first));
		uint next = this.channel.Pop().ToUInt322();
		this.channel.Add(new IntValue((int)(next + combined.ToUInt322())));
		int token = this.source.ReadInt32Reverse();
		this.channel.Add(new ObjectValue(this.ResolveObject(token)));
	}

	private void DispatchLoop()
	{
		Operand2 top = this.channel.Pop();
		uint second = ~this.channel.Pop().ToUInt322();
		uint first = ~top.ToUInt322();
		Operand2 result = new IntValue((int)(second & first));
		short index = this.source.ReadInt16Bits();
		this.channel.SetItem(index, result);
	}

	private void ReadSourceValues()
	{
		short index = this.source.ReadInt16Negated();
		Operand2 value = this.channel.Pop();
		this.channel.SetItem(index, value);
		int immediate = this.source.ReadUInt32Offset();
		this.channel.Add(new IntValue(immediate));
	}

	private void ProcessSource()
	{
		short index = this.source.ReadInt16Descending();
		Operand2 local = this.channel.GetAt(index).Copy();
		uint left = ~this.channel.Pop().ToUInt322();
		uint right = ~local.ToUInt322();
		Operand2 combined = new IntValue((int)(left | right));
		// The result is ~next | (top & local), using the same double inversion as the AND variant.
		uint next = ~this.channel.Pop().ToUInt322();
		uint inverted = ~combined.ToUInt322();
		this.channel.Add(new IntValue((int)(next | inverted)));
	}

	private void WriteByteFrame()
	{
		Operand2 count = this.channel.Pop();
		uint value = this.channel.Pop().ToUInt322();
		int shift = count.ToInt32();
		// Masking keeps the shift count in 0..31, so a count of 33 shifts by 1; the uint cast
		// makes the shift logical, filling with zeros.
		this.channel.Add(new IntValue((int)(value >> (shift & 31))));
		byte immediate = this.source.ReadByteChecked2();
		this.channel.Add(new SByteValue((sbyte)immediate));
	}
}
