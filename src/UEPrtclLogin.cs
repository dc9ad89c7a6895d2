/*
 * Drives the client side of the login handshake and role management by reacting to server
 * protocols. RegisterPrtclLogin binds eleven protocol ids to static callbacks. The usual path runs
 * like this: Challenge either starts key establishment or sends an account response; KeyExchange
 * answers the key message; OnlineAnnounce records the account and zone and then asks for the role
 * list; RoleList_Re arrives one role per reply, chained by a handle, until selection or creation
 * leads to SelectRole_Re, which starts the game. The callbacks share state only through UEGlobal's
 * session, game and server-list manager and the UELogin singleton, and most end a failed step with
 * NotifyNetError or EndLoginWait.
 */
using System;
using System.Text;
using UnityEngine;

using LANRAREL;

using UEPlatform;
using BelraVex;

public class UEPrtclLogin
{
    // 将协议都注册到handler 
    //--------------------------------------------------------------------------------
    public static void RegisterPrtclLogin(LANRAREL.ProtocolHandler handler)
    {
        // A null handler registers nothing.
        if (handler == null)
        {
            return;
        }

        handler.RegisterHandler((int)LANRAREL.Protocols.PROTOCOL_Challenge,
            new LANRAREL.HandlerStub(On_Protocol_Challenge, (int)LANRAREL.IO.Manager.HandlerList.Session));
        handler.RegisterHandler((int)LANRAREL.Protocols.PROTOCOL_KeyExchange,
            new LANRAREL.HandlerStub(On_Protocol_KeyExchange, (int)LANRAREL.IO.Manager.HandlerList.Session));
        handler.RegisterHandler((int)LANRAREL.Protocols.PROTOCOL_OnlineAnnounce, 
            new LANRAREL.HandlerStub(On_Protocol_OnlineAnnounce, (int)LANRAREL.IO.Manager.HandlerList.Session));
        // Role list, line list and queue info go in HandlerList.None, while every other login
        // protocol here uses the Session list.
        handler.RegisterHandler((int)LANRAREL.Protocols.PROTOCOL_ROLELIST,
            new LANRAREL.HandlerStub(On_Protocol_RoleList_Re, (int)LANRAREL.IO.Manager.HandlerList.None));
        handler.RegisterHandler((int)LANRAREL.Protocols.PROTOCOL_ENTERRETURNSERVERRE,
           new LANRAREL.HandlerStub(On_Protocol_EnterReturnServerRe, (int)LANRAREL.IO.Manager.HandlerList.Session));
        handler.RegisterHandler((int)LANRAREL.Protocols.PROTOCOL_SELECTROLE,
            new LANRAREL.HandlerStub(On_Protocol_SelectRole_Re, (int)LANRAREL.IO.Manager.HandlerList.Session));
        handler.RegisterHandler((int)LANRAREL.Protocols.PROTOCOL_CREATEROLE,
            new LANRAREL.HandlerStub(On_Protocol_CreateRole_Re, (int)LANRAREL.IO.Manager.HandlerList.Session));
        handler.RegisterHandler((int)LANRAREL.Protocols.PROTOCOL_DELETEROLE,
            new LANRAREL.HandlerStub(On_Protocol_DeleteRole_Re, (int)LANRAREL.IO.Manager.HandlerList.Session));
        handler.RegisterHandler((int)LANRAREL.Protocols.PROTOCOL_LINELIST,
           new LANRAREL.HandlerStub(On_Protocol_LineList, (int)LANRAREL.IO.Manager.HandlerList.None));
        // 撤销删除角色
        handler.RegisterHandler((int)LANRAREL.Protocols.PROTOCOL_UNDODELETE,
            new LANRAREL.HandlerStub(On_Protocol_UndoDeleteRole_Re, (int)LANRAREL.IO.Manager.HandlerList.Session));
        // 排队信息
        handler.RegisterHandler((int)LANRAREL.Protocols.PROTOCOL_QUEUEINFO,
            new LANRAREL.HandlerStub(On_Protocol_QueueInfo, (int)LANRAREL.IO.Manager.HandlerList.None));
    }

