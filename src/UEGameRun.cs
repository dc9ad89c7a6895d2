/*
 * Runs the in-game side of the client. The constructor builds the input, camera, dialog and
 * message managers, and Tick advances the message queue, the loaded world with its host player,
 * the camera, host user, dialogs and keyboard input on each frame. JumpToInstance tears down the
 * current UEWorld, decides whether a loading dialog is shown, and builds a world for the target
 * instance. OnLoadingFinished then creates or rebinds the host user and host player. PostMessage
 * queues UEMsg objects, and ProcessMessage routes each by id to the camera, login, homeland or
 * debug handlers, falling back to the host player; OnEndGameState and Release dispose of the host
 * objects and the world.
 */
using System;
using System.Collections.Generic;
using LANRAREL;
using UnityEngine;

using BelraVex;
using LANRAREL.Rpcdata;

/// <summary>
/// 跑起来
/// </summary>
public class UEGameRun
{
    #region 阵营与地图的对应关系
    public Dictionary<int, LANRAREL.Rpcdata.MapOwnerLeague> MapIDLeagugeOccupationID = new Dictionary<int, LANRAREL.Rpcdata.MapOwnerLeague>();
    #endregion

    #region 对象
    public LANRAREL.Rpcdata.NetRoleInfo SelRoleInfo { get; set; }
    //----host---
    public UEHostPlayer HostPlayer { get; set; } //host player
    public UEMessageManager MessageMan { get; set; } //message队列
    public UEInputHandlers InputHandler { get; set; }
    public UEHostUser HostUser { get; set; }
    public UECamCtrlMan CamCtrlMan { get; set; }
    /// <summary>
    /// Reset to true on every world-changing JumpToInstance, and turned false only when the new
    /// instance shares the old scene path and a no-loading rule applies.
    /// </summary>
    public bool ShowLoadingDlg { get; set; }

    //------world----
    public UEWorld GameWorld { get; set; } //当前场景

    //-----Data manager-----
    public DlgConsole ConsoleUI { get; private set; } //远程运维UI
    public UEDialogMan DialogMan { get; private set; }
    private UEKeybordInput KeyboardInput = new UEKeybordInput();
    #endregion

    #region 方法

    /// <summary>
    /// The message manager receives this instance at construction; Init must still be called
    /// afterwards to register input handling.
    /// </summary>
    public UEGameRun()
    {
        //初始化输入处理
        InputHandler = new UEInputHandlers();

        //init m_CamCtrlMan
        CamCtrlMan = new UECamCtrlMan();
        DialogMan = new UEDialogMan();
        MessageMan = new UEMessageManager(this);
    }

    public bool Init()
    {
        InputHandler.Register();
        return true;
    }

    /// <summary>
    /// Order matters here: OnEndGameState only releases effects while GameWorld is still set, so
    /// the world is released last, with resetdata false.
    /// </summary>
    public void Release()
    {
        OnEndGameState();
        OnEndLoginState();

        InputHandler.UnRegister();

        ReleaseGameWorld(0, false);
    }

    //心跳点
    public void Tick(uint deltime)
    {
        //message manager
        if (MessageMan != null) MessageMan.Tick(deltime);

        // Until GameWorld reports WorldLoaded, neither the host player nor the world is ticked.
        TickGameWorld(deltime);

        //Cmaera control manager
        if (CamCtrlMan != null) CamCtrlMan.Tick(deltime);

        if (HostUser != null) HostUser.Tick(deltime);

        if (DialogMan != null) DialogMan.Tick(deltime);

        if (KeyboardInput != null) KeyboardInput.Tick(deltime);
    }

    public void OnEndLoginState()
    {
        UELogin.Get().OnEndLoginState();
    }

    /// <summary>
    /// With the default NONE type, effects stay loaded but the game precache is still released, and
    /// client configs go back to defaults for every type.
    /// </summary>
    public void OnEndGameState(UEMainFrame.LOGOUT_TYPE type = UEMainFrame.LOGOUT_TYPE.NONE)
    {
        //恢复客户端默认配置
        UEGlobal.GetConfig().DefaultGameConfigs();

        if (HostPlayer != null) {
            HostPlayer.Release();
            HostPlayer = null;
        }

        if (HostUser != null) {
            HostUser.Release();
            HostUser = null;
        }

        if (GameWorld != null) {
            ReleaseEffectMan(type);
        }
    }

