/*
 * Carries a return code, a lucky ID and an advance value as three ints. The two body methods must
 * list them in the same order, or every later field is read into the wrong member.
 */
using LANRAREL.Common;

public class UEGSS2CAwakeAdvance_Re : UEGSCmd
{
    public int retCode;
    public int luckyID;
    public int advance;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(retCode);
        os.marshal(luckyID);
        os.marshal(advance);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        retCode = os.unmarshal_int();
        luckyID = os.unmarshal_int();
        advance = os.unmarshal_int();
    }
}
