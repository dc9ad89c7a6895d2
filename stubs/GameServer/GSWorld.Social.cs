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
            UEGSS2CErrorMessage err = Make<UEGSS2CErrorMessage>();
            err.message = (int)GS_ERROR.ERR_MONEY_NOT_ENOUGH;
            Send(err);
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

    // A line's data as the client sends it (ChatEquipItemC2S: the item's pack and slot, the chat
    // skin), made into what the readers get (ChatEquipItemS2C: the item itself, the skin).
    public Octets ChatData(Octets sent)
    {
        OctetsStreamLE os = UEDataUtil.ConvertOctetsToLE(sent);
        if (os == null || sent.size() <= 0 || os.unmarshal_int() != (int)ChatEquipItemC2S.cmdid_type.chat_equip)
        {
            return sent;
        }
        GSItem item = At(Pack(os.unmarshal_byte()), os.unmarshal_short());
        int skin = os.unmarshal_int();
        OctetsStreamLE data = new OctetsStreamLE();
        data.marshal((int)ChatEquipItemC2S.cmdid_type.chat_skin | (item == null ? 0 : (int)ChatEquipItemC2S.cmdid_type.chat_equip));
        if (item != null)
        {
            data.marshal(item.tid);
            data.marshal(0);
            data.marshal(0u);
            data.marshal(mLink.Templates.IsEquipment(item.tid) ? EquipDetail(item) : new Octets());
        }
        data.marshal(skin);
        return data;
    }

    // The role's league hears where he died (UEPrtclChat's MSG_LEAGUE_MEMBER_DEATH).
    private void TellLeagueOfDeath()
    {
        GSLeague league = mLink.Store.LeagueOf(mRole.id);
        if (league == null)
        {
            return;
        }
        OctetsStreamLE msg = new OctetsStreamLE();
        msg.marshal(mRole.level);
        msg.marshal(mRole.world_tid);
        msg.marshal(mRole.x);
        msg.marshal(mRole.y);
        msg.marshal(mRole.z);
        msg.marshal((byte)(league.chairman == mRole.id ? LEAGUE_CASTES.CASTE_CHAIRMAN : LEAGUE_CASTES.CASTE_RESERVE));
        msg.marshal(UEDataUtil.MarshalString(mRole.name));
        WorldChat chat = new WorldChat();
        chat.channel = (byte)UENetDef.ChatChannel.LEAGUE;
        chat.roleid = (long)CHAT_SRC_TYPE.MSG_LEAGUE_MEMBER_DEATH;
        chat.msg = msg;
        mLink.Server.SendTo(league.members, chat);
    }
}
