/*
 * Holds a convex collider as bounding planes plus corner points, with both in the owner's local
 * space. It also keeps world copies of the planes and a box over the corners, which SetTransform
 * rebuilds from the local data. RayTrace clips a segment against the world planes and reports the
 * entry fraction and normal. UECollisionMan compares these fractions across colliders. Load and
 * Save persist only the local data, so a transform must be applied again after loading.
 */
using System.Collections.Generic;
using UnityEngine;

namespace BelraVex
{
    /// <summary>
    /// A convex collider of the terrain data: the planes that bound it (normal and distance, the
    /// inside where Dot(normal, p) is at most the distance) and its corners, in the local space of
    /// its owner, moved into the world by SetTransform.
    /// </summary>
    public class UECollide : UETerrData
    {
        /// <summary>
        /// Unit normals in local space, paired by index with mLstDist.
        /// </summary>
        private List<Vector3> mLstNormal = new List<Vector3>();
        private List<float> mLstDist = new List<float>();
        private List<Vector3> mLstVert = new List<Vector3>();
        /// <summary>
        /// World normals and distances, same indices as the local lists. RayTrace reads only these.
        /// </summary>
        private List<Vector3> mLstWorldNormal = new List<Vector3>();
        private List<float> mLstWorldDist = new List<float>();
        /// <summary>
        /// Bounds the local corners until SetTransform runs, and the transformed corners after
        /// that.
        /// </summary>
        private AABB mAABB = new AABB();

        public UECollide()
            : this(TERRAINDATA_TYPE.CONVEX_DATA)
        {
        }

        public UECollide(TERRAINDATA_TYPE type)
            : base(type)
        {
        }

        public AABB BoundAABB { get { return mAABB; } }

        public bool IsDebugRender { get; private set; }

        public void AddPlane(Vector3 normal, float dist)
        {
            // The normal is normalized but the distance is stored as given. The world lists start
            // equal to the local ones, so the collider acts as if untransformed until SetTransform
            // is called.
            mLstNormal.Add(normal.normalized);
            mLstDist.Add(dist);
            mLstWorldNormal.Add(normal.normalized);
            mLstWorldDist.Add(dist);
        }

        public void AddVertex(Vector3 v)
        {
            mLstVert.Add(v);
            mAABB.AddVertex(v);
            // The box's center and extents are recomputed after every added corner.
            mAABB.CompleteCenterExts();
        }

        /// <summary>
        /// Moves the collider by mat; the planes and the box follow.
        /// </summary>
        public void SetTransform(Matrix4x4 mat)
        {
            for (int i = 0; i < mLstNormal.Count; i++)
            {
                // Example: normal (0,1,0), distance 2, matrix translating by (0,3,0). The plane
                // point (0,2,0) maps to (0,5,0), and the dot product below gives world distance 5.
                Vector3 point = mat.MultiplyPoint3x4(mLstNormal[i] * mLstDist[i]);
                Vector3 normal = mat.MultiplyVector(mLstNormal[i]).normalized;
                mLstWorldNormal[i] = normal;
                mLstWorldDist[i] = Vector3.Dot(normal, point);
            }
            // The box is rebuilt from the moved corners, so it stays axis-aligned in world space.
            mAABB.Clear();
            for (int i = 0; i < mLstVert.Count; i++)
            {
                mAABB.AddVertex(mat.MultiplyPoint3x4(mLstVert[i]));
            }
            mAABB.CompleteCenterExts();
        }

        /// <summary>
        /// Segment start..start+delta against the collider; frac is where along delta it enters.
        /// A start inside does not hit.
        /// </summary>
        public bool RayTrace(Vector3 start, Vector3 delta, out float frac, out Vector3 normal)
        {
            frac = 0.0f;
            normal = Vector3.zero;
            if (mLstWorldNormal.Count == 0)
            {
                return false;
            }
            float tenter = 0.0f;
            float texit = 1.0f;
            bool entered = false;
            for (int i = 0; i < mLstWorldNormal.Count; i++)
            {
                Vector3 n = mLstWorldNormal[i];
                // A positive value means the start is on the outer side of this plane.
                float dist = Vector3.Dot(n, start) - mLstWorldDist[i];
                float dn = Vector3.Dot(n, delta);
                // A segment parallel to a plane never crosses it. It misses if it starts outside
                // that plane; otherwise the plane does not limit it.
                if (Mathf.Abs(dn) < UEMathUtil.FLOAT_EPSILON)
                {
                    if (dist > 0.0f)
                    {
                        return false;
                    }
                    continue;
                }
                float t = -dist / dn;
                // A negative dn means the segment moves inward. The latest entering crossing is
                // the entry point, and its plane gives the hit normal. The earliest leaving
                // crossing ends the inside span.
                if (dn < 0.0f)
                {
                    if (t > tenter)
                    {
                        tenter = t;
                        normal = n;
                        entered = true;
                    }
                }
                else if (t < texit)
                {
                    texit = t;
                }
                // Entering after already leaving means the segment passes the collider by.
                if (tenter > texit)
                {
                    return false;
                }
            }
            // No entering crossing after fraction 0 means the start was inside or no plane was
            // entered. Example: plane x <= 1, start x = 3, delta (-4,0,0) gives t = 0.5, a hit at
            // x = 1.
            if (!entered)
            {
                return false;
            }
            frac = tenter;
            return true;
        }

        public void DebugRender(bool debug)
        {
            IsDebugRender = debug;
        }

        /// <summary>
        /// After the id: the corners, then the planes.
        /// </summary>
        public override bool Load(UEBinaryFile fs, uint version)
        {
            if (!base.Load(fs, version))
            {
                return false;
            }
            // Every list and the box are reset, so loading into a used object replaces its shape
            // instead of adding to it.
            mLstVert.Clear();
            mLstNormal.Clear();
            mLstDist.Clear();
            mLstWorldNormal.Clear();
            mLstWorldDist.Clear();
            mAABB.Clear();
            int count = fs.Reader.ReadInt32();
            for (int i = 0; i < count; i++)
            {
                AddVertex(EditSLBinary.LoadVector3(fs));
            }
            count = fs.Reader.ReadInt32();
            for (int i = 0; i < count; i++)
            {
                Vector3 normal = EditSLBinary.LoadVector3(fs);
                // Planes are read as local and seed the world lists, so a moved collider needs
                // SetTransform again after loading.
                AddPlane(normal, fs.Reader.ReadSingle());
            }
            return true;
        }

        public override bool Save(UEBinaryFile fs)
        {
            if (!base.Save(fs))
            {
                return false;
            }
            // Only the local corners and planes are written; the world copies are not.
            fs.Writer.Write(mLstVert.Count);
            for (int i = 0; i < mLstVert.Count; i++)
            {
                EditSLBinary.SaveVector3(fs, mLstVert[i]);
            }
            fs.Writer.Write(mLstNormal.Count);
            for (int i = 0; i < mLstNormal.Count; i++)
            {
                EditSLBinary.SaveVector3(fs, mLstNormal[i]);
                fs.Writer.Write(mLstDist[i]);
            }
            return true;
        }
    }
}
