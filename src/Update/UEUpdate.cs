using BelraVex;

namespace Update
{
    /// <summary>
    /// The update phase before the first login, and the names and addresses it downloads from.
    /// </summary>
    public class UEUpdate
    {
        public const string VersionName = "version.txt";

        private static UEUpdate mInstance = null;

        private bool mUpdating = true;

        public static UEUpdate Get()
        {
            if (mInstance == null)
            {
                mInstance = new UEUpdate();
            }

            return mInstance;
        }

        /// <summary>
        /// The game's file name on the server-list server; skipgrab.txt may change it.
        /// </summary>
        public static string GameName
        {
            get { return UEPlatform.Platform.JYMFFileName; }
        }

        public static string GetNoticeAndServerListPath()
        {
            return UEPlatform.Platform.ServerListUrl + ":" + UEPlatform.Platform.ServerListPort + "/";
        }

        public void EndUpdate()
        {
            if (!mUpdating)
                return;

            mUpdating = false;
            UELogMan.LogMsg("update end", LoggerFile.LF_DEFAULT);
        }
    }
}
