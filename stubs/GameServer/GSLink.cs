// Stands in for the game server's link: one client's connection, its login handshake and role list.
using System;
using System.IO;
using System.IO.Compression;
using System.Net.Sockets;
using LANRAREL;
using LANRAREL.Common;
using LANRAREL.Common.Security;
using LANRAREL.Rpcdata;

public partial class GSLink
{
    // The client checks that the server's version is at most this.
    private const int SERVER_VERSION = 220;
    // A deleted role can be restored for this many seconds.
    private const int DELETE_DELAY = 7 * 24 * 3600;

    private readonly Socket mSocket;
    private readonly GSServer mServer;
    private readonly GSStore mStore;
    private readonly object mSendLock = new object();
    private readonly OctetsStream mIn = new OctetsStream();

    private Security mISec;
    private Security mOSec;
    private MemoryStream mDeflated;
    private DeflateStream mDeflater;

    private Octets mChallenge;
    private Octets mProof;
    private GSAccount mAccount;
    private GSRole mRole;
    private GSWorld mWorld;
    private bool mClosed;

    public GSLink(Socket socket, GSServer server)
    {
        mSocket = socket;
        mServer = server;
        mStore = server.Store;
    }

    public GSServer Server
    {
        get { return mServer; }
    }

    public GSRole Role
    {
        get { return mRole; }
    }

    public GSStore Store
    {
        get { return mStore; }
    }

    public GSTemplates Templates
    {
        get { return mServer.Templates; }
    }

    // Entered the world: the client takes world messages from here on.
    public bool InWorld
    {
        get { return mWorld != null; }
    }

    public bool Closed
    {
        get { return mClosed; }
    }

    public void Run()
    {
        try
        {
            SendChallenge();
            byte[] buf = new byte[65536];
            while (!mClosed)
            {
                int n = mSocket.Receive(buf);
                if (n <= 0)
                {
                    break;
                }
                Octets data = new Octets();
                data.insert(0, buf, 0, n);
                if (mISec != null)
                {
                    mISec.Update(data);
                }
                mIn.insert(mIn.size(), data);
                Protocol p;
                while (!mClosed && (p = Next()) != null)
                {
                    // A request the stand-in cannot read or answer is logged and dropped.
                    try
                    {
                        lock (mStore.SyncRoot)
                        {
                            Handle(p);
                        }
                    }
                    catch (Exception e) when (!(e is SocketException) && !(e is ObjectDisposedException))
                    {
                        Console.WriteLine("GameServer: " + p.GetType().Name + " failed: " + e.Message);
                    }
                }
            }
        }
        catch (SocketException)
        {
        }
        catch (ObjectDisposedException)
        {
        }
        Close();
    }

    public void Close()
    {
        lock (mSendLock)
        {
            if (mClosed)
            {
                return;
            }
            mClosed = true;
        }
        if (mRole != null)
        {
            mStore.Save();
        }
        try
        {
            mSocket.Shutdown(SocketShutdown.Both);
        }
        catch (SocketException)
        {
        }
        mSocket.Close();
    }

    // The next whole protocol in the input, or null while its bytes have not all come.
    private Protocol Next()
    {
        while (true)
        {
            int type;
            OctetsStream body = new OctetsStream();
            mIn.Begin();
            try
            {
                type = (int)mIn.uncompact_uint32();
                mIn.unmarshal(body);
                mIn.Commit();
            }
            catch (MarshalException)
            {
                mIn.Rollback();
                return null;
            }
            Protocol p = Protocol.Create(type);
            try
            {
                if (p != null)
                {
                    p.unmarshal(body);
                    // A call's answer carries its result after the call id.
                    if (p is LANRAREL.IO.Rpc && body.remain() > 0)
                    {
                        body.unmarshal(((LANRAREL.IO.Rpc)p).GetResult());
                    }
                    return p;
                }
            }
            catch (MarshalException)
            {
            }
            Console.WriteLine("GameServer: protocol " + type + " skipped");
        }
    }

