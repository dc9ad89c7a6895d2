/*
 * Keeps a servant entity placed, turned, shown and animated relative to its owning player.
 * SetServant loads a shape config and creates and loads the entity. OnServantLoaded places it with
 * CalcInitPos. Each Tick then updates visibility, advances any pending timed move or turn, and
 * runs the follow logic chosen by the config's follow_type: SURROUND, TRAILING or FLOAT. Each
 * follow mode keeps its own state machine in a nested info object, reads its targets from
 * GetTargetPos and moves the entity only through SetDestPos and SetDestDir. Release clears the
 * config and deletes the entity, after which Tick returns at once until SetServant runs again.
 */
using UnityEngine;
using BelraVex;

/// <summary>
/// One instance drives at most one entity; most methods treat a null ShapeConf or a null
/// mServantEntity as "no servant" and return early or return a fallback value.
/// </summary>
public class UEServant
{
    // SHAPE
    public SERVANT_SHAPE_CONFIG ShapeConf { get; private set; }

    // Entity
    private BelraVex.UEActorEntity mServantEntity = null;

    // Belongs
    private UEPlayer mMasterPlayer = null;

    // Transform
    private Quaternion mQuatStart;
    private Quaternion mQuatEnd;
    /// <summary>
    /// Timed turn state: SetDestDir stores the start and end rotations and sets mRotate;
    /// TickPosDirTrans slerps by counter/period until the counter is full, then lands exactly on
    /// mQuatEnd and clears the flag.
    /// </summary>
    private UECounter mCntRotate = new UECounter();
    private bool mRotate = false;

    /// <summary>
    /// Timed move state, handled the same way as the turn above but with a linear Lerp between the
    /// start and end positions.
    /// </summary>
    private Vector3 mTranslateStart;
    private Vector3 mTranslateEnd; 
    private UECounter mCntTranslate = new UECounter();
    private bool mTranslate = false;  

    // Visible
    public bool Visible { 
        get 
        { 
            // Reads false when no entity exists, so a released servant reports itself hidden.
            return mServantEntity != null && mServantEntity.Visible; 
        }
        
        set 
        {          
            // Writes only when the value changes, so UpdateVisible can assign it every tick
            // without touching an unchanged entity; the assignment is ignored when there is no
            // entity.
            if (mServantEntity != null && mServantEntity.Visible != value) {
                mServantEntity.Visible = value;
            }            
        } 
    }

    // INFO FOR SURROUND
    public class SurroundInfo {
        // Const
        public const float OFFSET_Y = 2.4f;
        // State
        public enum STATE {
            /// <summary>
            /// TRICK1 to TRICK6 must stay contiguous, because TickSurroundFollow picks a trick as
            /// TRICK1 plus a random 0..5 and tests for a trick with a range check.
            /// </summary>
            IDLE = 0,
            CHASE,
            TRICK1,
            TRICK2,
            TRICK3,
            TRICK4,
            TRICK5,
            TRICK6,
        };
        public STATE    CurState;
        /// <summary>
        /// StateCnt accumulates milliseconds since the last state change; IdleAllowCnt is how long
        /// IDLE may last before a trick is picked.
        /// </summary>
        public uint     StateCnt  = 0;
        public uint     IdleAllowCnt = 0;
        /// <summary>
        /// Horizontal arm of the trick circle; each tick it is rotated about the up axis, which
        /// keeps the servant 1.5 units from the circle's centre.
        /// </summary>
        public readonly Vector3 ROTATE_VECTOR = new Vector3(-1.5f, 0.0f, 0.0f);
        // Mover
        public Vector3  CurPos   = Vector3.zero;
        /// <summary>
        /// In SURROUND mode the entity is set to CurPos every tick, so CurPos and CurDir, not the
        /// entity, hold the simulated motion.
        /// </summary>
        public Vector3  CurDir   = Vector3.forward;      
        public float    Speed    = 0.0f;
        /// <summary>
        /// Speed is in units per second. With Acceleration 15 a chase from rest reaches SpeedMax 20
        /// after about 1.33 s.
        /// </summary>
        public float    SpeedMax = 20.0f;
        public float    Acceleration = 15.0f;       

        public void Reset()
        {
            // SpeedMax and Acceleration are left as they are.
            CurState = STATE.IDLE;
            CurPos = Vector3.zero;
            CurDir = Vector3.forward;
            StateCnt = 0;
            IdleAllowCnt = 0;
            Speed = 0.0f;
        }
    }
    private SurroundInfo mSurroundInfo = new SurroundInfo();       

    // INFO FOR TRAILING
    public class TrailingInfo {
        // Const
        public const float RIGHT_OFFSET              = 1.0f;
        /// <summary>
        /// Beyond FORCE_DRAG_DIST the servant snaps to its target instead of running.
        /// STAND_DIST_MAX is both the gap kept from the target point and the distance that starts
        /// MOVE. REACH_DIST_ERROR is how close MOVE must come before it stops.
        /// </summary>
        public const float FORCE_DRAG_DIST           = 20.0f;
        public const float STAND_DIST_MIN            = 0.5f;
        public const float STAND_DIST_MAX            = 1.0f;
        public const float REACH_DIST_ERROR          = 0.3f;
        public const float DEST_UPDATE_INTERVAL      = 200.0f;
        public const float MOVE_SPEED_STANDARD       = 3.5f;
        /// <summary>
        /// MOVE speed rises linearly from MOVE_SPEED_MIN as the distance grows past STAND_DIST_MAX;
        /// MOVE_SPEED_STANDARD divides that speed to get the run animation rate.
        /// </summary>
        public const float MOVE_SPEED_MIN            = 5.0f;
        public const float MOVE_SPEED_MAX            = 50.0f;
        // State
        public enum STATE {
            STAND = 0,
            IDLE,            
            MOVE,
        };
        /// <summary>
        /// STAND waits, IDLE lasts one tick to play a flourish, and MOVE runs toward DestPos.
        /// </summary>
        public STATE    CurState;
        public uint     StateCnt     = 0;
        public uint     IdleAllowCnt = 0;
        public float    Speed     = 0.0f;
        /// <summary>
        /// DestPos is recomputed every tick while the player moves. StopDest records that the one
        /// randomized resting point has already been chosen since the player stopped, so that point
        /// does not jitter from tick to tick.
        /// </summary>
        public Vector3  DestPos   = Vector3.zero;
        public bool     StopDest  = false;

