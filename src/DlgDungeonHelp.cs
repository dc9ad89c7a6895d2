/// <summary>
/// Adds no members to DlgPanel and behaves exactly as the base panel.
/// </summary>
public class DlgDungeonHelp : DlgPanel
{
}
