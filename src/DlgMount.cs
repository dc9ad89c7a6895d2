public class DlgMount : DlgPanel
{
    public void RefreshItemNum()
    {
    }

    public void Select(uint mountID)
    {
    }
}
