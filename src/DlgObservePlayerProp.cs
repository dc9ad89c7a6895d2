/// <summary>
/// An empty subclass; all behaviour comes from DlgPanel.
/// </summary>
public class DlgObservePlayerProp : DlgPanel
{
}
