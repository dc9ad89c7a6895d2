/*
 * A grid cell that shows one equipment attribute row: a description label, an optional extra-value
 * label, a progress slider, and a tween that animates a second slider. It also has a check box and
 * a selection marker for rows the player can pick. Callers fill the row with SetAttribute and
 * ShowAddAttribute. The attribute type and the full flag are only stored here and read back
 * through the getters. SetCanCheck clears the check and hides the marker, so call it before
 * ShowSelectInfo.
 */
using System;
using UnityEngine;

public class DlgEquipInheritAttri : DlgGridCell
{
    public DlgCheckBox CheckBox;

    public UILabel AttriDescLabel;

    public DlgContainer SelectNode;

    public UISlider Progress;

    public UISprite Foreground;

    public UILabel AddAttribute;

    public UISlider Slider;

    public Transform EffectNode;

    public UEDialog.TweenUISlider Tween;

    /// <summary>
    /// Written only by ShowAddAttribute and read through GetIsFull.
    /// </summary>
    private bool isFull;

    private bool mCanCheck;

    private uint mAttributeType;

    public void SetCanCheck(bool value)
    {
        this.mCanCheck = value;
        if (this.CheckBox != null)
        {
            this.CheckBox.Show(value);
            // Every change of check mode clears the tick, so a row made checkable again never
            // starts ticked.
            this.CheckBox.SetChecked(false, true);
        }
        if (this.SelectNode != null)
        {
            this.SelectNode.Show(false);
        }
    }

    public bool GetCanCheck()
    {
        return this.mCanCheck;
    }

    public bool GetIsFull()
    {
        return this.isFull;
    }

    public override void OnSelected(bool isSelected)
    {
        base.OnSelected(isSelected);
    }

    public void ShowSelectInfo(bool isSelected)
    {
        if (this.SelectNode != null)
        {
            this.SelectNode.Show(isSelected);
        }
        // The marker follows selection on its own, but the box is ticked only for rows made
        // checkable through SetCanCheck.
        if (this.mCanCheck && this.CheckBox != null)
        {
            this.CheckBox.SetChecked(isSelected, true);
        }
    }

    public void ShowAddAttribute(bool show, string addAttri = "", bool full = false)
    {
        if (this.AddAttribute != null)
        {
            this.AddAttribute.active = show;
            this.AddAttribute.text = addAttri;
        }
        // The flag is stored even when the label is missing, and any call that leaves out full
        // resets it to false.
        this.isFull = full;
    }

    public void SetAttribute(string desc, uint type)
    {
        if (this.AttriDescLabel != null)
        {
            this.AttriDescLabel.text = desc;
        }
        this.mAttributeType = type;
    }

    public void PlaySliderTween(float from, float to)
    {
        if (this.Tween != null)
        {
            this.Tween.from = from;
            this.Tween.to = to;
            // Rewinding first makes each call restart from the new from value instead of
            // continuing an earlier run.
            this.Tween.ResetToBeginning();
            this.Tween.Play(true);
        }
    }

    public void StopTween(bool stop)
    {
        // Passing false leaves the tween as it is.
        if (this.Tween != null && stop)
        {
            this.Tween.enabled = false;
        }
    }

    public void SetAttributeSpriteProgress(float value)
    {
        if (this.Progress != null)
        {
            this.Progress.value = value;
        }
    }

    public uint GetAttributeType()
    {
        return this.mAttributeType;
    }
}
