/*
 * Gives a status snapshot for idPlayer: level, hp and mp with their maxima, rage fields and a
 * target id, in declaration order.
 */
using LANRAREL.Common;

public class UEGSS2CPlayerInfo0 : UEGSCmd
{
    public long idPlayer;
    public int sLevel;
    public int hp;
    public int maxHp;
    public int mp;
    public int maxMp;
    /// <summary>
    /// rage_state is the only bool and uses the bool overloads; it sits between maxMp and max_rage,
    /// and moving it changes where each later field is read from.
    /// </summary>
    public bool rage_state;
    public int max_rage;
    public int rage;
    /// <summary>
    /// target is a second long and comes at the very end, after the rage ints.
    /// </summary>
    public long target;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(idPlayer);
        os.marshal(sLevel);
        os.marshal(hp);
        os.marshal(maxHp);
        os.marshal(mp);
        os.marshal(maxMp);
        os.marshal(rage_state);
        os.marshal(max_rage);
        os.marshal(rage);
        os.marshal(target);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        idPlayer = os.unmarshal_long();
        sLevel = os.unmarshal_int();
        hp = os.unmarshal_int();
        maxHp = os.unmarshal_int();
        mp = os.unmarshal_int();
        maxMp = os.unmarshal_int();
        rage_state = os.unmarshal_boolean();
        max_rage = os.unmarshal_int();
        rage = os.unmarshal_int();
        target = os.unmarshal_long();
    }
}
