/// <summary>
/// Adds nothing to DlgPanel; all of its behaviour is inherited.
/// </summary>
public class DlgTargetMenu : DlgPanel
{
}
