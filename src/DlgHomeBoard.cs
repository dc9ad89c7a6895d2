/// <summary>
/// The home's visitors' board: one cell a message with its visitor's name and what he wrote; what
/// is typed is left on it.
/// </summary>
public class DlgHomeBoard : DlgPanel
{
    public DlgScrollView _messageView;
    public UIInput _messageInput;
    public DlgButton _sendButton;

    private LANRAREL.HomeGetVisitorMessage_Re mMessages;
    private long mOwnerId;

    public override void OnInit()
    {
        base.OnInit();
        _sendButton.SetOnClickCallback(OnSendClick);
    }

    // The board of the owner's home is asked for.
    public void SetOwner(long ownerId)
    {
        mOwnerId = ownerId;
        UEC2SDlv.GetHomeVisitorMessage(mOwnerId, UEGlobal.GetHostPlayerID());
    }

    // What was typed is left on the board, which is asked for again.
    private void OnSendClick()
    {
        UEC2SDlv.SetHomeVisitorMessage(mOwnerId, UEGlobal.GetHostPlayerID(), _messageInput.value, 0);
        UEC2SDlv.GetHomeVisitorMessage(mOwnerId, UEGlobal.GetHostPlayerID());
    }

    public void Refresh(LANRAREL.HomeGetVisitorMessage_Re rpc)
    {
        mMessages = rpc;
        if (_messageView != null)
        {
            _messageView.Init(rpc == null || rpc.message_vector == null ? 0 : rpc.message_vector.Count, OnMessageCellCreate);
            _messageView.UpdateView();
        }
    }

    private void OnMessageCellCreate(DlgGridCell cell, int index)
    {
        LANRAREL.Rpcdata.VisitorMessage message = mMessages.message_vector[index];
        UILabel name = cell.GetCellComponent<UILabel>(0);
        UILabel content = cell.GetCellComponent<UILabel>(1);
        if (name != null)
        {
            name.text = UEDataUtil.UnmarshalString(message.name);
        }
        if (content != null)
        {
            content.text = UEDataUtil.UnmarshalString(message.content);
        }
    }
}
