/// <summary>
/// Both queries, IsAdvance and IsUpgrade, return false; nothing else is added.
/// </summary>
public class DlgMilitaryUpgrade : DlgPanel
{
    public bool IsAdvance()
    {
        return false;
    }

    public bool IsUpgrade()
    {
        return false;
    }
}
