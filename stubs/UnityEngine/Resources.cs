// Stand-in for the Unity engine's Resources: loads from the project's Resources/ folder (the folder that UNITY_RESOURCES_DIR names, else a folder named Resources beside src/, searched upward from the current directory and from the program's own). The asset "A/B/c" is the file Resources/A/B/c plus its extension; a .prefab file gives a GameObject template, any other file a TextAsset.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        /// <summary>
        /// Unity also accepts other text formats, such as .html, .htm, .yaml and .fnt, as
        /// TextAssets; here a file with any of those extensions is not found.
        /// </summary>
        private static readonly string[] kTextExtensions = { ".xml", ".txt", ".bytes", ".json", ".csv" };
        private static readonly Dictionary<string, Object> sCache = new Dictionary<string, Object>();
        /// <summary>
        /// This stub reads a single root folder, whereas Unity merges every folder named Resources
        /// in the project into one set of assets.
        /// </summary>
        private static string sRoot;

        public static string RootPath
        {
            get
            {
                if (sRoot == null)
                {
                    sRoot = FindRoot();
                }
                return sRoot;
            }
            set
            {
                sRoot = value;
                sCache.Clear();
            }
        }

        private static string FindRoot()
        {
            string dir = Environment.GetEnvironmentVariable("UNITY_RESOURCES_DIR");
            if (!string.IsNullOrEmpty(dir))
            {
                return Path.GetFullPath(dir);
            }
            foreach (string start in new string[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
            {
                for (DirectoryInfo d = new DirectoryInfo(start); d != null; d = d.Parent)
                {
                    string res = Path.Combine(d.FullName, "Resources");
                    if (Directory.Exists(res) && Directory.Exists(Path.Combine(d.FullName, "src")))
                    {
                        return res;
                    }
                }
            }
            return Path.Combine(Directory.GetCurrentDirectory(), "Resources");
        }

        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        public static T Load<T>(string path) where T : Object
        {
            return Load(path, typeof(T)) as T;
        }

        public static Object Load(string path, Type systemTypeInstance)
        {
            if (string.IsNullOrEmpty(path))
            {
                return null;
            }
            string key = path + "|" + systemTypeInstance.FullName;
            Object cached;
            if (sCache.TryGetValue(key, out cached) && cached != null)
            {
                return cached;
            }
            string file = FindFile(path, systemTypeInstance);
            if (file == null)
            {
                return null;
            }
            Object asset = LoadFile(file);
            if (!systemTypeInstance.IsInstanceOfType(asset))
            {
                return null;
            }
            sCache[key] = asset;
            return asset;
        }

        // A .prefab file gives a GameObject template, any other file a TextAsset.
        internal static Object LoadFile(string file)
        {
            string assetName = Path.GetFileNameWithoutExtension(file);
            if (file.EndsWith(".prefab", StringComparison.OrdinalIgnoreCase))
            {
                return PrefabReader.Read(assetName, File.ReadAllLines(file));
            }
            return new TextAsset(assetName, File.ReadAllBytes(file));
        }

        private static string FindFile(string path, Type type)
        {
            string full = Path.Combine(RootPath, path.Replace('\\', '/'));
            string dir = Path.GetDirectoryName(full);
            string baseName = Path.GetFileName(full);
            if (!Directory.Exists(dir))
            {
                return null;
            }
            // Only GameObject, TextAsset and Object requests can find a file, so a Load for
            // Texture2D, Material or any other type always gives null here, unlike Unity.
            bool wantPrefab = type == typeof(Object) || type == typeof(GameObject);
            bool wantText = type == typeof(Object) || type == typeof(TextAsset);
            if (wantPrefab && File.Exists(full + ".prefab"))
            {
                return full + ".prefab";
            }
            if (wantText)
            {
                foreach (string ext in kTextExtensions)
                {
                    if (File.Exists(full + ext))
                    {
                        return full + ext;
                    }
                }
            }
            return null;
        }

        public static AsyncOperation UnloadUnusedAssets()
        {
            // This frees nothing and leaves the cache as it is, unlike Unity, which unloads assets
            // that nothing references any more.
            return new AsyncOperation();
        }
    }
}
