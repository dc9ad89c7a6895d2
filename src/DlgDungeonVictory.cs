/// <summary>
/// Adds nothing to DlgPanel, so the base panel's behaviour is all it has.
/// </summary>
public class DlgDungeonVictory : DlgPanel
{
}
