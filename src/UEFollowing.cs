/*
 * Spawns and drives a companion model that trails a player. SetFollowing loads a FOLLOWING_CONFIG
 * by id, parses the instance list in which the companion may appear, and starts an asynchronous
 * model load. The load callback places the model beside its owner and sets its name plate. Each
 * Tick recomputes visibility and then runs a stand/idle/move state machine held in TrailingInfo:
 * about every 200 ms it refreshes a destination short of a point to the owner's right, then steps
 * toward it through ground collision at a speed that grows with distance. Release drops the config
 * and the model, so SetFollowing must run again before anything shows.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

using BelraVex;
using UENPCDef;





public class UEFollowing : UEObject
{
    const float POS_RANDOM_RANGE_MIN = 1.0f;
    const float POS_RANDOM_RANGE_MAX = 3.0f;

    /// <summary>
    /// Scene actor that renders the companion. It is created on the first SetFollowing, reused with
    /// a new model path on later calls, and deleted and nulled in Release.
    /// </summary>
    private BelraVex.UEActorEntity mFollowingEntity;
    private UEPlayer mMasterPlayer = null;

    /// <summary>
    /// Trailing state for this companion. It is reset when a new config is applied and when the
    /// companion is dragged to its destination.
    /// </summary>
    private TrailingInfo mTrailingInfo;
    private ObjectMoveCD mMoveCD;

    private string mFollowName;

    /// <summary>
    /// Instance ids parsed from DataConf.show_inst_id and used as a set, with key equal to value.
    /// UpdateVisible checks it when show_type is the world-instance type.
    /// </summary>
    Dictionary<int, int> mDictShowInst = new Dictionary<int, int>();

    public FOLLOWING_CONFIG DataConf
    {
        get;
        private set;
    }

    /// <summary>
    /// All counters here are in the same units as Tick's deltime, which the interval constant names
    /// as milliseconds.
    /// </summary>
    public class TrailingInfo
    {
        public const float FORCE_DRAG_DIST = 30.0f;     // 强制拖尾距离
        public const float OFFSET_DIST_MIN = 0.5f;      // 距离模型坐标位置最小偏移
        public const float REACH_DIST_ERROR = 0.3f;     // 到达模型坐标位置最大误差

        public const float DEST_UPDATE_INTERVAL = 200.0f;   // 目标位置更新时间间隔（毫秒）

        public const float MOVE_SPEED_MIN = 0.2f;           // 移动最小速度
        public const float MOVE_SPEED_MAX = 25.0f;          // 移动最大速度
        public const float MOVE_SPEED_STANDARD = 5.5f;      // 正常速度

        public const float RIGHT_OFFSET = 1.5f;

        public enum STATE
        {
            STAND = 0,      // 站立
            IDLE,           // 空闲
            MOVE,           // 移动
        }

        public STATE CurState;      // 当前状态
        /// <summary>
        /// Time spent in the current state. Every state change sets it back to 0, and STAND
        /// compares it with IdleAllowCnt.
        /// </summary>
        public uint StateCnt;       // 状态计时器
        /// <summary>
        /// A value of 0 means no wait has been chosen yet. STAND then draws a new wait.
        /// </summary>
        public uint IdleAllowCnt;   // 空闲准入计数器
        public float Speed;         // 速度
        public float Radius = 1.0f;           // 半径        
        /// <summary>
        /// For example, a radius of 1 gives a stand distance of 1.5.
        /// </summary>
        public float StandDist { get { return Radius + OFFSET_DIST_MIN; } }     // 站立距离
        /// <summary>
        /// Starts at the full interval, so the first trailing tick after a reset refreshes DestPos
        /// at once.
        /// </summary>
        public float DestUpdateCnt = DEST_UPDATE_INTERVAL;                      // 目标位置更新计时器
        public Vector3 DestPos = Vector3.zero;                                  // 到达目标

        public void Reset()
        {
            CurState = STATE.STAND;
            StateCnt = 0;
            // After a reset the first idle wait is a fixed 3000; later waits are drawn at random
            // in TickTrailingFollow.
            IdleAllowCnt = 3000;
            Speed = 0.0f;
            DestUpdateCnt = DEST_UPDATE_INTERVAL;
            DestPos = Vector3.zero;
        }
    }
    //////////////////////////////////////////////////////////////////////////

    public UEFollowing()
    {
        mTrailingInfo = new TrailingInfo();
        mMoveCD = new ObjectMoveCD();
    }

    public void SetFollowing(uint id, UEPlayer player)
    {
        // The same id returns early, which keeps the current model and the current owner. A
        // different id releases the current companion first.
        if (DataConf != null)
        {
            if (this.DataConf.id == id)
            {
                return;
            }
            else
            {
                Release();
            }
        }

        DATA_TYPE dt;
        // If the id does not resolve to a FOLLOWING_CONFIG, DataConf stays null and the method
        // stops here.
        this.DataConf = UEGlobal.GetDataMan().GetData(id, ID_SPACE.ID_SPACE_CONFIG, out dt) as FOLLOWING_CONFIG;
        if (this.DataConf == null)
        {
            return;
        }

        mDictShowInst.Clear();
        if (!string.IsNullOrEmpty(DataConf.show_inst_id))
        {
            // Entries that are not integers are skipped. The dictionary is cleared first, so
            // only ids from this config stay.
            string[] arrshows = DataConf.show_inst_id.Split(',');
            for (int i = 0; i < arrshows.Length; i++)
            {
                int shownum = 0;
                if(int.TryParse(arrshows[i], out shownum))
                {
                    mDictShowInst[shownum] = shownum;
                }
            }
        }

        // A null player stops the method after the config and instance list are stored, but before
        // any model is created or loaded.
        mMasterPlayer = player;
        if (mMasterPlayer == null)
        {
            return;
        }

        // 其余信息灵活更新
        if (mFollowingEntity == null)
        {
            mFollowingEntity = BelraVex.BelraVexRoot.Scene.AddActor("Following");
        }
        // The callback is attached before Load so that the completion reaches OnFollowingLoaded.
        mFollowingEntity.OnLoadResource = this.OnFollowingLoaded;
        mFollowingEntity.PathName = UEGlobal.GetDataMan().GetPathByID(DataConf.model_path);
        mFollowingEntity.Load();

        // Reset leaves Radius alone, so the config radius is written after it and stays until the
        // next SetFollowing.
        mTrailingInfo.Reset();
        mTrailingInfo.Radius = DataConf.radius;

        // A stand_mode of 0 makes the object align to the ground normal that MoveStep stores on
        // each step.
        UseGroundNormal = (DataConf.stand_mode == 0);
    }


    //////////////////////////////////////////////////////////////////////////
    /// public function
    //////////////////////////////////////////////////////////////////////////

    // 实体回调
    protected void OnFollowingLoaded(UEEntityMessageParam param)
    {
        // The callback also fires for partial loads; only a completed entity load continues.
        if (param.LoadType != UEMODEL_TYPE.ENTITY
            || !param.IsAllLoaded)
        {
            return;
        }

        // If the config or the owner was cleared while the model loaded, the model is released
        // instead of placed.
        if (DataConf == null || mMasterPlayer == null)
        {
            Release();
            return;
        }

        // 初始位置
        mFollowingEntity.Parent = this.ObjTransform.transform;

        // The host's companion gets a fixed object name. Another player's companion is named after
        // its owner and reparented under that player manager's FollowingParent.
        if (mMasterPlayer.IsHostPlayer())
        {
            this.ObjTransform.gameObject.name = "HOST_FOLLOWING";
        }
        else if (mMasterPlayer.IsElsePlayer()
            && mMasterPlayer.PlayerMan != null
            && mMasterPlayer.PlayerMan.FollowingParent != null)
        {
            this.ObjTransform.gameObject.name = string.Format("{0}{1}", "FOLLOWING_", mMasterPlayer.Name);

            this.SetParent(mMasterPlayer.PlayerMan.FollowingParent.transform);
        }
        
        // The model's NAME transform becomes the anchor for the head text.
        Transform transTag = mFollowingEntity.GetModelTransform("NAME");
        this.CreateTextMan(transTag);

        // 更新头顶姓名板
        if (this.HeadDlgMan != null)
        {           
            string strName = string.Format(UEGlobal.GetString("WHOS_WHOM"), mMasterPlayer.Name, DataConf.name);
            this.HeadDlgMan.SetText(UEHeadDlgMan.HeadDlgType.Name, strName);

            this.HeadDlgMan.SetColor(UEHeadDlgMan.HeadDlgType.Name, UEUtility.GetQualityColor32(DataConf.quality));
            this.HeadDlgMan.SetShow(UEHeadDlgMan.HeadDlgType.Name, true);
        }


        // 初始移动
        Vector3 vFollowPos = this.GetFollowPos();
        // The companion starts one stand distance behind the point 1.5 units to the owner's right
        // and faces the owner's direction. With radius 1 that is 1.5 units back.
        Vector3 vFacedir = mMasterPlayer.GetDir();
        vFollowPos -= vFacedir * mTrailingInfo.StandDist;
        this.SetPos(vFollowPos);
        this.SetDir(vFacedir);
        this.PlayAction(UENPCDef.NPC_ACTION.ACT_RUN, false, false, 0.0f, 0.0f);
    }

    /// <summary>
    /// Runs these checks in order, and the first one that fails hides the companion: a current
    /// world exists, the current instance is listed when the show type is world-instance, owner and
    /// config exist, the owner is visible, the owner has no path move running (PathMoveTID &gt; 0),
    /// and the world is not a homeland instance.
    /// </summary>
    public void UpdateVisible()
    {
        if (UEGlobal.GetCurWorld() == null)
        {
            this.Visible = false;
            return;
        }

        if (DataConf.show_type == (uint)FOLLOWING_SHOW_TYPE.FOLLOWING_SHOW_TYPE_WORLD_INSTANCE)
        {
            if (mDictShowInst == null
                || !mDictShowInst.ContainsKey(UEGlobal.GetCurWorld().InstanceID))
            {
                this.Visible = false;
                return;
            }
        }

        if (mMasterPlayer == null
            || DataConf == null)
        {
            this.Visible = false;
            return;
        }

        if (!mMasterPlayer.Visible)
        {
            this.Visible = false;
            return;
        }

        if (mMasterPlayer.PathMoveTID > 0)
        {
            this.Visible = false;
            return;
        }

        // 庄园不显示
        if (UEGlobal.GetHomelandMan() != null
            && UEGlobal.GetHomelandMan().IsInHomeInstance())
        {
            this.Visible = false;
            return;
        }

        this.Visible = true;
    }

    // 更新显示
    protected override void UpdateShowEntity()
    {
        base.UpdateShowEntity();

        // Copies the object's visibility to the model only when the two differ.
        if (mFollowingEntity != null
            && mFollowingEntity.Visible != this.Visible)
        {
            mFollowingEntity.Visible = this.Visible;
        }
    }

    public override void Tick(uint deltime)
    {
        base.Tick(deltime);

        if (mFollowingEntity == null
            || DataConf == null)
        {
            return;
        }

        // Visibility is recomputed before movement each tick. Trailing still runs while the
        // companion is hidden.
        UpdateVisible();

        TickTrailingFollow(deltime); 
    }

    protected override void TickPateText()
    {
        base.TickPateText();

        if (this.HeadDlgMan != null)
        {
            this.HeadDlgMan.ShowAll(this.Visible);

            // 更新头顶姓名板
            if (DataConf != null
                && mMasterPlayer != null)
            {
                // The name text is built once and cached. Release empties the cache, so the next
                // owner or config rebuilds it.
                if (string.IsNullOrEmpty(mFollowName))
                {
                    mFollowName = string.Format(UEGlobal.GetString("WHOS_WHOM"), mMasterPlayer.Name, DataConf.name);
                }
                this.HeadDlgMan.SetText(UEHeadDlgMan.HeadDlgType.Name, mFollowName);

                this.HeadDlgMan.SetColor(UEHeadDlgMan.HeadDlgType.Name, UEUtility.GetQualityColor32(DataConf.quality));
                this.HeadDlgMan.SetShow(UEHeadDlgMan.HeadDlgType.Name, true);
            }
        }
    }

    /// <summary>
    /// Moves through collision along dir; a negative speed flips it positive. The collision call
    /// gets the flipped vdir.
    /// </summary>
    Vector3 MoveStep( Vector3 dir, float speed, float time, bool tracegnd = true )
    {
        Vector3 vdir = dir;
        // 移动方向
        if (speed < 0)
        {
            vdir = -dir;
            speed = -speed;
        }
        
        // 碰撞移动
        mMoveCD.Pos = this.GetPos();
        mMoveCD.Dir = vdir;
        mMoveCD.Velocity = speed;
        mMoveCD.TimeSec = time;
        mMoveCD.TraceGnd = tracegnd;
        UECollision.ObjectGroundMove(mMoveCD);

        Vector3 newpos = mMoveCD.Pos;

        // The ground normal is stored on every step for ground-aligned standing.
        this.GroundNormal = mMoveCD.Normal;

        return newpos;
    }

    /// <summary>
    /// Needs a loaded model and an owner. It refreshes the destination on its interval, drags the
    /// companion when it falls too far behind, and otherwise advances the STAND, IDLE or MOVE state
    /// by one step.
    /// </summary>
    void TickTrailingFollow(uint deltime)
    {
        if (mTrailingInfo == null
            || mMasterPlayer == null)
        {
            return;
        }

        if (mFollowingEntity == null
            || !mFollowingEntity.IsLoaded())
        {
            return;
        }

        // 目标位置更新
        mTrailingInfo.DestUpdateCnt += deltime;
        // With a deltime of 50 the destination refreshes every fourth tick. Between refreshes the
        // companion steers toward the stored DestPos.
        if (mTrailingInfo.DestUpdateCnt >= TrailingInfo.DEST_UPDATE_INTERVAL)
        {
            mTrailingInfo.DestUpdateCnt = 0;
            mTrailingInfo.DestPos = this.GetTargetPos();
        }
        // 超过目标位置距离强行拖尾
        mTrailingInfo.StateCnt += deltime;

        // Below, fDist serves as the remaining distance and vDir as the travel direction.
        Vector3 vCurPos = GetPos();
        Vector3 vDir = mTrailingInfo.DestPos - vCurPos;
        float fDist = BelraVex.UEMathUtil.Normalize(ref vDir);
        // Beyond 30 units the companion is placed on DestPos, its state returns to STAND with
        // fresh counters, and the move-layer animation stops.
        if (fDist > TrailingInfo.FORCE_DRAG_DIST)
        {
            this.SetPos(mTrailingInfo.DestPos);
            this.SetDir(vDir, Vector3.up);
            mTrailingInfo.Reset();

            mFollowingEntity.StopChannelAction(BelraVex.UEACTIONLAYER.MOVE_LAYER);

            return;
        }

        if (mTrailingInfo.CurState == TrailingInfo.STATE.STAND)
        {
            if (mTrailingInfo.IdleAllowCnt == 0)
            {
                // Integer Random.Range excludes its upper bound, so the idle wait is 1000 to
                // 10999.
                mTrailingInfo.IdleAllowCnt = (uint)(1000 + UnityEngine.Random.Range(0, 10000));
            }
            // 须跟上
            if (fDist > mTrailingInfo.StandDist)
            {
                mTrailingInfo.CurState = TrailingInfo.STATE.MOVE;
                mTrailingInfo.StateCnt = 0;
            }
            // 也许可以空闲
            else if (mTrailingInfo.StateCnt >= mTrailingInfo.IdleAllowCnt)
            {
                mTrailingInfo.CurState = TrailingInfo.STATE.IDLE;
                mTrailingInfo.StateCnt = 0;
            }

            // Companions in horse drive mode keep the run action even while standing.
            if (DataConf.drive_mode == (uint)FOLLOWING_DRIVE_MODE.FOLLOWING_DRIVE_MODE_HORSE)
            {
                PlayAction(UENPCDef.NPC_ACTION.ACT_RUN, false, false, 0.0f, 0.0f);
            }
            else
            {
                this.PlayAction(UENPCDef.NPC_ACTION.ACT_STAND, true);
            }
        }
        else if (mTrailingInfo.CurState == TrailingInfo.STATE.IDLE)
        {
            // IDLE lasts a single tick. It plays one idle clip, queues the stand action after it,
            // and returns to STAND with a new random wait pending.
            mTrailingInfo.CurState = TrailingInfo.STATE.STAND;

            mTrailingInfo.IdleAllowCnt = 0;
            mTrailingInfo.StateCnt = 0;

            if (DataConf.drive_mode == (uint)FOLLOWING_DRIVE_MODE.FOLLOWING_DRIVE_MODE_HORSE)
            {
                PlayAction(UENPCDef.NPC_ACTION.ACT_RUN, false, false, 0.0f, 0.0f);
            }
            else
            {
                // 空闲动作
                UENPCDef.NPC_ACTION randomidle = UnityEngine.Random.Range(0, 100) < 50 ? UENPCDef.NPC_ACTION.ACT_IDLENORMAL : UENPCDef.NPC_ACTION.ACT_IDLENORMAL2;
                this.PlayAction(randomidle, false);
                this.PlayAction(UENPCDef.NPC_ACTION.ACT_STAND, true);
            }
        }
        else if (mTrailingInfo.CurState == TrailingInfo.STATE.MOVE)
        {
            // 到达位置
            if (fDist <= TrailingInfo.REACH_DIST_ERROR)
            {
                mTrailingInfo.CurState = TrailingInfo.STATE.STAND;

                mTrailingInfo.IdleAllowCnt = 0;
                mTrailingInfo.StateCnt = 0;

                mTrailingInfo.DestPos = vCurPos;

                if (DataConf.drive_mode != (uint)FOLLOWING_DRIVE_MODE.FOLLOWING_DRIVE_MODE_HORSE)
                {
                    mFollowingEntity.StopChannelAction(BelraVex.UEACTIONLAYER.MOVE_LAYER);
                }
            }
            // 移动
            else
            {
                // Speed rises linearly from 0.2 at distance 0 to 25 at distance 30. For example,
                // fDist 15 gives 0.2 + 24.8 × 15 / 30 = 12.6.
                mTrailingInfo.Speed = TrailingInfo.MOVE_SPEED_MIN + (TrailingInfo.MOVE_SPEED_MAX - TrailingInfo.MOVE_SPEED_MIN) * fDist / TrailingInfo.FORCE_DRAG_DIST;
                float fDeltaTime = deltime * 0.001f;
                Vector3 vMoveStepPos = MoveStep(vDir, mTrailingInfo.Speed, fDeltaTime);
                float fMoveStepDist = BelraVex.UEMathUtil.MagnitudeH(vMoveStepPos - vCurPos);

                // If the full step would reach the target, or the collided step already covers the
                // distance, the companion switches to STAND without moving this tick, so it never
                // overshoots.
                if (mTrailingInfo.Speed * fDeltaTime > fDist           // 一步跨越距离
                    || fMoveStepDist >= fDist)
                {
                    mTrailingInfo.CurState = TrailingInfo.STATE.STAND;

                    mTrailingInfo.IdleAllowCnt = 0;
                    mTrailingInfo.StateCnt = 0;

                    mTrailingInfo.DestPos = vCurPos;
                }
                else
                {
                    SetPos(vMoveStepPos);

                    // 速度比
                    float fMoveRunSpeedRatio = mTrailingInfo.Speed / TrailingInfo.MOVE_SPEED_STANDARD;
                    PlayAction(UENPCDef.NPC_ACTION.ACT_RUN, false, false, 0.0f, fMoveRunSpeedRatio);
                }

                // In both branches the facing turns horizontally toward the target, with 100
                // passed as the turn argument.
                Vector3 vMoveDir = vDir;
                vMoveDir.y = 0.0f;
                vMoveDir.Normalize();
                SetDestDir(vMoveDir, Vector3.up, 100);

            }
        }

    }

    /// <summary>
    /// Returns the point 1.5 units to the owner's right. Returns the origin when the owner or its
    /// entity is missing.
    /// </summary>
    Vector3 GetFollowPos()
    {
        if (mMasterPlayer == null
            || mMasterPlayer.PlayerEntity == null)
        {
            return Vector3.zero;
        }

        Vector3 vFollowPos = mMasterPlayer.GetPos() + mMasterPlayer.GetRight() * TrailingInfo.RIGHT_OFFSET;

        return vFollowPos;
    }

    /// <summary>
    /// Measures the horizontal distance to the follow point. Within the stand distance the current
    /// position is kept. Otherwise the destination lies the stand distance short of the follow
    /// point on the line from the companion, with its height from a vertical ray trace. Example:
    /// the follow point is 5 away and StandDist is 1.5, so the destination is 3.5 toward it.
    /// </summary>
    Vector3 GetTargetPos()
    {
        if (mMasterPlayer == null
            || mMasterPlayer.PlayerEntity == null)
        {
            return Vector3.zero;
        }

        Vector3 vDest = Vector3.zero;

        Vector3 vDir = GetFollowPos() - GetPos();
        vDir.y = 0;
        float fDist = BelraVex.UEMathUtil.Normalize(ref vDir);
        if (fDist <= mTrailingInfo.StandDist)
        {
            vDest = GetPos();
        }
        else
        {
            vDest = GetFollowPos() - vDir * mTrailingInfo.StandDist;
            vDest.y = UECollision.VertRayTraceEnvHeight(vDest);
        }

        return vDest;
    }



    // 释放数据
    public override void Release()
    {
        this.DataConf = null;

        if (BelraVex.BelraVexRoot.Scene != null)
        {
            BelraVex.BelraVexRoot.Scene.DelEntity(mFollowingEntity);
        }
        mFollowingEntity = null;

        mFollowName = string.Empty;

        base.Release();
    }


    //////////////////////////////////////////////////////////////////////////
    /// 动作
    //////////////////////////////////////////////////////////////////////////

    void PlayAction(UENPCDef.NPC_ACTION act,
         bool queue = false,
         bool restart = false,
         float clipsec = 0.0f,
         float speedratio = 1.0f)
    {
        // When the action is already playing and restart is false, only its playback speed
        // changes. This lets the run speed follow Speed on each tick without restarting the clip.
        if (this.DataConf == null
            || mFollowingEntity == null)
        {
            return;
        }

        string action = UEGlobal.GetActionNames().GetNPCActionName(act);
        if (!string.IsNullOrEmpty(action))
        {
            // 检查是否正在播放
            if (!restart && mFollowingEntity.IsActionPlaying(action))
            {
                mFollowingEntity.ResetActionAnimSpeed(action, speedratio);
            }
            // 播放队列动作
            else
            {
                BelraVex.UEActionParam actionParam = new BelraVex.UEActionParam(action);
                actionParam.playTime = 0;
                actionParam.restart = restart;
                actionParam.clipTime = clipsec;
                actionParam.playSpeed = speedratio;

                UEObjectUtil.EntityPlayQueueAction(this.mFollowingEntity, actionParam, queue);
            }
        }
    }


    /// <summary>
    /// Queued without waiting. The effect level is FAR for the host's companion and NEAR for
    /// others, and the target id and position come from att when it is given.
    /// </summary>
    public override void PlaySkillAction(string actname, bool restart = false, int time = 0, SkillATTParam att = null)
    {
        if (mFollowingEntity == null 
            || mMasterPlayer == null
            || string.IsNullOrEmpty(actname))
        {
            return;
        }

        BelraVex.UEActionParam param = new BelraVex.UEActionParam(actname);
        param.playTime = (int)time;
        param.restart = restart;
        param.targetentityid = null == att ? 0 : att.GetTargetID();
        param.targetPos = null == att ? Vector3.zero : att.targetPos;
        param.effectlv = mMasterPlayer.IsHostPlayer() ? BelraVex.EffectLV.FAR : BelraVex.EffectLV.NEAR;
        UEObjectUtil.EntityPlayQueueAction(mFollowingEntity, param, false);
    }
}
