// Stands in for the game server's link: the lines of the server and a role's change of line.
using LANRAREL;
using LANRAREL.Rpcdata;

public partial class GSLink
{
    // The stand-in's server runs this many lines, numbered from 1.
    private const int LINE_COUNT = 3;
    // The line a role is told he and the others stand on: the stand-in keeps no role's line.
    private const int FIRST_LINE = 1;

    private void OnGetLineList(GetLineList p)
    {
        LineList list = new LineList();
        for (int id = FIRST_LINE; id <= LINE_COUNT; id++)
        {
            LineInfo line = new LineInfo();
            line.id = id;
            line.name = UEDataUtil.MarshalString("Line " + id);
            list.linelist.Add(line);
        }
        Send(list);
    }

    // The role goes to the other line where it stands; the client then enters the world again.
    private void OnReLogin(ReLogin p)
    {
        PlayerChangeLine_Re re = new PlayerChangeLine_Re();
        re.roleid = p.roleid;
        re.line_id = p.line_id;
        if (mRole == null || mRole.id != p.roleid || p.line_id < FIRST_LINE || p.line_id > LINE_COUNT)
        {
            re.retcode = (int)NET_ERROR.ERR_ROLE_FORBID;
        }
        else
        {
            re.world_tid = mRole.world_tid;
            re.world_pos.world_id = (uint)mRole.world_tid;
            re.world_pos.x = mRole.x;
            re.world_pos.y = mRole.y;
            re.world_pos.z = mRole.z;
        }
        Send(re);
    }
}
