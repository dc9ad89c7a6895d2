using UnityEngine;

/// <summary>
/// Reinforcing an equipment soul: the server's answer shows the soul's name and reinforce level
/// and plays the reinforce effect.
/// </summary>
public class DlgEquipSoulReinforce : DlgPanel
{
    public UILabel _nameLabel;
    public UILabel _levelLabel;
    public GameObject _reinforceEffect;

    public void ReinforceRe(int packType, int index)
    {
        UEIvtrItem soul = UEGlobal.GetPackItem((IVTR_TYPE)packType, index);
        if (_nameLabel != null)
        {
            _nameLabel.text = soul == null ? string.Empty : soul.GetNameWithColor();
        }
        if (_levelLabel != null)
        {
            _levelLabel.text = soul == null ? string.Empty : soul.GetReinforceLv().ToString();
        }
        if (_reinforceEffect != null)
        {
            _reinforceEffect.SetActive(false);
            _reinforceEffect.SetActive(true);
        }
    }
}
