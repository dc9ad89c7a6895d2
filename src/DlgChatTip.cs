/// <summary>
/// The tip of a chat message over the main UI.
/// </summary>
public class DlgChatTip : DlgPanel
{
    public static void HideTip()
    {
        UEGlobal.GetUIMan().CloseDialog<DlgChatTip>();
    }
}
