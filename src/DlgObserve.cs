/// <summary>
/// No members of its own; it behaves as a plain DlgPanel.
/// </summary>
public class DlgObserve : DlgPanel
{
}
