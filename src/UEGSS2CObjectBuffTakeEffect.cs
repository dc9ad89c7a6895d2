/*
 * Carries an object id and a buff number; both methods move id then buff, so reading mirrors
 * writing field for field.
 */
using LANRAREL.Common;

public class UEGSS2CObjectBuffTakeEffect : UEGSCmd
{
    public long id;
    public ushort buff;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(id);
        os.marshal(buff);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        id = os.unmarshal_long();
        buff = os.unmarshal_ushort();
    }
}
