/// <summary>
/// Adds no members; it works exactly as the DlgPanel it extends.
/// </summary>
public class DlgMsgBoxManager : DlgPanel
{
}
