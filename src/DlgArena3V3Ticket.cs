/// <summary>
/// A panel with no members of its own beyond what DlgPanel gives.
/// </summary>
public class DlgArena3V3Ticket : DlgPanel
{
}
