/*
 * Carries five ints in a fixed order: time, timezone_bias, shutdown_time, open_timestamp and
 * merage_timestamp.
 */
using LANRAREL.Common;

public class UEGSS2CServerTimeStamp : UEGSCmd
{
    /// <summary>
    /// All five are plain signed ints; neither method applies any unit or conversion to them.
    /// </summary>
    public int time;
    public int timezone_bias;
    public int shutdown_time;
    public int open_timestamp;
    public int merage_timestamp;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(time);
        os.marshal(timezone_bias);
        os.marshal(shutdown_time);
        os.marshal(open_timestamp);
        os.marshal(merage_timestamp);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        time = os.unmarshal_int();
        timezone_bias = os.unmarshal_int();
        shutdown_time = os.unmarshal_int();
        open_timestamp = os.unmarshal_int();
        merage_timestamp = os.unmarshal_int();
    }
}
