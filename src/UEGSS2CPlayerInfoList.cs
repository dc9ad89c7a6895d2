/*
 * Sends an int count, then a length-prefixed array of InfoPlayer records, each written by its own
 * Marshal.
 */
using LANRAREL.Common;

public class UEGSS2CPlayerInfoList : UEGSCmd
{
    /// <summary>
    /// count is separate from infoList.Length, and neither method compares them, so a reader
    /// shouldn't assume they match.
    /// </summary>
    public int count;
    public InfoPlayer[] infoList;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(count);
        os.compact_uint32(infoList == null ? 0u : (uint)infoList.Length);
        for (int i = 0; infoList != null && i < infoList.Length; i++)
        {
            (infoList[i] != null ? infoList[i] : new InfoPlayer()).Marshal(os);
        }
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        count = os.unmarshal_int();
        int ninfoList = (int)os.uncompact_uint32();
        infoList = new InfoPlayer[ninfoList];
        for (int i = 0; i < ninfoList; i++)
        {
            // Each slot gets a new InfoPlayer before UnMarshal, so no entry read back is null;
            // null entries on write go out as defaults.
            infoList[i] = new InfoPlayer();
            infoList[i].UnMarshal(os);
        }
    }
}
