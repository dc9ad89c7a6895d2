public class DlgEquip : DlgPanel
{
    public void UpdateShow()
    {
    }

    public void UpdateShow(bool arg0)
    {
    }
}
