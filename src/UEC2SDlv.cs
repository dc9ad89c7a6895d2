/*
 * Builds client-to-server request packets for role selection, login flow, teams, chat, friends,
 * leagues, auctions, home, camp and marriage features, and hands them to the current network
 * session. Each public static method fills a fresh protocol object from its arguments and from
 * shared client state, chiefly the session's CharacterID and AccountID and the host player's CID
 * and Team, then sends it either through _SendDlvProtocol or directly with session.SendNetData.
 * SelectRole writes the chosen role id into the session and into the game's reconnect info, so it
 * has to run before requests that copy CharacterID can name a real role, and Key_Establish later
 * reads that reconnect info back. The reply methods for server-initiated RPCs look a pending RPC
 * up by its handle, write the player's answer into its result and send the same object back. Most
 * methods return silently when no session exists, so a request made while disconnected is dropped
 * without any notice to the caller.
 */
using UnityEngine;
using System.Collections.Generic;

using LANRAREL;
using LANRAREL.Common;
using LANRAREL.Rpcdata;
using BelraVex;

public class UEC2SDlv
{
	/// <summary>
	/// Shared send path for methods that build a packet without needing the session themselves:
	/// when UEGlobal.GetSession returns null the protocol is dropped with no error or return value,
	/// so callers cannot tell whether anything went out.
	/// </summary>
	static void _SendDlvProtocol(Protocol protocol)
	{
        UESession session = UEGlobal.GetSession();
        if (session != null)
        {
            session.SendNetData(protocol);
		}
	}
	
	//选角
	public static void SelectRole(long cid, int idLine, byte flag = 0)
	{
        UESession session = UEGlobal.GetSession();
        if (session == null)
            return;
        // The role id is stored in two places before the request is sent: session.CharacterID,
        // which most later requests copy as their roleid, and game.reconnectInfo.roleId, which
        // Key_Establish reads on reconnect. Both writes happen whether or not the server accepts
        // the selection; a missing game object only skips the reconnect copy.
        session.CharacterID = cid;
        UEGame game = UEGlobal.GetGame();
        if (game != null)
        {
            game.reconnectInfo.roleId = cid;
        }
		// idLine goes out as line_id and flag, 0 by default, is passed through unchanged.
		SelectRole protocol = new SelectRole();
		protocol.roleid = cid;
		protocol.line_id = idLine;
        protocol.flag = flag;
		_SendDlvProtocol(protocol);
	}

	//重新返回登陆界面 selRole:返回选择角色界面?(true)返回登录界面(false)
	public static void ReLogin(bool selRole)
    {
        UESession session = UEGlobal.GetSession();
        if (session == null)
            return;
        
        // selRole false: the session is closed and, when a UELogin instance exists, its cached
        // role info is cleared; no packet is sent on this path.
        if (!selRole)
        {
            session.Close();
            if (UELogin.Get() != null)
                UELogin.Get().ClearRoleInfo();
		}
		else
		{
            // selRole true: the net manager is switched to the select-role client state before
            // RoleList is sent, and the role list is requested again for this account; uclient_sid
            // 0 and handle -1 are the fixed values this request carries.
            session.NetManager.ChangeState(session.NetManager.session, StateDef.State_SelectRoleClient);
            RoleList protocol = new RoleList();
            protocol.accountid = new Octets(session.AccountID);
            protocol.uclient_sid = 0;
            protocol.handle = -1;
            session.SendNetData(protocol);
		}
	}

    //跳线返回选择角色界面
    public static void ReLogin(long roleId, int lineId)
    {
        UESession session = UEGlobal.GetSession();
        if (session == null)
            return;
        // Line switch: sends the role and target line, then marks the host player as transporting
        // right after the send, if a host player exists; nothing here waits for the server's
        // answer before setting that flag.
        ReLogin protocol = new ReLogin();
        protocol.roleid = roleId;
        protocol.line_id = lineId;
        session.SendNetData(protocol);
        UEHostPlayer hostPlayer = UEGlobal.GetHostPlayer();
        if (hostPlayer != null)
        {
            hostPlayer.SetTransporting(true);
        }
    }

    // Logs out: the answer's LOGOUT_HALF goes back to the role list, LOGOUT_FULL to the login.
    public static void PlayerLogout(UENetDef.LOGOUT_TYPE type)
    {
        UESession session = UEGlobal.GetSession();
        if (session == null)
            return;
        PlayerLogout protocol = new PlayerLogout();
        // The logout type enum's numeric value travels in the result field, and the role comes
        // from session.CharacterID, the value SelectRole stored.
        protocol.result = (int)type;
        protocol.roleid = session.CharacterID;
        _SendDlvProtocol(protocol);
    }

	// crete chose
	public static void CreateRole(CreateRoleInfo info)
    {
        CreateRole protocol = new CreateRole();
        protocol.roleinfo = info;
        UESession session = UEGlobal.GetSession();
        // accountid is filled only when a session exists; without one the packet is still built
        // but _SendDlvProtocol then drops it.
        if (session != null)
            protocol.accountid = new Octets(session.AccountID);
        _SendDlvProtocol(protocol);
	}
	
	// delete chose
	public static void DeleteRole(long roleid)
	{
        // Reads no client state: only the given roleid and uclient_sid 0 are sent, so the caller
        // chooses which role is deleted.
        DeleteRole protocol = new DeleteRole();
        protocol.roleid = roleid;
        protocol.uclient_sid = 0;
		_SendDlvProtocol(protocol);
	}

    //取消删除角色chose
    public static void UndoDeleteRole(long roleid)
    {
        // Counterpart of DeleteRole with the same two fields.
        UndoDeleteRole protocol = new UndoDeleteRole();
        protocol.roleid = roleid;
        protocol.uclient_sid = 0;
        _SendDlvProtocol(protocol);
    }

	// start game
	public static void StartGame()
	{
        UESession session = UEGlobal.GetSession();
        if (session == null)
            return;

        // The net manager is moved to the data-exchange state before EnterWorld is sent, and the
        // role entered is whatever SelectRole last put in CharacterID.
        session.NetManager.ChangeState(session.NetManager.session, StateDef.State_DataExchgClient);
        EnterWorld protocol = new EnterWorld();
        protocol.roleid = session.CharacterID;
        // After the send a timeout check is armed on the session with 40000u as its limit
        // argument; its expiry handling lies inside the session.
        _SendDlvProtocol(protocol);

        // enter check
        session.DoOvertimeCheck(true, 1, 40000u);
    }
	
    //请求GameConfig数据
	public static void LoadGameConfig()
    {
        UESession session = UEGlobal.GetSession();
        if (session == null)
            return;
		// Asks for the stored configuration of the current role; SetGameConfig below sends one
		// back under the same role id.
		GetGameConfig protocol = new GetGameConfig();
		protocol.roleid = session.CharacterID;
        session.SendNetData(protocol);
	}

    //设置GameConfig数据
    public static void SetGameConfig(OctetsStreamLE os)
    {
        UESession session = UEGlobal.GetSession();
        if (session == null)
            return;
        // os is attached as given; nothing here encodes the configuration, so the caller must have
        // marshalled it into the stream already.
        SetGameConfig protocol = new SetGameConfig();
        protocol.roleid = session.CharacterID;
        protocol.game_config = os;
        session.SendNetData(protocol);
    }

    //查询玩家部分基本信息
    public static void GetPlayerBaseInfo(LongVector aIDs)
    {
        UESession session = UEGlobal.GetSession();
        if (session == null)
            return;
        // A null or empty id list returns before any packet is built, so an empty query never
        // reaches the server.
        if (aIDs == null || aIDs.Count == 0)
            return;
        GetPlayerBaseInfo protocol = new GetPlayerBaseInfo();
        protocol.roleid = session.CharacterID;
        protocol.playerlist = aIDs;
        session.SendNetData(protocol);
    }

	//查询玩家简要信息
	public static void GetPlayerBriefInfo(LongVector aIDs)
    {
        UESession session = UEGlobal.GetSession();
        if (session == null)
            return;

        // Same guard as GetPlayerBaseInfo: a null or zero-length id list sends nothing.
        if (aIDs == null || aIDs.Count == 0)
            return;

        GetPlayerBriefInfo protocol = new GetPlayerBriefInfo();
		protocol.roleid = session.CharacterID;
		protocol.playerlist = aIDs;
        session.SendNetData(protocol);
    }


