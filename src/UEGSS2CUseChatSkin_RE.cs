/*
 * Two ints, retcode and then skin_id, written and read in this order.
 */
using LANRAREL.Common;

public class UEGSS2CUseChatSkin_RE : UEGSCmd
{
    public int retcode;
    public int skin_id;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(retcode);
        os.marshal(skin_id);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        retcode = os.unmarshal_int();
        skin_id = os.unmarshal_int();
    }
}
