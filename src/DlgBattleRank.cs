/// <summary>
/// The battle's players at its end: one cell a player with his name, camp and the experience he
/// gained.
/// </summary>
public class DlgBattleRank : DlgPanel
{
    public DlgScrollView _rankView;

    /// <summary>
    /// The list starts as an empty array rather than null, so Length is 0 before the first result
    /// arrives.
    /// </summary>
    private UEGSS2CBattleResult.Info[] mInfos = new UEGSS2CBattleResult.Info[0];

    public void RefreshInfo(UEGSS2CBattleResult gsCmdMsg)
    {
        // A null message or a null info array leaves zero rows. The message's own array is kept,
        // not copied.
        mInfos = gsCmdMsg != null && gsCmdMsg.info != null ? gsCmdMsg.info : new UEGSS2CBattleResult.Info[0];
        if (_rankView != null)
        {
            _rankView.Init(mInfos.Length, OnRankCellCreate);
            _rankView.UpdateView();
        }
    }

    private void OnRankCellCreate(DlgGridCell cell, int index)
    {
        UILabel name = cell.GetCellComponent<UILabel>(0);
        UILabel faction = cell.GetCellComponent<UILabel>(1);
        UILabel exp = cell.GetCellComponent<UILabel>(2);
        if (name != null)
        {
            // The name is looked up by roleId at the moment the cell is made, not taken from the
            // result.
            name.text = UEGlobal.GetPlayerName(mInfos[index].roleId);
        }
        if (faction != null)
        {
            faction.text = mInfos[index].battle_faction.ToString();
        }
        if (exp != null)
        {
            exp.text = mInfos[index].exp.ToString();
        }
    }
}
