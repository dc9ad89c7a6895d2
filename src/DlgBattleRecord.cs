/// <summary>
/// The battlefield's record: the host's score, kills and deaths, and each side's score.
/// </summary>
public class DlgBattleRecord : DlgChild
{
    public UILabel _scoreLabel;
    public UILabel _killLabel;
    public UILabel _deathLabel;
    public UILabel _attackerScoreLabel;
    public UILabel _defencerScoreLabel;

    /// <summary>
    /// Copies the battle manager's counters into the labels. With no manager, every label keeps its
    /// previous text.
    /// </summary>
    public void UpdateInfo()
    {
        UEBattleMan man = UEGlobal.GetBattleMan();
        if (man == null)
        {
            return;
        }
        // Each label is optional; any that is not assigned is skipped.
        if (_scoreLabel != null)
        {
            _scoreLabel.text = man.Score.ToString();
        }
        if (_killLabel != null)
        {
            _killLabel.text = man.Kill_player_num.ToString();
        }
        if (_deathLabel != null)
        {
            _deathLabel.text = man.Death_num.ToString();
        }
        if (_attackerScoreLabel != null)
        {
            _attackerScoreLabel.text = man.AttackerScore.ToString();
        }
        if (_defencerScoreLabel != null)
        {
            _defencerScoreLabel.text = man.DefencerScore.ToString();
        }
    }
}
