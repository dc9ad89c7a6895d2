/*
 * Drives the login-screen camera through a small state machine. FixPosDir moves toward a fixed
 * spot over a short 100 transition, while StartWatch eases toward a watch point over the counter's
 * 500 period; Tick then replays the watch's camera animation until it stops and falls back to
 * FIXED. Reset aims at the selected role's stored camera position and direction. Each new target
 * first calls EndCurWatch so a running animation is stopped.
 */
using UnityEngine;
using BelraVex;

//login 镜头控制，主要复杂负责 镜头的 位置变化等
public class UELoginCamCtrl : UECameraCtrl
{
    public enum WATCH_STATE
    {
        FIXED,          //固定
        CHANGE_POS,     //改变位置
        PLAY_ANIM,      //播放镜头动画
    }

    private WATCH_STATE         mWatchState;
    /// <summary>
    /// Times the CHANGE_POS phase; its period is also the duration given to SetDestPos and
    /// SetDestDir, so the animation begins just as the blend ends.
    /// </summary>
    private UECounter mCntTrans;
    //当前人物的一些信息

    private WatchParam mCurWatch = null;
    private bool mPrintFirstFrameInfo;
    public UELoginCamCtrl()
    {
        CtrlType = UECameraCtrl.CTRL_TYPE.LOGIN;

        mCntTrans = new UECounter();
        mCntTrans.period = 500;
        mCntTrans.Reset(false);
    }

    public override bool Reset()
    {
        bool flag=base.Reset();

        UELoginRoleConf roleConf= UELogin.Get().LoginConf;
        if (roleConf != null &&roleConf.GetSelectRoleInfo()!=null)
        {
            FixPosDir(roleConf.GetSelectRoleInfo().camPos,roleConf.GetSelectRoleInfo().camDir);
        }
        return flag;
    }

    public void FixPosDir(Vector3 pos, Vector3 dir)
    {
        EndCurWatch();
        SetDestPos(pos, 100);
        SetDestDir(dir, 100);
        mWatchState = WATCH_STATE.FIXED;
    }

    public void EndCurWatch()
    {
        if (mCurWatch == null)
        {
            return;
        }
        // mCurWatch is kept after ending, so Tick keeps running but does nothing in FIXED state.
        mWatchState = WATCH_STATE.FIXED;
        if (mCurWatch.CamAnim != null)
        {
            mCurWatch.CamAnim.StopAnim();
        }
    }

    public void StartWatch(WatchParam param)
    {
        EndCurWatch();
        if (param == null)
        {
            return;
        }
        mCurWatch = param;
        mCntTrans.Reset(false);
        SetDestPos(mCurWatch.CamPos, mCntTrans.period);
        SetDestDir(mCurWatch.CamDir, mCntTrans.period);

        mWatchState = WATCH_STATE.CHANGE_POS;
    }

    public override void Tick(uint deltime)
    {
        base.Tick(deltime);
        if (mCurWatch == null)
        {
            return;
        }

        if (mWatchState==WATCH_STATE.CHANGE_POS)
        {
            if (mCntTrans.IncCounter(deltime))
            {
                mWatchState = WATCH_STATE.PLAY_ANIM;
                //重置动画
                if (mCurWatch.CamAnim != null)
                {
                    mCurWatch.CamAnim.PlayAnim(true);
                }
            }
            // Returning here means the animation is first sampled on the next tick, not on the
            // tick it starts.
            return;
        }

        if (mWatchState==WATCH_STATE.PLAY_ANIM)
        {
            // A missing or finished animation leaves the camera where it last stood.
            if (mCurWatch.CamAnim == null|| !mCurWatch.CamAnim.IsAnimPlaying())
            {
                mWatchState = WATCH_STATE.FIXED;
            }
            else
            {
                // Current position and direction seed the ref arguments, so GetCamPosDir may leave
                // either unchanged.
                Vector3 newPos = Pos;
                Vector3 newDir = Dir;

                mCurWatch.CamAnim.GetCamPosDir(ref newPos, ref newDir);
                SetPos(newPos);
                SetDir(newDir);
                if (mPrintFirstFrameInfo)
                {
                    BelraVex.UELogMan.LogMsg("CamInitPos: " + newPos.ToString("f4"));
                    Quaternion rot = Quaternion.FromToRotation(Vector3.forward, newDir);
                    BelraVex.UELogMan.LogMsg("CamInitRotRot: " + rot.eulerAngles.ToString("f4"));
                    mPrintFirstFrameInfo = false;
                }
            }
        }
    }

    public class WatchParam
    {
        public Vector3 CamPos;
        public Vector3 CamDir;  //这个朝向是脸对着镜头（而不是背对着镜头）
        public UECamAnimPlay CamAnim = null;
    };
}
