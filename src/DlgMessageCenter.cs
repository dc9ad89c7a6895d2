/// <summary>
/// The message balls: one cell a kind of message waiting; a click on the invitations opens their
/// list, on a message that asks a box that answers it yes or no, on any other message does what it
/// asks. It closes when no message is left.
/// </summary>
public class DlgMessageCenter : DlgPanel
{
    public DlgScrollView _messageView;

    public void AddMessage(UEMessageCenterMan.UEMessageProperty property)
    {
        UpdataMessage();
    }

    public void UpdataMessage()
    {
        UEMessageCenterMan man = UEGlobal.GetMessageCenter();
        int count = man == null ? 0 : man.PropertyList.Count;
        if (count == 0)
        {
            Close();
            return;
        }
        if (_messageView != null)
        {
            _messageView.Init(count, OnMessageCellCreate, OnMessageCellSelect);
            _messageView.UpdateView();
        }
    }

    private void OnMessageCellCreate(DlgGridCell cell, int index)
    {
        UEMessageCenterMan.UEMessageProperty property = UEGlobal.GetMessageCenter().PropertyList[index];
        UILabel text = cell.GetCellComponent<UILabel>(0);
        if (text != null)
        {
            text.text = string.IsNullOrEmpty(property.Str) ? UEGlobal.GetString("MESSAGE_CENTER_" + property.Type) : property.Str;
        }
    }

    private void OnMessageCellSelect(DlgGridCell cell, int index)
    {
        UEMessageCenterMan man = UEGlobal.GetMessageCenter();
        if (man == null || index >= man.PropertyList.Count)
        {
            return;
        }
        UEMessageCenterMan.UEMessageProperty property = man.PropertyList[index];
        if (property.Type == UEMessageCenterMan.MessageType.Invite)
        {
            DlgMessageCenterList list = UEGlobal.GetUIMan().OpenDialog<DlgMessageCenterList>(false);
            if (list != null)
            {
                list.UpdataInfo();
            }
            return;
        }
        if (property.Type == UEMessageCenterMan.MessageType.Message)
        {
            UEGlobal.PopupMsgBox(DlgMsgBox.MB_STYLE.YES_NO, property.Str, string.Empty, OnMessageAnswer, property, null, null, false, false, true);
            return;
        }
        man.ClickProperty(property);
        UpdataMessage();
    }

    // A message that asks (a league's invitation) is answered yes or no in the message box.
    private void OnMessageAnswer(DlgMsgBox.MB_BUTTON whichBtn, object property, object info2, object info3)
    {
        UEGlobal.GetMessageCenter().ClickProperty((UEMessageCenterMan.UEMessageProperty)property, whichBtn == DlgMsgBox.MB_BUTTON.OK);
        UpdataMessage();
    }
}