    //----------队伍操作----------
    //请求加入玩家idPlayer的队伍
    public static void TeamApply(long playerID)
	{
        UEHostPlayer hostPlayer = UEGlobal.GetHostPlayer();
        // Two client-side refusals, each with an error notice: the host already belongs to a team,
        // or the host is on a chaos maze map. A missing host player skips only the team check.
        if (hostPlayer != null && hostPlayer.Team != null)
        {
            UEGlobal.ShowNotify(UEGlobal.GetString("TEAM_APPLY_ERRO"), DlgTipMan.MessageType.ERROR);
            return;
        }
        if (UEPlayerUtil.IsHostInChaosMazeMap())
        {
            UEGlobal.ShowNotify(UEGlobal.GetString("CHAOSMAZE_TEAM_FORBID"), DlgTipMan.MessageType.ERROR);
            return;
        }
        TeamApply protocol = new TeamApply();
        // applyer_id is the host from UEGlobal.GetHostPlayerID and dest_role_id is the player
        // whose team is asked for.
        protocol.applyer_id = UEGlobal.GetHostPlayerID();
		protocol.dest_role_id = playerID;
        _SendDlvProtocol(protocol);
    }
    
    //邀请玩家playerID加入队伍
    public static void TeamInvite(long playerID)
    {
		UEHostPlayer hostplayer = UEGlobal.GetHostPlayer();
        if (hostplayer == null)
            return;

        // Five members counts as full: a team of 5 or more refuses the invite locally, while a
        // host with no team can always invite.
        if(hostplayer.Team != null && hostplayer.Team.memberList.Count >= 5)
        {
            UEGlobal.ShowNotify(UEGlobal.GetString("TEAM_MAX_MEMBER"), DlgTipMan.MessageType.ERROR);
            return;
        }

        // The chaos maze check comes after the size check, so a full team in a chaos maze map
        // shows the full-team notice.
        if (UEPlayerUtil.IsHostInChaosMazeMap())
        {
            UEGlobal.ShowNotify(UEGlobal.GetString("CHAOSMAZE_TEAM_FORBID"), DlgTipMan.MessageType.ERROR);
            return;
        }

		TeamInvite protocol = new TeamInvite();
		protocol.invitee_id = playerID; 
		protocol.inviter_id = UEGlobal.GetHostPlayerID(); 

        // The notice that the invite was sent is shown right after the send; the server's
        // acceptance is not awaited here.
        _SendDlvProtocol(protocol);
        string playerName = UEGlobal.GetPlayerName(playerID);
        string hostName = UEGlobal.GetHostPlayerName();
        string info = string.Format(UEGlobal.GetString("TEAM_INVITE1"), hostName, playerName);
        UEGlobal.ShowNotify(UEGlobal.GetString("TEAM_INVITE_SEND"), DlgTipMan.MessageType.ERROR);
	}

    //邀请玩家加入队伍确认
    public static void TeamInviteRqst(int iRet, int hRpc)
	{
        UESession session = UEGlobal.GetSession();
		if (session == null)
			return;

        // hRpc is the handle under which the session stored the server's invitation RPC; an
        // unknown handle or an RPC of another type makes the cast return null and nothing is sent.
        LANRAREL.IO.TeamInviteRqst invitation = session.GetRPC(hRpc) as LANRAREL.IO.TeamInviteRqst;
		if (invitation != null)
		{
            // iRet becomes the retcode of the RPC's result, and the same RPC object is sent back
            // as the reply.
            TeamInviteRqstRes arg = invitation.GetResult() as TeamInviteRqstRes;
            arg.retcode = iRet;

			_SendDlvProtocol(invitation);
            // The handle is deleted only after the reply is handed to the send path, ending its
            // entry in the session's RPC store.
            session.DeleteRPC(hRpc);
		}
	}

    //通知对方客户端是否已拒绝申请
    public static void TeamApplyRqst(int iRet, int hRpc)
	{
        UESession session = UEGlobal.GetSession();
        if (session == null)
            return; 

        // Same reply pattern as TeamInviteRqst: iRet is written into the result's retcode and the
        // RPC is sent back; here the handle stays registered after the send.
        LANRAREL.IO.TeamApplyRqst application = session.GetRPC(hRpc) as LANRAREL.IO.TeamApplyRqst;

        if (application != null)
        {
            TeamApplyRqstRes arg = application.GetResult() as TeamApplyRqstRes;
            arg.retcode = iRet;
            _SendDlvProtocol(application);
        }
	}

    //通知对方客户是否同意组队
    public static void TeamInviteNotify(int iRet, int hRpc)
    {
        UESession session = UEGlobal.GetSession();
        if (session == null)
            return; 

        // Reply to an invite notification: the player's answer goes into retcode, the RPC is sent
        // back, and the handle is then deleted as in TeamInviteRqst.
        LANRAREL.IO.TeamInviteNotify notify = session.GetRPC(hRpc) as LANRAREL.IO.TeamInviteNotify;
        if (notify != null)
        {
            TeamInviteNotifyRes arg = notify.GetResult() as TeamInviteNotifyRes;
            arg.retcode = iRet;
            _SendDlvProtocol(notify);
            session.DeleteRPC(hRpc);
        }
    }
    
    //离队
    public static void TeamLeave()
    {
		UEHostPlayer hostplayer = UEGlobal.GetHostPlayer();
		// Without a team nothing is sent; a host player must exist since it is read directly.
		if(hostplayer.Team == null) 
			return;
        
		// The host is both operator and target (roleid and dest_role_id are both CID) with reason
		// 0; TeamKickOut and TeamDismiss send the same packet type with reason 1 and 2.
		TeamLeave protocol = new TeamLeave();
		protocol.roleid = hostplayer.CID;
		protocol.team_id = hostplayer.Team.GetTeamId();
		protocol.reason = 0;
		protocol.dest_role_id = hostplayer.CID;
        protocol.uclient_sid = 0;
		
		_SendDlvProtocol(protocol);
	}
    
    //请出playerId离开队伍
    public static void TeamKickOut(long playerId)
    {
		UEHostPlayer hostplayer = UEGlobal.GetHostPlayer();
		// Leader-only: the request is dropped when the host has no team or when GetLeaderId
		// differs from the host's CID.
		if(hostplayer.Team == null || hostplayer.Team.GetLeaderId() != hostplayer.CID) 
			return;
        
		TeamLeave protocol = new TeamLeave(); 
		protocol.roleid = hostplayer.CID; //操作者
		protocol.dest_role_id = playerId;  //目标队员
		protocol.team_id = hostplayer.Team.GetTeamId();
		// Reason 1 marks this TeamLeave as a kick, with the leader as roleid and the removed
		// member as dest_role_id.
		protocol.reason = 1;
		protocol.uclient_sid = 0;
		
		_SendDlvProtocol(protocol);
	}
	
	//解散队伍
	public static void TeamDismiss()
	{
		UEHostPlayer hostplayer = UEGlobal.GetHostPlayer();
		// Same leader-only gate as TeamKickOut.
		if(hostplayer.Team == null || hostplayer.Team.GetLeaderId() != hostplayer.CID) 
			return;
        
		TeamLeave protocol = new TeamLeave();
		protocol.roleid = hostplayer.CID;
		protocol.dest_role_id = hostplayer.CID;  
		protocol.team_id = hostplayer.Team.GetTeamId();
		// Dismissal uses the leader as both operator and target, exactly the fields of a plain
		// leave, so reason 2 is the only field that tells the two apart.
		protocol.reason = 2;
		protocol.uclient_sid = 0;
        
		_SendDlvProtocol(protocol);
    }
    
