/*
 * Carries a title number and its expire_time, both ints, written and read in that order.
 */
using LANRAREL.Common;

public class UEGSS2CPlayerAddTitle : UEGSCmd
{
    public int title;
    public int expire_time;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(title);
        os.marshal(expire_time);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        title = os.unmarshal_int();
        expire_time = os.unmarshal_int();
    }
}
