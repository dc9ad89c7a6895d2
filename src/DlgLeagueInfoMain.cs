/// <summary>
/// The league information window: its tabs (information, skills, ...), placed in its view.
/// </summary>
public class DlgLeagueInfoMain : DlgPanel
{
    public const int INFO_TAB = 0;
    public const int SKILL_TAB = 1;

    public DlgSimpleTabView _gridViewTab;

    public override void OnPostInit()
    {
        base.OnPostInit();

        _gridViewTab.Init(null, null);
        _gridViewTab.UpdateView(0);
    }

    public DlgGridCell GetSkillTab()
    {
        return _gridViewTab != null ? _gridViewTab.GetCell(SKILL_TAB) : null;
    }
}
