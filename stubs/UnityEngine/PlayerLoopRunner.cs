// Stand-in for the Unity engine's player loop: RunFrame(delta) advances Time, then calls Start (once, before the first Update), Update, Invoke timers, coroutines, LateUpdate, OnGUI and end-of-frame coroutines on every active MonoBehaviour, then carries out the frame's Destroy calls; Pause sends OnApplicationPause.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class PlayerLoopRunner
    {
        private static readonly List<Object> sPendingDestroy = new List<Object>();

        public static bool InFrame { get; private set; }

        public static void RunFrame(float deltaSeconds)
        {
            if (InFrame)
            {
                throw new InvalidOperationException("RunFrame called inside a frame");
            }
            InFrame = true;
            try
            {
                Time.Advance(deltaSeconds);
                SceneManagement.SceneManager.ProcessPendingLoad();
                FlushDestroys();

                foreach (MonoBehaviour mb in LiveBehaviours(false))
                {
                    if (IsRunning(mb))
                    {
                        mb.DoStart();
                    }
                }
                // FixedUpdate is never called by this loop, unlike Unity, which calls it on
                // enabled scripts at the fixed timestep before Update.
                foreach (MonoBehaviour mb in LiveBehaviours(true))
                {
                    if (IsRunning(mb) && mb.m_Started)
                    {
                        MessageSender.CallLifecycle(mb, "Update");
                    }
                }
                foreach (MonoBehaviour mb in LiveBehaviours(false))
                {
                    if (!mb.m_Destroyed && mb.gameObject.activeInHierarchy)
                    {
                        mb.RunInvokes();
                    }
                }
                RunCoroutines(false);
                foreach (MonoBehaviour mb in LiveBehaviours(true))
                {
                    if (IsRunning(mb) && mb.m_Started)
                    {
                        MessageSender.CallLifecycle(mb, "LateUpdate");
                    }
                }
                GUI.BeginFrame();
                // OnGUI runs once per frame here. Unity calls it at least twice per frame, once
                // for the layout event and once for the repaint event, plus once for each input
                // event.
                foreach (MonoBehaviour mb in LiveBehaviours(true))
                {
                    if (IsRunning(mb) && mb.m_Started)
                    {
                        MessageSender.CallLifecycle(mb, "OnGUI");
                    }
                }
                RunCoroutines(true);
                FlushDestroys();
            }
            finally
            {
                InFrame = false;
            }
        }

        // As the player does when the application goes to the background (true) and comes back (false).
        public static void Pause(bool paused)
        {
            foreach (MonoBehaviour mb in LiveBehaviours(false))
            {
                System.Reflection.MethodInfo m = MessageSender.FindMethod(mb.GetType(), "OnApplicationPause", paused);
                if (m != null)
                {
                    MessageSender.Call(mb, m, paused);
                }
            }
        }

        // As the player does on quitting: OnApplicationQuit to every live MonoBehaviour, then every
        // object in the scene is destroyed (OnDisable, OnDestroy) and a scene load not yet done is dropped.
        public static void Quit()
        {
            Application.QuitRequested = false;
            foreach (MonoBehaviour mb in LiveBehaviours(false))
            {
                MessageSender.CallLifecycle(mb, "OnApplicationQuit");
            }
            sPendingDestroy.Clear();
            SceneManagement.SceneManager.CancelPendingLoad();
            foreach (GameObject go in GameObject.SceneObjects())
            {
                if (!go.m_Destroyed && go.transform.parent == null)
                {
                    DestroyNow(go);
                }
            }
        }

        private static bool IsRunning(MonoBehaviour mb)
        {
            return !mb.m_Destroyed && mb.enabled && mb.gameObject != null && mb.gameObject.activeInHierarchy;
        }

        private static List<MonoBehaviour> LiveBehaviours(bool enabledOnly)
        {
            List<MonoBehaviour> result = new List<MonoBehaviour>();
            foreach (GameObject go in GameObject.SceneObjects())
            {
                if (!go.activeInHierarchy)
                {
                    continue;
                }
                foreach (Component c in go.m_Components)
                {
                    MonoBehaviour mb = c as MonoBehaviour;
                    if (mb != null && !mb.m_Destroyed && (!enabledOnly || mb.enabled))
                    {
                        result.Add(mb);
                    }
                }
            }
            return result;
        }

        private static void RunCoroutines(bool endOfFrame)
        {
            List<Coroutine> ready = new List<Coroutine>();
            foreach (MonoBehaviour mb in LiveBehaviours(false))
            {
                foreach (Coroutine co in mb.m_Coroutines)
                {
                    if (co.IsReady(endOfFrame))
                    {
                        ready.Add(co);
                    }
                }
            }
            foreach (Coroutine co in ready)
            {
                co.Step();
            }
        }

        // Inside a frame the object goes at the frame's end, as in Unity; outside one, at once.
        internal static void ScheduleDestroy(Object obj)
        {
            if (InFrame)
            {
                if (!sPendingDestroy.Contains(obj))
                {
                    sPendingDestroy.Add(obj);
                }
            }
            else
            {
                DestroyNow(obj);
            }
        }

        private static void FlushDestroys()
        {
            while (sPendingDestroy.Count > 0)
            {
                Object[] pending = sPendingDestroy.ToArray();
                sPendingDestroy.Clear();
                foreach (Object obj in pending)
                {
                    DestroyNow(obj);
                }
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.m_Destroyed)
            {
                return;
            }
            GameObject go = obj as GameObject;
            if (go != null)
            {
                bool wasActive = go.activeInHierarchy;
                if (wasActive)
                {
                    go.DeactivateHierarchy();
                }
                DestroyTree(go);
                go.transform.DetachForDestroy();
                return;
            }
            Component c = obj as Component;
            if (c != null)
            {
                if (c is Transform)
                {
                    Debug.LogError("Destroying the transform component is not allowed.");
                    return;
                }
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null)
                {
                    mb.DoDisable();
                    mb.DoDestroy();
                }
                c.m_Destroyed = true;
                if (c.m_GameObject != null)
                {
                    c.m_GameObject.RemoveComponent(c);
                }
                return;
            }
            obj.m_Destroyed = true;
        }

        private static void DestroyTree(GameObject go)
        {
            foreach (Transform child in go.transform.ChildrenArray())
            {
                DestroyTree(child.gameObject);
            }
            foreach (Component c in go.m_Components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null)
                {
                    mb.DoDestroy();
                }
                c.m_Destroyed = true;
            }
            go.m_Destroyed = true;
            go.RemoveFromScene();
        }
    }
}
