/*
 * Carries four ints: big_level, index, medal_tid and medal_level. MarshalBody and UnMarshalBody
 * use this same order, which the two sides must keep in step.
 */
using LANRAREL.Common;

public class UEGSS2CMilitaryMedalUpgradeRe : UEGSCmd
{
    public int big_level;
    public int index;
    public int medal_tid;
    public int medal_level;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(big_level);
        os.marshal(index);
        os.marshal(medal_tid);
        os.marshal(medal_level);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        big_level = os.unmarshal_int();
        index = os.unmarshal_int();
        medal_tid = os.unmarshal_int();
        medal_level = os.unmarshal_int();
    }
}
