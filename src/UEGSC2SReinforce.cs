/*
 * Command with id 17 whose body is a ushort slot followed by an int tid; both methods must keep
 * that order and those widths.
 */
using LANRAREL.Common;

public class UEGSC2SReinforce : UEGSCmd
{
    public const ushort CMD_ID = 17;

    public UEGSC2SReinforce() : base(CMD_ID)
    {
    }

    public ushort slot;
    public int tid;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(slot);
        os.marshal(tid);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        slot = os.unmarshal_ushort();
        tid = os.unmarshal_int();
    }
}
