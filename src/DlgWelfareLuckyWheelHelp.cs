/// <summary>
/// A panel type that adds no members to DlgPanel.
/// </summary>
public class DlgWelfareLuckyWheelHelp : DlgPanel
{
}
