/*
 * Five ints travel in the order type, value, wing_tid, pointIndex, success. Reader and writer must
 * match this sequence exactly.
 */
using LANRAREL.Common;

public class UEGSS2CWingQuenchRe : UEGSCmd
{
    public int type;
    public int value;
    public int wing_tid;
    public int pointIndex;
    public int success;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(type);
        os.marshal(value);
        os.marshal(wing_tid);
        os.marshal(pointIndex);
        os.marshal(success);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        type = os.unmarshal_int();
        value = os.unmarshal_int();
        wing_tid = os.unmarshal_int();
        pointIndex = os.unmarshal_int();
        success = os.unmarshal_int();
    }
}
