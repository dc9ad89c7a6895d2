/*
 * Command 10 with one int, pack, sent as a plain int rather than as an IVTR_TYPE.
 */
using LANRAREL.Common;

public class UEGSC2SGetInventoryData : UEGSCmd
{
    public const ushort CMD_ID = 10;

    public UEGSC2SGetInventoryData() : base(CMD_ID)
    {
    }

    public int pack;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(pack);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        pack = os.unmarshal_int();
    }
}