    public void Send(Protocol p)
    {
        lock (mSendLock)
        {
            if (mClosed)
            {
                return;
            }
            byte[] bytes = GSWorld.Bytes(p.Encode());
            if (mDeflater != null)
            {
                mDeflater.Write(bytes, 0, bytes.Length);
                mDeflater.Flush();
                bytes = mDeflated.ToArray();
                mDeflated.SetLength(0);
            }
            if (mOSec != null)
            {
                Octets o = new Octets(bytes);
                mOSec.Update(o);
                bytes = GSWorld.Bytes(o);
            }
            mSocket.Send(bytes);
        }
    }

    public void SendCmd(UEGSCmd cmd)
    {
        Send(Line(cmd));
    }

    // A world command as the link carries it.
    private static LineData Line(UEGSCmd cmd)
    {
        LineData data = new LineData();
        data.command_data = cmd.Marshal();
        return data;
    }

    private static int Now()
    {
        return (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
    }

    private static Octets RandomOctets(int size)
    {
        Octets o = new Octets();
        new LANRAREL.Common.Security.Random().Update(o.resize(size));
        return o;
    }

    private static Octets Hmac(Octets key, Octets msg)
    {
        HMAC_MD5Hash h = new HMAC_MD5Hash();
        h.SetParameter(key);
        h.Update(msg);
        return h.Final(new Octets());
    }

    private static bool Same(Octets a, Octets b)
    {
        if (a == null || b == null || a.size() != b.size())
        {
            return false;
        }
        byte[] x = a.array();
        byte[] y = b.array();
        for (int i = 0; i < a.size(); i++)
        {
            if (x[i] != y[i])
            {
                return false;
            }
        }
        return true;
    }

    private void SendChallenge()
    {
        Challenge c = new Challenge();
        mChallenge = RandomOctets(16);
        c.nonce = new Octets(mChallenge);
        c.server_time = Now();
        c.timezone_bias = 0;
        c.version = SERVER_VERSION;
        c.func_mask = 1L << (int)UEFunctionSwtich.FUNC_TYPE.FUNC_GRAB_RANKLIST;
        Send(c);
    }

    private void Handle(Protocol p)
    {
        int type = p.getProtocolType();
        if (mAccount == null && type != Response.PROTOCOL_TYPE && type != KeepAlive.PROTOCOL_TYPE && type != PingCounter.PROTOCOL_TYPE)
        {
            return;
        }
        switch (type)
        {
            case Response.PROTOCOL_TYPE:
                OnResponse((Response)p);
                break;
            case KeyExchange.PROTOCOL_TYPE:
                OnKeyExchange((KeyExchange)p);
                break;
            case RoleList.PROTOCOL_TYPE:
                OnRoleList((RoleList)p);
                break;
            case CreateRole.PROTOCOL_TYPE:
                OnCreateRole((CreateRole)p);
                break;
            case DeleteRole.PROTOCOL_TYPE:
                OnDeleteRole((DeleteRole)p);
                break;
            case UndoDeleteRole.PROTOCOL_TYPE:
                OnUndoDeleteRole((UndoDeleteRole)p);
                break;
            case SelectRole.PROTOCOL_TYPE:
                OnSelectRole((SelectRole)p);
                break;
            case EnterWorld.PROTOCOL_TYPE:
                OnEnterWorld((EnterWorld)p);
                break;
            case KeepAlive.PROTOCOL_TYPE:
                Send(p);
                break;
            case PingCounter.PROTOCOL_TYPE:
                Send(p);
                break;
            case QueryRedPacketBrief.PROTOCOL_TYPE:
                OnQueryRedPacketBrief((QueryRedPacketBrief)p);
                break;
            case GetGameConfig.PROTOCOL_TYPE:
                OnGetGameConfig((GetGameConfig)p);
                break;
            case SetGameConfig.PROTOCOL_TYPE:
                // The client reads no answer to this (SetGameConfig_Re is not among the types it
                // takes in the world), so the config is only kept.
                if (mRole != null)
                {
                    mRole.game_config = GSWorld.Bytes(((SetGameConfig)p).game_config);
                    mStore.Save();
                }
                break;
            case LineData.PROTOCOL_TYPE:
                if (mWorld != null)
                {
                    mWorld.OnCommand(((LineData)p).command_data);
                }
                break;
            case GetPlayerBaseInfo.PROTOCOL_TYPE:
                OnGetPlayerBaseInfo((GetPlayerBaseInfo)p);
                break;
            case GetPlayerBriefInfo.PROTOCOL_TYPE:
                OnGetPlayerBriefInfo((GetPlayerBriefInfo)p);
                break;
            case QueryRedPacketDetail.PROTOCOL_TYPE:
                OnQueryRedPacketDetail((QueryRedPacketDetail)p);
                break;
            case AuctionOpenSelfShop.PROTOCOL_TYPE:
                OnAuctionOpenSelfShop((AuctionOpenSelfShop)p);
                break;
            case AuctionListWithFilters.PROTOCOL_TYPE:
                OnAuctionListWithFilters((AuctionListWithFilters)p);
                break;
            case AuctionOpen.PROTOCOL_TYPE:
                OnAuctionOpen((AuctionOpen)p);
                break;
            case AuctionBid.PROTOCOL_TYPE:
                OnAuctionBid((AuctionBid)p);
                break;
            case AuctionClose.PROTOCOL_TYPE:
                OnAuctionClose((AuctionClose)p);
                break;
            case AuctionGet.PROTOCOL_TYPE:
                OnAuctionGet((AuctionGet)p);
                break;
            case NormalHouseListGet.PROTOCOL_TYPE:
                OnNormalHouseListGet((NormalHouseListGet)p);
                break;
            case HomeAnnouncementUpdate.PROTOCOL_TYPE:
                OnHomeAnnouncementUpdate((HomeAnnouncementUpdate)p);
                break;
            case HomeAnnouncementQuery.PROTOCOL_TYPE:
                OnHomeAnnouncementQuery((HomeAnnouncementQuery)p);
                break;
            case HomeAccessQuery.PROTOCOL_TYPE:
                OnHomeAccess(null);
                break;
            case HomeAccessUpdate.PROTOCOL_TYPE:
                OnHomeAccess((HomeAccessUpdate)p);
                break;
            case HomeGetVisitorMessage.PROTOCOL_TYPE:
                OnHomeGetVisitorMessage((HomeGetVisitorMessage)p);
                break;
            case HomeSetVisitorMessage.PROTOCOL_TYPE:
                OnHomeSetVisitorMessage((HomeSetVisitorMessage)p);
                break;
            case PlatformRegister.PROTOCOL_TYPE:
                OnPlatformRegister((PlatformRegister)p);
                break;
            case PlatformCancel.PROTOCOL_TYPE:
                OnPlatformCancel((PlatformCancel)p);
                break;
            case PlatformTeamInvite_Re.PROTOCOL_TYPE:
                OnPlatformTeamInviteRe((PlatformTeamInvite_Re)p);
                break;
            case GetArenaInfo.PROTOCOL_TYPE:
                OnGetArenaInfo((GetArenaInfo)p);
                break;
            case GetPvpladderRecord.PROTOCOL_TYPE:
                OnGetArenaFights();
                break;
            case GetIntimeTop.PROTOCOL_TYPE:
                OnGetIntimeTop((GetIntimeTop)p);
                break;
            case GetAllCampInfo.PROTOCOL_TYPE:
                OnGetAllCampInfo((GetAllCampInfo)p);
                break;
            case JoinCamp.PROTOCOL_TYPE:
                OnJoinCamp((JoinCamp)p);
                break;
            case GetCampRoleRank.PROTOCOL_TYPE:
                OnGetCampRoleRank((GetCampRoleRank)p);
                break;
            case PublicChat.PROTOCOL_TYPE:
                OnPublicChat((PublicChat)p);
                break;
            case PrivateChat.PROTOCOL_TYPE:
                OnPrivateChat((PrivateChat)p);
                break;
            case GetMessage.PROTOCOL_TYPE:
                OnGetMessage((GetMessage)p);
                break;
            case GetNewMessage.PROTOCOL_TYPE:
                OnGetNewMessage((GetNewMessage)p);
                break;
            case GetTempFriends.PROTOCOL_TYPE:
                OnGetTempFriends();
                break;
            case WorldChatReport.PROTOCOL_TYPE:
                OnWorldChatReport((WorldChatReport)p);
                break;
            case GetMailAndFriend.PROTOCOL_TYPE:
                OnGetMailAndFriend((GetMailAndFriend)p);
                break;
            case AddFriend.PROTOCOL_TYPE:
                OnAddFriend((AddFriend)p);
                break;
            case DelFriend.PROTOCOL_TYPE:
                OnDelFriend((DelFriend)p);
                break;
            case AddToBlackList.PROTOCOL_TYPE:
                OnAddToBlackList((AddToBlackList)p);
                break;
            case DelFromBlackList.PROTOCOL_TYPE:
                OnDelFromBlackList((DelFromBlackList)p);
                break;
            case GetBlackList.PROTOCOL_TYPE:
                OnGetBlackList();
                break;
            case GetEnemyList.PROTOCOL_TYPE:
                OnGetEnemyList();
                break;
            case GetMailList.PROTOCOL_TYPE:
                OnGetMailList();
                break;
            case GetMail.PROTOCOL_TYPE:
                OnGetMail((GetMail)p);
                break;
            case GetMailAttach.PROTOCOL_TYPE:
                OnGetMailAttach((GetMailAttach)p);
                break;
            case GetAllMailAttach.PROTOCOL_TYPE:
                OnGetAllMailAttach();
                break;
            case PlayerSendMail.PROTOCOL_TYPE:
                OnPlayerSendMail((PlayerSendMail)p);
                break;
            case TeamInvite.PROTOCOL_TYPE:
                OnTeamInvite((TeamInvite)p);
                break;
            case TEAM_INVITE_RQST:
                OnTeamInviteAnswer((TeamInviteRqstRes)((LANRAREL.IO.Rpc)p).GetResult());
                break;
            case TeamLeave.PROTOCOL_TYPE:
                OnTeamLeave((TeamLeave)p);
                break;
            case TeamApply.PROTOCOL_TYPE:
                OnTeamApply((TeamApply)p);
                break;
            case TEAM_APPLY_RQST:
                OnTeamApplyAnswer((TeamApplyRqstRes)((LANRAREL.IO.Rpc)p).GetResult());
                break;
            case TeamAbdicate.PROTOCOL_TYPE:
                OnTeamAbdicate((TeamAbdicate)p);
                break;
            case ENGAGED_NOTIFY:
            case MARRIED_NOTIFY:
                OnProposalAnswer(type, ((LANRAREL.IO.Rpc)p).GetResult());
                break;
            case RemoveEngagement.PROTOCOL_TYPE:
                OnCoupleEnd(((RemoveEngagement)p).flag, false);
                break;
            case Divorce.PROTOCOL_TYPE:
                OnCoupleEnd(((Divorce)p).flag, true);
                break;
            case GetLeagueMemberInfo.PROTOCOL_TYPE:
                OnGetLeagueMemberInfo((GetLeagueMemberInfo)p);
                break;
            case LeagueCommission.PROTOCOL_TYPE:
                OnLeagueCommission((LeagueCommission)p);
                break;
            case LeagueExpel.PROTOCOL_TYPE:
                OnLeagueExpel((LeagueExpel)p);
                break;
            case LeagueDemise.PROTOCOL_TYPE:
                OnLeagueDemise((LeagueDemise)p);
                break;
            case LeagueResign.PROTOCOL_TYPE:
                OnLeagueResign((LeagueResign)p);
                break;
            case WithdrawLeague.PROTOCOL_TYPE:
                OnWithdrawLeague((WithdrawLeague)p);
                break;
            case LeagueModifyRights.PROTOCOL_TYPE:
                OnLeagueModifyRights((LeagueModifyRights)p);
                break;
            case LeagueInvite.PROTOCOL_TYPE:
                OnLeagueInvite((LeagueInvite)p);
                break;
            case AgreeJoinLeague.PROTOCOL_TYPE:
                OnAgreeJoinLeague((AgreeJoinLeague)p);
                break;
            case CreateLeague.PROTOCOL_TYPE:
                OnCreateLeague((CreateLeague)p);
                break;
            case LeagueGet.PROTOCOL_TYPE:
                SendLeague(0);
                break;
            case GetLeagueBasicInfoList.PROTOCOL_TYPE:
                OnGetLeagueList((GetLeagueBasicInfoList)p);
                break;
            case ApplyJoinLeague.PROTOCOL_TYPE:
                OnApplyJoinLeague((ApplyJoinLeague)p);
                break;
            case GetLeagueApplyList.PROTOCOL_TYPE:
                OnGetLeagueApplyList((GetLeagueApplyList)p);
                break;
            case LeagueAuditApply.PROTOCOL_TYPE:
                OnLeagueAuditApply((LeagueAuditApply)p);
                break;
            case SetLeagueActivity.PROTOCOL_TYPE:
                OnSetLeagueActivity((SetLeagueActivity)p);
                break;
            case GetLeagueActivity.PROTOCOL_TYPE:
                OnGetLeagueActivity(((GetLeagueActivity)p).activity_type);
                break;
            case GetLeagueActivityCfg.PROTOCOL_TYPE:
                OnGetLeagueActivityCfg(((GetLeagueActivityCfg)p).act_type);
                break;
            case DismissLeague.PROTOCOL_TYPE:
                OnDismissLeague();
                break;
            case UndoDismissLeague.PROTOCOL_TYPE:
                OnUndoDismissLeague();
                break;
            case LeagueUpgrade.PROTOCOL_TYPE:
                OnLeagueUpgrade();
                break;
            case ModifyLeagueAnnounce.PROTOCOL_TYPE:
                OnModifyLeagueAnnounce((ModifyLeagueAnnounce)p);
                break;
            case SetAutoJoinLeagueCfg.PROTOCOL_TYPE:
                OnSetAutoJoinLeagueCfg((SetAutoJoinLeagueCfg)p);
                break;
            case LeagueRefuseAllApply.PROTOCOL_TYPE:
                OnLeagueRefuseAllApply();
                break;
            case LeagueImpeachApply.PROTOCOL_TYPE:
                OnLeagueImpeachApply((LeagueImpeachApply)p);
                break;
            case GetLeagueBriefInfo.PROTOCOL_TYPE:
                OnGetLeagueBriefInfo((GetLeagueBriefInfo)p);
                break;
            case GetLeagueWarMapList.PROTOCOL_TYPE:
                OnGetLeagueWarMapList();
                break;
            case GetLineList.PROTOCOL_TYPE:
                OnGetLineList((GetLineList)p);
                break;
            case ReLogin.PROTOCOL_TYPE:
                OnReLogin((ReLogin)p);
                break;
            case GetSpreadInfo.PROTOCOL_TYPE:
                OnGetSpreadInfo((GetSpreadInfo)p);
                break;
            case GetRandomRoleName.PROTOCOL_TYPE:
                OnGetRandomRoleName((GetRandomRoleName)p);
                break;
            case RenameRole.PROTOCOL_TYPE:
                OnRenameRole((RenameRole)p);
                break;
            case QueryNewNotify.PROTOCOL_TYPE:
                OnQueryNewNotify((QueryNewNotify)p);
                break;
            case GetChargeAwardInfo.PROTOCOL_TYPE:
                OnGetChargeAwardInfo((GetChargeAwardInfo)p);
                break;
            case GetAllMapOwnerLeague.PROTOCOL_TYPE:
                OnGetAllMapOwnerLeague((GetAllMapOwnerLeague)p);
                break;
            case GetRoleBindInfo.PROTOCOL_TYPE:
                OnGetRoleBindInfo((GetRoleBindInfo)p);
                break;
            case PlayerLogout.PROTOCOL_TYPE:
                OnPlayerLogout((PlayerLogout)p);
                break;
            default:
                Console.WriteLine("GameServer: " + p.GetType().Name + " has no answer");
                break;
        }
    }

    // The proof is HMAC-MD5 keyed with MD5(name, password) over the challenge nonce.
    private void OnResponse(Response p)
    {
        string name = p.accountname.ToString();
        GSAccount account = mStore.FindAccount(name);
        Octets proof = null;
        if (account != null)
        {
            MD5Hash md5 = new MD5Hash();
            md5.Update(new Octets(account.name));
            md5.Update(new Octets(account.password));
            proof = Hmac(md5.Final(new Octets()), mChallenge);
        }
        if (proof == null || !Same(proof, p.response))
        {
            ErrorInfo err = new ErrorInfo();
            err.errcode = (int)NET_ERROR.ERR_INVALID_PASSWORD;
            err.info = new Octets("wrong account name or password");
            Send(err);
            // The client closes the link when it has read the error; a link it leaves open is
            // closed a little later.
            mAccount = null;
            System.Threading.Tasks.Task.Delay(5000).ContinueWith(t => Close());
            return;
        }
        mAccount = account;
        mProof = proof;
        // A deleted role is gone once its time to be restored has passed.
        if (mAccount.roles.RemoveAll(r => r.status == UELogin.RoleStatus.DELETING && r.delete_time <= Now()) > 0)
        {
            mStore.Save();
        }

        KeyExchange kx = new KeyExchange();
        kx.nonce = RandomOctets(16);
        // What the client sends from now on is enciphered with HMAC(proof, our nonce).
        mISec = Security.Create("ARCFOURSECURITY");
        mISec.SetParameter(Hmac(mProof, kx.nonce));
        Send(kx);
    }

    // What we send from now on is deflated, then enciphered with HMAC(proof, the client's nonce).
    private void OnKeyExchange(KeyExchange p)
    {
        if (mProof == null)
        {
            Close();
            return;
        }
        lock (mSendLock)
        {
            mOSec = Security.Create("ARCFOURSECURITY");
            mOSec.SetParameter(Hmac(mProof, p.nonce));
            mDeflated = new MemoryStream();
            mDeflater = new DeflateStream(mDeflated, CompressionLevel.Fastest, true);
        }
        OnlineAnnounce a = new OnlineAnnounce();
        a.accountid = new Octets(mAccount.name);
        a.uclient_sid = 0;
        a.cluster_id = 1;
        Send(a);
    }

    // Handle -1 asks for the first role; any other handle is the index of the role sent last.
    private void OnRoleList(RoleList p)
    {
        RoleList_Re re = new RoleList_Re();
        re.result = (int)NET_ERROR.ERR_SUCCESS;
        re.accountid = new Octets(mAccount.name);
        re.uclient_sid = p.uclient_sid;
        int index = p.handle == -1 ? 0 : p.handle + 1;
        if (mAccount != null && index < mAccount.roles.Count)
        {
            re.handle = index;
            re.roleinfo = RoleInfo(mAccount.roles[index]);
        }
        else
        {
            re.handle = -1;
            re.roleinfo = new NetRoleInfo();
        }
        Send(re);
    }

    private void OnCreateRole(CreateRole p)
    {
        GSRole role = mStore.NewRole(mAccount, p.roleinfo.gender, p.roleinfo.prof, Now());
        mStore.Save();
        CreateRole_Re re = new CreateRole_Re();
        re.result = (int)NET_ERROR.ERR_SUCCESS;
        re.roleid = role.id;
        re.uclient_sid = p.uclient_sid;
        re.roleinfo = RoleInfo(role);
        Send(re);
    }

    private void OnDeleteRole(DeleteRole p)
    {
        GSRole role = mAccount.roles.Find(r => r.id == p.roleid);
        DeleteRole_Re re = new DeleteRole_Re();
        re.roleid = p.roleid;
        re.uclient_sid = p.uclient_sid;
        if (role == null)
        {
            re.result = (int)NET_ERROR.ERR_ROLE_FORBID;
        }
        else
        {
            role.status = UELogin.RoleStatus.DELETING;
            role.delete_time = Now() + DELETE_DELAY;
            mStore.Save();
            re.result = (int)NET_ERROR.ERR_SUCCESS;
            re.delete_time = role.delete_time;
        }
        Send(re);
    }

    private void OnUndoDeleteRole(UndoDeleteRole p)
    {
        GSRole role = mAccount.roles.Find(r => r.id == p.roleid);
        UndoDeleteRole_Re re = new UndoDeleteRole_Re();
        re.roleid = p.roleid;
        re.uclient_sid = p.uclient_sid;
        if (role == null || role.status != UELogin.RoleStatus.DELETING)
        {
            re.result = (int)NET_ERROR.ERR_ROLE_FORBID;
        }
        else
        {
            role.status = UELogin.RoleStatus.NORMAL;
            role.delete_time = 0;
            mStore.Save();
            re.result = (int)NET_ERROR.ERR_SUCCESS;
        }
        Send(re);
    }

    private void OnSelectRole(SelectRole p)
    {
        GSRole role = mAccount == null ? null : mAccount.roles.Find(r => r.id == p.roleid);
        SelectRole_Re re = new SelectRole_Re();
        if (role == null || role.status != UELogin.RoleStatus.NORMAL)
        {
            re.result = (int)NET_ERROR.ERR_ROLE_FORBID;
            Send(re);
            return;
        }
        mRole = role;
        re.result = (int)NET_ERROR.ERR_SUCCESS;
        re.world_tid = role.world_tid;
        re.x = role.x;
        re.y = role.y;
        re.z = role.z;
        re.line_id = FIRST_LINE;
        Send(re);
    }

    // The guild red packets still to take (the client keeps every one listed here as a guild's).
    private void OnQueryRedPacketBrief(QueryRedPacketBrief p)
    {
        QueryRedPacketBrief_Re re = new QueryRedPacketBrief_Re();
        re.roleid = p.roleid;
        re.redpacket_list = new RpcDataVector<RedPacketBrief>();
        foreach (GSRedPacket packet in mStore.red_packets)
        {
            if (packet.type == (byte)RedPacketType.League && packet.count_left > 0)
            {
                re.redpacket_list.Add(packet.Brief());
            }
        }
        Send(re);
    }

    // The settings the client keeps on the server; none yet is an empty config.
    private void OnGetGameConfig(GetGameConfig p)
    {
        GetGameConfig_Re re = new GetGameConfig_Re();
        re.roleid = p.roleid;
        re.uclient_sid = p.uclient_sid;
        re.game_config = new OctetsStreamLE();
        if (mRole == null || mRole.id != p.roleid)
        {
            re.result = (int)NET_ERROR.ERR_ROLE_FORBID;
        }
        else if (mRole.game_config != null)
        {
            re.game_config.insert(0, mRole.game_config, 0, mRole.game_config.Length);
        }
        Send(re);
    }

    private void OnEnterWorld(EnterWorld p)
    {
        if (mRole == null || mRole.id != p.roleid)
        {
            Close();
            return;
        }
        mWorld = new GSWorld(this, mRole);
        mWorld.SendSelfInfo();
        Entered();
    }

    private static NetRoleInfo RoleInfo(GSRole role)
    {
        NetRoleInfo info = new NetRoleInfo();
        info.id = role.id;
        info.name = UEDataUtil.MarshalString(role.name);
        info.create_time = role.create_time;
        info.rename_time = role.rename_time;
        info.gender = role.gender;
        info.prof = role.prof;
        info.level = (byte)role.level;
        info.status = role.status;
        info.delete_time = role.delete_time;
        info.world_tid = role.world_tid;
        info.posx = role.x;
        info.posy = role.y;
        info.posz = role.z;
        return info;
    }
}
