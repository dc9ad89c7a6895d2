/*
 * Carries result, world_id and house_id as three ints, written and read back in exactly that
 * order.
 */
using LANRAREL.Common;

public class UEGSS2CHomeCancelBidRe : UEGSCmd
{
    public int result;
    public int world_id;
    public int house_id;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(result);
        os.marshal(world_id);
        os.marshal(house_id);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        result = os.unmarshal_int();
        world_id = os.unmarshal_int();
        house_id = os.unmarshal_int();
    }
}
