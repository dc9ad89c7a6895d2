/*
 * Plays the open or close tween group on a gem hole cell, or resets it without playing; the open
 * effect is added only on a played change from closed to open.
 */
using UnityEngine;

public class DlgGemSlotCell : DlgGridCell {
    public Transform EffectRoot;
    public string EffectPath;

    bool isOpen;
    int OpenGuid = 28;
    int CloseTweenGuid = 24;
    public void SetSate(bool open ,bool playTween) {
        int guid = 0;
        if (open) {
            guid = OpenGuid;
        } else {
            guid = CloseTweenGuid;
        }
        if(playTween) {
            UEUITools.PlayTween(gameObject, guid, true);
            // isOpen still holds the previous state here, because it is updated only after the
            // tween work.
            if(!isOpen) {
                if (open && EffectRoot != null && !string.IsNullOrEmpty(EffectPath)) {
                    UEGlobal.AddUIEffect(EffectPath, EffectRoot);
                }
            }
        }
        else {
            UEUITools.ResetTween(gameObject, guid, false, true);
        }
        isOpen = open;
       
    }
}