    //--------------------------------------------------------------------------------
    private static int On_Protocol_Challenge(LANRAREL.Protocol protocol)
    {
        BelraVex.UELogMan.LogMsg("NET - protocol challenge", BelraVex.LoggerFile.LF_DEFAULT);

        UESession Session = UEGlobal.GetSession();
        UEGame game = UEGlobal.GetGame();
        // Without a game or a session the login wait is ended and 1 is returned, before anything
        // is read from the message.
        if (game == null || Session == null)
        {
            UELogin.Get().EndLoginWait();
            return 1;
        }

        BelraVex.UELogMan.LogMsg("NET - protocol challenge,game.OnlineType =" + game.OnlineType);
        // Any online type other than NORMAL_LOCAL skips the account response and starts key
        // establishment instead.
        if (UEGame.ONLINE_TYPE.NORMAL_LOCAL != game.OnlineType)
        {
            // The overtime check is switched off with DoOvertimeCheck(false, 0, 0) on both
            // branches before any reply is sent.
            Session.DoOvertimeCheck(false, 0, 0);

            // The net manager is marked as in key exchange before Key_Establish; OnlineAnnounce
            // later calls SetOutKeyExchange on its reconnect path.
            Session.NetManager.SetInKeyExchange();

            UEC2SDlv.Key_Establish();
        }
        else
        {
            // Without a channel SDK, the account name and password must both be non-empty. If
            // either is missing, the session is closed, the wait ends and 0 is returned with no
            // response sent.
            if (!UEGlobal.IsUseChannelSDK())
            {
                if (Session.AccountName == null || Session.AccountName.Length == 0
                    || Session.Password == null || Session.Password.Length == 0)
                {
                    Session.Close();
                    UELogin.Get().EndLoginWait();
                    return 0;
                }
            }

            Session.DoOvertimeCheck(false, 0, 0);

            LANRAREL.Challenge msg = (LANRAREL.Challenge)protocol;
            // Server time and timezone bias are applied before the version check, so they are set
            // even when the check then rejects the connection.
            game.SetServerTime(msg.server_time, msg.timezone_bias, -1, -1, -1);

            // 执行版本检查
            if (!UEPlatform.Platform.IgnoreVersionCheck && msg.version > 220u)
            {
                // Rejection happens only when the server's version is greater than 220 and the
                // platform does not ignore version checks. For example, server 221 closes the
                // session, while 220 or lower continues.
                string strError = string.Format("CodeVersionError: client-{0}, server-:{1}", 220u, msg.version);
                BelraVex.UELogMan.LogError(strError, BelraVex.LoggerFile.LF_DEFAULT);

                Session.Close();
                UELogin.Get().EndLoginWait();

                // The popup's OK callback logs out back to the login screen. The handler returns
                // right after showing it, so no response is sent.
                UEGlobal.PopupMsgBox(DlgMsgBox.MB_STYLE.OK
                     , UEGlobal.GetString("CLIENT_VERSION_OLD")
                     , string.Empty
                     , delegate(DlgMsgBox.MB_BUTTON whickBtn, System.Object param1, System.Object param2, System.Object param3)
                     {
                         if (whickBtn == DlgMsgBox.MB_BUTTON.OK)
                         {
                             UEMainFrame.Get().LogoutGame(UEMainFrame.LOGOUT_TYPE.BACKLOGIN);
                         }
                     }
                     );
                return 0;
            }

            DataMan _dataMan = UEGlobal.GetDataMan();
            UETaskMan _taskMan = UEGlobal.GetTaskMan();
            // The server and local data and task versions are only logged, and a mismatch does not
            // block login.
            if (_dataMan != null && _taskMan != null)
            {
                string strLog = string.Format("ServerVersion: data_struct-{0}, data_data-{1}, task_struct-{2}, task_data-{3} ",
                    msg.data_struct_version, msg.data_data_version, msg.task_struct_version, msg.task_data_version);
                BelraVex.UELogMan.LogMsg(strLog, BelraVex.LoggerFile.LF_DEFAULT);

                strLog = string.Format("LocalVersion: data_struct-{0}, data_data-{1}, task_struct-{2}, task_data-{3} ",
                    _dataMan.version, _dataMan.dataVersion, _taskMan.version, _taskMan.dataVersion);
                BelraVex.UELogMan.LogMsg(strLog, BelraVex.LoggerFile.LF_DEFAULT);
            }

            // func_mask is stored in the function-switch singleton before the 3D-touch setting is
            // read from its FUNC_OPEN_3DTOUCH bit, and that setting is loaded only when a config
            // object exists.
            UEFunctionSwtich.Get().FuncMask = (ulong)msg.func_mask;
            if (UEGlobal.GetConfig() != null)
            {
                bool is3Dtouch = UEFunctionSwtich.Get().CheckFuncSwitch(UEFunctionSwtich.FUNC_TYPE.FUNC_OPEN_3DTOUCH);
                UEGlobal.GetConfig().Load3Dtouch(is3Dtouch);
            }

            // Two response forms exist: a CommonResponse carrying SDK credentials and device
            // details when a channel SDK is used, and otherwise a plain Response built from the
            // account name, password and challenge nonce.
            if (UEGlobal.IsUseChannelSDK())
            {
                LANRAREL.CommonResponse resCommon = new LANRAREL.CommonResponse();
                int iChannelID = 0;

                // If the SDK channel id is not a valid integer, an error is logged and channel_id
                // stays 0, because TryParse sets its out value to 0 on failure; the login message
                // is still sent.
                if( !int.TryParse(SDKMan.GetInstance().GetChannelID(),out iChannelID ) )
                {
                    UELogMan.LogError("sdk channelId error , id = " + SDKMan.GetInstance().GetChannelID(), LoggerFile.LF_DEFAULT);
                }

                resCommon.channel_id = iChannelID;
                resCommon.uid = new LANRAREL.Common.Octets(SDKMan.GetInstance().uid);
                resCommon.token = new LANRAREL.Common.Octets(SDKMan.GetInstance().token);
                resCommon.device = new LANRAREL.Common.Octets(UEPlatformUtil.Get().GetDeviceName());
                resCommon.os_info = new LANRAREL.Common.Octets(UEPlatformUtil.Get().GetOS());
                resCommon.mac = new LANRAREL.Common.Octets(UEPlatformUtil.Get().GetMac());

                resCommon.device_token = new LANRAREL.Common.Octets(SDKMan.GetInstance().GetLoginDeviceToken());
                resCommon.provider_type = new LANRAREL.Common.Octets(SDKMan.GetInstance().GetLineProviderType());
                resCommon.provider_key = new LANRAREL.Common.Octets(SDKMan.GetInstance().GetLineProviderKey());
                resCommon.app_id = new LANRAREL.Common.Octets(UEDistrictConf.GetLoginApplicationID());
                resCommon.time_stamp = new LANRAREL.Common.Octets(SDKMan.GetInstance().TimeStamp);

                UELogMan.LogMsg("send login message", LoggerFile.LF_DEFAULT);
                Session.SendNetData(resCommon);
            }
            else
            {
                LANRAREL.Response response = new LANRAREL.Response();
                // SetupResponse fills the response by reference from the account name, password
                // and the challenge's nonce.
                Session.NetManager.SetupResponse(ref response,
                    new LANRAREL.Common.Octets(Session.AccountName),
                    new LANRAREL.Common.Octets(Session.Password), msg.nonce);


                // mac is set to a fixed literal after SetupResponse has run.
                response.mac = new LANRAREL.Common.Octets("DEVICE IDENTIFY");

                Session.SendNetData(response);
            }
        }

        return 0;
    }

