/*
 * Carries a compact count followed by that many NodeInfo records. Each record is three ints and
 * then edge_colors as plain ints with no length of its own, so both ends must agree on EDGE_NUM; a
 * null list is sent as count 0 and read back as an empty array.
 */
using LANRAREL.Common;

public class UEGSS2CHorcruxLatticeInfo : UEGSCmd
{
    // An unlocked node of a horcrux's lattice, its power-up level and its edge colours.
    public class NodeInfo
    {
        public int horcrux_id;
        public int node_id;
        public int power_up_level;
        /// <summary>
        /// UnMarshal fills this array in place and reads as many ints as it holds, while Marshal
        /// writes edge_colors.Length ints, so the length of the array decides how many edge values
        /// each record takes.
        /// </summary>
        public int[] edge_colors = new int[UEHostHorcruxLattice.EDGE_NUM];

        public void Marshal(OctetsStreamLE os)
        {
            os.marshal(horcrux_id);
            os.marshal(node_id);
            os.marshal(power_up_level);
            for (int i = 0; i < edge_colors.Length; i++)
            {
                os.marshal(edge_colors[i]);
            }
        }

        public void UnMarshal(OctetsStreamLE os)
        {
            horcrux_id = os.unmarshal_int();
            node_id = os.unmarshal_int();
            power_up_level = os.unmarshal_int();
            for (int i = 0; i < edge_colors.Length; i++)
            {
                edge_colors[i] = os.unmarshal_int();
            }
        }
    }

    public NodeInfo[] nodes;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.compact_uint32(nodes == null ? 0u : (uint)nodes.Length);
        for (int i = 0; nodes != null && i < nodes.Length; i++)
        {
            nodes[i].Marshal(os);
        }
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        // Each new NodeInfo starts with an EDGE_NUM array, so a count of 2 reads two blocks of
        // three ints plus EDGE_NUM ints.
        int n = (int)os.uncompact_uint32();
        nodes = new NodeInfo[n];
        for (int i = 0; i < n; i++)
        {
            nodes[i] = new NodeInfo();
            nodes[i].UnMarshal(os);
        }
    }
}
