/*
 * Wraps one NPCInfoChange2, which does its own marshalling; null is written as a default instance,
 * and reading always allocates a new one.
 */
using LANRAREL.Common;

public class UEGSS2CNpcInfoChange2 : UEGSCmd
{
    public NPCInfoChange2 npcInfo;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        (npcInfo != null ? npcInfo : new NPCInfoChange2()).Marshal(os);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        npcInfo = new NPCInfoChange2();
        npcInfo.UnMarshal(os);
    }
}
