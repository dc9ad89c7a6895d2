/// <summary>
/// The host's offline arena fights: his win streak, and one cell a fight with the opponent, a
/// mark when won, and the rank it left him.
/// </summary>
public class DlgArenaCombatLog : DlgPanel
{
    public UILabel _comboLabel;
    public DlgScrollView _logView;

    private LANRAREL.GetPvpladderRecord_Re mRecord;

    public void RefreshUI(LANRAREL.GetPvpladderRecord_Re pProtocol)
    {
        mRecord = pProtocol;
        if (_comboLabel != null)
        {
            _comboLabel.text = pProtocol.combo.ToString();
        }
        if (_logView != null)
        {
            _logView.Init(pProtocol.events == null ? 0 : pProtocol.events.Count, OnLogCellCreate);
            _logView.UpdateView();
        }
    }

    private void OnLogCellCreate(DlgGridCell cell, int index)
    {
        LANRAREL.Rpcdata.PlayerPvpLadderEvent fight = mRecord.events[index];
        UILabel name = cell.GetCellComponent<UILabel>(0);
        UISprite win = cell.GetCellComponent<UISprite>(1);
        UILabel rank = cell.GetCellComponent<UILabel>(2);
        if (name != null)
        {
            name.text = UEDataUtil.UnmarshalString(fight.target_name);
        }
        if (win != null)
        {
            win.gameObject.SetActive(fight.iswin != 0);
        }
        if (rank != null)
        {
            rank.text = fight.oldrank + " -> " + fight.newrank;
        }
    }
}
