// Stands in for the game server's lookups of players by id: their base and brief info, from the
// roles it keeps.
using LANRAREL;

public partial class GSLink
{
    // Each role it keeps of the ids asked for, one answer each.
    private void OnGetPlayerBaseInfo(GetPlayerBaseInfo p)
    {
        foreach (GSRole role in mStore.FindRoles(p.playerlist))
        {
            GetPlayerBaseInfo_Re re = new GetPlayerBaseInfo_Re();
            re.roleid = p.roleid;
            re.uclient_sid = p.uclient_sid;
            re.player.id = role.id;
            re.player.name = UEDataUtil.MarshalString(role.name);
            re.player.rename_time = role.rename_time;
            re.player.gender = role.gender;
            re.player.prof = role.prof;
            Send(re);
        }
    }

    // The roles it keeps of the ids asked for, in one answer.
    private void OnGetPlayerBriefInfo(GetPlayerBriefInfo p)
    {
        GetPlayerBriefInfo_Re re = new GetPlayerBriefInfo_Re();
        re.roleid = p.roleid;
        re.uclient_sid = p.uclient_sid;
        re.reason = p.reason;
        foreach (GSRole role in mStore.FindRoles(p.playerlist))
        {
            LANRAREL.Rpcdata.PlayerBriefInfo info = new LANRAREL.Rpcdata.PlayerBriefInfo();
            info.roleid = role.id;
            info.name = UEDataUtil.MarshalString(role.name);
            info.gender = role.gender;
            info.prof = role.prof;
            info.level = (byte)role.level;
            re.playerlist.Add(info);
        }
        Send(re);
    }
}
