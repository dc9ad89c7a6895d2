/*
 * Carries idKiller as a long and autoRevive as a bool, written and read in that order.
 */
using LANRAREL.Common;

public class UEGSS2CHostDied : UEGSCmd
{
    public long idKiller;
    public bool autoRevive;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(idKiller);
        os.marshal(autoRevive);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        idKiller = os.unmarshal_long();
        autoRevive = os.unmarshal_boolean();
    }
}
