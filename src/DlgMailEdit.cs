/// <summary>
/// A mail written by the host: the receiver's name, a title and a text, sent with no attachment.
/// PlayerSendMail_Re closes it.
/// </summary>
public class DlgMailEdit : DlgPanel
{
    public UIInput _receiverInput;
    public UIInput _titleInput;
    public UIInput _contentInput;
    public DlgButton SendBtn;

    public override void OnInit()
    {
        base.OnInit();
        SendBtn.SetOnClickCallback(OnSendClick);
    }

    private void OnSendClick()
    {
        UESession session = UEGlobal.GetSession();
        if (session == null)
        {
            return;
        }

        LANRAREL.PlayerSendMail protocol = new LANRAREL.PlayerSendMail();
        protocol.roleid = session.CharacterID;
        protocol.receiver_name = UEDataUtil.MarshalString(_receiverInput.value);
        protocol.title = UEDataUtil.MarshalString(_titleInput.value);
        protocol.context = UEDataUtil.MarshalString(_contentInput.value);
        protocol.attach_obj_pos = -1;
        session.SendNetData(protocol);
    }
}
