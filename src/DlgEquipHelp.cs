/// <summary>
/// A DlgPanel with no additions; all behaviour comes from the base class.
/// </summary>
public class DlgEquipHelp : DlgPanel
{
}
