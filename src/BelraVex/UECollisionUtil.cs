using UnityEngine;

namespace BelraVex
{
    /// <summary>
    /// Segment tests: a segment is a start point and a delta, and a hit is told by the fraction of
    /// the delta at which it happens.
    /// </summary>
    public class UECollisionUtil
    {
        /// <summary>
        /// Segment against an axis-aligned box. A start inside the box hits at fraction 0.
        /// </summary>
        public static bool RayToAABB3(Vector3 start, Vector3 delta, Vector3 mins, Vector3 maxs, out Vector3 hitpos, out float frac, out Vector3 normal)
        {
            hitpos = start;
            frac = 0.0f;
            normal = Vector3.zero;
            float tmin = 0.0f;
            float tmax = 1.0f;
            int hitaxis = -1;
            float hitsign = 0.0f;
            for (int axis = 0; axis < 3; axis++)
            {
                float s = start[axis];
                float d = delta[axis];
                if (Mathf.Abs(d) < UEMathUtil.FLOAT_EPSILON)
                {
                    if (s < mins[axis] || s > maxs[axis])
                    {
                        return false;
                    }
                    continue;
                }
                float t1 = (mins[axis] - s) / d;
                float t2 = (maxs[axis] - s) / d;
                float sign = -1.0f;
                if (t1 > t2)
                {
                    float tmp = t1;
                    t1 = t2;
                    t2 = tmp;
                    sign = 1.0f;
                }
                if (t1 > tmin)
                {
                    tmin = t1;
                    hitaxis = axis;
                    hitsign = sign;
                }
                if (t2 < tmax)
                {
                    tmax = t2;
                }
                if (tmin > tmax)
                {
                    return false;
                }
            }
            frac = tmin;
            hitpos = start + delta * tmin;
            if (hitaxis >= 0)
            {
                normal[hitaxis] = hitsign;
            }
            return true;
        }

        /// <summary>
        /// Segment against triangle v0 v1 v2; with cullback a triangle seen from behind (not
        /// counter-clockwise towards the segment) is missed.
        /// </summary>
        public static bool RayToTriangle(Vector3 start, Vector3 delta, Vector3 v0, Vector3 v1, Vector3 v2, out Vector3 hitpos, bool cullback, out float frac)
        {
            hitpos = start;
            frac = 0.0f;
            Vector3 e1 = v1 - v0;
            Vector3 e2 = v2 - v0;
            Vector3 p = Vector3.Cross(delta, e2);
            float det = Vector3.Dot(e1, p);
            if (cullback ? det < UEMathUtil.FLOAT_EPSILON : Mathf.Abs(det) < UEMathUtil.FLOAT_EPSILON)
            {
                return false;
            }
            float inv = 1.0f / det;
            Vector3 t = start - v0;
            float u = Vector3.Dot(t, p) * inv;
            if (u < 0.0f || u > 1.0f)
            {
                return false;
            }
            Vector3 q = Vector3.Cross(t, e1);
            float v = Vector3.Dot(delta, q) * inv;
            if (v < 0.0f || u + v > 1.0f)
            {
                return false;
            }
            float f = Vector3.Dot(e2, q) * inv;
            if (f < 0.0f || f > 1.0f)
            {
                return false;
            }
            frac = f;
            hitpos = start + delta * f;
            return true;
        }
    }
}
