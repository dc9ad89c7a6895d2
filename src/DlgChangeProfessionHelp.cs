/// <summary>
/// Adds nothing to DlgPanel beyond its own type name.
/// </summary>
public class DlgChangeProfessionHelp : DlgPanel
{
}
