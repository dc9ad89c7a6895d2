/// <summary>
/// An equipment of the gem dialog: the item, and how many of its sockets hold a gem.
/// </summary>
public class DlgGemEquipItem : DlgInventoryItem
{
    public UILabel _gemNumLabel;

    public override void SetItem(UEIvtrItem item, int count)
    {
        base.SetItem(item, count);
        RefreshGemSlot();
    }

    public void RefreshGemSlot()
    {
        if (_gemNumLabel == null)
        {
            return;
        }

        UEIvtrEquip equip = IvtrItem as UEIvtrEquip;
        uint[] gemIds = equip != null ? equip.GetInlayGem() : null;
        int inlaid = 0;
        for (int i = 0; gemIds != null && i < gemIds.Length; i++)
        {
            if (gemIds[i] > 0)
            {
                inlaid++;
            }
        }
        _gemNumLabel.text = gemIds != null ? inlaid + "/" + gemIds.Length : string.Empty;
    }
}
