/// <summary>
/// Declares nothing beyond DlgPanel, so it is just a plain panel.
/// </summary>
public class DlgBattleAward : DlgPanel
{
}
