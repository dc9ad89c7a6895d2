/*
 * Command with id 14 that carries an inventory pack and a list of UEC2SCmd.SortIvtrInfo moves. The
 * pack goes first as an int, then a compact count, then each move through its own Marshal and
 * UnMarshal.
 */
using System.Collections.Generic;
using LANRAREL.Common;

public class UEGSC2SSortInventory : UEGSCmd
{
    public const ushort CMD_ID = 14;

    public UEGSC2SSortInventory() : base(CMD_ID)
    {
    }

    public IVTR_TYPE pack;
    public List<UEC2SCmd.SortIvtrInfo> moves;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal((int)pack);
        // A null moves list goes out as count 0 and comes back as an empty list.
        os.compact_uint32(moves == null ? 0u : (uint)moves.Count);
        if (moves != null)
        {
            foreach (UEC2SCmd.SortIvtrInfo e in moves)
            {
                e.Marshal(os);
            }
        }
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        pack = (IVTR_TYPE)os.unmarshal_int();
        int n = (int)os.uncompact_uint32();
        moves = new List<UEC2SCmd.SortIvtrInfo>(n);
        for (int i = 0; i < n; i++)
        {
            UEC2SCmd.SortIvtrInfo e = new UEC2SCmd.SortIvtrInfo();
            e.UnMarshal(os);
            moves.Add(e);
        }
    }
}
