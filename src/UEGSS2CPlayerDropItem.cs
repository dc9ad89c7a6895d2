/*
 * Describes a drop as four ints, where, index, count and drop_type, followed by drop_param as a
 * long, in the same order both ways.
 */
using LANRAREL.Common;

public class UEGSS2CPlayerDropItem : UEGSCmd
{
    public int where;
    public int index;
    public int count;
    public int drop_type;
    /// <summary>
    /// drop_param is the only 64-bit field in this body and comes last.
    /// </summary>
    public long drop_param;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(where);
        os.marshal(index);
        os.marshal(count);
        os.marshal(drop_type);
        os.marshal(drop_param);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        where = os.unmarshal_int();
        index = os.unmarshal_int();
        count = os.unmarshal_int();
        drop_type = os.unmarshal_int();
        drop_param = os.unmarshal_long();
    }
}
