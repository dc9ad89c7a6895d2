/*
 * Sends a boolean is_return_role followed by an int last_return_time. Reading mirrors that order,
 * so both methods must change together.
 */
using LANRAREL.Common;

public class UEGSS2CReturnStatus : UEGSCmd
{
    public bool is_return_role;
    public int last_return_time;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(is_return_role);
        os.marshal(last_return_time);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        is_return_role = os.unmarshal_boolean();
        last_return_time = os.unmarshal_int();
    }
}
