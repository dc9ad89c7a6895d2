/*
 * Carries one signed byte. When reading, the sbyte cast turns a raw byte of 255 into -1.
 */
using LANRAREL.Common;

public class UEGSS2CPlayerSetForceAttackRe : UEGSCmd
{
    public sbyte froce_attack;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(froce_attack);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        froce_attack = (sbyte)os.unmarshal_byte();
    }
}
