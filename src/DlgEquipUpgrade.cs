/// <summary>
/// Upgrading a piece of equipment: the chosen one's name and level; the server's answer shows the
/// level it reached, and a swap in the packs follows the chosen one to its new place.
/// </summary>
public class DlgEquipUpgrade : DlgEquipmentPanel
{
    public UILabel _nameLabel;
    public UILabel _levelLabel;

    public override void SelectItem()
    {
        if (_nameLabel != null)
        {
            _nameLabel.text = mSelectItem == null ? string.Empty : mSelectItem.GetNameWithColor();
        }
        if (_levelLabel != null)
        {
            _levelLabel.text = mSelectItem == null ? string.Empty : UIUtility.GetLevelText(mSelectItem.GetEquipmentLevel());
        }
    }

    public void PackItemSwap(IVTR_TYPE location1, int index1, IVTR_TYPE location2, int index2)
    {
        if ((location1 == mSelectIvtrType && index1 == mSelectSlot) || (location2 == mSelectIvtrType && index2 == mSelectSlot))
        {
            UEInventory hostPack = UEGlobal.GetHostPack(mSelectIvtrType);
            mSelectItem = hostPack != null ? hostPack.GetItem(mSelectSlot, false) as UEIvtrEquip : null;
            SelectItem();
        }
        if (EquipView != null && (location1 == IVTR_TYPE.IVTR_EQUIPMENT || location2 == IVTR_TYPE.IVTR_EQUIPMENT))
        {
            EquipView.UpdateView();
        }
    }

    public void UpgradeBack(IVTR_TYPE inventoryIndex, int slot, int level)
    {
        if (inventoryIndex != mSelectIvtrType || slot != mSelectSlot)
        {
            return;
        }
        UEInventory hostPack = UEGlobal.GetHostPack(mSelectIvtrType);
        mSelectItem = hostPack != null ? hostPack.GetItem(mSelectSlot, false) as UEIvtrEquip : null;
        SelectItem();
        if (_levelLabel != null)
        {
            _levelLabel.text = UIUtility.GetLevelText(level);
        }
    }
}
