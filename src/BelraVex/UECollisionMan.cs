using UnityEngine;

namespace BelraVex
{
    /// <summary>
    /// Ray traces against the scene's colliders, keeping the nearest hit in the trace.
    /// </summary>
    public class UECollisionMan
    {
        public bool DebugRender { get; set; }

        /// <summary>
        /// True when the segment hits collide nearer than the trace's hit so far.
        /// </summary>
        public bool RayTrace(Vector3 start, Vector3 delta, UERayTrace trace, UECollide collide)
        {
            if (collide == null || trace == null)
            {
                return false;
            }
            float frac;
            Vector3 normal;
            if (!collide.RayTrace(start, delta, out frac, out normal))
            {
                return false;
            }
            float dist = delta.magnitude * frac;
            if (dist >= trace.traceRt.hitDist)
            {
                return false;
            }
            trace.traceRt.hitDist = dist;
            trace.traceRt.hitPos = start + delta * frac;
            trace.traceRt.hitNormal = normal;
            return true;
        }
    }
}
