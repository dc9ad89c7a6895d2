using UnityEngine;

namespace BelraVex
{
    /// <summary>
    /// A segment traced over the terrain and its result: the fraction of the delta at the hit and
    /// the surface normal there.
    /// </summary>
    public class UETerrainRaytrace
    {
        public Vector3 vStart;
        public Vector3 vEnd;
        public Vector3 vDelta;
        public Vector3 vNormal;
        public float fFraction;
    }
}
