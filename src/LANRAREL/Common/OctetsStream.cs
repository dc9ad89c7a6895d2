/*
 * Serialises values by appending them to the inherited buffer and parses them back through the
 * cursor pos. Every writer appends through insert at count, and every reader checks Need before
 * moving pos. PutNumber and GetNumber pick the byte order of fixed-width numbers from
 * littleEndian, while compact lengths always use the big-endian helpers. Blocks, strings and
 * Marshal lists all start with a compact_uint32 count. Begin, Rollback and Commit keep a mark so
 * that a partial read can be undone.
 */
using System;
using System.Text;

namespace LANRAREL.Common
{
    /// <summary>
    /// Octets with a read cursor. Writers append, readers read from the cursor and throw
    /// MarshalException when fewer bytes remain than a value needs. Numbers are big-endian;
    /// OctetsStreamLE writes and reads them little-endian.
    /// </summary>
    public class OctetsStream : Octets
    {
        /// <summary>
        /// Commit erases consumed bytes only once the cursor reaches this many, so small reads do
        /// not shift the buffer each time.
        /// </summary>
        private static readonly int MAXSPARE = 16384;

        /// <summary>
        /// The read cursor, kept between 0 and count; the bytes before it have been consumed.
        /// </summary>
        private int pos;
        /// <summary>
        /// The mark set by Begin and Commit, which Rollback returns to.
        /// </summary>
        private int tranpos;
        /// <summary>
        /// Only the protected constructor sets it, so every public constructor gives a big-endian
        /// stream.
        /// </summary>
        private readonly bool littleEndian;

        public OctetsStream()
        {
        }

        public OctetsStream(int size) : base(size)
        {
        }

        /// <summary>
        /// Copies the content of o; the cursor starts at 0.
        /// </summary>
        public OctetsStream(Octets o) : base(o)
        {
        }

        protected OctetsStream(bool little_endian)
        {
            littleEndian = little_endian;
        }

        /// <summary>
        /// Returns a copy, not a view, so later writes to o do not show in the stream.
        /// </summary>
        public static OctetsStream wrap(Octets o)
        {
            return new OctetsStream(o);
        }

        public override object Clone()
        {
            // Built with a public constructor, so the copy is big-endian; OctetsStreamLE overrides
            // Clone to keep its byte order. The mark is not carried over.
            OctetsStream os = new OctetsStream(this);
            os.pos = pos;
            return os;
        }

        public bool eos()
        {
            return pos == count;
        }

        public void position(int p)
        {
            // p may equal count, the position after the last byte, where eos becomes true.
            if (p < 0 || p > count)
                throw new ArgumentOutOfRangeException("p");
            pos = p;
        }

        public int remain()
        {
            return count - pos;
        }

        /// <summary>
        /// Marks the cursor. Rollback returns to the mark; Commit keeps what was read and drops the
        /// bytes before the cursor once enough have been read, so a stream that is fed as it is
        /// read does not grow.
        /// </summary>
        public void Begin()
        {
            tranpos = pos;
        }

        public void Rollback()
        {
            pos = tranpos;
        }

        public void Commit()
        {
            // Example: with 30000 bytes held and 20000 read, Commit erases those 20000 and the
            // cursor returns to 0. With 100 of 500 read, nothing moves and only the mark advances.
            if (pos >= MAXSPARE || pos == count)
            {
                erase(0, pos);
                pos = 0;
            }
            tranpos = pos;
        }

        // ---------------------------------------------------------------- writers

        public OctetsStream marshal(byte x)
        {
            byte[] b = { x };
            insert(count, b, 0, 1);
            return this;
        }

        public OctetsStream marshal(sbyte x)
        {
            return marshal((byte)x);
        }

        public OctetsStream marshal(bool x)
        {
            return marshal((byte)(x ? 1 : 0));
        }

        public OctetsStream marshal(short x)
        {
            // Written as two bytes: -2 becomes FF FE, or FE FF on a little-endian stream.
            return PutNumber((ulong)(ushort)x, 2);
        }

        public OctetsStream marshal(ushort x)
        {
            return PutNumber(x, 2);
        }