    //将队长传给指定队员
    public static void TeamAbdicate(long playerId)
    {
		UEHostPlayer hostplayer = UEGlobal.GetHostPlayer();
		// Leader-only as well; candidate_id is the member who is to become leader.
		if(hostplayer.Team == null || hostplayer.Team.GetLeaderId() != hostplayer.CID) 
			return;
        
		TeamAbdicate protocol = new TeamAbdicate();
		protocol.roleid = hostplayer.CID;
		protocol.candidate_id = playerId; 
		protocol.team_id = hostplayer.Team.GetTeamId();
		protocol.uclient_sid = 0;
		
		_SendDlvProtocol(protocol);
	}
    //队伍平台，注册
    public static void TeamPlatformRegister(uint dungeonId, UETeamPlatformBaseMan.PlatformType playformType, int randomRegiste = 0)
    {
        PlatformRegister protocol = new PlatformRegister();
        UEHostPlayer hostplayer = UEGlobal.GetHostPlayer();
        protocol.roleid = hostplayer.CID;
        // team_id is filled only when the host leads a team; a plain member and a host with no
        // team both send team_id 0.
        if ((null != hostplayer.Team) && (hostplayer.Team.GetLeaderId() == hostplayer.CID))
        {
            protocol.team_id = hostplayer.Team.GetTeamId();
        }
        else
        {
            protocol.team_id = 0;
        }
        
        protocol.platform_type = (int)playformType;
        // dungeonId is cast from uint to int for tid, and randomRegiste is narrowed to sbyte for
        // random_register.
        protocol.tid = (int)dungeonId;
        protocol.random_register = (sbyte)randomRegiste;
        
        _SendDlvProtocol(protocol);
    }

    //队伍平台，取消注册
    public static void TeamPlatformCancel(uint dungeonId, UETeamPlatformBaseMan.PlatformType playformType)
    {
        // Cancel carries only the host role, the dungeon template and the platform type; no team
        // id is sent.
        PlatformCancel protocol = new PlatformCancel();
        UEHostPlayer hostplayer = UEGlobal.GetHostPlayer();
        protocol.roleid = hostplayer.CID;
        protocol.tid = (int)dungeonId;
        protocol.platform_type = (int)playformType;
        _SendDlvProtocol(protocol);
    }

    //队伍平台，进入副本
    public static void TeamPlatformEnter(bool isAgree, uint dungeonId, long teamId, UETeamPlatformBaseMan.PlatformType platType, int poolId)
    {
        PlatformTeamInvite_Re protocol = new PlatformTeamInvite_Re();
        UEHostPlayer hostplayer = UEGlobal.GetHostPlayer();
        protocol.roleid = hostplayer.CID;
        protocol.tid = (int)dungeonId;
        protocol.wait_team_id = teamId;
        protocol.pool_id = poolId;
        
        // isAgree maps to retcode 0 for agree and 1 for refuse; teamId and poolId are passed
        // through from the caller as wait_team_id and pool_id.
        if (isAgree)
        {
            protocol.retcode = 0;
        }
        else
        {
            protocol.retcode = 1;
        }
        protocol.platform_type = (int)platType;
        
        _SendDlvProtocol(protocol);
    }

    //队伍平台，获取平台信息
    public static void TeamPlatformRegisterInfo()
    {
        // Sent with no fields set at all.
        PlatformRegisterInfo protocol = new PlatformRegisterInfo();
        _SendDlvProtocol(protocol);
    }

    //----------社交系统----------
    // 发送全局聊天数据
    public static void SendChatData(byte channel, string msg, int pack, int slot)
    {
		// A null or empty message returns before anything is built.
		if (string.IsNullOrEmpty(msg))
            return;

		// Precondition: a session and a host player must exist, since both are dereferenced below
		// without checks.
		UESession session = UEGlobal.GetSession();

        //发聊天协议包
        PublicChat protocol = new PublicChat();
        protocol.channel = channel;
        protocol.roleid = session.CharacterID;
        protocol.emotion = UEGlobal.GetHostPlayer().GetCurEmotionSet();

		// pack >= 0 sends an equipment link: a chat_equip command with pack as where and slot as
		// index, plus the chat skin; any negative pack sends a chat_skin command with only the
		// skin. Example: pack 1, slot 7 gives where 1, index 7; pack -1 ignores slot.
		if (pack >= 0)
		{
			ChatEquipItemC2S equipItem = new ChatEquipItemC2S();
			equipItem.cmd_id = (int)ChatEquipItemC2S.cmdid_type.chat_equip;
			equipItem.theEquip.where = (byte)pack;
			equipItem.theEquip.index = (short)slot;
            
            // The skin id stays -1 when UEGlobal.GetUserChatSkin returns null.
            int skinID = -1;
            if(UEGlobal.GetUserChatSkin() != null)
            {
                skinID = UEGlobal.GetUserChatSkin().CurSelectedSkinID();
            }
            equipItem.theChatSkinID.skin_id = skinID;

            // The command is marshalled into its own little-endian stream, which becomes the
            // packet's data field.
            OctetsStreamLE os = new OctetsStreamLE();
            equipItem.Marshal(os);
            protocol.data = os;
		}
        else
        {
            ChatEquipItemC2S cmd = new ChatEquipItemC2S();
            cmd.cmd_id = (int)ChatEquipItemC2S.cmdid_type.chat_skin;
            int skinID = -1;
            if (UEGlobal.GetUserChatSkin() != null)
            {
                skinID = UEGlobal.GetUserChatSkin().CurSelectedSkinID();
            }
            cmd.theChatSkinID.skin_id = skinID;

            OctetsStreamLE os = new OctetsStreamLE();
            cmd.Marshal(os);
            protocol.data = os;
        }

        // The text is encoded with UEDataUtil.MarshalString; nothing leaves until SendNetData on
        // the next line.
        protocol.msg = UEDataUtil.MarshalString(msg);
        session.SendNetData(protocol);
    }

    //发送私聊数据
    public static void SendPrivateChatData(long dst_roleid, string msg, int pack, int slot)
    {
		if(string.IsNullOrEmpty(msg))
            return;

		// Same precondition as SendChatData: the session and host player are used without null
		// checks.
		UESession session = UEGlobal.GetSession();
		
        //发聊天协议包
        PrivateChat protocol = new PrivateChat();
		// Private chat names the sender and the single receiver and has no channel field.
		protocol.src_roleid = session.CharacterID;
		protocol.dst_roleid = dst_roleid;
		protocol.emotion = UEGlobal.GetHostPlayer().GetCurEmotionSet();
		
		// Same pack rule as SendChatData: pack >= 0 links the item at where pack, index slot, with
		// the skin; a negative pack sends only the skin, -1 if no skin manager exists.
		if(pack >= 0)
        {
			ChatEquipItemC2S equipItem = new ChatEquipItemC2S();
			equipItem.cmd_id = (int)ChatEquipItemC2S.cmdid_type.chat_equip;
			equipItem.theEquip.where = (byte)pack;
			equipItem.theEquip.index = (short)slot;

            int skinID = -1;
            if (UEGlobal.GetUserChatSkin() != null)
            {
                skinID = UEGlobal.GetUserChatSkin().CurSelectedSkinID();
            }
            equipItem.theChatSkinID.skin_id = skinID;

            OctetsStreamLE os = new OctetsStreamLE();
            equipItem.Marshal(os);
            protocol.data = os;
        }
        else
        {
            ChatEquipItemC2S cmd = new ChatEquipItemC2S();
            cmd.cmd_id = (int)ChatEquipItemC2S.cmdid_type.chat_skin;

            int skinID = -1;
            if (UEGlobal.GetUserChatSkin() != null)
            {
                skinID = UEGlobal.GetUserChatSkin().CurSelectedSkinID();
            }
            cmd.theChatSkinID.skin_id = skinID;

            OctetsStreamLE os = new OctetsStreamLE();
            cmd.Marshal(os);
            protocol.data = os;
        }
        
        protocol.msg = UEDataUtil.MarshalString(msg);
        session.SendNetData(protocol);
    }

    //初始化时取得邮件和好友数据
    public static void GetMailAndFriendData()
    {
        UESession session = UEGlobal.GetSession();
        if (session == null) return;

		// Sent only once a friend manager exists, since friend_ver is read from its
		// FriendDataVersion.
		if(UEGlobal.GetFriendMan() != null)
		{
			GetMailAndFriend protocol = new GetMailAndFriend();
			protocol.roleid = session.CharacterID;
			protocol.uclient_sid = 0;
			protocol.friend_ver = UEGlobal.GetFriendMan().FriendDataVersion;
			
			session.SendNetData(protocol);
		}
    }

	//获取卡卡路好友信息
    public static void GetKaKaoRoleInfoData(RpcDataVector<AccountClusterInfo> accounts)
    {
        UESession session = UEGlobal.GetSession();
        if (session == null) return;
        // Skipped when no friend manager exists, like the other friend requests, though nothing is
        // read from the manager; accounts is attached as given.
        if (UEGlobal.GetFriendMan() != null)
        {
            GetClusterRoleList protocol = new GetClusterRoleList();
            protocol.roleid = session.CharacterID;
            protocol.uclient_sid = 0;
            protocol.accounts = accounts;

            session.SendNetData(protocol);
        }
    }


