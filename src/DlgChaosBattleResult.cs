/// <summary>
/// Empty subclass; it behaves only as DlgPanel does.
/// </summary>
public class DlgChaosBattleResult : DlgPanel
{
}
