using System;
using System.Text;

namespace LANRAREL.Common
{
    /// <summary>
    /// A growable byte buffer: size() bytes of content in a buffer of capacity() bytes.
    /// </summary>
    public class Octets : ICloneable
    {
        private static readonly int DEFAULT_SIZE = 128;

        internal byte[] buffer;
        internal int count;

        public Octets()
        {
            buffer = new byte[DEFAULT_SIZE];
        }

        public Octets(int size)
        {
            buffer = new byte[size];
        }

        public Octets(byte[] bytes)
        {
            buffer = (byte[])bytes.Clone();
            count = bytes.Length;
        }

        /// <summary>
        /// Holds the UTF-8 bytes of the text; ToString gives the text back.
        /// </summary>
        public Octets(string text) : this(Encoding.UTF8.GetBytes(text != null ? text : string.Empty))
        {
        }

        public Octets(Octets rhs)
        {
            buffer = new byte[Math.Max(rhs.count, DEFAULT_SIZE)];
            Buffer.BlockCopy(rhs.buffer, 0, buffer, 0, rhs.count);
            count = rhs.count;
        }

        public int size()
        {
            return count;
        }

        public int capacity()
        {
            return buffer.Length;
        }

        public void clear()
        {
            count = 0;
        }

        /// <summary>
        /// Grows the buffer to hold at least size bytes; never shrinks it.
        /// </summary>
        public void reserve(int size)
        {
            if (size <= buffer.Length)
                return;
            byte[] tmp = new byte[size];
            Buffer.BlockCopy(buffer, 0, tmp, 0, count);
            buffer = tmp;
        }

        /// <summary>
        /// Sets the content length; new bytes are zero.
        /// </summary>
        public Octets resize(int size)
        {
            if (size > buffer.Length)
                reserve(size);
            if (size > count)
                Array.Clear(buffer, count, size - count);
            count = size;
            return this;
        }

        public Octets insert(int pos, Octets data)
        {
            return insert(pos, data.buffer, 0, data.count);
        }

        public Octets insert(int pos, byte[] data, int offset, int len)
        {
            if (pos < 0 || pos > count)
                throw new ArgumentOutOfRangeException("pos");
            if (count + len > buffer.Length)
                reserve(Math.Max(count + len, buffer.Length * 2));
            Buffer.BlockCopy(buffer, pos, buffer, pos + len, count - pos);
            Buffer.BlockCopy(data, offset, buffer, pos, len);
            count += len;
            return this;
        }

        /// <summary>
        /// Removes the bytes from index from up to, not including, index to.
        /// </summary>
        public Octets erase(int from, int to)
        {
            if (from < 0 || to > count || from > to)
                throw new ArgumentOutOfRangeException("to");
            Buffer.BlockCopy(buffer, to, buffer, from, count - to);
            count -= to - from;
            return this;
        }

        /// <summary>
        /// The underlying buffer; only its first size() bytes are content.
        /// </summary>
        public byte[] array()
        {
            return buffer;
        }

        public virtual object Clone()
        {
            return new Octets(this);
        }

        public string getString(string charset)
        {
            return Encoding.GetEncoding(charset).GetString(buffer, 0, count);
        }

        /// <summary>
        /// The content as UTF-16LE text, the encoding of role and player names.
        /// </summary>
        public string UnmarshalString()
        {
            return Encoding.Unicode.GetString(buffer, 0, count);
        }

        public string UnmarshalStringByUTF8()
        {
            return Encoding.UTF8.GetString(buffer, 0, count);
        }

        public override string ToString()
        {
            return Encoding.UTF8.GetString(buffer, 0, count);
        }

        public void dump()
        {
            BelraVex.UELogMan.LogMsg("Octets[" + count + "] " + BitConverter.ToString(buffer, 0, count), BelraVex.LoggerFile.LF_DEFAULT);
        }
    }
}
