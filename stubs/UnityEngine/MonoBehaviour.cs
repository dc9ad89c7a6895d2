// Stand-in for the Unity engine's MonoBehaviour: the script component; the player loop calls its Awake, Start, Update and the rest by name.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        private class InvokeEntry
        {
            public string MethodName;
            public float Time;
        }

        [NonSerialized]
        internal bool m_Awoken;
        [NonSerialized]
        internal bool m_Started;
        [NonSerialized]
        internal bool m_OnEnableCalled;
        [NonSerialized]
        internal List<Coroutine> m_Coroutines = new List<Coroutine>();
        [NonSerialized]
        private List<InvokeEntry> m_Invokes = new List<InvokeEntry>();

        internal void DoAwake()
        {
            if (m_Awoken)
            {
                return;
            }
            m_Awoken = true;
            MessageSender.CallLifecycle(this, "Awake");
        }

        internal void DoEnable()
        {
            if (m_OnEnableCalled || !enabled)
            {
                return;
            }
            m_OnEnableCalled = true;
            MessageSender.CallLifecycle(this, "OnEnable");
        }

        internal void DoDisable()
        {
            if (!m_OnEnableCalled)
            {
                return;
            }
            m_OnEnableCalled = false;
            MessageSender.CallLifecycle(this, "OnDisable");
        }

        internal void DoStart()
        {
            if (m_Started)
            {
                return;
            }
            m_Started = true;
            object ret = MessageSender.CallLifecycle(this, "Start");
            IEnumerator routine = ret as IEnumerator;
            if (routine != null)
            {
                StartCoroutine(routine);
            }
        }

        internal void DoDestroy()
        {
            StopAllCoroutines();
            m_Invokes.Clear();
            if (m_Awoken)
            {
                MessageSender.CallLifecycle(this, "OnDestroy");
            }
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null)
            {
                throw new NullReferenceException("routine is null");
            }
            if (m_GameObject == null || !m_GameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine(this, routine);
            m_Coroutines.Add(co);
            co.Step();
            return co;
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine co in m_Coroutines.ToArray())
            {
                co.Stop();
            }
            m_Coroutines.Clear();
        }

        public void Invoke(string methodName, float time)
        {
            InvokeEntry entry = new InvokeEntry();
            entry.MethodName = methodName;
            entry.Time = Time.time + time;
            m_Invokes.Add(entry);
        }

        public void CancelInvoke()
        {
            m_Invokes.Clear();
        }

        public void CancelInvoke(string methodName)
        {
            m_Invokes.RemoveAll(e => e.MethodName == methodName);
        }

        public bool IsInvoking()
        {
            return m_Invokes.Count > 0;
        }

        public bool IsInvoking(string methodName)
        {
            return m_Invokes.Exists(e => e.MethodName == methodName);
        }

        internal void RunInvokes()
        {
            if (m_Invokes.Count == 0)
            {
                return;
            }
            foreach (InvokeEntry entry in m_Invokes.ToArray())
            {
                if (entry.Time > Time.time || !m_Invokes.Contains(entry))
                {
                    continue;
                }
                m_Invokes.Remove(entry);
                // A name with no parameterless method on this behaviour is dropped silently here.
                // Unity logs that the invoked method couldn't be called.
                MessageSender.CallLifecycle(this, entry.MethodName);
                if (m_Destroyed || m_GameObject == null || !m_GameObject.activeInHierarchy)
                {
                    return;
                }
            }
        }
    }
}
