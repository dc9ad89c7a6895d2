/*
 * Carries retcode, node_id and op_type as ints, then the edge_colors array with no count, one int
 * per element.
 */
using LANRAREL.Common;

public class UEGSS2CHorcruxLattice_Re : UEGSCmd
{
    public int retcode;
    public int node_id;
    public int op_type;
    // The node's edge colours (UEHostHorcruxLattice.EdgeColor) after a wash, one an edge.
    public int[] edge_colors = new int[UEHostHorcruxLattice.EDGE_NUM];

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(retcode);
        os.marshal(node_id);
        os.marshal(op_type);
        for (int i = 0; i < edge_colors.Length; i++)
        {
            os.marshal(edge_colors[i]);
        }
    }

    /// <summary>
    /// UnMarshalBody overwrites the existing array rather than allocating one, so it reads exactly
    /// as many values as the array holds, EDGE_NUM unless it was replaced beforehand.
    /// </summary>
    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        retcode = os.unmarshal_int();
        node_id = os.unmarshal_int();
        op_type = os.unmarshal_int();
        for (int i = 0; i < edge_colors.Length; i++)
        {
            edge_colors[i] = os.unmarshal_int();
        }
    }
}
