// Stands in for the game server's world: what the social part gives a role in the world, and a
// dungeon's reset.
using System.Collections.Generic;
using LANRAREL;
using LANRAREL.Common;

public partial class GSWorld
{
    // An item given to the role (a mail's attachment) goes into his pack, and he is told of its slot.
    public void GiveItem(int tid, int count)
    {
        AddItem(tid, count);
        SendItem((int)IVTR_TYPE.IVTR_NORMAL_PACK, mRole.pack.Find(i => i.tid == tid).slot);
    }

    // A dungeon's entries are given again for the price of this reset (UEDungeon.GetResetPrice);
    // the role's team, or he alone, is told.
    private void ResetInstanceTimes(uint tid)
    {
        int grade = mLink.Templates.DungeonDifficulty((int)tid);
        long cost = UEDungeon.RESET_PRICE_STEP * (grade + 1) * (Var("reset." + tid) + 1);
        if (mRole.money < cost)
        {
            return;
        }
        mRole.money -= cost;
        Bump("reset." + tid);
        mRole.vars[ENTRIES + tid] = 0;
        SendMoney();
        TeamNotifyResetInstanceTimes notify = new TeamNotifyResetInstanceTimes();
        notify.roleid = mRole.id;
        notify.tids = new IntVector();
        notify.tids.Add((int)tid);
        notify.cost = (int)cost;
        GSTeam team = mLink.Store.TeamOf(mRole.id);
        notify.team_id = team == null ? 0 : team.id;
        mLink.Server.SendTo(team == null ? new List<long> { mRole.id } : team.members, notify);
    }
}
