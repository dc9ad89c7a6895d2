using UnityEngine;

namespace BelraVex
{
    /// <summary>
    /// A box swept against the brushes of the scene: its start, extents and move; the trace
    /// answers the planes it clipped (HitFlags) and the nearest one.
    /// </summary>
    public class BrushTraceInfo
    {
        /// <summary>
        /// A plane hit by the trace, through Point with Normal.
        /// </summary>
        public class UEClipPlane
        {
            public Vector3 Normal;
            public Vector3 Point;

            /// <summary>
            /// pos moved onto the plane along its normal.
            /// </summary>
            public Vector3 GetPorjectPos(Vector3 pos)
            {
                return pos - Normal * Vector3.Dot(pos - Point, Normal);
            }
        }

        public Vector3 Start;
        public Vector3 Delta;
        public Vector3 Extents;
        public float Fraction = 1.0f;
        public uint HitFlags;
        public UEClipPlane ClipPlane;

        /// <summary>
        /// Starts a trace from start along dir for dist (the whole dir when dist is 1).
        /// </summary>
        public void Init(Vector3 start, Vector3 dir, Vector3 extents, float dist = 1.0f)
        {
            Start = start;
            Delta = dir * dist;
            Extents = extents;
            Fraction = 1.0f;
            HitFlags = 0;
            ClipPlane = null;
        }
    }
}
