/*
 * Carries a single long, shape_id, written and read with no prefix or count.
 */
using LANRAREL.Common;

public class UEGSS2CServantUnlockShape : UEGSCmd
{
    public long shape_id;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(shape_id);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        shape_id = os.unmarshal_long();
    }
}
