public class DlgAdventureNameCell : Dlg3DViewPort
{
    private UETitleInfo mTitleInfo;

    /// <summary>
    /// Shows the cell for a title; a null title hides it.
    /// </summary>
    public void Init(UETitleInfo info)
    {
        mTitleInfo = info;
        Show(info != null);
    }
}
