// Stand-in for the Unity engine's Application: its folders lie under the folder that the environment variable UNITY_DATA_DIR names (default: .unitydata in the current directory); Quit asks the player to quit after the frame.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        private static string sRoot;

        public static string DataRoot
        {
            get
            {
                if (sRoot == null)
                {
                    string dir = Environment.GetEnvironmentVariable("UNITY_DATA_DIR");
                    if (string.IsNullOrEmpty(dir))
                    {
                        dir = Path.Combine(Directory.GetCurrentDirectory(), ".unitydata");
                    }
                    sRoot = Path.GetFullPath(dir);
                }
                return sRoot;
            }
        }

        private static string Folder(string name)
        {
            string path = Path.Combine(DataRoot, name);
            Directory.CreateDirectory(path);
            return path.Replace('\\', '/');
        }

        public static string persistentDataPath
        {
            get { return Folder("persistent"); }
        }

        public static string dataPath
        {
            get { return Folder("data"); }
        }

        public static string streamingAssetsPath
        {
            get { return Folder(Path.Combine("data", "StreamingAssets")); }
        }

        public static bool isPlaying
        {
            get { return true; }
        }

        public static bool isEditor
        {
            get { return false; }
        }

        public static NetworkReachability internetReachability
        {
            get { return NetworkReachability.ReachableViaLocalAreaNetwork; }
        }

        // Draws nothing, so there is no screenshot to write.
        public static void CaptureScreenshot(string filename)
        {
        }

        // Set by Quit; the player quits after the frame, as Unity's player does.
        public static bool QuitRequested { get; internal set; }

        public static void Quit()
        {
            QuitRequested = true;
        }

        public static AsyncOperation LoadLevelAsync(string levelName)
        {
            return SceneManagement.SceneManager.LoadSceneAsync(levelName);
        }
    }
}
