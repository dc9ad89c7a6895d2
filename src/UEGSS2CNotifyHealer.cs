/*
 * Carries who as a long and heal_life as an int, written and read in that order.
 */
using LANRAREL.Common;

public class UEGSS2CNotifyHealer : UEGSCmd
{
    public long who;
    public int heal_life;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(who);
        os.marshal(heal_life);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        who = os.unmarshal_long();
        heal_life = os.unmarshal_int();
    }
}
