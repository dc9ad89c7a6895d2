/*
 * Wraps either a reader over a byte array or a file, or a writer to a file, using the encoding
 * given at construction. Every Open call first runs Close, so opening one side discards the other
 * and a failed open leaves neither. ReadLine returns null and WriteLine does nothing when the side
 * it needs is not open.
 */
using System;
using System.IO;
using System.Text;

namespace BelraVex
{
    /// <summary>
    /// A text file or memory block read line by line through Reader or written through Writer.
    /// </summary>
    public class UETextFile
    {
        private Encoding mEncoding;

        public UETextFile(Encoding encoding)
        {
            mEncoding = encoding;
        }

        public StreamReader Reader { get; private set; }

        public StreamWriter Writer { get; private set; }

        public bool OpenRead(byte[] bytes)
        {
            return OpenMem(bytes, OPEN_MODE.OPEN_READ);
        }

        /// <summary>
        /// Only OPEN_READ is accepted; any other mode, or null bytes, returns false with nothing
        /// open. The memory stream is read-only.
        /// </summary>
        public bool OpenMem(byte[] bytes, OPEN_MODE mode)
        {
            Close();
            if (bytes == null || mode != OPEN_MODE.OPEN_READ)
            {
                return false;
            }
            Reader = new StreamReader(new MemoryStream(bytes, false), mEncoding);
            return true;
        }

        public bool OpenRead(string path)
        {
            Close();
            // A missing file fails without logging; only exceptions thrown while opening are
            // logged.
            if (string.IsNullOrEmpty(path) || !File.Exists(path))
            {
                return false;
            }
            try
            {
                Reader = new StreamReader(path, mEncoding);
            }
            catch (Exception e)
            {
                UELogMan.LogError("open file error: " + path + " " + e.Message);
                return false;
            }
            return true;
        }

        public bool OpenWrite(string path, OPEN_MODE mode)
        {
            Close();
            try
            {
                string dir = Path.GetDirectoryName(path);
                // Missing parent folders are created; a bare file name has no directory part and
                // skips this.
                if (!string.IsNullOrEmpty(dir) && !Directory.Exists(dir))
                {
                    Directory.CreateDirectory(dir);
                }
                // The append flag is true for every mode except OPEN_WRITE_CREATE, which truncates
                // an existing file.
                Writer = new StreamWriter(path, mode != OPEN_MODE.OPEN_WRITE_CREATE, mEncoding);
            }
            catch (Exception e)
            {
                UELogMan.LogError("open file error: " + path + " " + e.Message);
                return false;
            }
            return true;
        }

        public string ReadLine()
        {
            if (Reader == null)
            {
                return null;
            }
            return Reader.ReadLine();
        }

        public void WriteLine(string line)
        {
            if (Writer != null)
            {
                Writer.WriteLine(line);
            }
        }

        /// <summary>
        /// Disposing the writer flushes buffered lines, so written text may not reach the file
        /// until Close.
        /// </summary>
        public void Close()
        {
            if (Reader != null)
            {
                Reader.Dispose();
                Reader = null;
            }
            if (Writer != null)
            {
                Writer.Dispose();
                Writer = null;
            }
        }
    }
}
