/// <summary>
/// An empty DlgPanel subclass with nothing added.
/// </summary>
public class DlgBattleModeSelect : DlgPanel
{
}