    public bool JumpToInstance(int instid)
    {
        UEChaorsWarMan.DestorylineRender();//#lanrarel#
        // Same instance id, a live host player and any load type other than CHANGE_LINE: the world
        // is kept and only the host player is refreshed with OnJumpToInst(false). For example, a
        // HOST_GOTO to instance 12 while already in 12 returns true without reloading.
        if (null != GameWorld && GameWorld.InstanceID == instid && HostPlayer != null&&UEGlobal.GetGame().LoadType!=UEGame.LOADING_TYPE.CHANGE_LINE )
        {//如果goto目标的logic场景和实际的一样，则强制重刷hpplayer，用于pvp时候强制换线人员列表
            HostPlayer.OnJumpToInst(false);
            return true;
        }

        // sameSceneAsBefore is passed as resetdata to both the world release and LoadWorld, and it
        // is true only when the old and new instances share the same resource Path.
        bool sameSceneAsBefore = false;
        bool bSensitive = true;
        ShowLoadingDlg = bSensitive; //reset

        // On first entry there is no world to compare, so no loading dialog is opened here;
        // bSensitive stays true so CreateGameWorld opens it instead.
        if (GameWorld != null) //if new world, don't release old world
        {
            //Query InstInfo
            UEInstance instConf = UEGlobal.GetInsanceConf();
            InstanceInfo newInst = (instConf == null ? null : instConf.GetInstanceInfo(instid));
            //? Nevermind if it succeed or not. GameWorld.InstInfo == null is supported.
            if (newInst != null && GameWorld.InstInfo != null && String.Equals(newInst.Path, GameWorld.InstInfo.Path))
                sameSceneAsBefore = true;

            //无Loading方式切换场景
            if (sameSceneAsBefore)
            {
                // newInst is non-null here because sameSceneAsBefore is only set when it exists;
                // the loading screen is skipped if either instance is marked NoLoading or the
                // client is reconnecting.
                if (GameWorld.InstInfo.NoLoading || newInst.NoLoading || (UEMainFrame.Get().ClientState == UEMainFrame.CLIENT_STATE.RECONNECT))
                {
                    //ignore currently showing
                    bSensitive = false;
                    ShowLoadingDlg = bSensitive;
                }
            }

            // The loading dialog is opened before the old world is released, and bSensitive is
            // then cleared so CreateGameWorld does not open it a second time. Each path opens it
            // at most once.
            if (bSensitive)
            {
                //如果弹出过UILoading，后续再进入Loading必须相隔5秒+
                //Loading前会先BackToLogin，进入CacheDlg，再Loading（五、八月/2013）
                DlgLoading dlgLoading = UEGlobal.GetUIMan().OpenDialog<DlgLoading>(false);
                if (dlgLoading != null)
                    dlgLoading.ResetDelayClose();

                //用loading提示,跳转时屏蔽操作.
                bSensitive = false;
            }

            ReleaseGameWorld(instid, sameSceneAsBefore);
            UEHeadDlgManPool.GetInstance().OnLoadNewLevel();
        }

        //clear all semi-dialog and info dialog
        DoCleanJob();

        //Hostplayer OnJumpto
        if (HostPlayer != null)
            HostPlayer.OnJumpToInst(true);

        // If Init or LoadWorld fails, GameWorld still refers to the new world object, and the
        // method returns false after logging the instance id.
        if (! CreateGameWorld(instid, sameSceneAsBefore, bSensitive))
        {
            BelraVex.UELogMan.LogError("JumpToInstance error, instanceId = " + instid, LoggerFile.LF_DEFAULT);

            return false;
        }

        return true;
    }

    /// <summary>
    /// Runs on every world-changing jump, whether or not a previous world existed.
    /// </summary>
    private void DoCleanJob()
    {
        UEMainFrame.Get().ResetEasyTouch();

        //Camera控制
        if (UEGlobal.GetCamCtrlMan() != null)
            UEGlobal.GetCamCtrlMan().OnJumpToInstance();

        // 控制器
        UERobot robot = UEGlobal.GetRobot();
        if (robot != null)
            robot.SetRun(false, UERobot.RobotSourceType.SOURCE_MANNUAL);

        // The set of dialogs that survive the load depends on the host player's level.
        UEGlobal.GetUIMan().CloseAllDialogBut(UIDataUtil.GetDlgsSavedOnLoad(UEGlobal.GetHostPlayerLevel()));
        if (UEGlobal.GetGameRun() != null && UEGlobal.GetGameRun().DialogMan != null)
            UEGlobal.GetGameRun().DialogMan.OnJumpToInstance();

        //停止录音
        UEGlobal.StopRecordVoice();
    }

