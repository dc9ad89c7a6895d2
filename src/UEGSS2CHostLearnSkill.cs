/*
 * Carries an int ret, a ushort skill_id, an int real_level and a byte base_level; each read uses
 * the call that matches its field's type, in write order.
 */
using LANRAREL.Common;

public class UEGSS2CHostLearnSkill : UEGSCmd
{
    public int ret;
    public ushort skill_id;
    public int real_level;
    public byte base_level;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(ret);
        os.marshal(skill_id);
        os.marshal(real_level);
        os.marshal(base_level);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        ret = os.unmarshal_int();
        skill_id = os.unmarshal_ushort();
        real_level = os.unmarshal_int();
        base_level = os.unmarshal_byte();
    }
}
