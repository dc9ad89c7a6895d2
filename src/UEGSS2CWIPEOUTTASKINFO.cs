/*
 * The body is one int, week_wipeout_times, both written and read.
 */
using LANRAREL.Common;

public class UEGSS2CWIPEOUTTASKINFO : UEGSCmd
{
    public int week_wipeout_times;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(week_wipeout_times);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        week_wipeout_times = os.unmarshal_int();
    }
}
