/// <summary>
/// An empty subclass of DlgPanel; the base panel supplies all its behaviour.
/// </summary>
public class DlgEquipSoulReinforceSuc : DlgPanel
{
}
