/*
 * Command with id 22 whose body is wing_id then op as ints; this order is the reverse of
 * UEGSC2SWingOp, which writes op first.
 */
using LANRAREL.Common;

public class UEGSC2SWingSwitch : UEGSCmd
{
    public const ushort CMD_ID = 22;

    public UEGSC2SWingSwitch() : base(CMD_ID)
    {
    }

    public int wing_id;
    public int op;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(wing_id);
        os.marshal(op);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        wing_id = os.unmarshal_int();
        op = os.unmarshal_int();
    }
}
