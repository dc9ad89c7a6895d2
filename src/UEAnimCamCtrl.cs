/*
 * Drives the main camera from keyframed camera animations and decides which camera controller owns
 * the camera on each frame. UEAnimCamCtrl queues UECamAnimPlay entries and starts the next one
 * only after the current one stops playing. While an entry plays, UEAnimCamCtrl copies that
 * animation's sampled position and direction into its own Pos and Dir. UECamAnimPlay plays, stops
 * and samples one animation by path name, either on the main camera or on the camera's
 * entity-relative object. UECamCtrlMan owns one instance of each controller and ticks the ones
 * that match the client state. It then writes the current controller's Pos and Dir to the main
 * camera transform, and returns to the game controller once the animation controller has nothing
 * left to play.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using BelraVex;

public class UEAnimCamCtrl : UECameraCtrl
{
    /// <summary>
    /// The animation being played; null means nothing is playing, which CheckEndCamAni reports as
    /// ended.
    /// </summary>
    private UECamAnimPlay mCurCameraAni = null;
    /// <summary>
    /// Animations waiting to play, in order; PlayCamAnimation appends to it and Tick takes one
    /// entry at a time.
    /// </summary>
    private Queue<UECamAnimPlay> mQueAnimation = new Queue<UECamAnimPlay>();

    public UEAnimCamCtrl()
    {
        CtrlType = CTRL_TYPE.ANIM;
    }


    /// <summary>
    /// The queue is cleared before the current animation is stopped, so no queued entry can start
    /// afterwards; always returns true.
    /// </summary>
    public override bool Reset()
    {
        base.Reset();
        ShowCamCover(false);

        mQueAnimation.Clear();
        if (mCurCameraAni != null)
        {
            // StopAnim must run before Reset, because Reset empties AnimPathName and StopAnim
            // needs that name to find the animation.
            mCurCameraAni.StopAnim();
            mCurCameraAni.Reset();
            mCurCameraAni = null;
        }

        return true;
    }

    /// <summary>
    /// While an animation plays, this samples it and returns without touching the queue. When it
    /// stops, the next queued entry starts in the same tick and is first sampled on the following
    /// tick. base.Tick is not called, so SetDestDir and SetDestPos moves do not advance on this
    /// controller.
    /// </summary>
    public override void Tick(uint deltime)
    {
        GameObject camObj = BelraVexRoot.UECamera.CameraMain;
        if (camObj == null)
            return;

        if (mCurCameraAni != null)
        {
            if (mCurCameraAni.IsAnimPlaying())
            {
                // Current Pos and Dir are passed as defaults, because GetCamPosDir leaves them
                // unchanged when it cannot sample and the camera then holds its last pose.
                Vector3 campos = Pos;
                Vector3 camdir = Dir;
                mCurCameraAni.GetCamPosDir(ref campos, ref camdir);
                SetPos(campos);
                SetDir(camdir);
                return;
            }
            else
            {
                mCurCameraAni = null;
                ShowCamCover(false);
            }
        }

        if (mQueAnimation.Count > 0)
        {
            mCurCameraAni = mQueAnimation.Dequeue();
            mCurCameraAni.PlayAnim();
            // The cover dialog follows the flag of each entry as it starts.
            ShowCamCover(mCurCameraAni.ShowCoverDlg);
        }
    }

    /// <summary>
    /// Because a finished animation is replaced in the same Tick, this stays false until the queue
    /// is empty as well.
    /// </summary>
    public bool CheckEndCamAni()
    {
        if (mCurCameraAni == null)
            return true;

        return false;
    }

    public bool HideElsePlayer()
    {
        return mCurCameraAni != null ? mCurCameraAni.HideElsePlayer : false;
    }

    /// <summary>
    /// Opens or closes the DlgCameraMove dialog; Reset and Tick call it with false even when the
    /// dialog is not open.
    /// </summary>
    public void ShowCamCover(bool show)
    {
        if (show)
        {
            UEGlobal.GetUIMan().OpenDialog<DlgCameraMove>(false);
            return;
        }

        UEGlobal.GetUIMan().CloseDialog<DlgCameraMove>();
    }

    // reset: 1、中断当前动画；2、清空动画队列 
    public void PlayCamAnimation(List<string> lstAni, UEObject obj = null, bool reset = false, bool showcover = false, bool hideelse = false)
    {
        // An empty or null list does nothing, including no reset.
        if (lstAni == null || lstAni.Count <= 0)
            return;

        if (reset)
            Reset();

        // Every path gets its own entry with the same relative object and flags, and its asset is
        // preloaded as it is queued.
        for (int i = 0; i < lstAni.Count; ++i)
        {
            UECamAnimPlay anim = new UECamAnimPlay();
            anim.AnimPathName = lstAni[i];
            anim.RelativeObject = obj;
            anim.ShowCoverDlg = showcover;
            anim.HideElsePlayer = hideelse;

            mQueAnimation.Enqueue(anim);
            BelraVexRoot.ResMgr.PreloadAsset(lstAni[i]);
        }

        // Seeds Pos and Dir with the live camera transform, so the manager's apply step before the
        // first sample does not move the camera.
        GameObject camObj = BelraVexRoot.UECamera.CameraMain;
        if (camObj == null)
            return;

        SetPos(camObj.transform.position);
        SetDir(camObj.transform.forward);
    }

    public void StopCurAnim()
    {
        if (mCurCameraAni != null)
            mCurCameraAni.StopAnim();
    }
}

/// <summary>
/// One queued camera animation; UEAnimCamCtrl.PlayCamAnimation fills its fields.
/// </summary>
public class UECamAnimPlay
{
    public string AnimPathName;              // 方便播放动画资源文件名称
    public UEObject RelativeObject;        // 摄像机动画相对应对象，如果为空则相对摄像机播放
    public bool ShowCoverDlg;
    public bool HideElsePlayer;

    public UECamAnimPlay() { }

    /// <summary>
    /// Clears only the path and the relative object, leaving the flags as they are; after this,
    /// PlayAnim and StopAnim do nothing because the path is empty.
    /// </summary>
    public void Reset()
    {
        AnimPathName = string.Empty;
        RelativeObject = null;
    }

    /// <summary>
    /// RelativeObject only selects which object plays the animation: the camera's entity-relative
    /// object if it is set, otherwise the main camera; returns null when there is no camera.
    /// </summary>
    private GameObject GetCamAnimPlayObj()
    {
        GameObject udtObj = null;

        if (RelativeObject != null)
        {
            UECamera mainCam = UEGlobal.GetCamera();
            udtObj = mainCam == null ? null : mainCam.GetEntityRelativeObj();
        }
        else
        {
            UECamera mainCam = UEGlobal.GetCamera();
            udtObj = mainCam == null ? null : mainCam.CameraMain;
        }

        return udtObj;
    }

    public void PlayAnim(bool restart = false)
    {
        GameObject udtObj = GetCamAnimPlayObj();
        if (!String.IsNullOrEmpty(AnimPathName))
            UEObjectAnimation.PlayAnimByPathName(AnimPathName, udtObj, restart);
    }

    public void StopAnim()
    {
        GameObject udtObj = GetCamAnimPlayObj();
        if (!String.IsNullOrEmpty(AnimPathName))
            UEObjectAnimation.StopAnimByPathName(AnimPathName, udtObj);
    }

    /// <summary>
    /// UEAnimCamCtrl.Tick calls this, and so does GetCamPosDir, so each sample queries the play
    /// state twice.
    /// </summary>
    public bool IsAnimPlaying()
    {
        GameObject udtObj = GetCamAnimPlayObj();
        return UEObjectAnimation.IsAnimationPlay(udtObj, AnimPathName);
    }

    /// <summary>
    /// Leaves pos and dir untouched when the animation is not playing or there is no object to
    /// read.
    /// </summary>
    public void GetCamPosDir(ref Vector3 pos, ref Vector3 dir)
    {
        if (!IsAnimPlaying())
            return;

        if (RelativeObject == null)
        {
            // Without a relative object the animation moves the main camera directly, so the pose
            // is read back from its transform.
            GameObject camObj = UEGlobal.GetCamera().CameraMain;
            if (camObj)
            {
                pos = camObj.transform.position;
                dir = camObj.transform.rotation * Vector3.forward;
            }
        }
        else
        {
            GameObject playobj = GetCamAnimPlayObj();
            if (playobj != null)
            {
                // The animated object's position is taken as an offset and rotated by the relative
                // object's Y angle only; pitch holds only that yaw. For example, with yaw 90 an
                // offset of (0,0,-5) becomes (-5,0,0), placing the camera 5 units along -X from
                // the object.
                Vector3 playerpos = RelativeObject.GetPos();
                Vector3 campos = playobj.transform.position;
                Quaternion pitch = Quaternion.identity;

                pitch.eulerAngles = new Vector3(0, RelativeObject.ObjTransform.eulerAngles.y, 0);
                campos = pitch * campos;
                Vector3 camdir = playobj.transform.forward;
                camdir = pitch * camdir;
                camdir.Normalize();

                // back starts as the unobstructed position and is passed by ref to
                // AnimCameraTrace, which traces from the object's position; the result becomes the
                // camera position.
                Vector3 back = playerpos + campos;
                UECollision.AnimCameraTrace(playerpos, campos, ref back);

                pos = back;
                // The result is the normalized camdir expressed as a forward vector.
                dir = Quaternion.LookRotation(camdir) * Vector3.forward;
            }
        }
    }
}


/// <summary>
/// Creates one instance of each of the five controllers up front; mCurCamCtrl stays null until
/// SetCurCamCtrl is called.
/// </summary>
public class UECamCtrlMan
{
    private UECameraCtrl mCurCamCtrl = null;
    private UEGameCamCtrl mGameCamCtrl = null;
    private UEAnimCamCtrl mAnimCamCtrl = null;
    private UELoginCamCtrl mLoginCamCtrl = null;
    private UEFreeCamCtrl mFreeCamCtrl = null;
    private UEHomeCamCtrl mHomeCamCtrl = null;
    /// <summary>
    /// Cached once in the constructor; if the main camera is missing at that point, ApplyCamTrans
    /// does nothing for the manager's lifetime.
    /// </summary>
    private Transform mMainCamTrans = null;

    public UECamCtrlMan()
    {
        mCurCamCtrl = null;
        mGameCamCtrl = new UEGameCamCtrl();
        mAnimCamCtrl = new UEAnimCamCtrl();
        mLoginCamCtrl = new UELoginCamCtrl();
        mFreeCamCtrl = new UEFreeCamCtrl();
        mHomeCamCtrl = new UEHomeCamCtrl();

        if (BelraVexRoot.UECamera.CameraMain != null)
            mMainCamTrans = BelraVexRoot.UECamera.CameraMain.transform;
        else
            UELogMan.LogError("main camera doesn't have a parent!");
    }

    public UECameraCtrl GetCurCamera()
    {
        return mCurCamCtrl;
    }

    /// <summary>
    /// Each GetCurCtrlAs method returns its controller only while that controller is current,
    /// otherwise null, so callers can use it as a test.
    /// </summary>
    public UEGameCamCtrl GetCurCtrlAsGame()
    {
        return (mCurCamCtrl == mGameCamCtrl) ? mGameCamCtrl : null;
    }

    public UEAnimCamCtrl GetCurCtrlAsAnim()
    {
        return (mCurCamCtrl == mAnimCamCtrl) ? mAnimCamCtrl : null;
    }

    public UELoginCamCtrl GetCurCtrlAsLogin()
    {
        return (mCurCamCtrl == mLoginCamCtrl) ? mLoginCamCtrl : null;
    }

    public UEFreeCamCtrl GetCurCtrlAsFree()
    {
        return (mCurCamCtrl == mFreeCamCtrl) ? mFreeCamCtrl : null;
    }

    public UEHomeCamCtrl GetCurCtrlAsHome()
    {
        return (mCurCamCtrl == mHomeCamCtrl) ? mHomeCamCtrl : null;
    }

    public UEGameCamCtrl GetGameCamCtrl()
    {
        return mGameCamCtrl;
    }

    public bool ShouldHideElsePlayer()
    {
        if (GetCurCtrlAsAnim() == null)
            return false;

        return mAnimCamCtrl.HideElsePlayer();
    }

    /// <summary>
    /// Controllers are ticked by client state, whichever one is current. In GAMEGAME the game, anim
    /// and home controllers tick; in GAMELOGIN only the login controller ticks. The free controller
    /// is never ticked here. Always returns true.
    /// </summary>
    public bool Tick(uint deltime)
    {
        if (UEMainFrame.Get().ClientState == UEMainFrame.CLIENT_STATE.GAMEGAME)
        {
            if (mGameCamCtrl != null)
                mGameCamCtrl.Tick(deltime);

            if(mAnimCamCtrl != null)
                mAnimCamCtrl.Tick(deltime);

            if(mHomeCamCtrl != null)
                mHomeCamCtrl.Tick(deltime);
        }
        else if (UEMainFrame.Get().ClientState == UEMainFrame.CLIENT_STATE.GAMELOGIN)
        {
            if (mLoginCamCtrl != null)
                mLoginCamCtrl.Tick(deltime);
        }

        if (mCurCamCtrl != null)
            ApplyCamTrans(mCurCamCtrl.Pos, mCurCamCtrl.Dir);

        // An ended animation is applied one last time before control returns to the game
        // controller, whose pose is applied on the next tick.
        if (mCurCamCtrl == mAnimCamCtrl && mAnimCamCtrl.CheckEndCamAni())
            SetCurCamCtrl(UECameraCtrl.CTRL_TYPE.GAME);

        return true;
    }

    /// <summary>
    /// INVALID maps to null and leaves no current controller. Leaving the login controller ends its
    /// watch, and leaving the anim controller stops and clears its queue. Other controllers are not
    /// reset when left. The target is reset only when isReset is true, even if it is already
    /// current.
    /// </summary>
    public void SetCurCamCtrl(UECameraCtrl.CTRL_TYPE type, bool isReset = false)
    {
        UECameraCtrl ctrl = null;
        switch (type)
        {
            case UECameraCtrl.CTRL_TYPE.GAME:
                ctrl = mGameCamCtrl;
                break;
            case UECameraCtrl.CTRL_TYPE.ANIM:
                ctrl = mAnimCamCtrl;
                break;
            case UECameraCtrl.CTRL_TYPE.LOGIN:
                ctrl = mLoginCamCtrl;
                break;
            case UECameraCtrl.CTRL_TYPE.FREE:
                ctrl = mFreeCamCtrl;
                break;
            case UECameraCtrl.CTRL_TYPE.HOME:
                ctrl = mHomeCamCtrl;
                break;
        }

        // 如果切换到新的摄像机模式，那么重置当前摄像机的相关角度、移动状态
        if (mCurCamCtrl != ctrl)
        {
            if (mCurCamCtrl != null)
            {
                if (mCurCamCtrl == mLoginCamCtrl)
                    mLoginCamCtrl.EndCurWatch();
                else if (mCurCamCtrl == mAnimCamCtrl)
                    mAnimCamCtrl.Reset();
            }
            mCurCamCtrl = ctrl;
        }

        if (isReset && mCurCamCtrl != null)
            mCurCamCtrl.Reset();
    }

    /// <summary>
    /// Unknown ids are ignored; always returns true.
    /// </summary>
    public bool ProcessMessage(UEMsg msg)
    {
        switch ((uint)msg.id)
        {
            case (uint)UEMsgDef.MSG_ID_CAM_ROTATE:
                OnMsgRotate(msg);
                break;
            case (uint)UEMsgDef.MSG_ID_CAM_ZOOMING:
                OnMsgZooming(msg);
                break;
            case (uint)UEMsgDef.MSG_ID_CAM_RECOVER:
                OnMsgQuickRecover(msg);
                break;
            case (uint)UEMsgDef.MSG_ID_CAM_PUSH:
                OnMsgCamerePush(msg);
                break;
            case (uint)UEMsgDef.MSG_ID_CAM_HOMEMOVE:
                OnMsgCamereHomeMove(msg);
                break;
        }

        return true;
    }

    /// <summary>
    /// Switching first makes GetCurCtrlAsAnim non-null. If ANIM is already current nothing is
    /// reset, so new entries queue behind the existing ones unless reset is true.
    /// </summary>
    public void PlayCamAnimation(List<string> lstani, UEObject obj = null, bool reset = false, bool showcover = false, bool hideelse = false)
    {
        SetCurCamCtrl(UECameraCtrl.CTRL_TYPE.ANIM);
        UEAnimCamCtrl animCtrl = GetCurCtrlAsAnim();
        if (animCtrl != null)
            animCtrl.PlayCamAnimation(lstani, obj, reset, showcover, hideelse);
    }

    /// <summary>
    /// Acts only while the anim controller is current.
    /// </summary>
    public void StopCamAnimation()
    {
        UEAnimCamCtrl animCtrl = GetCurCtrlAsAnim();
        if (animCtrl != null)
            animCtrl.Reset();
    }

    /// <summary>
    /// Rotation is allowed while PK watch is on; otherwise the joystick dialog must be visible.
    /// Only the game, free and home controllers rotate.
    /// </summary>
    private void OnMsgRotate(UEMsg msg)
    {
        UEPKWatchMan pkwMan = UEGlobal.GetPKWatchMan();
        if (pkwMan == null || pkwMan.PKWatchOn == false)
        {
            DlgJoystick joystickDlg = UEGlobal.GetUIMan().GetDialog<DlgJoystick>();
            if (joystickDlg == null || joystickDlg.IsShow() == false)
                return;
        }

        if (GetCurCtrlAsGame() != null)
            mGameCamCtrl.OnCamRotate(msg);
        else if (GetCurCtrlAsFree() != null)
            mFreeCamCtrl.OnCamRotate(msg);
        else if (GetCurCtrlAsHome() != null)
            mHomeCamCtrl.OnCamRotate(msg);
    }

    private void OnMsgZooming(UEMsg msg)
    {
        DlgJoystick joystickDlg = UEGlobal.GetUIMan().GetDialog<DlgJoystick>();
        if (joystickDlg == null || joystickDlg.IsShow() == false)
            return;

        if (GetCurCtrlAsGame() == null)
            return;

        mGameCamCtrl.OnCamZooming(msg);
    }

    /// <summary>
    /// The two params are read as booleans; this message and the push messages below are handled
    /// whichever controller is current.
    /// </summary>
    private void OnMsgQuickRecover(UEMsg msg)
    {
        mGameCamCtrl.OnQuickRecover(msg.param1 != 0, msg.param2 != 0);
    }

    private void OnMsgCamerePush(UEMsg msg)
    {
        mFreeCamCtrl.OnCameraPush(msg);
    }

    private void OnMsgCamereHomeMove(UEMsg msg)
    {
        mHomeCamCtrl.OnCameraPush(msg);
    }

    private void ApplyCamTrans(Vector3 pos, Vector3 dir)
    {
        if (mMainCamTrans != null)
        {
            mMainCamTrans.position = pos;
            mMainCamTrans.forward = dir;

            // With shaking enabled, Camera's position can differ from CameraMain's. A trace from
            // the main transform toward it produces the position written back to Camera.
            if (BelraVexRoot.UECamera.ShakeComp != null && BelraVexRoot.UECamera.ShakeComp.Enable)
            {
                Vector3 back = mMainCamTrans.position;
                Vector3 campos = BelraVexRoot.UECamera.Camera.transform.position;
                float scale = 1.0f;
                UECollision.CameraTrace(back, campos - back, ref campos, ref scale);
                BelraVexRoot.UECamera.Camera.transform.position = campos;
            }
        }
    }
    /// <summary>
    /// StopCamAnimation acts only while ANIM is current, so it must run before the switch to GAME.
    /// </summary>
    public void OnJumpToInstance()
    {
        UEGlobal.GetCamCtrlMan().StopCamAnimation();
        UEGlobal.GetCamCtrlMan().SetCurCamCtrl(UECameraCtrl.CTRL_TYPE.GAME);
        UEGlobal.GetCamCtrlMan().GetGameCamCtrl().Reset();
    }
}
