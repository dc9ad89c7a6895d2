// Stands in for the game server's answers to what the client asks on entering the world: the news
// waiting for the role, his charge awards, the maps' owner leagues and his return binds.
using LANRAREL;

public partial class GSLink
{
    // A mail waits while one of the role's mails is unread, a friend's chat while a line sent to him
    // is.
    private void OnQueryNewNotify(QueryNewNotify p)
    {
        QueryNewNotify_Re re = new QueryNewNotify_Re();
        re.roleid = mRole.id;
        re.uclient_sid = p.uclient_sid;
        re.flag = (Mails().Exists(m => !m.read) ? NEW_NOTIFY_FLAG.MAIL : 0) | (mRole.messages.Exists(m => !m.read) ? NEW_NOTIFY_FLAG.FRIEND_CHAT_MSG : 0);
        Send(re);
    }

    // The awards of the role's charges: purchases here stay unpaid, so none.
    private void OnGetChargeAwardInfo(GetChargeAwardInfo p)
    {
        ChargeAwardNotify re = new ChargeAwardNotify();
        re.accountid = p.accountid;
        re.roleid = mRole.id;
        re.uclient_sid = p.uclient_sid;
        Send(re);
    }

    // The leagues that own maps: no league war is fought here, so no map has an owner.
    private void OnGetAllMapOwnerLeague(GetAllMapOwnerLeague p)
    {
        GetAllMapOwnerLeague_Re re = new GetAllMapOwnerLeague_Re();
        re.retcode = (int)NET_ERROR.ERR_SUCCESS;
        re.roleid = mRole.id;
        re.uclient_sid = p.uclient_sid;
        Send(re);
    }

    // The roles bound to this one and those it is bound to: no partner bind is made here, so none.
    private void OnGetRoleBindInfo(GetRoleBindInfo p)
    {
        GetRoleBindInfo_Re re = new GetRoleBindInfo_Re();
        re.roleid = mRole.id;
        Send(re);
    }
}
