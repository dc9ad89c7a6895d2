/*
 * Handles the friend-related server replies: RegisterPrtclFriend binds each reply id on a
 * ProtocolHandler to one of the static handlers, which are held in static PrtclHandler fields and
 * wrapped in HandlerStub. Each handler returns 1 when there is no session, and otherwise casts the
 * protocol to its reply type. Most handlers also stop after NotifyNetError when the retcode is not
 * success. The reply data then goes to the friend manager, and any open friend, blacklist or
 * promotion dialog is refreshed. Friend-request status notices become invite messages in the
 * message center, whose answer comes back through AddRequestorCallback.
 */
using UnityEngine;
using System.Text;
using LANRAREL;

/// <summary>
/// 好友协议处理
/// </summary>
public class UEPrtclFriend
{
    #region
    /// <summary>
    /// One cached delegate instance is attached to every friend-request invite message, so each
    /// message calls back into AddRequestorCallback with its own InviteInfo.
    /// </summary>
    static UEMessageCenterMan.MessageDelegate s_MessageDelegate = AddRequestorCallback;
    #endregion

    //消息接收处理
    static PrtclHandler ms_On_Protocol_GetMailAndFriend_Re = On_Protocol_GetMailAndFriend_Re;


    // 请求账号邀请信息返回
    static PrtclHandler ms_On_Protocol_GetAccountInviteInfo_Re = On_Protocol_GetAccountInviteInfo_Re;
    // 发送账号邀请信息返回
    static PrtclHandler ms_On_Protocol_InviteAccountFriend_Re = On_Protocol_InviteAccountFriend_Re;
    // 请求对应账号角色列表返回
    static PrtclHandler ms_On_Protocol_GetClusterRoleList_Re = On_Protocol_GetClusterRoleList_Re;

    // 添加好友返回
    static PrtclHandler ms_On_Protocol_AddFriend_Re = On_Protocol_AddFriend_Re;
    // 删除好友返回
    static PrtclHandler ms_On_Protocol_DelFriend_Re = On_Protocol_DelFriend_Re;
    // 好友状态
    static PrtclHandler ms_On_Protocol_Friend_Status = On_Protocol_Friend_Status;
    // 获取黑名单
    static PrtclHandler ms_On_Protocol_GetBlackList_Re = On_Protocol_GetBlackList_Re;
    // 添加黑名单
    static PrtclHandler ms_On_Protocol_AddToBlackList_Re = On_Protocol_AddToBlackList_Re;
    // 删除黑名单
    static PrtclHandler ms_On_Protocol_DelFromBlackList_Re = On_Protocol_DelFromBlackList_Re;
    // 获取临时好友信息
    static PrtclHandler ms_On_Protocol_GetTempFriends_Re = On_Protocol_GetTempFriends_Re;

    /// <summary>
    /// 获取好友列表返回
    /// </summary>
    /// <param name="protocol"></param>
    /// <returns></returns>
    static int On_Protocol_GetMailAndFriend_Re(Protocol protocol)
    {

        // Without a session the reply is ignored and 1 is returned. Every handler in this class
        // makes the same check and returns 0 once it has processed or rejected the reply.
        UESession tSession = UEGlobal.GetSession();
        if (tSession == null)
            return 1;

        // The direct cast relies on the handler only receiving the reply id it was registered for;
        // a different protocol type would throw InvalidCastException.
        GetMailAndFriend_Re rpc = (GetMailAndFriend_Re)protocol;

        NET_ERROR res = (NET_ERROR)rpc.retcode;
        // A failed retcode is reported through NotifyNetError and still returns 0, so the friend
        // manager is not handed this reply's data.
        if (res != NET_ERROR.NET_ERROR_SUCCESS)
        {
            UEGlobal.NotifyNetError(res);
            return 0;
        }

        UEFriendMan tFriendMan = UEGlobal.GetFriendMan();
        if (tFriendMan != null)
        {
            // The whole reply is passed to the friend manager; if no manager exists, the reply is
            // dropped without error.
            tFriendMan.OnReceiveFriendsData(rpc);
        }

        return 0;
    }