    //--------------------------------------------------------------------------------
    private static int On_Protocol_KeyExchange(LANRAREL.Protocol protocol)
    {
        BelraVex.UELogMan.LogMsg("NET - protocol keyexchange", BelraVex.LoggerFile.LF_DEFAULT);

        UESession Session = UEGlobal.GetSession();
        if (Session == null)
        {
            UELogin.Get().EndLoginWait();
            return 1;
        }

        // SetupKeyExchange fills the received message in place, passing UELogin's osKey and isKey
        // fields by reference, and the same object is then sent back to the server.
        LANRAREL.KeyExchange _protocol = (LANRAREL.KeyExchange)protocol;
        Session.NetManager.SetupKeyExchange(ref _protocol,
            ref UELogin.Get().osKey, ref UELogin.Get().isKey);

        Session.SendNetData(_protocol);

        return 0;
    }

    //--------------------------------------------------------------------------------
    private static int On_Protocol_OnlineAnnounce(LANRAREL.Protocol protocol)
    {
        BelraVex.UELogMan.LogMsg("NET - protocol online announce", BelraVex.LoggerFile.LF_DEFAULT);
        // The login-success breakpoint is recorded before the session null check, so it is
        // reported even when the handler then returns 1.
        SDKMan.GetInstance().DataBreakPoint("Game_Game_Login_Success");

        UESession Session = UEGlobal.GetSession();
        if (Session == null)
        {
            UELogin.Get().EndLoginWait();
            return 1;
        }

        LANRAREL.OnlineAnnounce _protocol = (LANRAREL.OnlineAnnounce)protocol;
        // The account id is kept as a string; RoleList_Re later wraps Session.AccountID in Octets
        // for its follow-up requests.
        Session.AccountID = _protocol.accountid.ToString();

        Session.NetManager.idZone = _protocol.cluster_id;
        // The cluster id becomes the zone id, and the session moves to State_SelectRoleClient
        // before either branch below sends anything.
        Session.NetManager.ChangeState(Session.NetManager.session, StateDef.State_SelectRoleClient);

        UEGame game = UEGlobal.GetGame();
        UEMainFrame mainFrame = UEMainFrame.Get();
        if (game != null && mainFrame != null
            && UEMainFrame.CLIENT_STATE.RECONNECT == mainFrame.ClientState
            && UEGame.ONLINE_TYPE.NORMAL_LOCAL != game.OnlineType)
        {
            Session.NetManager.SetOutKeyExchange();
            UEC2SDlv.SelectRole(game.reconnectInfo.roleId, 0, game.reconnectInfo.flag);
        }
        else
        {
            // Otherwise the first role-list request is sent with handle -1 and uclient_sid 0;
            // RoleList_Re then keeps the exchange going reply by reply.
            LANRAREL.RoleList _proList = new LANRAREL.RoleList();
            _proList.accountid = _protocol.accountid;
            _proList.uclient_sid = 0;
            _proList.handle = -1;
            Session.SendNetData(_proList);
        }

        return 0;
    }

