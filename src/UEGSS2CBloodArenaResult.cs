/*
 * Carries a single pass value, written and read as one int.
 */
using LANRAREL.Common;

public class UEGSS2CBloodArenaResult : UEGSCmd
{
    public int pass;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(pass);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        pass = os.unmarshal_int();
    }
}
