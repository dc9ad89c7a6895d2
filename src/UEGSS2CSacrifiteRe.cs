/*
 * Sends two longs, helper_id and altar_id, in that order. Because both are longs, a swapped order
 * would go undetected.
 */
using LANRAREL.Common;

public class UEGSS2CSacrifiteRe : UEGSCmd
{
    public long helper_id;
    public long altar_id;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(helper_id);
        os.marshal(altar_id);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        helper_id = os.unmarshal_long();
        altar_id = os.unmarshal_long();
    }
}
