/*
 * Handles the server's marriage messages. RegisterPrtclMarry maps seven protocol types to the
 * static handlers below, all in EXEC_IMM mode. The couple-info sync writes the spouse id and
 * marriage state onto the host player, and onto the spouse if present. It stores the couple record
 * on the host marriage object and picks a UI update from the handle reason. The engagement and
 * marriage request notifications are added to the session with AddRPC, and the returned id is
 * passed into their dialog. The reply handlers show failure text and close or update dialogs.
 */
using UnityEngine;
using LANRAREL;
using BelraVex;

/// <summary>
/// 婚姻系统的协议的处理
/// </summary>
public class UEPrtclMarry {
    /// <summary>
    /// Values count up from 1, so MARRY_HANDLE_MAIL is 13. MARRY_HANDLE_PROF_CHANGE is set to 15,
    /// so no member has 14. The handle sent in the couple-info sync is cast to this type.
    /// </summary>
    private enum COUPLE_HANDLE{
        MARRY_HANDLE_ENGAGE = 1,// 发起求婚
        MARRY_HANDLE_REMOVE_ENGAGEMENT, // 解除婚约
        MARRY_HANDLE_RECOVER_ENGAGEMENT, // 恢复婚约
        MARRY_HANDLE_CONFIRM_REMOVE_ENGAGEMENT, // 确认解除
        MARRY_HANDLE_SELECT_WEDDING, //选择婚宴	
        MARRY_HANDLE_LOGIN_ON, //登录Online	
        MARRY_HANDLE_MARRY, //结婚	
        MARRY_HANDLE_LEVEL_CHG, //我的情侣等级产生变化	
        MARRY_HANDLE_NAME_CHG, //情侣更名 | 改性别	
        MARRY_HANDLE_DIVORCE, //离婚
        MARRY_HANDLE_RECOVER_MARRY, //撤消离婚
        MARRY_HANDLE_CONFIRM_DIVORCE, //确认离婚
        MARRY_HANDLE_MAIL, //发送邮件要求结婚保证书
        MARRY_HANDLE_PROF_CHANGE = 15, //职业更替
    };

