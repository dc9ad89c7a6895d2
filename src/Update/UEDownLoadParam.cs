using System;

namespace Update
{
    /// <summary>
    /// One download: where from, where to, how often to try, and the MD5 the file must have.
    /// </summary>
    public class UEDownLoadParam
    {
        public string URL = string.Empty;
        public string FilePathName = string.Empty;
        public string MD5 = string.Empty;
        // A negative count tries until the download succeeds.
        public int MaxTry = 1;
        public int TryCount = 0;
        public DOWN_LOAD_STATE LoadState = DOWN_LOAD_STATE.IDLE;
        // Progress: bytes received and bytes in all.
        public Action<long, long> DownLoadCallBack = null;
        // Run on the main thread once an asynchronous download has succeeded or failed.
        public Action CallBack = null;

        public void Release()
        {
            DownLoadCallBack = null;
            CallBack = null;
            LoadState = DOWN_LOAD_STATE.IDLE;
            TryCount = 0;
        }
    }
}
