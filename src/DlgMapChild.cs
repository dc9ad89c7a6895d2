public class DlgMapChild : DlgChild
{
    public void ReSetSpecailPoint(int id, string icon_name)
    {
    }
}
