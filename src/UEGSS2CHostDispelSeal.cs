/*
 * Carries a 64-bit flag word sent through the signed long marshal calls.
 */
using LANRAREL.Common;

public class UEGSS2CHostDispelSeal : UEGSCmd
{
    public ulong hostStateFlag;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        // In the default unchecked context the casts keep all 64 bits, so 0x8000000000000000
        // travels as a negative long and comes back unchanged.
        os.marshal((long)hostStateFlag);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        hostStateFlag = (ulong)os.unmarshal_long();
    }
}
