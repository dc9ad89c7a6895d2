/*
 * Sets the target's UISlider value linearly between fromValue and toValue as progress runs from 0
 * to 1.
 */
using UnityEngine;

public class UIChangeSlider : UIChangeBase
{
    public float fromValue = 0f;
    public float toValue = 1f;

    public override void ChangeTarget(float t)
    {
        UISlider uiSlider = target.GetComponent<UISlider>();
        uiSlider.value = t * (toValue - fromValue)+fromValue;
    }
}
