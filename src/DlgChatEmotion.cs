/// <summary>
/// An empty DlgPanel subclass.
/// </summary>
public class DlgChatEmotion : DlgPanel
{
}
