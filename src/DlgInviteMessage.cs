using System.Collections.Generic;

/// <summary>
/// An invitation (to a duel, a team, a mount...): its text, agreed or refused through the message
/// center man; invitations that come while one is shown wait their turn, and it closes when none
/// is left.
/// </summary>
public class DlgInviteMessage : DlgPanel
{
    public UILabel _textLabel;
    public DlgButton _agreeButton;
    public DlgButton _refuseButton;

    private List<UEMessageCenterMan.UEMessageProperty> mMessages = new List<UEMessageCenterMan.UEMessageProperty>();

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

    public void AddMessage(UEMessageCenterMan.UEMessageProperty m)
    {
        mMessages.Add(m);
        ShowCurrent();
    }

    private void ShowCurrent()
    {
        // Invitations that the man dropped meanwhile (expired) are not shown.
        UEMessageCenterMan man = UEGlobal.GetMessageCenter();
        while (mMessages.Count > 0 && man != null && !man.HaveInviteProperty(mMessages[0].sid))
        {
            mMessages.RemoveAt(0);
        }
        if (mMessages.Count == 0)
        {
            Close();
            return;
        }
        if (_textLabel != null)
        {
            _textLabel.text = mMessages[0].Str;
        }
    }

    private void Answer(bool agree)
    {
        UEMessageCenterMan man = UEGlobal.GetMessageCenter();
        if (mMessages.Count == 0 || man == null)
        {
            return;
        }
        UEMessageCenterMan.UEMessageProperty property = mMessages[0];
        mMessages.RemoveAt(0);
        man.ClickProperty(property, agree);
        ShowCurrent();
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
