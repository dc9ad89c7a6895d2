using UnityEngine;

/// <summary>
/// A servant's equipment: one label a slot with the equipment's name; the server's answers to
/// inlay, unlay, upgrade and decompose show it again, an upgrade with its success or failure effect.
/// </summary>
public class DlgServantEquip : DlgPanel
{
    public UILabel[] _equipLabels;
    public GameObject _successEffect;
    public GameObject _failEffect;

    private long mServantId;

    public void DecomposeRe()
    {
        ShowEquips();
    }

    public void InlayRe(long servant_id, int servant_equip_mask, int equip_index)
    {
        mServantId = servant_id;
        ShowEquips();
    }

    public void UnlayRe(long servant_id, int servant_equip_mask)
    {
        mServantId = servant_id;
        ShowEquips();
    }

    public void UpgradeRe(long servant_id, int servant_equip_mask, bool upgrade_result)
    {
        mServantId = servant_id;
        GameObject effect = upgrade_result ? _successEffect : _failEffect;
        if (effect != null)
        {
            effect.SetActive(false);
            effect.SetActive(true);
        }
        ShowEquips();
    }

    private void ShowEquips()
    {
        UEHostServant hostServant = UEGlobal.GetHostServant();
        UEHostServant.ServantItem item = hostServant != null && mServantId != 0 ? hostServant.GetServantItem(mServantId) : null;
        for (int i = 0; _equipLabels != null && i < _equipLabels.Length; i++)
        {
            bool has = item != null && i < item.Equips.Length && item.Equips[i] != 0;
            _equipLabels[i].text = has ? UEDataUtil.GetItemName(item.Equips[i]) : string.Empty;
        }
    }
}
