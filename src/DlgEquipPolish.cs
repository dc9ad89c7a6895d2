using UnityEngine;

/// <summary>
/// Polishing equipment: the server's answer that it is done plays the result effect.
/// </summary>
public class DlgEquipPolish : DlgPanel
{
    public GameObject _resultEffect;

    // One attribute that polishing offers, with its place in the offer as the server sent it.
    public class PolishAddonProps
    {
        public AddonProp addprop;
        public int OriginalIndex;
    }

    public void RefineResult(UEGSS2CRefineResult cmd)
    {
        if (_resultEffect != null)
        {
            _resultEffect.SetActive(false);
            _resultEffect.SetActive(true);
        }
    }
}