    // 发送邀请卡卡路好友数据
    public static void GetAccountInviteInfo()
	{
		UESession session = UEGlobal.GetSession();
        if (session == null) return;

		// Asks for invite data of this account; the account id is wrapped from session.AccountID.
		if(UEGlobal.GetFriendMan() != null)
		{
			GetAccountInviteInfo protocol = new GetAccountInviteInfo();
			protocol.roleid = session.CharacterID;
			protocol.accountid = new Octets(session.AccountID);

			session.SendNetData(protocol);
		}
	}
	
	// 发送卡卡路邀请数据
	public static void SendInviteKakaoFriend(string accountid)
	{
		UESession session = UEGlobal.GetSession();
        if (session == null) return;

        // src_aid is this session's account and dest_aid the given account string, each wrapped as
        // Octets.
        if (UEGlobal.GetFriendMan() != null)
        {
			InviteAccountFriend protocol =  new InviteAccountFriend();
			protocol.roleid = session.CharacterID;
			protocol.src_aid = new Octets(session.AccountID);
			protocol.dest_aid = new Octets(accountid);
			protocol.uclient_sid = 0;

            session.SendNetData(protocol);
        }
	}
	
    /// <summary>
    /// Requests a purchase order id for itemid; SDKMan's game and channel ids arrive as strings and
    /// go through int.Parse, so a non-numeric value throws FormatException before anything is sent.
    /// </summary>
    public static void GetLineShopOrderID(string userkey,string itemid)
    {
        UESession session = UEGlobal.GetSession();
        if (session == null) return;
        GetLineShopOrderID protocol = new GetLineShopOrderID();
        // The account id here goes through UEDataUtil.MarshalString, while most other requests
        // wrap it with new Octets.
        protocol.accountid = UEDataUtil.MarshalString(session.AccountID);
        protocol.roleid = session.CharacterID;
        protocol.game_id =int.Parse(SDKMan.GetInstance().GetGameID());
        protocol.channel_id =int.Parse(SDKMan.GetInstance().GetChannelID());
        protocol.cluster_id = session.NetManager.idZone; //从通讯包取，因为选人登录后客户端Session的ClusterID清零
        protocol.goods_id = UEDataUtil.MarshalString(itemid);

        session.SendNetData(protocol);
    }
	
    //添加好友
    public static void AddFriend(string roleName)
    {
        UESession session = UEGlobal.GetSession();
        if (session == null) return;

        // Adds by name: dst_roleid is fixed at -1 and the marshalled roleName identifies the
        // target.
        AddFriend protocol = new AddFriend();
        protocol.src_roleid = session.CharacterID;
        protocol.dst_roleid = -1; //-1表示聊天框的添加，否则卡卡路请求
        protocol.name = UEDataUtil.MarshalString(roleName);
        protocol.uclient_sid = 0;

		// A social event is reported through UEGrowthyMan with an empty detail string before the
		// packet is sent.
		UEGrowthyMan.SendGrowthySocialEvent(GROWTHY_SOCIAL_RSN.SEND_INVITE, string.Empty);
        session.SendNetData(protocol);
    }

    //卡卡路添加一个角色做好友
    public static void AddFriend(long roleID)
    {
        // Non-positive ids are ignored. Then, in order, the add is refused with a notice on the
        // central server, on a chaos maze map, or when the role is already in the friend list; the
        // session is needed only after all three checks pass.
        if (roleID <= 0)
            return;
        if (UEGlobal.IsServerCentral())
        {
            //国服竞技系统内不得发送好友邀请
            UEGlobal.ShowNotify(UEGlobal.GetString("FIREND_ADD_IN_ARENA_FORBID"), DlgTipMan.MessageType.ERROR);
            return;
        }
        if (UEPlayerUtil.IsHostInChaosMazeMap())
        {
            UEGlobal.ShowNotify(UEGlobal.GetString("GENERAL_OP_FORBID"), DlgTipMan.MessageType.ERROR);
            return;
        }
		if(UEGlobal.GetFriendMan() != null && UEGlobal.GetFriendMan().GetFriendByID(roleID) != null)
		{
			UEGlobal.ShowNotify(UEGlobal.GetString("FIREND_ADD_ALREADY"), DlgTipMan.MessageType.ERROR);
			return;
		}
        UESession session = UEGlobal.GetSession();
        if (session == null)
            return;
        // Here the target is the role id and name is an empty Octets, the reverse of the by-name
        // overload.
        AddFriend protocol = new AddFriend();
        protocol.src_roleid = session.CharacterID;
        protocol.dst_roleid = roleID; //-1表示聊天框的添加，否则卡卡路请求
        protocol.name = new Octets(); //流程上为空
        protocol.uclient_sid = 0;
		
		UEGrowthyMan.SendGrowthySocialEvent(GROWTHY_SOCIAL_RSN.SEND_INVITE, string.Empty);
        session.SendNetData(protocol);
    }

	//删除好友
    public static void DeleteFriend (long dst_roleid)
    {
        UESession session = UEGlobal.GetSession();
        if (session == null)
            return;

        // Removes dst_roleid from this role's friends; with no session nothing is sent.
        DelFriend protocol = new DelFriend();
        protocol.src_roleid = session.CharacterID;
        protocol.dst_roleid = dst_roleid;
        protocol.uclient_sid = 0;

        session.SendNetData(protocol);
    }

	//删除临时好友
    public static void DeleteTempFriend (long dst_roleid)
    {
        UESession session = UEGlobal.GetSession();
        if (session == null)
            return;

        // Same fields as DeleteFriend but for the temporary friend list.
        DelTempFriend protocol = new DelTempFriend();
        protocol.src_roleid = session.CharacterID;
        protocol.dst_roleid = dst_roleid;
        protocol.uclient_sid = 0;

        session.SendNetData(protocol);
    }

    //添加好友回应
    public static void AddFriendResponse (long dst_roleid)
    {
        UESession session = UEGlobal.GetSession();
        if (session == null)
            return; 

        // src_roleid is this role and dst_roleid the other role; no accept or refuse flag is
        // carried.
        AddFriendResponse protocol = new AddFriendResponse();
        protocol.src_roleid = session.CharacterID;
        protocol.dst_roleid = dst_roleid;
        protocol.uclient_sid = 0;

        session.SendNetData(protocol);
    }

    //查看历史奇遇
    public static void GetMessage (long dst_roleid)
    {
        UESession session = UEGlobal.GetSession();
        if (session == null)
            return; 

        // opposite_roleid names the other party whose message history is asked for.
        GetMessage protocol = new GetMessage();
        protocol.roleid = session.CharacterID;
        protocol.opposite_roleid = dst_roleid;
        protocol.uclient_sid = 0;

        session.SendNetData(protocol);
    }
    
	//请求仇敌信息
    public static void GetEnemyInfo(long roleid)
	{ 
		UESession session = UEGlobal.GetSession();
        if (session == null) 
			return;

		// Uses the roleid argument instead of session.CharacterID, so the caller decides whose
		// enemy list is requested.
		GetEnemyList protocol = new GetEnemyList();
		protocol.roleid = roleid;
		session.SendNetData(protocol);
	}
	
	//获取可切换的线路列表
    public static void GetLineList(long roleid)
	{ 
		UESession session = UEGlobal.GetSession();
        if (session == null) 
			return;

		// As in GetEnemyInfo, the role id comes from the caller, not from the session.
		GetLineList protocol = new GetLineList();
		protocol.roleid = roleid;
		session.SendNetData(protocol);
	}

    //查看历史奇遇
    public static void GetNewMessage (long dst_roleid)
    {
        UESession session = UEGlobal.GetSession();
        if (session == null)
            return; 

        // Same three fields as GetMessage; only the packet type differs.
        GetNewMessage protocol = new GetNewMessage();
        protocol.roleid = session.CharacterID;
        protocol.opposite_roleid = dst_roleid;
        protocol.uclient_sid = 0;

        session.SendNetData(protocol);
    }



	//获得黑名单
	public static void GetBlackList()
	{
		UESession session = UEGlobal.GetSession();
		if(session == null)
			return;

		// Carries only the current role and uclient_sid 0.
		GetBlackList protocol = new GetBlackList();
		protocol.roleid = session.CharacterID;
		protocol.uclient_sid = 0;
		session.SendNetData(protocol);
	}
	
