// Stands in for the game server's link: the spread (the roles a role recruited, the referral window's list).
using LANRAREL;
using LANRAREL.Rpcdata;

public partial class GSLink
{
    // The role's recruits, as the referral window lists them, and which of them are in the world.
    private void OnGetSpreadInfo(GetSpreadInfo p)
    {
        GetSpreadInfo_Re re = new GetSpreadInfo_Re();
        foreach (GSRole role in mStore.Roles().FindAll(r => mRole.followers.Contains(r.id)))
        {
            SpreadMember member = new SpreadMember();
            member.roleid = role.id;
            member.name = UEDataUtil.MarshalString(role.name);
            member.level = (byte)role.level;
            member.prof = role.prof;
            member.gender = role.gender;
            re.info.followers.Add(member);
            if (mServer.FindLink(role.id) != null)
            {
                re.online_members.Add(role.id);
            }
        }
        re.info.followers_capacity = (byte)re.info.followers.Count;
        Send(re);
    }
}