    #region  Protocol
    /// <summary>
    /// 婚姻信息同步
    /// </summary>
    static int On_Protocol_CoupleInfo(LANRAREL.Protocol protocol)
    {
        LANRAREL.SyncCoupleInfoToClient realCoupleData = protocol as LANRAREL.SyncCoupleInfoToClient;
        // Reasons without a branch below get only the state sync, with no UI change. These are
        // LOGIN_ON, LEVEL_CHG, NAME_CHG and any value outside the enum.
        COUPLE_HANDLE reason = (COUPLE_HANDLE)realCoupleData.handle;
        UELogMan.LogError("#####SYNCCOUPLEINFOTOCLIENT 同步婚姻信息 reason=" + realCoupleData.handle + "     marryState=" + realCoupleData.member.marry_status);

        //对齐两个玩家的婚姻信息
        long hostId = UEGlobal.GetHostPlayerID();
        // If the host is neither husband nor wife, spouseId stays 0 and the name stays empty, and
        // the else-player lookup below is made with id 0.
        long spouseId = 0;
        string SpouseName = string.Empty;
        // Finds which side of the couple the host is by comparing ids. The other side's name is
        // decoded with the "UNICODE" encoding.
        if(hostId == realCoupleData.member.husband){
            spouseId = realCoupleData.member.wife;
            SpouseName = realCoupleData.member.wife_name.getString("UNICODE");
            UELogMan.LogError("#####SYNCCOUPLEINFOTOCLIENT wifeName=" + SpouseName);
        }else if(hostId == realCoupleData.member.wife){
            spouseId = realCoupleData.member.husband;
            SpouseName = realCoupleData.member.husband_name.getString("UNICODE");
            UELogMan.LogError("#####SYNCCOUPLEINFOTOCLIENT husbandName=" + SpouseName);
        }

        UEHostPlayer mainHost = UEGlobal.GetHostPlayer();
        if (mainHost != null)
        {
            mainHost.SpouseId = spouseId;
            mainHost.MarriageState = (UEPlayerDef.MARRIAGE_STATE)realCoupleData.member.marry_status;
        }
        // The spouse is updated only if it exists as an else-player on this client. It gets the
        // host as its spouse and the same status.
        UEElsePlayer spouseHost = UEGlobal.GetElsePlayer(spouseId);
        if (spouseHost != null)
        {
            spouseHost.SpouseId = hostId;
            spouseHost.MarriageState = (UEPlayerDef.MARRIAGE_STATE)realCoupleData.member.marry_status;
        }

        UEHostMarry hostMarry = UEGlobal.GetHostMerry();
        if (hostMarry != null)
        {
            // CoupleInfo is replaced before the reason branches. Checks such as remove_eng_sponser
            // and divorce_sponser therefore read this sync's data.
            hostMarry.CoupleInfo = realCoupleData.member;
        }

        if (reason == COUPLE_HANDLE.MARRY_HANDLE_ENGAGE)
        {
            // The engagement reason opens the engagement dialog instead of only fetching an open
            // one, and passes it the spouse id.
            DlgMarryEngaged dlg = UEGlobal.GetUIMan().OpenDialog<DlgMarryEngaged>();
            if (dlg != null)
            {
                dlg.EngageSuccess(spouseId);
            }
        }
        else if (reason == COUPLE_HANDLE.MARRY_HANDLE_REMOVE_ENGAGEMENT)
        {
            DlgMarriageInfoEngagedWedding dlg = UEGlobal.GetUIMan().GetDialog<DlgMarriageInfoEngagedWedding>();
            if (dlg != null)
            {
                dlg.Refresh();
            }

            // If the host started the removal, the sender text is shown; otherwise the receiver
            // text is shown.
            if (hostMarry.CoupleInfo.remove_eng_sponser == UEGlobal.GetHostPlayerID())
                UEGlobal.ShowNotify(UEGlobal.GetString("ENGAGE_REMOVE_ENGAGE_SENDER"));
            else
                UEGlobal.ShowNotify(UEGlobal.GetString("ENGAGE_REMOVE_ENGAGE_REC"));
        }
        else if (reason == COUPLE_HANDLE.MARRY_HANDLE_RECOVER_ENGAGEMENT)
        {
            DlgMarriageInfoEngagedWedding dlg = UEGlobal.GetUIMan().GetDialog<DlgMarriageInfoEngagedWedding>();
            if (dlg != null)
            {
                dlg.Refresh();
            }
            UEGlobal.ShowNotify(UEGlobal.GetString("ENGAGE_REMOVE_RECOVER"));
        }
        else if (reason == COUPLE_HANDLE.MARRY_HANDLE_CONFIRM_REMOVE_ENGAGEMENT)
        {
            UEGlobal.GetUIMan().CloseDialog<DlgMarriageInfoEngagedMain>();
            UEGlobal.ShowNotify(UEGlobal.GetString("ENGAGE_REMOVE_CONFIRM"));
        }
        else if (reason == COUPLE_HANDLE.MARRY_HANDLE_SELECT_WEDDING)
        {
            DlgMarriageInfoEngagedWedding dlg = UEGlobal.GetUIMan().GetDialog<DlgMarriageInfoEngagedWedding>();
            if (dlg != null)
            {
                dlg.Refresh();
            }
        }
        else if (reason == COUPLE_HANDLE.MARRY_HANDLE_MARRY)
        {
            UEGlobal.GetUIMan().CloseDialog<DlgMarriageInfoEngagedMain>();
            UEGlobal.GetUIMan().CloseDialog<DlgMarriageOpenReady>();
            UEGlobal.ShowNotify(UEGlobal.GetString("MARRY_OK"));
        }
        else if (reason == COUPLE_HANDLE.MARRY_HANDLE_DIVORCE)
        {
            // A divorce opens the marriage info dialog, while recovering the marriage only
            // refreshes it if it is already open.
            DlgMarriageInfo dlg = UEGlobal.GetUIMan().OpenDialog<DlgMarriageInfo>();
            if (dlg != null)
            {
                dlg.RefreshMarryState();
            }
            // Same choice as for removing the engagement: the host as sponsor gets the sender
            // text.
            if (hostMarry.CoupleInfo.divorce_sponser == UEGlobal.GetHostPlayerID())
                UEGlobal.ShowNotify(UEGlobal.GetString("DIVORCE_SENDER"));
            else
                UEGlobal.ShowNotify(UEGlobal.GetString("DIVORCE_REC"));
        }
        else if (reason == COUPLE_HANDLE.MARRY_HANDLE_RECOVER_MARRY)
        {
            DlgMarriageInfo dlg = UEGlobal.GetUIMan().GetDialog<DlgMarriageInfo>();
            if (dlg != null)
            {
                dlg.RefreshMarryState();
            }
            UEGlobal.ShowNotify(UEGlobal.GetString("DIVORCE_RECOVER"));
        }
        else if (reason == COUPLE_HANDLE.MARRY_HANDLE_CONFIRM_DIVORCE)
        {
            UEGlobal.GetUIMan().CloseDialog<DlgMarriageInfo>();
            UEGlobal.ShowNotify(UEGlobal.GetString("DIVORCE_CONFIRM"));
        }
        else if (reason == COUPLE_HANDLE.MARRY_HANDLE_MAIL)
        {
            // The mail reason only refreshes the invite dialog's first state when that dialog is
            // open.
            DlgMarriageInfoEngagedSendInvite send = UEGlobal.GetUIMan().GetDialog<DlgMarriageInfoEngagedSendInvite>();
            if (null != send)
            {
                send.RefreshFirstState();
            }
        }
        else if (reason == COUPLE_HANDLE.MARRY_HANDLE_PROF_CHANGE)
        {
        }

        // Returns 3 for every reason; the response handlers below return 0.
        return 3;
    }

