/// <summary>
/// The arena: the way to the 3V3 arena and to the arena's rankings.
/// </summary>
public class DlgArenaMain : DlgPanel
{
    public DlgButton _arena3V3Button;
    public DlgButton _rankingsButton;

    public override void OnInit()
    {
        base.OnInit();
        if (_arena3V3Button != null)
        {
            _arena3V3Button.SetOnClickCallback(delegate { UEGlobal.GetUIMan().OpenDialog<DlgArena3V3>(false); });
        }
        if (_rankingsButton != null)
        {
            _rankingsButton.SetOnClickCallback(delegate { UEGlobal.GetUIMan().OpenDialog<DlgArenaRankings>(false); });
        }
    }
}
