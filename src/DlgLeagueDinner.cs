/// <summary>
/// Adds no members to DlgPanel; everything comes from the base panel.
/// </summary>
public class DlgLeagueDinner : DlgPanel
{
}
