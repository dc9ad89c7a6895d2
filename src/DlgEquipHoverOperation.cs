/// <summary>
/// The buttons under an equipment's hover: wear it (or take off the one worn), switch between the
/// compare and the detail, decompose it, put it up for auction. The hover's Show* calls choose the
/// buttons that fit where the equipment is.
/// </summary>
public class DlgEquipHoverOperation : DlgChild
{
    public DlgButton _putOnBtn;
    public DlgButton _switchBtn;
    public DlgButton _decomposeBtn;
    public DlgButton _auctionBtn;

    /// <summary>
    /// A pack slot of 0 or more means the equipment is carried, and it takes precedence over
    /// mEquipmentSlot. -1 means the slot is unset.
    /// </summary>
    private int mEquipPackSlot = -1;
    private int mEquipmentSlot = -1;

    public override void OnInit()
    {
        base.OnInit();

        if (_putOnBtn != null)
        {
            _putOnBtn.SetOnClickCallback(OnPutOnClick);
        }
        if (_switchBtn != null)
        {
            _switchBtn.SetOnClickCallback(OnSwitchClick);
        }
        if (_decomposeBtn != null)
        {
            _decomposeBtn.SetOnClickCallback(OnDecomposeClick);
        }
        if (_auctionBtn != null)
        {
            _auctionBtn.SetOnClickCallback(OnAuctionClick);
        }
    }

    /// <summary>
    /// Pass -1 for the slot that does not apply; GetEquip checks the pack slot first.
    /// </summary>
    public void SetEquipPackSlot(int equipPackSlot, int equipmentSlot)
    {
        mEquipPackSlot = equipPackSlot;
        mEquipmentSlot = equipmentSlot;
    }

    /// <summary>
    /// ShowAll and ShowAllButAuction differ only in the auction button, and ShowPutOnAndDecompse
    /// shows the same set as ShowAllButAuction. None of these shows the switch button, which
    /// ShowSwitch shows on its own.
    /// </summary>
    public void ShowAll()
    {
        ShowButtons(true, false, true, true);
    }

    public void ShowAllButAuction()
    {
        ShowButtons(true, false, true, false);
    }

    public void ShowPutOn()
    {
        ShowButtons(true, false, false, false);
    }

    public void ShowPutOnAndDecompse()
    {
        ShowButtons(true, false, true, false);
    }

    public void ShowSwitch()
    {
        ShowButtons(false, true, false, false);
    }

    // Wearing is offered only for an equipment that the host can wear.
    public void UpdateBtn()
    {
        UEIvtrEquip equip = GetEquip();
        if (_putOnBtn != null)
        {
            // With a pack slot below 0 the equipment is worn and the button is enabled whenever it
            // exists, since the click takes it off. A carried equipment must also pass
            // CanEquippedToHost.
            _putOnBtn.SetEnable(equip != null && (mEquipPackSlot < 0 || equip.CanEquippedToHost()));
        }
        if (_decomposeBtn != null)
        {
            _decomposeBtn.SetEnable(equip != null && equip.CanDecompose());
        }
    }

    private void ShowButtons(bool putOn, bool switchView, bool decompose, bool auction)
    {
        if (_putOnBtn != null)
        {
            _putOnBtn.Show(putOn);
        }
        if (_switchBtn != null)
        {
            _switchBtn.Show(switchView);
        }
        if (_decomposeBtn != null)
        {
            _decomposeBtn.Show(decompose);
        }
        if (_auctionBtn != null)
        {
            _auctionBtn.Show(auction);
        }
    }

    // The equipment in the carried pack's slot, else the one worn in the equipment slot.
    private UEIvtrEquip GetEquip()
    {
        if (mEquipPackSlot >= 0)
        {
            return UEGlobal.GetPackItem(IVTR_TYPE.IVTR_EQUIP_PACK, mEquipPackSlot) as UEIvtrEquip;
        }
        if (mEquipmentSlot >= 0)
        {
            return UEGlobal.GetPackItem(IVTR_TYPE.IVTR_EQUIPMENT, mEquipmentSlot) as UEIvtrEquip;
        }
        return null;
    }

    private void OnPutOnClick()
    {
        UEIvtrEquip equip = GetEquip();
        if (equip == null)
        {
            return;
        }

        if (mEquipPackSlot >= 0)
        {
            // A carried equipment goes into the slot that the equipment itself names. A worn one
            // is used with its own slot as both source and target, the same call DlgEquip's take
            // off makes.
            equip.Use(IVTR_TYPE.IVTR_EQUIP_PACK, mEquipPackSlot, (int)equip.GetEquipSlot());
        }
        else
        {
            equip.Use(IVTR_TYPE.IVTR_EQUIPMENT, mEquipmentSlot, mEquipmentSlot);
        }
        // Runs only when GetEquip found an equipment; an empty slot leaves the hover open.
        CloseHover();
    }

    private void OnSwitchClick()
    {
        DlgEquipHover hover = UEGlobal.GetUIMan().GetDialog<DlgEquipHover>();
        DlgEquipHoverCompare compare = hover != null ? hover.GetDialog<DlgEquipHoverCompare>() : null;
        if (compare != null)
        {
            // Toggles the compare part inside the hover, and does nothing if the hover or its
            // compare child is not found.
            compare.Show(!compare.IsShow());
        }
    }

    private void OnDecomposeClick()
    {
        CloseHover();
        // The hover closes before the decompose dialog opens, and no slot is passed to that
        // dialog.
        UEGlobal.GetUIMan().OpenDialog<DlgEquipDecompose>(false);
    }

    private void OnAuctionClick()
    {
        CloseHover();
        // The sale receives only the carried pack slot; among the Show* modes, only ShowAll makes
        // this button visible.
        UEGlobal.GetUIMan().OpenDialog<DlgAuctionSell>(false).SellItem(mEquipPackSlot);
    }

    private void CloseHover()
    {
        UEGlobal.GetUIMan().CloseDialog<DlgEquipHover>();
    }
}
