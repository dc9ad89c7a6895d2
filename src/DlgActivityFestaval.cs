/// <summary>
/// No members of its own; all behaviour comes from DlgPanel.
/// </summary>
public class DlgActivityFestaval : DlgPanel
{
}
