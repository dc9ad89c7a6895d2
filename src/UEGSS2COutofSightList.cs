/*
 * Sends a list of object ids as a compact_uint32 length followed by one long per entry.
 */
using LANRAREL.Common;

public class UEGSS2COutofSightList : UEGSCmd
{
    public long[] idList;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        // A null idList is written as count 0, so the reader gets an empty array, not null.
        os.compact_uint32(idList == null ? 0u : (uint)idList.Length);
        for (int i = 0; idList != null && i < idList.Length; i++)
        {
            os.marshal(idList[i]);
        }
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        // A count above int.MaxValue turns negative in this cast, and the array allocation then
        // throws.
        int nidList = (int)os.uncompact_uint32();
        idList = new long[nidList];
        for (int i = 0; i < nidList; i++)
        {
            idList[i] = os.unmarshal_long();
        }
    }
}
