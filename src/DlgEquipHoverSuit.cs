using UnityEngine;

/// <summary>
/// The suit part of an equipment's hover: the suit's name, its equipment and its addons (as the
/// equipment gives their texts), and the equipment soul inlaid in it.
/// </summary>
public class DlgEquipHoverSuit : DlgChild
{
    public UILabel _suiteNameLabel;
    public UILabel _equipNamesLabel;
    public UILabel _addonDescsLabel;
    public GameObject _soulNode;
    public UILabel _soulLabel;

    public void SetAddonEquipDescs(string suiteName, string[] equipNames, string[] addonDescs)
    {
        if (_suiteNameLabel != null)
        {
            _suiteNameLabel.text = suiteName != null ? suiteName : string.Empty;
        }
        if (_equipNamesLabel != null)
        {
            _equipNamesLabel.text = equipNames != null ? string.Join("\n", equipNames) : string.Empty;
        }
        if (_addonDescsLabel != null)
        {
            _addonDescsLabel.text = addonDescs != null ? string.Join("\n", addonDescs) : string.Empty;
        }
    }

    public void SetSoulSuiteInfo(UEIvtrEquip curEquip)
    {
        UEIvtrEquipSoul soul = curEquip != null ? curEquip.GetInlayEquipSoul() : null;
        if (_soulNode != null)
        {
            _soulNode.SetActive(soul != null);
        }
        if (_soulLabel != null)
        {
            _soulLabel.text = soul != null ? soul.Name : string.Empty;
        }
    }
}
