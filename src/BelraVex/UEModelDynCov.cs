using UnityEngine;

namespace BelraVex
{
    /// <summary>
    /// The collider a model carries with it, such as a moving building's: convex data that is
    /// moved with the model.
    /// </summary>
    public class UEModelDynCov
    {
        private UEDynCollideData mCollide;

        public UEModelDynCov(UEDynCollideData collide)
        {
            mCollide = collide;
        }

        public void SetTransform(Matrix4x4 mat, uint id)
        {
            if (mCollide != null)
            {
                mCollide.ID = id;
                mCollide.SetTransform(mat);
            }
        }

        public UEDynCollideData GetCollide()
        {
            return mCollide;
        }
    }
}
