/*
 * Names a player by who and gives a title number, a long then an int, in the same order on write
 * and read.
 */
using LANRAREL.Common;

public class UEGSS2CPlayerChangeTitle : UEGSCmd
{
    public long who;
    public int title;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(who);
        os.marshal(title);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        who = os.unmarshal_long();
        title = os.unmarshal_int();
    }
}
