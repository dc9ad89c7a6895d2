/*
 * Carries a single int, maxActiveEffectLV, which is written and read as one int value.
 */
using LANRAREL.Common;

public class UEGSS2CPlayerUnlockEffectLVLRe : UEGSCmd
{
    public int maxActiveEffectLV;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(maxActiveEffectLV);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        maxActiveEffectLV = os.unmarshal_int();
    }
}
