/*
 * Command 8 carries three ints, skill_id, rune_pos and skill_type. MarshalBody writes them and
 * UnMarshalBody reads them back in that same order, so the two methods must change together.
 */
using LANRAREL.Common;

public class UEGSC2SActivateRuneSkill : UEGSCmd
{
    public const ushort CMD_ID = 8;

    public UEGSC2SActivateRuneSkill() : base(CMD_ID)
    {
    }

    public int skill_id;
    public int rune_pos;
    public int skill_type;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(skill_id);
        os.marshal(rune_pos);
        os.marshal(skill_type);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        skill_id = os.unmarshal_int();
        rune_pos = os.unmarshal_int();
        skill_type = os.unmarshal_int();
    }
}
