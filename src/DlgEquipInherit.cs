/*
 * Tracks the two equipments of an inherit by pack type and slot index, and shows their coloured
 * names. InheritBack takes the indexes from the server's answer and switches on the success or
 * fail effect. PackItemSwap moves a tracked item to the other side of a swap. Both end by
 * redrawing the labels from the host's packs.
 */
using UnityEngine;

/// <summary>
/// Passing one equipment's growth on to another: the main equipment and the one that gives; the
/// server's answer shows success or failure and shows the two again, and a swap in the packs
/// follows them to their new places.
/// </summary>
public class DlgEquipInherit : DlgPanel
{
    public UILabel _mainLabel;
    public UILabel _assistLabel;
    public GameObject _successEffect;
    public GameObject _failEffect;

    private IVTR_TYPE mMainType = IVTR_TYPE.IVTR_EQUIPMENT;
    /// <summary>
    /// -1 until the first answer. ShowEquip leaves a label empty for a negative index or an empty
    /// slot.
    /// </summary>
    private int mMainIndex = -1;
    private IVTR_TYPE mAssistType = IVTR_TYPE.IVTR_EQUIPMENT;
    private int mAssistIndex = -1;

    public void InheritBack(bool success, bool modeOne, int main_equip_index, int assist_equip_index)
    {
        // Only the indexes come from the answer. The pack types stay as they were: IVTR_EQUIPMENT
        // unless a swap changed them.
        mMainIndex = main_equip_index;
        mAssistIndex = assist_equip_index;
        if (_successEffect != null)
        {
            _successEffect.SetActive(success);
        }
        if (_failEffect != null)
        {
            _failEffect.SetActive(!success);
        }
        ShowEquips();
    }

    public void PackItemSwap(IVTR_TYPE location1, int index1, IVTR_TYPE location2, int index2)
    {
        // Main and assist are each checked against both sides of the swap, so both can move in one
        // swap. For example, a main at equipment 3 swapped with pack slot 7 becomes pack slot 7.
        if (location1 == mMainType && index1 == mMainIndex)
        {
            mMainType = location2;
            mMainIndex = index2;
        }
        else if (location2 == mMainType && index2 == mMainIndex)
        {
            mMainType = location1;
            mMainIndex = index1;
        }
        if (location1 == mAssistType && index1 == mAssistIndex)
        {
            mAssistType = location2;
            mAssistIndex = index2;
        }
        else if (location2 == mAssistType && index2 == mAssistIndex)
        {
            mAssistType = location1;
            mAssistIndex = index1;
        }
        ShowEquips();
    }

    private void ShowEquips()
    {
        ShowEquip(_mainLabel, mMainType, mMainIndex);
        ShowEquip(_assistLabel, mAssistType, mAssistIndex);
    }

    private void ShowEquip(UILabel label, IVTR_TYPE type, int index)
    {
        if (label == null)
        {
            return;
        }
        UEInventory pack = UEGlobal.GetHostPack(type);
        UEIvtrItem item = pack != null && index >= 0 ? pack.GetItem(index, false) : null;
        label.text = item == null ? string.Empty : item.GetNameWithColor();
    }
}