        public OctetsStream marshal(int x)
        {
            // Example: 1 is written 00 00 00 01, or 01 00 00 00 on a little-endian stream.
            return PutNumber((uint)x, 4);
        }

        public OctetsStream marshal(uint x)
        {
            return PutNumber(x, 4);
        }

        public OctetsStream marshal(long x)
        {
            return PutNumber((ulong)x, 8);
        }

        public OctetsStream marshal(float x)
        {
            // The IEEE bit pattern goes out as a 4-byte number, so it follows the stream's byte
            // order: 1.0f is 3F 80 00 00 big-endian.
            return PutNumber((uint)BitConverter.SingleToInt32Bits(x), 4);
        }

        /// <summary>
        /// A compact length followed by the bytes.
        /// </summary>
        public OctetsStream marshal(Octets o)
        {
            compact_uint32((uint)o.count);
            insert(count, o.buffer, 0, o.count);
            return this;
        }

        /// <summary>
        /// The text as UTF-16LE octets.
        /// </summary>
        public OctetsStream marshal(string x)
        {
            // A null string is written as an empty one, which is a single length byte 0. "AB"
            // becomes the prefix 04 followed by 41 00 42 00.
            byte[] b = Encoding.Unicode.GetBytes(x != null ? x : string.Empty);
            compact_uint32((uint)b.Length);
            insert(count, b, 0, b.Length);
            return this;
        }

        public OctetsStream marshal(Marshal m)
        {
            return m.marshal(this);
        }

        /// <summary>
        /// 1 byte below 0x80, 2 bytes with the top bits 10 below 0x4000, 4 bytes with 110 below
        /// 0x20000000, else the byte 0xe0 and 4 bytes. Always big-endian.
        /// </summary>
        public OctetsStream compact_uint32(uint x)
        {
            // Examples: 0x7F is 7F, 0x80 is 80 80, 0x3FFF is BF FF, 0x4000 is C0 00 40 00, and
            // 0x20000000 is E0 20 00 00 00.
            if (x < 0x80)
                return marshal((byte)x);
            if (x < 0x4000)
                return PutBigEndian(x | 0x8000, 2);
            if (x < 0x20000000)
                return PutBigEndian(x | 0xc0000000, 4);
            marshal((byte)0xe0);
            return PutBigEndian(x, 4);
        }

        // ---------------------------------------------------------------- readers

        public uint uncompact_uint32()
        {
            Need(1);
            // Only peeks at the first byte; its top three bits pick the form, and the tag bits are
            // masked off afterwards. Any first byte from 0xe0 up means the 5-byte form.
            switch (buffer[pos] & 0xe0)
            {
                case 0xe0:
                    pos++;
                    return (uint)GetBigEndian(4);
                case 0xc0:
                    // The tag byte is read as part of the value: C0 00 40 00 gives 0xC0004000,
                    // masked to 0x4000.
                    return (uint)GetBigEndian(4) & 0x1fffffff;
                case 0xa0:
                case 0x80:
                    // Covers both 100 and 101 in the top three bits, since the 2-byte form uses
                    // only the top two: 80 80 gives 0x8080, masked to 0x80.
                    return (uint)GetBigEndian(2) & 0x3fff;
            }
            return buffer[pos++];
        }

        public OctetsStream unmarshal(ref byte x)
        {
            x = unmarshal_byte();
            return this;
        }

        public OctetsStream unmarshal(ref sbyte x)
        {
            x = (sbyte)unmarshal_byte();
            return this;
        }

        public OctetsStream unmarshal(ref ushort x)
        {
            x = unmarshal_ushort();
            return this;
        }

        public OctetsStream unmarshal(ref int x)
        {
            x = unmarshal_int();
            return this;
        }

        public OctetsStream unmarshal(ref uint x)
        {
            x = unmarshal_uint();
            return this;
        }

        public OctetsStream unmarshal(ref long x)
        {
            x = unmarshal_long();
            return this;
        }

        public OctetsStream unmarshal(ref float x)
        {
            x = unmarshal_float();
            return this;
        }

