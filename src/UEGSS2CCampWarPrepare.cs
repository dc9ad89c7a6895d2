/*
 * Carries two end-time values as ints, the preparation end first and then the war end.
 */
using LANRAREL.Common;

public class UEGSS2CCampWarPrepare : UEGSCmd
{
    public int prepare_end_tm;
    public int war_end_tm;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(prepare_end_tm);
        os.marshal(war_end_tm);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        prepare_end_tm = os.unmarshal_int();
        war_end_tm = os.unmarshal_int();
    }
}