    /// <summary>
    /// 请求账号邀请信息返回
    /// </summary>
    /// <param name="protocol"></param>
    /// <returns></returns>
    static int On_Protocol_GetAccountInviteInfo_Re(Protocol protocol)
    {
        UESession tSession = UEGlobal.GetSession();
        if (tSession == null)
            return 1;

        GetAccountInviteInfo_Re rpc = (GetAccountInviteInfo_Re)protocol;

        // No retcode is checked here, so the reply is handed to the friend manager as received.
        UEFriendMan tFriendMan = UEGlobal.GetFriendMan();
        if (tFriendMan != null)
        {
            tFriendMan.OnGetAccountInvitedInfo(rpc);
        }
        return 0;
    }

    /// <summary>
    /// 发送账号邀请信息返回
    /// </summary>
    /// <param name="protocol"></param>
    /// <returns></returns>
    static int On_Protocol_InviteAccountFriend_Re(Protocol protocol)
    {
        UESession tSession = UEGlobal.GetSession();
        if (tSession == null)
            return 1;

        InviteAccountFriend_Re rpc = (InviteAccountFriend_Re)protocol;

        NET_ERROR res = (NET_ERROR)rpc.retcode;
        if (res != NET_ERROR.NET_ERROR_SUCCESS)
        {
            UEGlobal.NotifyNetError(res);
            return 0;
        }

        UEFriendMan tFriendMan = UEGlobal.GetFriendMan();
        if (tFriendMan != null)
        {
            // The invite result reaches the friend manager only after the retcode check above has
            // passed.
            tFriendMan.OnReceiveInviteKakaoFriend(rpc);
        }
        return 0;
    }

    /// <summary>
    /// 获取KaKao邀请角色列表
    /// </summary>
    /// <param name="protocol"></param>
    /// <returns></returns>
    static int On_Protocol_GetClusterRoleList_Re(Protocol protocol)
    {
        UESession tSession = UEGlobal.GetSession();
        if (tSession == null)
            return 1;

        GetClusterRoleList_Re rpc = (GetClusterRoleList_Re)protocol;
        NET_ERROR res = (NET_ERROR)rpc.retcode;
        if (res != NET_ERROR.NET_ERROR_SUCCESS)
        {
            UEGlobal.NotifyNetError(res);
            return 0;
        }

        UEFriendMan tFriendMan = UEGlobal.GetFriendMan();
        if (tFriendMan != null)
        {
            // On success the returned role list is handed to the friend manager as one reply
            // object.
            tFriendMan.OnReceiveKaKaoRoleListData(rpc);
        }
        return 0;
    }
    /// <summary>
    /// 添加好友返回
    /// </summary>
    /// <param name="protocol"></param>
    /// <returns></returns>
    static int On_Protocol_AddFriend_Re(Protocol protocol)
    {
        UESession tSession = UEGlobal.GetSession();
        if (tSession == null)
            return 1;

        AddFriend_Re rpc = (AddFriend_Re)protocol;

        NET_ERROR res = (NET_ERROR)rpc.retcode;
        if (res != NET_ERROR.NET_ERROR_SUCCESS)
        {
            UEGlobal.NotifyNetError(res);
            return 0;
        }

        UEFriendMan tFriendMan = UEGlobal.GetFriendMan();
        if (tFriendMan != null)
        {
            // The friend is stored first so that the dialog refreshes that follow read the updated
            // friend list.
            tFriendMan.AddFriend(rpc.friendinfo);

            DlgChatFriend dlgChatFriend = UEGlobal.GetUIMan().GetDialog<DlgChatFriend>();
            if (null != dlgChatFriend)
                dlgChatFriend.UpdateView();

            // The friend's name is unmarshalled from the reply field and inserted into the
            // FIREND_ADD_SUCCESS text.
            UEGlobal.ShowNotify(string.Format(UEGlobal.GetString("FIREND_ADD_SUCCESS"), UEDataUtil.UnmarshalString(rpc.friendinfo.name))
                , DlgTipMan.MessageType.ERROR, false);

            DlgGeneralize dlgGeneralize = UEGlobal.GetUIMan().GetDialog<DlgGeneralize>();
            if (null != dlgGeneralize)
                dlgGeneralize.UpdateUI();
            
            DlgGeneralizeBind dlgGeneralizeBind = UEGlobal.GetUIMan().GetDialog<DlgGeneralizeBind>();
            if (null != dlgGeneralizeBind)
                dlgGeneralizeBind.UpdateUI();

            // WaitToPrivateChatRoleID holds a role id waiting for a private chat, and values of 0
            // or below mean none is waiting. For example, with 5001 waiting and a
            // friendinfo.roleid of 5001, the value is reset to -1 before ChatWithFriend(5001). The
            // reset keeps a later add reply from opening the chat again.
            if(UEGlobal.GetChatMan() != null && UEGlobal.GetChatMan().WaitToPrivateChatRoleID > 0 && UEGlobal.GetChatMan().WaitToPrivateChatRoleID == rpc.friendinfo.roleid)
            {
                UEGlobal.GetChatMan().WaitToPrivateChatRoleID = -1;
                DlgChatMain.ChatWithFriend(rpc.friendinfo.roleid);
            }

        }

        // This check runs even without a friend manager: if the blacklist dialog is open, the
        // blacklist is requested again so that its reply can refill the dialog.
        DlgChatBlack dlgChatBlack = UEGlobal.GetUIMan().GetDialog<DlgChatBlack>();
        if (null != dlgChatBlack)
            UEC2SDlv.GetBlackList();

        return 0;
    }

