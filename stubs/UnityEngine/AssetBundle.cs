// Stand-in for the Unity engine's AssetBundle. A bundle here is either a folder, whose files are its assets, or a text file listing one asset file a line (paths relative to the list's folder). An asset is named by its path in the bundle, with or without extension, or by its file name; case does not matter. Files load as Resources does: .prefab gives a GameObject template, any other file a TextAsset.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public class AssetBundle : Object
    {
        private readonly Dictionary<string, string> m_Files = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<string, Object> m_Loaded = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);

        private AssetBundle(string path)
        {
            name = Path.GetFileName(path);
            if (Directory.Exists(path))
            {
                foreach (string file in Directory.GetFiles(path, "*", SearchOption.AllDirectories))
                {
                    Add(Path.GetRelativePath(path, file).Replace('\\', '/'), file);
                }
            }
            else
            {
                string dir = Path.GetDirectoryName(Path.GetFullPath(path));
                foreach (string line in File.ReadAllLines(path))
                {
                    string rel = line.Trim();
                    if (rel.Length > 0)
                    {
                        Add(rel.Replace('\\', '/'), Path.Combine(dir, rel));
                    }
                }
            }
        }

        private void Add(string relative, string file)
        {
            string noExt = Path.ChangeExtension(relative, null);
            m_Files[relative] = file;
            m_Files[noExt] = file;
            string fileName = Path.GetFileNameWithoutExtension(relative);
            if (!m_Files.ContainsKey(fileName))
            {
                m_Files[fileName] = file;
            }
        }

        private static string LocalPath(string path)
        {
            return path.StartsWith("file://") ? path.Substring("file://".Length) : path;
        }

        public static AssetBundle LoadFromFile(string path)
        {
            path = LocalPath(path);
            if (string.IsNullOrEmpty(path) || (!File.Exists(path) && !Directory.Exists(path)))
            {
                Debug.LogError("Unable to open archive file: " + path);
                return null;
            }
            return new AssetBundle(path);
        }

        public static AssetBundleCreateRequest LoadFromFileAsync(string path)
        {
            return new AssetBundleCreateRequest(LoadFromFile(path));
        }

        public Object LoadAsset(string name)
        {
            if (m_Destroyed || string.IsNullOrEmpty(name))
            {
                return null;
            }
            Object asset;
            if (m_Loaded.TryGetValue(name, out asset) && asset != null)
            {
                return asset;
            }
            string file;
            if (!m_Files.TryGetValue(name.Replace('\\', '/'), out file) || !File.Exists(file))
            {
                return null;
            }
            asset = Resources.LoadFile(file);
            m_Loaded[name] = asset;
            return asset;
        }

        public AssetBundleRequest LoadAssetAsync(string name)
        {
            return new AssetBundleRequest(LoadAsset(name));
        }

        // With true, the assets loaded from the bundle are destroyed too.
        public void Unload(bool unloadAllLoadedObjects)
        {
            if (unloadAllLoadedObjects)
            {
                foreach (Object asset in m_Loaded.Values)
                {
                    if (asset != null)
                    {
                        DestroyImmediate(asset);
                    }
                }
            }
            m_Loaded.Clear();
            m_Files.Clear();
            m_Destroyed = true;
        }
    }
}