	/// <summary>
	/// Adds dst_roleid to the current role's blacklist; a missing session drops the request.
	/// </summary>
	public static void AddToBlackList(long dst_roleid)
    {
		UESession session = UEGlobal.GetSession();
		if(session == null) return;

        AddToBlackList protocol = new AddToBlackList();
        protocol.src_roleid = session.CharacterID;
        protocol.dst_roleid = dst_roleid;
        protocol.uclient_sid = 0;

        session.SendNetData(protocol);
    }
	
	/// <summary>
	/// Inverse of AddToBlackList with the same three fields.
	/// </summary>
	public static void DelFromBlackList(long dst_roleid)
	{
		UESession session = UEGlobal.GetSession();
		if(session == null) return;
		
		DelFromBlackList protocol = new DelFromBlackList();
		protocol.src_roleid = session.CharacterID;
		protocol.dst_roleid = dst_roleid;
		protocol.uclient_sid = 0;
		
		session.SendNetData(protocol);
	}

    //取得临时好友
    public static void GetTempFriendList()
    {
        UESession session = UEGlobal.GetSession();
        if (session == null)
            return;

        // Requests the temporary friend list of the current role.
        GetTempFriends protocol = new GetTempFriends();
        protocol.roleid = session.CharacterID;
        protocol.uclient_sid = 0;

        session.SendNetData(protocol);
    }

    //查询上线的好友
    public static void QueryNewNotify()
    {
        UESession session = UEGlobal.GetSession();
        if (session == null) return;

        // Carries only the role id and uclient_sid 0.
        QueryNewNotify protocol = new QueryNewNotify();
        protocol.roleid = session.CharacterID;
        protocol.uclient_sid = 0;

        session.SendNetData(protocol);
    }

    //取得战盟
    public static void GetLeague()
    {
        UESession session = UEGlobal.GetSession();
        if (session == null)
            return;

        // Requests the current role's league; no league id is sent.
        LeagueGet protocol = new LeagueGet();
        protocol.roleid = session.CharacterID;
        protocol.uclient_sid = 0;

        session.SendNetData(protocol);
    }

    //战盟升级
    public static void LeagueLevelUp()
    {
        UESession session = UEGlobal.GetSession();
        if (session == null)
            return;

        // Carries only the role id and uclient_sid; no league id or target level.
        LeagueUpgrade protocol = new LeagueUpgrade();
        protocol.roleid = session.CharacterID;
        protocol.uclient_sid = 0;

        session.SendNetData(protocol);
    }

    //获取战盟列表
    public static void GetLeaguesList(uint pageNum)
    {
        UESession session = UEGlobal.GetSession();
        if (session == null)
            return;

        // pageNum selects the page of the league list.
        GetLeagueBasicInfoList protocol = new GetLeagueBasicInfoList();
        protocol.roleid = session.CharacterID;
        protocol.page_num = pageNum;
        protocol.uclient_sid = 0;

        session.SendNetData(protocol);
    }

    //获取战盟成员列表
    public static void GetLeagueMemberList(uint pageNum)
    {
        UESession session = UEGlobal.GetSession();
        if (session == null)
            return;

        // The page number goes out in a field named page, not page_num as in the other list
        // requests.
        GetLeagueMemberInfo protocol = new GetLeagueMemberInfo();
        protocol.roleid = session.CharacterID;
        protocol.page = pageNum;
        protocol.uclient_sid = 0;

        session.SendNetData(protocol);
    }

    //申请修改公告
    public static void RequestLeagueAnnouce(string content)
    {
        UESession session = UEGlobal.GetSession();
        if (session == null)
            return;

        // The announcement text is encoded with UEDataUtil.MarshalString.
        ModifyLeagueAnnounce protocol = new ModifyLeagueAnnounce();
        protocol.roleid = session.CharacterID;
        protocol.league_announce = UEDataUtil.MarshalString(content);
        protocol.uclient_sid = 0;

        session.SendNetData(protocol);
    }

    //申请加入
    public static void ApplyJoinLeague(long leagueID)
    {
        UESession session = UEGlobal.GetSession();
        if (session == null)
            return;

        // leagueID names the league the current role applies to.
        ApplyJoinLeague protocol = new ApplyJoinLeague();
        protocol.roleid = session.CharacterID;
        protocol.league_id = leagueID;
        protocol.uclient_sid = 0;

        session.SendNetData(protocol);
    }

    //申请入盟审核
    public static void LeagueAuditApply(long apply_player_id, bool isAgree)
    {
        UESession session = UEGlobal.GetSession();
        if (session == null)
            return;

        LeagueAuditApply protocol = new LeagueAuditApply();
        protocol.roleid = session.CharacterID;
        protocol.apply_player_id = apply_player_id;
        // isAgree is sent as a byte, 1 for true and 0 for false.
        protocol.bAgree = (byte)(isAgree ? 1 : 0);
        protocol.uclient_sid = 0;

        session.SendNetData(protocol);
    }
    
    //获取申请列表
    public static void GetLeagueApplyList(uint page)
    {
        UESession session = UEGlobal.GetSession();
        if (session == null)
            return;

        // page selects the page of pending applications.
        GetLeagueApplyList protocol = new GetLeagueApplyList();
        protocol.page_num = page;
        protocol.roleid = session.CharacterID;
        protocol.uclient_sid = 0;

        session.SendNetData(protocol);
    }

    //战盟邀请
    public static void LeagueInvite(long targetPlayerID)
    {
        UESession session = UEGlobal.GetSession();
        if (session == null)
            return;

        // target_player_id is the player being invited.
        LeagueInvite protocol = new LeagueInvite();
        protocol.roleid = session.CharacterID;
        protocol.target_player_id = targetPlayerID;
        protocol.uclient_sid = 0;

        session.SendNetData(protocol);
    }

    //战盟邀请批复
    public static void AgreeJoinLeague(long leagueID, long inviterID, bool isAgree)
    {
        UESession session = UEGlobal.GetSession();
        if (session == null)
            return;

        AgreeJoinLeague protocol = new AgreeJoinLeague();
        protocol.roleid = session.CharacterID;
        protocol.league_id = leagueID;
        protocol.inviter_id = inviterID;
        // Answers an invitation: leagueID and inviterID identify it, and isAgree is sent as byte 1
        // or 0.
        protocol.agree = (byte)(isAgree ? 1 : 0);
        protocol.uclient_sid = 0;

        session.SendNetData(protocol);
    }

    //撤销加入战盟
    public static void WithdrawLeague()
    {
        UESession session = UEGlobal.GetSession();
        if (session == null)
            return;

        // Carries only the role id; no league id.
        WithdrawLeague protocol = new WithdrawLeague();
        protocol.roleid = session.CharacterID;
        protocol.uclient_sid = 0;

        session.SendNetData(protocol);
    }

    //从战盟脱离
    public static void ResignLeague()
    {
        UESession session = UEGlobal.GetSession();
        if (session == null)
            return;

        // Builds the same LeagueResign packet, with the same fields, as LeagueResign() further
        // below.
        LeagueResign protocol = new LeagueResign();
        protocol.roleid = session.CharacterID;
        protocol.uclient_sid = 0;

        session.SendNetData(protocol);
    }

    //获取战盟数据
    public static void GetLeagueBriefInfo(long leagueID)
    {
        UESession session = UEGlobal.GetSession();
        if (session == null)
            return;

        // leagueID selects the league whose brief info is requested.
        GetLeagueBriefInfo protocol = new GetLeagueBriefInfo();
        protocol.roleid = session.CharacterID;
        protocol.league_id = leagueID;
        protocol.uclient_sid = 0;

        session.SendNetData(protocol);
    }

    //公会解散
    public static void DismissLeague()
    {
        UESession session = UEGlobal.GetSession();
        if (session == null)
            return;
        // Carries only the role id and uclient_sid.
        DismissLeague protocol = new DismissLeague();
        protocol.roleid = session.CharacterID;
        protocol.uclient_sid = 0;

        session.SendNetData(protocol);
    }

    //公会解散恢复
    public static void RecoverLeague()
    {
        UESession session = UEGlobal.GetSession();
        if (session == null)
            return;
        // Counterpart of DismissLeague, sent as UndoDismissLeague with the same fields.
        UndoDismissLeague protocol = new UndoDismissLeague();
        protocol.roleid = session.CharacterID;
        protocol.uclient_sid = 0;

        session.SendNetData(protocol);
    }


