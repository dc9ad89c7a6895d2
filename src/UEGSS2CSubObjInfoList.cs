/*
 * Sends a uint count followed by a length-prefixed array of InfoSubObj, each element serializing
 * itself in turn.
 */
using LANRAREL.Common;

public class UEGSS2CSubObjInfoList : UEGSCmd
{
    /// <summary>
    /// count is sent separately from the array prefix, so the two can differ; UnMarshalBody sizes
    /// infoList by the prefix alone.
    /// </summary>
    public uint count;
    public InfoSubObj[] infoList;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(count);
        os.compact_uint32(infoList == null ? 0u : (uint)infoList.Length);
        for (int i = 0; infoList != null && i < infoList.Length; i++)
        {
            (infoList[i] != null ? infoList[i] : new InfoSubObj()).Marshal(os);
        }
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        count = os.unmarshal_uint();
        int ninfoList = (int)os.uncompact_uint32();
        infoList = new InfoSubObj[ninfoList];
        for (int i = 0; i < ninfoList; i++)
        {
            infoList[i] = new InfoSubObj();
            infoList[i].UnMarshal(os);
        }
    }
}
