/// <summary>
/// The equipment the host wears, one cell a slot; it shows them again when they change.
/// </summary>
public class DlgEquip : DlgEquipmentPanel
{
    public void UpdateShow()
    {
        if (EquipView != null)
        {
            EquipView.UpdateView();
        }
    }

    // arg0: the worn equipment was swapped, so the chosen slot holds another item.
    public void UpdateShow(bool arg0)
    {
        if (arg0 && mSelectSlot >= 0)
        {
            UEInventory pack = UEGlobal.GetHostPack(mSelectIvtrType);
            mSelectItem = pack != null ? pack.GetItem(mSelectSlot, false) as UEIvtrEquip : null;
            SelectItem();
        }
        UpdateShow();
    }
}
