/*
 * Carries a ulong count and a length-prefixed array of InfoNPC.
 */
using LANRAREL.Common;

public class UEGSS2CNPCInfoList : UEGSCmd
{
    public ulong count;
    public InfoNPC[] infoList;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        // Sent through the long overload and cast back on read; in C#'s default unchecked context,
        // ulong.MaxValue goes out as -1 and returns as ulong.MaxValue.
        os.marshal((long)count);
        os.compact_uint32(infoList == null ? 0u : (uint)infoList.Length);
        for (int i = 0; infoList != null && i < infoList.Length; i++)
        {
            (infoList[i] != null ? infoList[i] : new InfoNPC()).Marshal(os);
        }
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        count = (ulong)os.unmarshal_long();
        int ninfoList = (int)os.uncompact_uint32();
        infoList = new InfoNPC[ninfoList];
        for (int i = 0; i < ninfoList; i++)
        {
            infoList[i] = new InfoNPC();
            infoList[i].UnMarshal(os);
        }
    }
}
