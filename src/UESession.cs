/*
 * Drives the client's link to a game server through the shared GLinkClient. Connect starts a
 * background thread that picks a server, connects and waits. Protocols arrive on another thread
 * via AddNewProtocol, are queued under a lock, and are dispatched on the main thread by
 * ProcessProtocols, with handler-delayed ones retried on later calls. Tick runs a countdown that
 * breaks the link if connecting takes too long, and it reacts to a dropped session. LinkBroken
 * then either reconnects, up to five times, or shows a dialog. The class also batches player
 * brief-info requests and keeps a table of RPC handles.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using LANRAREL;
using LANRAREL.IO;

public class UESession
{
    /// <summary>
    /// Wraps a received protocol for the two queues; AddNewProtocol sets receiveTime to 0.
    /// </summary>
    class ProtocolData
    {
        public Protocol protocal { get; set; }
        public uint receiveTime { get; set; }
    }

    /// <summary>
    /// LinkBroken calls DoReconnect only while ReconnectTimes is below this. Counting from 0,
    /// reconnects 1 through 5 run, and the next break opens the dialog instead.
    /// </summary>
    private const UInt32 MAX_RECONNECT_TIME = 5;

    public LANRAREL.GLinkClient NetManager { get; set; }
    public bool Connected { get; set; }
    /// <summary>
    /// Set on the network thread when the session is deleted; Tick turns it into a LinkBroken call
    /// on the main thread, and Close clears it again.
    /// </summary>
    public bool Broken { get; set; }
    public string AccountName { get; set; }
    public string Password { get; set; }
    public string AccountID { get; set; }    //账号id, userid
    public long CharacterID { get; set; }      //角色id，roleid
    /// <summary>
    /// Guards both queues, because AddNewProtocol fills the new one and a dropped session clears
    /// both from another thread.
    /// </summary>
    object mQueueLocker = new object();
    /// <summary>
    /// Filled by AddNewProtocol and drained fully by each ProcessProtocols call.
    /// </summary>
    Queue mQueNewProtocol = new Queue();
    /// <summary>
    /// Holds protocols whose handler returned PROCESS_DELAY; they are retried first on the next
    /// ProcessProtocols call.
    /// </summary>
    Queue mQueDelayProtocol = new Queue();
    ProtocolHandler mPrtclHander = new ProtocolHandler();

    public UEServerInfo curSever { get; private set; }


    public UInt32 ReconnectTimes { get; set; }
    private const UInt32 MAX_PROCL_DELAY_CNT = 30000;          //处理协议超时

    //rpc符
    int mCurRPC;                         //当前的rpc符
    Dictionary<int, Protocol> mDictRPC = new Dictionary<int, Protocol>();   //rpc字典

    /// <summary>
    /// Ends the wait loop in the connect thread; it is set when the session is deleted or the
    /// challenge countdown expires, and reset before each connect attempt.
    /// </summary>
    bool mExitConnect;

    OvertimeCheck mOvertimeCheck = new OvertimeCheck();
	
	UECounter mCntReconnectWait;
	
    /// <summary>
    /// Registers NetworkCallback with the singleton client, so session events for that client
    /// arrive at this instance.
    /// </summary>
    public UESession()
    {
        NetManager = GLinkClient.GetInstance();
        NetManager.idZone = 0;
        NetManager.Attach(new GLinkClient.IOCallback(NetworkCallback));

        curSever = null;
		
		ReconnectTimes = 0;
    }

    #region raw interface

    /// <summary>
    /// Returns false if the link is not CLOSED. Otherwise it returns Connect's result, which is
    /// true once the connect thread is started, not once the link is up.
    /// </summary>
    public bool Open()
    {
        BelraVex.UELogMan.LogMsg("Session Open!", BelraVex.LoggerFile.LF_DEFAULT);
        if (NetManager.linkState != GLinkClient.LinkState.CLOSED)
            return false;

        return Connect();
    }

    /// <summary>
    /// Tears down the client and IO, resets both flags, stops any countdown and drops queued
    /// protocols; it always returns true.
    /// </summary>
    public bool Close()
    {
        NetManager.Disconnect();
        PollIO.CloseIO();

        Broken = false;
        Connected = false;
        DoOvertimeCheck(false, 0, 0);
        CleanUnHandledProtocols();
        return true;
    }

    /// <summary>
    /// Only the add and delete events change state here; the other cases are accepted and ignored,
    /// and the result is always 0.
    /// </summary>
    public int NetworkCallback(Session Session, int evt)
    {

        switch (evt)
        {
            case LanraRelDef.EVENT_ADDSESSION:
                Connected = true;
                Broken = false;
                break;

            case LanraRelDef.EVENT_DELSESSION:
                BelraVex.UELogMan.LogMsg("NetworkCallback ---- LanraRelDef.EVENT_DELSESSION:", BelraVex.LoggerFile.LF_DEFAULT);
                Broken = true;
                Connected = false;
                // Releases the connect thread from its 100 ms wait loop when the session goes away
                // before Connected is set.
                mExitConnect = true;
                CleanUnHandledProtocols();
                break;

            case LanraRelDef.EVENT_DISABLE_WRITE:
                break;

            case LanraRelDef.EVENT_ENABLE_WRITE:
                break;

            case LanraRelDef.EVENT_DISCONNECT:
                break;
        }
        return 0;
    }

    /// <summary>
    /// Runs on the thread started by Connect. The server is the one selected in the server list for
    /// NORMAL_LOCAL, otherwise the reconnect target. The connect goes through the game's
    /// GameSession NetManager, and the thread then polls until the session is added or the wait is
    /// cancelled.
    /// </summary>
    private void ConnectThreadRun()
    {
        UESession session = null;
        UEGame game = null;

        if (UEMainFrame.Get() != null)
        {
            game = UEMainFrame.Get().Game;
        }

        if (game != null)
        {
            session = game.GameSession;

            if (game.OnlineType == UEGame.ONLINE_TYPE.NORMAL_LOCAL)
            {
                UEServerMan serverMan = UEGlobal.GetServerListMan();
                if (serverMan != null)
                {
                    curSever = serverMan.GetSelectServer();
                }
            }
            else
            {
                curSever = game.reconnectInfo.changeServerInfo;
            }
        }
        else
        {
            BelraVex.UELogMan.LogError("ConnectThreadReturn: game is null", BelraVex.LoggerFile.LF_DEFAULT);
            return;
        }
        if (session == null)
        {
            BelraVex.UELogMan.LogError("ConnectThreadReturn: session is null", BelraVex.LoggerFile.LF_DEFAULT);
            return;
        }
        if (curSever == null)
        {
            BelraVex.UELogMan.LogError("ConnectThreadReturn: curserver is null", BelraVex.LoggerFile.LF_DEFAULT);
            return;
        }

        mExitConnect = false;
        if (!session.NetManager.Connect(curSever.ServerAddress, curSever.RadomPort()))
        {

            BelraVex.UELogMan.LogError("ConnectThreadReturn: addr " + curSever.ServerAddress + ":" + curSever.RadomPort(), BelraVex.LoggerFile.LF_DEFAULT);
            // Marking the link CLOSED lets Open start again and makes ProcessProtocols drop the
            // queues.
            session.NetManager.linkState = GLinkClient.LinkState.CLOSED;
            return;
        }

        // Sleeps 100 ms per round; only NetworkCallback or the challenge countdown ends this loop.
        while (!Connected && !mExitConnect)
        {
            Thread.Sleep(100);
        }
    }

    /// <summary>
    /// Same server choice and wait as ConnectThreadRun, but it connects through this instance's own
    /// NetManager and does not need the game's session.
    /// </summary>
    private void ConnectThreadRunLS()
    {
        UEGame game = null;

        if (UEMainFrame.Get() != null)
        {
            game = UEMainFrame.Get().Game;
        }

        if (game != null)
        {
            if (game.OnlineType == UEGame.ONLINE_TYPE.NORMAL_LOCAL)
            {
                UEServerMan serverMan = UEGlobal.GetServerListMan();
                if (serverMan != null)
                {
                    curSever = serverMan.GetSelectServer();
                }
            }
            else
            {
                curSever = game.reconnectInfo.changeServerInfo;
            }
        }
        else
        {
            BelraVex.UELogMan.LogError("ConnectThreadReturn: game is null", BelraVex.LoggerFile.LF_DEFAULT);
            return;
        }
        if (curSever == null)
        {
            BelraVex.UELogMan.LogError("ConnectThreadReturn: curserver is null", BelraVex.LoggerFile.LF_DEFAULT);
            return;
        }

        mExitConnect = false;
        if (!NetManager.Connect(curSever.ServerAddress, curSever.RadomPort()))
        {

            BelraVex.UELogMan.LogError("ConnectThreadReturn: addr " + curSever.ServerAddress + ":" + curSever.RadomPort(), BelraVex.LoggerFile.LF_DEFAULT);
            NetManager.linkState = GLinkClient.LinkState.CLOSED;
            return;
        }

        while (!Connected && !mExitConnect)
        {
            Thread.Sleep(100);
        }
    }

    /// <summary>
    /// Re-registers protocols and handlers on each call, starts a countdown with id 0
    /// (OT_CHALLENGE), puts the client session into the login state, then connects on a new thread
    /// so the caller is not blocked.
    /// </summary>
    private bool Connect()
    {
        ProtocolList.RegisterProtocols();
        mPrtclHander.RegisterPrtHandler();

        UInt32 time, total;
        // The countdown starts only if none is running, so a check already in progress keeps its
        // count and id. Its 20000 is in whatever units Tick is given.
        if (!GetOvertimeCnt(out time, out total))
            DoOvertimeCheck(true, 0, 20000);

        if (NetManager != null)
        {
            NetManager.ChangeState(NetManager.session, StateDef.State_LoginClient);
        }

        Thread connThread = new Thread(ConnectThreadRun);
        connThread.Start();

        return true;
    }

    /// <summary>
    /// Main-thread dispatch under the lock. Delayed protocols go first, then new ones. A handler
    /// that returns PROCESS_DELAY is requeued for the next call.
    /// </summary>
    public void ProcessProtocols()
    {
        // A closed link means nothing queued can be handled, so both queues are emptied and
        // dispatch is skipped.
        if (NetManager.linkState == GLinkClient.LinkState.CLOSED)
        {
            CleanUnHandledProtocols();
            return;
        }

        int count, i;
        Monitor.Enter(mQueueLocker);
        try
        {
            if (mQueDelayProtocol.Count > 0)
            {
                //处理延迟协议
                count = mQueDelayProtocol.Count;
                for (i = 0; i < count; i++)
                {
                    ProtocolData data = mQueDelayProtocol.Dequeue() as ProtocolData;
                    if (mPrtclHander.Process(data.protocal) == ProtocolHandler.PROCESS_DELAY)
                    {
                        mQueDelayProtocol.Enqueue(data);
                    }
                }
            }

            //处理新收到的协议
            while (mQueNewProtocol.Count > 0)
            {
                ProtocolData data = mQueNewProtocol.Dequeue() as ProtocolData;

                int nProcRes = mPrtclHander.Process(data.protocal);

                if (nProcRes == ProtocolHandler.PROCESS_DELAY)
                    mQueDelayProtocol.Enqueue(data);
            }
        }
        finally
        {
            Monitor.Exit(mQueueLocker);
        }

        //玩家详细信息请求
        TickRequestPlayerBriefInfo();
    }

    /// <summary>
    /// Both queues are emptied under the lock, because the network thread may be adding to the new
    /// one or the main thread dispatching them.
    /// </summary>
    private void CleanUnHandledProtocols()
    {
        Monitor.Enter(mQueueLocker);
        try
        {
            if (mQueDelayProtocol.Count > 0)
            {
                mQueDelayProtocol.Clear();
            }

            if (mQueNewProtocol.Count > 0)
            {
                mQueNewProtocol.Clear();
            }
        }
        finally
        {
            Monitor.Exit(mQueueLocker);
        }
    }

    /// <summary>
    /// Cooldown in seconds of server time before the same id can be requested again.
    /// </summary>
    protected const int GET_PBI_SECONDS_INTERVAL = 10;
    /// <summary>
    /// Ids waiting to be sent in the next batch; the bool value is not read.
    /// </summary>
    protected Dictionary<Int64, bool> mPlayerBriefInfosDic = new Dictionary<Int64, bool>();
    /// <summary>
    /// Server time of the last request per id; ids stay here until the cooldown passes.
    /// </summary>
    protected Dictionary<Int64, int> mPlayerBriefInfoLastGetTimeDic = new Dictionary<Int64, int>();
    /// <summary>
    /// Ignores id 0 and any id already pending or still cooling down, so repeated calls in one
    /// frame queue it once.
    /// </summary>
    public void RequestPlayerBriefInfo(Int64 id)
    {
        if (id == 0)
        {
            return;
        }
        if (!mPlayerBriefInfoLastGetTimeDic.ContainsKey(id) && !mPlayerBriefInfosDic.ContainsKey(id))
        {
            mPlayerBriefInfosDic.Add(id, true);
        }
    }
    /// <summary>
    /// First expires cooldown entries. For example, an id requested at 100 is removed at 111
    /// because 11 exceeds 10, but kept at 110. An entry timestamped in the future is also removed.
    /// Then every pending id not found in the player cache is sent in one batch and timestamped.
    /// The pending set is cleared either way, so cached ids are dropped.
    /// </summary>
    private void TickRequestPlayerBriefInfo()
    {

        Int32 now = UEGlobal.GetGame().GetServGMTTime();
        if (UEGlobal.GetGame() != null && mPlayerBriefInfoLastGetTimeDic.Count > 0)
        {
            List<Int64> tempList = new List<long>();
            Dictionary<Int64, int>.Enumerator getInfoTime = mPlayerBriefInfoLastGetTimeDic.GetEnumerator();
            while (getInfoTime.MoveNext())
            {
                KeyValuePair<Int64, int> tmp = getInfoTime.Current;
                int leftTime = now - tmp.Value;
                if (leftTime > GET_PBI_SECONDS_INTERVAL || leftTime < 0)
                {
                    tempList.Add(getInfoTime.Current.Key);
                }
            }
            // Removal happens after enumeration because a Dictionary can't be changed while it is
            // being enumerated.
            for (int i = 0; i < tempList.Count; i++)
            {
                mPlayerBriefInfoLastGetTimeDic.Remove(tempList[i]);
            }
        }

        if (mPlayerBriefInfosDic.Count > 0)
        {
            LANRAREL.Common.LongVector roleList = new LANRAREL.Common.LongVector();
            Dictionary<Int64, bool>.Enumerator it = mPlayerBriefInfosDic.GetEnumerator();
            while (it.MoveNext())
            {
                Int64 key = it.Current.Key;
                if (UEGlobal.GetPlayerInfoCache() != null && UEGlobal.GetPlayerInfoCache().GetPlayerInfo(key) == null)
                {
                    roleList.Add(key);
                    // The key can't already be present: RequestPlayerBriefInfo skips ids in this
                    // map, and the pending set is cleared after each pass.
                    mPlayerBriefInfoLastGetTimeDic.Add(key, now);
                }
            }
            if (roleList.Count > 0)
            {
                UEC2SDlv.GetPlayerBriefInfo(roleList);
            }
            mPlayerBriefInfosDic.Clear();
        }
    }

    #endregion

    #region have link broken interface

    /// <summary>
    /// Always closes first. With disconnect false it only shows a connect-failure box. Otherwise it
    /// reconnects while under the retry limit, or opens a dialog set to reconnect or back-to-login.
    /// errTip replaces the default message when it is not empty.
    /// </summary>
    public void LinkBroken(bool disconnect, string errTip = null)
    {
        BelraVex.UELogMan.LogError("LinkBroken disconnect:" + disconnect, BelraVex.LoggerFile.LF_DEFAULT);
        Close();
        if (false == disconnect)
        {
            UEGlobal.PopupMsgBox(DlgMsgBox.MB_STYLE.OK, UEGlobal.GetString("FAILED_TO_CONNECT"), string.Empty, null, null, null, null, false);
            return;
        }
        bool bCanReconnect = CanDoReconnect();
        if (bCanReconnect)
        {
            if (ReconnectTimes < MAX_RECONNECT_TIME)
            {
                DoReconnect();
            }
            else
            {
                DlgFailedToLogin dlgRLoad = (DlgFailedToLogin)UEGlobal.GetUIMan().OpenDialog<DlgFailedToLogin>();
                if (dlgRLoad != null)
                {
                    dlgRLoad.SetWaitState(DlgFailedToLogin.RECONNET_STATE.RECONNET);
                    dlgRLoad.Reconnect();
                    string sErrorTip = !string.IsNullOrEmpty(errTip) ? errTip : UEGlobal.GetString("FAILED_TO_RECONNECT");
                    dlgRLoad.SetErrorReason(sErrorTip);
                }
            }
        }
        else
        {

            DlgFailedToLogin dlgRLoad = (DlgFailedToLogin)UEGlobal.GetUIMan().OpenDialog<DlgFailedToLogin>();
            if (dlgRLoad != null)
            {
                dlgRLoad.SetWaitState(DlgFailedToLogin.RECONNET_STATE.BACK_TO_LOGIN);
                dlgRLoad.Reconnect();
                string sErrorTip = !string.IsNullOrEmpty(errTip) ? errTip : UEGlobal.GetString("LINK_BROKEN_NOTIFY");
                dlgRLoad.SetErrorReason(sErrorTip);
            }
        }
    }

    /// <summary>
    /// Reconnect needs the frame present and not paused, a game with roleId above 0, and a client
    /// state of GAMEGAME or RECONNECT. Being in a NEWBIE dungeon rules it out.
    /// </summary>
    private bool CanDoReconnect()
    {
        if (UEMainFrame.Get() != null && !UEMainFrame.Get().AppPaused && UEGlobal.GetGame() != null &&
    UEGlobal.GetGame().reconnectInfo.roleId > 0)
        {
            if (UEMainFrame.Get().ClientState == UEMainFrame.CLIENT_STATE.GAMEGAME
                || UEMainFrame.Get().ClientState == UEMainFrame.CLIENT_STATE.RECONNECT)
            {
                if (UEGlobal.GetDungeon() != null && UEGlobal.GetDungeon().GetDungeonType() == UEDungeon.DUNGEON_TYPE.NEWBIE)//新手副本中不支持断线重连
                {
                    return false;
                }

                return true;
            }
        }

        return false;
    }
    /// <summary>
    /// Resets the retry count so a later session starts with the full number of reconnects.
    /// </summary>
    public void DoBackToLogin()
    {
        ReconnectTimes = 0;

        UEMainFrame.Get().LogoutGame(UEMainFrame.LOGOUT_TYPE.BACKLOGIN);

        UEGlobal.GetServerListMan().ResetChangeLineInfo();
    }

    public bool IsDisconnect()
    {
        return NetManager.linkState == GLinkClient.LinkState.CLOSED;
    }

    /// <summary>
    /// Sets NORMAL_LOCAL so the connect thread will pick the selected server, then logs out in
    /// reconnect mode. The counter is raised before StartReconnect, so the log shows the attempt
    /// now starting.
    /// </summary>
    public void DoReconnect()
    {
        // 重连，需要设置状态
        UEGame game = UEGlobal.GetGame();
        if (game != null)
        {
            game.OnlineType = UEGame.ONLINE_TYPE.NORMAL_LOCAL;
            game.reconnectInfo.flag = 0;
        }

        BelraVex.UELogMan.LogMsg("DoReconnect,set OnlineType=" + UEGlobal.GetGame().OnlineType + " time=" + UEGlobal.GetGame().GetServGMTTime(), BelraVex.LoggerFile.LF_DEFAULT);

        UEMainFrame.Get().LogoutGame(UEMainFrame.LOGOUT_TYPE.RECONNECT);
        ReconnectTimes++;
        UELogin.Get().StartReconnect();
		
        BelraVex.UELogMan.LogMsg("Do Reconnect: " + ReconnectTimes, BelraVex.LoggerFile.LF_DEFAULT);
    }

    /// <summary>
    /// Acts only when fully disconnected. It resets the retry count, so each return to the game
    /// gets a fresh set of attempts, and shows a back-to-login dialog only in the in-game or
    /// reconnect states.
    /// </summary>
    public void DoReconnectWhenBackToGame()
    {
        if (Connected || NetManager.linkState != GLinkClient.LinkState.CLOSED)
        {
            BelraVex.UELogMan.LogMsg("DoReconnectWhenBackToGame--retrun: Connected: " + Connected + " linkState: " + NetManager.linkState, BelraVex.LoggerFile.LF_DEFAULT);
            return;
        }

        ReconnectTimes = 0;
        bool canreconnect = CanDoReconnect();
        if (canreconnect)
        {
            DoReconnect();
            BelraVex.UELogMan.LogMsg("DoReconnectWhenBackToGame--doreconnect: canreconnect: " + canreconnect + " linkState: " + NetManager.linkState, BelraVex.LoggerFile.LF_DEFAULT);
        }
        else
        {
            if (UEMainFrame.Get().ClientState == UEMainFrame.CLIENT_STATE.GAMEGAME
                || UEMainFrame.Get().ClientState == UEMainFrame.CLIENT_STATE.RECONNECT)
            {
                DlgFailedToLogin dlgFailedToLogin = (DlgFailedToLogin)UEGlobal.GetUIMan().OpenDialog<DlgFailedToLogin>();
                if (dlgFailedToLogin != null)
                {
                    dlgFailedToLogin.SetWaitState(DlgFailedToLogin.RECONNET_STATE.BACK_TO_LOGIN);
                    dlgFailedToLogin.SetErrorReason(UEGlobal.GetString("LINK_BROKEN_NOTIFY"));
                }
                BelraVex.UELogMan.LogError("DoReconnectWhenBackToGame-popup: CannotDoReconnectBroken", BelraVex.LoggerFile.LF_DEFAULT);
            }
            else
            {
                string roleid = string.Empty;
                if (UEGlobal.GetGame() != null)
                {
                    roleid = UEGlobal.GetGame().reconnectInfo.roleId.ToString();
                }
                BelraVex.UELogMan.LogMsg("DoReconnectWhenBackToGame-notpopup: canreconnect: " + canreconnect + " ClientState: " + UEMainFrame.Get().ClientState + " roleid: " + roleid, BelraVex.LoggerFile.LF_DEFAULT);
            }
        }
    }

    #endregion

    #region overtime

    /// <summary>
    /// Countdown state for Tick; idCheck selects what OnOvertimeHappen does when curCnt reaches
    /// totalCnt.
    /// </summary>
    public class OvertimeCheck
    {
        public const int OT_CHALLENGE = 0;
        public const int OT_ENTERGAME = 1;

        public int idCheck;
        public bool check;
        public UInt32 totalCnt;
        public UInt32 curCnt;
    }

    /// <summary>
    /// Starting resets the count to 0 and sets a new id and total; stopping only clears the flag
    /// and leaves the other values as they were.
    /// </summary>
    public void DoOvertimeCheck(bool start, int idCheck, UInt32 time)
    {
        if (start)
        {
            mOvertimeCheck.check = true;
            mOvertimeCheck.idCheck = idCheck;
            mOvertimeCheck.totalCnt = time;
            mOvertimeCheck.curCnt = 0;
        }
        else
        {
            mOvertimeCheck.check = false;
        }
    }

    /// <summary>
    /// Both ids end in LinkBroken(true); the challenge case also releases the connect thread's wait
    /// loop.
    /// </summary>
    void OnOvertimeHappen()
    {
        switch (mOvertimeCheck.idCheck)
        {
            case OvertimeCheck.OT_CHALLENGE:
                mExitConnect = true;
                LinkBroken(true);

                break;
            case OvertimeCheck.OT_ENTERGAME:
                LinkBroken(true);
                break;
        }
    }
    /// <summary>
    /// Returns false with both outputs 0 when no countdown is active.
    /// </summary>
    private bool GetOvertimeCnt(out UInt32 cnt, out UInt32 total)
    {
        cnt = 0;
        total = 0;

        if (mOvertimeCheck.check)
        {
            cnt = mOvertimeCheck.curCnt;
            total = mOvertimeCheck.totalCnt;
            return true;
        }

        return false;
    }
    #endregion

    /// <summary>
    /// Adds the elapsed time to the countdown. For example, with a total of 20000, 19990 plus 16
    /// gives 20006 and it fires. The flag is cleared first so it fires once, and the early return
    /// skips the command cache and the Broken check for this frame. Since LinkBroken calls Close,
    /// which clears Broken, a dropped session is handled once.
    /// </summary>
    public void Tick(UInt32 reldeltime)
    {
        if (mOvertimeCheck.check)
        {
            mOvertimeCheck.curCnt += reldeltime;
            if (mOvertimeCheck.curCnt >= mOvertimeCheck.totalCnt)
            {
                mOvertimeCheck.check = false;
                OnOvertimeHappen();
                return;
            }
        }
        UEC2SCmd.GetCmdCache().Tick(reldeltime);

        if (Broken)
        {
            LinkBroken(true);
        }
    }


    /// <summary>
    /// Unless the function switch disables the check, the session must be in the data-exchange
    /// state. The command is marshalled into a LineData protocol and sent.
    /// </summary>
    public bool SendGameData(UEGSCmd gsCmd)
    {
        if (!UEFunctionSwtich.Get().CheckFuncSwitch(UEFunctionSwtich.FUNC_TYPE.FUNC_GSCMD_NO_STATE_CHECK))
        {
            if (!IsSessionGameState())
                return false;
        }
        LineData data = new LineData();
        data.command_data = gsCmd.Marshal();

        return SendNetData(data);
    }

    /// <summary>
    /// Returns false without a client; otherwise the client's send result is returned.
    /// </summary>
    public bool SendNetData(Protocol protocol)
    {
        if (NetManager == null)
            return false;

        return NetManager.SendProtocol(protocol);
    }

    //接收到协议添加
    //此接口是在独立线程调用
    public void AddNewProtocol(Protocol protocol)
    {
        Monitor.Enter(mQueueLocker);
        try
        {
            ProtocolData data = new ProtocolData();
            data.protocal = protocol;
            data.receiveTime = 0;
            mQueNewProtocol.Enqueue(data);
        }
        finally
        {
            Monitor.Exit(mQueueLocker);
        }
    }

    /// <summary>
    /// Expects an ErrorInfo protocol. A locked account, multiple logins or no free line go through
    /// LinkBroken(true) with click-to-reconnect text, so they may reconnect. Every other code
    /// closes the link and opens a back-to-login dialog.
    /// </summary>
    public void OnPrtcErrorInfo(Protocol protocol)
    {
        ErrorInfo prot = (ErrorInfo)protocol;

        BelraVex.UELogMan.LogError("error code: " + (NET_ERROR)prot.errcode + "(" + prot.errcode + ")", BelraVex.LoggerFile.LF_DEFAULT);
        BelraVex.UELogMan.LogError("error des: " + prot.info, BelraVex.LoggerFile.LF_DEFAULT);

        NET_ERROR errorCode = (NET_ERROR)prot.errcode;

        if (errorCode == NET_ERROR.ERR_ACCOUNT_LOCKED || errorCode == NET_ERROR.ERR_MULTI_LOGIN || errorCode == NET_ERROR.ERR_NO_LINE_AVALIABLE)
        {
            string strReason = UEGlobal.GetNetErrorMsg((NET_ERROR)prot.errcode) + UEGlobal.GetString("NEWLINE") + UEGlobal.GetString("CLICK_RECONNECT");
            LinkBroken(true, strReason);
        }
        else
        {
            Close();
            string strReason = UEGlobal.GetNetErrorMsg((NET_ERROR)prot.errcode) + UEGlobal.GetString("NEWLINE") + UEGlobal.GetString("CLICK_BACK_TO_LOGIN");
            DlgFailedToLogin dlgRLoad = (DlgFailedToLogin)UEGlobal.GetUIMan().OpenDialog<DlgFailedToLogin>();
            if (dlgRLoad != null)
            {
                dlgRLoad.SetWaitState(DlgFailedToLogin.RECONNET_STATE.BACK_TO_LOGIN);
                dlgRLoad.SetErrorReason(strReason);
            }
        }
    }

    /// <summary>
    /// Returns the existing handle if the same protocol, compared with ==, is already stored;
    /// otherwise it issues the next number. A null protocol returns 0, which is never issued as a
    /// handle.
    /// </summary>
    public int AddRPC(Protocol rpcPrtcl)
    {
        if (rpcPrtcl == null)
            return 0;

        foreach (KeyValuePair<int, Protocol> pair in mDictRPC)
        {
            if (pair.Value == rpcPrtcl)
                return pair.Key;
        }

        mCurRPC++;

        mDictRPC[mCurRPC] = rpcPrtcl;

        return mCurRPC;
    }

    /// <summary>
    /// Returns null for an unknown or deleted handle.
    /// </summary>
    public Protocol GetRPC(int hRPC)
    {
        Protocol protocol = null;
        mDictRPC.TryGetValue(hRPC, out protocol);
        return protocol;
    }

    public void DeleteRPC(int hRPC)
    {
        mDictRPC.Remove(hRPC);
    }
    /// <summary>
    /// True only when the client session is in State_DataExchgClient, which SendGameData requires
    /// unless its switch is on.
    /// </summary>
    public bool IsSessionGameState()
    {
        if (NetManager != null && NetManager.session != null &&
            NetManager.session.GetCurState() == StateDef.State_DataExchgClient)
        {
            return true;
        }
        return false;
    }
}
