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
    public DlgButton _chatButton;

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
        if (_chatButton != null)
        {
            _chatButton.Show(mSlot >= 0);
            _chatButton.SetOnClickCallback(OnChatClick);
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

    // The carried item is put into a line of the chat.
    private void OnChatClick()
    {
        if (mItem != null && mSlot >= 0)
        {
            Close();
            UEGlobal.GetUIMan().OpenDialog<DlgChatMain>(false)._tabView.SelectCell(DlgChatMain.CHAT_TAB, true);
            UEGlobal.GetUIMan().GetDialog<DlgChatNormal>()._chatInput.PutItem(mItem, (int)IVTR_TYPE.IVTR_NORMAL_PACK, mSlot);
        }
    }
}
