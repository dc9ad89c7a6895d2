/*
 * Two ints, new_server_stage and online_change, followed by a float exp_enhance_ratio, form the
 * body.
 */
using LANRAREL.Common;

public class UEGSS2CServerStageChange : UEGSCmd
{
    public int new_server_stage;
    public int online_change;
    public float exp_enhance_ratio;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(new_server_stage);
        os.marshal(online_change);
        // The ratio is written as a float, so the reader must use unmarshal_float rather than an
        // int read to keep the stream aligned.
        os.marshal(exp_enhance_ratio);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        new_server_stage = os.unmarshal_int();
        online_change = os.unmarshal_int();
        exp_enhance_ratio = os.unmarshal_float();
    }
}
