public class DlgLeaguePower : DlgPanel
{
    public void SetData()
    {
    }
}
