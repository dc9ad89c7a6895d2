/*
 * Carries five ints: horcruxId, bless, horcruxStar, level and result. Both methods keep this
 * order, so inserting a field needs the same position in each to keep later values in place.
 */
using LANRAREL.Common;

public class UEGSS2CHorcruxBreak : UEGSCmd
{
    public int horcruxId;
    public int bless;
    public int horcruxStar;
    public int level;
    public int result;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(horcruxId);
        os.marshal(bless);
        os.marshal(horcruxStar);
        os.marshal(level);
        os.marshal(result);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        horcruxId = os.unmarshal_int();
        bless = os.unmarshal_int();
        horcruxStar = os.unmarshal_int();
        level = os.unmarshal_int();
        result = os.unmarshal_int();
    }
}
