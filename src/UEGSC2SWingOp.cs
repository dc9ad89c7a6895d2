/*
 * Command with id 2101 whose body is three ints, op, wing_id and point_index, written and read in
 * that order.
 */
using LANRAREL.Common;

public class UEGSC2SWingOp : UEGSCmd
{
    public const ushort CMD_ID = 2101;

    /// <summary>
    /// These are the values meant for op; neither marshal method checks that op is one of them, so
    /// any int passes through unchanged.
    /// </summary>
    public const int OP_ACTIVATE = 1;
    public const int OP_TRAIN = 2;
    public const int OP_UPGRADE = 3;
    public const int OP_QUENCH = 4;
    public const int OP_QUENCH_CONFIRM = 5;

    public UEGSC2SWingOp() : base(CMD_ID)
    {
    }

    public int op;
    public int wing_id;
    public int point_index;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(op);
        os.marshal(wing_id);
        os.marshal(point_index);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        op = os.unmarshal_int();
        wing_id = os.unmarshal_int();
        point_index = os.unmarshal_int();
    }
}
