/// <summary>
/// Declares no members; it is only a DlgPanel.
/// </summary>
public class DlgChaosBattleKill : DlgPanel
{
}
