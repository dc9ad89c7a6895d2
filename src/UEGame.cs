/*
 * Owns the client's top-level managers (network session, game run state, config, data tables,
 * localized string maps, blocked-name and blocked-word lists, music, version check), creating them
 * all in the constructor and loading their data in Init. Init runs a fixed load order and returns
 * false at the first step that fails, leaving earlier steps loaded. The per-frame Tick feeds each
 * manager either the raw frame delta or a copy clamped to 200. It also drives two counters: one
 * for periodic server time checks and one that limits memory cleanup on low-memory warnings. The
 * login, start-game and logout entry points, and OnLoadingFinished (chosen by LoadType), move the
 * client between login and game states. The server-time fields are set by SetServerTime and feed
 * the getters that turn server timestamps into local DateTime values.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LANRAREL;
using LANRAREL.Common;
using BelraVex;
using Update;

public class UEGame
{
    public const uint gameVersion = 220;

    /// <summary>
    /// Init resets both OnlineType and PlayerOnlineType to NORMAL_LOCAL.
    /// </summary>
    public enum ONLINE_TYPE
    {
        NORMAL_LOCAL = 0, //正常本地登陆状态
        CS_TO_CENTRALCS = 1, //服务器到中央服登陆
        CENTRALCS_TO_CS = 2, //中央服跳转
        DIRECT_TO_CENTRAILCS = 3, // 本地直接跳转到中央服
        OFFLINE = 4, // offline: a reconnect does not select the role again
    };

    /// <summary>
    /// Selects the branch OnLoadingFinished runs, and that method resets it to NORMAL afterwards,
    /// so each value drives one completion. ERROR and NORMAL fall through to the default case and
    /// do nothing.
    /// </summary>
    public enum LOADING_TYPE
    {
        ERROR = -1,
        NORMAL = 0,
        FIRST_LOGIN = 1,
        BACK_SEL_ROLE = 2,
        BACK_TO_LOGIN = 3,
        HOST_GOTO = 4, // 主机 playerset 跳转
        START_GAME = 5,// StartGame协议 跳转
        CHANGE_LINE = 6,//跨服跳转
        DATAMIGRATE = 7,// 迁服跳转
    };

    /// <summary>
    /// Plain holder for reconnect data; the constructor creates one with every field zero or null,
    /// and nothing in this class reads its fields.
    /// </summary>
    public class ReconnectInfo
    {
        public long roleId = 0;
        public byte flag = 0;
        public int platform_type = 0;
        public Octets random = null;
        public int dst_cluster_id = 0;
        public UEServerInfo changeServerInfo = null;
    }

    /// <summary>
    /// Creates every manager up front so the properties are non-null before Init runs. Init later
    /// swaps DataMan for a new instance.
    /// </summary>
    public UEGame()
    {
        GameSession = new UESession();
        DataMan = new DataMan();
        GameRun = new UEGameRun();
        Config = new UEConfig();
        SkillDataMan = new SkillsMan();
        TaskMan = new UETaskMan();
        UIDataMan = new UIDataMan();
        GlobalStrMap = new StringsMap();
        NetErrorMsgMap = new StringsMap();
        GSErrorMsgMap = new StringsMap();
        LuaTableMap = new StringsMap();
        HtmlDecodeMap = new StringsMap();
        ActionNames = new UEActionNames();
        LstBadNames = new List<string>();
        LstBadWords = new List<string>();
        MusicMan = new UEMusic();
        reconnectInfo = new ReconnectInfo();
        LocalInfo = new UELocalInfo();
        VersionCheck = new UECheckVersion();

        // Field initializers run before this body, so both counters already exist here even though
        // they are declared at the end of the class. Resetting after setting the period makes each
        // start counting from zero.
        mCleaningUpCounter.period = MAX_COUNTER_TIME;
        mCleaningUpCounter.Reset();
        mCntTimeCheck.period = 1000;
        mCntTimeCheck.Reset();
    }

    /// <summary>
    /// TickTime is RealTickTime clamped to 200: a delta of 350 after a stall gives RealTickTime 350
    /// and TickTime 200.
    /// </summary>
    public uint TickTime { get; set; }
    public uint RealTickTime { get; set; }

    public LOADING_TYPE LoadType { get; set; }

    public ONLINE_TYPE OnlineType { get; set; }
    public ONLINE_TYPE PlayerOnlineType { get; set; }

    public bool InLoadingUI { get; set; }

    /// <summary>
    /// TimeError is the server timestamp minus the local time at the last sync. TimeZonebias is
    /// multiplied by 60 before it is subtracted from a timestamp in GetServLocalTime and
    /// GetServDateTime.
    /// </summary>
    public int TimeError { get; set; }
    public int TimeZonebias { get; set; }

    //网络连接会话
    public UESession GameSession { get; private set; }
    //游戏运行状态类
    public UEGameRun GameRun { get; private set; }
    //配置管理
    public UEConfig Config { get; private set; }
    //数据路径管理
    public DataMan DataMan { get; private set; }
    //UI数据路径管理
    public UIDataMan UIDataMan { get; private set; }
    //技能数据管理
    public SkillsMan SkillDataMan { get; private set; }
    //任务数据管理
    public UETaskMan TaskMan { get; private set; }
    //本地化字符串
    public StringsMap GlobalStrMap { get; private set; }
    //网络错误码
    public StringsMap NetErrorMsgMap { get; private set; }
    //gs错误码
    public StringsMap GSErrorMsgMap { get; private set; }
    //lua表字符串
    public StringsMap LuaTableMap { get; private set; }
    //html转义字符
    public StringsMap HtmlDecodeMap { get; private set; }
    //动作名字管理
    public UEActionNames ActionNames { get; private set; }
    //屏蔽名字
    public List<string> LstBadNames { get; private set; }
    //屏蔽词
    public List<string> LstBadWords { get; private set; }
    //音乐管理
    public UEMusic MusicMan { get; private set; }
    //重登陆信息
    public ReconnectInfo reconnectInfo { get; set; }
    //本地信息
    public UELocalInfo LocalInfo { get; private set; }
    //检查版本
    public UECheckVersion VersionCheck { get; private set; }
    //服务器时间
    public bool SyncedServerTime { get; set; }

    /// <summary>
    /// No initializer, so this stays null until something assigns it.
    /// </summary>
    public Queue<string> CacheRoleName;

    /// <summary>
    /// Order matters: each load returns false at once on failure, and nothing loaded before it is
    /// undone. Only the XML config and Config steps fail without logging here.
    /// </summary>
    public bool Init()
    {
        OnlineType = ONLINE_TYPE.NORMAL_LOCAL;
        UELogMan.LogMsg("uegame init onlieType=" + OnlineType, LoggerFile.LF_DEFAULT);
        PlayerOnlineType = ONLINE_TYPE.NORMAL_LOCAL;
        float fTime = Time.realtimeSinceStartup;
        // A new DataMan is built on each call, so Init never loads into an instance that already
        // holds data.
        DataMan = new DataMan();
        if (!DataMan.LoadData("Data"))
        {
            UELogMan.LogError("Data load error!", LoggerFile.LF_DEFAULT);
            return false;
        }
        // fTime moves forward only inside these blocks, so each timing log reports the time since
        // the previous log. This is consistent because every block tests the same flag.
        if (UEPlatform.Platform.ShowLoadDebugLog)
        {
            UELogMan.LogMsg("Init Data man cost time: " + (Time.realtimeSinceStartup - fTime), LoggerFile.LF_DEFAULT);
            fTime = Time.realtimeSinceStartup;
        }

        if (!UIDataMan.Init("Config&UIData", "Config&Language&", "uidata_text"))
        {
            UELogMan.LogError("UI init error!", LoggerFile.LF_DEFAULT);
            return false;
        }
        if (UEPlatform.Platform.ShowLoadDebugLog)
        {
            UELogMan.LogMsg("Init UI data man cost time: " + (Time.realtimeSinceStartup - fTime), LoggerFile.LF_DEFAULT);
            fTime = Time.realtimeSinceStartup;
        }

        if (!GameRun.Init())
        {
            UELogMan.LogError("GameRun init error!", LoggerFile.LF_DEFAULT);
            return false;
        }
        if (!SkillDataMan.LoadData("Data&skills"))
        {
            UELogMan.LogError("SkillData init error!", LoggerFile.LF_DEFAULT);
            return false;
        }
        if (UEPlatform.Platform.ShowLoadDebugLog)
        {
            UELogMan.LogMsg("Init SkillDataMan cost time: " + (Time.realtimeSinceStartup - fTime), LoggerFile.LF_DEFAULT);
            fTime = Time.realtimeSinceStartup;
        }

        if (!TaskMan.LoadData("Data"))
        {
            UELogMan.LogError("taskData init error!", LoggerFile.LF_DEFAULT);
            return false;
        }
        if (UEPlatform.Platform.ShowLoadDebugLog)
        {
            UELogMan.LogMsg("Init TaskMan cost time: " + (Time.realtimeSinceStartup - fTime), LoggerFile.LF_DEFAULT);
            fTime = Time.realtimeSinceStartup;
        }

        // Paths come from the current language, so each string map loads that language's file; a
        // missing file aborts Init.
        string path = UELanguage.Get().GetLocalizeFilePath("Config&Language&global_text");
        if (!GlobalStrMap.LoadData(path))
        {
            UELogMan.LogError("file load error! path=" + path, LoggerFile.LF_DEFAULT);
            return false;
        }

        path = UELanguage.Get().GetLocalizeFilePath("Config&Language&lua_table_text");
        if (!LuaTableMap.LoadData(path))
        {
            UELogMan.LogError("file load error! path=" + path, LoggerFile.LF_DEFAULT);
            return false;
        }

        path = UELanguage.Get().GetLocalizeFilePath("Config&Language&html_decode_text");
        if (!HtmlDecodeMap.LoadData(path))
        {
            UELogMan.LogError("file load error! path=" + path, LoggerFile.LF_DEFAULT);
            return false;
        }
        if (UEPlatform.Platform.ShowLoadDebugLog)
        {
            UELogMan.LogMsg("Init GlobalStrMap cost time: " + (Time.realtimeSinceStartup - fTime), LoggerFile.LF_DEFAULT);
            fTime = Time.realtimeSinceStartup;
        }

        path = UELanguage.Get().GetLocalizeFilePath("Config&Language&net_error");
        if (!NetErrorMsgMap.LoadData(path))
        {
            UELogMan.LogError("file load error! path=" + path, LoggerFile.LF_DEFAULT);
            return false;
        }
        path = UELanguage.Get().GetLocalizeFilePath("Config&Language&gs_error");
        if (!GSErrorMsgMap.LoadData(path))
        {
            UELogMan.LogError("file load error! path=" + path, LoggerFile.LF_DEFAULT);
            return false;
        }
        if (UEPlatform.Platform.ShowLoadDebugLog)
        {
            UELogMan.LogMsg("Init net error cost time: " + (Time.realtimeSinceStartup - fTime), LoggerFile.LF_DEFAULT);
            fTime = Time.realtimeSinceStartup;
        }

        // strLine is shared by both read loops. Each do-while starts with strLine null, so its
        // first pass adds nothing and only reads. For lines "a", "", "b", the passes add a, skip
        // the empty line, then add b, and stop once ReadLine returns null. That null leaves
        // strLine ready for the second loop.
        string strLine = null;
        LstBadNames.Clear();
        path = UELanguage.Get().GetLocalizeFilePath("Config&Language&bad_names");
        // Unlike the string maps, a missing blocked-name asset only leaves the list empty and does
        // not fail Init.
        TextAsset asset0 = BelraVexRoot.ResMgr.GetAsset(path) as TextAsset;
        if (asset0 != null)
        {
            UETextFile file = new UETextFile(System.Text.Encoding.UTF8);
            if (file.OpenRead(asset0.bytes))
            {
                do
                {
                    if (!string.IsNullOrEmpty(strLine))
                    {
                        LstBadNames.Add(strLine);
                    }
                    strLine = file.Reader.ReadLine();
                }
                while (strLine != null);
            }
            // Close runs whether or not OpenRead succeeded.
            file.Close();
            file = null;
        }
        asset0 = null;
        // The asset is released after its lines have been copied into the list, even when it could
        // not be loaded.
        BelraVexRoot.ResMgr.ReleaseAsset(path, true);

        LstBadWords.Clear();
        path = UELanguage.Get().GetLocalizeFilePath("Config&Language&bad_words");
        // Same pattern as the blocked-name list, filling LstBadWords from its own localized asset.
        TextAsset asset1 = BelraVexRoot.ResMgr.GetAsset(path) as TextAsset;
        if (asset1 != null)
        {
            UETextFile file = new UETextFile(System.Text.Encoding.UTF8);
            if (file.OpenRead(asset1.bytes))
            {
                do
                {
                    if (!string.IsNullOrEmpty(strLine))
                    {
                        LstBadWords.Add(strLine);
                    }
                    strLine = file.Reader.ReadLine();
                }
                while (strLine != null);
            }
            file.Close();
            file = null;
        }
        asset1 = null;
        BelraVexRoot.ResMgr.ReleaseAsset(path, true);
        if (UEPlatform.Platform.ShowLoadDebugLog)
        {
            UELogMan.LogMsg("load badword data man cost time: " + (Time.realtimeSinceStartup - fTime), LoggerFile.LF_DEFAULT);
            fTime = Time.realtimeSinceStartup;
        }

        // The XML config failure returns false without its own log line here.
        if (!UEXmlConfigMan.GetInstance().LoadAll())
        {
            return false;
        }
        if (UEPlatform.Platform.ShowLoadDebugLog)
        {
            UELogMan.LogMsg("InitXmlConfig cost time cost time: " + (Time.realtimeSinceStartup - fTime), LoggerFile.LF_DEFAULT);
            fTime = Time.realtimeSinceStartup;
        }

        UEGlobal.GetUIMan().Init();

        ActionNames.LoadActionIDMaps();

        SkillExpressionMan.InitData();
        UIUnlockMan.GetInstance().InitData();

        if (UEPlatform.Platform.ShowLoadDebugLog)
        {
            UELogMan.LogMsg("Init skillexpress cost time: " + (Time.realtimeSinceStartup - fTime), LoggerFile.LF_DEFAULT);
            fTime = Time.realtimeSinceStartup;
        }
        // Config.Init runs after the UI manager and skill expression data are already set up; a
        // failure here leaves those initialized.
        if (!Config.Init())
        {
            return false;
        }
        if (UEPlatform.Platform.ShowLoadDebugLog)
        {
            UELogMan.LogMsg("Init configs cost time: " + (Time.realtimeSinceStartup - fTime), LoggerFile.LF_DEFAULT);
            fTime = Time.realtimeSinceStartup;
        }

        //加载大量贴图资源前先清理一次顶前台标记，为了降低iOS15下出现一次崩溃几率
        DlgLoading.PreloadLoadTexture();
        // Collecting and unloading after all loads drops objects that were only needed while
        // loading, such as the released text assets.
        GC.Collect();
        Resources.UnloadUnusedAssets();
        
        return true;
    }

    /// <summary>
    /// The version check is released first and game configs are saved before the session closes.
    /// GameSession and GameRun are set to null, so afterwards DoStartGame, DoStartLogin and
    /// DoLogoutGame return without doing anything. Config is not nulled.
    /// </summary>
    public void Release()
    {
        if(VersionCheck != null){
            VersionCheck.Release();
            VersionCheck = null;
        }
        Config.SaveGameConfigs(true);
        if (GameSession != null)
        {
            GameSession.Close();
            GameSession = null;
        }

        if (GameRun != null)
        {
            GameRun.Release();
            GameRun = null;
        }

        DlgTouchScreen.HideTouch();
        UIManager.ReleaseInstance();
        UEHeadDlgManPool.GetInstance().Release();
        UEBubbleDecalMan.GetInstance().Release();
        // The update audio is destroyed only when the district config asks for it; the START_GAME
        // branch of OnLoadingFinished applies the same check.
        if(UEDistrictConf.StopUpdateAudio())
        {
            UEUpdateAudio.Get().Destroy();
        }
    }

    //处理初进游戏的特殊事件
    public void DoStartGame(int instid, Vector3 initpos)
    {
        // Returns silently when GameRun is null. Otherwise it sends the SDK event, ends the login
        // state and jumps to the instance, in that order, before switching the UI to the game
        // stage.
        if (GameRun == null)
        {
            return;
        }

        SDKMan.GetInstance().LineSequentialEvent("TUTORIAL_E", "INFLOW_SEQUENTIAL");
        GameRun.OnEndLoginState();
        GameRun.JumpToInstance(instid);

        UEGlobal.GetUIMan().ChangeStage(UIStage.UIStageType.Game);
    }

    /// <summary>
    /// When statechanged is true, the game state is ended with LOGOUT_TYPE.NONE before the instance
    /// jump; otherwise it only jumps.
    /// </summary>
    public void DoStartLogin(int instid, bool statechanged)
    {
        if (GameRun == null)
        {
            return;
        }

        if (statechanged)
        {
            GameRun.OnEndGameState(UEMainFrame.LOGOUT_TYPE.NONE);
        }
        GameRun.JumpToInstance(instid);
    }

    /// <summary>
    /// The game state is always ended with the given type first. RECONNECT then does nothing more.
    /// BACKLOGIN clears role info, sets the player-list state and calls ReLogin(false). Any other
    /// type clears role info, sets the connect state and calls ReLogin(true).
    /// </summary>
    public void DoLogoutGame(UEMainFrame.LOGOUT_TYPE type)
    {
        if (GameRun == null)
        {
            return;
        }

        GameRun.OnEndGameState(type);

        if (type == UEMainFrame.LOGOUT_TYPE.RECONNECT)
        {
            //断线重连
        }
        else if (type == UEMainFrame.LOGOUT_TYPE.BACKLOGIN)
        {
            //退回角色选择
            UELogin.Get().ClearRoleInfo();
            UELogin.Get().SetLoginState((int)UELogin.LOGIN_STATE.LOGIN_PLAYERLIST);
            UEC2SDlv.ReLogin(false);
        }
        else
        {
            //退回角色创建
            UELogin.Get().ClearRoleInfo();
            UELogin.Get().SetLoginState((int)UELogin.LOGIN_STATE.LOGIN_CONNECT);
            UEC2SDlv.ReLogin(true);
        }
    }

    /// <summary>
    /// Some callees get the raw deltime or RealTickTime (LocalInfo, login, message boxes, tips,
    /// session tick, counters). The rest get the clamped TickTime, so game logic never advances
    /// more than 200 in one frame.
    /// </summary>
    public void Tick(uint deltime)
    {
        RealTickTime = deltime;

        TickTime = RealTickTime;
        if (TickTime > 200)
            TickTime = 200;

        if (LocalInfo != null)
            LocalInfo.Update(deltime);

        // Once the logout type is EXIT, incoming protocols are no longer processed, but
        // GameSession.Tick below still runs.
        if (UEMainFrame.Get().LogoutType != UEMainFrame.LOGOUT_TYPE.EXIT)
        {
            GameSession.ProcessProtocols();
        }

        // Login logic ticks only while the client is in the GAMELOGIN state.
        if (UEMainFrame.Get().ClientState == UEMainFrame.CLIENT_STATE.GAMELOGIN)
        {
            UELogin.Get().Tick(deltime);
        }

        UEHeadDlgManPool.GetInstance().Tick(TickTime);
        UEMsgBoxMan.Instance.Tick(deltime);
        UETipMan.Instance.Tick(deltime);
        GameRun.Tick(TickTime);
        Config.Tick(TickTime);
        GameSession.Tick(RealTickTime);
        MusicMan.Tick(TickTime);
        UETitleMan.Get().Tick(TickTime);
        UEUploadLog.Get().Tick(TickTime);
        YunvaMan._instance.Tick(TickTime);
        VersionCheck.Tick();
        //优化
        if (mCleaningUpCounter != null) // 对内存进行定时清理
        {
            // Tick only advances this counter. OnReceiveLowMemoryWarning checks whether it is full
            // and resets it, so a cleanup happens on a warning only after the counter has filled
            // again since the last cleanup.
            mCleaningUpCounter.IncCounter(RealTickTime);
        }

        //时间校验
        if (UEFunctionSwtich.Get().CheckFuncSwitch(UEFunctionSwtich.FUNC_TYPE.FUNC_TIME_CHECK) &&
            mCntTimeCheck != null && mCntTimeCheck.IncCounter(RealTickTime) == true)
        {
            // When the 1000 period fills, the counter restarts. A time check is sent only inside a
            // world whose InstanceID is non-zero, so with no such world the check is skipped until
            // the next fill.
            mCntTimeCheck.Reset();
            if (UEGlobal.GetCurWorld() != null && UEGlobal.GetCurWorld().InstanceID != 0)
                UEC2SCmd.CmdTimeCheck();
        }
    }

    /// <summary>
    /// Completes whatever load LoadType names and always returns true. LoadType is reset to NORMAL
    /// afterwards, so a second call does nothing unless LoadType is set again.
    /// </summary>
    public bool OnLoadingFinished()
    {
        UEWorld world = UEGlobal.GetCurWorld();

        switch (LoadType)
        {
            // First login ends the update flow, switches to the login camera and sets the login
            // state with the literal 1.
            case LOADING_TYPE.FIRST_LOGIN:
                UEUpdate.Get().EndUpdate();
                GameRun.CamCtrlMan.SetCurCamCtrl(UECameraCtrl.CTRL_TYPE.LOGIN);

                UELogin.Get().SetLoginState(1);
                break;
            case LOADING_TYPE.BACK_SEL_ROLE:
                {
                    // The loading dialog closes after a 1.0 delay only if it is showing.
                    // BACK_SEL_ROLE and BACK_TO_LOGIN differ only in the ReLogin argument (true
                    // and false).
                    DlgLoading loading = UEGlobal.GetUIMan().GetDialog<DlgLoading>();
                    if (loading != null && loading.IsShow())
                    {
                        loading.DelayClose(1.0f);
                    }
                    GameRun.CamCtrlMan.SetCurCamCtrl(UECameraCtrl.CTRL_TYPE.LOGIN, true);
                    UEC2SDlv.ReLogin(true);
                }
                break;
            case LOADING_TYPE.BACK_TO_LOGIN:
                {
                    DlgLoading loading = UEGlobal.GetUIMan().GetDialog<DlgLoading>();
                    if (loading != null && loading.IsShow())
                    {
                        loading.DelayClose(1.0f);
                    }
                    GameRun.CamCtrlMan.SetCurCamCtrl(UECameraCtrl.CTRL_TYPE.LOGIN, true);
                    UEC2SDlv.ReLogin(false);
                }
                break;
            // After a data migration the player list is shown. When binding is allowed, the
            // dialog's after-login node is hidden around the account-bind call and shown again;
            // otherwise an OK message box is shown.
            case LOADING_TYPE.DATAMIGRATE:
                {
                    DlgLoading loading = UEGlobal.GetUIMan().GetDialog<DlgLoading>();
                    if (loading != null && loading.IsShow())
                    {
                        loading.DelayClose(1.0f);
                    }
                    GameRun.CamCtrlMan.SetCurCamCtrl(UECameraCtrl.CTRL_TYPE.LOGIN, true);
                    UELogin.Get().SetLoginState((int)UELogin.LOGIN_STATE.LOGIN_PLAYERLIST);
                    if (UEDistrictConf.CanBindThirdPartyAccount()) {
                        DlgLogin dlgLogin = UEGlobal.GetUIMan().GetDialog<DlgLogin>();
                        if (dlgLogin != null) {
                            dlgLogin.ShowAfterLoginNode(false);
                        }
                        //绑定账号
                        SDKMan.GetInstance().BindLineAccount();
                        if (dlgLogin != null) {
                            dlgLogin.ShowAfterLoginNode(true);
                        }
                    }
                    else {
                        UEGlobal.PopupMsgBox(DlgMsgBox.MB_STYLE.OK, UEGlobal.GetString("CANNOT_BIND_LINE_CHECKFAIL"), string.Empty);
                    }
                }
                break;

            // START_GAME runs the version check only when ReturnToFrontDesk is set and otherwise
            // just logs it. StartGame is sent and StartGameSent is set even if GameRun is null.
            case LOADING_TYPE.START_GAME:
                {
                    if (GameRun != null)
                    {
                        GameRun.OnLoadingFinished();
                        GameRun.CamCtrlMan.SetCurCamCtrl(UECameraCtrl.CTRL_TYPE.GAME);
                        UEGame game = UEGlobal.GetGame();
                        if(VersionCheck.ReturnToFrontDesk){
                            CheckUpdate();
                        }else{
                            UELogMan.LogMsg("uegame  START_GAME: VersionCheck.ReturnToFrontDesk: " + VersionCheck.ReturnToFrontDesk, LoggerFile.LF_DEFAULT);
                        }
                    }
                    if(UEDistrictConf.StopUpdateAudio())
                    {
                        UEUpdateAudio.Get().Destroy();
                    }
                    if(UEDistrictConf.IsJapanBreakPoint())
                    {
                        UEJapanUtil.ReportGameJoinAppFlyer();
                    }
                    UEC2SDlv.StartGame();
                    UEMainFrame.Get().StartGameSent = true;
                    UELogMan.LogMsg("Start game 2 ...", LoggerFile.LF_DEFAULT);
                }
                break;
            // Same as START_GAME but without the version check, update-audio and report steps.
            case LOADING_TYPE.CHANGE_LINE:
                {
                    if (GameRun != null)
                    {
                        GameRun.OnLoadingFinished();
                        GameRun.CamCtrlMan.SetCurCamCtrl(UECameraCtrl.CTRL_TYPE.GAME);
                    }
                    UEC2SDlv.StartGame();
                    UEMainFrame.Get().StartGameSent = true;
                    UELogMan.LogMsg("Start game 2 ...", LoggerFile.LF_DEFAULT);
                }
                break;
            // HOST_GOTO only finishes the GameRun load and sets the game camera; it sends no
            // StartGame.
            case LOADING_TYPE.HOST_GOTO:
                {
                    if (GameRun != null)
                    {
                        GameRun.OnLoadingFinished();
                        GameRun.CamCtrlMan.SetCurCamCtrl(UECameraCtrl.CTRL_TYPE.GAME);
                    }
                }
                break;
            default:
                {
                    break;
                }
        }

        LoadType = LOADING_TYPE.NORMAL;

        return true;
    }
#region timestamp
    private int mSyncTimeStamp = 0;
    private int mSevTimeStamp = 0;
    private int mSevOpenStamp = 0;
    private int mSevMerageStamp = 0;
    /// <summary>
    /// Saves the local millisecond clock at sync time next to the server timestamp. For example, a
    /// server time of 1000 against a local time of 990 gives TimeError 10, so GetServGMTTime later
    /// returns local time plus 10.
    /// </summary>
    public void SetServerTime(int sevTime, int zoneBias, int shutdownTime, int severOpenTimeStamp, int severMerageTimeStamp)
    {
        mSyncTimeStamp = (int)UETimeUtil.GetMilliSecond();
        mSevTimeStamp = sevTime;

        TimeError = sevTime - UETimeUtil.GetTime();
        TimeZonebias = zoneBias;
        mSevOpenStamp = severOpenTimeStamp;
        mSevMerageStamp = severMerageTimeStamp;
        SyncedServerTime = true;
    }

    //返回gmt时间
    public int GetServGMTTime()
    {
        return UETimeUtil.GetTime() + TimeError;
    }

    //开服时间
    public int GetServOpenStampTime()
    {
        return mSevOpenStamp;
    }
    //合服时间
    public int GetServerMerageStampTime()
    {
        return mSevMerageStamp;
    }

    //返回服务器本地时间
    public DateTime GetServLocalTime()
    {
        int gmtNow = GetServGMTTime();
        // 合服时客户端有记录其他服务器的信息时区,不能根据服务器时间获得自身时区，由服务器下发其所在时区的时间转换偏移
        gmtNow -= TimeZonebias * 60;
        return UETimeUtil.MakeTime(gmtNow, DateTimeKind.Unspecified);
    }

    /// <summary>
    /// Uses the same bias conversion as GetServLocalTime, but for a timestamp the caller passes in.
    /// </summary>
    public DateTime GetServDateTime(int time)
    {
        //客户端目前显示的都是服务器本地时间
        time -= TimeZonebias * 60;
        return UETimeUtil.MakeTime(time, DateTimeKind.Unspecified);
    }

    /// <summary>
    /// Returns 0 before any sync. Otherwise it adds the whole seconds since the sync: a sync at
    /// 5000 ms with server time 1000, read at 7600 ms, gives (2600/1000)=2, so 1002, with the
    /// remainder truncated.
    /// </summary>
    public int GetCurServStampTime()
    {
        if (mSyncTimeStamp <= 0)
            return 0;
        int curMs = (int)UETimeUtil.GetMilliSecond();
        int difMs = (curMs - mSyncTimeStamp) / 1000;
        return mSevTimeStamp + difMs;
    }
#endregion
    /// <summary>
    /// Starts the version check with OnCheckUpdate as its callback.
    /// </summary>
    public void CheckUpdate(System.Action<bool> action = null)
    {
        UELogMan.LogMsg("beign CheckUpdate:!", LoggerFile.LF_DEFAULT);
        VersionCheck.Start(OnCheckUpdate);
    }

    /// <summary>
    /// Does nothing when no update is needed. A mandatory update shows an OK-only box; an optional
    /// one shows a YES_NO box. Both route the button press to CallbackUpdate.
    /// </summary>
    private void OnCheckUpdate(bool needupdate, bool mandatoryupdate)
    {
        if(!needupdate){
            return;
        }
        if(mandatoryupdate){
            UEGlobal.PopupMsgBox(DlgMsgBox.MB_STYLE.OK, UEGlobal.GetString("CHECK_FORCE_UPDATE_TEXT"), UEGlobal.GetString("CHECK_UPDATE_TITLE"), CallbackUpdate);
        }else{
            UEGlobal.PopupMsgBox(DlgMsgBox.MB_STYLE.YES_NO, UEGlobal.GetString("CHECK_UPDATE_TEXT"), UEGlobal.GetString("CHECK_UPDATE_TITLE"), CallbackUpdate);
        }
    }

    //登出（重启客户端，不等待服务器回复）
    private void CallbackUpdate(DlgMsgBox.MB_BUTTON btn, object info1 = null, object info2 = null, object info3 = null)
    {
        // Only MB_BUTTON.OK forces a client logout; any other button returns without action.
        if (btn == DlgMsgBox.MB_BUTTON.OK)
        {
            UEGlobal.LogOut(UENetDef.LOGOUT_TYPE.LOGOUT_CLIENT_FORCE);
        }
    }

    #region 内存优化

    #region 内存常量定义

    /// <summary>
    /// Period given to mCleaningUpCounter in the constructor.
    /// </summary>
    const uint MAX_COUNTER_TIME = 10000;                                    // 执行内存清理的间隔时间

    #endregion

    #region 内存优化的定时器

    private UECounter mCleaningUpCounter = new UECounter();                 // 内存清理的计数器

    private bool haveShownLowMemoryNotice = false;//多次提示内存低，还是会造成用户大量卸载,所以这里设定如果一次进程没有提示过的话则只提示一次

    #endregion
    //低内存警告
    public void OnReceiveLowMemoryWarning()
    {
        // Memory cleanup runs only when the cleanup counter is full, and it is then reset, which
        // limits how often cleanup can repeat. The warning dialog opens only the first time.
        UELogMan.LogWarning("OnReceiveLowMemoryWarning ~~~~~~");
        if (mCleaningUpCounter != null && mCleaningUpCounter.IsFull())
        {
            mCleaningUpCounter.Reset();
            BelraVexRoot.Root.CleaningUpMemory(); // 释放资源管理器中没有使用的资源
        }
        
        if (haveShownLowMemoryNotice == false)
        {
            haveShownLowMemoryNotice = true;
            UEGlobal.GetUIMan().OpenDialog<DlgMemoryWarning>(false);
        }
    }
    #endregion

    //监测时间
    private UECounter mCntTimeCheck = new UECounter();
}