    /// <summary>
    /// 删除关注返回
    /// </summary>
    /// <param name="protocol"></param>
    /// <returns></returns>
    static int On_Protocol_DelFriend_Re(Protocol protocol)
    {
        UESession tSession = UEGlobal.GetSession();
        if (tSession == null)
            return 1;

        DelFriend_Re rpc = (DelFriend_Re)protocol;

        NET_ERROR res = (NET_ERROR)rpc.retcode;
        if (res != NET_ERROR.NET_ERROR_SUCCESS)
        {
            UEGlobal.NotifyNetError(res);
            return 0;
        }

        UEFriendMan tFriendMan = UEGlobal.GetFriendMan();
        if (tFriendMan != null)
        {
            // The friend is removed by the dst_roleid carried in the reply, and the friend dialog
            // is redrawn afterwards.
            tFriendMan.RemoveFriend(rpc.dst_roleid);

            DlgChatFriend dlgChatFriend = UEGlobal.GetUIMan().GetDialog<DlgChatFriend>();
            if (null != dlgChatFriend)
                dlgChatFriend.UpdateView();

            UEGlobal.ShowNotify(string.Format(UEGlobal.GetString("FIREND_DEL_SUCCESS")), 
                DlgTipMan.MessageType.ERROR, false);
        }

        return 0;
    }

