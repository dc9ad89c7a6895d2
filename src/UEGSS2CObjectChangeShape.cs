/*
 * Pairs an object id with a shape_tid value, writing the long before the uint and reading them
 * back in that same order.
 */
using LANRAREL.Common;

public class UEGSS2CObjectChangeShape : UEGSCmd
{
    public long object_id;
    public uint shape_tid;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(object_id);
        os.marshal(shape_tid);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        object_id = os.unmarshal_long();
        shape_tid = os.unmarshal_uint();
    }
}
