/// <summary>
/// The camp battle as it stands: each camp's score and points, and the time left to the end.
/// </summary>
public class DlgCampSituation : DlgPanel
{
    public UILabel _campAScoreLabel;
    public UILabel _campBScoreLabel;
    public UILabel _campAPointLabel;
    public UILabel _campBPointLabel;
    public UILabel _endTimeLabel;

    private int mEndTime;

    // The scene's state changed: the time left is shown again.
    public void RefreshSceneVarData()
    {
        UEGame game = UEGlobal.GetGame();
        if (_endTimeLabel != null && game != null && mEndTime > 0)
        {
            _endTimeLabel.text = UIUtility.TimeToString(mEndTime - (int)game.GetServGMTTime());
        }
    }

    public void SetCampScore(int campAScore, int campBScore)
    {
        SetText(_campAScoreLabel, campAScore);
        SetText(_campBScoreLabel, campBScore);
    }

    // war_end_tm: the server time, in seconds, at which the battle ends.
    public void SetEndTime(int war_end_tm)
    {
        mEndTime = war_end_tm;
        RefreshSceneVarData();
    }

    public void SetPvpPoint(int campAPoint, int campBPoint)
    {
        SetText(_campAPointLabel, campAPoint);
        SetText(_campBPointLabel, campBPoint);
    }

    private void SetText(UILabel label, int value)
    {
        if (label != null)
        {
            label.text = value.ToString();
        }
    }
}
