using UnityEngine;

/// <summary>
/// Decorating the home: a piece composed plays the compose effect.
/// </summary>
public class DlgHomeDecoration : DlgPanel
{
    public GameObject _composeEffect;

    public void PlayComposeAnim()
    {
        if (_composeEffect != null)
        {
            _composeEffect.SetActive(false);
            _composeEffect.SetActive(true);
        }
    }
}
