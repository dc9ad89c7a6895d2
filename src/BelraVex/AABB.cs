using UnityEngine;

namespace BelraVex
{
    /// <summary>
    /// Axis-aligned box kept both as Mins/Maxs and as Center/Extents; the Complete methods bring
    /// one form up to date with the other.
    /// </summary>
    public class AABB
    {
        public Vector3 Center;
        public Vector3 Extents;
        public Vector3 Mins;
        public Vector3 Maxs;

        public AABB()
        {
            Clear();
        }

        public AABB(Vector3 mins, Vector3 maxs)
        {
            Mins = mins;
            Maxs = maxs;
            CompleteCenterExts();
        }

        /// <summary>
        /// Empties the box so that the next AddVertex starts it at that vertex.
        /// </summary>
        public void Clear()
        {
            Mins = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
            Maxs = new Vector3(-float.MaxValue, -float.MaxValue, -float.MaxValue);
            Center = Vector3.zero;
            Extents = Vector3.zero;
        }

        public void AddVertex(Vector3 v)
        {
            Mins = Vector3.Min(Mins, v);
            Maxs = Vector3.Max(Maxs, v);
        }

        public void Merge(AABB other)
        {
            if (other == null)
            {
                return;
            }
            Mins = Vector3.Min(Mins, other.Mins);
            Maxs = Vector3.Max(Maxs, other.Maxs);
            CompleteCenterExts();
        }

        public void CompleteCenterExts()
        {
            Center = (Mins + Maxs) * 0.5f;
            Extents = (Maxs - Mins) * 0.5f;
        }

        public void CompleteMinsMaxs()
        {
            Mins = Center - Extents;
            Maxs = Center + Extents;
        }
    }
}
