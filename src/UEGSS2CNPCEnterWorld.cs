/*
 * Has the same shape as UEGSS2CNPCEnterSlice: one InfoNPC, defaulted when null on write and
 * rebuilt on read.
 */
using LANRAREL.Common;

public class UEGSS2CNPCEnterWorld : UEGSCmd
{
    public InfoNPC npcInfo;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        (npcInfo != null ? npcInfo : new InfoNPC()).Marshal(os);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        npcInfo = new InfoNPC();
        npcInfo.UnMarshal(os);
    }
}
