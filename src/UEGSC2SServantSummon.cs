/*
 * Command with id 216 whose body is a long tid followed by an int location; CreateS2CCmd maps the
 * same value 216 to a different class, UEGSS2CServantSummonRe.
 */
using LANRAREL.Common;

public class UEGSC2SServantSummon : UEGSCmd
{
    public const ushort CMD_ID = 216;

    public UEGSC2SServantSummon() : base(CMD_ID)
    {
    }

    public long tid;
    public int location;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(tid);
        os.marshal(location);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        tid = os.unmarshal_long();
        location = os.unmarshal_int();
    }
}
