/*
 * Command 9 carries three bools, detail_pack, detail_equip and detail_task, written and read back
 * in that order, so the two methods change together. Each is false until set.
 */
using LANRAREL.Common;

public class UEGSC2SGetAllData : UEGSCmd
{
    public const ushort CMD_ID = 9;

    public UEGSC2SGetAllData() : base(CMD_ID)
    {
    }

    public bool detail_pack;
    public bool detail_equip;
    public bool detail_task;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(detail_pack);
        os.marshal(detail_equip);
        os.marshal(detail_task);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        detail_pack = os.unmarshal_boolean();
        detail_equip = os.unmarshal_boolean();
        detail_task = os.unmarshal_boolean();
    }
}
