/// <summary>
/// A panel that adds no members; everything it does comes from DlgPanel.
/// </summary>
public class DlgChatKakaoFriendInvite : DlgPanel
{
}