    /// <summary>
    /// 好友状态
    /// </summary>
    /// <param name="protocol"></param>
    /// <returns></returns>
    static int On_Protocol_Friend_Status(Protocol protocol)
    {
        FriendStatus rpc = (FriendStatus)protocol;
        UESession tSession = UEGlobal.GetSession();
        if (tSession == null)
            return 1;

        // Status notices from blacklisted roles are dropped before any notice, invite or online
        // flag is applied.
        if (UEGlobal.IsInBlackList(rpc.roleid))
        {
            return 0;
        }

        UEFriendMan tFriendMan = UEGlobal.GetFriendMan();
        if (tFriendMan != null)
        {
            string szFriendName = UEDataUtil.UnmarshalString(rpc.name);
            string szDesc;

            // The status value selects the reaction; values not listed fall to default and change
            // nothing.
            switch ((UENetDef.FRIEND_STATUS)rpc.status)
            {
                // 我的好友添加了我
                case UENetDef.FRIEND_STATUS.FRIEND_ST_ISADDREQUESTOR:
                    // szDesc is both the shown text and, together with the role id, the key
                    // HaveRepeatInvite checks. A repeated request from the same role with the same
                    // text therefore adds no second message.
                    szDesc = string.Format(UEGlobal.GetString("FIREND_IS_ADD_REQUESTOR"), szFriendName);

                    UEMessageCenterMan.InviteInfo inviteInfo = new UEMessageCenterMan.InviteInfo();
                    inviteInfo.Desc = szDesc;
                    inviteInfo.Roleid = rpc.roleid;
                    // Name is decoded with getString("UNICODE"), while szFriendName above comes
                    // from UnmarshalString.
                    inviteInfo.Name = rpc.name.getString("UNICODE");
                    inviteInfo.Profession = rpc.prof;
                    inviteInfo.Level = rpc.level;
                    inviteInfo.InvType = UEMessageCenterMan.InviteType.FriendInvite;
                    inviteInfo.time = UETimeUtil.GetTime();

                    var messageCeneter = UEGlobal.GetMessageCenter();
                    if (null != messageCeneter && !messageCeneter.HaveRepeatInvite(szDesc, inviteInfo.Roleid))
                    {
                        messageCeneter.AddMessage(
                            szDesc, 
                            UEMessageCenterMan.MessageType.Invite, 
                            s_MessageDelegate, 
                            inviteInfo);
                    }

                    // The social event is sent even when the invite was a duplicate or no message
                    // center exists.
                    UEGrowthyMan.SendGrowthySocialEvent(GROWTHY_SOCIAL_RSN.ACCEPT_INVITE, string.Empty);
                    break;

                // 添加我为好友成功
                case UENetDef.FRIEND_STATUS.FRIEND_ST_ADDEDBYRESPONDER:
                    UEGlobal.ShowNotify(string.Format(UEGlobal.GetString("FIREND_ADD_RESPONSE_SUCCESS"), szFriendName),
                        DlgTipMan.MessageType.ERROR, false);
                    break;

                // 对方把我加入了黑名单
                case UENetDef.FRIEND_STATUS.FRIEND_ST_ADDEDTOBLACK:
                    UEGlobal.ShowNotify(string.Format(UEGlobal.GetString("FIREND_ADDED_TO_BLACK"), szFriendName),
                        DlgTipMan.MessageType.ERROR, false);
                    break;

                // 好友上线
                case UENetDef.FRIEND_STATUS.FRIEND_ST_ONLINENOTICE:
                    szDesc = string.Format(UEGlobal.GetString("FIREND_ONLINE_NOTICE"), szFriendName);

                    UEGlobal.AddChatMessage(szDesc, UENetDef.ChatChannel.SYSTEM, -1, null, 0, 0);
                    // The online flag is set to 1 after the system chat line has been posted.
                    tFriendMan.SetFriendOnline(rpc.roleid, 1);
                    break;

                default: break;
            }
        }

        return 0;
    }

    /// <summary>
    /// 好友信息请求回复
    /// </summary>
    /// <param name="b"></param>
    /// <param name="obj"></param>
    private static void AddRequestorCallback(bool b, object obj)
    {
        // Only when b is true and obj is an InviteInfo is the add-friend response sent for its
        // Roleid. In every other case nothing is sent.
        if(b)
        {
            UEMessageCenterMan.InviteInfo inviteInfo = obj as UEMessageCenterMan.InviteInfo;
            if(null != inviteInfo)
            {
                long roleid = inviteInfo.Roleid;
                UEC2SDlv.AddFriendResponse(roleid);
            }
        }
    }

    /// <summary>
    /// 获取黑名单返回
    /// </summary>
    /// <param name="protocol"></param>
    /// <returns></returns>
    static int On_Protocol_GetBlackList_Re(Protocol protocol)
    {
        GetBlackList_Re rpc = (GetBlackList_Re)protocol;
        UESession tSession = UEGlobal.GetSession();
        if (tSession == null)
            return 1;

        UEFriendMan man = UEGlobal.GetFriendMan();
        if(null != man)
        {
            // The whole reply is passed to ResetBlackList; nothing happens if there is no friend
            // manager.
            man.ResetBlackList(rpc);
        }

        return 0;
    }

