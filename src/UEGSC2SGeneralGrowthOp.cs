/*
 * Command 28 carries op, storage_id and cultivate_id as three ints. op goes out as the int value
 * of UECommonCultivateDef.OpType, and whatever int is read is cast back to it as is.
 */
using LANRAREL.Common;

public class UEGSC2SGeneralGrowthOp : UEGSCmd
{
    public const ushort CMD_ID = 28;

    public UEGSC2SGeneralGrowthOp() : base(CMD_ID)
    {
    }

    public UECommonCultivateDef.OpType op;
    public int storage_id;
    public int cultivate_id;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal((int)op);
        os.marshal(storage_id);
        os.marshal(cultivate_id);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        op = (UECommonCultivateDef.OpType)os.unmarshal_int();
        storage_id = os.unmarshal_int();
        cultivate_id = os.unmarshal_int();
    }
}
