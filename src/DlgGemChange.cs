using UnityEngine;

/// <summary>
/// Converting a gem: the server's answer that it is done plays the result effect.
/// </summary>
public class DlgGemChange : DlgPanel
{
    public GameObject _resultEffect;

    public void OnGemChangeCmdRe(UEGSS2CGemConvert_Re cmd)
    {
        if (_resultEffect != null)
        {
            _resultEffect.SetActive(false);
            _resultEffect.SetActive(true);
        }
    }
}
