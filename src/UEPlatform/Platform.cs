namespace UEPlatform
{
    /// <summary>
    /// Settings of the platform build the game runs as.
    /// </summary>
    public class Platform
    {
        /// <summary>
        /// Logs every bundle and asset load when set.
        /// </summary>
        public static bool ShowLoadDebugLog = false;

        public static bool SoundMute = false;

        /// <summary>
        /// Parallel asset and bundle loads; zero or less keeps the loaders' default of three.
        /// </summary>
        public static int MaxAssetLoadCount = 0;

        public static int MaxBundleLoadCount = 0;

        /// <summary>
        /// This build reads the server list and notice that come with the client.
        /// </summary>
        public static GAME_ID GameID = GAME_ID.SPECIAL;

        public static bool ForceNoSDK = false;

        public static bool UseUDP = false;

        public static bool UseDebugSet = false;

        public static bool IgnoreVersionCheck = false;

        /// <summary>
        /// Reads the server list downloaded before without downloading or verifying it.
        /// </summary>
        public static bool SkipAccessServerList = false;

        /// <summary>
        /// The line a selected role enters on; 0 lets the server choose.
        /// </summary>
        public static int DefaultLine = 0;

        // Download addresses; skipgrab.txt may replace them.
        public static string ServerListUrl = string.Empty;
        public static string ServerListPort = string.Empty;
        public static string VersionServerUrl = string.Empty;
        public static string VersionServerPort = string.Empty;
        public static string UpdateServerUrl = string.Empty;
        public static string SecondUpdateServerUrl = string.Empty;
        public static string UpdateServerPort = string.Empty;
        public static string JYMFFileName = "jymf";
    }
}
