/// <summary>
/// Adds no members to DlgPanel; all of its behaviour is inherited.
/// </summary>
public class DlgTaskHelp : DlgPanel
{
}
