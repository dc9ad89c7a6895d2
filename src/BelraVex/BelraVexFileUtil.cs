using System.IO;
using UnityEngine;

namespace BelraVex
{
    /// <summary>
    /// Folders and name conversions of asset files. Asset names use '&' as the folder separator.
    /// </summary>
    public class BelraVexFileUtil
    {
        public const char NAME_SEPARATOR = '&';

        /// <summary>
        /// Downloaded bundles and the bundle index, under the persistent data path.
        /// </summary>
        public static string BUNDLE_DIRECTORY
        {
            get
            {
                return BelraVexRoot.PersistentDataPath + "/Bundle/";
            }
        }

        /// <summary>
        /// Bundles shipped with the build, under the streaming assets path.
        /// </summary>
        public static string BUNDLE_STREAMING_DIRECTORY
        {
            get
            {
                return Application.streamingAssetsPath + "/Bundle/";
            }
        }

        /// <summary>
        /// Splits "Config&Language&global_text.xml" into root "Config&Language&", file
        /// "global_text" and ext ".xml"; root keeps its last separator and ext its dot.
        /// </summary>
        public static void SplitPathName(string path, ref string root, ref string file, ref string ext)
        {
            root = string.Empty;
            file = string.Empty;
            ext = string.Empty;
            if (string.IsNullOrEmpty(path))
            {
                return;
            }
            int sep = path.LastIndexOfAny(new char[] { NAME_SEPARATOR, '/', '\\' });
            root = path.Substring(0, sep + 1);
            file = path.Substring(sep + 1);
            int dot = file.LastIndexOf('.');
            if (dot >= 0)
            {
                ext = file.Substring(dot);
                file = file.Substring(0, dot);
            }
        }

        /// <summary>
        /// "Scene&City&city.unity3d" gives "city".
        /// </summary>
        public static string GetFileNameWithoutExtentByPathName(string pathname)
        {
            string root = string.Empty;
            string file = string.Empty;
            string ext = string.Empty;
            SplitPathName(pathname, ref root, ref file, ref ext);
            return file;
        }

        /// <summary>
        /// The asset name as a '/' path; without the file name it is the folder ending with '/'.
        /// </summary>
        public static string GetPathByName(string name, bool withfilename)
        {
            if (string.IsNullOrEmpty(name))
            {
                return string.Empty;
            }
            string path = name.Replace(NAME_SEPARATOR, '/');
            if (withfilename)
            {
                return path;
            }
            return path.Substring(0, path.LastIndexOf('/') + 1);
        }

        /// <summary>
        /// "Assets&Resources&Model&npc.prefab" gives the resource name "Model&npc".
        /// </summary>
        public static string GetResourcePathNameByPath(string path)
        {
            const string RES_ROOT = "Resources&";
            int idx = path.IndexOf(RES_ROOT);
            if (idx >= 0)
            {
                path = path.Substring(idx + RES_ROOT.Length);
            }
            string ext = Path.GetExtension(path);
            if (!string.IsNullOrEmpty(ext))
            {
                path = path.Substring(0, path.Length - ext.Length);
            }
            return path;
        }
    }
}