    //--------------------------------------------------------------------------------
    private static int On_Protocol_RoleList_Re(LANRAREL.Protocol protocol)
    {
        BelraVex.UELogMan.LogMsg("NET - protocol rolelist_re", BelraVex.LoggerFile.LF_DEFAULT);


        UEGame game = UEGlobal.GetGame();
        UEGameRun gameRun = UEGlobal.GetGameRun();
        UESession Session = UEGlobal.GetSession();
        UELogin login = UELogin.Get();

        if (game == null || gameRun == null || Session == null || login == null)
        {
            UELogin.Get().EndLoginWait();
            return 1;
        }

        LANRAREL.RoleList_Re _protocol = (LANRAREL.RoleList_Re)protocol;

        UEServerMan svrMan = UEGlobal.GetServerListMan();
        if(null != svrMan)
        {
            // Only is_returncs equal to 1 marks a return server, and the role-creation begin and
            // end values are copied as they are.
            svrMan.IsReturnServer = _protocol.is_returncs == 1;
            svrMan.Createrolebegin = _protocol.createrolebegin;
            svrMan.Createroleend = _protocol.createroleend;
        }

        string strAccountID = _protocol.accountid.ToString();

        // In the line-change branch the role list is fetched again. Only the role whose id matches
        // ChangeCharID becomes SelRoleInfo, and requests continue while the handle is not -1. On
        // the final reply, CurLineID is set to ChangeLineID, the role id is saved under
        // "selectedRoleId" and that role is selected on the new line.
        if (UEGlobal.GetServerListMan().ChangeLine)
        {
            NET_ERROR ret = (NET_ERROR)_protocol.result;

            if (ret != NET_ERROR.ERR_SUCCESS)
            {
                UEGlobal.NotifyNetError(ret, true);
                return 0;
            }

            if (_protocol.roleinfo.id == UEGlobal.GetServerListMan().ChangeCharID)
            {
                gameRun.SelRoleInfo = _protocol.roleinfo;
            }

            if (_protocol.handle != -1)
            {
                LANRAREL.RoleList _proList = new LANRAREL.RoleList();
                _proList.accountid = new LANRAREL.Common.Octets(Session.AccountID);
                _proList.uclient_sid = 0;
                _proList.handle = _protocol.handle;
                Session.SendNetData(_proList);
            }
            else
            {
                int iLineID = UEGlobal.GetServerListMan().ChangeLineID;
                UEGlobal.GetServerListMan().CurLineID = iLineID;

                PlayerPrefs.SetString("selectedRoleId", UEGlobal.GetServerListMan().ChangeCharID.ToString());
                UEC2SDlv.SelectRole(UEGlobal.GetServerListMan().ChangeCharID, iLineID, 0);
            }
        }
        else
        {
            NET_ERROR ret = (NET_ERROR)_protocol.result;
            if (ret != NET_ERROR.ERR_SUCCESS)
            {
                UEGlobal.NotifyNetError(ret, true);
                return 0;
            }

            SDKMan.GetInstance().LineSequentialEvent("GAME_LOGIN_E", "INFLOW_SEQUENTIAL");

            // In a normal login, each reply carries one role plus the handle to echo back for the
            // next one, and a reply with handle 0 first clears the cached roles and notification
            // timers. For example, replies with handles 0, 7 and -1 add two roles, because the
            // roleinfo in the -1 reply is not added.
            if (_protocol.handle != -1)
            {
                if (_protocol.handle == 0)
                {
                    login.ClearRoleInfo();
                    UELocalNotify.Get().ClearRoleTimeInfo();
                }

                login.AddRole(_protocol.roleinfo, true);

                LANRAREL.RoleList _proList = new LANRAREL.RoleList();
                _proList.accountid = new LANRAREL.Common.Octets(Session.AccountID);
                _proList.uclient_sid = 0;
                _proList.handle = _protocol.handle;
                Session.SendNetData(_proList);

                // 记录最新的定时器信息
                if (_protocol.roleinfo.rename_time > 0)
                {
                    UELocalNotify.Get().AddRoleCreateTimeInfo(
                        _protocol.roleinfo.id, _protocol.roleinfo.name.getString("UNICODE"), _protocol.roleinfo.create_time);
                }
            }
            else
            {
                // On the final reply the wait ends. A reconnect reselects the saved role unless
                // the game is OFFLINE; otherwise an empty role list leads to the create screen and
                // any roles lead to the select screen.
                UEMainFrame mainFrame = UEMainFrame.Get();
                UELogin.Get().EndLoginWait();

                bool bReconnect = false;
                if (game != null && mainFrame != null 
                    && UEMainFrame.CLIENT_STATE.RECONNECT == mainFrame.ClientState)
                {
                    bReconnect = true;
                }

                if (bReconnect)
                {
                    //断线重连服务器，自动重连
                    if (UEGame.ONLINE_TYPE.OFFLINE != game.OnlineType)
                    {
                        UEC2SDlv.SelectRole(game.reconnectInfo.roleId, 0, game.reconnectInfo.flag);
                    }
                }
                else
                {
                    if (login.GetRoleInfos() == null || 0 == login.GetRoleInfos().Count)
                    {
                        UELogin.Get().SetLoginState(UELogin.LOGIN_STATE.LS_CREATE);
                    }
                    else
                    {
                        UELogin.Get().SetLoginState(UELogin.LOGIN_STATE.LS_SELECT);
                    }
                }
            }
        }
        return 0;
    }

