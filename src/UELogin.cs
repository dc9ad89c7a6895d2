using System.Collections.Generic;
using UnityEngine;
using BelraVex;
using LANRAREL;
using LANRAREL.Common;
using LANRAREL.Rpcdata;

/// <summary>
/// The login screen: server list, notice, the account dialog, the role list and the demo player
/// of the chosen role. It is ticked by UEGame while the client is in GAMELOGIN.
/// </summary>
public class UELogin
{
    public enum LOGIN_STATE
    {
        LS_NONE = 0,
        LS_LOAD_SERVERLIST = 1,
        LS_LOGIN_SELECT = 3,
        LOGIN_CONNECT,
        LOGIN_PLAYERLIST,
        LS_SELECT,
        LS_CREATE,
    }

    public class RoleStatus
    {
        public const sbyte NORMAL = 0;
        public const sbyte DELETING = 1;

        public static bool IsStatusNormal(sbyte status)
        {
            return status == NORMAL;
        }

        public static bool IsStatusDeleting(sbyte status)
        {
            return status == DELETING;
        }
    }

    private static UELogin mInstance = null;

    // Keys of the last key exchange; a key re-establishment starts from them.
    public Octets osKey = new Octets();
    public Octets isKey = new Octets();

    private LOGIN_STATE mState = LOGIN_STATE.LS_NONE;
    private bool mStateEntered = true;
    private List<NetRoleInfo> mLstRoleInfo = new List<NetRoleInfo>();
    private UEServerMan mServerListMan = new UEServerMan();
    private UELoginNoticeMan mLoginNoticeMan = new UELoginNoticeMan();
    private LineList mOriginalLines = null;
    private bool mVipQueue = false;
    private int mQueueIndex = 0;
    private UEDemoPlayer mDemoPlayer = null;
    private int mDemoRoleIndex = -1;
    private Vector3 mDemoDir = Vector3.forward;

    public static UELogin Get()
    {
        if (mInstance == null)
        {
            mInstance = new UELogin();
        }

        return mInstance;
    }

    /// <summary>
    /// Drops the login with its server list, roles and keys, so that a restarted client logs in
    /// afresh.
    /// </summary>
    public static void Release()
    {
        if (mInstance != null)
        {
            mInstance.ReleaseDemoPlayer();
            mInstance = null;
        }
    }

    public UEServerMan ServerListMan
    {
        get { return mServerListMan; }
    }

    public UELoginNoticeMan LoginNoticeMan
    {
        get { return mLoginNoticeMan; }
    }

    public UELoginRoleConf LoginConf
    {
        get { return UEXmlConfigMan.GetInstance().GetConfig<UELoginRoleConf>(UEXmlConfigMan.ConfigType.LoginRole); }
    }

    public void SetLoginState(int state)
    {
        SetLoginState((LOGIN_STATE)state);
    }

    /// <summary>
    /// The state is entered on the next Tick, so a state set while the client leaves the game
    /// opens its dialog after the instance jump has closed the dialogs of the game.
    /// </summary>
    public void SetLoginState(LOGIN_STATE state)
    {
        mState = state;
        mStateEntered = false;
        UELogMan.LogMsg("UELogin.SetLoginState " + state, LoggerFile.LF_DEFAULT);
    }

    /// <summary>
    /// Entering LS_LOAD_SERVERLIST loads the list at once and sets LS_LOGIN_SELECT from inside
    /// the load, which is then entered on the following Tick.
    /// </summary>
    private void EnterState(LOGIN_STATE state)
    {
        switch (state)
        {
            case LOGIN_STATE.LS_LOAD_SERVERLIST:
                mServerListMan.StartLoadServerList();
                break;
            case LOGIN_STATE.LS_LOGIN_SELECT:
                mLoginNoticeMan.StartLoadLoginNotice();
                ShowLoginDialog();
                break;
            case LOGIN_STATE.LOGIN_PLAYERLIST:
                ShowLoginDialog();
                break;
            case LOGIN_STATE.LOGIN_CONNECT:
                StartLoginWait();
                break;
            case LOGIN_STATE.LS_SELECT:
                {
                    UIManager uiMan = UEGlobal.GetUIMan();
                    uiMan.CloseDialog<DlgLogin>();
                    uiMan.CloseDialog<DlgCreateRole>();
                    DlgSelectRole dlg = uiMan.OpenDialog<DlgSelectRole>(false);
                    if (dlg != null)
                    {
                        // The role last entered with is chosen again; 0 chooses the first one.
                        long roleId = 0;
                        long.TryParse(PlayerPrefs.GetString("selectedRoleId"), out roleId);
                        dlg.SelectRole(roleId);
                    }
                }
                break;
            case LOGIN_STATE.LS_CREATE:
                {
                    ReleaseDemoPlayer();
                    UIManager uiMan = UEGlobal.GetUIMan();
                    uiMan.CloseDialog<DlgLogin>();
                    uiMan.CloseDialog<DlgSelectRole>();
                    uiMan.OpenDialog<DlgCreateRole>(false);
                }
                break;
            default:
                break;
        }
    }

