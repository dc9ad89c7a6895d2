/*
 * Reports the receiver's faction and personal battle stats as six ints, then a counted list of
 * per-faction summaries. Each summary holds a faction, a score and a player kill count. The nested
 * Info handles one summary, while the outer methods write the six fixed ints first and the list
 * last. Reading must follow the same order.
 */
using LANRAREL.Common;

public class UEGSS2CBattleBriefInfo : UEGSCmd
{
    public class Info
    {
        public int battle_faction;
        public int scores;
        public int kill_player_num;

        public void Marshal(OctetsStreamLE os)
        {
            os.marshal(battle_faction);
            os.marshal(scores);
            os.marshal(kill_player_num);
        }

        public void UnMarshal(OctetsStreamLE os)
        {
            battle_faction = os.unmarshal_int();
            scores = os.unmarshal_int();
            kill_player_num = os.unmarshal_int();
        }
    }

    public int myFaction;
    public int score;
    public int mine_num;
    public int kill_npc_num;
    /// <summary>
    /// Personal kill count, separate from the per-faction Info.kill_player_num of the same name.
    /// </summary>
    public int kill_player_num;
    public int death_num;
    public UEGSS2CBattleBriefInfo.Info[] info;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(myFaction);
        os.marshal(score);
        os.marshal(mine_num);
        os.marshal(kill_npc_num);
        os.marshal(kill_player_num);
        os.marshal(death_num);
        // Count prefix for the faction list; a null info sends zero entries.
        os.compact_uint32(info == null ? 0u : (uint)info.Length);
        // A null element is sent as a zeroed Info, so three slots always produce nine ints after
        // the count.
        for (int i = 0; info != null && i < info.Length; i++)
        {
            (info[i] != null ? info[i] : new UEGSS2CBattleBriefInfo.Info()).Marshal(os);
        }
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        myFaction = os.unmarshal_int();
        score = os.unmarshal_int();
        mine_num = os.unmarshal_int();
        kill_npc_num = os.unmarshal_int();
        kill_player_num = os.unmarshal_int();
        death_num = os.unmarshal_int();
        int ninfo = (int)os.uncompact_uint32();
        // Rebuilt on every read; a count of zero gives an empty array, not null.
        info = new UEGSS2CBattleBriefInfo.Info[ninfo];
        for (int i = 0; i < ninfo; i++)
        {
            info[i] = new UEGSS2CBattleBriefInfo.Info();
            info[i].UnMarshal(os);
        }
    }
}
