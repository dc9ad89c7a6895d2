/*
 * Four ints go out as result, index, slot, packSlot and come back in that order; swapping slot and
 * packSlot in only one method would exchange their values silently.
 */
using LANRAREL.Common;

public class UEGSS2CGemRemoveResult : UEGSCmd
{
    public int result;
    public int index;
    public int slot;
    public int packSlot;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(result);
        os.marshal(index);
        os.marshal(slot);
        os.marshal(packSlot);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        result = os.unmarshal_int();
        index = os.unmarshal_int();
        slot = os.unmarshal_int();
        packSlot = os.unmarshal_int();
    }
}
