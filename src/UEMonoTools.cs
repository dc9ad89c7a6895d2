/*
 * Static helpers wrap Unity's object creation, destruction and component lookup. When handed a
 * null object, each helper returns null or an empty array, or does nothing, instead of throwing.
 * CreateChild copies a prefab and, given a parent, passes the copy through SetChildIdentity, which
 * reparents it and resets its local transform. RemoveComponentsInChildren builds on
 * GetComponentsInChildren, so the same includeSelf filter decides what gets destroyed. No state is
 * kept between calls.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Helpers over GameObjects and their components.
/// </summary>
public class UEMonoTools
{
    public static GameObject NewGameObject(string name = "GameObject")
    {
        return new GameObject(name);
    }

    public static Object Instantiate(Object original)
    {
        // Unity's overloaded == also treats a destroyed object as null, so a destroyed original
        // gives null rather than a copy.
        return original == null ? null : Object.Instantiate(original);
    }

    // A copy of prefab under parent (none: at the root), placed at the parent's origin.
    public static GameObject CreateChild(GameObject parent, GameObject prefab)
    {
        if (prefab == null)
        {
            return null;
        }

        GameObject go = Object.Instantiate(prefab) as GameObject;
        if (parent != null)
        {
            // setLayer is true here, so the copy also takes the parent's layer.
            SetChildIdentity(parent, go, true);
        }
        return go;
    }

    // setLayer: the child takes the parent's layer.
    public static void SetChildIdentity(GameObject parent, GameObject child, bool setLayer)
    {
        if (parent == null || child == null)
        {
            return;
        }

        Transform t = child.transform;
        // With worldPositionStays false, Unity does not recompute the local values to keep the
        // child's world pose. The three lines after this one set them to identity, so the child
        // ends at the parent's origin, unrotated, at unit scale relative to the parent.
        t.SetParent(parent.transform, false);
        t.localPosition = Vector3.zero;
        t.localRotation = Quaternion.identity;
        t.localScale = Vector3.one;
        if (setLayer)
        {
            child.layer = parent.layer;
        }
    }

    public static void Destroy(Object obj, bool immediate = false)
    {
        if (obj == null)
        {
            return;
        }

        if (immediate)
        {
            // DestroyImmediate removes the object at once, which also works in the editor outside
            // play mode; Destroy defers removal to the end of the frame.
            Object.DestroyImmediate(obj);
        }
        else
        {
            Object.Destroy(obj);
        }
    }

    public static T GetOrAddComponent<T>(GameObject go) where T : Component
    {
        if (go == null)
        {
            return null;
        }

        T comp = go.GetComponent<T>();
        if (comp == null)
        {
            comp = go.AddComponent<T>();
        }
        return comp;
    }

    // inParents: when the object lacks one, its nearest parent that has one gives it.
    public static T GetComponent<T>(GameObject go, bool inParents) where T : Component
    {
        if (go == null)
        {
            return null;
        }

        Transform t = go.transform;
        while (t != null)
        {
            T comp = t.GetComponent<T>();
            // Without inParents the loop returns after checking go itself, found or not. With
            // inParents it climbs the parents until one has T, and gives null once it passes the
            // root.
            if (comp != null || !inParents)
            {
                return comp;
            }
            t = t.parent;
        }
        return null;
    }

    public static T[] GetComponentsInChildren<T>(GameObject go, bool includeInactive, bool includeSelf) where T : Component
    {
        if (go == null)
        {
            return new T[0];
        }

        // Unity's GetComponentsInChildren includes go's own components, so includeSelf can return
        // the result as it is; otherwise those on go itself are filtered out below.
        T[] all = go.GetComponentsInChildren<T>(includeInactive);
        if (includeSelf)
        {
            return all;
        }

        List<T> list = new List<T>();
        for (int i = 0; i < all.Length; i++)
        {
            if (all[i].gameObject != go)
            {
                list.Add(all[i]);
            }
        }
        return list.ToArray();
    }

    public static void RemoveComponentsInChildren<T>(GameObject go, bool includeInactive, bool includeSelf) where T : Component
    {
        T[] comps = GetComponentsInChildren<T>(go, includeInactive, includeSelf);
        for (int i = 0; i < comps.Length; i++)
        {
            // Object.Destroy is deferred, so these components still turn up in lookups until the
            // frame ends.
            Object.Destroy(comps[i]);
        }
    }

    // The component of the first object named name under go (go itself included), depth first.
    public static T GetComponentInChildrenByName<T>(GameObject go, string name, bool includeInactive = false) where T : Component
    {
        // When includeInactive is false, an inactive go ends the search of its whole subtree,
        // since its children are then inactive in the hierarchy too.
        if (go == null || (!includeInactive && !go.activeInHierarchy))
        {
            return null;
        }

        // A matching name on an object without T does not end the search; its children are still
        // searched.
        if (go.name == name)
        {
            T comp = go.GetComponent<T>();
            if (comp != null)
            {
                return comp;
            }
        }

        Transform t = go.transform;
        for (int i = 0; i < t.childCount; i++)
        {
            T comp = GetComponentInChildrenByName<T>(t.GetChild(i).gameObject, name, includeInactive);
            if (comp != null)
            {
                return comp;
            }
        }
        return null;
    }
}
