/*
 * Keeps an object's position, direction and scale, each of which is either set at once or moved
 * toward a destination over some milliseconds by its own UECounter. Tick moves each running
 * counter on, interpolates from start to destination and pauses the counter once it fills. Tick
 * also keeps a face lock pointed at another object until its time ends, ends a timed sneak, and
 * counts how long the object stays hidden. Subclasses fill in the entity, the actions and the
 * hooks that Tick and the setters call. The head dialog comes from a pool, and Release gives it
 * back and destroys the object's GameObject.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Base of every object in the world: position and direction (with smooth turns toward a
/// destination), the position the server last gave, the selected target, visibility, the
/// resources that are loaded and the head dialog over it.
/// </summary>
public class UEObject
{
    /// <summary>
    /// IsPlayer takes PLAYER, HOSTPLAYER and ELSEPLAYER, and IsNPC takes MONSTERNPC and SERVNPC;
    /// OBJECT and SUBOBJ are neither.
    /// </summary>
    public enum OBJECT_CLASS
    {
        OCID_OBJECT = 0,
        OCID_PLAYER,
        OCID_HOSTPLAYER,
        OCID_ELSEPLAYER,
        OCID_MONSTERNPC,
        OCID_SERVNPC,
        OCID_SUBOBJ,
    }

    public class PERFORM_PARAM
    {
        public UESkill skill;
        public int iSklLvl;
        public int nPerform;
        public int nPerfCycleCount;
        public int iPerfTime;
        public int wChargeTime;
        public int wChargeMax;
        public long target;
    }

    private Vector3 mPos = Vector3.zero;
    /// <summary>
    /// mDir is kept normalized; mUp is the up vector last passed with it, and both feed
    /// LookRotation and GetRight.
    /// </summary>
    private Vector3 mDir = Vector3.forward;
    private Vector3 mUp = Vector3.up;
    /// <summary>
    /// Only SetServerPos writes this, so local moves through SetPos or SetDestPos leave it as the
    /// server last gave it.
    /// </summary>
    private Vector3 mServerPos = Vector3.zero;
    private long mSelTarget;
    private bool mVisible = true;
    /// <summary>
    /// One bit per UEMODEL_TYPE value: type 2 sets, tests and clears the bit 1u &lt;&lt; 2 = 4.
    /// </summary>
    private uint mResReadyFlags;
    private float mObjScale = 1.0f;

    /// <summary>
    /// Each interpolation keeps a start, a destination and a counter; Tick turns counter/period
    /// into the fraction between them.
    /// </summary>
    private Vector3 mStartDir;
    private Vector3 mDestDir;
    private UECounter mCntDir = new UECounter();
    private Vector3 mStartPos;
    private Vector3 mDestPos;
    private UECounter mCntPos = new UECounter();
    private float mStartScale = 1.0f;
    private float mDestScale = 1.0f;
    private UECounter mCntScale = new UECounter();

    /// <summary>
    /// An id of 0 means no lock, and LockingFace also needs the counter to be running.
    /// </summary>
    private long mLockFaceID;
    private UECounter mCntLockFace = new UECounter();
    private UECounter mCntSneak = new UECounter();
    // An object hidden this long drops what it only needs when seen.
    private UECounter mCntHide = new UECounter();
    private const uint HIDE_RELEASE_TIME = 10000;
    private List<UISprite> mHeadSprites = new List<UISprite>();

    /// <summary>
    /// Every counter except the hide counter starts paused, so Tick does nothing until a Set or
    /// Lock call starts one. The hide counter runs whenever the object is hidden.
    /// </summary>
    public UEObject()
    {
        ClassID = OBJECT_CLASS.OCID_OBJECT;
        ObjTransform = new GameObject("OBJECT").transform;
        EntityDiyParam = new UEngine.UEObjectDef.OBJECT_DIYPARAM();
        GroundNormal = Vector3.up;
        mCntDir.pause = true;
        mCntPos.pause = true;
        mCntScale.pause = true;
        mCntLockFace.pause = true;
        mCntSneak.pause = true;
        mCntHide.period = HIDE_RELEASE_TIME;
    }

    public OBJECT_CLASS ClassID { get; set; }
    public Transform ObjTransform { get; protected set; }
    public UEHeadDlgMan HeadDlgMan { get; protected set; }
    public UEngine.UEObjectDef.OBJECT_DIYPARAM EntityDiyParam { get; protected set; }

    public bool BornInSight { get; set; }
    public bool DieInSight { get; set; }
    public bool InfoChange { get; set; }
    public float LoadTime { get; set; }
    public float TouchRadius { get; set; }
    public float DistToHost { get; set; }
    public float DistToHostH { get; set; }
    public Vector3 GroundNormal { get; set; }
    public bool UseGroundNormal { get; set; }
    public bool Sneak { get; private set; }

    public bool LockingFace
    {
        get { return mLockFaceID != 0 && !mCntLockFace.pause; }
    }

    /// <summary>
    /// Setting the visibility refreshes the entities shown for the object.
    /// </summary>
    public bool Visible
    {
        get { return mVisible; }
        set
        {
            // Setting the same value again returns early, so UpdateShowEntity runs only on a real
            // change.
            if (mVisible == value)
                return;
            mVisible = value;
            UpdateShowEntity();
        }
    }

    public bool IsPlayer() { return ClassID == OBJECT_CLASS.OCID_PLAYER || ClassID == OBJECT_CLASS.OCID_HOSTPLAYER || ClassID == OBJECT_CLASS.OCID_ELSEPLAYER; }
    public bool IsHostPlayer() { return ClassID == OBJECT_CLASS.OCID_HOSTPLAYER; }
    public bool IsElsePlayer() { return ClassID == OBJECT_CLASS.OCID_ELSEPLAYER; }
    public bool IsNPC() { return ClassID == OBJECT_CLASS.OCID_MONSTERNPC || ClassID == OBJECT_CLASS.OCID_SERVNPC; }
    public bool IsMonsterNPC() { return ClassID == OBJECT_CLASS.OCID_MONSTERNPC; }
    public bool IsServerNPC() { return ClassID == OBJECT_CLASS.OCID_SERVNPC; }

    public virtual bool IsDead() { return false; }
    public virtual bool IsDying() { return false; }
    public virtual bool IsHide() { return !Visible; }
    public virtual bool CanSelect() { return true; }

    public Vector3 GetPos() { return mPos; }

    public virtual void SetPos(Vector3 pos)
    {
        mPos = pos;
        // Pausing here cancels any SetDestPos move that is under way, so a direct set wins over
        // interpolation.
        mCntPos.pause = true;
        if (ObjTransform != null)
        {
            ObjTransform.position = pos;
        }
    }

    /// <summary>
    /// Moves to pos over time ms; a time of 0 moves at once.
    /// </summary>
    public void SetDestPos(Vector3 pos, uint time = 0)
    {
        if (time == 0)
        {
            SetPos(pos);
            return;
        }
        // The move starts from the current position, so a new destination given mid-move carries
        // on from where the object is.
        mStartPos = mPos;
        mDestPos = pos;
        mCntPos.period = time;
        mCntPos.Reset();
        mCntPos.pause = false;
    }

    public Vector3 GetDir() { return mDir; }

    /// <summary>
    /// Cross(up, dir) with up (0,1,0) and dir (0,0,1) gives (1,0,0), which is the right side.
    /// </summary>
    public Vector3 GetRight() { return Vector3.Cross(mUp, mDir).normalized; }

    public void SetDir(Vector3 dir)
    {
        SetDir(dir, Vector3.up);
    }

    public virtual void SetDir(Vector3 dir, Vector3 up)
    {
        // A near-zero vector has no usable direction to normalize, so the call is ignored and the
        // old direction stays.
        if (dir.sqrMagnitude < 1e-6f)
            return;
        mDir = dir.normalized;
        mUp = up;
        mCntDir.pause = true;
        if (ObjTransform != null)
        {
            ObjTransform.rotation = Quaternion.LookRotation(mDir, mUp);
        }
    }

    public void SetDestDir(Vector3 dir, uint time = 0)
    {
        SetDestDir(dir, Vector3.up, time);
    }

    /// <summary>
    /// Turns to dir over time ms; a time of 0 turns at once. A locked face ignores the turn.
    /// </summary>
    public void SetDestDir(Vector3 dir, Vector3 up, uint time = 0)
    {
        // A face lock blocks only these timed turns. FaceToLockTarget turns the object through
        // SetDir, which the lock does not block.
        if (LockingFace || dir.sqrMagnitude < 1e-6f)
            return;
        if (time == 0)
        {
            SetDir(dir, up);
            return;
        }
        mStartDir = mDir;
        mDestDir = dir.normalized;
        mUp = up;
        mCntDir.period = time;
        mCntDir.Reset();
        mCntDir.pause = false;
    }

    public Vector3 GetServerPos() { return mServerPos; }
    public void SetServerPos(Vector3 pos) { mServerPos = pos; }
    public void SetServerDir(Vector3 dir) { }

    public long GetSelTarget() { return mSelTarget; }
    public virtual void SetSelTarget(long id) { mSelTarget = id; }

    /// <summary>
    /// Keeps the object facing the object id for time ms; an id of 0 ends the lock.
    /// </summary>
    public void LockFaceTo(long id, uint time = 0)
    {
        // The id is stored before the zero check, so LockFaceTo(0) clears it and LockingFace
        // becomes false.
        mLockFaceID = id;
        if (id == 0)
        {
            mCntLockFace.pause = true;
            return;
        }
        mCntLockFace.period = time;
        mCntLockFace.Reset();
        mCntLockFace.pause = false;
        // Faces the target at once, so the first frame does not wait for the next Tick.
        FaceToLockTarget();
    }

    /// <summary>
    /// The direction is flattened to the horizontal plane. dir keeps its input value when there is
    /// no target or the target stands on the same spot.
    /// </summary>
    public virtual void GetHDirToSelTarget(ref Vector3 dir)
    {
        UEObject target = UEGlobal.GetObject(mSelTarget);
        if (target == null)
            return;
        Vector3 delta = target.GetPos() - GetPos();
        delta.y = 0;
        if (delta.sqrMagnitude > 1e-6f)
        {
            dir = delta.normalized;
        }
    }

    public void SetSneak(bool sneak, uint time = 0)
    {
        Sneak = sneak;
        mCntSneak.period = time;
        mCntSneak.Reset();
        // A time of 0 leaves the counter paused, so sneak stays until set again. Otherwise Tick
        // clears Sneak when the counter fills.
        mCntSneak.pause = time == 0;
    }

    public float GetObjScale() { return mObjScale; }

    /// <summary>
    /// Scales the object to scale over time ms; a time of 0 scales at once.
    /// </summary>
    public void SetDestObjScale(float scale, uint time = 0)
    {
        if (time == 0)
        {
            mObjScale = scale;
            mCntScale.pause = true;
            OnObjScaleChanged();
            return;
        }
        mStartScale = mObjScale;
        mDestScale = scale;
        mCntScale.period = time;
        mCntScale.Reset();
        mCntScale.pause = false;
    }

    public void SetUseGroundNormal(bool use)
    {
        UseGroundNormal = use;
        if (!use)
        {
            ResetGroundNormal(Vector3.up);
        }
    }

    public void ResetGroundNormal(Vector3 normal)
    {
        GroundNormal = normal;
    }

    public bool IsResReady(BelraVex.UEMODEL_TYPE type) { return (mResReadyFlags & (1u << (int)type)) != 0; }
    public void SetResReadyFlag(BelraVex.UEMODEL_TYPE type) { mResReadyFlags |= 1u << (int)type; }
    public void RemoveResReadyFlag(BelraVex.UEMODEL_TYPE type) { mResReadyFlags &= ~(1u << (int)type); }
    public void ClearResReadyFlag() { mResReadyFlags = 0; }

    /// <summary>
    /// No distance is worked out for the host itself or when no host exists, and the last values
    /// stay.
    /// </summary>
    public void CalculateDist()
    {
        UEHostPlayer host = UEGlobal.GetHostPlayer();
        if (host == null || host == this)
            return;
        DistToHost = BelraVex.UEMathUtil.Magnitude(GetPos() - host.GetPos());
        DistToHostH = BelraVex.UEMathUtil.MagnitudeH(GetPos() - host.GetPos());
    }

    /// <summary>
    /// True while a turn toward the destination direction is under way; nDir gives its side and
    /// degree its size.
    /// </summary>
    public bool IsSpinning(ref SpinningDir nDir, ref float degree)
    {
        if (mCntDir.pause)
            return false;
        // degree is the whole turn from start to destination, not what is left of it. For example,
        // facing +z and turning to +x gives 90, and right (+x) dotted with +x is 1, so the side is
        // right.
        degree = Vector3.Angle(mStartDir, mDestDir);
        nDir = Vector3.Dot(GetRight(), mDestDir) >= 0 ? SpinningDir.SPINNING_RIGHT : SpinningDir.SPINNING_LEFT;
        return true;
    }

    public virtual bool IsInViewFrustum()
    {
        return IsCanBeSeenByTheMainCam(0, 0);
    }

    /// <summary>
    /// True when the object's screen point lies inside the screen shrunk by the margins.
    /// </summary>
    public bool IsCanBeSeenByTheMainCam(float marginX, float marginY)
    {
        Camera cam = Camera.main;
        if (cam == null)
            return false;
        Vector3 pt = cam.WorldToScreenPoint(GetPos());
        // pt.z > 0 drops points behind the camera, which also map to screen coordinates. With a
        // 1920-pixel screen and marginX 100, x must lie between 100 and 1820.
        return pt.z > 0 && pt.x >= marginX && pt.x <= Screen.width - marginX && pt.y >= marginY && pt.y <= Screen.height - marginY;
    }

    public void SetParent(Transform parent)
    {
        if (ObjTransform != null)
        {
            ObjTransform.parent = parent;
        }
    }

    public virtual BelraVex.UEActorEntity GetActiveEntity(bool noride = false) { return null; }
    public virtual bool RayTrace(BelraVex.UERayTrace traceInfo) { return false; }
    public virtual void PlaySkillAction(string actname, bool restart = false, int time = 0, SkillATTParam att = null) { }
    public virtual void StopLayerAction(BelraVex.UEACTIONLAYER layer) { }
    public virtual void StopAllLayerAction() { }
    public virtual void StopActionExceptDeath() { }
    public virtual void SetGrayEffect(bool flag) { }
    public virtual void ChangeShape(uint tid) { }
    public virtual void OnSelected() { }
    public virtual void OnUnSelected() { }

    public virtual Color32 GetNameColor()
    {
        return new Color32(255, 255, 255, 255);
    }

    /// <summary>
    /// The steps run in this order: turn, move, scale, face lock, sneak, hide count, then distance
    /// and head text, so the distance uses this tick's new position.
    /// </summary>
    public virtual void Tick(uint deltime)
    {
        if (!mCntDir.pause)
        {
            bool full = mCntDir.IncCounter(deltime);
            // A period of 0 counts as already done. With period 400 and counter 100, t is 0.25.
            float t = mCntDir.period == 0 ? 1.0f : (float)mCntDir.counter / mCntDir.period;
            Vector3 dir = Vector3.Slerp(mStartDir, mDestDir, t);
            // The last step sets the exact destination rather than a slerped value. SetDir pauses
            // the counter itself, so the next line must set pause back to full or the turn would
            // stop after one step.
            SetDir(full ? mDestDir : dir, mUp);
            mCntDir.pause = full;
        }
        if (!mCntPos.pause)
        {
            bool full = mCntPos.IncCounter(deltime);
            float t = mCntPos.period == 0 ? 1.0f : (float)mCntPos.counter / mCntPos.period;
            // SetPos also pauses the counter, so the line after it turns the counter back on until
            // it fills.
            SetPos(full ? mDestPos : Vector3.Lerp(mStartPos, mDestPos, t));
            mCntPos.pause = full;
        }
        if (!mCntScale.pause)
        {
            bool full = mCntScale.IncCounter(deltime);
            float t = mCntScale.period == 0 ? 1.0f : (float)mCntScale.counter / mCntScale.period;
            mObjScale = full ? mDestScale : Mathf.Lerp(mStartScale, mDestScale, t);
            mCntScale.pause = full;
            // This hook runs on every step, the final one included, so subclasses see each new
            // scale.
            OnObjScaleChanged();
        }
        if (!mCntLockFace.pause)
        {
            // The object faces the target before the count is taken, so the last tick of the lock
            // still turns it. LockFaceTo(0) then ends the lock.
            FaceToLockTarget();
            if (mCntLockFace.IncCounter(deltime))
            {
                LockFaceTo(0);
            }
        }
        if (!mCntSneak.pause && mCntSneak.IncCounter(deltime))
        {
            mCntSneak.pause = true;
            Sneak = false;
        }
        if (IsHide())
        {
            // The IsFull check stops OnHideCounterFull from firing again while the counter stays
            // full. The counter only resets once the object is shown.
            if (!mCntHide.IsFull() && mCntHide.IncCounter(deltime))
            {
                OnHideCounterFull();
            }
        }
        else
        {
            mCntHide.Reset();
        }
        CalculateDist();
        TickPateText();
    }

    private void FaceToLockTarget()
    {
        UEObject target = UEGlobal.GetObject(mLockFaceID);
        if (target == null || target == this)
            return;
        Vector3 dir = target.GetPos() - GetPos();
        // y is zeroed so the lock turns the object only around the vertical axis.
        dir.y = 0;
        if (dir.sqrMagnitude > 1e-6f)
        {
            SetDir(dir.normalized, mUp);
        }
    }

    protected virtual void OnHideCounterFull() { }
    protected virtual void OnObjScaleChanged() { }
    protected virtual void UpdateShowEntity() { }

    protected virtual void CreateTextMan(Transform nametrans)
    {
        // The head dialog is created once from the pool, and UpdatePateName then fills in the
        // name.
        if (HeadDlgMan == null)
        {
            HeadDlgMan = UEHeadDlgManPool.GetInstance().GetObjHead(this, nametrans);
            UpdatePateName();
        }
    }

    /// <summary>
    /// The references are dropped without going back to the pool through ReleaseObjHeadRef, which
    /// only Release does.
    /// </summary>
    public void ReleaseHeadDlgMan()
    {
        mHeadSprites.Clear();
        HeadDlgMan = null;
    }

    protected virtual void TickPateText() { }
    protected virtual void UpdatePateName() { }

    /// <summary>
    /// Adds a sprite over the head; a head dialog not yet created gives null.
    /// </summary>
    public UISprite AddHeadSP(string spriteName, bool front = false)
    {
        if (HeadDlgMan == null)
            return null;
        // Only sprites that were really created are tracked, so the list matches what the head
        // dialog holds.
        UISprite sp = HeadDlgMan.AddHeadSprite(spriteName, front);
        if (sp != null)
        {
            mHeadSprites.Add(sp);
        }
        return sp;
    }

    public void DeleteHeadSp(UISprite sp)
    {
        if (sp == null)
            return;
        // The sprite leaves the list even when the head dialog is already gone.
        mHeadSprites.Remove(sp);
        if (HeadDlgMan != null)
        {
            HeadDlgMan.DeleteHeadSprite(sp);
        }
    }

    /// <summary>
    /// Shows a speech bubble over the head for time ms; a negative time uses the default.
    /// </summary>
    public void PopInfo(string text, int time = -1)
    {
        if (HeadDlgMan != null)
        {
            HeadDlgMan.PopInfo(text, time);
        }
    }

    /// <summary>
    /// The head dialog goes back to the pool and the GameObject is destroyed. Both references
    /// become null, so a second call does nothing more.
    /// </summary>
    public virtual void Release()
    {
        if (HeadDlgMan != null)
        {
            UEHeadDlgManPool.GetInstance().ReleaseObjHeadRef(this);
            HeadDlgMan = null;
        }
        mHeadSprites.Clear();
        if (ObjTransform != null)
        {
            Object.Destroy(ObjTransform.gameObject);
            ObjTransform = null;
        }
    }
}

// The skill handler names the perform parameters without the UEObject prefix that
// the NPC code uses; the top-level name is the same record.
public class PERFORM_PARAM : UEObject.PERFORM_PARAM
{
}
