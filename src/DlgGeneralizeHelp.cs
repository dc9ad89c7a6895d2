/// <summary>
/// Adds nothing to DlgPanel; all its behaviour is inherited.
/// </summary>
public class DlgGeneralizeHelp : DlgPanel
{
}
