/// <summary>
/// One servant: his name, level and stars, and a lock while he is not active.
/// </summary>
public class DlgServantCell : DlgScrollCell
{
    public UILabel _nameLabel;
    public UILabel _levelLabel;
    public UILabel _starLabel;
    public UISprite _lockSprite;

    public void Init(UEHostServant.ServantItem servantItem, bool selected)
    {
        if (servantItem == null)
        {
            return;
        }
        if (_nameLabel != null)
        {
            _nameLabel.text = servantItem.GetName();
        }
        if (_levelLabel != null)
        {
            _levelLabel.text = UIUtility.GetLevelText(servantItem.Level);
        }
        if (_starLabel != null)
        {
            _starLabel.text = servantItem.StarNum.ToString();
        }
        if (_lockSprite != null)
        {
            _lockSprite.gameObject.SetActive(!servantItem.Actived);
        }
    }
}
