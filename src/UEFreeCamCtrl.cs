/*
 * Free-flying camera moved by push flags and turned by drag deltas. Reset copies the live camera's
 * pose, OnCameraPush shifts Pos along the current local axes, and OnCamRotate rebuilds the
 * direction from stored yaw and pitch.
 */
using UnityEngine;
using BelraVex;

public class UEFreeCamCtrl : UECameraCtrl
{
    /// <summary>
    /// Bit flags read from msg.param1; in each pair (forward/back, left/right, up/down) the first
    /// flag wins when both are set.
    /// </summary>
    public const uint PUSH_FORWARD  = 0x00000001;
    public const uint PUSH_BACK     = 0x00000002;
    public const uint PUSH_LEFT     = 0x00000004;
    public const uint PUSH_RIGHT    = 0x00000008;
    public const uint PUSH_UP       = 0x00000010;
    public const uint PUSH_DOWN     = 0x00000020;

    private float   mYaw;
    private float   mPitch = 15.0f;

    private const float CAM_MOVE_SPEED = 6;

    public UEFreeCamCtrl()
    {
    }

    public override bool Reset()
    {
        UECamera cam = UEGlobal.GetCamera();
        if (cam != null)
        {
            // DeltaAngle maps the 0 to 360 euler x into -180 to 180, so 350 becomes -10, matching
            // the signed range OnCamRotate clamps.
            mPitch = Mathf.DeltaAngle(0f, cam.Camera.transform.eulerAngles.x);
            mYaw = cam.Camera.transform.eulerAngles.y;

            Quaternion qRot = Quaternion.Euler(mPitch, mYaw, 0);
            SetDir(qRot * Vector3.forward);

            SetPos(cam.Camera.transform.position);
        }

        return base.Reset();
    }

    public override void Tick(uint deltime)
    {
        base.Tick(deltime);
    }

    public void OnCameraPush(UEMsg msg)
    {
        Vector3 newPos = Pos;
        // Each message moves by the game's TickTime, not Tick's deltime: a TickTime of 50 moves
        // 0.3 units.
        float offset = UEGlobal.GetGame().TickTime * 0.001f * CAM_MOVE_SPEED;
        uint flag = (uint)msg.param1;
        
        if ((flag & PUSH_FORWARD) != 0)
        {
            newPos += Dir * offset;
        }
        else if ((flag & PUSH_BACK) != 0)
        {
            newPos -= Dir * offset;
        }

        if ((flag & PUSH_LEFT) != 0)
        {
            newPos -= Right * offset;
        }
        else if ((flag & PUSH_RIGHT) != 0)
        {
            newPos += Right * offset;
        }

        if ((flag & PUSH_UP) != 0)
        {
            newPos += Up * offset;
        }
        else if ((flag & PUSH_DOWN) != 0)
        {
            newPos -= Up * offset;
        }

        SetPos(newPos);
    }

    public void OnCamRotate(UEMsg msg)
    {
        float deltax = msg.param1;
        float deltay = msg.param2;

        // Pixel deltas become degrees, so dragging the full width turns 360 degrees. Pitch is
        // clamped to ±89, which differs from the base class's ClipPitchDegree, and this keeps the
        // direction off straight up and down, where a look rotation with world up is undefined.
        mYaw += deltax * GetDegreePixcelRatioWidth();
        mYaw = ClipYawDegree(mYaw);

        mPitch -= deltay * GetDegreePixcelRatioHeight();
        UEMathUtil.Clamp(ref mPitch, -89, 89);

        Quaternion qRot = Quaternion.Euler(mPitch, mYaw, 0);
        SetDir(qRot * Vector3.forward);
    }
}
