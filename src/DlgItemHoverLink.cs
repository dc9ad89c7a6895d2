/// <summary>
/// The part of an item's hover that introduces it: the item's name and the description from the UI
/// data of items.
/// </summary>
public class DlgItemHoverLink : DlgChild
{
    public UILabel _nameLabel;
    public UILabel _descLabel;

    public void Init(UEIvtrItem item, UIDataIvtrItem itemData)
    {
        if (_nameLabel != null)
        {
            _nameLabel.text = item != null ? item.Name : string.Empty;
        }
        if (_descLabel != null)
        {
            _descLabel.text = itemData != null ? UIUtility.ParseText(itemData.desc) : string.Empty;
        }
    }
}