        public void Reset()
        {
            CurState = STATE.STAND;
            StateCnt = 0u;
            // After a reset the first flourish comes after 3000 ms; later waits are drawn at
            // random while in STAND.
            IdleAllowCnt = 3000u;
            Speed = 0.0f;
            DestPos = Vector3.zero;
            StopDest = false;
        }
    }
    private TrailingInfo mTrailingInfo = new TrailingInfo();

    // INFO FOR FLOAT
    public class FloatInfo {
        // Const        
        public const float FORCE_DRAG_DIST           = 20.0f;
        /// <summary>
        /// The hover target is raised OFF_HEAD_HEIGHT above the head bone, or OFF_FOOT_HEIGHT above
        /// the player's position when that bone is missing.
        /// </summary>
        public const float OFF_FOOT_HEIGHT           = 2.0f;
        public const float OFF_HEAD_HEIGHT           = 0.5f;
        public const float HOVER_DIST_MIN            = 0.5f;
        public const float HOVER_DIST_MAX            = 1.0f;        
        public const float REACH_DIST_ERROR          = 0.3f;
        public const float MOVE_SPEED_STANDARD       = 3.5f;
        public const float MOVE_SPEED_MIN            = 5.0f;
        public const float MOVE_SPEED_MAX            = 50.0f;
        // State
        public enum STATE {
            HOVER = 0,
            IDLE,            
            MOVE,
        };
        /// <summary>
        /// Same roles as TrailingInfo, with HOVER in place of STAND.
        /// </summary>
        public STATE    CurState;
        public uint     StateCnt  = 0u;
        public uint     IdleAllowCnt = 0u;
        public float    Speed     = 0.0f;
        public Vector3  DestPos   = Vector3.zero;
        public bool     StopDest  = false;

        public void Reset()
        {
            CurState = STATE.HOVER;
            StateCnt = 0u;
            // As in TrailingInfo, the first flourish after a reset waits 3000 ms.
            IdleAllowCnt = 3000u;
            Speed = 0.0f;
            DestPos = Vector3.zero;
            StopDest = false;
        }
    }
    private FloatInfo mFloatInfo = new FloatInfo();

    // POS_RANDOM_RANGE
    private const float POS_RANDOM_RANGE_MIN = 1.0f;
    private const float POS_RANDOM_RANGE_MAX = 3.0f;

    // =================================================
    // Implement
    // =================================================

    public UEServant()
    {
    }

    // Get '0' if has no data
    public uint GetShapeID() 
    {
        return ShapeConf == null ? 0 : ShapeConf.id;
    }

    public Vector3 GetPos() 
    { 
        // Falls back to the world origin when there is no entity.
        return mServantEntity == null ? Vector3.zero : mServantEntity.Position; 
    }
    
    public Vector3 GetDir() 
    {
        // Falls back to the up vector when there is no entity.
        return mServantEntity == null ? Vector3.up : mServantEntity.Direction;
    }

    // Set the destination direction and up vector. '0' time is immediate.
    public void SetDestDir(Vector3 dir, Vector3 up, uint time = 0)
    {
        // A zero vector has no look rotation, so it is ignored, as is a call made when there is no
        // entity.
        if (dir == Vector3.zero || mServantEntity == null) return;

        if (time == 0)
        {            
            mServantEntity.Rotation.SetLookRotation(dir, up);
            return;
        }

        // The counter restarts from zero and the start rotation is taken from the entity's current
        // rotation, so a call during an unfinished turn begins a new turn from wherever the entity
        // is now.
        mCntRotate.period = time;
        mCntRotate.Reset(false);
	    mQuatStart = mServantEntity.Rotation;
        mQuatEnd.SetLookRotation(dir, up);
	    mRotate = true;
    }

    // Set the destination position, '0' time is immediate.
    public void SetDestPos(Vector3 pos, uint time = 0)
    {
        if (mServantEntity == null) return;

        if (time == 0)
        {            
            mServantEntity.Position = pos;
            return;
        }

        // A new timed move replaces any move still in progress, starting from the entity's current
        // position.
        mCntTranslate.period = time;
        mCntTranslate.Reset(false);
        mTranslateStart = mServantEntity.Position;
        mTranslateEnd   = pos;
        mTranslate      = true;
    }

    // =================================================
    // External Change
    // =================================================

    // CALC the INIT POS for HostPlayer or Motherland
    private Vector3 CalcInitPos(Vector3 playerpos, SERVANT_SHAPE_CONFIG.FOLLOW_TYPE followtype)
    {
        // Player
        Vector3 refpos = playerpos;

        // TYPE_OFFSET
        if (ShapeConf.follow_type == SERVANT_SHAPE_CONFIG.FOLLOW_TYPE.TRAILING)
        {
            // Picks a random point on a ring 0.5 to 1.0 units around the player, at a whole-degree
            // heading from 0 to 359, with y taken from UECollision.VertRayTraceEnvHeight.
            float randdist = UnityEngine.Random.Range(0.5f, 1.0f);
            refpos += Quaternion.AngleAxis(UnityEngine.Random.Range(0, 360), Vector3.up) * Vector3.forward * randdist;
            refpos.y = UECollision.VertRayTraceEnvHeight(refpos);
        }
        else if (ShapeConf.follow_type == SERVANT_SHAPE_CONFIG.FOLLOW_TYPE.FLOAT)
        {
            // Same ring as TRAILING, but the point is raised 2.0 above the player's y instead of
            // being traced against the environment.
            float randdist = UnityEngine.Random.Range(0.5f, 1.0f);
            refpos += Quaternion.AngleAxis(UnityEngine.Random.Range(0, 360), Vector3.up) * Vector3.forward * randdist;
            refpos.y += 2.0f;
        }
        else
        {
            // SURROUND and any other type get a fixed world-axis offset, 2.5 up and 1.0 along
            // world z, whatever way the player faces.
            refpos.y += 2.5f;
            refpos.z += 1.0f;
        }

        return refpos;
    }

