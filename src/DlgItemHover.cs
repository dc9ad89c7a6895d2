/// <summary>
/// The hover of an item that is not an equipment: its slot, name and description, and the use of
/// an item that the host carries in his pack.
/// </summary>
public class DlgItemHover : DlgPanel
{
    public DlgInventoryItem _item;
    public UILabel _nameLabel;
    public UILabel _descLabel;
    public DlgButton _useButton;

    private UEIvtrItem mItem;
    private int mSlot = -1;

    public void Init(UEIvtrItem item, int slot = -1)
    {
        mItem = item;
        mSlot = item != null && slot >= 0 && UEGlobal.GetPackItem(IVTR_TYPE.IVTR_NORMAL_PACK, slot) == item ? slot : -1;
        if (_useButton != null)
        {
            _useButton.Show(mSlot >= 0);
            _useButton.SetOnClickCallback(OnUseClick);
        }

        if (_item != null)
        {
            _item.SetItem(item, -1);
        }

        if (_nameLabel != null)
        {
            _nameLabel.text = item != null ? item.Name : string.Empty;
        }

        if (_descLabel != null)
        {
            _descLabel.text = item != null ? UIUtility.ParseText(item.GetDesc()) : string.Empty;
        }
    }

    private void OnUseClick()
    {
        if (mItem != null && mSlot >= 0 && mItem.CanUse(IVTR_TYPE.IVTR_NORMAL_PACK, mSlot))
        {
            mItem.Use(IVTR_TYPE.IVTR_NORMAL_PACK, mSlot);
            Close();
        }
    }
}
