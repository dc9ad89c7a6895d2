/// <summary>
/// A panel that adds no members; it only inherits DlgPanel.
/// </summary>
public class DlgChatOfflineFriend : DlgPanel
{
}
