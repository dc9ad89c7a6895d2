/*
 * Sends exp and storeExp as two longs, read back in that same order by UnMarshalBody.
 */
using LANRAREL.Common;

public class UEGSS2CHostExp : UEGSCmd
{
    public long exp;
    public long storeExp;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(exp);
        os.marshal(storeExp);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        exp = os.unmarshal_long();
        storeExp = os.unmarshal_long();
    }
}
