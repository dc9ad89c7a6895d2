/// <summary>
/// The equipment the host wears, one cell a slot; it shows them again when they change. A chosen
/// slot shows its equipment's hover, and take off puts that equipment back in the carried pack.
/// </summary>
public class DlgEquip : DlgEquipmentPanel
{
    public DlgButton TakeOffBtn;

    public override void OnInit()
    {
        base.OnInit();
        TakeOffBtn.SetOnClickCallback(TakeOffBtnOnClick);
    }

    public override void SelectItem()
    {
        UIUtility.ShowIvtrItemHover(mSelectItem, DlgEquipHover.From.Equipment, (EQUIPMENT_SLOT)mSelectSlot);
    }

    private void TakeOffBtnOnClick()
    {
        if (mSelectItem != null)
        {
            mSelectItem.Use(IVTR_TYPE.IVTR_EQUIPMENT, mSelectSlot, mSelectSlot);
            UEGlobal.GetUIMan().CloseDialog<DlgEquipHover>();
        }
    }

    public void UpdateShow()
    {
        if (EquipView != null)
        {
            EquipView.UpdateView();
        }
    }

    public void UpdateShow(bool equipSwapped)
    {
        if (equipSwapped && mSelectSlot >= 0)
        {
            UEInventory pack = UEGlobal.GetHostPack(mSelectIvtrType);
            mSelectItem = pack != null ? pack.GetItem(mSelectSlot, false) as UEIvtrEquip : null;
            SelectItem();
        }
        UpdateShow();
    }
}
