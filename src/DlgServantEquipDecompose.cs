using UnityEngine;

/// <summary>
/// Decomposing servant equipment: the server's answer that it is done plays the result effect.
/// </summary>
public class DlgServantEquipDecompose : DlgPanel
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
