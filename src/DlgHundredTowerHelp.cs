/// <summary>
/// A help panel for the tower that adds nothing to DlgPanel.
/// </summary>
public class DlgHundredTowerHelp : DlgPanel
{
}
