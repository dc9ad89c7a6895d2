/// <summary>
/// A panel that declares no members beyond those of DlgPanel.
/// </summary>
public class DlgHostMain : DlgPanel
{
}
