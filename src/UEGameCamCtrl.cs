using UnityEngine;

/// <summary>
/// The game camera: it follows the host at a distance, yaw and pitch that the player drags and
/// pinches (smoothly toward the destination values), looks at a position or object for a while
/// when told to, and has a 2D mode looking steeply down.
/// </summary>
public class UEGameCamCtrl : UECameraCtrl
{
    public const float MIN_DISTANCE = 2.0f;
    public const float MAX_DISTANCE = 15.0f;
    public const float DEFAULT_DISTANCE = 8.0f;
    public const float DEFAULT_PITCH = -20.0f;
    public const float MODE_2D_PITCH = -55.0f;
    public const float MIN_PITCH = -80.0f;
    public const float MAX_PITCH = 10.0f;
    public const float ZOOM_RATIO = 0.01f;
    // Share of the way to the destination values covered per second.
    public const float FOLLOW_SPEED = 8.0f;
    public const float TARGET_HEIGHT = 1.5f;

    private float mDestDistance = DEFAULT_DISTANCE;
    private float mDestYaw;
    private float mDestPitch = DEFAULT_PITCH;
    private float mYaw;

    private UECounter mCntLookAt = new UECounter();
    private Vector3 mLookAtPos;
    private UEObject mLookAtObj;

    public UEGameCamCtrl()
    {
        CtrlType = CTRL_TYPE.GAME;
        CurOffset = DEFAULT_DISTANCE;
        CurPitchDeg = DEFAULT_PITCH;
        mCntLookAt.pause = true;
    }

    public float CurOffset { get; private set; }
    public float CurPitchDeg { get; private set; }
    public bool Is2DMode { get; private set; }

    public float GetDestDistance() { return mDestDistance; }
    public float GetDestYaw() { return mDestYaw; }
    public float GetDestPitch() { return mDestPitch; }

    public void SetGameCamParam(float distance, float yaw, float pitch)
    {
        mDestDistance = Mathf.Clamp(distance, MIN_DISTANCE, MAX_DISTANCE);
        mDestYaw = ClipYawDegree(yaw);
        mDestPitch = Mathf.Clamp(pitch, MIN_PITCH, MAX_PITCH);
    }

    public void Set2DMode(bool is2D)
    {
        Is2DMode = is2D;
        UEGlobal.GetGame().Config.GameSet.isGameCam2DMode = is2D;
        mDestPitch = is2D ? MODE_2D_PITCH : DEFAULT_PITCH;

        DlgMain dlgMain = UEGlobal.GetUIMan() == null ? null : UEGlobal.GetUIMan().GetDialog<DlgMain>();
        if (dlgMain != null)
            dlgMain.UpdateViewLabel();
    }

    public void OnCamRotate(UEMsg msg)
    {
        mDestYaw = ClipYawDegree(mDestYaw + msg.param1 * GetDegreePixcelRatioWidth());
        if (!Is2DMode)
        {
            mDestPitch = Mathf.Clamp(mDestPitch - msg.param2 * GetDegreePixcelRatioHeight(), MIN_PITCH, MAX_PITCH);
        }
    }

    public void OnCamZooming(UEMsg msg)
    {
        mDestDistance = Mathf.Clamp(mDestDistance - msg.param1 * ZOOM_RATIO, MIN_DISTANCE, MAX_DISTANCE);
    }

    /// <summary>
    /// Goes back to the default distance and, when asked, to looking the host's way.
    /// </summary>
    public void OnQuickRecover(bool recoverDistance, bool recoverYaw)
    {
        if (recoverDistance)
        {
            mDestDistance = DEFAULT_DISTANCE;
            mDestPitch = Is2DMode ? MODE_2D_PITCH : DEFAULT_PITCH;
        }
        if (recoverYaw)
        {
            DirectLookAtTarget();
        }
    }

    /// <summary>
    /// Turns behind the host, facing the way he faces.
    /// </summary>
    public void DirectLookAtTarget()
    {
        UEHostPlayer host = UEGlobal.GetHostPlayer();
        if (host != null)
        {
            mDestYaw = ClipYawDegree(Mathf.Atan2(host.GetDir().x, host.GetDir().z) * Mathf.Rad2Deg);
        }
    }

    /// <summary>
    /// In a fight the camera turns behind the host toward his target.
    /// </summary>
    public void AutoSetGameCamForFight()
    {
        UEObject target = UEGlobal.GetHostPlayerTarget();
        UEHostPlayer host = UEGlobal.GetHostPlayer();
        if (target == null || host == null)
            return;
        Vector3 dir = target.GetPos() - host.GetPos();
        if (dir.x * dir.x + dir.z * dir.z > 1e-6f)
        {
            mDestYaw = ClipYawDegree(Mathf.Atan2(dir.x, dir.z) * Mathf.Rad2Deg);
        }
    }

    /// <summary>
    /// Looks at obj, or at pos when obj is null, for time ms.
    /// </summary>
    public void LockFaceToPos(uint time, Vector3 pos, UEObject obj)
    {
        mLookAtPos = pos;
        mLookAtObj = obj;
        mCntLookAt.period = time;
        mCntLookAt.Reset();
        mCntLookAt.pause = false;
    }

    public override void Tick(uint deltime)
    {
        float t = Mathf.Clamp01(deltime * 0.001f * FOLLOW_SPEED);
        CurOffset = Mathf.Lerp(CurOffset, mDestDistance, t);
        CurPitchDeg = Mathf.Lerp(CurPitchDeg, mDestPitch, t);
        mYaw = Mathf.LerpAngle(mYaw, mDestYaw, t);

        UEHostPlayer host = UEGlobal.GetHostPlayer();
        if (host != null)
        {
            Vector3 focus = host.GetPos() + Vector3.up * TARGET_HEIGHT;
            Quaternion rot = Quaternion.Euler(-CurPitchDeg, mYaw, 0);
            Vector3 dir = rot * Vector3.forward;
            Vector3 pos = focus - dir * CurOffset;
            if (!mCntLookAt.pause)
            {
                Vector3 look = mLookAtObj != null ? mLookAtObj.GetPos() : mLookAtPos;
                if (look != UEGlobal.INVALID_POS && (look - pos).sqrMagnitude > 1e-6f)
                {
                    dir = (look - pos).normalized;
                }
                if (mCntLookAt.IncCounter(deltime))
                {
                    mCntLookAt.pause = true;
                }
            }
            SetPos(pos);
            SetDir(dir);
        }
        base.Tick(deltime);
    }
}
