public class DlgServantSummonSlot : DlgChild
{
    public void UpdateView()
    {
    }
}
