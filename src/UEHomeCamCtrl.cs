/*
 * Starts the home camera from the live camera's pose, then steers it from messages: drags turn it
 * by degrees per pixel, and pushes move its position along Dir and Right by tick time. Yaw and
 * pitch are kept here and rebuilt into a direction on each turn.
 */
using UnityEngine;
using BelraVex;

/// <summary>
/// The camera inside a home: it starts from where the live camera is, turns by yaw and pitch
/// from drags and moves along its own axes when pushed.
/// </summary>
public class UEHomeCamCtrl : UEHomeCameraCtrl
{
    public const uint PUSH_FORWARD = 0x00000001;
    public const uint PUSH_BACK = 0x00000002;
    public const uint PUSH_LEFT = 0x00000004;
    public const uint PUSH_RIGHT = 0x00000008;
    private const float CAM_MOVE_SPEED = 4;

    private float mYaw;
    private float mPitch = 30.0f;

    public UEHomeCamCtrl()
    {
        CtrlType = CTRL_TYPE.HOME;
    }

    public void Init()
    {
        UECamera cam = UEGlobal.GetCamera();
        if (cam != null && cam.Camera != null)
        {
            // DeltaAngle makes the Euler x signed, so 330 becomes -30 and the pitch clamp works on
            // it.
            mPitch = Mathf.DeltaAngle(0f, cam.Camera.transform.eulerAngles.x);
            mYaw = cam.Camera.transform.eulerAngles.y;
            SetPos(cam.Camera.transform.position);
        }
        // With no live camera, the direction still comes from yaw 0 and pitch 30.
        SetDir(Quaternion.Euler(mPitch, mYaw, 0) * Vector3.forward);
    }

    public void OnCamRotate(UEMsg msg)
    {
        mYaw = ClipYawDegree(mYaw + msg.param1 * GetDegreePixcelRatioWidth());
        mPitch = Mathf.Clamp(mPitch - msg.param2 * GetDegreePixcelRatioHeight(), -89, 89);
        SetDir(Quaternion.Euler(mPitch, mYaw, 0) * Vector3.forward);
    }

    public void OnCameraPush(UEMsg msg)
    {
        // A tick of 50 gives 50 × 0.001 × 4 = 0.2.
        float offset = UEGlobal.GetGame().TickTime * 0.001f * CAM_MOVE_SPEED;
        uint flag = (uint)msg.param1;
        Vector3 newPos = Pos;
        // With both flags set, forward wins over back, and below, left over right.
        if ((flag & PUSH_FORWARD) != 0)
            newPos += Dir * offset;
        else if ((flag & PUSH_BACK) != 0)
            newPos -= Dir * offset;
        if ((flag & PUSH_LEFT) != 0)
            newPos -= Right * offset;
        else if ((flag & PUSH_RIGHT) != 0)
            newPos += Right * offset;
        SetPos(newPos);
    }
}
