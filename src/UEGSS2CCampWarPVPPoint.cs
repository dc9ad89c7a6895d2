/*
 * Carries the points of camp A and camp B and the winning camp, as three ints in that order.
 */
using LANRAREL.Common;

public class UEGSS2CCampWarPVPPoint : UEGSCmd
{
    public int CampAPoint;
    public int CampBPoint;
    public int WinCamp;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(CampAPoint);
        os.marshal(CampBPoint);
        os.marshal(WinCamp);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        CampAPoint = os.unmarshal_int();
        CampBPoint = os.unmarshal_int();
        WinCamp = os.unmarshal_int();
    }
}
