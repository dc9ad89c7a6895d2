public class DlgCampSituation : DlgPanel
{
    public void RefreshSceneVarData()
    {
    }

    public void SetCampScore(int campAScore, int campBScore)
    {
    }

    public void SetEndTime(int war_end_tm)
    {
    }

    public void SetPvpPoint(int campAPoint, int campBPoint)
    {
    }
}
