/*
 * Command 6 carries the int skill_id and two bools, to_max and use_item. MarshalBody writes them
 * and UnMarshalBody reads them back in that order.
 */
using LANRAREL.Common;

public class UEGSC2SLearnSkill : UEGSCmd
{
    public const ushort CMD_ID = 6;

    public UEGSC2SLearnSkill() : base(CMD_ID)
    {
    }

    public int skill_id;
    public bool to_max;
    public bool use_item;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(skill_id);
        os.marshal(to_max);
        os.marshal(use_item);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        skill_id = os.unmarshal_int();
        to_max = os.unmarshal_boolean();
        use_item = os.unmarshal_boolean();
    }
}
