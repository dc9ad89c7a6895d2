/*
 * Tracks the host player's ground movement and reports it to the server. GroundMove runs one
 * collision step through the player's shared MoveCD, sets the ground normal and the wall-hit
 * effect, and adds the step time to mMoveTime. UpdateMoveStamp then decides whether that
 * accumulated movement goes out as a move command. Tick keeps a horizontal speed estimate and
 * counts down the stamp cooldown. ResetMove and OnHostTransport return the interval and timers to
 * their starting values.
 */
using UnityEngine;
using BelraVex;

public class UEHostMove
{
    public struct MoveStamp
    {
        public Vector3 pos;
        public Vector3 faceDir;
        public Vector3 pushDir;
        public float speed;
        public uint coolTime;

        public int jumpCnt;

        public void Reset()
        {
            pos = Vector3.zero;
            faceDir = Vector3.forward;
            pushDir = Vector3.forward;
            speed = 0;
            coolTime = 0;

            jumpCnt = 0;
        }
    }

    private UEHostPlayer mHostPlayer;
    private Vector3 mBlockMove;

    private uint mMoveTime;
    private uint mMoveCmdInter;
    /// <summary>
    /// The previous tick's deltime, used as the divisor for the average speed.
    /// </summary>
    private uint mLastCnt;

    /// <summary>
    /// Values of the last sent move command. jumpCnt here is compared with the live jump count to
    /// detect landing.
    /// </summary>
    private MoveStamp mMoveStamp = new MoveStamp();

    private BrushTraceInfo mMeetWallBrushTrace = new BrushTraceInfo();

    public UEHostMove(UEHostPlayer hp)
    {
        mHostPlayer = hp;
        this.mMoveStamp = new MoveStamp();
        ResetMove();
    }

    public Vector3 LastPos
    {
        get;
        set;
    }

    /// <summary>
    /// Position of the last sent move command, used as the start point for the reported speed.
    /// </summary>
    public Vector3 LastSevPos
    {
        get;
        set;
    }

    public bool StartMove
    {
        get;
        set;
    }

    public bool MoveBlocked
    {
        get;
        set;
    }

    public float AverageSpeedH
    {
        get;
        set;
    }

    public bool SlideLock
    {
        get;
        set;
    }

    // TICK
    public void Tick(uint deltime)
    {
        if (mHostPlayer != null)
        {
            // The divisor is clamped to at least 1, which covers the first tick, when it is 0.
            // Example: moving 0.3 horizontally over 50 gives 0.3 × 1000 / 50 = 6 per second.
            UEMathUtil.ClampFloor<uint>(ref mLastCnt, 1);
            Vector3 vOffset = this.mHostPlayer.GetPos() - this.LastPos;
            this.AverageSpeedH = UEMathUtil.MagnitudeH(vOffset) * 1000.0f / mLastCnt;
            this.LastPos = this.mHostPlayer.GetPos();
            this.mLastCnt = deltime;

            // Counts down without wrapping the unsigned value below zero.
            if (mMoveStamp.coolTime > deltime)
            {
                mMoveStamp.coolTime -= deltime;
            }
            else
            {
                mMoveStamp.coolTime = 0;
            }
        }
    }

    // 遇到坡度
    public bool MeetSlope(Vector3 moveDirH, ref float maxSpeedV)
    {
        // The y component is floored at 0.01 before normalizing, so the ratio never divides by
        // zero.
        Vector3 vTPNormal = mHostPlayer.MoveCD.TPNormal;
        UEMathUtil.ClampFloor(ref vTPNormal.y, 0.01f);
        vTPNormal.Normalize();
        float lenH = UEMathUtil.MagnitudeH(vTPNormal);
        // ratio is horizontal over vertical of the surface normal, the tangent of the slope angle.
        // A 45° slope gives 1.
        float ratio = lenH / vTPNormal.y;

        // Example: with move speed 5 on a 45° slope, 5 × 1 × 0.96 = 4.8. This is raised to the
        // floor of 5 × 1.732 = 8.66, which is under the 19.5 cap.
        float maxSpeed = mHostPlayer.GetMoveSpeed() * ratio * 0.96f;
        UEMathUtil.ClampFloor(ref maxSpeed, mHostPlayer.GetMoveSpeed() * 1.732f);
        maxSpeedV = Mathf.Min(maxSpeed, 19.5f);

        vTPNormal.y = 0;
        vTPNormal.Normalize();
        // True when the horizontal move direction is within about 32° of straight into the slope,
        // that is, a dot product of -0.85 or less.
        return Vector3.Dot(moveDirH, vTPNormal) <= -0.85f;
    }

