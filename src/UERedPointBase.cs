using System.Collections.Generic;

/// <summary>
/// A red point: a condition (CanShow) and the buttons it marks. Each tick the manager asks for
/// the buttons (SetRedPointBtns collects them from the dialogs that are open) and whether to
/// show; a point without buttons is not asked.
/// </summary>
public class UERedPointBase
{
    private readonly List<DlgButton> mBtns = new List<DlgButton>();

    public virtual bool CanShow()
    {
        return false;
    }

    public virtual DlgButton.RedPointType GetRedPointType()
    {
        return DlgButton.RedPointType.Red;
    }

    protected virtual void SetRedPointBtns()
    {
    }

    protected void AddBtn(DlgButton btn)
    {
        if (btn != null && !mBtns.Contains(btn))
            mBtns.Add(btn);
    }

    public List<DlgButton> GetRedPointBtns()
    {
        mBtns.Clear();
        SetRedPointBtns();
        return mBtns;
    }
}