    private void ReleaseEffectMan(UEMainFrame.LOGOUT_TYPE type)
    {
        // The shared effect manager is released only for RESELROLE and BACKLOGIN; the precache
        // below is released for every logout type.
        if (type == UEMainFrame.LOGOUT_TYPE.RESELROLE || type == UEMainFrame.LOGOUT_TYPE.BACKLOGIN)
        {
            BelraVex.BelraVexRoot.EffectMan.Release();
        }

        //每次登陆和登出都会删掉资源
        UEPreCacheMan.ReleaseGamePreCache();
    }

    private void ReleaseGameWorld(int instid, bool resetdata)
    {
        if (GameWorld != null)
        {
            GameWorld.Release(resetdata);
            GameWorld = null;
        }
    }

    /// <summary>
    /// needShowloadingdlg is true only when JumpToInstance found no existing world.
    /// </summary>
    private bool CreateGameWorld(int instid, bool resetdata, bool needShowloadingdlg)
    {
        if (needShowloadingdlg) //loading
        {//reset弹出loading的时间5秒
            DlgLoading dlgLoading = UEGlobal.GetUIMan().OpenDialog<DlgLoading>(false);
            if (dlgLoading != null)
                dlgLoading.ResetDelayClose();
        }

        GameWorld = new UEWorld(WorldType.WORLD_TYPE_GAME, this);
        if (!GameWorld.Init(instid))
        {
            UELogMan.LogError("init world error!", LoggerFile.LF_DEFAULT);
            return false;
        }

        //加载world资源
        if (!GameWorld.LoadWorld(resetdata))
        {
            UELogMan.LogError("load world res error!", LoggerFile.LF_DEFAULT);
            return false;
        }

        return true;
    }

    /// <summary>
    /// 创建消息对象
    /// 消息类型参考UEMsg类说明
    /// @注：传参时可以一次性传全部变量
    /// </summary>
    public UEMsg CreateMsg(int id, int subID, int p1 = 0, int p2 = 0, int p3 = 0, int p4 = 0)
    {
        UEMsg newMsg = new UEMsg();
        newMsg.id = id;
        newMsg.subID = subID;
        newMsg.param1 = p1;
        newMsg.param2 = p2;
        newMsg.param3 = p3;
        newMsg.param4 = p4;

        return newMsg;
    }

    /// <summary>
    /// 发送消息
    /// 消息类型参考UEMsg类说明
    /// @注：发送消息时可以一次性传全部变量
    /// </summary>
    public bool PostMessage(int id, int subID, int p1 = 0, int p2 = 0, int p3 = 0, int p4 = 0)
    {
        // Returns true whether or not a message manager existed to queue the message.
        UEMsg newMsg = CreateMsg(id, subID, p1, p2, p3, p4);
        if (MessageMan != null) MessageMan.AddMessage(newMsg);

        return true;
    }

    public bool ProcessMessage(UEMsg msg)
    {
        bool processed = false;
        // The switch sets processed only for the handlers whose result it keeps; any id still
        // unprocessed afterwards goes to the host player.
        switch (msg.id)
        {
            case 301:
            case 302:
            case 303:
            case 304: //camera control
                if (CamCtrlMan != null)
                    processed = CamCtrlMan.ProcessMessage(msg);
                break;

            // The same id 300 goes to the login flow during GAMELOGIN and to the camera manager
            // otherwise.
            case 300:
                if (UEMainFrame.Get().ClientState == UEMainFrame.CLIENT_STATE.GAMELOGIN)
                    processed = UELogin.Get().ProcessMessage(msg);
                else if (CamCtrlMan != null)
                    processed = CamCtrlMan.ProcessMessage(msg);
                break;

            case 400://家园
                UEGameRun gameRun = UEGlobal.GetGameRun();
                if (null != gameRun)
                {
                    // When the current camera control is the home controller, the home cell
                    // manager takes the message. Otherwise, inside a home instance, the furniture
                    // manager gets it, but its result is not kept, so the host player also
                    // receives it.
                    if (UEGlobal.GetCamCtrlMan() != null && UEGlobal.GetCamCtrlMan().GetCurCtrlAsHome() != null)
                    {
                        UEHomeCellMan cellMan = UEGlobal.GetHomeCellMan();
                        if (cellMan != null)
                            processed = cellMan.ProcessMessage(msg);
                    }
                    else if (UEGlobal.GetHomelandMan() != null && UEGlobal.GetHomelandMan().IsInHomeInstance())
                    {
                        UEHomeFurnitureMan furMan = UEGlobal.GetFurnitureMan();
                        if (null != furMan)
                            furMan.ProcessMessage(msg);
                    }
                }
                break;

            case 401:
            case 402:
            case 403:
                {
                    UEHomeCellMan cellMan = UEGlobal.GetHomeCellMan();
                    if (cellMan != null)
                        processed = cellMan.ProcessMessage(msg);
                }
                break;

            //调试需要
            case 100://open console ui
                {
                    // Opens the console only when the platform's debug settings are enabled;
                    // processed stays false, so the host player also sees id 100.
                    if (UEPlatform.Platform.UseDebugSet)
                        UEGlobal.GetUIMan().OpenDialog<DlgConsole>(false);
                }
                break;
            case 101:
            case 102: //刷新人的数据，用于测试
                {
                    // Ids 101 and 102 are marked handled and go nowhere else.
                    processed = true;
                }
                break;
            default:
                break;
        }

        if (! processed)
        {
            if (HostPlayer != null)
                processed = HostPlayer.ProcessMessage(msg);
        }

        return processed;
    }

