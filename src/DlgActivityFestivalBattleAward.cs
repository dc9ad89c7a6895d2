/// <summary>
/// An empty DlgPanel subclass; only its type distinguishes it.
/// </summary>
public class DlgActivityFestivalBattleAward : DlgPanel
{
}
