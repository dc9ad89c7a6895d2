public class DlgAwakeInfo : DlgChild
{
    public void UpdateView()
    {
    }
}
