using UnityEngine;

/// <summary>
/// Composing gems: the server's answer that it is done plays the result effect.
/// </summary>
public class DlgGemCompose : DlgPanel
{
    public GameObject _resultEffect;

    public void ComposeResult()
    {
        if (_resultEffect != null)
        {
            _resultEffect.SetActive(false);
            _resultEffect.SetActive(true);
        }
    }
}
