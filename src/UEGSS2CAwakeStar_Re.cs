/*
 * Carries a return code, a lucky ID and a star value as three ints. The writer and the reader must
 * keep this order identical.
 */
using LANRAREL.Common;

public class UEGSS2CAwakeStar_Re : UEGSCmd
{
    public int retCode;
    public int luckyID;
    public int star;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(retCode);
        os.marshal(luckyID);
        os.marshal(star);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        retCode = os.unmarshal_int();
        luckyID = os.unmarshal_int();
        star = os.unmarshal_int();
    }
}
