using UnityEngine;

namespace BelraVex
{
    /// <summary>
    /// Making, finding and destroying engine objects.
    /// </summary>
    public class UEGameObjectUtil
    {
        public static GameObject NewGameObject(string name = "GameObject")
        {
            return new GameObject(name);
        }

        /// <summary>
        /// Destroys at the end of the frame, or at once when immediate.
        /// </summary>
        public static void Destroy(UnityEngine.Object obj, bool immediate = false)
        {
            if (obj == null)
            {
                return;
            }
            if (immediate)
            {
                UnityEngine.Object.DestroyImmediate(obj);
            }
            else
            {
                UnityEngine.Object.Destroy(obj);
            }
        }

        /// <summary>
        /// The first descendant of parent with that name, searched depth first.
        /// </summary>
        public static Transform FindChild(Transform parent, string name)
        {
            if (parent == null)
            {
                return null;
            }
            for (int i = 0; i < parent.childCount; i++)
            {
                Transform child = parent.GetChild(i);
                if (child.name == name)
                {
                    return child;
                }
                Transform found = FindChild(child, name);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }
    }
}
