/// <summary>
/// The festival battle: a mark while the host is signed up for it.
/// </summary>
public class DlgActivityFestivalBattle : DlgPanel
{
    public UISprite _registeredSprite;

    public override void OnShow()
    {
        base.OnShow();
        RefreshRegisterState();
    }

    public void RefreshRegisterState()
    {
        UEBattleMan man = UEGlobal.GetBattleMan();
        if (_registeredSprite != null)
        {
            _registeredSprite.gameObject.SetActive(man != null && man.GetBattleState(man.GetInstanceId(UEBattleMan.FESTIVAL_BATTLE_ID)) != TeamPlatform_STATE.UnRegister);
        }
    }
}
