// Stand-in for the Unity engine's Object: identity, names, Destroy, Instantiate and the rule that a destroyed object equals null.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        private static int sNextInstanceID = 0;

        [NonSerialized]
        internal int m_InstanceID;
        [NonSerialized]
        internal bool m_Destroyed;
        [NonSerialized]
        internal bool m_DontDestroyOnLoad;
        [NonSerialized]
        private string m_Name = "";

        public Object()
        {
            m_InstanceID = NextInstanceID();
        }

        internal static int NextInstanceID()
        {
            return System.Threading.Interlocked.Increment(ref sNextInstanceID);
        }

        public string name
        {
            get
            {
                Component c = this as Component;
                if (!ReferenceEquals(c, null) && !ReferenceEquals(c.m_GameObject, null))
                {
                    return c.m_GameObject.name;
                }
                return m_Name;
            }
            set
            {
                Component c = this as Component;
                if (!ReferenceEquals(c, null) && !ReferenceEquals(c.m_GameObject, null))
                {
                    c.m_GameObject.name = value;
                    return;
                }
                m_Name = value ?? "";
            }
        }

        // A component made with new, not AddComponent, has no engine object behind it, so it equals null.
        internal bool IsAlive()
        {
            if (m_Destroyed)
            {
                return false;
            }
            Component c = this as Component;
            return ReferenceEquals(c, null) || !ReferenceEquals(c.m_GameObject, null);
        }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }

        public override bool Equals(object other)
        {
            Object o = other as Object;
            if (o == null && other != null && !(other is Object))
            {
                return false;
            }
            return CompareBaseObjects(this, o);
        }

        public override int GetHashCode()
        {
            return m_InstanceID;
        }

        private static bool CompareBaseObjects(Object lhs, Object rhs)
        {
            bool lhsNull = ReferenceEquals(lhs, null);
            bool rhsNull = ReferenceEquals(rhs, null);
            if (lhsNull && rhsNull)
            {
                return true;
            }
            if (rhsNull)
            {
                return !lhs.IsAlive();
            }
            if (lhsNull)
            {
                return !rhs.IsAlive();
            }
            return lhs.m_InstanceID == rhs.m_InstanceID;
        }

        public static bool operator ==(Object x, Object y)
        {
            return CompareBaseObjects(x, y);
        }

        public static bool operator !=(Object x, Object y)
        {
            return !CompareBaseObjects(x, y);
        }

        public static implicit operator bool(Object exists)
        {
            return !CompareBaseObjects(exists, null);
        }

        public static void Destroy(Object obj)
        {
            if (ReferenceEquals(obj, null))
            {
                return;
            }
            PlayerLoopRunner.ScheduleDestroy(obj);
        }

        public static void DestroyImmediate(Object obj)
        {
            if (ReferenceEquals(obj, null))
            {
                return;
            }
            PlayerLoopRunner.DestroyNow(obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            // Unity only keeps root game objects across loads and warns when the target is not a
            // root, and for a component it applies to the component's game object. This stub only
            // sets the flag on the object given, with no check.
            if (!ReferenceEquals(target, null))
            {
                target.m_DontDestroyOnLoad = true;
            }
        }

        public static Object Instantiate(Object original)
        {
            return Cloner.Clone(original, null);
        }

        public static Object Instantiate(Object original, Transform parent)
        {
            return Cloner.Clone(original, parent);
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Cloner.Clone(original, null);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return (T)Cloner.Clone(original, parent);
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            Object[] found = FindObjectsOfType(typeof(T));
            T[] result = new T[found.Length];
            Array.Copy(found, result, found.Length);
            return result;
        }

        public static Object[] FindObjectsOfType(Type type)
        {
            List<Object> result = new List<Object>();
            foreach (GameObject go in GameObject.SceneObjects())
            {
                if (!go.activeInHierarchy)
                {
                    continue;
                }
                if (type.IsInstanceOfType(go))
                {
                    result.Add(go);
                    continue;
                }
                foreach (Component c in go.m_Components)
                {
                    if (type.IsInstanceOfType(c) && c.IsAlive())
                    {
                        Behaviour b = c as Behaviour;
                        if (b == null || b.enabled)
                        {
                            result.Add(c);
                        }
                    }
                }
            }
            return result.ToArray();
        }
    }
}