    /// <summary>
    /// HostUser is created once and reused across jumps. A HostPlayer that already exists is kept
    /// and only rebound to the global player manager; a new one takes the world's player manager
    /// and the session's character id. Returns true on every path.
    /// </summary>
    private bool CreateHostPlayer()
    {
        bool exist = false;
        if (HostUser == null)
        {
            HostUser = new UEHostUser();
            HostUser.Init();
        }
        else
            exist = true;

        if (HostPlayer != null) //场景切换时逻辑对象不会释放
        {
            HostPlayer.PlayerMan = UEGlobal.GetPlayerMan();
        }
        else
        {
            UEPlayerMan playerMan = GameWorld.GetPlayerMan();
            HostPlayer = new UEHostPlayer(playerMan);

            //init properties
            HostPlayer.CID = UEGlobal.GetSession().CharacterID;
        }

        // Only a reused HostUser has its auto-move agent told that the world finished loading.
        if (exist && (HostUser.AutoMoveAgent as UEAutoMoveAgent != null))
            (HostUser.AutoMoveAgent as UEAutoMoveAgent).FinishedOnLoadWorld(); //玩家出生点出生

        return true;
    }

    private bool TickGameWorld(uint deltime)
    {
        if (GameWorld == null || !GameWorld.WorldLoaded)
            return true;

        if (HostPlayer != null)
            HostPlayer.Tick(deltime);

        GameWorld.Tick(deltime);
        UEWaterMark.CheckScreenShot(deltime);

        return true;
    }

    //重新统一强制加载场景后执行的操作点
    public bool OnLoadingFinished()
    {
        //创建hp
        if (! CreateHostPlayer())
        {
            BelraVex.UELogMan.LogError("Failed to create hostplayer!", LoggerFile.LF_DEFAULT);
            return false;
        }

        //初次建立主角，需要等待摄像机加载结束才触发加载到场景
        if (HostPlayer.mFirstInited)
        {
            // On the host player's first initialisation, a visible loading dialog is closed after
            // a 1 second delay and OnEnterWorld is not called here; with no dialog shown,
            // OnEnterWorld runs at once.
            DlgLoading dlgLoading = UEGlobal.GetUIMan().GetDialog<DlgLoading>();
            if (dlgLoading != null && dlgLoading.IsShow())
                dlgLoading.DelayClose(1.0f);
            else 
            if (HostPlayer != null)
                HostPlayer.OnEnterWorld(); //初次登录
        }

        return true;
    }

    #endregion

    #region Cmd operations

    /// <summary>
    /// Ignored when there is no host player. LoadType is set to HOST_GOTO before the jump and
    /// restored only when the jump fails.
    /// </summary>
    public void OnCmdHstGoto(UEGSS2CNotifyHostPos cmd)
    {
        if (HostPlayer == null)
            return;

        UEGame.LOADING_TYPE oldtype = UEGlobal.GetGame().LoadType;
        UEGlobal.GetGame().LoadType = UEGame.LOADING_TYPE.HOST_GOTO;

        if (! JumpToInstance(cmd.inst_id))
        {
            UEGlobal.GetGame().LoadType = oldtype;
            BelraVex.UELogMan.LogError("UEGameRun.OnCmdHstGoto failed to jump to inst: " + cmd.inst_id, BelraVex.LoggerFile.LF_DEFAULT);
            return;
        }

        Vector3 dir = UEMathUtil.DecompressDirH(cmd.dir);
        // The position and the decompressed horizontal direction are applied after the jump; the
        // last argument is false only when cmd.reason is 3.
        HostPlayer.OnResetHostPosDir(cmd.pos, dir, (cmd.reason != 3));
    }

    #endregion
}
