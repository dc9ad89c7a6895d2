/*
 * Body is one int result, written by MarshalBody and restored by UnMarshalBody in the same form.
 */
using LANRAREL.Common;

public class UEGSS2CGemComposeResult : UEGSCmd
{
    public int result;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(result);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        result = os.unmarshal_int();
    }
}
