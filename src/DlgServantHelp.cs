/// <summary>
/// A dialog panel with no members beyond what DlgPanel provides.
/// </summary>
public class DlgServantHelp : DlgPanel
{
}
