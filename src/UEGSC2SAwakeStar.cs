/*
 * Command 27 with one int, lucky_id, written by MarshalBody and read back by UnMarshalBody.
 */
using LANRAREL.Common;

public class UEGSC2SAwakeStar : UEGSCmd
{
    public const ushort CMD_ID = 27;

    public UEGSC2SAwakeStar() : base(CMD_ID)
    {
    }

    public int lucky_id;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(lucky_id);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        lucky_id = os.unmarshal_int();
    }
}
