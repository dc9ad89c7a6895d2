/*
 * When shown, the panel sends the server a request for the camp role ranks. The answer arrives
 * through SetRoleRank, which copies the ranks into its own list, rebuilds the scroll view and
 * fills in the host's rank and score. Cells read the copied list by index.
 */
using System.Collections.Generic;

/// <summary>
/// The camps' contributions: one cell a role with his rank, name and score, and the host's own.
/// </summary>
public class DlgCampInfo : DlgPanel
{
    public DlgScrollView _rankView;
    public UILabel _myRankLabel;
    public UILabel _myScoreLabel;

    /// <summary>
    /// Cleared and refilled on each answer, so stale ranks never mix with new ones.
    /// </summary>
    private List<LANRAREL.Rpcdata.CampRoleRank> mRanks = new List<LANRAREL.Rpcdata.CampRoleRank>();

    public override void OnShow()
    {
        base.OnShow();
        UEC2SDlv.GetCampRoleRank();
    }

    public void SetRoleRank(LANRAREL.GetCampRoleRank_Re re)
    {
        mRanks.Clear();
        // A null role_ranks gives an empty list. The answer object itself is not checked for null.
        for (int i = 0; re.role_ranks != null && i < re.role_ranks.Count; i++)
        {
            mRanks.Add(re.role_ranks[i]);
        }
        if (_rankView != null)
        {
            _rankView.Init(mRanks.Count, OnRankCellCreate);
            _rankView.UpdateView();
        }
        // When my_rank is null, both host labels keep whatever text they had before.
        if (_myRankLabel != null && re.my_rank != null)
        {
            _myRankLabel.text = re.my_rank.rank.ToString();
        }
        if (_myScoreLabel != null && re.my_rank != null)
        {
            _myScoreLabel.text = re.my_rank.score.ToString();
        }
    }

    private void OnRankCellCreate(DlgGridCell cell, int index)
    {
        LANRAREL.Rpcdata.CampRoleRank rank = mRanks[index];
        UILabel rankLabel = cell.GetCellComponent<UILabel>(0);
        UILabel name = cell.GetCellComponent<UILabel>(1);
        UILabel score = cell.GetCellComponent<UILabel>(2);
        if (rankLabel != null)
        {
            rankLabel.text = rank.rank.ToString();
        }
        if (name != null)
        {
            // Role names arrive in marshalled form and are turned into strings here.
            name.text = UEDataUtil.UnmarshalString(rank.name);
        }
        if (score != null)
        {
            score.text = rank.score.ToString();
        }
    }
}
