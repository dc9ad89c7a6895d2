/*
 * Sends eleven fixed-size values in declared order: level, hp and mp pairs, the rage fields, xp,
 * maxXp and fight. All of them are ints except rage_state, which is a boolean. Reading mirrors the
 * order exactly. With so many ints in a row, a misplaced line would swap values without any error.
 */
using LANRAREL.Common;

public class UEGSS2CSelfInfo0 : UEGSCmd
{
    public int level;
    public int hp;
    public int maxHp;
    public int mp;
    public int maxMp;
    public bool rage_state;
    public int max_rage;
    public int rage;
    public int xp;
    public int maxXp;
    public int fight;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(level);
        os.marshal(hp);
        os.marshal(maxHp);
        os.marshal(mp);
        os.marshal(maxMp);
        os.marshal(rage_state);
        os.marshal(max_rage);
        os.marshal(rage);
        os.marshal(xp);
        os.marshal(maxXp);
        os.marshal(fight);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        level = os.unmarshal_int();
        hp = os.unmarshal_int();
        maxHp = os.unmarshal_int();
        mp = os.unmarshal_int();
        maxMp = os.unmarshal_int();
        // rage_state is the only boolean and sits between maxMp and max_rage. Reading it with any
        // other width would shift every field after it.
        rage_state = os.unmarshal_boolean();
        max_rage = os.unmarshal_int();
        rage = os.unmarshal_int();
        xp = os.unmarshal_int();
        maxXp = os.unmarshal_int();
        fight = os.unmarshal_int();
    }
}
