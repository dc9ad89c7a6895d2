public class DlgFlash : DlgPanel
{
    public DlgScrollView _scrollView;

    public void FocusOnFlash(int maxEffectLv)
    {
    }

    public void RefreshUI()
    {
    }

    public void UpdateScrollCellState()
    {
    }

    public void UpdateScrollViewCell(DlgGridCell cell, int i)
    {
    }
}
