/*
 * Command 15 carries pack as an int, the int count, then the moves list, where each
 * UEC2SCmd.MoveItemInfo writes and reads itself. The field count is sent as set, apart from the
 * list's own count. Reading always builds a new list of the count read.
 */
using System.Collections.Generic;
using LANRAREL.Common;

public class UEGSC2SMoveMultiItem : UEGSCmd
{
    public const ushort CMD_ID = 15;

    public UEGSC2SMoveMultiItem() : base(CMD_ID)
    {
    }

    public IVTR_TYPE pack;
    public int count;
    public List<UEC2SCmd.MoveItemInfo> moves;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal((int)pack);
        os.marshal(count);
        // A null moves list goes out as a count of 0, and then no entries are written.
        os.compact_uint32(moves == null ? 0u : (uint)moves.Count);
        if (moves != null)
        {
            foreach (UEC2SCmd.MoveItemInfo e in moves)
            {
                e.Marshal(os);
            }
        }
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        pack = (IVTR_TYPE)os.unmarshal_int();
        count = os.unmarshal_int();
        int n = (int)os.uncompact_uint32();
        moves = new List<UEC2SCmd.MoveItemInfo>(n);
        for (int i = 0; i < n; i++)
        {
            UEC2SCmd.MoveItemInfo e = new UEC2SCmd.MoveItemInfo();
            e.UnMarshal(os);
            moves.Add(e);
        }
    }
}
