/*
 * Carries skill_id as a ushort and skill_lvl as a single byte, so the level read back is limited
 * to 0 through 255.
 */
using LANRAREL.Common;

public class UEGSS2CPlayerExtraSkill : UEGSCmd
{
    public ushort skill_id;
    public byte skill_lvl;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(skill_id);
        os.marshal(skill_lvl);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        skill_id = os.unmarshal_ushort();
        skill_lvl = os.unmarshal_byte();
    }
}
