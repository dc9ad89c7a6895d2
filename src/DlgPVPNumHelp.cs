/// <summary>
/// Adds no members; it acts exactly as DlgPanel does.
/// </summary>
public class DlgPVPNumHelp : DlgPanel
{
}
