/// <summary>
/// Inherits everything from DlgInventoryItem and adds no members.
/// </summary>
public class DlgEquipSoulItem : DlgInventoryItem
{
}
