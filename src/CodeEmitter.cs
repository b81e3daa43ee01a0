/*
 * Typed values are read through an OperandReader and pushed onto an OperandChannel, which holds a
 * stack plus slots keyed by short index. Every OperandReader read and ResolveObject throw the
 * NotSupportedException built by Refused, so each shown handler throws at its first read and never
 * touches the channel.
 */
using System;
using System.Collections.Generic;

public partial class CodeEmitter {

    private readonly OperandChannel channel = new OperandChannel();

    private readonly OperandReader source = new OperandReader();

    private object ResolveObject(int token) {
        throw OperandReader.Refused();
    }

    private void ReplayLastRecord() {
        short index = source.ReadInt16Negated();
        // GetAt throws KeyNotFoundException when this index was never stored through SetItem.
        Operand2 record = channel.GetAt(index);
        // The slot's copy is pushed before the integer, so the integer ends up on top of the
        // stack.
        channel.Add(record.Copy());
        int value = source.ReadUInt32Offset();
        channel.Add(new IntValue(value));
    }

    private void SendSignedByte() {
        byte value = source.ReadByteStepped();
        // The cast reinterprets the bits, so a byte of 200 becomes the sbyte -56.
        channel.Add(new SByteValue((sbyte)value));
    }

    private void SendUnsignedShort() {
        short a = source.ReadInt164();
        // The cast reinterprets the bits, so a short of -1 becomes the ushort 65535.
        channel.Add(new UShortValue((ushort)a));
    }

    /// <summary>
    /// The value stack the handlers work on, beside numbered slots.
    /// </summary>
    private sealed class OperandChannel {
        private readonly Stack<Operand2> stack = new Stack<Operand2>();
        /// <summary>
        /// Slots are separate from the stack, so Pop never removes a slot value.
        /// </summary>
        private readonly Dictionary<short, Operand2> slots = new Dictionary<short, Operand2>();

        public void Add(Operand2 value) {
            stack.Push(value);
        }

        public Operand2 Pop() {
            return stack.Pop();
        }

        public Operand2 GetAt(short index) {
            return slots[index];
        }

        public void SetItem(short index, Operand2 value) {
            // Indexer assignment replaces an existing entry instead of throwing on a duplicate
            // index.
            slots[index] = value;
        }
    }

    /// <summary>
    /// The operands come from protected code, and this project decodes no protected code, so
    /// every read refuses.
    /// </summary>
    private sealed class OperandReader {
        public short ReadInt16Negated() {
            throw Refused();
        }

        public int ReadUInt32Offset() {
            throw Refused();
        }

        public byte ReadByteStepped() {
            throw Refused();
        }

        public short ReadInt164() {
            throw Refused();
        }

        public byte ReadUInt8() {
            throw Refused();
        }

        public short ReadInt16Bits() {
            throw Refused();
        }

        public short ReadUInt16AsInt16() {
            throw Refused();
        }

        public short ReadInt16() {
            throw Refused();
        }

        public short ReadInt163() {
            throw Refused();
        }

        public int ReadInt32Stepped() {
            throw Refused();
        }

        public int ReadInt32Reverse() {
            throw Refused();
        }

        public short ReadInt16Descending() {
            throw Refused();
        }

        public byte ReadByteChecked2() {
            throw Refused();
        }

        /// <summary>
        /// It returns the exception instead of throwing it, so every caller writes throw Refused()
        /// and ends visibly at that statement.
        /// </summary>
        public static NotSupportedException Refused() {
            return new NotSupportedException("Protected code is not decoded here.");
        }
    }
}
