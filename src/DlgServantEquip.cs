public class DlgServantEquip : DlgPanel
{
    public void DecomposeRe()
    {
    }

    public void InlayRe(long servant_id, int servant_equip_mask, int equip_index)
    {
    }

    public void UnlayRe(long servant_id, int servant_equip_mask)
    {
    }

    public void UpgradeRe(long servant_id, int servant_equip_mask, bool upgrade_result)
    {
    }
}
