/// <summary>
/// A help panel that adds nothing to DlgPanel.
/// </summary>
public class DlgHorcruxHelp : DlgPanel
{
}