    //职位任命
    public static void LeagueCommission(long targetPlayerID, byte caste)
    {
        UESession session = UEGlobal.GetSession();
        if (session == null)
            return;

        LeagueCommission protocol = new LeagueCommission();
        protocol.roleid = session.CharacterID;
        protocol.uclient_sid = 0;

        protocol.target_player_id = targetPlayerID;
        // caste is passed through as the byte given by the caller.
        protocol.caste = caste;

        session.SendNetData(protocol);
    }

    //战盟自行辞退
    public static void LeagueResign()
    {
        UESession session = UEGlobal.GetSession();
        if (session == null)
            return;

        // Identical to ResignLeague in packet type and fields.
        LeagueResign protocol = new LeagueResign();
        protocol.roleid = session.CharacterID;
        protocol.uclient_sid = 0;

        session.SendNetData(protocol);
    }

    //请出战盟
    public static void LeagueExpel(long targetPlayerID)
    {
        UESession session = UEGlobal.GetSession();
        if (session == null)
            return;

        LeagueExpel protocol = new LeagueExpel();
        protocol.roleid = session.CharacterID;
        protocol.uclient_sid = 0;

        // The expelled player goes in target_player_id; the acting role is the current role.
        protocol.target_player_id = targetPlayerID;
        session.SendNetData(protocol);
    }

    //管理权转移
    public static void LeagueDemise(long targetPlayerID)
    {
        UESession session = UEGlobal.GetSession();
        if (session == null)
            return;

        LeagueDemise protocol = new LeagueDemise();
        protocol.roleid = session.CharacterID;
        protocol.uclient_sid = 0;

        // target_player_id is the player who receives management.
        protocol.target_player_id = targetPlayerID;
        session.SendNetData(protocol);
    }

    //设置自动入盟等级
    public static void LeagueAutoJoinLevelSet(byte level, byte auto_join_switch)
    {
        UESession session = UEGlobal.GetSession();
        if (session == null)
            return;
        SetAutoJoinLeagueCfg protocol = new SetAutoJoinLeagueCfg();
        protocol.roleid = session.CharacterID;
        protocol.uclient_sid = 0;
        // level sets the minimum level and auto_join_switch is passed through as the switch byte.
        protocol.level_min = level;
        protocol.auto_join_switch = auto_join_switch;
        session.SendNetData(protocol);
    }
    //拒绝所有入会申请消息
    public static void LeagueRefuseAllApply()
    {
        UESession session = UEGlobal.GetSession();
        if (session == null)
            return;
        // Carries only the role id and uclient_sid.
        LeagueRefuseAllApply protocol = new LeagueRefuseAllApply();
        protocol.roleid = session.CharacterID;
        protocol.uclient_sid = 0;
        session.SendNetData(protocol);
    }
     
    //修改战盟权限
    public static void LeaguePrivilege(LANRAREL.Common.RpcDataVector<LeagueRightsInfo> rights)
    {
        UESession session = UEGlobal.GetSession();
        if (session == null)
            return;

        LeagueModifyRights protocol = new LeagueModifyRights();
        protocol.roleid = session.CharacterID;
        protocol.uclient_sid = 0;
        // rights is attached as given.
        protocol.rights = rights;

        session.SendNetData(protocol);
    }

    
    //天梯大厅查询战报 
    public static void RequestCombatLog(long roldID)
    {
        UESession session = UEGlobal.GetSession();
        if (session == null)
            return;

        GetPvpladderRecord protocol = new GetPvpladderRecord();
        // The role id comes from the argument, not from the session.
        protocol.roleid = roldID;
        session.SendNetData(protocol);
    }

    //查实时排行榜
    public static void RequestRankList(long roldID, int rankTID, int pageIndex)
    {
        // The function switch is checked before the session, so with the rank-list feature off
        // nothing is sent even on a live connection.
        if (!UEFunctionSwtich.Get().CheckFuncSwitch(UEFunctionSwtich.FUNC_TYPE.FUNC_GRAB_RANKLIST))
            return;
        UESession session = UEGlobal.GetSession();
        if (session == null)
            return;

        GetIntimeTop protocol = new GetIntimeTop();
        protocol.roleid = roldID;
        protocol.tid = rankTID;
        protocol.pageid = pageIndex;
        session.SendNetData(protocol);
    }

    //断线重连网络Key协议
    public static void Key_Establish()
    {
        UESession session = UEGlobal.GetSession();
        if (session == null)
            return;
        
        UEGame game = UEGlobal.GetGame();
        // Without a game object nothing is sent, since all role fields come from its reconnect
        // info.
        if (game != null)
        {
            // roleId, flag, platform_type and random are read from game.reconnectInfo, so
            // SelectRole must have filled roleId earlier; src_cluster_id comes from
            // NetManager.idZone and the account from session.AccountID.
            KeyReestablish protocol = new KeyReestablish();
            protocol.roleid = game.reconnectInfo.roleId;
            protocol.flag = game.reconnectInfo.flag;
            protocol.platform_type = game.reconnectInfo.platform_type;
            protocol.src_cluster_id = session.NetManager.idZone;
            protocol.accountid = new Octets(session.AccountID);
            protocol.random = game.reconnectInfo.random;
            session.SendNetData(protocol);
        }
    }

    //取得竞技场信息
    public static void GetArenaInfo()
    {
        UESession session = UEGlobal.GetSession();
        if (session == null)
            return;

        GetArenaInfo protocol = new GetArenaInfo();
        // Uses UEGlobal.GetHostPlayerID rather than session.CharacterID for the role.
        protocol.roleid = UEGlobal.GetHostPlayerID();
        session.SendNetData(protocol);
    }
    
  //同步服务器时间
	public static void SendPingInfo()
	{
		UESession session = UEGlobal.GetSession();
        if (session == null)
            return;

		PingCounter protocol = new PingCounter();
		// counter carries Unity's Time.time, the seconds elapsed since the game started.
		protocol.counter = UnityEngine.Time.time;
		session.SendNetData(protocol);
	}

    //一客户端向服务器开通拍卖行的商品项
    public static void AuctionOpenSelfShop()
    {
        // Sent through _SendDlvProtocol, so a missing session drops it.
        AuctionOpenSelfShop protocol = new AuctionOpenSelfShop();
        protocol.roleid = UEGlobal.GetHostPlayerID();
        _SendDlvProtocol(protocol);
    }

    //客户端获取拍卖信息
    public static void AuctionGetListWithFilters(AuctionListWithFilters filters)
    {
        // The caller builds the filter packet; it is sent unchanged, with no role id filled in
        // here.
        _SendDlvProtocol(filters);
    }

    // Puts count of the item at the pack position up for auction at the price.
    public static void AuctionOpen(uint itemId, int location, uint pos, uint count, uint price)
    {
        AuctionOpen protocol = new AuctionOpen();
        protocol.roleid = UEGlobal.GetHostPlayerID();
        // All item details go into the nested info structure; count and price are not checked
        // locally, so zero values go out as given.
        protocol.info.item_id = itemId;
        protocol.info.item_location = location;
        protocol.info.item_pos = pos;
        protocol.info.count = count;
        protocol.info.price = price;
        _SendDlvProtocol(protocol);
    }

    /// <summary>
    /// Bids on auctionId as the host player; the packet has no amount field.
    /// </summary>
    public static void AuctionBid(uint auctionId)
    {
        AuctionBid protocol = new AuctionBid();
        protocol.roleid = UEGlobal.GetHostPlayerID();
        protocol.auction_id = auctionId;
        _SendDlvProtocol(protocol);
    }

    //客户端获取主要拍卖信息
    public static void AuctionGetInfoById(long auctionid)
    {
        AuctionGet protocol = new AuctionGet();
        protocol.roleid = UEGlobal.GetHostPlayerID();
        // auctionid is a long here, while AuctionBid and AucionClose take a uint id.
        protocol.auctionid = auctionid;
        _SendDlvProtocol(protocol);
    }

    //客户端关闭一个拍卖物品
    public static void AucionClose(uint auctionId)
    {
        AuctionClose protocol = new AuctionClose();
        protocol.roleid = UEGlobal.GetHostPlayerID();
        protocol.auction_id = auctionId;
        // reason is always 0 for closes sent from this method.
        protocol.reason = 0;
        _SendDlvProtocol(protocol);
    }


