/*
 * Carries a long exp and an int type, written and read in that order so both sides stay aligned.
 */
using LANRAREL.Common;

public class UEGSS2CLEAGUE_ACTIVITY_EXP : UEGSCmd
{
    public long exp;
    public int type;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(exp);
        os.marshal(type);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        exp = os.unmarshal_long();
        type = os.unmarshal_int();
    }
}
