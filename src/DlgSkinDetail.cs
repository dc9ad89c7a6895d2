public class DlgSkinDetail : DlgChild
{
    public void Refresh()
    {
    }
}
