/*
 * Shows the title manager's current title id and lists all of its titles, marking the cell whose
 * id equals CurTitle. UpdateView copies GetTitles into mTitles before it initialises the view, so
 * the cells read that copy.
 */
using System.Collections.Generic;

/// <summary>
/// The host's titles: the one he shows, and one cell a title he owns with a mark on the one shown.
/// </summary>
public class DlgAdventureName : DlgPanel
{
    public UILabel _curTitleLabel;
    public DlgScrollView _titleView;

    private List<UETitleInfo> mTitles = new List<UETitleInfo>();

    public override void OnShow()
    {
        base.OnShow();
        UpdateView();
    }

    public void UpdateView()
    {
        UETitleMan titleMan = UETitleMan.Get();
        if (_curTitleLabel != null)
        {
            // A CurTitle of zero or less shows empty text.
            _curTitleLabel.text = titleMan.CurTitle > 0 ? titleMan.CurTitle.ToString() : string.Empty;
        }
        mTitles.Clear();
        mTitles.AddRange(titleMan.GetTitles());
        if (_titleView != null)
        {
            _titleView.Init(mTitles.Count, OnTitleCellCreate);
            _titleView.UpdateView();
        }
    }

    private void OnTitleCellCreate(DlgGridCell cell, int index)
    {
        UILabel title = cell.GetCellComponent<UILabel>(0);
        UISprite current = cell.GetCellComponent<UISprite>(1);
        if (title != null)
        {
            title.text = mTitles[index].id.ToString();
        }
        if (current != null)
        {
            // The mark is decided when the cell is built, so after CurTitle changes UpdateView has
            // to run again to move it.
            current.gameObject.SetActive(mTitles[index].id == UETitleMan.Get().CurTitle);
        }
    }
}
