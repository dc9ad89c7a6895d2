using LANRAREL.Rpcdata;

/// <summary>
/// A mail read in full: its title, sender, text and attachments, shown once the server has sent
/// it; the attachments are taken into the pack.
/// </summary>
public class DlgSystemMail : DlgPanel
{
    public UILabel _title;
    public UILabel _sender;
    public UILabel _content;
    public DlgScrollView _attachView;
    public DlgButton GetAttachBtn;

    private ushort mMailId;
    private Mail mMail;

    public override void OnInit()
    {
        base.OnInit();
        GetAttachBtn.SetOnClickCallback(delegate() { UEGlobal.GetMailMan().RequestMailAttach(mMailId); });
    }

    // The mail to show; it shows when its content comes.
    public void SetMail(ushort id)
    {
        mMailId = id;
        mMail = null;
        UpdateView();
    }

    protected override void Tick()
    {
        base.Tick();
        UEMailMan man = UEGlobal.GetMailMan();
        if (man != null && man.GetMail(mMailId) != mMail)
        {
            UpdateView();
        }
    }

    private void UpdateView()
    {
        UEMailMan man = UEGlobal.GetMailMan();
        mMail = man == null ? null : man.GetMail(mMailId);
        _title.text = mMail == null ? string.Empty : mMail.header.title.getString("UNICODE");
        _sender.text = mMail == null ? string.Empty : mMail.header.sender_name.getString("UNICODE");
        _content.text = mMail == null ? string.Empty : mMail.context.getString("UNICODE");
        int count = mMail == null ? 0 : mMail.attach_objs.Count;
        _attachView.Init(count, OnAttachCellCreate);
        _attachView.UpdateView();
        GetAttachBtn.Show(count > 0);
    }

    private void OnAttachCellCreate(DlgGridCell cell, int index)
    {
        RoleItem attach = mMail.attach_objs[index];
        UEIvtrItem item = UEIvtrItem.CreateItem((uint)attach.id, 0, attach.total_count);
        cell.GetCellComponent<UILabel>(0).text = item == null ? string.Empty : item.Name;
        cell.GetCellComponent<UILabel>(1).text = attach.total_count.ToString();
    }
}
