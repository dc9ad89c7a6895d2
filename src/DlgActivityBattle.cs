/// <summary>
/// The battle activities: a mark each for the battlefield, the festival battle and the arena
/// while the host is signed up for it.
/// </summary>
public class DlgActivityBattle : DlgPanel
{
    public UISprite _battleRegisteredSprite;
    public UISprite _festivalRegisteredSprite;
    public UISprite _arenaRegisteredSprite;

    public override void OnShow()
    {
        base.OnShow();
        RefreshRegisterState();
    }

    public void RefreshRegisterState()
    {
        UEBattleMan battleMan = UEGlobal.GetBattleMan();
        UEArenaMan arenaMan = UEGlobal.GetArenaMan();
        if (_battleRegisteredSprite != null)
        {
            _battleRegisteredSprite.gameObject.SetActive(battleMan != null && battleMan.GetBattleState(battleMan.GetInstanceId(UEBattleMan.BATTLE_ID)) != TeamPlatform_STATE.UnRegister);
        }
        if (_festivalRegisteredSprite != null)
        {
            _festivalRegisteredSprite.gameObject.SetActive(battleMan != null && battleMan.GetBattleState(battleMan.GetInstanceId(UEBattleMan.FESTIVAL_BATTLE_ID)) != TeamPlatform_STATE.UnRegister);
        }
        if (_arenaRegisteredSprite != null)
        {
            _arenaRegisteredSprite.gameObject.SetActive(arenaMan != null && arenaMan.GetArenaState() != TeamPlatform_STATE.UnRegister);
        }
    }
}
