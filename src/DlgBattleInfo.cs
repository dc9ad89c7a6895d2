/// <summary>
/// No members of its own; it behaves only as a DlgPanel.
/// </summary>
public class DlgBattleInfo : DlgPanel
{
}
