/*
 * Carries a result code and an equip_tid as two ints, the result first.
 */
using LANRAREL.Common;

public class UEGSS2CEquipCompose : UEGSCmd
{
    public int result;
    public int equip_tid;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(result);
        os.marshal(equip_tid);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        result = os.unmarshal_int();
        equip_tid = os.unmarshal_int();
    }
}
