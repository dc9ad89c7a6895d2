/// <summary>
/// The chat's input: the line typed is sent to the chat window's channel.
/// </summary>
public class DlgChatInput : DlgChild
{
    public DlgButton RedPacketBtn;
    public UIInput _input;
    public DlgButton SendBtn;

    public override void OnInit()
    {
        base.OnInit();
        SendBtn.SetOnClickCallback(SendBtnOnClick);
        RedPacketBtn.SetOnClickCallback(delegate () { UEGlobal.GetUIMan().OpenDialog<DlgRedPacketMain>(false); });
    }

    // The voice SDK manager records nothing, so there is no recording to stop.
    public void StopRecording()
    {
    }

    public DlgButton UnifiedBtn;

    private void SendBtnOnClick()
    {
        UEChatMan chatMan = UEGlobal.GetChatMan();
        DlgChatNormal chat = UEGlobal.GetUIMan().GetDialog<DlgChatNormal>();
        if (chatMan == null || chat == null || string.IsNullOrEmpty(_input.value))
        {
            return;
        }
        chatMan.SendMsg(_input.value, chat.Channel);
        _input.value = string.Empty;
    }
}
