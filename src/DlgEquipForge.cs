/// <summary>
/// Declares no members of its own and relies wholly on DlgPanel.
/// </summary>
public class DlgEquipForge : DlgPanel
{
}