    /// <summary>
    /// 对方发起求婚
    /// </summary>
    static int On_Protocol_Engaged(LANRAREL.Protocol protocol)
    {
        LANRAREL.IO.GetEngagedNotify realProtocol = protocol as LANRAREL.IO.GetEngagedNotify;
        // The request is added to the session before the black-list check. A black-listed
        // requestor gets no dialog, but the RPC is still added.
        int rpcId = UEGlobal.GetSession().AddRPC(realProtocol);
        LANRAREL.Rpcdata.GetEngagedNotifyReq argument = realProtocol.GetArgument() as LANRAREL.Rpcdata.GetEngagedNotifyReq;
        if (argument != null && !UEGlobal.IsInBlackList(argument.requestor))
        {
            DlgMarryEngaged dlg = UEGlobal.GetUIMan().OpenDialog<DlgMarryEngaged>();
            // The dialog is tested through its bool conversion rather than a null compare.
            if (dlg)
            {
                // The false flag and the rpc id are passed together with the requestor.
                dlg.SetInfo(false, argument.requestor, rpcId);
            }
        }

        return 3;
    }
    /// <summary>
    /// 发起求婚的协议后面的回复
    /// </summary>
    static int On_Protocol_EngadedResponse(LANRAREL.Protocol protocol)
    {
        LANRAREL.GetEngagedResponse realProtocol = protocol as LANRAREL.GetEngagedResponse;
        // On failure, the error text is shown and the engagement dialog closed. On success, an
        // open engagement dialog is told the request was sent.
        if (realProtocol.retcode != (int)LANRAREL.NET_ERROR.NET_ERROR_SUCCESS)
        {
            UEGlobal.ShowNotify(UEGlobal.GetNetErrorMsg((LANRAREL.NET_ERROR)realProtocol.retcode));
            UEGlobal.GetUIMan().CloseDialog<DlgMarryEngaged>();
        }
        else
        {
            DlgMarryEngaged dlg = UEGlobal.GetUIMan().GetDialog<DlgMarryEngaged>();
            if (dlg != null)
            {
                dlg.SendSuccess();
            }
        }
        return 0;
    }
    /// <summary>
    /// 请求结婚之后的回复
    /// </summary>
    static int On_Protocol_GetMarriedResponse(LANRAREL.Protocol protocol)
    {
        LANRAREL.GetMarriedResponse realProtocol = protocol as LANRAREL.GetMarriedResponse;
        if (realProtocol.retcode != (int)LANRAREL.NET_ERROR.NET_ERROR_SUCCESS)
        {
            UEGlobal.ShowNotify(UEGlobal.GetNetErrorMsg((LANRAREL.NET_ERROR)realProtocol.retcode));
            // On failure, the ready dialog is closed.
            UEGlobal.GetUIMan().CloseDialog<DlgMarriageOpenReady>();
        }
        else
        {
            DlgMarriageOpenReady dlg = UEGlobal.GetUIMan().OpenDialog<DlgMarriageOpenReady>();
            if (dlg != null)
            {
                // Passes true and id 0, whereas the marriage notify handler passes false and its
                // rpc id.
                dlg.SetInfo(true, 0);
            }
        }
        return 0;
    }
    /// <summary>
    /// 新娘/新郎园参加婚礼 到LinkServer 再到XingServer
    /// </summary>
    static int On_Protocol_GetMarriedNotify(LANRAREL.Protocol protocol)
    {
        LANRAREL.IO.GetMarriedNotify realProtocol = protocol as LANRAREL.IO.GetMarriedNotify;
        // The request is added to the session first, so rpcId exists before the dialog is set up.
        int rpcId = UEGlobal.GetSession().AddRPC(realProtocol);

        DlgMarriageOpenReady dlg = UEGlobal.GetUIMan().OpenDialog<DlgMarriageOpenReady>();
        if (dlg != null)
        {
            LANRAREL.Rpcdata.GetMarriedNotifyReq argument = realProtocol.GetArgument() as LANRAREL.Rpcdata.GetMarriedNotifyReq;
            dlg.SetInfo(false, rpcId);
        }

        return 3;
    }
    /// <summary>
    /// 请求离婚 回复
    /// </summary>
    static int On_Protocol_Divorce_Re(LANRAREL.Protocol protocol)
    {
        LANRAREL.Divorce_Re realProtocol = protocol as LANRAREL.Divorce_Re;
        // Only a failure is shown here; a success does nothing in this handler.
        if (realProtocol.retcode != (int)LANRAREL.NET_ERROR.NET_ERROR_SUCCESS)
        {
            UEGlobal.ShowNotify(UEGlobal.GetNetErrorMsg((LANRAREL.NET_ERROR)realProtocol.retcode));
        }
        return 3;
    }
    /// <summary>
    /// Answer to calling off the engagement; only a refusal is told, the couple-info sync brings the rest.
    /// </summary>
    static int On_Protocol_RemoveEngagement_Re(LANRAREL.Protocol protocol)
    {
        LANRAREL.RemoveEngagement_Re realProtocol = protocol as LANRAREL.RemoveEngagement_Re;
        if (realProtocol.retcode != (int)LANRAREL.NET_ERROR.NET_ERROR_SUCCESS)
        {
            UEGlobal.ShowNotify(UEGlobal.GetNetErrorMsg((LANRAREL.NET_ERROR)realProtocol.retcode));
        }
        return 3;
    }
    #endregion

