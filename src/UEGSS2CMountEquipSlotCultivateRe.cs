/*
 * Carries a single int retcode, written and read by the two body methods.
 */
using LANRAREL.Common;

public class UEGSS2CMountEquipSlotCultivateRe : UEGSCmd
{
    public int retcode;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(retcode);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        retcode = os.unmarshal_int();
    }
}