    // 判断是否处于尖锐地形
    public bool TestVShapeTerrain()
    {
        return false;
    }

    public void TestUnderfootTerrain()
    {

    }

    // 地面移动
    public Vector3 GroundMove(Vector3 dirH, float speedH, uint time, float speedV = 0)
    {
        Vector3 dir = dirH;
        // Only non-flat input is flattened; a negative speed flips the flattened direction.
        if (Mathf.Abs(dir.y) > 2e-5)
        {
            dir.y = 0;
            dir.Normalize();
        }

        // 移动方向
        if (speedH < 0)
        {
            dir = -dir;
            speedH = -speedH;
        }

        //碰撞移动
        var moveinfo = mHostPlayer.MoveCD;
        moveinfo.Center = this.mHostPlayer.PlayerAABB.Center;
        moveinfo.VelDirH = dir;
        moveinfo.Speed = speedH;

        moveinfo.TimeSec = time * 0.001f;
        // speedV is added to the existing clip velocity rather than replacing it.
        moveinfo.ClipVel.y += speedV;

        UECollision.HostGroundMove(moveinfo);

        // Falls back to straight up when the player is airborne or the contact normal is near zero
        // length.
        if (moveinfo.OnSurface && moveinfo.TPNormal.sqrMagnitude > 2e-5f)
        {
            mHostPlayer.GroundNormal = moveinfo.TPNormal;
        }
        else
        {
            mHostPlayer.GroundNormal = Vector3.up;
        }

        // Subtracting the box's half height from its center gives the feet position.
        Vector3 newpos = moveinfo.Center - (moveinfo.Extents.y * Vector3.up);

        mMoveTime += time;
        MoveBlocked = moveinfo.Blocked;

        // 判断是否遇到墙壁
        mMeetWallBrushTrace.Init(mHostPlayer.PlayerAABB.Center + Vector3.up * 0.5f, dir, mHostPlayer.PlayerAABB.Extents, 4);
        // The wall test sweeps the player's box, raised 0.5, along dir. The effect shows only for
        // a brush clip-plane hit, at the box center projected onto that plane, and is turned off
        // otherwise.
        if (UECollision.AABBCollideWithBrush(mMeetWallBrushTrace)
            && (mMeetWallBrushTrace.HitFlags & (uint)CollisionInfoEngine.CLIP_PLANE_TYPE.BRUSH_CLIP_PLANE) > 0
            && mMeetWallBrushTrace.ClipPlane != null)
        {
            Vector3 vHitPos = mMeetWallBrushTrace.ClipPlane.GetPorjectPos(mHostPlayer.PlayerAABB.Center);
            mHostPlayer.PlayMeetWallEffect(true, vHitPos, mMeetWallBrushTrace.ClipPlane.Normal);

        }
        else
        {
            mHostPlayer.PlayMeetWallEffect(false, Vector3.zero, Vector3.up);
        }

        return newpos;
    }

    // 闪现移动
    // 移动到指定位置
    public bool FlashMoveToPos(Vector3 dstPos, float touchDist, ref Vector3 newPos)
    {
        

        return false;
    }

    // 沿指定方向闪现
    public bool FlashMoveOnDir(Vector3 dir, float dist, ref Vector3 newPos)
    {
        

        return false;
    }

