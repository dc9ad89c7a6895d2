/*
 * Each time the panel is shown, it takes the enemy list from the friend manager and sizes the
 * scroll view to it. Each cell reads its enemy from that list by index.
 */
using System.Collections.Generic;
using LANRAREL.Rpcdata;

/// <summary>
/// The host's enemies: one cell each with the enemy's name, level and whether he is online.
/// </summary>
public class DlgChatFoe : DlgPanel
{
    public DlgScrollView _foeView;

    /// <summary>
    /// Null when there is no friend manager. It holds the list the manager returned.
    /// </summary>
    private List<EnemyInfo> mFoes;

    public override void OnShow()
    {
        base.OnShow();
        UpdateView();
    }

    public void UpdateView()
    {
        UEFriendMan friendMan = UEGlobal.GetFriendMan();
        mFoes = friendMan != null ? friendMan.GetEnemyList() : null;
        if (_foeView != null)
        {
            // A null list counts as zero cells, so OnFoeCellCreate is never called with it.
            _foeView.Init(mFoes == null ? 0 : mFoes.Count, OnFoeCellCreate);
            _foeView.UpdateView();
        }
    }

    private void OnFoeCellCreate(DlgGridCell cell, int index)
    {
        EnemyInfo foe = mFoes[index];
        UILabel name = cell.GetCellComponent<UILabel>(0);
        UILabel level = cell.GetCellComponent<UILabel>(1);
        UISprite online = cell.GetCellComponent<UISprite>(2);
        if (name != null)
        {
            name.text = UEDataUtil.UnmarshalString(foe.name);
        }
        if (level != null)
        {
            level.text = foe.level.ToString();
        }
        if (online != null)
        {
            // A nonzero blonline shows the online mark; zero hides it.
            online.gameObject.SetActive(foe.blonline != 0);
        }
    }
}