    public void SetServant(uint id, UEPlayer player)
    {
        // Asking for the shape that is already loaded does nothing; a different id releases the
        // old config and entity first, so a new entity is created below.
        if(ShapeConf != null)
        {
            if (ShapeConf.id == id)
            {
                return;
            }
            else
            {
                Release();
            }
        }

        // To apply the new data
        DATA_TYPE dataType;
        // An id that is not found, or whose data is not a SERVANT_SHAPE_CONFIG, leaves ShapeConf
        // null, and Tick then returns early.
        ShapeConf = UEGlobal.GetDataMan().GetData(id, ID_SPACE.ID_SPACE_CONFIG, out dataType) as SERVANT_SHAPE_CONFIG;
        if (ShapeConf == null)
        {
            return;
        }

        mMasterPlayer = player;
        // With no player the config stays set but no entity is created, so Tick still returns
        // early because mServantEntity is null.
        if (mMasterPlayer == null)
        {
            return;
        }

#region Load Resource
        if (mServantEntity == null)
        {
            // The host player's servant gets the fixed actor name HOST_SERVANT; any other player's
            // servant is named SERVANT_ followed by that player's Name.
            if (mMasterPlayer.IsHostPlayer())
            {
                mServantEntity = BelraVex.BelraVexRoot.Scene.AddActor("HOST_SERVANT");
            }
            else
            {
                mServantEntity = BelraVex.BelraVexRoot.Scene.AddActor(string.Format("{0}{1}", "SERVANT_", mMasterPlayer.Name));
            }
        }

        // The callback is assigned before Load, so OnServantLoaded handles this load and does the
        // initial placement.
        mServantEntity.OnLoadResource = OnServantLoaded;
        mServantEntity.PathName = UEGlobal.GetDataMan().GetPathByID(ShapeConf.model_path);
        mServantEntity.Load();
#endregion

        // Init All Info
        mSurroundInfo.Reset();
        // All three follow states restart for the new shape; SURROUND's CurPos is seeded later, in
        // OnServantLoaded.
        mTrailingInfo.Reset();
        mFloatInfo.Reset();
    }

    // Get the active skill id, '0' if none
    public uint GetActiveSkillID()
    {
        if (ShapeConf == null)
        {
            return 0;
        }

        // Returns the config's luck_skill_id, or 0 when no shape is loaded.
        return ShapeConf.luck_skill_id;
    }

    // Happy to loaded
    protected void OnServantLoaded(BelraVex.UEEntityMessageParam param)
    {
        // LOAD FAILED, Release Self
        if (ShapeConf == null || mMasterPlayer == null) {
            // If the config or the master was cleared before loading finished, the entity is
            // deleted instead of being placed.
            Release();
            return;
        }

        // Transform By Group: for debug convenient
        if (mMasterPlayer.IsElsePlayer() && mMasterPlayer.PlayerMan != null && mMasterPlayer.PlayerMan.ServantParent != null) {
            // Servants of players other than the host are parented under the player manager's
            // ServantParent transform when one exists.
            mServantEntity.Parent = mMasterPlayer.PlayerMan.ServantParent.transform;
        }

        // Placement uses the master's position at load time.
        Vector3 initpos = CalcInitPos(mMasterPlayer.GetPos(), ShapeConf.follow_type);
        mServantEntity.Position = initpos;
        
        if (ShapeConf.follow_type == SERVANT_SHAPE_CONFIG.FOLLOW_TYPE.SURROUND)
        {
            // SURROUND integrates motion from CurPos, so CurPos must start at the placed position;
            // otherwise the first ticks would move the entity from the world origin.
            mSurroundInfo.CurPos = initpos;
        }
        else
        {
            // It's well to create a comprehensive control, but it haven't timing enough.
            // So now it play the stand action, or there will be none action at all.
            PlayAction(UENPCDef.NPC_ACTION.ACT_STAND, false, true);
        }        
    }

    /// <summary>
    /// Checks run in order and the first one that fails hides the servant. The order is: a bound
    /// master and config, a visible master, a master shape that does not unsummon pets, no path
    /// move while trailing, and not inside the home instance.
    /// </summary>
    public void UpdateVisible()
    {
        if (mMasterPlayer == null || ShapeConf == null)
        {
            Visible = false; return;
        }

        // just simple judgment: player visible or not?
        if (!mMasterPlayer.Visible) {
            Visible = false; return;
        }

        // Pet's property depends on player's shape
        if (mMasterPlayer.ChangedShapeConf != null && mMasterPlayer.ChangedShapeConf.is_unsummon_pet > 0) {
            Visible = false; return;
        }

        // A trailing servant is hidden while the master has an active path move of a nonzero type.
        if (mMasterPlayer.PathMoveTID > 0 && 
            mMasterPlayer.PathMoveType != 0 && 
            ShapeConf.follow_type == SERVANT_SHAPE_CONFIG.FOLLOW_TYPE.TRAILING) {
            Visible = false; return;
        }

       // Always invisible in the home instance.
        if(UEGlobal.GetHomelandMan() != null &&
           UEGlobal.GetHomelandMan().IsInHomeInstance())
       {
            Visible = false; return;
       }
        
        // All Condition Satisfied, Visible!
        Visible = true;
    }

    /// <summary>
    /// deltime is in milliseconds; the follow methods multiply it by 0.001 to get seconds.
    /// </summary>
    public void Tick(uint deltime)
    {
        if (mServantEntity == null || ShapeConf == null)
            return;

        // Transformation
        UpdateVisible();
        // Timed moves and turns issued on earlier ticks advance here, before the follow logic
        // issues new ones.
        TickPosDirTrans(deltime);

        // Suit to the Base-Follow-Type
        if (ShapeConf.follow_type == SERVANT_SHAPE_CONFIG.FOLLOW_TYPE.SURROUND)
        {
            TickSurroundFollow(deltime);
        }
        else if (ShapeConf.follow_type == SERVANT_SHAPE_CONFIG.FOLLOW_TYPE.TRAILING)
        {
            TickTrailingFollow(deltime);
        }
        else if (ShapeConf.follow_type == SERVANT_SHAPE_CONFIG.FOLLOW_TYPE.FLOAT)
        {
            TickFloatFollow(deltime);
        }
    }

    // Call by Tick
    private void TickPosDirTrans(uint deltime)
    {
        if (mServantEntity == null) return;

        // Direction
        if (mRotate)
        {
            mCntRotate.IncCounter(deltime);

            if (!mCntRotate.IsFull())
            {              
                // The interpolation factor is elapsed over period; for example, period 100 with
                // counter 40 gives 0.4 of the way from mQuatStart to mQuatEnd.
                float delta = (float)mCntRotate.counter / (float)mCntRotate.period;
                mServantEntity.Rotation = Quaternion.Slerp(mQuatStart, mQuatEnd, delta);
            }
            else
            {
                mServantEntity.Rotation = mQuatEnd;
                mRotate = false;
            }
        }

        // Position
        if (mTranslate)
        {
            mCntTranslate.IncCounter(deltime);

            if (!mCntTranslate.IsFull())
            {
                // Same fraction as the turn: with period 100 and counter 40 the position is 40% of
                // the way from mTranslateStart to mTranslateEnd.
                float delta = (float)mCntTranslate.counter / (float)mCntTranslate.period;
                mServantEntity.Position = Vector3.Lerp(mTranslateStart, mTranslateEnd, delta);
            }
            else
            {
                mServantEntity.Position = mTranslateEnd;
                mTranslate = false;
            }
        }
    }

