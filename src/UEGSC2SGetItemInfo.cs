/*
 * Command 11 carries pack, then the int slot. pack is sent as its int value and cast back to
 * IVTR_TYPE on reading.
 */
using LANRAREL.Common;

public class UEGSC2SGetItemInfo : UEGSCmd
{
    public const ushort CMD_ID = 11;

    public UEGSC2SGetItemInfo() : base(CMD_ID)
    {
    }

    public IVTR_TYPE pack;
    public int slot;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal((int)pack);
        os.marshal(slot);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        pack = (IVTR_TYPE)os.unmarshal_int();
        slot = os.unmarshal_int();
    }
}
