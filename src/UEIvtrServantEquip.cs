/// <summary>
/// An item whose name and common props come from its essence.
/// </summary>
public class UEIvtrServantEquip : UEIvtrItem
{
    public UEIvtrServantEquip(uint tid, uint expire) : base(tid, expire)
    {
        ClassID = IVTR_ITEMCLASS.ICID_SERVANT_EQUIP;
        DATA_TYPE type;
        DataMan dataMan = UEGlobal.GetDataMan();
        DATA_ESSENCE ess = dataMan == null ? null : dataMan.GetData(tid, ID_SPACE.ID_SPACE_ESSENCE, out type) as DATA_ESSENCE;
        if (ess != null)
        {
            Name = ess.name;
            if (ess.item_prop != null)
            {
                InitItemCommonData(ess.item_prop);
            }
        }
    }

    /// <summary>
    /// The reinforce level, the first int of the detail bytes.
    /// </summary>
    public int ReinforceLv { get; private set; }

    public override bool SetItemInfo(byte[] info)
    {
        base.SetItemInfo(info);
        ReinforceLv = 0;
        if (info == null || info.Length < 4)
            return false;
        ReinforceLv = new LANRAREL.Common.OctetsStream(new LANRAREL.Common.Octets(info)).unmarshal_int();
        return true;
    }
}
