/*
 * Carries a single int times_today, written and read by the two body methods.
 */
using LANRAREL.Common;

public class UEGSS2CMidasInfo : UEGSCmd
{
    public int times_today;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(times_today);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        times_today = os.unmarshal_int();
    }
}
