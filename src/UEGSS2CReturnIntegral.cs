/*
 * Carries a single long, value, which is written and read with the long calls.
 */
using LANRAREL.Common;

public class UEGSS2CReturnIntegral : UEGSCmd
{
    public long value;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(value);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        value = os.unmarshal_long();
    }
}
