/// <summary>
/// The bag: a tab a pack (equipment, servants, other items), the slots of the chosen pack and how
/// many of them hold an item. A slot with an item shows its hover when chosen; arrange merges and
/// sorts the chosen pack. The worn equipment shows beside it. The tab chosen last is kept in the game
/// settings.
/// </summary>
public class DlgInventory : DlgPanel
{
    private static readonly IVTR_TYPE[] TAB_PACKS = { IVTR_TYPE.IVTR_EQUIP_PACK, IVTR_TYPE.IVTR_MINION_PACK, IVTR_TYPE.IVTR_NORMAL_PACK };

    public DlgSimpleTabView _tabView;
    public DlgScrollView _itemView;
    public UILabel _numLabel;
    public DlgButton ArrangeBtn;

    private int mTabIndex = 0;
    private int mStamp = -1;

    public override void OnInit()
    {
        base.OnInit();

        _tabView.Init(OnTabSelect);
        _tabView.UpdateView(-1);
        ArrangeBtn.SetOnClickCallback(ArrangeBtnOnClick);
    }

    // The equipment the host wears shows beside the bag.
    public override void OnShow()
    {
        base.OnShow();
        UEGlobal.GetUIMan().OpenDialog<DlgEquip>(false);
    }

    public override void Close()
    {
        base.Close();
        UEGlobal.GetUIMan().CloseDialog<DlgEquip>();
    }

    // The slots follow the pack's changes.
    protected override void Tick()
    {
        base.Tick();
        UEInventory pack = UEGlobal.GetHostPack(TAB_PACKS[mTabIndex]);
        if (pack != null && pack.ChangeStamp != mStamp)
        {
            mStamp = pack.ChangeStamp;
            UpdateShow();
        }
    }

    private void ArrangeBtnOnClick()
    {
        UEGlobal.GetHostPackSet().ArrangeInventory(TAB_PACKS[mTabIndex]);
    }

    public void UpdateShow()
    {
        UEInventory pack = UEGlobal.GetHostPack(TAB_PACKS[mTabIndex]);
        if (_itemView != null)
        {
            _itemView.Init(pack != null ? pack.GetSize() : 0, OnItemCreate, OnItemSelect);
            _itemView.UpdateView(-1);
        }
        UpdateNum(pack);
    }

    public void RefreshItemNum()
    {
        if (_itemView != null)
        {
            _itemView.UpdateView();
        }
        UpdateNum(UEGlobal.GetHostPack(TAB_PACKS[mTabIndex]));
    }

    private void UpdateNum(UEInventory pack)
    {
        if (_numLabel != null)
        {
            _numLabel.text = pack != null ? (pack.GetSize() - pack.GetEmptySlotNum()) + "/" + pack.GetSize() : string.Empty;
        }
    }

    private void OnTabSelect(DlgGridCell cell, int index)
    {
        mTabIndex = index >= 0 && index < TAB_PACKS.Length ? index : 0;
        if (UEGlobal.GetConfig() != null)
        {
            UEGlobal.GetConfig().GameSet.dlgIndexes[(int)UEConfig.DlgSelectIndexEnum.CURINDEX_DLGINVENTORY] = mTabIndex;
        }
        UpdateShow();
    }

    private void OnItemCreate(DlgGridCell cell, int index)
    {
        DlgInventoryItem item = cell.GetComponent<DlgInventoryItem>();
        UEInventory pack = UEGlobal.GetHostPack(TAB_PACKS[mTabIndex]);
        UEIvtrItem ivtrItem = pack != null ? pack.GetItem(index, false) : null;
        if (item != null)
        {
            item.SetItem(index, ivtrItem != null ? DlgInventoryItem.State.Occupied : DlgInventoryItem.State.Empty, ivtrItem);
        }
    }

    private void OnItemSelect(DlgGridCell cell, int index)
    {
        UEIvtrItem ivtrItem = UEGlobal.GetPackItem(TAB_PACKS[mTabIndex], index);
        if (ivtrItem != null)
        {
            DlgEquipHover.From from = TAB_PACKS[mTabIndex] == IVTR_TYPE.IVTR_EQUIP_PACK ? DlgEquipHover.From.EquipPack : DlgEquipHover.From.Other;
            UIUtility.ShowIvtrItemHover(ivtrItem, from, EQUIPMENT_SLOT.INVALID, index);
        }
    }
}