    public static void ClientLogReport(List<string> lstLog)
    {
        if (lstLog == null || lstLog.Count <= 0)
            return;
        ClientLogReport protocol = new ClientLogReport();
        OctetsStream os = new OctetsStream();
        os.marshal(lstLog.Count);
        for (int i = 0; i < lstLog.Count; ++i)
        {
            os.marshal(lstLog[i]);
        }

        // roleid falls back to 0 without a session, though _SendDlvProtocol then drops the packet
        // anyway.
        protocol.roleid = UEGlobal.GetSession() == null ? 0 : UEGlobal.GetSession().CharacterID;
        protocol.data = os;
        _SendDlvProtocol(protocol);
    }

    //获取累积充值奖励信息
    public static void GetChargeAwardInfo()
    {
        UESession session = UEGlobal.GetSession();
        if (session == null)
            return;
        // The session check is needed for AccountID; the role id comes from GetHostPlayerID.
        GetChargeAwardInfo protocol = new GetChargeAwardInfo();
        protocol.roleid = UEGlobal.GetHostPlayerID();
        protocol.accountid = new Octets(session.AccountID);
        protocol.uclient_sid = 0;
        _SendDlvProtocol(protocol);
    }

    //获取战盟建筑信息
    public static void GetLeagueActivity(UELeagueActivityMan.LeagueActivityType activityType)
    {
        UESession session = UEGlobal.GetSession();
        if (session == null)
            return;
        GetLeagueActivity protocol = new GetLeagueActivity();
        protocol.roleid = UEGlobal.GetHostPlayerID();
        // activity_type is the enum's value cast to a byte.
        protocol.activity_type = (byte)activityType;
        protocol.uclient_sid = 0;
        _SendDlvProtocol(protocol);
    }

    //设置战盟建筑信息
    public static void SetLeagueActivity(UELeagueActivityMan.LeagueActivityType activityType, int line, int mapID)
    {
        UESession session = UEGlobal.GetSession();
        if (session == null)
            return;
        SetLeagueActivity protocol = new SetLeagueActivity();
        protocol.roleid = UEGlobal.GetHostPlayerID();
        protocol.activity_type = (byte)activityType;
        protocol.uclient_sid = 0;
        // line and mapID are cast to uint, so a negative value becomes a large unsigned one, for
        // example -1 becomes 4294967295.
        protocol.line_id = (uint)line;
        protocol.map_id = (uint)mapID;
        _SendDlvProtocol(protocol);
    }

    //世界聊天举报
    public static void WorldChatReport(long destRoleID)
    {
        UESession session = UEGlobal.GetSession();
        if (session == null)
            return;
        WorldChatReport protocol = new WorldChatReport();
        // src_roleid is the host and dst_roleid the reported role.
        protocol.src_roleid = UEGlobal.GetHostPlayerID();
        protocol.dst_roleid = destRoleID;
        protocol.uclient_sid = 0;
        _SendDlvProtocol(protocol);
    }

    //获取所有地区领主战盟ID
    public static void GetAllMapOwnerLeagueID()
    {
        UESession session = UEGlobal.GetSession();
        if (session == null)
            return;
        GetAllMapOwnerLeague protocol = new GetAllMapOwnerLeague();
        // Carries only the role id and uclient_sid.
        protocol.roleid = UEGlobal.GetSession().CharacterID;
        protocol.uclient_sid = 0;
        _SendDlvProtocol(protocol);
    }

    //获取战盟战斗的配置
    public static void GetLeagueActivityConfig(uint actType)
    {
        UESession session = UEGlobal.GetSession();
        if (session == null)
            return;
        GetLeagueActivityCfg protocol = new GetLeagueActivityCfg();
        protocol.roleid = UEGlobal.GetSession().CharacterID;
        protocol.uclient_sid = 0;
        // actType selects which activity's configuration is requested.
        protocol.act_type = actType;
        _SendDlvProtocol(protocol);
    }

    //查询公会地图数据
    public static void GetLeagueWarMapList()
    {
        UESession session = UEGlobal.GetSession();
        if (session == null)
            return;
        GetLeagueWarMapList protocol = new GetLeagueWarMapList();
        // Carries only the role id and uclient_sid.
        protocol.roleid = UEGlobal.GetSession().CharacterID;
        protocol.uclient_sid = 0;
        _SendDlvProtocol(protocol);
    }

    //玩家获取分享数据
    public static void GetSpreadInfo()
    {
        UESession session = UEGlobal.GetSession();
        if (null == session)
            return;
        GetSpreadInfo protocol = new GetSpreadInfo();
        // Carries only the current role id.
        protocol.roleid = UEGlobal.GetSession().CharacterID;
        _SendDlvProtocol(protocol);
    }

    //善功
    public static void HelpSacrifice(long targetId, int token, bool only_query = false)
    {
        UESession session = UEGlobal.GetSession();
        if (null == session)
            return;

        HelpSacrifice protocol = new HelpSacrifice();
        protocol.roleid = UEGlobal.GetHostPlayerID();
        protocol.target_rid = targetId;
        protocol.token = token;
        // only_query is sent as byte 1 for true and 0 for false; targetId and token are passed
        // through.
        protocol.only_query = (byte)(only_query ? 1 : 0);
        _SendDlvProtocol(protocol);
    }

    /// <summary>
    /// Same reply pattern as TeamApplyRqst for an engagement notification: iRet goes into retcode
    /// and the RPC is sent back, with the handle left registered.
    /// </summary>
    public static void EngagedRqst(int iRet, int hRpc)
    {
        UESession session = UEGlobal.GetSession();
        if (session == null)
            return;
        LANRAREL.IO.GetEngagedNotify engaged = session.GetRPC(hRpc) as LANRAREL.IO.GetEngagedNotify;
        if (engaged != null)
        {
            GetEngagedNotifyRes arg = engaged.GetResult() as GetEngagedNotifyRes;
            arg.retcode = iRet;
            _SendDlvProtocol(engaged);
        }
    }

    /// <summary>
    /// Same reply pattern for a marriage notification: iRet becomes retcode and the RPC is sent
    /// back; the handle is not deleted.
    /// </summary>
    public static void MarryRqset(int iRet, int hRpc)
    {
        UESession session = UEGlobal.GetSession();
        if (session == null)
            return;
        LANRAREL.IO.GetMarriedNotify marry = session.GetRPC(hRpc) as LANRAREL.IO.GetMarriedNotify;
        if (marry != null)
        {
            GetMarriedNotifyRes arg = marry.GetResult() as GetMarriedNotifyRes;
            arg.retcode = iRet;
            _SendDlvProtocol(marry);
        }
    }

    //玩家选中操作类型:发送给中心服务器
    public static void RemoveEngagedMent(int operate)
    {
        UESession session = UEGlobal.GetSession();
        if (session == null)
            return;

        // operate is passed through unchanged in flag.
        RemoveEngagement protocol = new RemoveEngagement();
        protocol.roleid = UEGlobal.GetHostPlayerID();
        protocol.flag = operate;//0:取消订婚 1：宣布义绝2: 宣布破碎
        _SendDlvProtocol(protocol);
    }
    
    //离婚：选择客户端给出的离婚类型
    public static void DivorceOper(int operate)
    {
        UESession session = UEGlobal.GetSession();
        if (session == null)
            return;
       
        // operate is passed through unchanged in flag.
        Divorce protocol = new Divorce();
        protocol.roleid = UEGlobal.GetHostPlayerID();
        protocol.flag = operate;//0:离婚申请  1：休夫（自己的配偶） 2:休妻（自己的配偶） 3：宣布义绝（在婚姻状态下） 4：宣布破碎（在婚姻状态下）
        _SendDlvProtocol(protocol);
    }

    //获取阵营战争信息
    public static void GetAllCampBoomInfo()
    {
        UESession session = UEGlobal.GetSession();
        if (session == null)
            return;

        // Carries only the host role id.
        GetAllCampInfo protocol = new GetAllCampInfo();
        protocol.roleid = UEGlobal.GetHostPlayerID();
        _SendDlvProtocol(protocol);
    }

    //加入阵营
    public static void JoinCamp(UECampBattleMan.CAMP_ENUM camp)
    {
        UESession session = UEGlobal.GetSession();
        if (session == null)
            return;

        JoinCamp protocol=new JoinCamp();
        protocol.roleid=UEGlobal.GetHostPlayerID();
        // The camp enum's value is sent as a byte.
        protocol.camp_id=(byte)camp;
        _SendDlvProtocol(protocol);
    }

