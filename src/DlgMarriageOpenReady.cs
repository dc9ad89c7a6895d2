public class DlgMarriageOpenReady : DlgPanel
{
    public void SetInfo(bool arg0, int arg1)
    {
    }
}
