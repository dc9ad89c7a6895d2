/*
 * Sends a boolean flag first and then a long boss_id. Reading takes the boolean first as well, so
 * the order must stay the same in both methods.
 */
using LANRAREL.Common;

public class UEGSS2CPlayerQTENotify : UEGSCmd
{
    public bool isEnter;
    public long boss_id;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(isEnter);
        os.marshal(boss_id);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        isEnter = os.unmarshal_boolean();
        boss_id = os.unmarshal_long();
    }
}
