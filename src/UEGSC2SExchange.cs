/*
 * Command 30 carries two ints, store_id then config_id, and MarshalBody and UnMarshalBody must
 * keep that order.
 */
using LANRAREL.Common;

public class UEGSC2SExchange : UEGSCmd
{
    public const ushort CMD_ID = 30;

    public UEGSC2SExchange() : base(CMD_ID)
    {
    }

    public int store_id;
    public int config_id;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(store_id);
        os.marshal(config_id);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        store_id = os.unmarshal_int();
        config_id = os.unmarshal_int();
    }
}