    // Call by Tick
    private void TickSurroundFollow(uint deltime)
    {
        if (mSurroundInfo == null) return;
        // Nothing moves until the entity reports it is loaded.
        if (mServantEntity == null || !mServantEntity.IsLoaded()) return;

        Vector3 destpos = GetTargetPos(SERVANT_SHAPE_CONFIG.FOLLOW_TYPE.SURROUND);

        // TIME: Second
        float deltatm = deltime * 0.001f;

        // StateCnt advances before any state change, and every change below resets it to 0.
        mSurroundInfo.StateCnt += deltime;
        
        // Any movement by the master forces CHASE, which ends a running trick or idle wait at
        // once.
        if (mMasterPlayer.IsMoving())
        {
            // MODE is CHASE FIRST!
            if (mSurroundInfo.CurState != SurroundInfo.STATE.CHASE)
            {
                mSurroundInfo.CurState = SurroundInfo.STATE.CHASE;
                mSurroundInfo.StateCnt = 0u;
            }

            // Adjust the dest pos, force to back
            destpos += mMasterPlayer.GetMoveDir() * 3.0f;
        }
        else
        {
            // STATE STATELESS
            if (mSurroundInfo.CurState == SurroundInfo.STATE.IDLE)
            {
                // State Try
                if (mSurroundInfo.StateCnt > mSurroundInfo.IdleAllowCnt)
                {
                    // Random.Range with ints excludes the upper bound, so 0..5 maps to
                    // TRICK1..TRICK6 with equal chance.
                    mSurroundInfo.CurState = (SurroundInfo.STATE)((int)SurroundInfo.STATE.TRICK1 + UnityEngine.Random.Range(0, 6));
                    mSurroundInfo.StateCnt = 0u;
                }
            }

            else if (mSurroundInfo.CurState >= SurroundInfo.STATE.TRICK1 && mSurroundInfo.CurState <= SurroundInfo.STATE.TRICK6)
            {
                // A trick lasts at most 5000 ms before it hands back to CHASE.
                if (mSurroundInfo.StateCnt > 5000u)
                {
                    mSurroundInfo.CurState = SurroundInfo.STATE.CHASE;
                    mSurroundInfo.StateCnt = 0u;
                }
                else
                {
                    // 1 Sec Round, 1 Sec Up, 1 Sec Down
                    float deltaangle = BelraVex.UEMathUtil.RadianToDegree((float)mSurroundInfo.StateCnt * 0.002f);
                    // StateCnt*0.002 goes through RadianToDegree because AngleAxis takes degrees.
                    // The height term grows by 0.5 per second, so it reaches 2.5 at the 5000 ms
                    // limit.
                    float deltaheight = (float)mSurroundInfo.StateCnt * 0.0005f;

                    if (mSurroundInfo.CurState == SurroundInfo.STATE.TRICK1)
                    {
                        destpos = mMasterPlayer.GetPos();
                        destpos.y += 2.4f;
                        destpos += Quaternion.AngleAxis(deltaangle, Vector3.up) * mSurroundInfo.ROTATE_VECTOR;
                        // The net offset above the player is 2.4 + deltaheight - 2.6, so TRICK1
                        // spirals up from -0.2 to about 2.3 over 5 s.
                        destpos.y += (deltaheight - 2.6f);
                    }
                    else if (mSurroundInfo.CurState == SurroundInfo.STATE.TRICK2)
                    {
                        destpos = mMasterPlayer.GetPos();
                        destpos.y += 2.4f;
                        destpos += Quaternion.AngleAxis(deltaangle, Vector3.up) * mSurroundInfo.ROTATE_VECTOR;
                        // TRICK2 spirals down from 2.4 above the player to about -0.1 over 5 s.
                        destpos.y -= deltaheight;
                    }
                    else if (mSurroundInfo.CurState == SurroundInfo.STATE.TRICK3)
                    {
                        destpos = mMasterPlayer.GetPos();
                        destpos.y += 2.4f;
                        destpos += Quaternion.AngleAxis(deltaangle, Vector3.up) * mSurroundInfo.ROTATE_VECTOR;
                        // TRICK3 circles at a constant 0.9 above the player.
                        destpos.y -= 1.5f;
                    }
                
                    // TRICK4 to TRICK6 trace the same paths as TRICK1 to TRICK3.
                    if (mSurroundInfo.CurState == SurroundInfo.STATE.TRICK4)
                    {
                        destpos = mMasterPlayer.GetPos();
                        destpos.y += 2.4f;
                        destpos += Quaternion.AngleAxis(deltaangle, Vector3.up) * mSurroundInfo.ROTATE_VECTOR;
                        destpos.y += (deltaheight - 2.6f);
                    }
                    else if (mSurroundInfo.CurState == SurroundInfo.STATE.TRICK5)
                    {
                        destpos = mMasterPlayer.GetPos();
                        destpos.y += 2.4f;
                        destpos += Quaternion.AngleAxis(deltaangle, Vector3.up) * mSurroundInfo.ROTATE_VECTOR;
                        destpos.y -= deltaheight;
                    }
                    else if (mSurroundInfo.CurState == SurroundInfo.STATE.TRICK6)
                    {
                        destpos = mMasterPlayer.GetPos();
                        destpos.y += 2.4f;
                        destpos += Quaternion.AngleAxis(deltaangle, Vector3.up) * mSurroundInfo.ROTATE_VECTOR;
                        destpos.y -= 1.5f;
                    }
                }
            }
        }

        // DEST DIR
        Vector3 moveDir = destpos - mSurroundInfo.CurPos;
        // moveDir becomes a unit vector; the returned value is used as the distance to the target
        // in every threshold test below.
        float movedist = BelraVex.UEMathUtil.Normalize(ref moveDir);

        // CHASE/IDLE is major, TRICKx is special
        if (mSurroundInfo.CurState == SurroundInfo.STATE.CHASE || mSurroundInfo.CurState == SurroundInfo.STATE.IDLE)
        {
            // A jump of more than 20 units places CurPos 10 units short of destpos on the same
            // line, at speed 0; for example, a target 30 units away is now 10 units away.
            if (movedist > 20.0f)
            {
                // Read Drag from Teleport
                mSurroundInfo.CurPos = destpos - moveDir * 10;
                mSurroundInfo.Speed  = 0.0f;
            }
            else if (movedist > 5.0f)
            {
                // Speed grows by 15 per second while it is under SpeedMax. One step can carry it
                // slightly past 20, for example 19.9 + 0.5 at a 33 ms tick.
                if (mSurroundInfo.Speed < mSurroundInfo.SpeedMax) {
                    mSurroundInfo.Speed += deltatm * mSurroundInfo.Acceleration;
                }
                BelraVex.UEMathUtil.ClampFloor<float>(ref mSurroundInfo.Speed, movedist);
            }
            else if (movedist > 0.3f || mSurroundInfo.Speed > 0.5f)
            {
                // Close in, or while still moving faster than 0.5, the servant slows by 15 per
                // second.
                if (mSurroundInfo.Speed > 0.0f) {
                    mSurroundInfo.Speed -= deltatm * mSurroundInfo.Acceleration;
                }
                BelraVex.UEMathUtil.ClampFloor<float>(ref mSurroundInfo.Speed, movedist);
            }
            else if (movedist > 0.05f) {
                // The Stop Slow Transit, then State Change
                mSurroundInfo.Speed = 0.0f;
                // Within 0.05 to 0.3 units and almost stopped, the servant creeps at 0.3 units per
                // second, turns to the player's facing and enters IDLE with a random wait of 1000
                // to 10999 ms. At 0.05 or less nothing changes.
                mSurroundInfo.CurPos += moveDir * 0.3f * deltatm;

                // The Dir Direct to Player
                moveDir = mMasterPlayer.GetDir();

                if (mSurroundInfo.CurState != SurroundInfo.STATE.IDLE) {
                    mSurroundInfo.CurState = SurroundInfo.STATE.IDLE;
                    mSurroundInfo.StateCnt = 0u;
                    mSurroundInfo.IdleAllowCnt = (uint)(1000 + UnityEngine.Random.Range(0, 10000));
                }
            }                
        }
        else if (mSurroundInfo.CurState >= SurroundInfo.STATE.TRICK1 && mSurroundInfo.CurState <= SurroundInfo.STATE.TRICK6)
        {
            // A trick whose target is more than 20 units away gives up and returns to CHASE.
            if (movedist > 20.0f)
            {
                // Read Drag from Teleport
                mSurroundInfo.CurState = SurroundInfo.STATE.CHASE;
                mSurroundInfo.StateCnt = 0u;
            }
            else if (movedist > 0.5f)
            {
                // Between 0.5 and 20 units, a trick keeps its current speed apart from the
                // ClampFloor call; it does not accelerate.
                BelraVex.UEMathUtil.ClampFloor<float>(ref mSurroundInfo.Speed, movedist);
            }
            else if (movedist > 0.3f)
            {
                if (mSurroundInfo.Speed > 0.0f) {
                    mSurroundInfo.Speed -= deltatm * mSurroundInfo.Acceleration;
                }
                BelraVex.UEMathUtil.ClampFloor<float>(ref mSurroundInfo.Speed, movedist);
            }
            else if (movedist > 0.05f)
            {
                // The Stop Slow Transit, then State Change
                mSurroundInfo.Speed = 0.0f;
                mSurroundInfo.CurPos += moveDir * 0.3f * deltatm;

                // The Dir Direct to Player
                moveDir = mMasterPlayer.GetDir();

                // STATE IDLE
                mSurroundInfo.CurState = SurroundInfo.STATE.IDLE;
                mSurroundInfo.StateCnt = 0u;
                mSurroundInfo.IdleAllowCnt = (uint)(1000 + UnityEngine.Random.Range(0, 10000));
            }
        }

        // POST: Smooth the Move Direction, and Speed...
        mSurroundInfo.CurDir = mSurroundInfo.CurDir + moveDir * (movedist + 1.0f) * 0.1f;
        // The blend weight (movedist + 1) * 0.1 is 0.1 at the target and 1.0 at 9 units away, so
        // far targets pull the heading round faster. The position then advances by Speed * deltatm
        // along the result, for example 10 * 0.016 = 0.16 units.
        mSurroundInfo.CurDir.Normalize();
        
        // POST: CurPos
        mSurroundInfo.CurPos = mSurroundInfo.CurPos + mSurroundInfo.Speed * deltatm * mSurroundInfo.CurDir;

        // POST: POS & DIR
        SetDestPos(mSurroundInfo.CurPos);
        // Facing is flattened to the horizontal so vertical spirals do not tilt the model, and it
        // is applied at once with time 0.
        Vector3 playerDir = mSurroundInfo.CurDir;
        playerDir.y = 0;
        playerDir.Normalize();
        SetDestDir(playerDir, Vector3.up, 0);
    }    

