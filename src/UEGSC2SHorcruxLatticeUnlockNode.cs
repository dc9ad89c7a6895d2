/*
 * Command 24 carries two ints, horcrux_id then node_id, written and read back in that order.
 * Command 25 has the same layout.
 */
using LANRAREL.Common;

public class UEGSC2SHorcruxLatticeUnlockNode : UEGSCmd
{
    public const ushort CMD_ID = 24;

    public UEGSC2SHorcruxLatticeUnlockNode() : base(CMD_ID)
    {
    }

    public int horcrux_id;
    public int node_id;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(horcrux_id);
        os.marshal(node_id);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        horcrux_id = os.unmarshal_int();
        node_id = os.unmarshal_int();
    }
}
