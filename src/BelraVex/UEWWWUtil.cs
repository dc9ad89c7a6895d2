using UnityEngine;

namespace BelraVex
{
    /// <summary>
    /// Where bundle files are read from: the build's streaming assets or the persistent download
    /// folder.
    /// </summary>
    public class UEWWWUtil
    {
        public static string GetBundleFilePathForLoadFromFile(string name, bool fromstreamingassets)
        {
            if (fromstreamingassets)
            {
                return BelraVexFileUtil.BUNDLE_STREAMING_DIRECTORY + name;
            }
            return BelraVexFileUtil.BUNDLE_DIRECTORY + name;
        }

        public static WWW CreateWWW(string name, bool fromstreamingassets)
        {
            return new WWW("file://" + GetBundleFilePathForLoadFromFile(name, fromstreamingassets));
        }
    }
}