    // Call by Tick
    private void TickTrailingFollow(uint deltime)
    {
        // TRAILING moves the entity directly from GetPos each tick, unlike SURROUND's separate
        // CurPos.
        if (mTrailingInfo == null || mMasterPlayer == null) return;

        if (mServantEntity == null || !mServantEntity.IsLoaded()) return;

        // While the master moves the target is refreshed every tick. Once the master stops, one
        // randomized resting point is chosen and kept until the master moves again.
        if (mMasterPlayer.IsMoving())
        {
            mTrailingInfo.DestPos = GetTargetPos(SERVANT_SHAPE_CONFIG.FOLLOW_TYPE.TRAILING);
            mTrailingInfo.StopDest = false;
        }
        else if(!mTrailingInfo.StopDest)
        {
            mTrailingInfo.DestPos = GetTargetPos(SERVANT_SHAPE_CONFIG.FOLLOW_TYPE.TRAILING, true);
            mTrailingInfo.StopDest = true;
        }

        mTrailingInfo.StateCnt += deltime;

        Vector3 moveDir = mTrailingInfo.DestPos - GetPos();
        float moveDist = BelraVex.UEMathUtil.Normalize(ref moveDir);

        // When the target is more than 20 units away, the entity snaps to it and takes the
        // direction with an instant turn. The state resets to STAND with DestPos cleared and
        // StopDest false, so the next tick picks a fresh target.
        if (moveDist > TrailingInfo.FORCE_DRAG_DIST)
        {
            SetDestPos(mTrailingInfo.DestPos);
            SetDestDir(moveDir, Vector3.up);
            mTrailingInfo.Reset();

            // Stop the Move Anim Action Immediate
            mServantEntity.StopChannelAction(BelraVex.UEACTIONLAYER.MOVE_LAYER);

            return;
        }

        if (mTrailingInfo.CurState == TrailingInfo.STATE.STAND)
        {
            // Alloc IDLE TIME
            if (mTrailingInfo.IdleAllowCnt == 0u)
            {
                // A zero wait means it was cleared on leaving MOVE or IDLE, so a new random wait
                // of 1000 to 10999 ms is drawn.
                mTrailingInfo.IdleAllowCnt = (uint)(1000 + UnityEngine.Random.Range(0, 10000));
            }

            // Distance takes priority over the idle timer: more than 1.0 away starts MOVE even if
            // the wait has run out.
            if (moveDist > TrailingInfo.STAND_DIST_MAX)
            {
                mTrailingInfo.CurState = TrailingInfo.STATE.MOVE;
                mTrailingInfo.StateCnt = 0u;
            }
            else if (mTrailingInfo.StateCnt >= mTrailingInfo.IdleAllowCnt)
            {
                mTrailingInfo.CurState = TrailingInfo.STATE.IDLE;
                mTrailingInfo.StateCnt = 0u;
            }

            // The ACTION
            PlayAction(UENPCDef.NPC_ACTION.ACT_STAND, true);
        }
        else if (mTrailingInfo.CurState == TrailingInfo.STATE.IDLE)
        {
            // Go STAND-STATE, Forever.
            mTrailingInfo.CurState = TrailingInfo.STATE.STAND;
            // IDLE lasts one tick. It plays one of two flourishes with even odds, queues the stand
            // action behind it and returns to STAND with a new wait to be drawn.
            mTrailingInfo.IdleAllowCnt = 0u;
            mTrailingInfo.StateCnt = 0u;

            // The ACTION
            UENPCDef.NPC_ACTION idlestart = UnityEngine.Random.Range(0, 100) < 50 ? UENPCDef.NPC_ACTION.ACT_SKILL_STAND_1 : UENPCDef.NPC_ACTION.ACT_SKILL_STAND_2;
            PlayAction(idlestart);
            PlayAction(UENPCDef.NPC_ACTION.ACT_STAND, true);
        }
        else if (mTrailingInfo.CurState == TrailingInfo.STATE.MOVE)
        {
            // IN TRACK-DRAG-DIST
            if (moveDist <= TrailingInfo.REACH_DIST_ERROR)
            {
                // On arrival DestPos is set to the current position, so while the master stays
                // still the next ticks measure zero distance and the servant stays put.
                mTrailingInfo.CurState = TrailingInfo.STATE.STAND;
                mTrailingInfo.IdleAllowCnt = 0u;
                mTrailingInfo.StateCnt = 0u;

                // Notice: Important! Sync the Dest Pos with Reach Pos,
                // Because the update-intervel-time is not enough.
                mTrailingInfo.DestPos = GetPos();

                // Stop the Move Anim Action Immediate
                mServantEntity.StopChannelAction(BelraVex.UEACTIONLAYER.MOVE_LAYER);
            }
            else {
                // Example: at 5.5 units the speed is 5 + 45 * 4.5 / 20 = 15.125; just past 1.0 it
                // is about 5. Below 1.0 the result falls under 5, for example 3.875 at 0.5,
                // because MOVE continues down to 0.3.
                mTrailingInfo.Speed = TrailingInfo.MOVE_SPEED_MIN + (TrailingInfo.MOVE_SPEED_MAX - TrailingInfo.MOVE_SPEED_MIN) *
                    (moveDist - TrailingInfo.STAND_DIST_MAX) / TrailingInfo.FORCE_DRAG_DIST;
                
                float deltatm = (float)deltime * 0.001f;                
                // One tick's step: at 15.125 units per second and 33 ms the servant moves about
                // 0.5 units, and its y is replaced by the traced environment height.
                Vector3 destpos = GetPos() + moveDir * deltatm * mTrailingInfo.Speed;
                destpos.y = UECollision.VertRayTraceEnvHeight(destpos);

                SetDestPos(destpos);
                Vector3 playerdir = moveDir;
                playerdir.y = 0;
                playerdir.Normalize();
                // Calling this every tick restarts a 100 ms turn from the current rotation, so the
                // facing eases toward the move direction instead of snapping.
                SetDestDir(playerdir, Vector3.up, 100);

                // The ACTION -- adjust the speed ratio: 
                // Run Speed Standard: 1.75meter/sec or 3.5 = 2.0dist/sec
                float actspeedratio = mTrailingInfo.Speed / TrailingInfo.MOVE_SPEED_STANDARD;
                // Example: 15.125 / 3.5 gives a run animation rate of about 4.3; the ClampFloor
                // call is given 0.5 as its bound.
                BelraVex.UEMathUtil.ClampFloor(ref actspeedratio, 0.5f);
                PlayAction(UENPCDef.NPC_ACTION.ACT_RUN, false, false, 0, actspeedratio);
            }
        }
    }

