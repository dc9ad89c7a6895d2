/*
 * Carries a return code and a lucky ID as two ints, written and read in that order.
 */
using LANRAREL.Common;

public class UEGSS2CAwakeLucky_Re : UEGSCmd
{
    public int retCode;
    public int luckyID;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(retCode);
        os.marshal(luckyID);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        retCode = os.unmarshal_int();
        luckyID = os.unmarshal_int();
    }
}
