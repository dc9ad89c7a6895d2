using UnityEngine;

/// <summary>
/// Leaving a piece of furniture: the vitality it gave plays its effect.
/// </summary>
public class DlgFurnitureExit : DlgPanel
{
    public GameObject _vitalEffect;

    public void PlayAddVitalAction()
    {
        if (_vitalEffect != null)
        {
            _vitalEffect.SetActive(false);
            _vitalEffect.SetActive(true);
        }
    }

    public void SetEventType(FURNITURE_CONFIG.InteractEvent type)
    {
    }
}
