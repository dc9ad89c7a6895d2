/*
 * Writes idx then cdTime as two ints and reads them back in the same order, with no validation of
 * either.
 */
using LANRAREL.Common;

public class UEGSS2CSetCoolDown : UEGSCmd
{
    public int idx;
    public int cdTime;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(idx);
        os.marshal(cdTime);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        idx = os.unmarshal_int();
        cdTime = os.unmarshal_int();
    }
}
