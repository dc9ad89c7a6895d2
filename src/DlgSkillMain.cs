/// <summary>
/// The skill window: a tab a kind of skill (the active skills with their runes, the passive
/// skills), each opening its own dialog and closing the other's, as the equipment window does.
/// </summary>
public class DlgSkillMain : DlgTabMain
{
    public enum ChildPanelEnum
    {
        active,
        passive,
    }

    protected override int TabCount { get { return 2; } }

    protected override string TabNameKey { get { return "SKILL_TAB"; } }

    protected override DlgPanel OpenTab(int index)
    {
        switch ((ChildPanelEnum)index)
        {
            case ChildPanelEnum.active:
                return UEGlobal.GetUIMan().OpenDialog<DlgSkillActive>(false);
            case ChildPanelEnum.passive:
                return UEGlobal.GetUIMan().OpenDialog<DlgSkillPassive>(false);
        }
        return null;
    }
}
