/// <summary>
/// UI data row from a BountyTaskTarget element, holding only bgIcon.
/// </summary>
public class UIDataBountyTaskTarget : UIDataBase
{
    public string bgIcon;
}