    /// <summary>
    /// Runs the same STAND/IDLE/MOVE cycle as TickTrailingFollow, with HOVER in place of STAND.
    /// Targets come from the FLOAT branch of GetTargetPos, and moves keep the computed height
    /// instead of tracing the ground.
    /// </summary>
    private void TickFloatFollow(uint deltime)
    {
        if (mFloatInfo == null || mMasterPlayer == null) return;
        
        if (mServantEntity == null || !mServantEntity.IsLoaded()) return;

        if (mMasterPlayer.IsMoving())
        {
            mFloatInfo.DestPos = GetTargetPos(SERVANT_SHAPE_CONFIG.FOLLOW_TYPE.FLOAT);
            mFloatInfo.StopDest = false;
        }
        else if (!mFloatInfo.StopDest)
        {
            mFloatInfo.DestPos = GetTargetPos(SERVANT_SHAPE_CONFIG.FOLLOW_TYPE.FLOAT, true);
            mFloatInfo.StopDest = true;
        }

        mFloatInfo.StateCnt += deltime;

        Vector3 moveDir = mFloatInfo.DestPos - GetPos();
        float moveDist = BelraVex.UEMathUtil.Normalize(ref moveDir);

        // Beyond 20 units the entity snaps to the target, and the state resets as in TRAILING.
        if (moveDist > FloatInfo.FORCE_DRAG_DIST)
        {
            SetDestPos(mFloatInfo.DestPos);
            SetDestDir(moveDir, Vector3.up);
            mFloatInfo.Reset();

            // Stop the Move Anim Action Immediate
            mServantEntity.StopChannelAction(BelraVex.UEACTIONLAYER.MOVE_LAYER);

            return;
        }

        // Distance takes priority over the idle timer, as in TRAILING.
        if (mFloatInfo.CurState == FloatInfo.STATE.HOVER)
        {
            // Alloc IDLE TIME
            if (mFloatInfo.IdleAllowCnt == 0)
            {
                mFloatInfo.IdleAllowCnt = (uint)(1000 + UnityEngine.Random.Range(0, 10000));
            }

            if (moveDist > FloatInfo.HOVER_DIST_MAX)
            {
                mFloatInfo.CurState = FloatInfo.STATE.MOVE;
                mFloatInfo.StateCnt = 0;
            }
            else if (mFloatInfo.StateCnt >= mFloatInfo.IdleAllowCnt)
            {
                mFloatInfo.CurState = FloatInfo.STATE.IDLE;
                mFloatInfo.StateCnt = 0;
            }

            // The ACTION
            PlayAction(UENPCDef.NPC_ACTION.ACT_STAND, true);
        }
        else if (mFloatInfo.CurState == FloatInfo.STATE.IDLE)
        {
            // Go STAND-STATE, Forever.
            mFloatInfo.CurState = FloatInfo.STATE.HOVER;
            mFloatInfo.IdleAllowCnt = 0;
            mFloatInfo.StateCnt = 0;

            // The ACTION
            UENPCDef.NPC_ACTION idlestart = UnityEngine.Random.Range(0, 100) < 50 ? UENPCDef.NPC_ACTION.ACT_SKILL_STAND_1 : UENPCDef.NPC_ACTION.ACT_SKILL_STAND_2;
            PlayAction(idlestart);
            PlayAction(UENPCDef.NPC_ACTION.ACT_STAND, true);
        }
        else if (mFloatInfo.CurState == FloatInfo.STATE.MOVE)
        {
            // IN TRACK-DRAG-DIST
            if (moveDist <= FloatInfo.REACH_DIST_ERROR)
            {
                mFloatInfo.CurState = FloatInfo.STATE.HOVER;
                mFloatInfo.IdleAllowCnt = 0;
                mFloatInfo.StateCnt = 0;

                // Notice: Important! Sync the Dest Pos with Reach Pos,
                // Because the update-intervel-time is not enough.
                mFloatInfo.DestPos = GetPos();

                // Stop the Move Anim Action Immediate
                mServantEntity.StopChannelAction(BelraVex.UEACTIONLAYER.MOVE_LAYER);
            }
            else
            {
                // Same curve as TRAILING, measured from HOVER_DIST_MAX; for example, 5.5 units
                // gives 15.125.
                mFloatInfo.Speed = FloatInfo.MOVE_SPEED_MIN + (FloatInfo.MOVE_SPEED_MAX - FloatInfo.MOVE_SPEED_MIN) *
                    (moveDist - FloatInfo.HOVER_DIST_MAX) / FloatInfo.FORCE_DRAG_DIST;

                float deltatm = (float)deltime * 0.001f;
                Vector3 destpos = GetPos() + moveDir * deltatm * mFloatInfo.Speed;
                // The step keeps the height it was given, so the servant rises and falls with the
                // hover target.
                SetDestPos(destpos); 
                Vector3 playerdir = moveDir;
                playerdir.y = 0;
                playerdir.Normalize();
                SetDestDir(playerdir, Vector3.up, 100);

                // The ACTION -- adjust the speed ratio: 
                // consider the run animation speed
                // Run Speed Standard: 1.75meter/sec or 3.5 = 2.0dist/sec
                float actspeedratio = mFloatInfo.Speed / FloatInfo.MOVE_SPEED_STANDARD;
                BelraVex.UEMathUtil.ClampFloor(ref actspeedratio, 0.5f);
                PlayAction(UENPCDef.NPC_ACTION.ACT_RUN, false, false, 0, actspeedratio);
            }
        }       
    }
    
