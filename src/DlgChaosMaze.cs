/// <summary>
/// Nothing is added to DlgPanel here.
/// </summary>
public class DlgChaosMaze : DlgPanel
{
}
