/// <summary>
/// The host's sacrifice altars: one cell each with the item and count it asks for, a mark once it
/// is finished and the name of the league member who helped finish it; and the time left until
/// the altars refresh.
/// </summary>
public class DlgLeagueSacrifice : DlgPanel
{
    /// <summary>
    /// One cell per entry of the manager's AltarInfo, and each cell index equals its altar index.
    /// </summary>
    public DlgScrollView _altarView;
    public UILabel _refreshTimeLabel;

    public override void OnShow()
    {
        base.OnShow();
        RefreshInfo();
    }

    /// <summary>
    /// Rebuilds only the cell at altar_id, so the altar id is used as the cell index. The cell
    /// reads everything again from the sacrifice manager, so the manager must already hold the new
    /// state.
    /// </summary>
    public void CompleteAltar(long altar_id, long helper_id, UESacrificeMan.SacrificeState state)
    {
        // When there is no cell at that index, nothing is redrawn.
        DlgGridCell cell = _altarView != null ? _altarView.GetCell((int)altar_id) : null;
        if (cell != null)
        {
            OnAltarCellCreate(cell, (int)altar_id);
        }
    }

    public void RefreshInfo()
    {
        UESacrificeMan sacrificeMan = UEGlobal.GetSacrificeMan();
        if (_altarView != null)
        {
            // With no manager or no altar info, the view gets zero cells.
            _altarView.Init(sacrificeMan == null || sacrificeMan.AltarInfo == null ? 0 : sacrificeMan.AltarInfo.Length, OnAltarCellCreate);
            _altarView.UpdateView();
        }
        if (_refreshTimeLabel != null)
        {
            // The time left is the refresh time minus now. The label is empty when there is no
            // manager.
            _refreshTimeLabel.text = sacrificeMan != null ? UIUtility.TimeToString(sacrificeMan.mRefreshTime - UETimeUtil.GetTime()) : string.Empty;
        }
    }

    private void OnAltarCellCreate(DlgGridCell cell, int index)
    {
        UESacrificeMan sacrificeMan = UEGlobal.GetSacrificeMan();
        // The bounds guard matters because CompleteAltar can pass any altar id.
        if (sacrificeMan == null || sacrificeMan.AltarInfo == null || index < 0 || index >= sacrificeMan.AltarInfo.Length)
        {
            return;
        }
        SacrificeAltarInfo altar = sacrificeMan.AltarInfo[index];
        if (altar == null)
        {
            return;
        }
        DATA_TYPE dataType;
        // The config is looked up by the altar's sacrifice id. A null config leaves the item and
        // count labels blank.
        SACRIFICE_CONFIG config = UEGlobal.GetDataMan().GetData(altar.sacrifice_id, ID_SPACE.ID_SPACE_CONFIG, out dataType) as SACRIFICE_CONFIG;
        UILabel item = cell.GetCellComponent<UILabel>(0);
        UILabel count = cell.GetCellComponent<UILabel>(1);
        UISprite done = cell.GetCellComponent<UISprite>(2);
        UILabel helper = cell.GetCellComponent<UILabel>(3);
        if (item != null)
        {
            item.text = config != null && config.info != null ? UEDataUtil.GetItemName((uint)config.info.ItemId) : string.Empty;
        }
        if (count != null)
        {
            count.text = config != null && config.info != null ? config.info.ItemCount.ToString() : string.Empty;
        }
        if (done != null)
        {
            // The mark shows for every state except None.
            done.gameObject.SetActive(altar.status != (byte)UESacrificeMan.SacrificeState.None);
        }
        if (helper != null)
        {
            // The helper's name shows only when another member completed the altar and the helper
            // id is not 0.
            bool helped = altar.status == (byte)UESacrificeMan.SacrificeState.Complete_Other && altar.helper != 0;
            helper.gameObject.SetActive(helped);
            helper.text = helped ? UEGlobal.GetPlayerName(altar.helper, false) : string.Empty;
        }
    }
}