    // FollowType: Surround
    // Change the Player's Head to the Servant
    private Vector3 GetTargetPos(SERVANT_SHAPE_CONFIG.FOLLOW_TYPE followtype, bool random = false)
    {
        // Without a master or a master entity, the target is the world origin.
        if (mMasterPlayer == null || mMasterPlayer.PlayerEntity == null) return Vector3.zero;

        Vector3 targetpos = Vector3.zero;

        // FollowType: Surround
        if (followtype == SERVANT_SHAPE_CONFIG.FOLLOW_TYPE.SURROUND)
        {
            // Head is ok, not diff sex.
            Transform trans = mMasterPlayer.PlayerEntity.GetModelTransform("Bip001 Head");

            // The offset is turned by the master's rotation and scale but not moved by its
            // position, because MultiplyVector ignores translation; it is then added to the head
            // bone's world position.
            if (trans != null)
            {
                // Random is borned by TRICK1
                targetpos = trans.position + mMasterPlayer.ObjTransform.localToWorldMatrix.MultiplyVector(
                    new Vector3(-0.4f, +0.4f, +0.4f));
            }
            else
            {
                // Without a head bone, the target is 2.4 above the master's position, with the
                // same rotated sideways offsets.
                targetpos = mMasterPlayer.GetPos() + mMasterPlayer.ObjTransform.localToWorldMatrix.MultiplyVector(
                    new Vector3(-0.4f, +2.4f, -0.4f));
            }
        }
        // FollowType: Trailing
        else if (followtype == SERVANT_SHAPE_CONFIG.FOLLOW_TYPE.TRAILING)
        {
            // NO ORIENT, from servant pos.
            Vector3 orient1 = mMasterPlayer.GetPos() + TrailingInfo.RIGHT_OFFSET * mMasterPlayer.GetRight() - GetPos();
	        // orient1 is the horizontal unit direction from the servant to the point 1.0 to the
	        // master's right. Example: master at the origin facing so that right is +x, servant at
	        // (5,0,0): the point is (1,0,0) and orient1 is (-1,0,0).
	        orient1.y = 0;
	        float betw = BelraVex.UEMathUtil.Normalize(ref orient1);

            // By Distance Standard
            if (!random)
            {
		        // The target sits STAND_DIST_MAX short of that point on the servant's side; in the
		        // example that is (2,0,0).
		        targetpos = mMasterPlayer.GetPos() + TrailingInfo.RIGHT_OFFSET * mMasterPlayer.GetRight() - orient1 * TrailingInfo.STAND_DIST_MAX;
                targetpos.y = UECollision.VertRayTraceEnvHeight(targetpos);
            }
            // Random Dist
            else
            {
                // The resting point lies in a random direction within 0 to 0.5 units of the
                // right-hand point, with y traced like the moving target.
                float randdist = UnityEngine.Random.Range(0f, TrailingInfo.STAND_DIST_MIN);
                Vector3 orient2 = Quaternion.AngleAxis(UnityEngine.Random.Range(0f, 360f), Vector3.up) * orient1;
                targetpos = mMasterPlayer.GetPos() + TrailingInfo.RIGHT_OFFSET * mMasterPlayer.GetRight() - orient2 * randdist;
                targetpos.y = UECollision.VertRayTraceEnvHeight(targetpos);
            }
        }
        // FollowType: FLOAT
        else if (followtype == SERVANT_SHAPE_CONFIG.FOLLOW_TYPE.FLOAT)
        {
            // NO ORIENT, from servant pos.
            Vector3 orient1 = mMasterPlayer.GetPos() + 0.5f * mMasterPlayer.GetRight() - GetPos();
            // Same construction as TRAILING, with a 0.5 sideways offset instead of RIGHT_OFFSET.
            orient1.y = 0;
            float betw = BelraVex.UEMathUtil.Normalize(ref orient1);

            // By Distance Standard
            if (!random)
            {
                // The non-random hover point is HOVER_DIST_MAX short of the point beside the head
                // bone, raised OFF_HEAD_HEIGHT; without the bone it is built from the master's
                // position and raised OFF_FOOT_HEIGHT.
                Transform trans = mMasterPlayer.PlayerEntity.GetModelTransform("Bip001 Head");
                if (trans != null) {                   
                    targetpos = trans.position + 0.5f * mMasterPlayer.GetRight() - orient1 * FloatInfo.HOVER_DIST_MAX;
                    targetpos.y += FloatInfo.OFF_HEAD_HEIGHT;
                }
                else {                    
                    targetpos = mMasterPlayer.GetPos() + 0.5f * mMasterPlayer.GetRight() - orient1 * FloatInfo.HOVER_DIST_MAX;
                    targetpos.y += FloatInfo.OFF_FOOT_HEIGHT;
                }
            }
            // Random Dist
            else
            {                
                // The resting point uses a random distance of 0.5 to 1.0 in a random horizontal
                // direction, with the same head or foot height rule.
                float randdist = UnityEngine.Random.Range(FloatInfo.HOVER_DIST_MIN, FloatInfo.HOVER_DIST_MAX);
                Vector3 orient2 = Quaternion.AngleAxis(UnityEngine.Random.Range(0f, 360f), Vector3.up) * orient1;
                Transform trans = mMasterPlayer.PlayerEntity.GetModelTransform("Bip001 Head");
                if (trans != null) {
                    targetpos = trans.position + 0.5f * mMasterPlayer.GetRight() - orient2 * randdist;
                    targetpos.y += FloatInfo.OFF_HEAD_HEIGHT;
                }
                else {                    
                    targetpos = mMasterPlayer.GetPos() + 0.5f * mMasterPlayer.GetRight() - orient2 * randdist;
                    targetpos.y += FloatInfo.OFF_FOOT_HEIGHT;
                }
            }
        }

        return targetpos;
    }

