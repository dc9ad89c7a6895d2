/*
 * Keeps the points of one debug polyline and shows them through a LineRenderer on a GameObject of
 * its own. CreateLineRender builds that object once, using the Color and Width already set.
 * SetPoint only edits the point list and marks it dirty. Update copies the list to the renderer
 * when it is dirty and the renderer exists. Destroy drops the object and the points, after which
 * CreateLineRender can build it again.
 */
using System.Collections.Generic;
using UnityEngine;

namespace BelraVex
{
    /// <summary>
    /// One debug line through points of the terrain, drawn with a LineRenderer.
    /// </summary>
    public class UEDebugMeshRender
    {
        private GameObject mObject;
        private LineRenderer mLine;
        private List<Vector3> mLstPoint = new List<Vector3>();
        private bool mDirty;

        public Color Color { get; set; }

        public float Width { get; set; }

        public UETerrainDebugParam Param { get; set; }

        public void CreateLineRender()
        {
            if (mObject != null)
            {
                return;
            }
            mObject = UEGameObjectUtil.NewGameObject("DebugLine");
            mLine = mObject.AddComponent<LineRenderer>();
            // Color and width are copied only here, so changing them later does not reach an
            // existing renderer.
            mLine.startColor = Color;
            mLine.endColor = Color;
            mLine.startWidth = Width;
            mLine.endWidth = Width;
        }

        /// <summary>
        /// Sets the point at index, adding points up to it.
        /// </summary>
        public void SetPoint(int index, Vector3 pos)
        {
            // Gaps are filled with copies of pos. For example, SetPoint(2, p) on an empty list
            // adds p three times, so points 0 and 1 equal p until they are set.
            while (mLstPoint.Count <= index)
            {
                mLstPoint.Add(pos);
            }
            mLstPoint[index] = pos;
            mDirty = true;
        }

        public void Update()
        {
            // Points set before CreateLineRender stay dirty and are pushed on the first Update
            // after it.
            if (!mDirty || mLine == null)
            {
                return;
            }
            mLine.positionCount = mLstPoint.Count;
            // The positions are copied into a new array on every push.
            mLine.SetPositions(mLstPoint.ToArray());
            mDirty = false;
        }

        public void Destroy()
        {
            if (mObject != null)
            {
                UEGameObjectUtil.Destroy(mObject, false);
            }
            mObject = null;
            mLine = null;
            mLstPoint.Clear();
        }
    }
}
