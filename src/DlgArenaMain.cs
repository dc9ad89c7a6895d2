/// <summary>
/// The arena: the way to the 3V3 arena, to the arena's rankings and to the host's combat log.
/// </summary>
public class DlgArenaMain : DlgPanel
{
    public DlgButton _arena3V3Button;
    public DlgButton _rankingsButton;
    public DlgButton _combatLogButton;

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
        if (_combatLogButton != null)
        {
            _combatLogButton.SetOnClickCallback(delegate
            {
                UEGlobal.GetUIMan().OpenDialog<DlgArenaCombatLog>(false);
                UEC2SDlv.RequestCombatLog(UEGlobal.GetHostPlayerID());
            });
        }
    }
}
