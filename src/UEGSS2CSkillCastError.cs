/*
 * Two ints, reason and then idSkill, are the whole body; neither is range-checked when read.
 */
using LANRAREL.Common;

public class UEGSS2CSkillCastError : UEGSCmd
{
    public int reason;
    public int idSkill;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(reason);
        os.marshal(idSkill);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        reason = os.unmarshal_int();
        idSkill = os.unmarshal_int();
    }
}
