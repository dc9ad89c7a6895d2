/// <summary>
/// The hover of an item that is not an equipment: its slot, name and description.
/// </summary>
public class DlgItemHover : DlgPanel
{
    public DlgInventoryItem _item;
    public UILabel _nameLabel;
    public UILabel _descLabel;

    public void Init(UEIvtrItem item)
    {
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
}
