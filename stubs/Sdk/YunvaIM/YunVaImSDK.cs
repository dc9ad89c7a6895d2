// Stand-in for the Yunva voice SDK behind YunvaMan: a recording holds no sound, only its length; voice files are "uploaded" to a local folder and played instantly without sound.
using System;
using System.IO;

namespace YunvaIM
{
    public class YunVaImSDK
    {
        private static YunVaImSDK mInstance = null;

        private string mStoreDir = Path.Combine(Path.GetTempPath(), "yunva");

        public static YunVaImSDK Instance
        {
            get
            {
                if (mInstance == null)
                    mInstance = new YunVaImSDK();
                return mInstance;
            }
        }

        public string UserId { get; private set; }

        // The recording under way: its file and when it began (null path: none).
        private string mRecordPath;
        private DateTime mRecordStart;

        public bool Login(string userId)
        {
            UserId = userId;
            return true;
        }

        /// <summary>
        /// Stores the file and answers with the address it can be downloaded from.
        /// </summary>
        public void UploadFile(string filePath, Action<bool, string> callback)
        {
            try
            {
                Directory.CreateDirectory(mStoreDir);
                string url = Path.Combine(mStoreDir, Guid.NewGuid().ToString("N") + Path.GetExtension(filePath));
                File.Copy(filePath, url, true);
                callback(true, url);
            }
            catch (Exception)
            {
                callback(false, string.Empty);
            }
        }

        public void DownloadFile(string url, string filePath, Action<bool> callback)
        {
            try
            {
                File.Copy(url, filePath, true);
                callback(true);
            }
            catch (Exception)
            {
                callback(false);
            }
        }

        /// <summary>
        /// Plays a voice file; without sound output it is over at once.
        /// </summary>
        public void PlayAudio(string filePath, Action<bool> finished)
        {
            finished(File.Exists(filePath));
        }

        public void StopPlayAudio()
        {
        }

        public void RecordStartRequest(string filePath)
        {
            mRecordPath = filePath;
            mRecordStart = DateTime.Now;
        }

        /// <summary>
        /// Ends the recording: its file holds no sound, and it lasted the seconds since its start
        /// (one at least). Without a recording nothing answers.
        /// </summary>
        public void RecordStopRequest(Action<bool, string, uint> callback)
        {
            string path = mRecordPath;
            if (path == null)
                return;
            mRecordPath = null;
            File.WriteAllBytes(path, new byte[0]);
            callback(true, path, (uint)Math.Max(1, (DateTime.Now - mRecordStart).TotalSeconds));
        }
    }
}
