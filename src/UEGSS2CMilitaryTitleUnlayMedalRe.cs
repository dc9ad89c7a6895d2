/*
 * Carries military_big_level, then medal_slot, as two ints, written and read in that order; the
 * two body methods must keep it.
 */
using LANRAREL.Common;

public class UEGSS2CMilitaryTitleUnlayMedalRe : UEGSCmd
{
    public int military_big_level;
    public int medal_slot;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(military_big_level);
        os.marshal(medal_slot);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        military_big_level = os.unmarshal_int();
        medal_slot = os.unmarshal_int();
    }
}