    //--------------------------------------------------------------------------------
    private static int On_Protocol_EnterReturnServerRe(LANRAREL.Protocol protocol)
    {
        LANRAREL.EnterReturnServer_Re _protocol = (LANRAREL.EnterReturnServer_Re)protocol;

        if(_protocol != null)
        {
            string strPopMsg = null;

            bool bOutTime = false;
            bool bRoleErr = false;
            //时间
            if (_protocol.singularity > 0)
            {
                bOutTime= true;
            }

            //等级
            if (_protocol.rolelevel > 0)
            {
                bRoleErr = true;
            }

            string strTime = null;
            if(bOutTime)
            {
                // The singularity value is turned into a date through MakeTime and shown in
                // yyyy/MM/dd form.
                strTime = UETimeUtil.MakeTime(_protocol.singularity, DateTimeKind.Unspecified).ToString("yyyy/MM/dd");
            }

            // The message is picked by which limit is set: both use ENTER_RETURNSERVER_ERR with
            // the level and then the date, and each alone uses its ONLY variant. For example,
            // rolelevel 30 with singularity 0 gives ONLYLEVEL with 30. When both are 0, nothing is
            // shown.
            if (bOutTime || bRoleErr)
            {
                if (bOutTime && bRoleErr == true)
                {
                    strPopMsg = string.Format(UEGlobal.GetString("ENTER_RETURNSERVER_ERR"),_protocol.rolelevel, strTime);
                }
                else if(bOutTime)
                {
                    strPopMsg = string.Format(UEGlobal.GetString("ENTER_RETURNSERVER_ERR_ONLYTIME"), strTime);
                }
                else if(bRoleErr)
                {
                    strPopMsg = string.Format(UEGlobal.GetString("ENTER_RETURNSERVER_ERR_ONLYLEVEL"), _protocol.rolelevel);
                }

                // The OK button uses the ENTER_RETURNSERVER_CREATE label, and pressing it logs out
                // back to the login screen.
                string strOkLable = UEGlobal.GetString("ENTER_RETURNSERVER_CREATE");

                UELogin.Get().EndLoginWait();
                UEGlobal.PopupMsgBox(DlgMsgBox.MB_STYLE.OK
                       , strPopMsg
                       , strOkLable
                       , delegate(DlgMsgBox.MB_BUTTON whickBtn, System.Object param1, System.Object param2, System.Object param3)
                       {
                           if (whickBtn == DlgMsgBox.MB_BUTTON.OK)
                           {
                               UEMainFrame.Get().LogoutGame(UEMainFrame.LOGOUT_TYPE.BACKLOGIN);
                           }
                       }
                       );
            }
        }
        return 0;
    }

