/*
 * Body is the single int bind_cash, written by MarshalBody and read back by UnMarshalBody.
 */
using LANRAREL.Common;

public class UEGSS2CGetOwnbindCash : UEGSCmd
{
    public int bind_cash;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(bind_cash);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        bind_cash = os.unmarshal_int();
    }
}
