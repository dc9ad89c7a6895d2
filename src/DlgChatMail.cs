using System.Collections.Generic;
using LANRAREL.Rpcdata;

/// <summary>
/// The host's mail: asks the server for the list when shown, lists the mails newest first (title,
/// sender, unread mark) and asks for a mail's content when it is chosen. The list is drawn again
/// when the number of mails changes. A mail chosen is read in the mail window; the write button
/// opens the window that writes one.
/// </summary>
public class DlgChatMail : DlgPanel
{
    public DlgScrollView _mailView;
    public UILabel _emptyLabel;
    public DlgButton WriteBtn;

    private List<MailHeader> mHeaders = new List<MailHeader>();
    private int mShownCount = -1;

    public override void OnInit()
    {
        base.OnInit();
        WriteBtn.SetOnClickCallback(delegate() { UEGlobal.GetUIMan().OpenDialog<DlgMailEdit>(false); });
    }

    public override void OnShow()
    {
        base.OnShow();

        UEMailMan man = UEGlobal.GetMailMan();
        if (man != null)
        {
            man.RequestMailList();
        }
        UpdateView();
    }

    protected override void Tick()
    {
        base.Tick();

        UEMailMan man = UEGlobal.GetMailMan();
        if (man != null && man.GetMailHeaders().Count != mShownCount)
        {
            UpdateView();
        }
    }

    public void UpdateView()
    {
        mHeaders.Clear();
        UEMailMan man = UEGlobal.GetMailMan();
        if (man != null)
        {
            mHeaders.AddRange(man.GetMailHeaders().Values);
        }
        mHeaders.Sort(delegate(MailHeader a, MailHeader b) { return b.send_time.CompareTo(a.send_time); });
        mShownCount = mHeaders.Count;

        if (_emptyLabel != null)
        {
            _emptyLabel.gameObject.SetActive(mHeaders.Count == 0);
        }

        if (_mailView != null)
        {
            _mailView.Init(mHeaders.Count, OnMailCellCreate, OnMailCellSelect);
            _mailView.UpdateView(-1);
        }
    }

    private void OnMailCellCreate(DlgGridCell cell, int index)
    {
        MailHeader header = mHeaders[index];
        UILabel title = cell.GetCellComponent<UILabel>(0);
        UILabel sender = cell.GetCellComponent<UILabel>(1);
        UISprite unread = cell.GetCellComponent<UISprite>(2);
        if (title != null)
        {
            title.text = header.title.getString("UNICODE");
        }
        if (sender != null)
        {
            sender.text = header.sender_name.getString("UNICODE");
        }
        if (unread != null)
        {
            unread.gameObject.SetActive((header.attribute & UEMailMan.MAIL_ATTR_READ) == 0);
        }
    }

    private void OnMailCellSelect(DlgGridCell cell, int index)
    {
        UESession session = UEGlobal.GetSession();
        if (session == null)
        {
            return;
        }

        LANRAREL.GetMail protocol = new LANRAREL.GetMail();
        protocol.roleid = session.CharacterID;
        protocol.uclient_sid = 0;
        protocol.mail_id = mHeaders[index].id;
        session.SendNetData(protocol);

        DlgSystemMail dlg = UEGlobal.GetUIMan().OpenDialog<DlgSystemMail>(false);
        if (dlg != null)
        {
            dlg.SetMail(protocol.mail_id);
        }
    }
}
