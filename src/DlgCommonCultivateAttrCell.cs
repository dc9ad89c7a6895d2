/*
 * Shows one cultivate attribute in a grid cell: the name taken from its maximum, the text
 * current/max and a bar of the attribute's power over the maximum's power. InitAttr stores the
 * attribute and sets IsOpen from whether it has a current value. RefreshStarView can be called
 * again after the values change, and PlayEffect restarts the effect object.
 */
using UnityEngine;

/// <summary>
/// One attribute of a cultivate: its name and value against its most; open when it has a value.
/// </summary>
public class DlgCommonCultivateAttrCell : DlgGridCell
{
    public UILabel _nameLabel;
    public UILabel _valueLabel;
    public UIProgressBar _starBar;
    public GameObject _effect;

    private UECultivateInfo.CultivateAttr mAttr;

    public void InitAttr(UECultivateInfo.CultivateAttr index)
    {
        mAttr = index;
        // IsOpen must be set before RefreshStarView, which reads Cur only when the attribute is
        // open.
        IsOpen = index != null && index.Cur != null;
        if (_nameLabel != null)
        {
            _nameLabel.text = index == null || index.Max == null ? string.Empty : index.Max.GetPropTypeDesc();
        }
        RefreshStarView();
    }

    public bool IsOpen;

    public void PlayEffect()
    {
        if (_effect != null)
        {
            // Switching it off and then on restarts it even when it was already active.
            _effect.SetActive(false);
            _effect.SetActive(true);
        }
    }

    public void RefreshStarView()
    {
        // A closed attribute shows 0 as current, e.g. "0/50".
        string cur = IsOpen ? mAttr.Cur.GetValueToString() : "0";
        string max = mAttr != null && mAttr.Max != null ? mAttr.Max.GetValueToString() : "0";
        if (_valueLabel != null)
        {
            _valueLabel.text = cur + "/" + max;
        }
        if (_starBar != null)
        {
            int maxPower = mAttr != null && mAttr.Max != null ? mAttr.Max.GetPower() : 0;
            // A power of 30 against a maximum power of 60 gives 0.5. The ratio is clamped to 0..1,
            // and a maximum power of 0 gives an empty bar.
            _starBar.value = maxPower > 0 ? Mathf.Clamp01((float)mAttr.GetPower() / maxPower) : 0f;
        }
    }
}
