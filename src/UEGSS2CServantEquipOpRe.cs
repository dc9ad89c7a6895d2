/*
 * Serializes six fields in the same order both ways: an int result, an op_type enum, a long
 * servant_id and three ints.
 */
using LANRAREL.Common;

public class UEGSS2CServantEquipOpRe : UEGSCmd
{
    public int result;
    public UEServantDef.SERVANT_OP_TYPE op_type;
    public long servant_id;
    public int servant_equip_mask;
    public int upgrade_result;
    public int equip_index;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(result);
        // The enum goes over the wire as its int value; on reading, any int is cast back,
        // including ones that match no defined member.
        os.marshal((int)op_type);
        os.marshal(servant_id);
        os.marshal(servant_equip_mask);
        os.marshal(upgrade_result);
        os.marshal(equip_index);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        result = os.unmarshal_int();
        op_type = (UEServantDef.SERVANT_OP_TYPE)os.unmarshal_int();
        servant_id = os.unmarshal_long();
        servant_equip_mask = os.unmarshal_int();
        upgrade_result = os.unmarshal_int();
        equip_index = os.unmarshal_int();
    }
}
