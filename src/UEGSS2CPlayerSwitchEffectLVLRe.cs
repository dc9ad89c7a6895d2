/*
 * Sends a long playerID followed by an int curEffectLV. Reading mirrors that order, so both
 * methods must change together.
 */
using LANRAREL.Common;

public class UEGSS2CPlayerSwitchEffectLVLRe : UEGSCmd
{
    public long playerID;
    public int curEffectLV;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(playerID);
        os.marshal(curEffectLV);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        playerID = os.unmarshal_long();
        curEffectLV = os.unmarshal_int();
    }
}
