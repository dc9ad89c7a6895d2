/// <summary>
/// The home's visitors' board: one cell a message with its visitor's name and what he wrote.
/// </summary>
public class DlgHomeBoard : DlgPanel
{
    public DlgScrollView _messageView;

    private LANRAREL.HomeGetVisitorMessage_Re mMessages;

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
