// Stands in for the game server's link: a role's logout from the world, back to the role list or
// to the login.
using LANRAREL;

public partial class GSLink
{
    // The role leaves the world and is kept; the answer carries the logout's type, which the
    // client follows. A full logout's client then closes the link.
    private void OnPlayerLogout(PlayerLogout p)
    {
        if (mRole != null)
        {
            mStore.Save();
        }
        mWorld = null;
        mRole = null;
        PlayerLogout re = new PlayerLogout();
        re.result = p.result;
        re.roleid = p.roleid;
        Send(re);
    }
}