    /// <summary>
    /// 添加黑名单返回
    /// </summary>
    /// <param name="protocol"></param>
    /// <returns></returns>
    static int On_Protocol_AddToBlackList_Re(Protocol protocol)
    {
        AddToBlackList_Re rpc = (AddToBlackList_Re)protocol;
        UESession tSession = UEGlobal.GetSession();
        if (tSession == null)
            return 1;

        UEFriendMan man = UEGlobal.GetFriendMan();
        if (null != man)
        {
            // After the blacklist entry is added, any friend with the same role id is removed
            // locally. The friend dialog is then redrawn, so the role does not remain listed as
            // both blacklisted and a friend.
            man.AddToBlackList(rpc.blackinfo);

            //如果该玩家是好友，则删除
            UEFriendMan.FRIEND friend = man.GetFriendByID(rpc.blackinfo.roleid);
            if (null != friend)
            {
                man.RemoveFriend(rpc.blackinfo.roleid);
            }

            var dlgFriend = UEGlobal.GetUIMan().GetDialog<DlgChatFriend>();
            if (null != dlgFriend)
                dlgFriend.UpdateView();
        }

        return 0;
    }

    /// <summary>
    /// 删除黑名单返回
    /// </summary>
    /// <param name="protocol"></param>
    /// <returns></returns>
    static int On_Protocol_DelFromBlackList_Re(Protocol protocol)
    {
        DelFromBlackList_Re rpc = (DelFromBlackList_Re)protocol;
        UESession tSession = UEGlobal.GetSession();
        if (tSession == null)
            return 1;

        // The local blacklist is not edited here. If the blacklist dialog is open, the list is
        // requested again, and its reply reaches ResetBlackList through
        // On_Protocol_GetBlackList_Re.
        DlgChatBlack dlgBlack = UEGlobal.GetUIMan().GetDialog<DlgChatBlack>();
        if (null != dlgBlack)
            UEC2SDlv.GetBlackList();

        return 0;
    }
    
    /// <summary>
    /// 获取临时好友信息
    /// </summary>
    /// <param name="protocol"></param>
    /// <returns></returns>
    static int On_Protocol_GetTempFriends_Re(Protocol protocol)
    {
        GetTempFriends_Re rpc = (GetTempFriends_Re)protocol;
        UESession tSession = UEGlobal.GetSession();
        if (tSession == null)
            return 1;

        UEFriendMan man = UEGlobal.GetFriendMan();
        if(null != man)
        {
            // The temporary friend reply is passed whole to ResetTempFriendList when a friend
            // manager exists.
            man.ResetTempFriendList(rpc);
        }

        return 0;
    }

    /// <summary>
    /// 好友相关协议
    /// </summary>
    /// <param name="handler"></param>
    public static void RegisterPrtclFriend(ProtocolHandler handler)
    {
        // A null handler registers nothing, and none of the friend replies will be dispatched.
        if (handler == null)
            return;

        // 获取好友列表返回
        handler.RegisterHandler(434,
            new HandlerStub(ms_On_Protocol_GetMailAndFriend_Re));

        // 请求账号邀请信息返回
        handler.RegisterHandler(1707,
            new HandlerStub(ms_On_Protocol_GetAccountInviteInfo_Re));

        // 发送账号邀请信息返回
        handler.RegisterHandler(1705,
            new HandlerStub(ms_On_Protocol_InviteAccountFriend_Re));

        // 请求对应账号角色列表返回
        handler.RegisterHandler(834,
            new HandlerStub(ms_On_Protocol_GetClusterRoleList_Re));

        // 添加好友返回
        handler.RegisterHandler(802,
            new HandlerStub(ms_On_Protocol_AddFriend_Re));

        // 好友状态
        handler.RegisterHandler(813,
            new HandlerStub(ms_On_Protocol_Friend_Status));

        // 删除好友返回
        handler.RegisterHandler(806,
            new HandlerStub(ms_On_Protocol_DelFriend_Re));

        // 获取黑名单返回
        handler.RegisterHandler(829,
            new HandlerStub(ms_On_Protocol_GetBlackList_Re));

        // 添加黑名单返回
        handler.RegisterHandler(815,
            new HandlerStub(ms_On_Protocol_AddToBlackList_Re));

        // 删除黑名单回复
        handler.RegisterHandler(818,
            new HandlerStub(ms_On_Protocol_DelFromBlackList_Re));

        // 获取临时好友信息
        handler.RegisterHandler(809,
            new HandlerStub(ms_On_Protocol_GetTempFriends_Re));
    }
}