    //--------------------------------------------------------------------------------
    private static int On_Protocol_SelectRole_Re(LANRAREL.Protocol protocol)
    {
        UEGame game = UEGlobal.GetGame();
        UEGameRun gameRun = UEGlobal.GetGameRun();
        UESession Session = UEGlobal.GetSession();
        // A missing game, game run or session makes the handler return 1 without touching the
        // login wait.
        if (game == null
            || gameRun == null
            || Session == null)
        {
            return 1;
        }

        LANRAREL.SelectRole_Re _protocol = (LANRAREL.SelectRole_Re)protocol;

        BelraVex.UELogMan.LogMsg("NET - protocol selectrole_re,selrole_re.erro=" + (NET_ERROR)_protocol.result, BelraVex.LoggerFile.LF_DEFAULT);

        NET_ERROR ret = (NET_ERROR)_protocol.result;

        // There are three outcomes: success starts the game, ERR_ROLE_FORBID keeps the session
        // open, and every other result closes the session.
        switch ((NET_ERROR)_protocol.result)
        {
            case LANRAREL.NET_ERROR.ERR_SUCCESS:
                {
                    // On success, CurLineID is set from the reply, the server id is reported to
                    // the SDK using the already selected role, the voice service logs in with
                    // CharacterID, and StartGame receives the world id and the start position
                    // built from x, y and z.
                    UEGlobal.GetServerListMan().CurLineID = _protocol.line_id;

                    UEServerMan svrMan = UEGlobal.GetServerListMan();
                    if (null != svrMan)
                    {
                        SDKMan.GetInstance().ReportServerID(svrMan.SelectInfo.ServerClusterId, gameRun.SelRoleInfo.id, gameRun.SelRoleInfo.name.getString("UNICODE"));
                    }

                    BelraVex.UELogMan.LogWarning("Start game 1");
                    Vector3 start_pos = new Vector3(_protocol.x, _protocol.y, _protocol.z);
                    YunvaMan._instance.CPLogin(Session.CharacterID.ToString());
                    UEMainFrame.Get().StartGame(_protocol.world_tid, start_pos);
                    break;
                }
            case LANRAREL.NET_ERROR.ERR_ROLE_FORBID:
                {
                    // For a forbidden role the error is shown with false and the select dialog's
                    // enter-game control is shown again, while the session stays open.
                    UEGlobal.NotifyNetError(ret, false);
                    DlgSelectRole dlgSelRole = UEGlobal.GetUIMan().GetDialog<DlgSelectRole>();
                    if (dlgSelRole != null && dlgSelRole._enterGame != null)
                    {
                        dlgSelRole._enterGame.Show();
                    }
                    break;
                }
            default:
                {
                    UESession Session_1 = UEGlobal.GetSession();
                    if (Session_1 != null)
                    {
                        // For any other error the session is closed first, then the error is shown
                        // with true.
                        Session_1.Close();
                    }
                    UEGlobal.NotifyNetError(ret, true);
                    break;
                }
        }
        return 0;
    }

