/// <summary>
/// The chat's input: the line typed is sent to the chat window's channel.
/// </summary>
public class DlgChatInput : DlgChild
{
    public DlgButton RedPacketBtn;
    public UIInput _input;
    public DlgButton SendBtn;

    // Where the item put into the line is carried (pack -1: none).
    private int mPack = -1;
    private int mSlot = -1;

    public override void OnInit()
    {
        base.OnInit();
        SendBtn.SetOnClickCallback(SendBtnOnClick);
        RedPacketBtn.SetOnClickCallback(delegate () { UEGlobal.GetUIMan().OpenDialog<DlgRedPacketMain>(false); });
        UnifiedBtn.SetOnClickCallback(OnUnifiedClick);
    }

    private bool mRecording;

    // The voice button starts a recording; pressed again, it ends and sends it.
    private void OnUnifiedClick()
    {
        if (mRecording)
        {
            StopRecording();
            return;
        }
        mRecording = true;
        YunvaMan._instance.StartRecord();
    }

    // The recording ends and goes to the chat window's channel.
    public void StopRecording()
    {
        DlgChatNormal chat = UEGlobal.GetUIMan().GetDialog<DlgChatNormal>();
        if (!mRecording || chat == null)
        {
            return;
        }
        mRecording = false;
        YunvaMan._instance.StopRecord(chat.Channel);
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
        bool withItem = UEEditItemBase.UnserializeItemType(UEEditItemBase.GetUrl(_input.value)) == UEEditItemType.IvtrItem;
        chatMan.SendMsg(_input.value, chat.Channel, withItem ? mPack : -1, mSlot);
        _input.value = string.Empty;
        mPack = -1;
    }

    // A carried item goes into the line as its link.
    public void PutItem(UEIvtrItem item, int pack, int slot)
    {
        mPack = pack;
        mSlot = slot;
        _input.value += UELinkIvtrItem.CreateLinkItem(item).GetText();
    }
}
