/// <summary>
/// Declares no members; all its behaviour comes from DlgPanel.
/// </summary>
public class DlgSkillPerfusionHelp : DlgPanel
{
}
