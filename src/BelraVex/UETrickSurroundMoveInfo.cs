/*
 * Moves an attached object along a fixed looping path around a target entity, driven by a
 * millisecond counter rather than by steering. Each tick it places the parent attach directly on a
 * circle of radius about 0.71 around the target. The height rises during TRICK1 and falls during
 * TRICK2. Reset sets the counter to BEGIN_STATE_CNT and clears InUse, so Begin follows it.
 */
using UnityEngine;

namespace BelraVex
{
    public class UETrickSurroundMoveInfo
    {
        public const float BEGIN_STATE_CNT = 5442;   // 度数720减去周期360-33度
        /// <summary>
        /// 3141.594 ms times 0.002 gives 2π rad, one full turn.
        /// </summary>
        public const float CLOCKWISE_CNT   = 3141.594f;  // 一个周期 360度
        public const float DOUBLE_CLOCKWISE_CNT = 6283.188f;  // 两个周期
        public readonly Vector3 ROTATE_VECTOR       = new Vector3(-0.5f, 0, -0.5f);

        /// <summary>
        /// Height change per counted millisecond.
        /// </summary>
        public const float ONE_TICK_TIME   = 0.00034f;   // 0.34 / 1000 一帧走的远热

        public float StateCnt          = 0;
        public SURROUNDSTATE CurState      = SURROUNDSTATE.TRICK1;

        // 运行时数据
        public Vector3 CurPos          = Vector3.zero;              // 当前坐标
        public Vector3 CurDir          = Vector3.forward;           // 当前朝向

        private float  mDegree         = 0;

        public UETrickSurroundMoveInfo(UEModelAttach attach)
        {
            Parent = attach;
        } 

        protected UEModelAttach Parent
        {
            get;
            set;
        }
 
        public bool InUse
        {
            get;
            set;
        }

        public UEEntity TargetEntity
        {
            get;
            set;
        }

        public void Begin(UEEntity target)
        {
            InUse = true;
            TargetEntity = target;
        }

        public void Reset()
        {
            CurState = SURROUNDSTATE.TRICK1;
            StateCnt = BEGIN_STATE_CNT;

            InUse = false;
            TargetEntity = null;
            mDegree = 0;
        }

        public void TickSurroundFollow(float deltime)
        {
            if (!InUse || TargetEntity == null)
            {
                return;
            }
            Vector3 targetpos = TargetEntity.Position;

            // The state is chosen from the counter before this tick's time is added. The starting
            // value 5442 lies between one and two turns, so the first tick runs in TRICK2.
            if (StateCnt >= CLOCKWISE_CNT && StateCnt < DOUBLE_CLOCKWISE_CNT)
            {
                CurState = SURROUNDSTATE.TRICK2;
            }
            else if (StateCnt >= DOUBLE_CLOCKWISE_CNT)
            {
                // Subtracting two turns keeps the remainder, so the angle stays continuous across
                // the wrap.
                StateCnt -= DOUBLE_CLOCKWISE_CNT;
                CurState = SURROUNDSTATE.TRICK1;
            }

            StateCnt += deltime * 1000;

            // For example, a count of 1000 gives 2 rad, about 114.6 degrees.
            mDegree = UEMathUtil.RadianToDegree(StateCnt * 0.002f);
            mDegree %= 360f;

            if (CurState == SURROUNDSTATE.TRICK1)
            {
                // The height is 0.70 plus StateCnt*0.00034, rising from 0.70 at 0 to about 1.77 at
                // one turn.
                float updown = StateCnt * ONE_TICK_TIME;
                targetpos.y += 1.76f;

                targetpos += Quaternion.AngleAxis(mDegree, Vector3.up) * ROTATE_VECTOR;
                targetpos.y += updown - 1.06f;
            }
            else if (CurState == SURROUNDSTATE.TRICK2)
            {
                // Mirrors TRICK1, falling from about 1.77 at one turn back to 0.70 at two turns,
                // so the height has no jump at either boundary.
                float updown = (DOUBLE_CLOCKWISE_CNT - StateCnt) * ONE_TICK_TIME;
                targetpos.y += 1.76f;

                targetpos += Quaternion.AngleAxis(mDegree, Vector3.up) * ROTATE_VECTOR;
                targetpos.y += updown - 1.06f;
            }
            // Only the position is pushed; the parent's direction is left unchanged.
            Parent.SetAttachPos(targetpos);
        }
    }
}
