// Stand-in for the Unity engine's Instantiate: copies an object tree, making each component anew and copying its serialized fields, with references inside the tree pointed at the copies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Cloner
    {
        // With a parent, the copy keeps its local position, rotation and scale under it.
        internal static Object Clone(Object original, Transform parent)
        {
            if (ReferenceEquals(original, null) || !original.IsAlive())
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            GameObject sourceGo = original as GameObject;
            Component sourceComp = original as Component;
            if (sourceComp != null)
            {
                sourceGo = sourceComp.gameObject;
            }
            if (sourceGo == null)
            {
                // A copy made here by MemberwiseClone shares the original's lists, arrays and
                // other reference fields, unlike Unity, which gives the copy its own copy of the
                // serialized data.
                Object copy = (Object)CloneValue(original);
                copy.name = original.name + "(Clone)";
                return copy;
            }

            Dictionary<Object, Object> map = new Dictionary<Object, Object>(new ReferenceComparer());
            GameObject root = CopyTree(sourceGo, map);
            root.name = sourceGo.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                Component from = pair.Key as Component;
                if (from != null && !(from is Transform))
                {
                    CopyFields(from, (Component)pair.Value, map);
                }
            }
            if (parent != null)
            {
                root.transform.SetParent(parent, false);
            }
            MarkInScene(root);
            root.ActivateHierarchy();
            return sourceComp != null ? map[sourceComp] : root;
        }

        private static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name, false);
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.SetActiveSilently(source.activeSelf);
            copy.layer = source.layer;
            copy.tag = source.tag;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localScale = source.transform.localScale;
            foreach (Component c in source.m_Components)
            {
                if (c is Transform || c.m_Destroyed)
                {
                    continue;
                }
                map[c] = copy.AttachComponent(c.GetType());
            }
            foreach (Transform child in source.transform.ChildrenArray())
            {
                GameObject childCopy = CopyTree(child.gameObject, map);
                childCopy.transform.SetParent(copy.transform, false);
            }
            return copy;
        }

        private static void MarkInScene(GameObject go)
        {
            go.AddToScene();
            foreach (Transform child in go.transform.ChildrenArray())
            {
                MarkInScene(child.gameObject);
            }
        }

        // A field is copied when Unity serializes it: public or [SerializeField], not static, not [NonSerialized].
        // Fields of the engine's own components are all kept, bar the bookkeeping marked [NonSerialized].
        internal static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            for (Type t = type; t != null && t != typeof(Object); t = t.BaseType)
            {
                bool engineType = IsEngineType(t);
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsDefined(typeof(NonSerializedAttribute), false) || f.IsInitOnly || f.IsLiteral)
                    {
                        continue;
                    }
                    if (engineType || f.IsPublic || f.IsDefined(typeof(SerializeField), true))
                    {
                        yield return f;
                    }
                }
            }
        }

        internal static bool IsEngineType(Type t)
        {
            return t.Namespace != null && (t.Namespace == "UnityEngine" || t.Namespace.StartsWith("UnityEngine."));
        }

        private static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo f in SerializedFields(from.GetType()))
            {
                f.SetValue(to, Remap(f.GetValue(from), map));
            }
        }

        private static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value == null)
            {
                return null;
            }
            Object uo = value as Object;
            if (uo != null)
            {
                Object mapped;
                return map.TryGetValue(uo, out mapped) ? mapped : value;
            }
            Array array = value as Array;
            if (array != null)
            {
                Array copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; ++i)
                {
                    copy.SetValue(Remap(array.GetValue(i), map), i);
                }
                return copy;
            }
            Type type = value.GetType();
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList list = (IList)Activator.CreateInstance(type);
                foreach (object item in (IList)value)
                {
                    list.Add(Remap(item, map));
                }
                return list;
            }
            if (IsSerializableClass(type))
            {
                // Copied by value, as the engine serializes it, its references remapped.
                object copy = sMemberwiseClone.Invoke(value, null);
                foreach (FieldInfo f in SerializedFields(type))
                {
                    f.SetValue(copy, Remap(f.GetValue(value), map));
                }
                return copy;
            }
            // Any other value is shared by reference with the original, even a field Unity does
            // not serialize, such as a Dictionary; Unity leaves such a field at the value the new
            // instance's constructor and initializers give it.
            return value;
        }

        // A class of the game's own marked [Serializable], whose elements a view binds.
        internal static bool IsSerializableClass(Type type)
        {
            return type.IsClass && !type.IsArray && type.IsDefined(typeof(SerializableAttribute), false)
                && !typeof(Object).IsAssignableFrom(type) && type.Assembly != typeof(object).Assembly
                && type.Assembly != typeof(Cloner).Assembly && type.GetConstructor(Type.EmptyTypes) != null;
        }

        private static readonly MethodInfo sMemberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

        // A type with a copy constructor (Material) copies through it; others copy field by field.
        private static object CloneValue(Object original)
        {
            ConstructorInfo copyCtor = original.GetType().GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new Type[] { original.GetType() }, null);
            if (copyCtor != null)
            {
                return copyCtor.Invoke(new object[] { original });
            }
            Object copy = (Object)sMemberwiseClone.Invoke(original, null);
            copy.m_InstanceID = Object.NextInstanceID();
            return copy;
        }

        private class ReferenceComparer : IEqualityComparer<Object>
        {
            public bool Equals(Object x, Object y)
            {
                return ReferenceEquals(x, y);
            }

            public int GetHashCode(Object obj)
            {
                return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(obj);
            }
        }
    }
}
