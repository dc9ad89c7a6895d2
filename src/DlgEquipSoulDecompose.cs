using UnityEngine;

/// <summary>
/// Decomposing equipment souls: the server's answer that it is done plays the result effect.
/// </summary>
public class DlgEquipSoulDecompose : DlgPanel
{
    public GameObject _resultEffect;

    public void DecomposeRe()
    {
        if (_resultEffect != null)
        {
            _resultEffect.SetActive(false);
            _resultEffect.SetActive(true);
        }
    }
}
