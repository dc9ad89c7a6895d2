/// <summary>
/// The offline arena: the host's rank, the players he may challenge (name and value), and his
/// challenges left, bought and used.
/// </summary>
public class DlgArenaOffLine : DlgPanel
{
    public UILabel _selfRankLabel;
    public DlgScrollView _playerView;
    public UILabel _availableLabel;
    public UILabel _chargeLabel;
    public UILabel _usedLabel;

    /// <summary>
    /// Holds the last top-list reply, and the cell callback reads mTop.items by index.
    /// </summary>
    private LANRAREL.GetPvpTopSpec_Re mTop;

    public void RefreshChallengePlayers(LANRAREL.GetPvpTopSpec_Re pProtocol)
    {
        // This is stored before the view is initialised so that the cell callback reads the new
        // reply.
        mTop = pProtocol;
        if (_selfRankLabel != null)
        {
            _selfRankLabel.text = pProtocol.selfrank.ToString();
        }
        if (_playerView != null)
        {
            // A null items list gives zero cells.
            _playerView.Init(pProtocol.items == null ? 0 : pProtocol.items.Count, OnPlayerCellCreate);
            _playerView.UpdateView();
        }
    }

    /// <summary>
    /// The three counts go into the available, bought and used labels in the order the parameters
    /// are given.
    /// </summary>
    public void RefreshChallengeTimes(int challenge_avaible, int charge_count, int challenge_count)
    {
        SetText(_availableLabel, challenge_avaible);
        SetText(_chargeLabel, charge_count);
        SetText(_usedLabel, challenge_count);
    }

    /// <summary>
    /// A label that is not set is skipped.
    /// </summary>
    private void SetText(UILabel label, int value)
    {
        if (label != null)
        {
            label.text = value.ToString();
        }
    }

    private void OnPlayerCellCreate(DlgGridCell cell, int index)
    {
        LANRAREL.Rpcdata.TopItem item = mTop.items[index];
        UILabel name = cell.GetCellComponent<UILabel>(0);
        UILabel value = cell.GetCellComponent<UILabel>(1);
        if (name != null)
        {
            // The name comes in marshalled form and is converted with UnmarshalString.
            name.text = UEDataUtil.UnmarshalString(item.name);
        }
        if (value != null)
        {
            value.text = item.value.ToString();
        }
    }
}
