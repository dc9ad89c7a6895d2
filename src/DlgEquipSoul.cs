/// <summary>
/// No members beyond DlgPanel; it behaves as the base panel.
/// </summary>
public class DlgEquipSoul : DlgPanel
{
}
