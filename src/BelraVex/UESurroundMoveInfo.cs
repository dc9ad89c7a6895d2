/*
 * Moves an attached object around a target entity as a small state machine. It idles near the
 * parent's surround target for 1 to 2 seconds, then flies one of six orbit tricks around the
 * target for up to 5 seconds, then chases back. Each tick, TickSurroundFollow picks a goal point
 * for the current state, and CalocPosByState adjusts speed, position and sometimes the state from
 * the distance to it. The direction is then blended toward the goal, and the object moves and
 * pushes its position and direction to the parent attach. Reset returns the object to idle at the
 * parent's attach point and clears InUse, so Begin comes after it.
 */
using UnityEngine;

namespace BelraVex
{
    public class UESurroundMoveInfo
    {
        /// <summary>
        /// Height added to the target's position before the orbit offset is applied.
        /// </summary>
        public const float OFFSET_Y         = 2.4f;

        /// <summary>
        /// The orbit radius vector, 1.5 units along minus x, is rotated about the up axis to trace
        /// a circle of radius 1.5; its zero y leaves height unaffected.
        /// </summary>
        public readonly Vector3 ROTATE_VECTOR       = new Vector3(-1.5f, 0, 0);

        //运行中的数据项
        public Vector3   CurPos         = Vector3.zero;              // 当前坐标
        public Vector3   CurDir         = Vector3.forward;           // 当前朝向
  
        public SURROUNDSTATE CurState   = SURROUNDSTATE.IDLE;
        
        /// <summary>
        /// Counts milliseconds, truncated to whole units on each tick.
        /// </summary>
        public uint    StateCnt = 0;                          // 该状态的运行时间
        public uint    IdleAllowCnt = 0;                      // idle允许持续的最大时间

        //速度
        public float   Speed         = 0;
        public float   SpeedMax      = 20;                     // 速度最大值
        public float   Acceleration  = 15;                     // 加速度
        
        public UESurroundMoveInfo(UEModelAttach attach)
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
            CurState = SURROUNDSTATE.IDLE;
            CurPos   = Parent.GetAttachPos();
            CurDir   = Vector3.forward;
            
            StateCnt = 0;
            // Random.Range with int bounds excludes the maximum, so each idle lasts 1000 to 1999
            // ms.
            IdleAllowCnt = (uint)(1000 + Random.Range(0, 1000));
            
            Speed = 0;

            InUse = false;
            TargetEntity = null;
        }

        public void TickSurroundFollow(float deltime)
        {
            if (!InUse || TargetEntity == null)
            {
                return;
            }
            // Idle and chase steer to this point; the trick states below overwrite it.
            Vector3 targetpos = Parent.GetSurroundTargetPos(false);
            float deltsec = deltime;
            // At 60 fps a delta of 0.0166 s adds 16 ms.
            StateCnt += (uint)(deltime * 1000);

            if (CurState == SURROUNDSTATE.IDLE)
            {
                if (StateCnt > IdleAllowCnt) // 时间到了去计算执行路线
                {
                    // The int Range gives 0 to 5, which relies on TRICK1 to TRICK6 being
                    // consecutive enum values.
                    CurState = SURROUNDSTATE.TRICK1 + (int)Random.Range(0, 6); // 执行下一个状态
                    StateCnt = 0;
                }
            }
            else if (CurState >= SURROUNDSTATE.TRICK1 && CurState <= SURROUNDSTATE.TRICK6)
            {
                if (StateCnt > 5000)
                {
                    CurState = SURROUNDSTATE.CHASE;
                    StateCnt = 0;
                }
                else
                {
                    // StateCnt times 0.002 is in radians, so 5000 ms gives 10 rad, about 573
                    // degrees or 1.6 turns, and updown reaches 2.5.
                    float angle = UEMathUtil.RadianToDegree(StateCnt * 0.002f);
                    float updown = StateCnt * 0.0005f;

                    if (CurState == SURROUNDSTATE.TRICK1)
                    {
                        targetpos = TargetEntity.Position;
                        targetpos.y += OFFSET_Y;
                        targetpos += Quaternion.AngleAxis(angle, Vector3.up) * ROTATE_VECTOR;
                        // The net height is updown minus 0.2 above the target, rising from -0.2 at
                        // the start to 2.3 at 5000 ms.
                        targetpos.y += updown - 2.6f;
                    }
                    else if (CurState == SURROUNDSTATE.TRICK2)
                    {
                        targetpos = TargetEntity.Position;
                        targetpos.y += OFFSET_Y;
                        targetpos += Quaternion.AngleAxis(angle, Vector3.up) * ROTATE_VECTOR;
                        // The height falls from 2.4 above the target to -0.1 at 5000 ms.
                        targetpos.y -= updown;
                    }
                    else if (CurState == SURROUNDSTATE.TRICK3)
                    {
                        targetpos = TargetEntity.Position;
                        targetpos.y += OFFSET_Y;
                        targetpos += Quaternion.AngleAxis(angle, Vector3.up) * ROTATE_VECTOR;
                        // The height stays fixed at 0.9 above the target.
                        targetpos.y -= 1.5f;
                    }
 
                    // TRICK4 to TRICK6 repeat the paths of TRICK1 to TRICK3.
                    if (CurState == SURROUNDSTATE.TRICK4)
                    {
                        targetpos = TargetEntity.Position;
                        targetpos.y += OFFSET_Y;
                        targetpos += Quaternion.AngleAxis(angle, Vector3.up) * ROTATE_VECTOR;
                        targetpos.y += updown - 2.6f;
                    }
                    else if (CurState == SURROUNDSTATE.TRICK5)
                    {
                        targetpos = TargetEntity.Position;
                        targetpos.y += OFFSET_Y;
                        targetpos += Quaternion.AngleAxis(angle, Vector3.up) * ROTATE_VECTOR;
                        targetpos.y -= updown;
                    }
                    else if (CurState == SURROUNDSTATE.TRICK6)
                    {
                        targetpos = TargetEntity.Position;
                        targetpos.y += OFFSET_Y;
                        targetpos += Quaternion.AngleAxis(angle, Vector3.up) * ROTATE_VECTOR;
                        targetpos.y -= 1.5f;
                    }
                }
            }

            // 向量减,我是标杆
            Vector3 destdir = targetpos - CurPos;
            float dist = UEMathUtil.Normalize(ref destdir);
            CalocPosByState(dist, deltsec, targetpos, ref destdir);

            //led attach进行方向的进一步插值平滑, 因为只有该attach知道sin函数下,models的运动方向!
            CurDir += destdir * (dist + 1) * 0.1f;
            CurDir.Normalize();

            // Speed is in units per second, scaled by the frame's seconds.
            CurPos += Speed * deltsec * CurDir;
            if (InUse)
            {
                Parent.SetAttachPos(CurPos);
                Parent.SetAttachDir(CurDir);
            }
        }

