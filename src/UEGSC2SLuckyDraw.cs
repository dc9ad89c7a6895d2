/*
 * Command 2002 with one int, fund_type, written by MarshalBody and read back by UnMarshalBody.
 */
using LANRAREL.Common;

public class UEGSC2SLuckyDraw : UEGSCmd
{
    public const ushort CMD_ID = 2002;

    public UEGSC2SLuckyDraw() : base(CMD_ID)
    {
    }

    public int fund_type;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(fund_type);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        fund_type = os.unmarshal_int();
    }
}
