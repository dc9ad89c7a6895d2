/// <summary>
/// An item whose name and common props come from its essence.
/// </summary>
public class UEIvtrRandomEquipSoul : UEIvtrItem
{
    public UEIvtrRandomEquipSoul(uint tid, uint expire) : base(tid, expire)
    {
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
}
