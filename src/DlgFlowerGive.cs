using UnityEngine;

/// <summary>
/// Giving flowers: a gift made plays the success effect.
/// </summary>
public class DlgFlowerGive : DlgPanel
{
    public GameObject _successEffect;

    public void PlaySuccessTween()
    {
        if (_successEffect != null)
        {
            _successEffect.SetActive(false);
            _successEffect.SetActive(true);
        }
    }
}
