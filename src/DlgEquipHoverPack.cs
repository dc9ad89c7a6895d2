/// <summary>
/// The part of an equipment's hover that tells where it is: the equipment slot it is worn in, or
/// its place in the carried pack.
/// </summary>
public class DlgEquipHoverPack : DlgChild
{
    public UILabel _placeLabel;

    private EQUIPMENT_SLOT mEquipmentSlot = EQUIPMENT_SLOT.INVALID;
    private int mEquipPackSlot = -1;

    public void Init(EQUIPMENT_SLOT equipmentSlot)
    {
        mEquipmentSlot = equipmentSlot;
        mEquipPackSlot = -1;
        ShowPlace();
    }

    public void SelectEquip(int equipPackSlot)
    {
        mEquipPackSlot = equipPackSlot;
        ShowPlace();
    }

    private void ShowPlace()
    {
        if (_placeLabel != null)
        {
            _placeLabel.text = mEquipPackSlot >= 0 ? (mEquipPackSlot + 1).ToString() : (mEquipmentSlot != EQUIPMENT_SLOT.INVALID ? UEGlobal.GetString("EQUIPMENT_SLOT_" + mEquipmentSlot) : string.Empty);
        }
    }
}
