using UnityEngine;

/// <summary>
/// Leaving a piece of furniture: what the host is doing on it, the back button that gets him up,
/// and the vitality it gave plays its effect.
/// </summary>
public class DlgFurnitureExit : DlgPanel
{
    public GameObject _vitalEffect;
    public UILabel _eventLabel;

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
        _eventLabel.text = UEGlobal.GetString("FURNITURE_EVENT" + (int)type);
    }

    // The back button ends the interaction as a push of the joystick does; the server's answer
    // stands the host up and closes the dialog.
    protected override void BackButtonOnClick()
    {
        UEC2SCmd.HomeInteractionEnd();
    }
}
