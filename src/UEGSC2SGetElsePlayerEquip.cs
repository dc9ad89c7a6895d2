/*
 * Command 12 carries a list of longs, cids, as a compact count followed by each value. A null list
 * goes out as a count of 0, like an empty one, and reading always builds a new list of the count
 * read.
 */
using System.Collections.Generic;
using LANRAREL.Common;

public class UEGSC2SGetElsePlayerEquip : UEGSCmd
{
    public const ushort CMD_ID = 12;

    public UEGSC2SGetElsePlayerEquip() : base(CMD_ID)
    {
    }

    public List<long> cids;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.compact_uint32(cids == null ? 0u : (uint)cids.Count);
        if (cids != null)
        {
            foreach (long e in cids)
            {
                os.marshal(e);
            }
        }
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        int n = (int)os.uncompact_uint32();
        cids = new List<long>(n);
        for (int i = 0; i < n; i++)
        {
            long e = default(long);
            e = os.unmarshal_long();
            cids.Add(e);
        }
    }
}
