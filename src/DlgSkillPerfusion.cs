/// <summary>
/// The blood perfusion just chosen: the skill type it goes to and the addon it gives.
/// </summary>
public class DlgSkillPerfusion : DlgPanel
{
    public UILabel _typeLabel;
    public UILabel _addonLabel;

    public void OnBloodPerfusionCmd(UEGSS2CBloodPerfusionInfo msg)
    {
        if (msg == null)
        {
            return;
        }
        if (_typeLabel != null)
        {
            _typeLabel.text = msg.choose_skill_type.ToString();
        }
        if (_addonLabel != null)
        {
            _addonLabel.text = msg.choose_skill_addon.ToString();
        }
    }
}
