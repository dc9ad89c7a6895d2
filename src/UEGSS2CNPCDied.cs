/*
 * Carries idNPC and idKiller as longs, followed by the bools corpse_delay and knockBack; the two
 * bools are read with unmarshal_boolean in the same order they are written.
 */
using LANRAREL.Common;

public class UEGSS2CNPCDied : UEGSCmd
{
    public long idNPC;
    public long idKiller;
    public bool corpse_delay;
    public bool knockBack;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(idNPC);
        os.marshal(idKiller);
        os.marshal(corpse_delay);
        os.marshal(knockBack);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        idNPC = os.unmarshal_long();
        idKiller = os.unmarshal_long();
        corpse_delay = os.unmarshal_boolean();
        knockBack = os.unmarshal_boolean();
    }
}
