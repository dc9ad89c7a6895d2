/*
 * Carries skill_type then skill_id as two ints, and both body methods must keep this order because
 * values are read back by position.
 */
using LANRAREL.Common;

public class UEGSS2CActivateRuneSkillRe : UEGSCmd
{
    public int skill_type;
    public int skill_id;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(skill_type);
        os.marshal(skill_id);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        skill_type = os.unmarshal_int();
        skill_id = os.unmarshal_int();
    }
}
