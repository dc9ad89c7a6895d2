/*
 * Carries the same four fields as UEGSS2CPlayerCruiseStart in the same order: BrideId and GroomId
 * as longs, then StartTime and WeddingIndex as ints.
 */
using LANRAREL.Common;

public class UEGSS2CPlayerCruisePos : UEGSCmd
{
    public long BrideId;
    public long GroomId;
    public int StartTime;
    public int WeddingIndex;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(BrideId);
        os.marshal(GroomId);
        os.marshal(StartTime);
        os.marshal(WeddingIndex);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        BrideId = os.unmarshal_long();
        GroomId = os.unmarshal_long();
        StartTime = os.unmarshal_int();
        WeddingIndex = os.unmarshal_int();
    }
}
