/// <summary>
/// The skill window: a tab a kind of skill (the active skills with their runes, the passive
/// skills), each opening its own dialog and closing the other's, as the equipment window does.
/// </summary>
public class DlgSkillMain : DlgPanel
{
    public enum ChildPanelEnum
    {
        active,
        passive,
    }

    public const int TAB_COUNT = 2;

    public DlgTabView _gridViewTab;

    private DlgPanel[] mChildDlgs;

    public override void OnPostInit()
    {
        base.OnPostInit();

        mChildDlgs = new DlgPanel[TAB_COUNT];
        _gridViewTab.Init(TAB_COUNT, null, OnSelectTab);
        _gridViewTab.UpdateView(0);
    }

    private void OnSelectTab(DlgGridCell item, int index)
    {
        for (int i = 0; i < TAB_COUNT; i++)
        {
            if (i != index && mChildDlgs[i] != null)
            {
                mChildDlgs[i].Close();
                mChildDlgs[i] = null;
            }
        }

        if (index == (int)ChildPanelEnum.active)
        {
            mChildDlgs[index] = UEGlobal.GetUIMan().OpenDialog<DlgSkillActive>(false);
        }
        else if (index == (int)ChildPanelEnum.passive)
        {
            mChildDlgs[index] = UEGlobal.GetUIMan().OpenDialog<DlgSkillPassive>(false);
        }
    }

    public override void Close()
    {
        base.Close();

        for (int i = 0; mChildDlgs != null && i < mChildDlgs.Length; i++)
        {
            if (mChildDlgs[i] != null)
            {
                mChildDlgs[i].Close();
            }
        }
    }
}
