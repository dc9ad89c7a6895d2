public class DlgArena3V3Match : DlgPanel
{
    public void UpdataReadyInfo()
    {
    }
}
