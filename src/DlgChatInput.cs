public class DlgChatInput : DlgChild
{
    public DlgButton RedPacketBtn;

    public void StopRecording()
    {
    }

    public DlgButton UnifiedBtn;
}
