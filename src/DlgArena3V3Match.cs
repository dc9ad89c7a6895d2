/// <summary>
/// A 3V3 arena match found: its members, each marked once he is ready.
/// </summary>
public class DlgArena3V3Match : DlgPlatformMatch
{
    protected override UETeamPlatformBaseMan GetPlatformMan()
    {
        return UEGlobal.GetArenaMan();
    }

    public override void OnShow()
    {
        base.OnShow();
        UpdataReadyInfo();
    }

    public void UpdataReadyInfo()
    {
        RefreshMemberState();
        RefreshBtnState();
    }
}
