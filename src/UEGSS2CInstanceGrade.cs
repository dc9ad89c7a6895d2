/*
 * Carries four ints (grade, used_time, exp, first_money), then the uint inst_id, then the int
 * is_first_3star. inst_id is the only unsigned field, so its read uses unmarshal_uint at the fifth
 * position.
 */
using LANRAREL.Common;

public class UEGSS2CInstanceGrade : UEGSCmd
{
    public int grade;
    public int used_time;
    public int exp;
    public int first_money;
    public uint inst_id;
    public int is_first_3star;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(grade);
        os.marshal(used_time);
        os.marshal(exp);
        os.marshal(first_money);
        os.marshal(inst_id);
        os.marshal(is_first_3star);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        grade = os.unmarshal_int();
        used_time = os.unmarshal_int();
        exp = os.unmarshal_int();
        first_money = os.unmarshal_int();
        inst_id = os.unmarshal_uint();
        is_first_3star = os.unmarshal_int();
    }
}
