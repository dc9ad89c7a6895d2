/// <summary>
/// The state of the device on the main UI: the local time, the network (WIFI or not) and its ping,
/// the battery, as the game's local info has them.
/// </summary>
public class DlgLocalInfo : DlgChild
{
    public UILabel _timeLabel;
    public UILabel _netLabel;
    public UISprite _pingBar;
    public UISprite _powerBar;

    public void UpdateInfo()
    {
        UEGame game = UEGlobal.GetGame();
        UELocalInfo info = game != null ? game.LocalInfo : null;
        if (info == null)
        {
            return;
        }

        if (_timeLabel != null)
        {
            _timeLabel.text = info.GetLocalTimeStr();
        }

        if (_netLabel != null)
        {
            _netLabel.text = info.GetWIFIText();
        }

        if (_pingBar != null)
        {
            float ping = 0f;
            info.GetPingPercent(ref ping);
            _pingBar.fillAmount = ping;
        }

        if (_powerBar != null)
        {
            float power = 0f;
            info.GetPowerPercent(ref power);
            _powerBar.fillAmount = power;
        }
        info.Dirty = false;
    }
}
