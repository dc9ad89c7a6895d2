using UnityEngine;

namespace BelraVex
{
    /// <summary>
    /// The nearest hit of a ray trace so far: how far, where, the surface normal, and what was hit.
    /// </summary>
    public class UETraceRt
    {
        /// <summary>
        /// Kinds of things a trace hits, as the host's tap reads them (the ground is 1 or 2, players 3).
        /// </summary>
        public class UEHitEntity
        {
            public const uint NPC = 4;
        }

        public float hitDist = float.MaxValue;
        public Vector3 hitPos;
        public Vector3 hitNormal;
        public long objectID;
        public uint hitEntity;
    }
}
