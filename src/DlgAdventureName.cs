public class DlgAdventureName : DlgPanel
{
    public void UpdateView()
    {
    }
}
