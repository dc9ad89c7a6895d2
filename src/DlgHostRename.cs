/// <summary>
/// The host's first rename, which his rename task asks for: a name typed or drawn from the random
/// names the server suggests, checked, then sent. RenameRole_Re closes it.
/// </summary>
public class DlgHostRename : DlgPanel
{
    public UIInput _nameInput;
    public DlgButton _randomButton;
    public DlgButton _okButton;

    public override void OnInit()
    {
        base.OnInit();
        _randomButton.SetOnClickCallback(OnRandomClick);
        _okButton.SetOnClickCallback(OnOkClick);
    }

    public override void OnShow()
    {
        base.OnShow();
        AskRandomNames();
    }

    private void AskRandomNames()
    {
        UEHostPlayer host = UEGlobal.GetHostPlayer();
        if (host != null)
        {
            UEC2SDlv.GetRandomRoleName(host.CID, (byte)host.Gender);
        }
    }

    private void OnRandomClick()
    {
        UEGame game = UEGlobal.GetGame();
        if (game != null && game.CacheRoleName != null && game.CacheRoleName.Count > 0)
        {
            _nameInput.value = game.CacheRoleName.Dequeue();
        }
        if (game == null || game.CacheRoleName == null || game.CacheRoleName.Count == 0)
        {
            AskRandomNames();
        }
    }

    private void OnOkClick()
    {
        string name = _nameInput.value.Trim();
        if (UEGlobal.CheckNameBadWords(name))
        {
            UEC2SDlv.RenameRole(UEGlobal.GetHostPlayerID(), name);
        }
    }
}
