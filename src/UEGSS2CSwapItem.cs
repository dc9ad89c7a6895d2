/*
 * Five ints: location1, location2, index1, index2, then effectLvl.
 */
using LANRAREL.Common;

public class UEGSS2CSwapItem : UEGSCmd
{
    public int location1;
    public int location2;
    public int index1;
    public int index2;
    public int effectLvl;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(location1);
        os.marshal(location2);
        // Each index is sent after both locations rather than next to its own location, so pairs
        // must be matched by position in this order.
        os.marshal(index1);
        os.marshal(index2);
        os.marshal(effectLvl);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        location1 = os.unmarshal_int();
        location2 = os.unmarshal_int();
        index1 = os.unmarshal_int();
        index2 = os.unmarshal_int();
        effectLvl = os.unmarshal_int();
    }
}
