/// <summary>
/// Creating a league: the name typed is sent; the answer closes this and opens the league window.
/// </summary>
public class DlgLeagueCreate : DlgPanel
{
    public UIInput _nameInput;
    public DlgButton _createButton;

    public override void OnInit()
    {
        base.OnInit();
        _createButton.SetOnClickCallback(delegate() { UEGlobal.GetLeagueMan().RequestCreateLeague(_nameInput.value); });
    }
}
