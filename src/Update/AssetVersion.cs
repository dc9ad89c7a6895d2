using System;
using System.IO;

namespace Update
{
    /// <summary>
    /// The client's version file: the first line is the separate (big) version, the second the
    /// resource version. A different big version needs a new client, a different resource version
    /// an update.
    /// </summary>
    public class AssetVersion
    {
        public int SepVersion = 0;
        public int Version = 0;

        public bool LoadVersionForCheck(string path)
        {
            if (!File.Exists(path))
                return false;

            try
            {
                string[] lines = File.ReadAllLines(path);
                if (lines.Length < 2)
                    return false;
                return int.TryParse(lines[0].Trim(), out SepVersion) && int.TryParse(lines[1].Trim(), out Version);
            }
            catch (Exception e)
            {
                BelraVex.UELogMan.LogError("LoadVersionForCheck error: " + e.Message, BelraVex.LoggerFile.LF_DEFAULT);
                return false;
            }
        }
    }
}