        /// <summary>
        /// Sets the speed from the distance to the goal and ends states. Chase and idle accelerate,
        /// brake and settle; tricks never raise Speed, only clamp or lower it, and hand over to
        /// chase when the goal gets more than 4 away.
        /// </summary>
        private void CalocPosByState(float dist, float delsec, Vector3 targetpos, ref Vector3 destdir)
        {
            if (CurState == SURROUNDSTATE.CHASE || CurState == SURROUNDSTATE.IDLE)
            {
                if (dist > 15) // 太远就直接切瞬移
                {
                    // The object jumps to 10 units short of the goal along the approach line and
                    // restarts from rest.
                    CurPos = targetpos - destdir * 10;
                    Speed = 0;
                }
                else if (dist > 3) //跑步
                {
                    if (Speed < SpeedMax)
                    {
                        // Speed grows by 15 per second until it reaches SpeedMax of 20.
                        Speed += delsec * Acceleration;
                    }

                    UEMathUtil.ClampFloor<float>(ref Speed, dist); // 防止超过距离速度
                }
                else if (dist > 0.3f || Speed > 0.5f) // 降低速度
                {
                    if (Speed > 0)
                    {
                        Speed -= delsec * Acceleration;
                    }

                    UEMathUtil.ClampFloor<float>(ref Speed, dist);
                }
                else if (dist > 0.005f) //  靠近table 然后执行trick
                {
                    Speed = 0;
                    CurPos += destdir * 0.3f * delsec;
                    // Overwriting destdir makes the later direction blend turn toward the target's
                    // facing once the object has settled.
                    destdir = TargetEntity.Direction;
                    // Only an arriving chase starts a new idle; an idle that is already settled
                    // keeps its running timer.
                    if (CurState != SURROUNDSTATE.IDLE)
                    {
                        CurState = SURROUNDSTATE.IDLE;
                        StateCnt = 0;
                        IdleAllowCnt = (uint)(1000 + Random.Range(0, 1000));
                    }
                }
            }
            else if (CurState >= SURROUNDSTATE.TRICK1 && CurState <= SURROUNDSTATE.TRICK6)
            {
                if (dist > 4)
                {
                    // The goal has moved too far away for the trick, so control goes back to
                    // chase.
                    CurState = SURROUNDSTATE.CHASE;
                    StateCnt = 0;
                }
                else if (dist > 0.5f)
                {
                    UEMathUtil.ClampFloor<float>(ref Speed, dist);
                }
                else if (dist > 0.3f) // 降低速度
                {
                    if (Speed > 0)
                    {
                        Speed -= delsec * Acceleration;
                    }

                    UEMathUtil.ClampFloor<float>(ref Speed, dist);
                }
                else if (dist > 0.005f) //  靠近table 然后执行trick
                {
                    Speed = 0;
                    CurPos += destdir * 0.3f * delsec;
                    destdir = TargetEntity.Direction;
                    // Reaching the trick point within 0.3 ends the trick and starts a fresh 1 to 2
                    // second idle.
                    CurState = SURROUNDSTATE.IDLE;
                    StateCnt = 0;
                    IdleAllowCnt = (uint)(1000 + Random.Range(0, 1000));
                }
            }
        }
    }
}
