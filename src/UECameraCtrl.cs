/*
 * Base camera controller holding a position and an orientation quaternion, with setters that apply
 * at once and timed linear moves that Tick advances with two counters. Subclasses override Reset
 * and Tick and call base.Tick to keep those moves going, while UECamCtrlMan reads Pos and Dir to
 * place the camera. AutoOrientType only holds bit flags.
 */
using UnityEngine;
using BelraVex;

public class AutoOrientType
{
    public const uint NONE = 0x00000000;
    public const uint PITCH = 0x00000001;
    public const uint YAW = 0x00000002;
    public const uint ALL = 0xFFFFFFFF;
}

public class UECameraCtrl
{
    /// <summary>
    /// The only source of Dir, Right and Up; their setters are empty, so assigning them has no
    /// effect and SetDir must be used.
    /// </summary>
    private Quaternion  mQuaternion;
    private Quaternion  mQuatStart;
    private Quaternion  mQuatEnd;
    private UECounter   mCntRotate;
    private bool        mRotate;

    private Vector3     mPosStart;
    private Vector3     mPosEnd;
    private UECounter   mCntTrans;
    private bool        mTrans;

    public enum CTRL_TYPE
    {
        INVALID,
        LOGIN,
        GAME,
        ANIM,
        FREE,
        HOME
    }

    public UECameraCtrl()
    {
        CtrlType = CTRL_TYPE.INVALID;
        mCntRotate = new UECounter();
        mCntTrans = new UECounter();

        mQuaternion = Quaternion.identity;
    }

    #region 属性
    public Vector3 Pos
    {
        get;
        private set;
    }

    public Vector3 Dir
    {
        get { return mQuaternion * Vector3.forward; }
        set { }
    }

    public Vector3 Right
    {
        get { return mQuaternion * Vector3.right; }
        set { }
    }

    public Vector3 Up
    {
        get { return mQuaternion * Vector3.up; }
        set { }
    }

    public CTRL_TYPE CtrlType
    {
        get;
        protected set;
    }
    #endregion

    #region 虚拟方法
    public virtual bool Reset()
    {
        return true;
    }

    /// <summary>
    /// Counters advance even when no move is active. factor is counter divided by period: with
    /// period 100, a counter of 40 gives 0.4 of the way. A full counter snaps to the end value and
    /// stops the move. Rotation uses Lerp, not Slerp.
    /// </summary>
    public virtual void Tick(uint deltime)
    {
        mCntRotate.IncCounter(deltime);
        if (mRotate)
        {
            if (!mCntRotate.IsFull())
            {
                float factor = (float)mCntRotate.counter / (float)mCntRotate.period;
                mQuaternion = Quaternion.Lerp(mQuatStart, mQuatEnd, factor);
            }
            else
            {
                mQuaternion = mQuatEnd;
                mRotate = false;
            }
        }

        mCntTrans.IncCounter(deltime);
        if (mTrans)
        {
            if (!mCntTrans.IsFull())
            {
                float factor = (float)mCntTrans.counter / (float)mCntTrans.period;
                Pos = Vector3.Lerp(mPosStart, mPosEnd, factor);
            }
            else
            {
                Pos = mPosEnd;
                mTrans = false;
            }
        }
    }

    public virtual void SetDestDir(Vector3 dir, uint time = 100)
    {
        SetDestDir(dir, Vector3.up, time);
    }

    /// <summary>
    /// Starts from the current orientation, so a call during a rotation continues from wherever it
    /// has reached; time is in the same units as Tick's deltime.
    /// </summary>
    public virtual void SetDestDir(Vector3 dir, Vector3 up, uint time = 100)
    {
        mCntRotate.period = time;
        mCntRotate.Reset();

        mQuatStart = mQuaternion;
        mQuatEnd.SetLookRotation(dir, up);

        mRotate = true;
    }

    public virtual void SetDir(Vector3 dir)
    {
        SetDir(dir, Vector3.up);
    }

    public virtual void SetDir(Vector3 dir, Vector3 up)
    {
        Quaternion q = new Quaternion();
        q.SetLookRotation(dir, up);
        mQuaternion = q;
    }

    public virtual void SetPos(Vector3 pos)
    {
        Pos = pos;
    }

    /// <summary>
    /// Starts from the current Pos, so a new target during a move does not jump.
    /// </summary>
    public virtual void SetDestPos( Vector3 pos, uint time = 100 )
    {
        mCntTrans.period = time;
        mCntTrans.Reset();

        mPosStart = Pos;
        mPosEnd = pos;

        mTrans = true;
    }
    #endregion

    #region 普通方法
    /// <summary>
    /// Maps the full screen width to 360 degrees of yaw; at 1920 pixels that is 0.1875 degrees per
    /// pixel.
    /// </summary>
    public float GetDegreePixcelRatioWidth()
    {
        return 360.0f / Screen.width;
    }

    public float GetDegreePixcelRatioHeight()
    {
        return 180.0f / Screen.height;
    }

    /// <summary>
    /// Wraps into 0 to 360 inclusive: -30 becomes 330, 725 becomes 5, and 360 stays 360.
    /// </summary>
    public float ClipYawDegree(float fYawDeg)
    {
        while (fYawDeg < 0)
        {
            fYawDeg += 360;
        }
        while (fYawDeg > 360)
        {
            fYawDeg -= 360;
        }

        return fYawDeg;
    }

    private float ClipPitchDegree(ref float pitch)
    {
        pitch = Mathf.Clamp(pitch, -89, 60);
        return pitch;
    }

    /// <summary>
    /// Goes back through the virtual setters so subclass overrides run; SetDir rebuilds the
    /// quaternion with world up, so any roll is dropped.
    /// </summary>
    public void Apply()
    {
        SetPos( Pos );
        SetDir( Dir );
    }
    #endregion
}
