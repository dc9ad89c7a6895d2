/// <summary>
/// Adds nothing to DlgPanel; the type alone names this panel.
/// </summary>
public class DlgCampAwardDesc : DlgPanel
{
}
