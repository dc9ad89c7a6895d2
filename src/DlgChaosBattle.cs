/// <summary>
/// Declares no members; the base DlgPanel does all the work.
/// </summary>
public class DlgChaosBattle : DlgPanel
{
}
