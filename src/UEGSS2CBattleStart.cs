/*
 * Carries only a countdown, written and read as a single int.
 */
using LANRAREL.Common;

public class UEGSS2CBattleStart : UEGSCmd
{
    public int count_down;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(count_down);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        count_down = os.unmarshal_int();
    }
}
