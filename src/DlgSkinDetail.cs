/// <summary>
/// The skin chosen in the skin list: its name, how many of the equipment that unlocks it the host
/// wears of those it needs, and one cell an equipment it needs with a mark when it is worn.
/// </summary>
public class DlgSkinDetail : DlgChild
{
    public UILabel _nameLabel;
    public UILabel _unlockLabel;
    public DlgScrollView _equipView;

    public uint SkinId;

    private uint[] mEquipIds = new uint[0];

    public void Refresh()
    {
        UEHostUserSkin userSkin = UEGlobal.GetUserSkin();
        SKIN_CONFIG config = userSkin == null || SkinId == 0 ? null : userSkin.GetConfig(SkinId);
        mEquipIds = config == null ? null : userSkin.GetValidEquipIDs(SkinId);
        if (mEquipIds == null)
        {
            mEquipIds = new uint[0];
        }
        if (_nameLabel != null)
        {
            _nameLabel.text = config == null ? string.Empty : config.name;
        }
        if (_unlockLabel != null)
        {
            _unlockLabel.text = mEquipIds.Length == 0 ? string.Empty : userSkin.GetCurUnlockCount(mEquipIds) + "/" + mEquipIds.Length;
        }
        if (_equipView != null)
        {
            _equipView.Init(mEquipIds.Length, OnEquipCellCreate);
            _equipView.UpdateView();
        }
    }

    private void OnEquipCellCreate(DlgGridCell cell, int index)
    {
        UEHostUserSkin userSkin = UEGlobal.GetUserSkin();
        UEIvtrItem equip = UEIvtrItem.CreateItem(mEquipIds[index], 0, 1);
        UILabel name = cell.GetCellComponent<UILabel>(0);
        UISprite worn = cell.GetCellComponent<UISprite>(1);
        if (name != null)
        {
            name.text = equip == null ? string.Empty : equip.GetNameWithColor();
        }
        if (worn != null)
        {
            worn.gameObject.SetActive(userSkin != null && userSkin.IsWearEquip(mEquipIds[index]));
        }
    }
}
