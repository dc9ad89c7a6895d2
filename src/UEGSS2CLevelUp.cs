/*
 * Carries idPlayer as a long followed by LV as an int; both body methods keep this order.
 */
using LANRAREL.Common;

public class UEGSS2CLevelUp : UEGSCmd
{
    public long idPlayer;
    public int LV;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(idPlayer);
        os.marshal(LV);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        idPlayer = os.unmarshal_long();
        LV = os.unmarshal_int();
    }
}
