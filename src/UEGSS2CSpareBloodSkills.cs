/*
 * The body is one int, data, written and read with no prefix or extra fields.
 */
using LANRAREL.Common;

public class UEGSS2CSpareBloodSkills : UEGSCmd
{
    public int data;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(data);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        data = os.unmarshal_int();
    }
}
