/// <summary>
/// An empty DlgPanel subclass with no state or methods.
/// </summary>
public class DlgLeagueWarInfo : DlgPanel
{
}
