using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace LANRAREL.Common.Security
{
    /// <summary>
    /// Deciphers RC4, then inflates. The peer writes one raw deflate stream (RFC 1951) and
    /// sync-flushes it after each block of output, then enciphers it; bytes may arrive split
    /// anywhere, and Update leaves in data all that can be inflated so far.
    /// </summary>
    public class DecompressARCFourSecurity : ARCFourSecurity
    {
        private readonly Feed mFeed = new Feed();
        private readonly DeflateStream mInflater;
        private readonly byte[] mOut = new byte[8192];

        public DecompressARCFourSecurity()
        {
            mInflater = new DeflateStream(mFeed, CompressionMode.Decompress);
        }

        public override void Update(Octets data)
        {
            base.Update(data);
            mFeed.Add(data.array(), data.size());
            data.clear();
            try
            {
                int n;
                while ((n = mInflater.Read(mOut, 0, mOut.Length)) > 0)
                    data.insert(data.size(), mOut, 0, n);
            }
            catch (InvalidDataException e)
            {
                // A broken stream cannot be resynchronised; what it held is dropped.
                BelraVex.UELogMan.LogError("Decompress error: " + e.Message, BelraVex.LoggerFile.LF_DEFAULT);
                data.clear();
            }
        }

        public override object Clone()
        {
            DecompressARCFourSecurity s = new DecompressARCFourSecurity();
            CopyTo(s);
            return s;
        }

        /// <summary>
        /// The deflate input: reads what has been added, and 0 when nothing is left.
        /// </summary>
        private class Feed : System.IO.Stream
        {
            private readonly Queue<byte[]> mChunks = new Queue<byte[]>();
            private int mOffset;

            public void Add(byte[] buf, int len)
            {
                if (len <= 0)
                    return;
                byte[] chunk = new byte[len];
                Buffer.BlockCopy(buf, 0, chunk, 0, len);
                mChunks.Enqueue(chunk);
            }

            public override int Read(byte[] buffer, int offset, int count)
            {
                if (mChunks.Count == 0)
                    return 0;
                byte[] chunk = mChunks.Peek();
                int n = Math.Min(count, chunk.Length - mOffset);
                Buffer.BlockCopy(chunk, mOffset, buffer, offset, n);
                mOffset += n;
                if (mOffset == chunk.Length)
                {
                    mChunks.Dequeue();
                    mOffset = 0;
                }
                return n;
            }

            public override bool CanRead { get { return true; } }
            public override bool CanSeek { get { return false; } }
            public override bool CanWrite { get { return false; } }
            public override long Length { get { throw new NotSupportedException(); } }
            public override long Position { get { throw new NotSupportedException(); } set { throw new NotSupportedException(); } }
            public override void Flush() { }
            public override long Seek(long offset, SeekOrigin origin) { throw new NotSupportedException(); }
            public override void SetLength(long value) { throw new NotSupportedException(); }
            public override void Write(byte[] buffer, int offset, int count) { throw new NotSupportedException(); }
        }
    }
}
