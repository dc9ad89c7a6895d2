/// <summary>
/// A tower time panel that declares no members of its own.
/// </summary>
public class DlgHundredTowerTime : DlgPanel
{
}
