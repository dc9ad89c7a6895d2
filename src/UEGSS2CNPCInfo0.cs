/*
 * Carries hp, maxHp, mp and maxMp as ints, target as a long, bp and maxBp as ints, then idNPC as a
 * long. The two longs sit at fixed positions among the ints, so UnMarshalBody must follow the
 * order and types of MarshalBody exactly, or every later field misreads.
 */
using LANRAREL.Common;

public class UEGSS2CNPCInfo0 : UEGSCmd
{
    public int hp;
    public int maxHp;
    public int mp;
    public int maxMp;
    public long target;
    public int bp;
    public int maxBp;
    public long idNPC;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(hp);
        os.marshal(maxHp);
        os.marshal(mp);
        os.marshal(maxMp);
        os.marshal(target);
        os.marshal(bp);
        os.marshal(maxBp);
        os.marshal(idNPC);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        hp = os.unmarshal_int();
        maxHp = os.unmarshal_int();
        mp = os.unmarshal_int();
        maxMp = os.unmarshal_int();
        target = os.unmarshal_long();
        bp = os.unmarshal_int();
        maxBp = os.unmarshal_int();
        idNPC = os.unmarshal_long();
    }
}
