// Stand-in for the Unity engine's GameObject: a named object in the scene with a Transform and components; activation drives Awake, OnEnable and OnDisable.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        private static readonly List<GameObject> sSceneObjects = new List<GameObject>();

        [NonSerialized]
        internal List<Component> m_Components = new List<Component>();
        [NonSerialized]
        internal bool m_InScene;
        private Transform m_Transform;
        private bool m_ActiveSelf = true;
        private string m_Tag = "Untagged";

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name) : this(name, true)
        {
        }

        public GameObject(string name, params Type[] components) : this(name, true)
        {
            foreach (Type t in components)
            {
                AddComponent(t);
            }
        }

        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            m_Transform = new Transform();
            m_Transform.m_GameObject = this;
            m_Components.Add(m_Transform);
            if (inScene)
            {
                AddToScene();
            }
        }

        internal void AddToScene()
        {
            if (!m_InScene)
            {
                m_InScene = true;
                sSceneObjects.Add(this);
            }
        }

        internal void RemoveFromScene()
        {
            if (m_InScene)
            {
                m_InScene = false;
                sSceneObjects.Remove(this);
            }
        }

        internal static GameObject[] SceneObjects()
        {
            return sSceneObjects.ToArray();
        }

        public Transform transform
        {
            get { return m_Transform; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        /// <summary>
        /// Any integer is stored here; Unity logs an error and rejects a layer outside the range 0
        /// to 31.
        /// </summary>
        public int layer { get; set; }

        public string tag
        {
            get { return m_Tag; }
            // Any string is stored here, defined or not; Unity throws when the tag has not been
            // defined in the project's tag list.
            set { m_Tag = value; }
        }

        public bool activeSelf
        {
            get { return m_ActiveSelf; }
        }

        public bool activeInHierarchy
        {
            get
            {
                if (!m_InScene || !m_ActiveSelf || m_Destroyed)
                {
                    return false;
                }
                Transform parent = m_Transform.parent;
                return parent == null || parent.gameObject.activeInHierarchy;
            }
        }

        [Obsolete("GameObject.active is obsolete. Use GameObject.SetActive(), GameObject.activeSelf or GameObject.activeInHierarchy.")]
        public bool active
        {
            get { return activeInHierarchy; }
            set { SetActive(value); }
        }

        internal void SetActiveSilently(bool value)
        {
            m_ActiveSelf = value;
        }

        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value)
            {
                return;
            }
            bool wasActive = activeInHierarchy;
            m_ActiveSelf = value;
            bool isActive = activeInHierarchy;
            if (!wasActive && isActive)
            {
                ActivateHierarchy();
            }
            else if (wasActive && !isActive)
            {
                DeactivateHierarchy();
            }
        }

        // Calls Awake and OnEnable on every object below that is now active.
        internal void ActivateHierarchy()
        {
            if (!activeInHierarchy)
            {
                return;
            }
            foreach (Component c in m_Components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null && !mb.m_Destroyed)
                {
                    mb.DoAwake();
                    if (activeInHierarchy && mb.enabled && !mb.m_Destroyed)
                    {
                        mb.DoEnable();
                    }
                }
            }
            foreach (Transform child in m_Transform.ChildrenArray())
            {
                if (child.gameObject.m_ActiveSelf)
                {
                    child.gameObject.ActivateHierarchy();
                }
            }
        }

        // Calls OnDisable on every object below that was active; their coroutines stop.
        internal void DeactivateHierarchy()
        {
            foreach (Component c in m_Components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null)
                {
                    mb.DoDisable();
                    mb.StopAllCoroutines();
                }
            }
            foreach (Transform child in m_Transform.ChildrenArray())
            {
                if (child.gameObject.m_ActiveSelf)
                {
                    child.gameObject.DeactivateHierarchy();
                }
            }
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type componentType)
        {
            Component c = AttachComponent(componentType);
            if (c == null)
            {
                return null;
            }
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null && activeInHierarchy)
            {
                mb.DoAwake();
                if (activeInHierarchy && !mb.m_Destroyed)
                {
                    mb.DoEnable();
                }
            }
            return c;
        }

        // Makes the component and attaches it without any lifecycle call.
        internal Component AttachComponent(Type componentType)
        {
            if (componentType == typeof(Transform))
            {
                return m_Transform;
            }
            if (componentType.IsAbstract || !typeof(Component).IsAssignableFrom(componentType))
            {
                Debug.LogError("AddComponent: cannot add " + componentType.Name + " to " + name);
                return null;
            }
            // This stub does not read a RequireComponent attribute on the type; Unity adds each
            // component the attribute requires before adding this one.
            Component c = (Component)Activator.CreateInstance(componentType, true);
            c.m_GameObject = this;
            m_Components.Add(c);
            return c;
        }

        internal void RemoveComponent(Component c)
        {
            m_Components.Remove(c);
        }

        public T GetComponent<T>()
        {
            return (T)(object)GetComponent(typeof(T));
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in m_Components)
            {
                if (type.IsInstanceOfType(c) && !c.m_Destroyed)
                {
                    return c;
                }
            }
            return null;
        }

        public T[] GetComponents<T>()
        {
            List<T> result = new List<T>();
            GetComponents<T>(result);
            return result.ToArray();
        }

        public void GetComponents<T>(List<T> results)
        {
            results.Clear();
            foreach (Component c in m_Components)
            {
                if (c is T && !c.m_Destroyed)
                {
                    results.Add((T)(object)c);
                }
            }
        }

        public T GetComponentInChildren<T>()
        {
            return GetComponentInChildren<T>(false);
        }

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            return (T)(object)GetComponentInChildren(typeof(T), includeInactive);
        }

        public Component GetComponentInChildren(Type type, bool includeInactive)
        {
            if (includeInactive || activeInHierarchy || !m_InScene)
            {
                Component c = GetComponent(type);
                if (c != null)
                {
                    return c;
                }
            }
            foreach (Transform child in m_Transform.ChildrenArray())
            {
                Component c = child.gameObject.GetComponentInChildren(type, includeInactive);
                if (c != null)
                {
                    return c;
                }
            }
            return null;
        }

        public T[] GetComponentsInChildren<T>()
        {
            return GetComponentsInChildren<T>(false);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> result = new List<T>();
            GetComponentsInChildren<T>(includeInactive, result);
            return result.ToArray();
        }

        public void GetComponentsInChildren<T>(bool includeInactive, List<T> results)
        {
            results.Clear();
            foreach (Component c in CollectInChildren(typeof(T), includeInactive))
            {
                results.Add((T)(object)c);
            }
        }

        private List<Component> CollectInChildren(Type type, bool includeInactive)
        {
            List<Component> result = new List<Component>();
            Collect(type, includeInactive, result);
            return result;
        }

        private void Collect(Type type, bool includeInactive, List<Component> result)
        {
            if (!includeInactive && m_InScene && !activeInHierarchy)
            {
                return;
            }
            foreach (Component c in m_Components)
            {
                if (type.IsInstanceOfType(c) && !c.m_Destroyed)
                {
                    result.Add(c);
                }
            }
            foreach (Transform child in m_Transform.ChildrenArray())
            {
                child.gameObject.Collect(type, includeInactive, result);
            }
        }

        public void SendMessage(string methodName)
        {
            SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
        }

        public void SendMessage(string methodName, object value)
        {
            SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
        }

        public void SendMessage(string methodName, SendMessageOptions options)
        {
            SendMessage(methodName, null, options);
        }

        // As in Unity, inactive objects get no messages.
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool received = activeInHierarchy && MessageSender.Send(this, methodName, value);
            if (!received && options == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
            }
        }

        public void BroadcastMessage(string methodName)
        {
            BroadcastMessage(methodName, null, SendMessageOptions.RequireReceiver);
        }

        public void BroadcastMessage(string methodName, object parameter)
        {
            BroadcastMessage(methodName, parameter, SendMessageOptions.RequireReceiver);
        }

        public void BroadcastMessage(string methodName, SendMessageOptions options)
        {
            BroadcastMessage(methodName, null, options);
        }

        public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options)
        {
            if (!Broadcast(methodName, parameter) && options == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
            }
        }

        private bool Broadcast(string methodName, object parameter)
        {
            if (!activeInHierarchy)
            {
                return false;
            }
            bool received = MessageSender.Send(this, methodName, parameter);
            foreach (Transform child in m_Transform.ChildrenArray())
            {
                if (child.gameObject.Broadcast(methodName, parameter))
                {
                    received = true;
                }
            }
            return received;
        }

        // A name with '/' is a path of names from a root object.
        public static GameObject Find(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return null;
            }
            bool fromRoot = name.StartsWith("/");
            string path = fromRoot ? name.Substring(1) : name;
            int slash = path.IndexOf('/');
            string first = slash < 0 ? path : path.Substring(0, slash);
            foreach (GameObject go in sSceneObjects)
            {
                if (go.m_Destroyed || go.name != first || (fromRoot && go.transform.parent != null))
                {
                    continue;
                }
                GameObject found = go;
                if (slash >= 0)
                {
                    Transform t = go.transform.Find(path.Substring(slash + 1));
                    found = t != null ? t.gameObject : null;
                }
                if (found != null && found.activeInHierarchy)
                {
                    return found;
                }
            }
            return null;
        }
    }
}
