public class DlgMarriageInfoEngagedWedding : DlgPanel
{
    public void Refresh()
    {
    }
}
