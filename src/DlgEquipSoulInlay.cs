using UnityEngine;

/// <summary>
/// Inlaying souls into a worn equipment: the chosen equipment's name; a soul inlaid or removed
/// plays its effect and shows the equipment again.
/// </summary>
public class DlgEquipSoulInlay : DlgPanel
{
    public UILabel _equipLabel;
    public GameObject _inlayEffect;
    public GameObject _removeEffect;

    private int mSlotNum = -1;

    // index: the soul socket the answer is about.
    public void InlayRe(int index)
    {
        PlayEffect(_inlayEffect);
        SelectEquip(mSlotNum);
    }

    public void RemoveRe(int index)
    {
        PlayEffect(_removeEffect);
        SelectEquip(mSlotNum);
    }

    public void SelectEquip(int slotNum)
    {
        mSlotNum = slotNum;
        UEIvtrItem equip = slotNum >= 0 ? UEGlobal.GetPackItem(IVTR_TYPE.IVTR_EQUIPMENT, slotNum) : null;
        if (_equipLabel != null)
        {
            _equipLabel.text = equip == null ? string.Empty : equip.GetNameWithColor();
        }
    }

    private void PlayEffect(GameObject effect)
    {
        if (effect != null)
        {
            effect.SetActive(false);
            effect.SetActive(true);
        }
    }
}
