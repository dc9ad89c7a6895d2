// Stand-in for the Unity engine's SceneManager: a scene has no content here; loading one at the next frame's start destroys the root objects not kept by DontDestroyOnLoad and sends OnLevelWasLoaded.
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        private static readonly Dictionary<string, int> sBuildIndex = new Dictionary<string, int>();
        private static string sPendingScene;
        private static AsyncOperation sPendingOperation;

        public static string ActiveSceneName { get; private set; } = "";

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            if (sPendingOperation != null)
            {
                // A second call before the next frame drops the earlier scene and marks its
                // operation done without loading it, whereas Unity loads queued scenes in turn.
                sPendingOperation.isDone = true;
            }
            AsyncOperation op = new AsyncOperation();
            op.isDone = false;
            sPendingScene = sceneName;
            sPendingOperation = op;
            return op;
        }

        internal static void CancelPendingLoad()
        {
            sPendingScene = null;
            sPendingOperation = null;
        }

        internal static void ProcessPendingLoad()
        {
            if (sPendingOperation == null)
            {
                return;
            }
            string sceneName = sPendingScene;
            AsyncOperation op = sPendingOperation;
            sPendingScene = null;
            sPendingOperation = null;
            foreach (GameObject go in GameObject.SceneObjects())
            {
                if (go.transform.parent == null && !go.m_DontDestroyOnLoad && !go.m_Destroyed)
                {
                    PlayerLoopRunner.DestroyNow(go);
                }
            }
            int index;
            if (!sBuildIndex.TryGetValue(sceneName, out index))
            {
                // Indices follow the order in which scenes are first loaded, starting at 1, rather
                // than Unity's build settings.
                index = sBuildIndex.Count + 1;
                sBuildIndex[sceneName] = index;
            }
            ActiveSceneName = sceneName;
            op.isDone = true;
            foreach (GameObject go in GameObject.SceneObjects())
            {
                if (go.activeInHierarchy)
                {
                    MessageSender.Send(go, "OnLevelWasLoaded", index);
                }
            }
        }
    }
}