    #region  Protocol Register
    /// <summary>
    /// A null handler registers nothing. The two request types, GETENGAGEDREQ and GETMARRIEDREQ, go
    /// to the notify handlers; the others go to reply handlers.
    /// </summary>
    public static void RegisterPrtclMarry(LANRAREL.ProtocolHandler handler)
    {
        if (null == handler)
        {
            return;
        }
        handler.RegisterHandler((int)LANRAREL.ProtocolType.GETENGAGEDREQ, new LANRAREL.HandlerStub(On_Protocol_Engaged, LANRAREL.HandlerExecuteMode.EXEC_IMM));
        handler.RegisterHandler((int)LANRAREL.ProtocolType.SYNCCOUPLEINFOTOCLIENT, new LANRAREL.HandlerStub(On_Protocol_CoupleInfo, LANRAREL.HandlerExecuteMode.EXEC_IMM));
        handler.RegisterHandler((int)LANRAREL.ProtocolType.GETENGAGEDRESPONSE, new LANRAREL.HandlerStub(On_Protocol_EngadedResponse, LANRAREL.HandlerExecuteMode.EXEC_IMM));
        handler.RegisterHandler((int)LANRAREL.ProtocolType.GETMARRIEDRESPONSE, new LANRAREL.HandlerStub(On_Protocol_GetMarriedResponse, LANRAREL.HandlerExecuteMode.EXEC_IMM));
        handler.RegisterHandler((int)LANRAREL.ProtocolType.GETMARRIEDREQ, new LANRAREL.HandlerStub(On_Protocol_GetMarriedNotify, LANRAREL.HandlerExecuteMode.EXEC_IMM));
        handler.RegisterHandler((int)LANRAREL.ProtocolType.DIVORCE_RE, new LANRAREL.HandlerStub(On_Protocol_Divorce_Re, LANRAREL.HandlerExecuteMode.EXEC_IMM));
        handler.RegisterHandler((int)LANRAREL.ProtocolType.REMOVEENGAGEMENT_RE, new LANRAREL.HandlerStub(On_Protocol_RemoveEngagement_Re, LANRAREL.HandlerExecuteMode.EXEC_IMM));
    }
    #endregion
}
