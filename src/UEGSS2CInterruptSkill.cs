/*
 * Carries who as a long and idSkill as an int; both overrides keep the long first.
 */
using LANRAREL.Common;

public class UEGSS2CInterruptSkill : UEGSCmd
{
    public long who;
    public int idSkill;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(who);
        os.marshal(idSkill);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        who = os.unmarshal_long();
        idSkill = os.unmarshal_int();
    }
}
