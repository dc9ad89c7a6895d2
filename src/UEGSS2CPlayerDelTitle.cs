/*
 * Carries one int, title, and nothing else in the body, written and read with the int overloads.
 */
using LANRAREL.Common;

public class UEGSS2CPlayerDelTitle : UEGSCmd
{
    public int title;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(title);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        title = os.unmarshal_int();
    }
}
