/*
 * Carries two camp scores as ints, camp A first and camp B second.
 */
using LANRAREL.Common;

public class UEGSS2CCampWarCampInfoRe : UEGSCmd
{
    public int campAScore;
    public int campBScore;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(campAScore);
        os.marshal(campBScore);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        campAScore = os.unmarshal_int();
        campBScore = os.unmarshal_int();
    }
}
