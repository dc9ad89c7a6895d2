// Stands in for the game server's link: the random names it suggests and a role's rename.
using LANRAREL;
using LANRAREL.Rpcdata;

public partial class GSLink
{
    private static readonly string[] NAME_STEMS = { "Rowan", "Ember", "Wren", "Thorne", "Sable" };

    // A name for each stem, numbered past the names that roles already bear.
    private void OnGetRandomRoleName(GetRandomRoleName p)
    {
        GetRandomRoleName_Re re = new GetRandomRoleName_Re();
        re.uclient_sid = p.uclient_sid;
        foreach (string stem in NAME_STEMS)
        {
            int n = 1;
            while (mStore.FindRole(stem + n) != null)
            {
                n++;
            }
            RandomRoleName name = new RandomRoleName();
            name.name = UEDataUtil.MarshalString(stem + n);
            re.names.Add(name);
        }
        Send(re);
    }

    // An empty name, or one another role bears, is refused; the roles in the same world see the new one.
    private void OnRenameRole(RenameRole p)
    {
        string name = UEDataUtil.UnmarshalString(p.new_name).Trim();
        RenameRole_Re re = new RenameRole_Re();
        re.roleid = p.roleid;
        re.uclient_sid = p.uclient_sid;
        if (mRole == null || mRole.id != p.roleid || name.Length == 0 || mStore.FindRole(name) != null)
        {
            re.retcode = (int)(name.Length == 0 ? NET_ERROR.ERR_NAME_EMPTY : mStore.FindRole(name) != null ? NET_ERROR.ERR_NAME_EXIST : NET_ERROR.ERR_ROLE_FORBID);
            Send(re);
            return;
        }
        mRole.name = name;
        mRole.rename_time++;
        mStore.Save();
        re.new_name = UEDataUtil.MarshalString(name);
        Send(re);
        UEGSS2CPlayerRename seen = GSWorld.Make<UEGSS2CPlayerRename>();
        seen.playerID = mRole.id;
        seen.newName = name;
        foreach (GSLink link in mServer.InWorld())
        {
            if (link != this && link.Role.world_tid == mRole.world_tid)
            {
                link.SendCmd(seen);
            }
        }
        if (mWorld != null)
        {
            mWorld.FinishRenameTask();
        }
    }
}
