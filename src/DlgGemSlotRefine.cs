using UnityEngine;

/// <summary>
/// Refining a gem socket: the server's answer that it is done plays the result effect.
/// </summary>
public class DlgGemSlotRefine : DlgPanel
{
    public GameObject _resultEffect;

    public void RefineResult(UEGSS2CRefineResult cmd)
    {
        if (_resultEffect != null)
        {
            _resultEffect.SetActive(false);
            _resultEffect.SetActive(true);
        }
    }
}
