/*
 * Carries six int arena counters (status, the daily and weekly win and total counts, and
 * reset_times) in a fixed order that both body methods share.
 */
using LANRAREL.Common;

public class UEGSS2CArenaInfo : UEGSCmd
{
    public int status;
    public int day_win_times;
    public int day_total_times;
    public int week_win_times;
    public int week_total_times;
    public int reset_times;

    /// <summary>
    /// Each field maps to one int by position, so a new field must be added at the same spot in
    /// UnMarshalBody.
    /// </summary>
    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(status);
        os.marshal(day_win_times);
        os.marshal(day_total_times);
        os.marshal(week_win_times);
        os.marshal(week_total_times);
        os.marshal(reset_times);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        status = os.unmarshal_int();
        day_win_times = os.unmarshal_int();
        day_total_times = os.unmarshal_int();
        week_win_times = os.unmarshal_int();
        week_total_times = os.unmarshal_int();
        reset_times = os.unmarshal_int();
    }
}
