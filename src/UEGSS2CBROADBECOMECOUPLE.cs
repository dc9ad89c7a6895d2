/*
 * Carries two 64-bit values for husband and wife and then an int status. Both longs come before
 * the int on the stream.
 */
using LANRAREL.Common;

public class UEGSS2CBROADBECOMECOUPLE : UEGSCmd
{
    public long husband;
    public long wife;
    public int status;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(husband);
        os.marshal(wife);
        os.marshal(status);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        husband = os.unmarshal_long();
        wife = os.unmarshal_long();
        status = os.unmarshal_int();
    }
}
