/*
 * Two ints, ret then location_num, make up the whole body and are read back in the order they are
 * written.
 */
using LANRAREL.Common;

public class UEGSS2CServantUnlockSummonLocationRe : UEGSCmd
{
    public int ret;
    public int location_num;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(ret);
        os.marshal(location_num);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        ret = os.unmarshal_int();
        location_num = os.unmarshal_int();
    }
}