    //获取阵营个人贡献度
    public static void GetCampRoleRank()
    {
        UESession session = UEGlobal.GetSession();
        if (session == null)
            return;
        // Carries only the host role id.
        GetCampRoleRank protocol = new GetCampRoleRank();
        protocol.roleid = UEGlobal.GetHostPlayerID();
        _SendDlvProtocol(protocol);
    }

    //查询家园普通家园列表
    public static void AskNormalHouseList(int worldid, long roleid)
    {
        // Neither world nor role is read from client state; both come from the caller, and a
        // missing session drops the request.
        NormalHouseListGet protocol = new NormalHouseListGet();
        protocol.world_id = worldid;
        protocol.roleid = roleid;
        _SendDlvProtocol(protocol);
    }

    //保存家园留言栏
    public static void UpdateHomeBoard(long roleid, string content)
    {
        HomeAnnouncementUpdate protocol = new HomeAnnouncementUpdate();
        if (protocol != null)
        {
            // content is encoded with UEDataUtil.MarshalString and roleid comes from the caller.
            protocol.data = UEDataUtil.MarshalString(content);
            protocol.roleid = roleid;
        }
        _SendDlvProtocol(protocol);
    }

    //查询全服倒数信息
    public static void QueryOpenWorldCountDown()
    {
        HomeWorldOpenCountDown protocol = new HomeWorldOpenCountDown();
        if (protocol != null)
        {
            // Carries only the host role id.
            protocol.roleid = UEGlobal.GetHostPlayerID();
        }

        _SendDlvProtocol(protocol);
    }

    //查询家园留言信息
    public static void QueryHomeBoard(long role_raise, long role_query)
    { 
        HomeAnnouncementQuery protocol = new HomeAnnouncementQuery();
        // role_raise and role_query are passed through as two separate role ids.
        protocol.roleid_Raise = role_raise;
        protocol.roleid_Query = role_query;

        _SendDlvProtocol(protocol);
    }
    //查询家园访问权限-自己
    public static void QueryHomeAccessControl()
    {
        HomeAccessQuery protocol = new HomeAccessQuery();
        // Queries the host's own access settings.
        protocol.roleid = UEGlobal.GetHostPlayerID();

        _SendDlvProtocol(protocol);
    }

    //更新家园访问权限-自己
    public static void UpdateHomeAccessControl(bool isfriend, bool isteammber, bool isleague, bool isother)
    {
        HomeAccessUpdate protocol = new HomeAccessUpdate();
        protocol.roleid = UEGlobal.GetHostPlayerID();
        // is_couple is always sent as 1; no parameter changes it.
        protocol.is_couple = 1;

        // Each bool becomes 1 or 0: for example (true, false, true, false) sends is_friend 1,
        // is_team 0, is_league 1, is_strange 0.
        if (isfriend)
        {
            protocol.is_friend = 1;
        }
        else
        {
            protocol.is_friend = 0;
        }

        if (isteammber)
        {
            protocol.is_team = 1;
        }
        else
        {
            protocol.is_team  = 0;
        }

        if (isleague)
        {
            protocol.is_league = 1;
        }
        else
        {
            protocol.is_league = 0;
        }

        if (isother)
        {
            protocol.is_strange = 1;
        }
        else
        {
            protocol.is_strange = 0;
        }

        _SendDlvProtocol(protocol);
    }

    //请求家园维护信息;到家园服
    public static void RequestMainTainInfo()
    {
        HomeMaintainQuery protocol = new HomeMaintainQuery();
        // Carries only the host role id.
        protocol.roleid = UEGlobal.GetHostPlayerID();

        _SendDlvProtocol(protocol);
    }
	
	//请求战盟弹劾玩家列表
    public static void GetLeagueAccuseInfo()
    {
        LeagueImpeachApply protocol = new LeagueImpeachApply();
		protocol.roleid = UEGlobal.GetHostPlayerID();
		// option 0 asks for the impeachment list; ApplyLeagueAccuse sends the same packet type
		// with option 1.
		protocol.option = 0;
		_SendDlvProtocol(protocol);	
    }
	
	//战盟弹劾玩家
	public static void ApplyLeagueAccuse()
	{
        LeagueImpeachApply protocol = new LeagueImpeachApply();
		protocol.roleid = UEGlobal.GetHostPlayerID();
		// option 1 is the value that separates this request from GetLeagueAccuseInfo.
		protocol.option = 1;
		_SendDlvProtocol(protocol);
	}

    //查询访问者留言
    public static void GetHomeVisitorMessage(long owner_id, long visitor_id)
    {
        HomeGetVisitorMessage protocol = new HomeGetVisitorMessage();
        // owner_id and visitor_id select the message; both come from the caller.
        protocol.owner_id = owner_id;
        protocol.visitor_id = visitor_id;

        _SendDlvProtocol(protocol);
    }

    //设置访问者留言
    public static void SetHomeVisitorMessage(long owner_id, long visitor_id, string msg, int type)
    {
        HomeSetVisitorMessage protocol = new HomeSetVisitorMessage();
        protocol.owner_id = owner_id;
        protocol.visitor_id = visitor_id;
        // msg is encoded with UEDataUtil.MarshalString and type goes out as trigger_type.
        protocol.content = UEDataUtil.MarshalString(msg);
        protocol.trigger_type = type;

        _SendDlvProtocol(protocol);
    }

    /**
	 * 请求随机角色名
	 * 玩家可能会随机取名字
	 */
	public static void GetRandomRoleName(long roleId, byte gender)
	{
        // roleId and gender are passed through as given.
        GetRandomRoleName protocol = new GetRandomRoleName();
		protocol.roleid = roleId;
		protocol.gender = gender;

		_SendDlvProtocol(protocol);
	}

	/// <summary>
	/// Renames roleId; the new name is encoded with UEDataUtil.MarshalString.
	/// </summary>
	public static void RenameRole(long roleId, string name)
	{
		RenameRole protocol = new RenameRole();
		protocol.roleid = roleId;
		protocol.new_name = UEDataUtil.MarshalString(name);

		_SendDlvProtocol(protocol);
	}

    /**
	 * 查询红包简要信息
	 * just fo gold exchange for now
	 */
	public static void QueryRedPacketBriefInfo(long RoleID , byte PacketType)
	{
        QueryRedPacketBrief protocol = new QueryRedPacketBrief();
		// RoleID and PacketType are passed through as given.
		protocol.roleid=RoleID;
		protocol.packet_type=PacketType;

		_SendDlvProtocol(protocol);
	}	

    /**
	 * 查询红包详细信息
	 * just fo gold exchange for now
	 */
	public static void QueryRedPacketDetailInfo(long RoleID, uint PacketID)
	{
        QueryRedPacketDetail protocol = new QueryRedPacketDetail();
		// PacketID selects the packet whose detail is requested.
		protocol.roleid=RoleID;
		protocol.packet_id=PacketID;

		_SendDlvProtocol(protocol);
	}	
    
    //查询绑定信息
    public static void GetRoleBindInfo(long roleId)
    {
        GetRoleBindInfo protocol = new GetRoleBindInfo();
        // Carries only the given role id.
        protocol.roleid = roleId;
        _SendDlvProtocol(protocol);
    }

    //通知服务器查询订单
    public static void UDPQueryPurchaseOrder(string itemid, string orderid, string token, string clientid, string clientsecret)
	{
        UESession session = UEGlobal.GetSession();
        if (session == null)
            return;
        UDPNotifyAndQueryOrder protocol = new UDPNotifyAndQueryOrder();
        protocol.accountid = new Octets(session.AccountID);
        protocol.roleid = session.CharacterID;
        // cluster_id is read from session.curSever.ServerClusterId here, while GetLineShopOrderID
        // reads NetManager.idZone.
        protocol.cluster_id = session.curSever.ServerClusterId;
        protocol.goods_id = new Octets(itemid);
        protocol.token = new Octets(token);
        protocol.orderid = new Octets(orderid);
        protocol.clientid = new Octets(clientid);
        // sign is the string UESysUtil.GetMD5Str returns for token followed directly by
        // clientsecret, with no separator; clientsecret itself is not placed in any field.
        string signString = UESysUtil.GetMD5Str(token + clientsecret);
        protocol.sign = new Octets(signString);
        session.SendNetData(protocol);
	}
}