    // 更新移动戳
    public void UpdateMoveStamp(Vector3 pos, Vector3 pushdir, bool manual, bool stop, bool pathmove = false, SPECIAL_MOVE spmove = SPECIAL_MOVE.SPECIAL_PM_NONE)
    {
        bool changeLayer = false;
        bool changeVelocity = false;
        var moveInfo = mHostPlayer.MoveInfo;

        // 跳跃
        if (moveInfo.TrigJump || stop)
        {
            changeLayer = true;
        }
        else if (mMoveStamp.jumpCnt > 0 && moveInfo.JumpCnt == 0)
        {
            changeVelocity = true;
            changeLayer = true;
        }

        // The cooldown delays only the timed sends.
        if (!changeLayer && mMoveStamp.coolTime > 0)
        {
            return;
        }

        // Timed sends double the interval each time, so reports grow sparser during steady
        // movement until ResetMove.
        if (!changeLayer && mMoveTime >= mMoveCmdInter)
        {
            changeLayer = true;
            mMoveCmdInter *= 2;
            UEMathUtil.ClampRoof<uint>(ref mMoveCmdInter, UEHostDef.MOVECMD_INTER_MAX);
        }

        if (changeLayer)
        {
            // Floored at 5 so the speed division below never divides by zero.
            mMoveTime = (uint)Mathf.Max(5f, mMoveTime);
            this.mMoveStamp.pos = pos;
            this.mMoveStamp.faceDir = mHostPlayer.GetDir();
            this.mMoveStamp.pushDir = pushdir;

            this.mMoveStamp.jumpCnt = moveInfo.JumpCnt;

            // Horizontal distance from the last sent position over the elapsed seconds. Example: 2
            // units over 400 gives 5.
            this.mMoveStamp.speed = UEMathUtil.MagnitudeH(this.LastSevPos - this.mMoveStamp.pos) / (mMoveTime * 0.001f);

            // The bits are 0x01 jump triggered, 0x02 in a jump, 0x04 landing, 0x20 stop, 0x80 path
            // move, 0x400 manual, and 0x10 for the first command since ResetMove.
            ushort channel = (ushort)(moveInfo.TrigJump ? 0x01 : 0x00);
            channel |= (ushort)(changeVelocity ? 0x04 : 0x00);
            channel |= (ushort)((this.mMoveStamp.jumpCnt > 0) ? 0x02 : 0x00);
            channel |= (ushort)(stop ? 0x20 : 0x00);
            channel |= (ushort)(pathmove ? 0x80 : 0x00);
            channel |= (ushort)(manual ? 0x0400 : 0x00);

            if (!stop && !this.StartMove)
            {
                channel |= 0x10;
                this.StartMove = true;
            }

            // 特殊地形的移动
            if (pathmove)
            {
                UENetDef.MOVE_FLAG.SetSpecialMove(ref channel, spmove);
            }

            UEC2SCmd.CmdPlayerMove(this.mMoveStamp.pos, this.mMoveStamp.faceDir, mMoveTime,
                this.mMoveStamp.speed, channel);

            this.LastSevPos = this.mMoveStamp.pos;

            mMoveStamp.coolTime = 0;
            mMoveTime = 0;
        }

        if (stop)
        {
            // A stop resets the interval to 100 and clears StartMove, so the next moving command
            // carries 0x10 again.
            ResetMove();
        }
    }

    // 主玩家被传送，重置移动状态
    public void OnHostTransport(Vector3 pos, Vector3 dir)
    {
        // Both reference positions move to the destination, so neither the speed estimate nor the
        // next reported speed counts the teleport distance.
        LastPos = pos;
        LastSevPos = pos;

        mMoveTime = 0;
        mMoveStamp.Reset();
    }

    // 重置移动
    public void ResetMove()
    {
        this.StartMove = false;
        // Sets the send interval back to its initial value and clears the accumulated time;
        // mBlockMove is zeroed as well.
        mMoveCmdInter = UEHostDef.MOVECMD_INTER_INIT;
        mMoveTime = 0;
        mBlockMove = Vector3.zero;
    }

    // 增加移动时间
    public void AddMoveTime(uint deltime)
    {
        mMoveTime += deltime;
    }

}
