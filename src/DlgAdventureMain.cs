/// <summary>
/// The adventure window: the host's achievement points.
/// </summary>
public class DlgAdventureMain : DlgPanel
{
    public UILabel _achievementLabel;

    public override void OnShow()
    {
        base.OnShow();
        // Runs on every show, so the label follows the host's current achievement points.
        RefreshAchievementPoint();
    }

    public void RefreshAchievementPoint()
    {
        UEHostPlayer host = UEGlobal.GetHostPlayer();
        // With no host player, the label keeps its previous text.
        if (_achievementLabel != null && host != null)
        {
            _achievementLabel.text = host.Achievement.ToString();
        }
    }
}
