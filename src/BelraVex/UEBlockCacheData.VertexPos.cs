using UnityEngine;

namespace BelraVex
{
    /// <summary>
    /// Vertex positions of a block by index: vertices run in rows of BlockGrid + 1 from the
    /// block's far edge (yMax), and a vertex's height comes from the height data.
    /// </summary>
    public partial class UEBlockCacheData
    {
        public bool GetPosByIndex(int vertindex, ref Vector3 vpos)
        {
            if (!IsVertIndexValid(vertindex))
            {
                return false;
            }
            if (mPos != null && vertindex < mPos.Length)
            {
                vpos = new Vector3(mPos[vertindex].x, mHeightData[vertindex], mPos[vertindex].z);
                return true;
            }
            int row = vertindex / (mBlockGrid + 1);
            int col = vertindex % (mBlockGrid + 1);
            vpos = new Vector3(mBlockRect.xMin + col * mGridSize, mHeightData[vertindex], mBlockRect.yMax - row * mGridSize);
            return true;
        }

        /// <summary>
        /// The vertex at ground point pos (x, z), when a vertex lies there.
        /// </summary>
        public bool GetVertPos(Vector2 pos, ref int vertindex, ref Vector3 vpos)
        {
            vertindex = GetVertIndexInBlock(pos.x, pos.y);
            return GetPosByIndex(vertindex, ref vpos);
        }
    }
}
