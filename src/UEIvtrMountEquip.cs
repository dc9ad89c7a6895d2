/// <summary>
/// Equipment for a mount: a piece or a whole, with its affix, quality cap and level limit.
/// </summary>
public class UEIvtrMountEquip : UEIvtrItem
{
    public UEIvtrMountEquip(uint tid, uint expire) : base(tid, expire)
    {
        DATA_TYPE type;
        DataMan dataMan = UEGlobal.GetDataMan();
        MOUNT_EQUIP_ESSENCE ess = dataMan == null ? null : dataMan.GetData(tid, ID_SPACE.ID_SPACE_ESSENCE, out type) as MOUNT_EQUIP_ESSENCE;
        if (ess != null)
        {
            Name = ess.name;
            if (ess.item_prop != null)
            {
                InitItemCommonData(ess.item_prop);
            }
            add_on_id = ess.add_on_id;
            affix = ess.affix;
            is_piece = ess.is_piece != 0;
            limit_level = ess.limit_level;
            slot_max_quality = ess.slot_max_quality;
        }
    }

    public int add_on_id;
    public int affix;
    public bool is_piece;
    public int limit_level;
    public int slot_max_quality;
}
