/*
 * Carries seven item fields as fixed-width values in declaration order: tid and expire_date as
 * uints, then bind, amount, index, slot_amount and where as ints.
 */
using LANRAREL.Common;

public class UEGSS2CObtainItem : UEGSCmd
{
    public uint tid;
    public uint expire_date;
    /// <summary>
    /// bind is an int here and uses the int overloads, while UEGSS2CPickupItem declares its bind as
    /// a bool, so the two bodies share field order but not field types.
    /// </summary>
    public int bind;
    public int amount;
    public int index;
    public int slot_amount;
    public int where;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(tid);
        os.marshal(expire_date);
        os.marshal(bind);
        os.marshal(amount);
        os.marshal(index);
        os.marshal(slot_amount);
        os.marshal(where);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        tid = os.unmarshal_uint();
        expire_date = os.unmarshal_uint();
        bind = os.unmarshal_int();
        amount = os.unmarshal_int();
        index = os.unmarshal_int();
        slot_amount = os.unmarshal_int();
        where = os.unmarshal_int();
    }
}
