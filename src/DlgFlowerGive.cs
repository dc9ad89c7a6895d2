public class DlgFlowerGive : DlgPanel
{
    public void PlaySuccessTween()
    {
    }
}
