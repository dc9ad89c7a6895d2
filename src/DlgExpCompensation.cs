/// <summary>
/// UpdateView is empty, so calling it changes nothing on this DlgPanel.
/// </summary>
public class DlgExpCompensation : DlgPanel
{
    public void UpdateView()
    {
    }
}
