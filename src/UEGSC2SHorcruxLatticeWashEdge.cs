/*
 * Command 26 carries six ints: horcrux_id, node_id, then two locked edges, each an id followed by
 * its color. MarshalBody and UnMarshalBody walk the fields in the same order, so a change to one
 * must be made in the other. Edges left unset go out as 0, the int default.
 */
using LANRAREL.Common;

public class UEGSC2SHorcruxLatticeWashEdge : UEGSCmd
{
    public const ushort CMD_ID = 26;

    public UEGSC2SHorcruxLatticeWashEdge() : base(CMD_ID)
    {
    }

    public int horcrux_id;
    public int node_id;
    public int locked_edge_0_id;
    public int locked_edge_0_color;
    public int locked_edge_1_id;
    public int locked_edge_1_color;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(horcrux_id);
        os.marshal(node_id);
        os.marshal(locked_edge_0_id);
        os.marshal(locked_edge_0_color);
        os.marshal(locked_edge_1_id);
        os.marshal(locked_edge_1_color);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        horcrux_id = os.unmarshal_int();
        node_id = os.unmarshal_int();
        locked_edge_0_id = os.unmarshal_int();
        locked_edge_0_color = os.unmarshal_int();
        locked_edge_1_id = os.unmarshal_int();
        locked_edge_1_color = os.unmarshal_int();
    }
}
