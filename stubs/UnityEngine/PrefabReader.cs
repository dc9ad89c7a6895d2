// Stand-in for the Unity engine's prefab asset: reads a view, one object a line, two spaces of indent a level, "name: Component, Component" ("name @x,y,z: ..." at that local position, "...: UILabel = text" with that text, "...: Component(field=value)" with that field's value); builds a template tree outside the scene and binds each serialized field of each component to the descendant with the field's name (its component of the field's type, its GameObject or its Transform; an array or list gets, in order, the children of that descendant; an array of a serializable class gets one element a child, its fields bound within that child).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Turns the indented lines into a GameObject tree, tracking the open ancestors in a list
    /// indexed by indent level, then renames the root to the asset name and binds component fields
    /// through the whole tree. A Unity prefab stores each reference it holds, but here references
    /// come only from names: Bind, depth first from the root, fills each unset serialized field of
    /// a non-engine component with the nearest descendant named like the field.
    /// </summary>
    internal static class PrefabReader
    {
        private static readonly Dictionary<string, Type> sTypes = new Dictionary<string, Type>();

        internal static GameObject Read(string assetName, string[] lines)
        {
            GameObject root = null;
            List<GameObject> stack = new List<GameObject>();
            foreach (string raw in lines)
            {
                string line = raw.TrimEnd();
                if (line.Trim().Length == 0 || line.TrimStart().StartsWith("#"))
                {
                    continue;
                }
                int spaces = line.Length - line.TrimStart(' ').Length;
                int level = spaces / 2;
                string content = line.Trim();
                // "name: Component = text" gives the object's label its text, as a view keeps it.
                string text = null;
                int eq = content.IndexOf(" = ");
                if (eq >= 0)
                {
                    text = content.Substring(eq + 3);
                    content = content.Substring(0, eq);
                }
                int colon = content.IndexOf(':');
                string name = (colon < 0 ? content : content.Substring(0, colon)).Trim();
                // "name @x,y,z" places the object at that local position.
                Vector3 local = Vector3.zero;
                int at = name.IndexOf(" @");
                if (at >= 0)
                {
                    string[] xyz = name.Substring(at + 2).Split(',');
                    for (int i = 0; i < xyz.Length && i < 3; i++)
                    {
                        local[i] = float.Parse(xyz[i], System.Globalization.CultureInfo.InvariantCulture);
                    }
                    name = name.Substring(0, at).Trim();
                }
                GameObject go = new GameObject(name, false);
                go.transform.localPosition = local;
                if (colon >= 0)
                {
                    foreach (string typeName in content.Substring(colon + 1).Split(','))
                    {
                        string tn = typeName.Trim();
                        if (tn.Length == 0)
                        {
                            continue;
                        }
                        // "Component(field=value)" gives the component's field that value, as a view keeps it.
                        string setting = null;
                        int paren = tn.IndexOf('(');
                        if (paren > 0 && tn.EndsWith(")"))
                        {
                            setting = tn.Substring(paren + 1, tn.Length - paren - 2);
                            tn = tn.Substring(0, paren).Trim();
                        }
                        Type t = FindType(tn);
                        if (t == null)
                        {
                            Debug.LogWarning("Prefab " + assetName + ": no component type " + tn);
                            continue;
                        }
                        Component comp = go.AttachComponent(t);
                        PropertyInfo textProp = text == null ? null : t.GetProperty("text", typeof(string));
                        if (textProp != null && textProp.CanWrite)
                        {
                            textProp.SetValue(comp, text);
                        }
                        int eqAt = setting == null ? -1 : setting.IndexOf('=');
                        FieldInfo field = eqAt < 0 ? null : t.GetField(setting.Substring(0, eqAt).Trim());
                        if (field != null)
                        {
                            field.SetValue(comp, Convert.ChangeType(setting.Substring(eqAt + 1).Trim(), field.FieldType, System.Globalization.CultureInfo.InvariantCulture));
                        }
                    }
                }
                if (root == null)
                {
                    root = go;
                    stack.Add(go);
                    continue;
                }
                // Keeps level between 1 and the open depth, so any line joins the tree: with
                // [root, A] open, a level-3 line gives level 2 and becomes A's child, and a
                // level-0 line gives level 1, drops A and becomes root's child.
                level = Math.Max(1, Math.Min(level, stack.Count));
                stack.RemoveRange(level, stack.Count - level);
                go.transform.SetParent(stack[level - 1].transform, false);
                stack.Add(go);
            }
            if (root == null)
            {
                return null;
            }
            root.name = assetName;
            Bind(root);
            return root;
        }

        /// <summary>
        /// Takes the first non-abstract Component type matching by full or short name among the
        /// loaded assemblies; only hits are cached, so an unknown name rescans them each call.
        /// </summary>
        private static Type FindType(string name)
        {
            Type found;
            lock (sTypes)
            {
                if (sTypes.TryGetValue(name, out found))
                {
                    return found;
                }
            }
            foreach (Assembly asm in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] types;
                try
                {
                    types = asm.GetTypes();
                }
                catch (ReflectionTypeLoadException e)
                {
                    types = e.Types;
                }
                foreach (Type t in types)
                {
                    if (t != null && (t.FullName == name || t.Name == name) && typeof(Component).IsAssignableFrom(t) && !t.IsAbstract)
                    {
                        found = t;
                        break;
                    }
                }
                if (found != null)
                {
                    break;
                }
            }
            if (found != null)
            {
                lock (sTypes)
                {
                    sTypes[name] = found;
                }
            }
            return found;
        }

        private static void Bind(GameObject go)
        {
            foreach (Component c in go.m_Components)
            {
                if (Cloner.IsEngineType(c.GetType()))
                {
                    continue;
                }
                foreach (FieldInfo f in Cloner.SerializedFields(c.GetType()))
                {
                    if (Cloner.IsEngineType(f.DeclaringType))
                    {
                        continue;
                    }
                    object value = f.GetValue(c);
                    // A field that already holds a value is kept; only null fields, arrays with no
                    // non-null element and empty lists get bound.
                    if (value != null && !IsEmptyArray(value) && !(value is IList && !(value is Array) && ((IList)value).Count == 0))
                    {
                        continue;
                    }
                    Transform target = FindDescendant(go.transform, f.Name);
                    if (target == null)
                    {
                        continue;
                    }
                    object bound = BindValue(f.FieldType, target);
                    if (bound != null)
                    {
                        f.SetValue(c, bound);
                    }
                }
            }
            foreach (Transform child in go.transform.ChildrenArray())
            {
                Bind(child.gameObject);
            }
        }

        // No elements, or only empty slots (an array the class sizes is bound as an empty one is).
        private static bool IsEmptyArray(object value)
        {
            Array array = value as Array;
            if (array == null)
            {
                return false;
            }
            foreach (object item in array)
            {
                if (item != null)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Breadth first, so a nearer descendant beats a deeper one of the same name; the start
        /// object itself never matches.
        /// </summary>
        private static Transform FindDescendant(Transform from, string name)
        {
            Queue<Transform> queue = new Queue<Transform>();
            foreach (Transform child in from.ChildrenArray())
            {
                queue.Enqueue(child);
            }
            while (queue.Count > 0)
            {
                Transform t = queue.Dequeue();
                if (t.name == name)
                {
                    return t;
                }
                foreach (Transform child in t.ChildrenArray())
                {
                    queue.Enqueue(child);
                }
            }
            return null;
        }

        private static object One(Type type, Transform target)
        {
            if (type == typeof(GameObject))
            {
                return target.gameObject;
            }
            if (type == typeof(Transform))
            {
                return target;
            }
            if (typeof(Component).IsAssignableFrom(type) || type.IsInterface)
            {
                return target.gameObject.GetComponent(type);
            }
            return null;
        }

        private static object BindValue(Type fieldType, Transform target)
        {
            if (fieldType.IsArray)
            {
                Type element = fieldType.GetElementType();
                List<object> items = Items(element, target);
                if (items == null)
                {
                    return null;
                }
                Array array = Array.CreateInstance(element, items.Count);
                for (int i = 0; i < items.Count; ++i)
                {
                    array.SetValue(items[i], i);
                }
                return array;
            }
            if (fieldType.IsGenericType && fieldType.GetGenericTypeDefinition() == typeof(List<>))
            {
                List<object> items = Items(fieldType.GetGenericArguments()[0], target);
                if (items == null)
                {
                    return null;
                }
                IList list = (IList)Activator.CreateInstance(fieldType);
                foreach (object item in items)
                {
                    list.Add(item);
                }
                return list;
            }
            return One(fieldType, target);
        }

        private static List<object> Items(Type element, Transform target)
        {
            if (Cloner.IsSerializableClass(element))
            {
                // A serializable class's element a child: its fields bind to that child's descendants.
                List<object> made = new List<object>();
                foreach (Transform child in target.ChildrenArray())
                {
                    object item = Activator.CreateInstance(element);
                    foreach (FieldInfo f in Cloner.SerializedFields(element))
                    {
                        Transform field = FindDescendant(child, f.Name);
                        object bound = field == null ? null : BindValue(f.FieldType, field);
                        if (bound != null)
                        {
                            f.SetValue(item, bound);
                        }
                    }
                    made.Add(item);
                }
                return made;
            }
            if (element != typeof(GameObject) && !typeof(Component).IsAssignableFrom(element) && !element.IsInterface)
            {
                return null;
            }
            List<object> items = new List<object>();
            foreach (Transform child in target.ChildrenArray())
            {
                object item = One(element, child);
                if (item != null)
                {
                    items.Add(item);
                }
            }
            return items;
        }
    }
}