    //--------------------------------------------------------------------------------
    private static int On_Protocol_CreateRole_Re(LANRAREL.Protocol protocol)
    {
        BelraVex.UELogMan.LogMsg("NET - protocol createrole_re", BelraVex.LoggerFile.LF_DEFAULT);

        UEGameRun gameRun = UEGlobal.GetGameRun();
        UESession Session = UEGlobal.GetSession();
        UELogin login = UELogin.Get();

        // Missing game run, session or login returns 1 before the message is read.
        if (gameRun == null || Session == null || login == null)
        {
            return 1;
        }

        LANRAREL.CreateRole_Re _protocol = (LANRAREL.CreateRole_Re)protocol;

        NET_ERROR ret = (NET_ERROR)_protocol.result;
        if (ret != NET_ERROR.ERR_SUCCESS)
        {
            UEGlobal.NotifyNetError(ret, true);
            BelraVex.UELogMan.LogError("On_Protocol_CreateRole_Re, Failed to crate role! " + _protocol.result, BelraVex.LoggerFile.LF_DEFAULT);

            return 0;
        }

        if (_protocol.roleinfo != null)
        {
            login.AddRole(_protocol.roleinfo, false);

            gameRun.SelRoleInfo = _protocol.roleinfo;
            PlayerPrefs.SetString("selectedRoleId", gameRun.SelRoleInfo.id.ToString());
            UEC2SDlv.SelectRole(gameRun.SelRoleInfo.id, 0, 0);

            // The Russia-district analytics task and the channel SDK reports run only after
            // SelectRole has already been sent.
            if (UEDistrictConf.IsRussiaSelectRole())
            {
                SDKMan.GetInstance().SelectRoleAnalyticsTask();
            }

            if (UEGlobal.IsUseChannelSDK())
            {
                SDKMan.GetInstance().LoginRoleInfo(RoleInfoSendType.CREATE_NEW_ROLE
                    , gameRun.SelRoleInfo.id
                    , UEDataUtil.UnmarshalString(gameRun.SelRoleInfo.name)
                    , gameRun.SelRoleInfo.level
                    , gameRun.SelRoleInfo.league_id);

                UEGrowthyMan.SendUserCharInfo(GROWTHY_USERCHAR_STAT.OWN);
            }
        }

        return 0;
    }