        /// <summary>
        /// Replaces the content of o with the next length-prefixed block.
        /// </summary>
        public OctetsStream unmarshal(Octets o)
        {
            // A count of 0x80000000 or more turns negative here, and Need then throws.
            int size = (int)uncompact_uint32();
            Need(size);
            o.clear();
            // The old content of o is dropped, and the copy is taken from the cursor.
            o.insert(0, buffer, pos, size);
            pos += size;
            OctetsStream os = o as OctetsStream;
            // Resets a nested stream's cursor so that it reads the block from its start.
            if (os != null)
                os.pos = 0;
            return this;
        }

        public OctetsStream unmarshal(Marshal m)
        {
            return m.unmarshal(this);
        }

        public byte unmarshal_byte()
        {
            Need(1);
            return buffer[pos++];
        }

        public bool unmarshal_boolean()
        {
            return unmarshal_byte() != 0;
        }

        public short unmarshal_short()
        {
            // The low 16 bits are reinterpreted as signed: FF FE reads as -2.
            return (short)GetNumber(2);
        }

        public ushort unmarshal_ushort()
        {
            return (ushort)GetNumber(2);
        }

        public int unmarshal_int()
        {
            return (int)GetNumber(4);
        }

        public uint unmarshal_uint()
        {
            return (uint)GetNumber(4);
        }

        public long unmarshal_long()
        {
            return (long)GetNumber(8);
        }

        public float unmarshal_float()
        {
            return BitConverter.Int32BitsToSingle((int)GetNumber(4));
        }

        public byte[] unmarshal_bytes()
        {
            int size = (int)uncompact_uint32();
            Need(size);
            byte[] b = new byte[size];
            Buffer.BlockCopy(buffer, pos, b, 0, size);
            pos += size;
            return b;
        }

        public Octets unmarshal_Octets()
        {
            Octets o = new Octets();
            unmarshal(o);
            return o;
        }

        /// <summary>
        /// Reads what marshal(string) writes: UTF-16LE octets.
        /// </summary>
        public string unmarshal_String()
        {
            return unmarshal_String("UNICODE");
        }

        public string unmarshal_String(string charset)
        {
            // GetEncoding runs before the bytes are read, so an unknown charset throws with the
            // cursor unmoved.
            return Encoding.GetEncoding(charset).GetString(unmarshal_bytes());
        }

        // ---------------------------------------------------------------- helpers

        private void Need(int size)
        {
            // Does not move the cursor. A caller that catches MarshalException can Rollback to the
            // mark and retry once more bytes have been appended.
            if (size < 0 || count - pos < size)
                throw new MarshalException();
        }

        private OctetsStream PutNumber(ulong x, int len)
        {
            return littleEndian ? PutLittleEndian(x, len) : PutBigEndian(x, len);
        }

        private ulong GetNumber(int len)
        {
            return littleEndian ? GetLittleEndian(len) : GetBigEndian(len);
        }

        private OctetsStream PutBigEndian(ulong x, int len)
        {
            byte[] b = new byte[len];
            // Fills from the last byte backwards, so 0x0102 with len 2 gives b as 01 02; bits
            // above len bytes are dropped.
            for (int i = len - 1; i >= 0; i--, x >>= 8)
                b[i] = (byte)x;
            insert(count, b, 0, len);
            return this;
        }

        private OctetsStream PutLittleEndian(ulong x, int len)
        {
            byte[] b = new byte[len];
            for (int i = 0; i < len; i++, x >>= 8)
                b[i] = (byte)x;
            insert(count, b, 0, len);
            return this;
        }

        private ulong GetBigEndian(int len)
        {
            Need(len);
            ulong x = 0;
            for (int i = 0; i < len; i++)
                x = (x << 8) | buffer[pos++];
            return x;
        }

        private ulong GetLittleEndian(int len)
        {
            Need(len);
            ulong x = 0;
            // Starts at the highest index so that the first byte ends up lowest: 02 01 gives
            // 0x0102. The cursor moves only after all len bytes are read.
            for (int i = len - 1; i >= 0; i--)
                x = (x << 8) | buffer[pos + i];
            pos += len;
            return x;
        }
    }
}
