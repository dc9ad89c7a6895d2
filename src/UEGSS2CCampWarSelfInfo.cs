/*
 * Carries a single camp index, written and read as one int.
 */
using LANRAREL.Common;

public class UEGSS2CCampWarSelfInfo : UEGSCmd
{
    public int camp_index;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(camp_index);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        camp_index = os.unmarshal_int();
    }
}
