/*
 * Carries an enter flag, an int bp, an unsigned duration in seconds and a 64-bit boss ID. They go
 * out in the fixed order bool, int, uint, long.
 */
using LANRAREL.Common;

public class UEGSS2CBossBreakNotify : UEGSCmd
{
    public bool isEnter;
    public int bp;
    /// <summary>
    /// It is read back with unmarshal_uint, so it must stay unsigned on both sides.
    /// </summary>
    public uint dur_sec;
    public long bossId;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(isEnter);
        os.marshal(bp);
        os.marshal(dur_sec);
        os.marshal(bossId);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        isEnter = os.unmarshal_boolean();
        bp = os.unmarshal_int();
        dur_sec = os.unmarshal_uint();
        bossId = os.unmarshal_long();
    }
}
