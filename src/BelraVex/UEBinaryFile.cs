/*
 * Wraps one stream, either a read-only byte array or a file, behind a BinaryReader or BinaryWriter
 * that use the encoding chosen at construction (UTF-16 by default). Each Open call closes whatever
 * was open before, so an instance holds at most one stream at a time. Close flushes a writer
 * before disposing the stream. Open failures return false instead of throwing, and file errors are
 * logged.
 */
using System;
using System.IO;
using System.Text;

namespace BelraVex
{
    /// <summary>
    /// A binary file or memory block read through Reader or written through Writer; strings use
    /// the encoding given at construction.
    /// </summary>
    public class UEBinaryFile
    {
        private Encoding mEncoding;
        private Stream mStream;

        public UEBinaryFile()
            : this(Encoding.Unicode)
        {
        }

        public UEBinaryFile(Encoding encoding)
        {
            mEncoding = encoding;
        }

        public BinaryReader Reader { get; private set; }

        public BinaryWriter Writer { get; private set; }

        public bool OpenRead(byte[] bytes)
        {
            Close();
            if (bytes == null)
            {
                return false;
            }
            // The false argument makes the memory stream read-only, so only Reader is set here.
            mStream = new MemoryStream(bytes, false);
            Reader = new BinaryReader(mStream, mEncoding);
            return true;
        }

        public bool OpenRead(string path)
        {
            Close();
            try
            {
                // FileShare.Read lets other readers open the same file while this one is open.
                mStream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read);
            }
            catch (Exception e)
            {
                UELogMan.LogError("open file error: " + path + " " + e.Message);
                return false;
            }
            Reader = new BinaryReader(mStream, mEncoding);
            return true;
        }

        public bool OpenWrite(string path, OPEN_MODE mode)
        {
            Close();
            try
            {
                string dir = Path.GetDirectoryName(path);
                // A bare file name has no directory part, so nothing is created for it.
                if (!string.IsNullOrEmpty(dir) && !Directory.Exists(dir))
                {
                    Directory.CreateDirectory(dir);
                }
                // Create truncates an existing file. OpenOrCreate keeps its bytes and writes over
                // them from the start, so a longer old tail survives.
                mStream = new FileStream(path, mode == OPEN_MODE.OPEN_WRITE_CREATE ? FileMode.Create : FileMode.OpenOrCreate, FileAccess.Write);
            }
            catch (Exception e)
            {
                UELogMan.LogError("open file error: " + path + " " + e.Message);
                return false;
            }
            Writer = new BinaryWriter(mStream, mEncoding);
            return true;
        }

        public void Close()
        {
            if (Writer != null)
            {
                // Pushes the writer's pending output into the stream before the stream is disposed
                // below.
                Writer.Flush();
            }
            if (mStream != null)
            {
                mStream.Dispose();
                mStream = null;
            }
            Reader = null;
            Writer = null;
        }
    }
}
