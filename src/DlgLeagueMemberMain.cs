/// <summary>
/// An empty subclass; its behaviour is entirely DlgPanel's.
/// </summary>
public class DlgLeagueMemberMain : DlgPanel
{
}
