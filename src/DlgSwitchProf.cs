using UnityEngine;

/// <summary>
/// Switching the skill branch; its tip shows when the reputation that unlocks the switch is reached.
/// </summary>
public class DlgSwitchProf : DlgPanel
{
    public GameObject _tip;

    public void ShowTip()
    {
        if (_tip != null)
        {
            _tip.SetActive(true);
        }
    }
}