    private void ShowLoginDialog()
    {
        ReleaseDemoPlayer();
        UIManager uiMan = UEGlobal.GetUIMan();
        uiMan.CloseDialog<DlgSelectRole>();
        uiMan.CloseDialog<DlgCreateRole>();
        DlgLogin dlg = uiMan.OpenDialog<DlgLogin>(false);
        if (dlg != null)
        {
            dlg.SetServerInfo();
        }
    }

    public void Tick(uint deltime)
    {
        if (!mStateEntered)
        {
            mStateEntered = true;
            EnterState(mState);
        }

        mServerListMan.Tick();

        if (mDemoPlayer != null)
        {
            mDemoPlayer.Tick(deltime);
        }
    }

    /// <summary>
    /// In the login scene a camera rotation turns the demo player instead; param1 is the angle.
    /// </summary>
    public bool ProcessMessage(UEMsg msg)
    {
        if (msg.id != UEMsgType.MSG_CAM_ROTATE || mDemoPlayer == null)
            return false;

        mDemoDir = Quaternion.Euler(0, msg.param1, 0) * mDemoDir;
        mDemoPlayer.SetDir(mDemoDir);
        return true;
    }

    public void OnEndLoginState()
    {
        mState = LOGIN_STATE.LS_NONE;
        mStateEntered = true;
        ReleaseDemoPlayer();
        EndLoginWait();
    }

    public void StartLoginWait()
    {
        UEGlobal.GetUIMan().OpenDialog<DlgWaitingForLogin>(false);
    }

    public void EndLoginWait()
    {
        UEGlobal.GetUIMan().CloseDialog<DlgWaitingForLogin>();
    }

    /// <summary>
    /// Opens the session again after LogoutGame(RECONNECT); the handshake then selects the
    /// reconnecting role.
    /// </summary>
    public void StartReconnect()
    {
        UESession session = UEGlobal.GetSession();
        if (session == null)
            return;

        session.Open();
        StartLoginWait();
    }

    public void ClearRoleInfo()
    {
        mLstRoleInfo.Clear();
    }

    /// <summary>
    /// Roles of the role list are appended in the order they come; a newly created role goes
    /// first.
    /// </summary>
    public void AddRole(NetRoleInfo info, bool append)
    {
        if (info == null)
            return;

        for (int i = 0; i < mLstRoleInfo.Count; i++)
        {
            if (mLstRoleInfo[i].id == info.id)
            {
                mLstRoleInfo[i] = info;
                return;
            }
        }

        if (append)
            mLstRoleInfo.Add(info);
        else
            mLstRoleInfo.Insert(0, info);
    }

    /// <summary>
    /// A deleted role stays in the list as deleting until its delete time, so it can be restored.
    /// </summary>
    public void DeleteRole(long roleid, int deleteTime)
    {
        NetRoleInfo info = GetRoleInfo(roleid);
        if (info == null)
            return;

        info.status = RoleStatus.DELETING;
        info.delete_time = deleteTime;
    }

    public void UndoDeleteRole(long roleid)
    {
        NetRoleInfo info = GetRoleInfo(roleid);
        if (info == null)
            return;

        info.status = RoleStatus.NORMAL;
        info.delete_time = 0;
    }

    public NetRoleInfo GetRoleInfo(long roleid)
    {
        for (int i = 0; i < mLstRoleInfo.Count; i++)
        {
            if (mLstRoleInfo[i].id == roleid)
                return mLstRoleInfo[i];
        }

        return null;
    }

    public List<NetRoleInfo> GetRoleInfos()
    {
        return mLstRoleInfo;
    }

    /// <summary>
    /// Shows the chosen role's model where the login role config places the selected role.
    /// </summary>
    public void OnSelectDemoPlayer(int roleIndex, DemoPlayerInfo info)
    {
        if (roleIndex == mDemoRoleIndex && mDemoPlayer != null)
            return;

        ReleaseDemoPlayer();
        mDemoRoleIndex = roleIndex;
        mDemoPlayer = new UEDemoPlayer(null);
        mDemoPlayer.Init(info);

        UELoginRoleConf conf = LoginConf;
        UELoginRoleConf.SelectRoleInfo selInfo = conf == null ? null : conf.GetSelectRoleInfo();
        if (selInfo != null)
        {
            mDemoDir = selInfo.dir;
            mDemoPlayer.SetPos(selInfo.pos);
            mDemoPlayer.SetDir(mDemoDir);
        }
    }

    private void ReleaseDemoPlayer()
    {
        if (mDemoPlayer != null)
        {
            mDemoPlayer.Release();
            mDemoPlayer = null;
        }
        mDemoRoleIndex = -1;
    }

    public void SetOriginalLinesInfo(LineList lines)
    {
        mOriginalLines = lines;
    }

    public void SetLoginQueueInfo(bool vipQueue, int index)
    {
        mVipQueue = vipQueue;
        mQueueIndex = index;
        UELogMan.LogMsg("login queue: vip=" + vipQueue + " index=" + index, LoggerFile.LF_DEFAULT);
    }
}
