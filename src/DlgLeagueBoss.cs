/// <summary>
/// Adds no members to DlgPanel and keeps all the base panel's behaviour.
/// </summary>
public class DlgLeagueBoss : DlgPanel
{
}
