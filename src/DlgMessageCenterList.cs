/// <summary>
/// The invitations waiting: one cell each with its text; the chosen one is agreed or refused.
/// </summary>
public class DlgMessageCenterList : DlgPanel
{
    public DlgScrollView _inviteView;
    public DlgButton _agreeButton;
    public DlgButton _refuseButton;

    public override void OnInit()
    {
        base.OnInit();

        if (_agreeButton != null)
        {
            _agreeButton.SetOnClickCallback(OnAgreeClick);
        }
        if (_refuseButton != null)
        {
            _refuseButton.SetOnClickCallback(OnRefuseClick);
        }
    }

    /// <summary>
    /// Rebuilds the list with one cell per entry of the message center's InvitePropertyList; with
    /// no message center the view gets zero cells.
    /// </summary>
    public void UpdataInfo()
    {
        UEMessageCenterMan man = UEGlobal.GetMessageCenter();
        if (_inviteView != null)
        {
            _inviteView.Init(man == null ? 0 : man.InvitePropertyList.Count, OnInviteCellCreate);
            _inviteView.UpdateView();
        }
    }

    private void OnInviteCellCreate(DlgGridCell cell, int index)
    {
        UILabel text = cell.GetCellComponent<UILabel>(0);
        if (text != null)
        {
            // The message center is fetched again here, so index must still fall within
            // InvitePropertyList, which UpdataInfo sized the view from.
            text.text = UEGlobal.GetMessageCenter().InvitePropertyList[index].Str;
        }
    }

    private void Answer(bool agree)
    {
        UEMessageCenterMan man = UEGlobal.GetMessageCenter();
        // -1 stands for no view, so the range check below turns it away.
        int index = _inviteView != null ? _inviteView.CurSelectlIndex : -1;
        if (man == null || index < 0 || index >= man.InvitePropertyList.Count)
        {
            return;
        }
        man.ClickProperty(man.InvitePropertyList[index], agree);
        // Once no invite is left the dialog closes instead of showing an empty view; otherwise the
        // cells are rebuilt to match the list after the answer.
        if (man.InvitePropertyList.Count == 0)
        {
            Close();
            return;
        }
        UpdataInfo();
    }

    private void OnAgreeClick()
    {
        Answer(true);
    }

    private void OnRefuseClick()
    {
        Answer(false);
    }
}