    //--------------------------------------------------------------------------------
    private static int On_Protocol_DeleteRole_Re(LANRAREL.Protocol protocol)
    {
        BelraVex.UELogMan.LogMsg("NET - On_Protocol_DeleteRole_Re", BelraVex.LoggerFile.LF_DEFAULT);

        UESession Session = UEGlobal.GetSession();

        LANRAREL.DeleteRole_Re _protocol = (LANRAREL.DeleteRole_Re)protocol;

        NET_ERROR ret = (NET_ERROR)_protocol.result;
        if (ret != NET_ERROR.ERR_SUCCESS)
        {
            UEGlobal.NotifyNetError(ret, true);
            BelraVex.UELogMan.LogError("On_Protocol_CreateRole_Re, Failed to delete role!", BelraVex.LoggerFile.LF_DEFAULT);

            return 0;
        }

        UELogin login = UELogin.Get();
        // The deletion is applied with the server's delete_time. The login screen is then
        // recomputed, going to create when no roles remain and to select otherwise.
        login.DeleteRole(_protocol.roleid, _protocol.delete_time);

        if (login.GetRoleInfos() == null || 0 == login.GetRoleInfos().Count)
        {
            UELogin.Get().SetLoginState(UELogin.LOGIN_STATE.LS_CREATE);
        }
        else
        {
            UELogin.Get().SetLoginState(UELogin.LOGIN_STATE.LS_SELECT);
        }

        // The delete statistic is sent whether or not a channel SDK is in use, unlike the
        // create-path report.
        UEGrowthyMan.SendUserCharInfo(GROWTHY_USERCHAR_STAT.DELETE);

        return 0;
    }

    //--------------------------------------------------------------------------------
    private static int On_Protocol_UndoDeleteRole_Re(LANRAREL.Protocol protocol)
    {
        UESession Session = UEGlobal.GetSession();

        LANRAREL.UndoDeleteRole_Re _protocol = (LANRAREL.UndoDeleteRole_Re)protocol;

        NET_ERROR ret = (NET_ERROR)_protocol.result;
        if (ret != NET_ERROR.ERR_SUCCESS)
        {
            UEGlobal.NotifyNetError(ret, true);
            BelraVex.UELogMan.LogError("On_Protocol_UndoDeleteRole_Re failed!", BelraVex.LoggerFile.LF_DEFAULT);

            return 0;
        }

        UELogin login = UELogin.Get();
        // After the role is restored, the same create-or-select choice is made from the updated
        // role list.
        login.UndoDeleteRole(_protocol.roleid);

        if (login.GetRoleInfos() == null || 0 == login.GetRoleInfos().Count)
        {
            UELogin.Get().SetLoginState(UELogin.LOGIN_STATE.LS_CREATE);
        }
        else
        {
            UELogin.Get().SetLoginState(UELogin.LOGIN_STATE.LS_SELECT);
        }

        return 0;
    }

    //--------------------------------------------------------------------------------
    static int On_Protocol_LineList(LANRAREL.Protocol protocol)
    {
        BelraVex.UELogMan.LogMsg("On_Protocol_LineList", BelraVex.LoggerFile.LF_DEFAULT);

        LANRAREL.LineList lineList = (LANRAREL.LineList)protocol;

        // The raw line list is stored first, and the map dialog is refreshed only while it is
        // shown.
        UELogin.Get().SetOriginalLinesInfo(lineList);

        // 刷新地图界面线
        DlgMap dlgMap = UEGlobal.GetUIMan().GetDialog<DlgMap>();
        if (null != dlgMap && dlgMap.IsShow())
        {
            dlgMap.RefreshLine(lineList.linelist);
        }

        // An empty LineList_Re is sent back as acknowledgement, and only when a session exists.
        LANRAREL.LineList_Re Re = new LANRAREL.LineList_Re();
        UESession Session = UEGlobal.GetSession();
        if (Session != null)
        {
            Session.SendNetData(Re);
        }
        return 0;
    }

    //--------------------------------------------------------------------------------
    static int On_Protocol_QueueInfo(LANRAREL.Protocol protocol)
    {
        BelraVex.UELogMan.LogMsg("On_Protocol_QueueInfo", BelraVex.LoggerFile.LF_DEFAULT);

        LANRAREL.QueueInfo info = (LANRAREL.QueueInfo)protocol;

        // Any nonzero vip_queue is passed as true, along with the queue index as received.
        UELogin.Get().SetLoginQueueInfo(info.vip_queue != 0 ? true : false, info.index);

        return 0;
    }
}
