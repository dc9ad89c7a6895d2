// Stand-in for the Unity engine's WWW: a file:// address is read from disk at once; any other address fails, as there is no network here.
using System;
using System.IO;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction, IDisposable
    {
        private byte[] m_Bytes;
        private string m_Error;

        public WWW(string url)
        {
            this.url = url;
            if (url != null && url.StartsWith("file://"))
            {
                string path = url.Substring("file://".Length);
                try
                {
                    m_Bytes = File.ReadAllBytes(path);
                }
                catch (Exception e)
                {
                    m_Error = "Couldn't open file " + path + ": " + e.Message;
                }
            }
            else
            {
                m_Error = "Cannot connect to destination host";
            }
        }

        public string url { get; private set; }

        public bool isDone
        {
            get { return true; }
        }

        public float progress
        {
            get { return 1f; }
        }

        public string error
        {
            get { return m_Error; }
        }

        public byte[] bytes
        {
            get { return m_Bytes; }
        }

        // Not an image gives Unity's 8 x 8 placeholder size.
        public Texture2D texture
        {
            get
            {
                Texture2D tex = new Texture2D(8, 8);
                tex.LoadImage(m_Bytes);
                return tex;
            }
        }

        public override bool keepWaiting
        {
            get { return !isDone; }
        }

        public void Dispose()
        {
            m_Bytes = null;
        }
    }
}
