/*
 * Sends a result code and an index as two ints; reading mirrors writing field for field, with no
 * length or tag.
 */
using LANRAREL.Common;

public class UEGSS2CEquipSoulRemove_Re : UEGSCmd
{
    public int retcode;
    public int index;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(retcode);
        os.marshal(index);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        retcode = os.unmarshal_int();
        index = os.unmarshal_int();
    }
}