    /// <summary>
    /// Clears only the config and the entity. mMasterPlayer and the timed move and turn flags are
    /// left as they are, and SetServant resets the follow states on the next load.
    /// </summary>
    public void Release()
    {
        // UnShape
        ShapeConf = null;

        // Delete
        if (BelraVex.BelraVexRoot.Scene != null)
            BelraVex.BelraVexRoot.Scene.DelEntity(mServantEntity);

        // The Entity no null
        mServantEntity = null;
    }

    // ACTION: the Self Set.
    void PlayAction(UENPCDef.NPC_ACTION act, bool queue = false, bool restart = false, float clipsec = 0f, float speedratio = 1f) {
        // SURROUND servants get no actions from here, and none are played without a config or an
        // entity.
        if (ShapeConf == null || ShapeConf.follow_type == SERVANT_SHAPE_CONFIG.FOLLOW_TYPE.SURROUND || mServantEntity == null)
            return;

        string actname = UEGlobal.GetActionNames().GetNPCActionName(act);

        if (!string.IsNullOrEmpty(actname))
        {
            // Avoid the action repeated, unless force-set the restart to do it
            if (!restart && mServantEntity.IsActionPlaying(actname))
            {
                // An action already playing is not restarted unless restart is set;
                // ResetActionAnimSpeed is given the new speedratio instead, so per-tick run calls
                // can change the animation rate without replaying the action.
                mServantEntity.ResetActionAnimSpeed(actname, speedratio);
            }
            else
            {            
                // A new action plays from time 0, optionally clipped by clipsec, and is passed on
                // with the caller's queue flag.
                BelraVex.UEActionParam actparam = new BelraVex.UEActionParam(actname);
                actparam.playTime = 0;
                actparam.restart = restart;
                actparam.clipTime = clipsec;
                actparam.playSpeed = speedratio;
                UEObjectUtil.EntityPlayQueueAction(mServantEntity, actparam, queue);
            }
        }
    }

    // The External Call for Skill Action
    public void PlaySkillAction(string actname, bool restart = false, int time = 0, SkillATTParam att = null)
    {
        // Unlike PlayAction, this also works for SURROUND servants; it needs only an entity, a
        // master and a non-empty action name.
        if (mServantEntity == null || mMasterPlayer == null ||
            string.IsNullOrEmpty(actname)) 
            return;

        BelraVex.UEActionParam actparam = new BelraVex.UEActionParam(actname);
        actparam.playTime = time;
        actparam.restart = restart;
        actparam.targetentityid = (att == null ? 0 : att.GetTargetID());
        actparam.targetPos = att == null ? Vector3.zero : att.targetPos;
        // Target id and position come from att when given, otherwise 0 and the origin; effects are
        // HIGH for the host player's servant and LOW for others.
        actparam.effectlv = mMasterPlayer.IsHostPlayer() ? BelraVex.EffectLV.HIGH : BelraVex.EffectLV.LOW;
        UEObjectUtil.EntityPlayQueueAction(mServantEntity, actparam, false);
    }

    public void OnServantLevelUpgrade()
    {
        // The upgrade tip is shown only if the 3D tip dialog is showing and the entity has a
        // transform named NAME, and it is placed at that transform's position.
        DlgTip3DMan dlg3dman = UEGlobal.GetUIMan().OpenDialog<DlgTip3DMan>(false) as DlgTip3DMan;
        if (dlg3dman != null && dlg3dman.IsShow() && mServantEntity != null) {
            Transform target = mServantEntity.GetTransform("NAME");
            if (target != null) {
                dlg3dman.ShowServantUpgradeTip(target.position);
            }
        }
    }
}
