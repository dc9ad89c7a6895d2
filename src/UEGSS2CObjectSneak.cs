/*
 * Reports whether object idObject is sneaking: a long id followed by a bool flag, in the same
 * order both ways.
 */
using LANRAREL.Common;

public class UEGSS2CObjectSneak : UEGSCmd
{
    public long idObject;
    public bool sneak;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(idObject);
        os.marshal(sneak);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        idObject = os.unmarshal_long();
        sneak = os.unmarshal_boolean();
    }
}
