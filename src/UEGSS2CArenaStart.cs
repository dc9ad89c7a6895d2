/*
 * Carries a countdown and an info value as two ints, and the writer and reader keep them in the
 * same order, count_down first.
 */
using LANRAREL.Common;

public class UEGSS2CArenaStart : UEGSCmd
{
    public int count_down;
    public int info;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(count_down);
        os.marshal(info);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        count_down = os.unmarshal_int();
        info = os.unmarshal_int();
    }
}
